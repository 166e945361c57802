/*
 * WCF service contract for THUser records. It has the usual search, query, save, update, delete
 * and update-or-add operations, plus a separate server update.
 */
using System.Collections;
using System.Collections.Generic;
using System.ServiceModel;
using MELREVIO.Server.Models.Hotel;


namespace MELREVIO.Server.Service.Hotel
{
    [ServiceContract]
    public interface IUserService
    {
        [OperationContract]
        List<THUser> SearchHUser(THUser hUser);

        [OperationContract]
        IList<Hashtable> QueryHUser(THUser hUser);

        [OperationContract]
        bool SaveHUser(THUser hUser);

        [OperationContract]
        bool UpdateHUser(THUser hUser);

        [OperationContract]
        string DeleteHUser(THUser hUser);

        [OperationContract]
        string UpdateorAddHUser(THUser obj);

        /// <summary>
        /// A second update operation that takes the same THUser argument as UpdateHUser and is also
        /// exposed to clients.
        /// </summary>
        [OperationContract]
        bool UpdateHUser_server(THUser hUser);
    }

    
}
