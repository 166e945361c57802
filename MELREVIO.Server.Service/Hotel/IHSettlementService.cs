/*
 * Declares the WCF contract for THSettlement. It has typed and Hashtable searches plus a combined
 * update-or-add and a delete, and the two writes return strings.
 */
using MELREVIO.Server.Models.Hotel;
using System.Collections.Generic;
using System.ServiceModel;
using System.Collections;

namespace MELREVIO.Server.Service.Hotel
{ 
    [ServiceContract]
    public interface IHSettlementService
    {
        [OperationContract]
        List<THSettlement> SearchHSettlement(THSettlement hSettlement);
        [OperationContract]
        IList<Hashtable> QueryHSettlement(THSettlement hSettlement);
        [OperationContract]
        string UpdateorAddHSettlement(THSettlement hSettlement);
        [OperationContract]
        string DeleteHSettlement(THSettlement hSettlement);
    }
}
