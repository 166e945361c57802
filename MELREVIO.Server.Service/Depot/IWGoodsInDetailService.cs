/*
 * Declares the WCF contract for goods-receipt detail lines: a search that takes a TWGoodsInDetail
 * as its filter and returns a typed list, and delete, update and save operations that each take
 * one detail line and report a bool.
 */
using System.Collections.Generic;
using System.ServiceModel;
using MELREVIO.Server.Models.Depot;

namespace MELREVIO.Server.Service.Depot
{
    [ServiceContract]
    public interface IWGoodsInDetailService
    {
	/// <summary>
        ///查询所有商品入库明细信息
        /// </summary>
        /// <param name="wGoodsInDetail">查询条件</param>
        [OperationContract]
		List<TWGoodsInDetail> SearchWGoodsInDetail(TWGoodsInDetail wGoodsInDetail);

        /// <summary>
        /// 删除商品入库明细
         /// </summary>
         /// <param name="wGoodsInDetail">商品入库明细</param>
         [OperationContract]
        bool DeleteWGoodsInDetail(TWGoodsInDetail wGoodsInDetail);

        /// <summary>
        /// 更新商品入库明细
         /// </summary>
         /// <param name="wGoodsInDetail">商品入库明细</param>
        [OperationContract]
        bool UpdateWGoodsInDetail(TWGoodsInDetail wGoodsInDetail);

        /// <summary>
        /// 新增商品入库明细
         /// </summary>
         /// <param name="wGoodsInDetail">商品入库明细</param>
        [OperationContract]
        bool SaveWGoodsInDetail(TWGoodsInDetail wGoodsInDetail);
/// <summary>
/// The combined update-or-add operation returns a string, unlike the bool of the separate writes.
/// </summary>
[OperationContract]
string UpdateorAddWGoodsInDetail(TWGoodsInDetail obj);	

    }
}
