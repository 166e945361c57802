/*
 * Declares the WCF contract for goods records. The same TWGoods filter can return Hashtable rows
 * through SearchWGoods or typed TWGoods objects through SearchTWGoods. The plain save, update and
 * delete operations return a bool.
 */
using System.Collections.Generic;
using System.ServiceModel;
using MELREVIO.Server.Models.Depot;
using System.Collections;

namespace MELREVIO.Server.Service.Depot
{
    [ServiceContract]
    public interface IWGoodsService
    {
        /// <summary>
        ///查询所有商品信息
        /// </summary>
        /// <param name="wGoods">查询条件</param>
        [OperationContract]
        IList<Hashtable> SearchWGoods(TWGoods wGoods);

        [OperationContract]
        IList<TWGoods> SearchTWGoods(TWGoods wGoods);
        /// <summary>
        /// 删除商品
         /// </summary>
         /// <param name="wGoods">商品</param>
         [OperationContract]
        bool DeleteWGoods(TWGoods wGoods);

        /// <summary>
        /// 更新商品
         /// </summary>
         /// <param name="wGoods">商品</param>
        [OperationContract]
        bool UpdateWGoods(TWGoods wGoods);

        /// <summary>
        /// 新增商品
         /// </summary>
         /// <param name="wGoods">商品</param>
        [OperationContract]
        bool SaveWGoods(TWGoods wGoods);
/// <summary>
/// This operation and SaveWGoods_in return a string; SaveWGoods_in takes the goods, a receipt
/// header, its detail lines and a TWUnitAccount in one call.
/// </summary>
[OperationContract]
string UpdateorAddWGoods(TWGoods obj);
                /// <summary>
               /// 新增商品
                /// </summary>
                /// <param name="wGoods">商品</param>

[OperationContract]
string SaveWGoods_in( TWGoods wGoods,TWGoodsIn wGoodsIn,List<TWGoodsInDetail> wGoodsInDetail ,TWUnitAccount wUnitAccount);

/// <summary>
/// Takes a TWGoods filter and returns the related store rows as Hashtables.
/// </summary>
[OperationContract]
IList<Hashtable> SelectTWGoodsStore(TWGoods wGoods);

    }
}
