/*
 * Declares the WCF contract for TSRegisterInfo records: typed search, Hashtable queries, and
 * delete, update and save operations that each report their outcome as a Boolean.
 */
using System;
using System.Collections.Generic;
using MELREVIO.Server.Models.Sms;
using System.ServiceModel;
using MELREVIO.Server.Models.Utils;
using System.Collections;

namespace MELREVIO.Server.Service.Sms
{
    [ServiceContract]
    public interface IRegisterInfoService
    {
        [OperationContract]
        List<TSRegisterInfo> SearchSRegisterInfo(TSRegisterInfo sRegisterInfo);
        [OperationContract]
        IList<Hashtable> QuerySRegisterInfo(TSRegisterInfo sRegisterInfo);
        /// <summary>
        /// The writes return Boolean rather than a message string, so callers learn only success or
        /// failure, not a reason.
        /// </summary>
        [OperationContract]
        Boolean DeleteSRegisterInfo(TSRegisterInfo sRegisterInfo);
        [OperationContract]
        Boolean UpdateSRegisterInfo(TSRegisterInfo sRegisterInfo);
        [OperationContract]
        Boolean SaveSRegisterInfo(TSRegisterInfo sRegisterInfo);
    }
}
