/*
 * WCF service contract for THUserHotel records. It has the same six operations as the update-log
 * service: list search, Hashtable query, save, update, delete and update-or-add.
 */
using System.Collections;
using System.Collections.Generic;
using System.ServiceModel;
using MELREVIO.Server.Models.Hotel;


namespace MELREVIO.Server.Service.Hotel
{
    [ServiceContract]
    public interface IUserHotelService
    {
        [OperationContract]
        List<THUserHotel> SearchHUserHotel(THUserHotel hUserHotel);

        /// <summary>
        /// Returns Hashtable rows rather than THUserHotel objects, so callers read fields by key.
        /// </summary>
        [OperationContract]
        IList<Hashtable> QueryHUserHotel(THUserHotel hUserHotel);

        [OperationContract]
        bool SaveHUserHotel(THUserHotel hUserHotel);

        [OperationContract]
        bool UpdateHUserHotel(THUserHotel hUserHotel);

        [OperationContract]
        string DeleteHUserHotel(THUserHotel hUserHotel);

        [OperationContract]
        string UpdateorAddHUserHotel(THUserHotel obj);

        
    }

    
}
