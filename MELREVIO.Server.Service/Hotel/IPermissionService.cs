/*
 * Declares the WCF contract for THPermission records. It has typed and Hashtable searches, save
 * and update returning bool, and delete and update-or-add returning strings.
 */
using MELREVIO.Server.Models.Hotel;
using System.Collections.Generic;
using System.ServiceModel;
using System.Collections;

namespace MELREVIO.Server.Service.Hotel
{ 
    [ServiceContract]
    public interface IPermissionService
    {
        [OperationContract]
        List<THPermission> SearchHPermission(THPermission hPermission);
        [OperationContract]
        IList<Hashtable> QueryHPermission(THPermission hPermission);
        [OperationContract]
        bool SaveHPermission(THPermission hPermission);
        [OperationContract]
        bool UpdateHPermission(THPermission hPermission);
        [OperationContract]
        string DeleteHPermission(THPermission hPermission);
        [OperationContract]
        string UpdateorAddHPermission(THPermission obj);
    }
}
