/*
 * Declares the WCF contract for loss-and-overflow headers. Search and Query both take a
 * TWLossOverflow filter and return Hashtable rows keyed by column. Saving takes the header
 * together with its detail lines in one call, and delete and update report a bool.
 */
using System.Collections.Generic;
using System.ServiceModel;
using MELREVIO.Server.Models.Depot;
using System.Collections;

namespace MELREVIO.Server.Service.Depot
{
    [ServiceContract]
    public interface IWLossOverflowService
    {
        /// <summary>
        ///查询所有时间溢损信息
        /// </summary>
        /// <param name="wLossOverflow">查询条件</param>
        [OperationContract]
        IList<Hashtable> SearchWLossOverflow(TWLossOverflow wLossOverflow);
        [OperationContract]
        IList<Hashtable> QueryWLossOverflow(TWLossOverflow wLossOverflow);

        /// <summary>
        /// 删除时间溢损
        /// </summary>
        /// <param name="wLossOverflow">时间溢损</param>
        [OperationContract]
        bool DeleteWLossOverflow(TWLossOverflow wLossOverflow);

        /// <summary>
        /// 更新时间溢损
        /// </summary>
        /// <param name="wLossOverflow">时间溢损</param>
        [OperationContract]
        bool UpdateWLossOverflow(TWLossOverflow wLossOverflow);

        /// <summary>
        /// 新增时间溢损
        /// </summary>
        /// <param name="wLossOverflow">时间溢损</param>
        [OperationContract]
        bool SaveWLossOverflow(TWLossOverflow wLossOverflow, List<TWLossOverflowDetail> wLossOverflowDetail);
        /// <summary>
        /// Returns a string, unlike the bool of the separate save, update and delete.
        /// </summary>
        [OperationContract]
        string UpdateorAddWLossOverflow(TWLossOverflow obj);
    }
}
