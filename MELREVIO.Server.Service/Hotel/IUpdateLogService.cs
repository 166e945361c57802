/*
 * WCF service contract for THUpdateLog records. It offers a typed list search, an untyped
 * Hashtable query, save, update, delete and a combined update-or-add.
 */
using System.Collections;
using System.Collections.Generic;
using System.ServiceModel;
using MELREVIO.Server.Models.Hotel;


namespace MELREVIO.Server.Service.Hotel
{
    [ServiceContract]
    public interface IUpdateLogService
    {
        [OperationContract]
        List<THUpdateLog> SearchHUpdateLog(THUpdateLog hUpdateLog);

        [OperationContract]
        IList<Hashtable> QueryHUpdateLog(THUpdateLog hUpdateLog);

        [OperationContract]
        bool SaveHUpdateLog(THUpdateLog hUpdateLog);

        [OperationContract]
        bool UpdateHUpdateLog(THUpdateLog hUpdateLog);

        /// <summary>
        /// Delete and UpdateorAdd return a string, while save and update return bool, so callers
        /// must check each kind of result in its own way.
        /// </summary>
        [OperationContract]
        string DeleteHUpdateLog(THUpdateLog hUpdateLog);

        [OperationContract]
        string UpdateorAddHUpdateLog(THUpdateLog obj);

        
    }

    
}
