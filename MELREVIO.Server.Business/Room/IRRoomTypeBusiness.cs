/*
 * Declares the business contract for TRRoomType records: typed search, Hashtable-row query, an
 * extra Hashtable read keyed by room type, and bool-returning writes.
 */
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.Room;

namespace MELREVIO.Server.Business.Room
{
    /// <summary>
    /// 业务访问层接口
    /// </summary>
    public interface IRRoomTypeBusiness
    {
        List<TRRoomType> SearchRRoomType(TRRoomType rRoomType);
        IList<Hashtable> QueryRRoomType(TRRoomType rRoomType);
        /// <summary>
        /// Shares the TRRoomType argument with QueryRRoomType but is declared as a distinct read.
        /// </summary>
        IList<Hashtable> SelectAllStandardByRoomType(TRRoomType rRoomType);//用于C#工具方方
        bool DeleteRRoomType(TRRoomType rRoomType);
        bool UpdateRRoomType(TRRoomType rRoomType);
        bool SaveRRoomType(TRRoomType rRoomType);
    }
}
