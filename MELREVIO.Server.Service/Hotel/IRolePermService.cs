/*
 * Declares the WCF contract for THRolePerm records, in the same shape as the permission contract.
 * Save and update return bool, while delete and update-or-add return strings.
 */
using MELREVIO.Server.Models.Hotel;
using System.Collections.Generic;
using System.ServiceModel;
using System.Collections;

namespace MELREVIO.Server.Service.Hotel
{ 
    [ServiceContract]
    public interface IRolePermService
    {
        [OperationContract]
        List<THRolePerm> SearchHRolePerm(THRolePerm hRolePerm);
        [OperationContract]
        IList<Hashtable> QueryHRolePerm(THRolePerm hRolePerm);
        [OperationContract]
        bool SaveHRolePerm(THRolePerm hRolePerm);
        [OperationContract]
        bool UpdateHRolePerm(THRolePerm hRolePerm);
        [OperationContract]
        string DeleteHRolePerm(THRolePerm hRolePerm);
        [OperationContract]
        string UpdateorAddHRolePerm(THRolePerm obj);
    }
}
