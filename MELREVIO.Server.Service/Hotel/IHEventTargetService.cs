/*
 * Declares the WCF contract for THEventTarget records, with the same four-operation shape as the
 * other event contracts: a list search plus bool-returning delete, update and save.
 */
using MELREVIO.Server.NewModel.Hotel;
using System.Collections.Generic;
using System.ServiceModel;

namespace MELREVIO.Server.Service.Hotel
{ 
    [ServiceContract]
    public interface IHEventTargetService
    {
        [OperationContract]
        List<THEventTarget> SearchTHEventTarget(THEventTarget THEventTarget);
        [OperationContract]
        bool DeleteTHEventTarget(THEventTarget THEventTarget);
        [OperationContract]
        bool UpdateTHEventTarget(THEventTarget THEventTarget);
        [OperationContract]
        bool SaveTHEventTarget(THEventTarget THEventTarget);
    }
}
