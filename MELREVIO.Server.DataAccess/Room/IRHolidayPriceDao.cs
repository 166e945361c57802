using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Room;

namespace MELREVIO.Server.DataAccess.Room
{
    /// <summary>
    /// Data access for TRHolidayPrice records. Search gives typed entities and Query gives
    /// Hashtable rows, both filtered by one TRHolidayPrice. Writes return bool.
    /// </summary>
    public interface IRHolidayPriceDao
    {
        /// <summary>
        ///  节假日价格List查询
        /// </summary>
        /// <param name="rHolidayPrice"></param>
        /// <returns></returns>
        List<TRHolidayPrice> SearchRHolidayPrice(TRHolidayPrice rHolidayPrice);

        /// <summary>
        /// 节假日价格Hashtable查询
        /// </summary>
        /// <param name="rHolidayPrice"></param>
        /// <returns></returns>
        IList<Hashtable> QueryRHolidayPrice(TRHolidayPrice rHolidayPrice);

        /// <summary>
        /// 删除
        /// </summary>
        bool DeleteRHolidayPrice(TRHolidayPrice rHolidayPrice);

        /// <summary>
        /// 修改
        /// </summary>
        bool UpdateRHolidayPrice(TRHolidayPrice rHolidayPrice);

        /// <summary>
        /// 保存
        /// </summary>
        bool SaveRHolidayPrice(TRHolidayPrice rHolidayPrice);
    }
}
