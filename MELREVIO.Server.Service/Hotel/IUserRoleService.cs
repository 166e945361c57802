/*
 * WCF service contract for THUserRole records. It offers a typed search, a Hashtable query, and
 * save, update, delete and update-or-add operations.
 */
using System.Collections;
using System.Collections.Generic;
using System.ServiceModel;
using MELREVIO.Server.Models.Hotel;


namespace MELREVIO.Server.Service.Hotel
{
    [ServiceContract]
    public interface IUserRoleService
    {
        [OperationContract]
        List<THUserRole> SearchHUserRole(THUserRole hUserRole);

        [OperationContract]
        IList<Hashtable> QueryHUserRole(THUserRole hUserRole);

        [OperationContract]
        bool SaveHUserRole(THUserRole hUserRole);

        [OperationContract]
        bool UpdateHUserRole(THUserRole hUserRole);

        /// <summary>
        /// Returns a string rather than bool; its values are set by the implementation.
        /// </summary>
        [OperationContract]
        string DeleteHUserRole(THUserRole hUserRole);

        [OperationContract]
        string UpdateorAddHUserRole(THUserRole obj);

        
    }

    
}
