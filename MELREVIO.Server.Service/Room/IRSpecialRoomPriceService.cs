/*
 * Declares the WCF contract for TRSpecialRoomPrice records, with search and Hashtable query by
 * example object plus delete, update and save operations returning strings.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Room;
using System.ServiceModel;
using MELREVIO.Server.Models.Utils;
using System.Collections;

namespace MELREVIO.Server.Service.Room
{
    [ServiceContract]
    public interface IRSpecialRoomPriceService
    {
        [OperationContract]
        List<TRSpecialRoomPrice> SearchRSpecialRoomPrice(TRSpecialRoomPrice rSpecialRoomPrice);
        [OperationContract]
        IList<Hashtable> QueryRSpecialRoomPrice(TRSpecialRoomPrice rSpecialRoomPrice);
        [OperationContract]
        string DeleteRSpecialRoomPrice(TRSpecialRoomPrice rSpecialRoomPrice);
        [OperationContract]
        string UpdateRSpecialRoomPrice(TRSpecialRoomPrice rSpecialRoomPrice);
        /// <summary>
        /// Unlike the other members, save takes a whole list of TRSpecialRoomPrice objects in one
        /// call; the parameter name is used as it stands.
        /// </summary>
        [OperationContract]
        string SaveRSpecialRoomPrice(List<TRSpecialRoomPrice> trHourRoomPrices);
    }
}
