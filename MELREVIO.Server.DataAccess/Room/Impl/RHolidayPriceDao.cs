/*
 * Reads and writes TRHolidayPrice records through the TRHolidayPriceMap statements, each method
 * handing the price object to an inherited BaseDao call. Search returns typed TRHolidayPrice lists
 * and Query returns Hashtable rows. Delete and update pass the affected-row count to
 * Utils.inttobool. Save passes the long-cast insert result to Utils.longtobool.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Room;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Core.DataAccess;
using System.Collections;
using MELREVIO.Server.Core.Common.Utils;

namespace MELREVIO.Server.DataAccess.Room.Impl
{
    public class RHolidayPriceDao : BaseDao, IRHolidayPriceDao
    {
        public List<TRHolidayPrice> SearchRHolidayPrice(TRHolidayPrice rHolidayPrice)
        {
            // The explicit cast succeeds only when a List<TRHolidayPrice> is returned; any other
            // list type throws InvalidCastException.
            return (List<TRHolidayPrice>)ExecuteQueryForList<TRHolidayPrice>("TRHolidayPriceMap.SelectTRHolidayPrice", rHolidayPrice);
        }
        public IList<Hashtable> QueryRHolidayPrice(TRHolidayPrice rHolidayPrice)
        {
            return ExecuteQueryForList<Hashtable>("TRHolidayPriceMap.QueryTRHolidayPrice", rHolidayPrice);
        }
        public bool DeleteRHolidayPrice(TRHolidayPrice rHolidayPrice)
        {
            int result = ExecuteDelete("TRHolidayPriceMap.DeleteTRHolidayPrice", rHolidayPrice);
            return Utils.inttobool(result);
        }
        public bool UpdateRHolidayPrice(TRHolidayPrice rHolidayPrice)
        {
            int result = ExecuteUpdate("TRHolidayPriceMap.UpdateTRHolidayPrice", rHolidayPrice);
            return Utils.inttobool(result);
        }
        public bool SaveRHolidayPrice(TRHolidayPrice rHolidayPrice)
        {
            long result = (long)ExecuteInsert("TRHolidayPriceMap.InsertTRHolidayPrice", rHolidayPrice);
            return Utils.longtobool(result);
        }
    }
}
