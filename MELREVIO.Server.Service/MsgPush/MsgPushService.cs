/*
 * Hosts a single-instance, multi-threaded WCF duplex service through which clients register
 * callback channels per session and report or send messages. Subscribe and UnSubscribe add and
 * remove the caller's callback in the shared ChannelManager, which later pushes messages out, so a
 * client must subscribe before it can receive anything. MarkHandled and SendNotificationMsg both
 * look up the user and hotel in the session store and then push through ChannelManager. The first
 * does this after updating the message record, and the second after updating a room's service
 * state for certain actions.
 */
namespace MELREVIO.Server.Service.MsgPush
{
    using MELREVIO.Server.Core.Common.Session;
    using MELREVIO.Server.Models.Utils;
    using MELREVIO.Server.Service.Hotel;
    using log4net;
    using global::MsgPush.Contract;
    using static global::MsgPush.Contract.Enums;
    using global::MsgPush.Contract.Model;
    using System;
    using System.Collections.Generic;
    using System.ServiceModel;

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class MsgPushService : IMsgPushService
    {
        private ILog log = LogManager.GetLogger(typeof(MsgPushService));

        public void Subscribe(string sessionId)
        {
            try
            {
                IMsgPushCallback callbackChannel = OperationContext.Current.GetCallbackChannel<IMsgPushCallback>();
                // The handlers registered here only write a log line.
                OperationContext.Current.Channel.Faulted += new EventHandler(this.Channel_Faulted);
                OperationContext.Current.Channel.Closed += new EventHandler(this.Channel_Closed);
                ChannelManager.Instance.Add(callbackChannel, sessionId);
                this.log.Info("成功连接到服务端【" + sessionId + "】");
            }
            catch (Exception exception)
            {
                this.log.Error(exception.Message, exception);
            }
        }

        private void Channel_Faulted(object sender, EventArgs e)
        {
            this.log.Info("Channel_Faulted");
        }

        private void Channel_Closed(object sender, EventArgs e)
        {
            this.log.Info("Channel_Closed");
        }

        public void UnSubscribe(string sessionId)
        {
            try
            {
                IMsgPushCallback callbackChannel = OperationContext.Current.GetCallbackChannel<IMsgPushCallback>();
                // The current callback channel and session id must match what Subscribe passed to
                // ChannelManager.
                ChannelManager.Instance.Remove(callbackChannel, sessionId);
            }
            catch (Exception exception)
            {
                this.log.Error(exception.Message, exception);
            }
        }

        public void MarkHandled(string msgId, string sessionId)
        {
            try
            {
                IHMessageService ihMsgService = MELREVIO.Server.Core.Common.SpringContextHolder<IHMessageService>.GetObject("HotelService");
                // If the session is missing, the cast yields null and the member access below
                // throws, and the catch then logs it.
                SessionModel session = (SessionModel)Session.GetSession.Get(sessionId);
                var re = ihMsgService.UpdateHMessage(new MELREVIO.Server.Models.Hotel.THMessage()
                {
                    MsgId = msgId,
                    MsgState = (int)MsgStateType.HasBeenHandled,
                    Handler = session.ThUser.UserId,
                    HandleTime = DateTime.Now
                });
                // Only a successful update triggers the SynchronousMessage push, which carries the
                // message id, user id and hotel code.
                if (re)
                {
                    ChannelManager.Instance.PushBusinessMsg(session.ThUser.UserId, MsgType.SynchronousMessage, msgId, "同步消息已处理状态", session.ThUser.HotelCode);
                }
            }
            catch (Exception ex)
            {
                this.log.Error(ex.Message, ex);
            }
        }

        public void SendNotificationMsg(string msgBody, MsgType msgType, List<Module> modules, string sessionId, string actionString = "无动作")
        {
            MELREVIO.Server.Business.Room.IRRoomBusiness edsBusiness = MELREVIO.Server.Core.Common.SpringContextHolder<MELREVIO.Server.Business.Room.IRRoomBusiness>.GetObject("RRoomBusiness");

            // Three recognised action strings set the room's service state code to waiting for
            // check, checking, or check OK. The room code comes from msgBody parsed as
            // RoomServiceModel JSON. Any other value, including the default, leaves the room
            // unchanged.
            switch (actionString)
            {
                case "查房请求":
                    edsBusiness.UpdateRRoom_code(new MELREVIO.Server.Models.Room.TRRoom { RoomCode = PushMsgUtils.JsonDeserialize<RoomServiceModel>(msgBody).RoomCode, RoomServiceStateCode = "ROOM_CHK_WAIT_STATE" });
                    break;
                case "收到查房请求答复-查房中。。。":
                    edsBusiness.UpdateRRoom_code(new MELREVIO.Server.Models.Room.TRRoom { RoomCode = PushMsgUtils.JsonDeserialize<RoomServiceModel>(msgBody).RoomCode, RoomServiceStateCode = "ROOM_CHKING_STATE" });
                    break;
                case "查房OK答复":
                    edsBusiness.UpdateRRoom_code(new MELREVIO.Server.Models.Room.TRRoom { RoomCode = PushMsgUtils.JsonDeserialize<RoomServiceModel>(msgBody).RoomCode, RoomServiceStateCode = "ROOM_CHK_OK" });
                    break;
                default:
                    break;
            }

            // Unlike the other operations, this one has no try/catch, so a missing session or bad
            // JSON ends the call with an exception instead of a log entry.
            SessionModel session = (SessionModel)Session.GetSession.Get(sessionId);
            ChannelManager.Instance.PushNotificationMsg(msgBody, msgType, modules, session.ThUser.UserId, session.ThUser.HotelCode, actionString);
        }

        /// <summary>
        /// The body is empty, so a call only confirms that the service answers.
        /// </summary>
        public void TestConnection()
        {

        }
    }
}
