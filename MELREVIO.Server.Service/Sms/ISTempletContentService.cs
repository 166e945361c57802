/*
 * Declares the WCF contract for TSTempletcontent records: search by example, Hashtable queries,
 * and delete, update and save operations returning Boolean.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using MELREVIO.Server.Models.Sms;
using System.Collections;

namespace MELREVIO.Server.Service.Sms
{
    [ServiceContract]
    public interface ISTempletContentService
    {
        /// <summary>
        /// There is no PageUtil parameter, so results come back as one unpaged list.
        /// </summary>
        [OperationContract]
        List<TSTempletcontent> SearchSTempletContent(TSTempletcontent sTempletcontent);
        [OperationContract]
        IList<Hashtable> QuerySTempletContent(TSTempletcontent sTempletcontent);
        [OperationContract]
        Boolean DeleteSTempletContent(TSTempletcontent sTempletcontent);
        [OperationContract]
        Boolean UpdateSTempletContent(TSTempletcontent sTempletcontent);
        [OperationContract]
        Boolean SaveSTempletContent(TSTempletcontent sTempletcontent);
    }
}
