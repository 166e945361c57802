/*
 * Declares the WCF contract for TSField records: search by example, Hashtable queries and
 * Boolean-returning delete, update and save.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using MELREVIO.Server.Models.Sms;
using MELREVIO.Server.Models.Utils;
using System.Collections;

namespace MELREVIO.Server.Service.Sms
{
    [ServiceContract]
    public interface ISFieldService
    {
        /// <summary>
        /// Each member takes one TSField, either as the example for a read or as the record to
        /// write.
        /// </summary>
        [OperationContract]
        List<TSField> SearchSField(TSField sField);
        [OperationContract]
        IList<Hashtable> QuerySField(TSField sField);
        [OperationContract]
        Boolean DeleteSField(TSField sField);
        [OperationContract]
        Boolean UpdateSField(TSField sField);
        [OperationContract]
        Boolean SaveSField(TSField sField);
    }
}
