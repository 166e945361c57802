using System.Collections.Generic;
using System.ServiceModel;
using MELREVIO.Server.Models.Depot;

namespace MELREVIO.Server.Service.Depot
{
    /// <summary>
    /// Contract for goods measurement units. Save, Update and Delete each return bool.
    /// </summary>
    [ServiceContract]
    public interface IWGoodsUnitService
    {
	/// <summary>
        ///查询所有商品计量单位信息
        /// </summary>
        /// <param name="wGoodsUnit">查询条件</param>
        [OperationContract]
		List<TWGoodsUnit> SearchWGoodsUnit(TWGoodsUnit wGoodsUnit);

        /// <summary>
        /// 新增商品计量单位
         /// </summary>
         /// <param name="wGoodsUnit">商品计量单位</param>
        [OperationContract]
        bool SaveWGoodsUnit(TWGoodsUnit wGoodsUnit);

        /// <summary>
        /// 更新商品计量单位
         /// </summary>
         /// <param name="wGoodsUnit">商品计量单位</param>
        [OperationContract]
        bool UpdateWGoodsUnit(TWGoodsUnit wGoodsUnit);

        /// <summary>
        /// 删除商品计量单位
         /// </summary>
         /// <param name="wGoodsUnit">商品计量单位</param>
        [OperationContract]
        bool DeleteWGoodsUnit(TWGoodsUnit wGoodsUnit);
/// <summary>
/// Update-or-add reports its outcome as a string instead of a bool.
/// </summary>
[OperationContract]
string UpdateorAddWGoodsUnit(TWGoodsUnit obj);	

    }
}
