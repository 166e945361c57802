using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Room;

namespace MELREVIO.Server.DataAccess.Room
{
    /// <summary>
    /// Data access for TRHourRoomPrice records. Search gives typed entities and Query gives
    /// Hashtable rows with unchecked keys. Delete, update and save return bool.
    /// </summary>
    public interface IRHourRoomPriceDao
    {
        /// <summary>
        ///  钟点房价格List查询
        /// </summary>
        /// <param name="rHourRoomPrice"></param>
        /// <returns></returns>
        List<TRHourRoomPrice> SearchRHourRoomPrice(TRHourRoomPrice rHourRoomPrice);

        /// <summary>
        /// 钟点房价格Hashtable查询
        /// </summary>
        /// <param name="rHourRoomPrice"></param>
        /// <returns></returns>
        IList<Hashtable> QueryRHourRoomPrice(TRHourRoomPrice rHourRoomPrice);

        /// <summary>
        /// 删除
        /// </summary>
        bool DeleteRHourRoomPrice(TRHourRoomPrice rHourRoomPrice);

        /// <summary>
        /// 修改
        /// </summary>
        bool UpdateRHourRoomPrice(TRHourRoomPrice rHourRoomPrice);

        /// <summary>
        /// 保存
        /// </summary>
        bool SaveRHourRoomPrice(TRHourRoomPrice rHourRoomPrice);
    }
}
