/*
 * Declares the WCF contract for goods-issue detail lines: a search that takes a TWGoodsOutDetail
 * as its filter and returns a typed list, and delete, update and save operations that each take
 * one detail line and report a bool.
 */
using System.Collections.Generic;
using System.ServiceModel;
using MELREVIO.Server.Models.Depot;

namespace MELREVIO.Server.Service.Depot
{
    [ServiceContract]
    public interface IWGoodsOutDetailService
    {
	/// <summary>
        ///查询所有商品出库明细信息
        /// </summary>
        /// <param name="wGoodsOutDetail">查询条件</param>
        [OperationContract]
		List<TWGoodsOutDetail> SearchWGoodsOutDetail(TWGoodsOutDetail wGoodsOutDetail);

        /// <summary>
        /// 删除商品出库明细
         /// </summary>
         /// <param name="wGoodsOutDetail">商品出库明细</param>
         [OperationContract]
        bool DeleteWGoodsOutDetail(TWGoodsOutDetail wGoodsOutDetail);

        /// <summary>
        /// 更新商品出库明细
         /// </summary>
         /// <param name="wGoodsOutDetail">商品出库明细</param>
        [OperationContract]
        bool UpdateWGoodsOutDetail(TWGoodsOutDetail wGoodsOutDetail);

        /// <summary>
        /// 新增商品出库明细
         /// </summary>
         /// <param name="wGoodsOutDetail">商品出库明细</param>
        [OperationContract]
        bool SaveWGoodsOutDetail(TWGoodsOutDetail wGoodsOutDetail);
/// <summary>
/// The combined update-or-add operation returns a string, unlike the bool of the separate writes.
/// </summary>
[OperationContract]
string UpdateorAddWGoodsOutDetail(TWGoodsOutDetail obj);	

    }
}
