using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Room;

namespace MELREVIO.Server.DataAccess.Room
{
    /// <summary>
    /// Data access for TRRoomType records. Search returns typed entities and Query returns
    /// Hashtable rows. Writes return bool.
    /// </summary>
    public interface IRRoomTypeDao
    {
        /// <summary>
        ///  房间类型表List查询
        /// </summary>
        /// <param name="tRRoomType"></param>
        /// <returns></returns>
        List<TRRoomType> SearchRRoomType(TRRoomType rRoomType);

        /// <summary>
        /// 房间类型表Hashtable查询
        /// </summary>
        /// <param name="tRRoomType"></param>
        /// <returns></returns>
        IList<Hashtable> QueryRRoomType(TRRoomType rRoomType);
        /// <summary>
        /// Takes a TRRoomType filter and returns Hashtable rows.
        /// </summary>
        IList<Hashtable> SelectAllStandardByRoomType(TRRoomType rRoomType);

        /// <summary>
        /// 删除
        /// </summary>
        bool DeleteRRoomType(TRRoomType rRoomType);

        /// <summary>
        /// 修改
        /// </summary>
        bool UpdateRRoomType(TRRoomType rRoomType);

        /// <summary>
        /// 保存
        /// </summary>
        bool SaveRRoomType(TRRoomType rRoomType);
    }
}
