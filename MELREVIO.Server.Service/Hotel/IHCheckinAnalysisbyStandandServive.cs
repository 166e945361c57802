/*
 * Declares the WCF contract for THCheckinAnalysisByStandand records, with the same five operations
 * as the guest and room-type contracts. There is a list search, two deletes, an update and a save,
 * and the writes return strings.
 */
using MELREVIO.Server.Models.Hotel;
using System.Collections.Generic;
using System.ServiceModel;

namespace MELREVIO.Server.Service.Hotel
{ 
    [ServiceContract]
    public interface IHCheckinAnalysisbyStandandServive
    {
        [OperationContract]
        List<THCheckinAnalysisByStandand> SearchHCheckinAnalysisByStandand(THCheckinAnalysisByStandand analysis);
        [OperationContract]
        string DeleteHCheckinAnalysisByStandand(THCheckinAnalysisByStandand analysis);
        /// <summary>
        /// As in the sibling contracts, the business-date delete takes the whole record type, not a
        /// bare date.
        /// </summary>
        [OperationContract]
        string DeleteHCheckinAnalysisByBusinessDateStandand(THCheckinAnalysisByStandand analysis);
        [OperationContract]
        string UpdateHCheckinAnalysisByStandand(THCheckinAnalysisByStandand analysis);
        [OperationContract]
        string SaveHCheckinAnalysisByStandand(THCheckinAnalysisByStandand analysis);
    }
}
