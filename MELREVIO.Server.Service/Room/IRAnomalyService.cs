/*
 * WCF service contract for TRAnomaly records. It offers a typed search, a Hashtable query,
 * string-returning delete and update, and a save that returns a long.
 */
using System.Collections;
using System.Collections.Generic;
using System.ServiceModel;
using MELREVIO.Server.Models.Room;


namespace MELREVIO.Server.Service.Room
{
    [ServiceContract]
    public interface IRAnomalyService
    {
        [OperationContract]
        List<TRAnomaly> SearchRAnomaly(TRAnomaly rAnomaly);

        [OperationContract]
        IList<Hashtable> QueryRAnomaly(TRAnomaly rAnomaly);

        [OperationContract]
        string DeleteRAnomaly(TRAnomaly rAnomaly);

        [OperationContract]
        string UpdateRAnomaly(TRAnomaly rAnomaly);

        /// <summary>
        /// Returns a long, while delete and update return strings.
        /// </summary>
        [OperationContract]
        long SaveRAnomaly(TRAnomaly rAnomaly);

        
    }

}
