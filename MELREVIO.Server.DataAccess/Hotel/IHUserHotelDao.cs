/*
 * Defines access to THUserHotel records. The filter model yields either typed objects or Hashtable
 * rows, and delete, update and save each take one model and return a bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;
using System.Collections;
namespace MELREVIO.Server.DataAccess.Hotel
{
    public interface IHUserHotelDao

    {
        List<THUserHotel> SearchHUserHotel(THUserHotel hUserHotel);
        IList<Hashtable> QueryHUserHotel(THUserHotel hUserHotel);
        bool DeleteHUserHotel(THUserHotel hUserHotel);
        bool UpdateHUserHotel(THUserHotel hUserHotel);
        bool SaveHUserHotel(THUserHotel hUserHotel);
    }
}
