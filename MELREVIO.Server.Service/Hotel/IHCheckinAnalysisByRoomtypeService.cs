/*
 * Declares the WCF contract for THCheckinAnalysisByRoomtype records, in the same shape as the
 * guest contract. It has a list search plus delete, business-date delete, update and save, each
 * returning a string.
 */
using MELREVIO.Server.Models.Hotel;
using System.Collections.Generic;
using System.ServiceModel;

namespace MELREVIO.Server.Service.Hotel
{ 
    [ServiceContract]
    public interface IHCheckinAnalysisByRoomtypeService
    {
        [OperationContract]
        List<THCheckinAnalysisByRoomtype> SearchHCheckinAnalysisByRoomtype(THCheckinAnalysisByRoomtype analysis);
        [OperationContract]
        string DeleteHCheckinAnalysisByRoomtype(THCheckinAnalysisByRoomtype analysis);
        /// <summary>
        /// Shares its argument type with DeleteHCheckinAnalysisByRoomtype, so the business-date
        /// variant is chosen by operation name alone.
        /// </summary>
        [OperationContract]
        string DeleteHCheckinAnalysisByRoomtypeByBusinessDate(THCheckinAnalysisByRoomtype analysis);
        [OperationContract]
        string UpdateHCheckinAnalysisByRoomtype(THCheckinAnalysisByRoomtype analysis);
        [OperationContract]
        string SaveHCheckinAnalysisByRoomtype(THCheckinAnalysisByRoomtype analysis);
    }
}
