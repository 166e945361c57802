/*
 * Declares the WCF contract for goods-receipt headers. Search and Query take a TWGoodsIn filter
 * and return rows as Hashtables keyed by column rather than as typed models. Saving takes the
 * header, its detail lines and a TWUnitAccount together in one call.
 */
using System.Collections.Generic;
using System.ServiceModel;
using MELREVIO.Server.Models.Depot;
using System.Collections;

namespace MELREVIO.Server.Service.Depot
{
    [ServiceContract]
    public interface IWGoodsInService
    {
        /// <summary>
        ///查询所有商品入库信息
        /// </summary>
        /// <param name="wGoodsIn">查询条件</param>
        [OperationContract]
        IList<Hashtable> SearchWGoodsIn(TWGoodsIn wGoodsIn);
        [OperationContract]
        IList<Hashtable> QueryWGoodsIn(TWGoodsIn wGoodsIn);

        /// <summary>
        /// 删除商品入库
         /// </summary>
         /// <param name="wGoodsIn">商品入库</param>
         [OperationContract]
        bool DeleteWGoodsIn(TWGoodsIn wGoodsIn);

        /// <summary>
        /// 更新商品入库
         /// </summary>
         /// <param name="wGoodsIn">商品入库</param>
        [OperationContract]
        bool UpdateWGoodsIn(TWGoodsIn wGoodsIn);

        /// <summary>
        /// 新增商品入库
         /// </summary>
         /// <param name="wGoodsIn">商品入库</param>
        [OperationContract]
        bool SaveWGoodsIn(TWGoodsIn wGoodsIn, List<TWGoodsInDetail> wGoodsInDetail, TWUnitAccount wUnitAccount);
        /// <summary>
        /// Returns a string, while save, update and delete return a bool; the opening-detail search
        /// below takes a detail line as its filter and also yields Hashtable rows.
        /// </summary>
        [OperationContract]
        string UpdateorAddWGoodsIn(TWGoodsIn obj);

        /// 获取商品入库期初明细信息// 
        [OperationContract]
        IList<Hashtable> SearchWGoodsIn_begin(TWGoodsInDetail wGoodsInDetail);

    }
}
