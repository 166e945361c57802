/*
 * Declares the WCF contract for THRole records. It has typed and Hashtable searches,
 * bool-returning save and update, and string-returning delete and update-or-add.
 */
using MELREVIO.Server.Models.Hotel;
using System.Collections.Generic;
using System.ServiceModel;
using System.Collections;

namespace MELREVIO.Server.Service.Hotel
{ 
    [ServiceContract]
    public interface IRoleService
    {
        [OperationContract]
        List<THRole> SearchHRole(THRole hRole);
        [OperationContract]
        IList<Hashtable> QueryHRole(THRole hRole);
        [OperationContract]
        bool SaveHRole(THRole hRole);
        [OperationContract]
        bool UpdateHRole(THRole hRole);
        [OperationContract]
        string DeleteHRole(THRole hRole);
        [OperationContract]
        string UpdateorAddHRole(THRole obj);
    }
}
