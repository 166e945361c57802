/*
 * Declares the WCF contract for transfer-order detail records: a search that takes a TWAllotDetail
 * as its filter and returns the matching records as a typed list, and delete, update and save
 * operations that each take one TWAllotDetail and report a bool.
 */
using System.Collections.Generic;
using System.ServiceModel;
using MELREVIO.Server.Models.Depot;

namespace MELREVIO.Server.Service.Depot
{
    [ServiceContract]
    public interface IWAllotDetailService
    {
	/// <summary>
        ///查询所有调拨单明细信息
        /// </summary>
        /// <param name="wAllotDetail">查询条件</param>
        [OperationContract]
		List<TWAllotDetail> SearchWAllotDetail(TWAllotDetail wAllotDetail);

        /// <summary>
        /// 删除调拨单明细
         /// </summary>
         /// <param name="wAllotDetail">调拨单明细</param>
         [OperationContract]
        bool DeleteWAllotDetail(TWAllotDetail wAllotDetail);

        /// <summary>
        /// 更新调拨单明细
         /// </summary>
         /// <param name="wAllotDetail">调拨单明细</param>
        [OperationContract]
        bool UpdateWAllotDetail(TWAllotDetail wAllotDetail);

        /// <summary>
        /// 新增调拨单明细
         /// </summary>
         /// <param name="wAllotDetail">调拨单明细</param>
        [OperationContract]
        bool SaveWAllotDetail(TWAllotDetail wAllotDetail);
/// <summary>
/// The combined update-or-add operation returns a string instead of the bool that the separate
/// delete, update and save operations return.
/// </summary>
[OperationContract]
string UpdateorAddWAllotDetail(TWAllotDetail obj);	

    }
}
