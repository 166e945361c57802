/*
 * Contract for THUserHotel records: a typed search, a Hashtable-row query, and delete, update and
 * save methods that each take one record and return a bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;
using System.Collections;
namespace MELREVIO.Server.Business.Hotel
{
    public interface IHUserHotelBusiness
    {
        List<THUserHotel> SearchHUserHotel(THUserHotel hUserHotel);
        IList<Hashtable> QueryHUserHotel(THUserHotel hUserHotel);
        bool DeleteHUserHotel(THUserHotel hUserHotel);
        bool UpdateHUserHotel(THUserHotel hUserHotel);
        bool SaveHUserHotel(THUserHotel hUserHotel);
    }
}
