/*
 * Declares the WCF contract for goods-issue headers. Search and Query both take a TWGoodsOut
 * filter and return rows as Hashtables keyed by column. Saving takes the header, its detail lines
 * and a TWUnitAccount together in one call, and reports a bool.
 */
using System.Collections.Generic;
using System.ServiceModel;
using MELREVIO.Server.Models.Depot;
using System.Collections;

namespace MELREVIO.Server.Service.Depot
{
    [ServiceContract]
    public interface IWGoodsOutService
    {
        /// <summary>
        ///查询所有商品出库信息
        /// </summary>
        /// <param name="wGoodsOut">查询条件</param>
        [OperationContract]
        IList<Hashtable> SearchWGoodsOut(TWGoodsOut wGoodsOut);

        [OperationContract]
        IList<Hashtable> QueryWGoodsOut(TWGoodsOut wGoodsOut);

        /// <summary>
        /// 删除商品出库
        /// </summary>
        /// <param name="wGoodsOut">商品出库</param>
        [OperationContract]
        bool DeleteWGoodsOut(TWGoodsOut wGoodsOut);

        /// <summary>
        /// 更新商品出库
        /// </summary>
        /// <param name="wGoodsOut">商品出库</param>
        [OperationContract]
        bool UpdateWGoodsOut(TWGoodsOut wGoodsOut);

        /// <summary>
        /// 新增商品出库
        /// </summary>
        /// <param name="wGoodsOut">商品出库</param>
        [OperationContract]
        bool SaveWGoodsOut(TWGoodsOut wGoodsOut, List<TWGoodsOutDetail> wGoodsOutDetail, TWUnitAccount wUnitAccount);
        /// <summary>
        /// Returns a string rather than the bool of the separate save, update and delete.
        /// </summary>
        [OperationContract]
        string UpdateorAddWGoodsOut(TWGoodsOut obj);
    }
}
