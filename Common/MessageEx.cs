/*
 * Wraps the shared MVVM Light messenger so callers can broadcast a notification by its text,
 * optionally with a typed payload and optionally to recipients of one type only. The room-state
 * helpers and SendNotificationMsgEx build on the payload overload, so receivers tell these
 * messages apart by the notification text and the payload type.
 */
using System.Collections.Generic;
using GalaSoft.MvvmLight.Messaging;
using MsgPush.Contract;
using static MsgPush.Contract.Enums;

namespace Common
{
    public class MessageEx
    {
        #region 普通消息

        /// <summary> 通过消息中介发送指定内容的消息 </summary>
        public static void SendMessage(string notification)
        {
            Messenger.Default.Send(new NotificationMessage(notification));
        }

        /// <summary> 通过消息中介发送指定内容的消息 </summary>
        public static void SendMessage<TTarget>(string notification)
        {
            // The second type argument limits delivery to recipients registered with type TTarget,
            // so other subscribers to the same message type don't receive it.
            Messenger.Default.Send<NotificationMessage, TTarget>(new NotificationMessage(notification));
        }

        /// <summary> 通过消息中介发送指定内容的消息 </summary>
        public static void SendMessage<TMessage>(TMessage content, string notification)
        {
            Messenger.Default.Send(new NotificationMessage<TMessage>(content, notification));
        }

        /// <summary> 通过消息中介发送指定内容的消息 </summary>
        public static void SendMessage<TMessage, TTarget>(TMessage content, string notification)
        {
            Messenger.Default.Send<NotificationMessage<TMessage>, TTarget>(
                new NotificationMessage<TMessage>(content, notification));
        }

        /// <summary>
        /// 通知客户端刷新指定房号的房态图
        /// </summary>
        public static void RefreshRoomStateEx(string roomCode)
        {
            SendMessage(roomCode, "刷新房态");
        }

        /// <summary>
        /// 通知客户端刷新指定房号集合的房态图
        /// </summary>
        /// <param name="roomCodeList">房号集合</param>
        public static void RefreshRoomStateEx(List<string> roomCodeList)
        {
            // Joins the codes with quote-comma-quote separators, so the list 101, 102 becomes
            // 101','102 here and '101','102' after the next line; an empty list ends up as ''.
            string roomCodeListStr = string.Join("','", roomCodeList);
            roomCodeListStr = "'" + roomCodeListStr + "'";
            // Uses the same notification text as the single-room overload, so a receiver of string
            // payloads gets both forms and must handle a quoted list as well as a bare code.
            SendMessage(roomCodeListStr, "刷新房态");
        }

        #endregion 普通消息

        #region 扩展的信息

        /// <summary>
        /// 推送消息到客户端
        /// </summary>
        /// <param name="msgBody">消息内容</param>
        /// <param name="msgType">消息类型，比如：普通消息、快速下房消息</param>
        /// <param name="modules">目标客户端模块</param>
        /// <param name="actionString">事件行为逻辑标记</param>
        public static void SendNotificationMsgEx(string msgBody, MsgType msgType, List<Module> modules, string actionString)
        {
            NotificationMsg msg = new NotificationMsg
            {
                Body = msgBody,
                Type = msgType,
                Modules = modules,
                Action = actionString
            };
            // The action string also becomes the notification text, so receivers can filter on it
            // without unpacking the payload.
            SendMessage(msg, actionString);
        }

        #endregion 扩展的信息
    }
}
