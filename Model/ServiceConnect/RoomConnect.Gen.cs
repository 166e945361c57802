/*
 * Returns room data in the shapes callers keep, both through the Room helper. LS_SearchRRoom
 * replaces a null reply with an empty array, and SelectAllStandardByRoomType maps the returned
 * rows to StandardModel through Rows.ToCollection.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Model.RoomModels;
using Model.RoomService;

namespace Model.ServiceConnect
{
    /// <summary>
    /// 房间服务中调用方要数组或客户端模型的操作
    /// </summary>
    public static partial class RoomConnect
    {
        /// <summary>
        /// 连锁房间查询（调用方保存为数组）
        /// </summary>
        public static TRRoom[] LS_SearchRRoom(TRRoom rRoom)
        {
            return Room<IRRoomService, TRRoom[]>(c => c.LS_SearchRRoom(rRoom)) ?? new TRRoom[0];
        }

        /// <summary>
        /// 各房型下的入住标准
        /// </summary>
        public static ObservableCollection<StandardModel> SelectAllStandardByRoomType(TRRoomType rRoomType)
        {
            return Rows.ToCollection<StandardModel>(Room<IRRoomTypeService, Dictionary<object, object>[]>(c => c.SelectAllStandardByRoomType(rRoomType)));
        }
    }
}
