/*
 * WCF service contract for TMAccrule records. Save and update return bool, delete and
 * update-or-add return string, and there are two read paths: a typed list and Hashtable rows.
 */
using System.Collections;
using System.Collections.Generic;
using System.ServiceModel;
using MELREVIO.Server.Models.Market;


namespace MELREVIO.Server.Service.Market
{
    [ServiceContract]
    public interface IMAccruleService
    {
        [OperationContract]
        List<TMAccrule> SearchMAccrule(TMAccrule mAccrule);

        [OperationContract]
        bool SaveMAccrule(TMAccrule mAccrule);

        [OperationContract]
        bool UpdateMAccrule(TMAccrule mAccrule);

        [OperationContract]
        string DeleteMAccrule(TMAccrule mAccrule);

        /// <summary>
        /// Takes one record and returns a string, so a caller can save or change a record in a
        /// single round trip.
        /// </summary>
        [OperationContract]
        string UpdateorAddMAccrule(TMAccrule mAccrule);

        [OperationContract]
        IList<Hashtable> QueryMAccrule(TMAccrule mAccrule);
    }

    
}
