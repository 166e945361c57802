/*
 * Declares the WCF contract for TUPayMethod records: search as entities or Hashtable rows, save
 * and update reporting success as bool, and delete and add-or-update returning a string.
 */
using System.Collections.Generic;
using System.ServiceModel;
using MELREVIO.Server.Models.User;
using System.Collections;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.Service.User
{
    [ServiceContract]
    public interface IUPayMethodService
    {

        [OperationContract]
        List<TUPayMethod> SearchUPayMethod(TUPayMethod uPayMethod);

        [OperationContract]
        IList<Hashtable> QueryUPayMethod(TUPayMethod uPayMethod);

        [OperationContract]
        bool SaveUPayMethod(TUPayMethod uPayMethod);

        [OperationContract]
        bool UpdateUPayMethod(TUPayMethod uPayMethod);

        [OperationContract]
        string DeleteUPayMethod(TUPayMethod uPayMethod);

        /// <summary>
        /// WCF rejects two operations with the same name in one contract, so a new variant needs
        /// its own name rather than an overload.
        /// </summary>
        [OperationContract]
        string UpdateorAddUPayMethod(TUPayMethod obj);
    }
}
