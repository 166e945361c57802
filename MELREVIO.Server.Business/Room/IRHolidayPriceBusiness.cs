/*
 * Declares the business contract for TRHolidayPrice records, pairing a typed search with a
 * Hashtable-row query and offering delete, update and save calls that each return a bool.
 */
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.Room;

namespace MELREVIO.Server.Business.Room
{
    /// <summary>
    /// 业务访问层接口
    /// </summary>
    public interface IRHolidayPriceBusiness
    {
        List<TRHolidayPrice> SearchRHolidayPrice(TRHolidayPrice rHolidayPrice);
        IList<Hashtable> QueryRHolidayPrice(TRHolidayPrice rHolidayPrice);
        bool DeleteRHolidayPrice(TRHolidayPrice rHolidayPrice);
        bool UpdateRHolidayPrice(TRHolidayPrice rHolidayPrice);
        bool SaveRHolidayPrice(TRHolidayPrice rHolidayPrice);
    }
}
