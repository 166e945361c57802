/*
 * Declares the WCF contract for loss-and-overflow detail lines: a search that takes a
 * TWLossOverflowDetail as its filter and returns a typed list, and delete, update and save
 * operations that each take one detail line and report a bool.
 */
using System.Collections.Generic;
using System.ServiceModel;
using MELREVIO.Server.Models.Depot;

namespace MELREVIO.Server.Service.Depot
{
    [ServiceContract]
    public interface IWLossOverflowDetailService
    {
	/// <summary>
        ///查询所有时间溢损明细信息
        /// </summary>
        /// <param name="wLossOverflowDetail">查询条件</param>
        [OperationContract]
		List<TWLossOverflowDetail> SearchWLossOverflowDetail(TWLossOverflowDetail wLossOverflowDetail);

        /// <summary>
        /// 删除时间溢损明细
         /// </summary>
         /// <param name="wLossOverflowDetail">时间溢损明细</param>
         [OperationContract]
        bool DeleteWLossOverflowDetail(TWLossOverflowDetail wLossOverflowDetail);

        /// <summary>
        /// 更新时间溢损明细
         /// </summary>
         /// <param name="wLossOverflowDetail">时间溢损明细</param>
        [OperationContract]
        bool UpdateWLossOverflowDetail(TWLossOverflowDetail wLossOverflowDetail);

        /// <summary>
        /// 新增时间溢损明细
         /// </summary>
         /// <param name="wLossOverflowDetail">时间溢损明细</param>
        [OperationContract]
        bool SaveWLossOverflowDetail(TWLossOverflowDetail wLossOverflowDetail);
/// <summary>
/// The combined update-or-add operation returns a string rather than the bool that the other writes
/// return, so callers have to read its result as text.
/// </summary>
[OperationContract]
string UpdateorAddWLossOverflowDetail(TWLossOverflowDetail obj);	

    }
}
