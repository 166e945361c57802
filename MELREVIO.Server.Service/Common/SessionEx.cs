/*
 * Sends room-state refresh messages and marks sessions for building updates. Both
 * AddRoomListToSeeion overloads resolve the sender the same way. When User.GetUser throws or
 * returns null, the sender is "System"; otherwise it is the user's id and hotel. They then push a
 * RefreshClientData message through ChannelManager. AddbBulding walks the session dictionary,
 * flags each session for refresh and appends the building code.
 */
using MELREVIO.Server.Core.Common.Session;
using MELREVIO.Server.Models.Utils;
using log4net.Config;
using System;
using System.Collections.Generic;
using System.Linq;
using MELREVIO.Server.Core.Common;
using MELREVIO.Server.Service.MsgPush;
using MsgPush.Contract;
using static MsgPush.Contract.Enums;
using log4net;
using MELREVIO.Server.Service.Common;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.Room;
using MELREVIO.Server.Business.Room;

namespace MELREVIO.Server.Service.Common
{
    public class SessionEx
    {
        private static ILog log = LogManager.GetLogger(typeof(SessionEx));

        /// <summary>
        /// 刷新房态 方法
        /// </summary>
        /// <param name="roomCode">房态编号</param>
        public static void AddRoomListToSeeion(string roomCode)
        {
            // A blank room code ends the call without sending any message.
            if (string.IsNullOrWhiteSpace(roomCode))
                return;

            string srcUserId = null;
            string hotelCode = null;
            THUser operationUser = null;
            try
            {
                operationUser = User.GetUser();
            }
            catch (Exception)
            {
                srcUserId = "System";
            }

            //外部调用
            if (operationUser == null)
            {
                srcUserId = "System";
                // With no user to supply a hotel, the hotel comes from the room record. First
                // throws if the room code is unknown.
                hotelCode = SpringContextHolder<IRRoomBusiness>.GetObject("RRoomBusiness").SearchRRoom(new TRRoom { RoomCode = roomCode }).First().HotelCode;
            }
            else
            {
                srcUserId = operationUser.UserId;
                hotelCode = operationUser.HotelCode;
            }

            //发送推送消息
            ChannelManager.Instance.PushBusinessMsg(srcUserId, MsgType.RefreshClientData, roomCode, "刷新房态", hotelCode);
        }

        /// <summary>
        /// This overload has no blank check and no room lookup, so a system caller sends the
        /// message with a null hotel code.
        /// </summary>
        public static void AddRoomListToSeeion(List<string> roomCodeList)
        {
            string srcUserId = null;
            string hotelCode = null;
            THUser operationUser = null;
            try
            {
                operationUser = User.GetUser();
            }
            catch (Exception)
            {
                srcUserId = "System";
            }

            //外部调用
            if (operationUser == null)
            {
                srcUserId = "System";
            }
            else
            {
                srcUserId = operationUser.UserId;
                hotelCode = operationUser.HotelCode;
            }

            string roomCodeStr;
            // Example: ["101","102"] becomes '101','102'. An empty list becomes two single quotes.
            roomCodeStr = string.Join("','", roomCodeList);
            roomCodeStr = "'" + roomCodeStr + "'";

            //发送推送消息
            ChannelManager.Instance.PushBusinessMsg(srcUserId, MsgType.RefreshClientData, roomCodeStr, "刷新房态", hotelCode);
        }

        /// <summary>
        /// 更新遍历工具列表
        /// </summary>
        /// <param name="code"></param>
        public static void AddbBulding(String code)
        {
            SessionContext session = Session.GetSession;
            Dictionary<String, Object> dic = session.SessionDic();
            foreach (KeyValuePair<String, Object> dicInfo in dic)
            {
                // A value that is not a SessionModel ends the whole method, so entries after it
                // are not updated.
                SessionModel model = dicInfo.Value as SessionModel;
                if (model == null)
                    return;
                model.Refresh = true;
                if (model.BuildingList == null)
                {
                    model.BuildingList = new List<String>();
                }
                // Codes are appended without a duplicate check, so adding the same building twice
                // lists it twice.
                model.BuildingList.Add(code);
            }
        }
    }
}
