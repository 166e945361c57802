/*
 * Declares the WCF contract for TSTemplet records: search and Hashtable query by example object,
 * and Boolean-returning delete, update and save.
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
    public interface ISTempletService
    {
        /// <summary>
        /// Returns every match as one typed list; this contract has no paged variant.
        /// </summary>
        [OperationContract]
        List<TSTemplet> SearchSTemplet(TSTemplet sTemplet);
        [OperationContract]
        IList<Hashtable> QuerySTemplet(TSTemplet sTemplet);
        [OperationContract]
        Boolean DeleteSTemplet(TSTemplet sTemplet);
        [OperationContract]
        Boolean UpdateSTemplet(TSTemplet sTemplet);
        [OperationContract]
        Boolean SaveSTemplet(TSTemplet sTemplet);
    }
}
