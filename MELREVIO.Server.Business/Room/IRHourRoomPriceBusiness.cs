/*
 * Declares the business contract for TRHourRoomPrice records, with SearchRHourRoomPrice returning
 * typed models, QueryRHourRoomPrice returning Hashtable rows, and delete, update and save each
 * returning a bool.
 */
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.Room;

namespace MELREVIO.Server.Business.Room
{
    /// <summary>
    /// 业务访问层接口
    /// </summary>
    public interface IRHourRoomPriceBusiness
    {
        List<TRHourRoomPrice> SearchRHourRoomPrice(TRHourRoomPrice rHourRoomPrice);
        IList<Hashtable> QueryRHourRoomPrice(TRHourRoomPrice rHourRoomPrice);
        bool DeleteRHourRoomPrice(TRHourRoomPrice rHourRoomPrice);
        bool UpdateRHourRoomPrice(TRHourRoomPrice rHourRoomPrice);
        bool SaveRHourRoomPrice(TRHourRoomPrice rHourRoomPrice);
    }
}
