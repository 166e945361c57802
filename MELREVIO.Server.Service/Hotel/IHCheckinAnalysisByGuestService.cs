/*
 * Declares the WCF contract for THCheckinAnalysisByGuest records. It has one search that returns a
 * list, and four writes that each take one record and return a string.
 */
using MELREVIO.Server.Models.Hotel;
using System.Collections.Generic;
using System.ServiceModel;

namespace MELREVIO.Server.Service.Hotel
{ 
    [ServiceContract]
    public interface IHCheckinAnalysisByGuestService
    {
        [OperationContract]
        List<THCheckinAnalysisByGuest>  SearchHCheckinAnalysisByGuest(THCheckinAnalysisByGuest analysis);
        [OperationContract]
        string DeleteHCheckinAnalysisByGuest(THCheckinAnalysisByGuest analysis);
        /// <summary>
        /// Takes the same record type as the plain delete, so a caller picks deletion by business
        /// date through the operation, not through the argument.
        /// </summary>
        [OperationContract]
        string DeleteHCheckinAnalysisByBusinessDate(THCheckinAnalysisByGuest analysis);
        [OperationContract]
        string UpdateHCheckinAnalysisByGuest(THCheckinAnalysisByGuest analysis);
        [OperationContract]
        string SaveHCheckinAnalysisByGuest(THCheckinAnalysisByGuest analysis);
    }
}
