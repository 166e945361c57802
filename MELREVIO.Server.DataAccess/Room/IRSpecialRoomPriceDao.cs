using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Room;

namespace MELREVIO.Server.DataAccess.Room
{
    /// <summary>
    /// Data access for TRSpecialRoomPrice records. Search gives typed entities and Query gives
    /// Hashtable rows, both filtered by one TRSpecialRoomPrice. Writes return bool.
    /// </summary>
    public interface IRSpecialRoomPriceDao
    {
         /// <summary>
        ///  特价房价格List查询
        /// </summary>
        /// <param name="tRSpecialRoomPrice"></param>
        /// <returns></returns>
        List<TRSpecialRoomPrice> SearchRSpecialRoomPrice(TRSpecialRoomPrice rSpecialRoomPrice);

        /// <summary>
        /// 特价房价格Hashtable查询
        /// </summary>
        /// <param name="tRSpecialRoomPrice"></param>
        /// <returns></returns>
        IList<Hashtable> QueryRSpecialRoomPrice(TRSpecialRoomPrice rSpecialRoomPrice);

        /// <summary>
        /// 删除
        /// </summary>
        bool DeleteRSpecialRoomPrice(TRSpecialRoomPrice rSpecialRoomPrice);

        /// <summary>
        /// 修改
        /// </summary>
        bool UpdateRSpecialRoomPrice(TRSpecialRoomPrice rSpecialRoomPrice);

        /// <summary>
        /// 保存
        /// </summary>
        bool SaveRSpecialRoomPrice(TRSpecialRoomPrice rSpecialRoomPrice);
    }
}
