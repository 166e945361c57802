/*
 * Declares the WCF contract for THMessage records: a list search and bool-returning delete, update
 * and save, each taking one record.
 */
using MELREVIO.Server.Models.Hotel;
using System.Collections.Generic;
using System.ServiceModel;

namespace MELREVIO.Server.Service.Hotel
{ 
    [ServiceContract]
    public interface IHMessageService
    {
        [OperationContract]
        List<THMessage> SearchHMessage(THMessage hMessage);
        [OperationContract]
        bool DeleteHMessage(THMessage hMessage);
        [OperationContract]
        bool UpdateHMessage(THMessage hMessage);
        [OperationContract]
        bool SaveHMessage(THMessage hMessage);
    }
}
