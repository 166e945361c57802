/*
 * Keeps one shared registry of push callback channels keyed by session id, and delivers
 * notification and business messages to channels whose session's hotel code matches the message's
 * hotel code. Callers register channels with Add and drop them with Remove. PushNotificationMsg
 * and PushBusinessMsg each build a message on a new thread; notification messages are saved
 * through the hotel message service before delivery. Delivery walks a snapshot of the session ids
 * and marks delivered notifications as sent in storage. When a callback throws, that channel is
 * dropped and the notification is queued in unSendMsgList for its session id, and SyncObj guards
 * most changes to both dictionaries.
 */
namespace MELREVIO.Server.Service.MsgPush
{
    using MELREVIO.Server.Core.Common.Session;
    using MELREVIO.Server.Models.Hotel;
    using MELREVIO.Server.Models.Utils;
    using MELREVIO.Server.Service.Hotel;
    using log4net;
    using global::MsgPush.Contract;
    using static global::MsgPush.Contract.Enums;
    using global::MsgPush.Contract.Model;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;

    public class ChannelManager
    {
        private ILog log = LogManager.GetLogger(typeof(ChannelManager));
        /// <summary>
        /// Maps each session id to its callback channel, so there is at most one channel per id;
        /// Add also refuses a channel object already stored under any id.
        /// </summary>
        private Dictionary<string, IMsgPushCallback> callbackChannelList = new Dictionary<string, IMsgPushCallback>();
        /// <summary>
        /// Per session id, notification messages whose delivery threw; entries are only created in
        /// the catch blocks of the PushMessage overloads, and BusinessMsg instances are never
        /// queued here.
        /// </summary>
        private Dictionary<string, List<PushMsgBase>> unSendMsgList = new Dictionary<string, List<PushMsgBase>>();
        /// <summary>
        /// Public so outside code can share it; Monitor locks are reentrant, so Remove can take
        /// this lock again while PushMessage already holds it.
        /// </summary>
        public static readonly object SyncObj = new object();

        /// <summary>
        /// Lazy&lt;T&gt; creates the single instance on first access to Instance and is thread-safe
        /// by default; the protected constructor blocks construction from outside except by
        /// subclasses.
        /// </summary>
        private static readonly Lazy<ChannelManager> instance = new Lazy<ChannelManager>(() => new ChannelManager());

        public static ChannelManager Instance
        {
            get
            {
                return instance.Value;
            }
        }
        protected ChannelManager()
        {
        }

        public void Add(IMsgPushCallback callbackChannel, string sessionId)
        {
            try
            {
                // Searching Values is a linear scan over all channels; a channel object already
                // registered under any session id is left untouched, even if sessionId differs.
                if (this.callbackChannelList.Values.Contains<IMsgPushCallback>(callbackChannel))
                {
                    log.Info("已存在重复通道,SessionId:" + sessionId);
                }
                else if (this.callbackChannelList.Keys.Contains<string>(sessionId) && !this.callbackChannelList.Values.Contains<IMsgPushCallback>(callbackChannel))
                {
                    lock (SyncObj)
                    {
                        this.callbackChannelList.Remove(sessionId);
                        log.Info("移除了一个失效通道,SessionId:" + sessionId);
                        this.callbackChannelList.Add(sessionId, callbackChannel);
                        log.Info("重新添加了新的通道,SessionId:" + sessionId);
                    }
                }
                else
                {
                    lock (SyncObj)
                    {
                        // If the key exists by the time the lock is taken, Dictionary.Add throws
                        // ArgumentException, which the catch below logs, and the existing entry
                        // stays.
                        this.callbackChannelList.Add(sessionId, callbackChannel);
                        log.Info("添加了新的通道,SessionId:" + sessionId);
                    }
                }
            }
            catch (Exception exception)
            {
                log.Error("添加通道异常：" + exception.Message, exception);
            }
        }

        /// <summary>
        /// Removes by session id only; callbackChannel is never consulted, so whatever channel is
        /// stored for that id is dropped, and an unknown id only writes to the console.
        /// </summary>
        public void Remove(IMsgPushCallback callbackChannel, string sessionId)
        {
            try
            {
                if (!this.callbackChannelList.Keys.Contains<string>(sessionId))
                {
                    Console.WriteLine("不存在待移除通道,SessionId:" + sessionId);
                }
                else
                {
                    lock (SyncObj)
                    {
                        this.callbackChannelList.Remove(sessionId);
                        Console.WriteLine("移除了一个通道,SessionId:" + sessionId);
                    }
                }
            }
            catch (Exception exception)
            {
                log.Error("移除通道异常：" + exception.Message, exception);
            }
        }
        
        /// <summary>
        /// Delivers to matching sessions like the single-argument overload, but does not check that
        /// the session exists first, and may also remove key from DoSession.
        /// </summary>
        private void PushMessage(PushMsgBase message, string key)
        {
            if (callbackChannelList.Count > 0)
            {
                // Enumerates a copy of the keys because the catch block removes entries from
                // callbackChannelList while the loop runs.
                foreach (string sessionId in new List<string>(callbackChannelList.Keys))
                {
                    try
                    {
                        // A session missing from the store makes this line dereference null; that
                        // exception falls into the catch, which drops the channel and queues the
                        // message as failed.
                        string hCode1 = ((SessionModel)Session.GetSession.Get(sessionId)).ThUser.HotelCode;
                        string hCode2 = message.HotelCode;

                        // A null message hotel code matches no session, and a session with a null
                        // hotel code never matches either.
                        if ((hCode2 != null && hCode1 == hCode2))
                        {

                            callbackChannelList[sessionId].ReceiveMessage(message);

                            //修改消息相应表的状态
                            if (message is NotificationMsg)
                            {
                                UpdateMessage2SendedState(message);
                            }

                            //检查是否存在推送失败列表中
                            if (unSendMsgList.Count > 0)
                            {
                                if (unSendMsgList.ContainsKey(sessionId))
                                {
                                    callbackChannelList[sessionId].ReceiveMessage(message);
                                    //修改消息相应表的状态
                                    UpdateMessage2SendedState(message);
                                    unSendMsgList.Remove(sessionId);
                                    log.Error("通道恢复正常,推送失败列表中的消息【" + sessionId + "】");
                                }
                            }
                        }

                        //推送后删除session
                        if (callbackChannelList.Count() >= 2)
                            DoSession.Remove(key);
                    }
                    catch (Exception ex)
                    {
                        log.Error("通道异常,添加到失败列表中【" + sessionId + "】：" + ex.Message, ex);
                        lock (SyncObj)
                        {
                            // The failing channel is removed at once, so later pushes skip it
                            // until Add registers a channel for that id again.
                            callbackChannelList.Remove(sessionId);

                            // Only notifications are kept for retry; other message types are
                            // simply lost for this session.
                            if (message is NotificationMsg)
                            {
                                if (unSendMsgList.Keys.Contains(sessionId))
                                    unSendMsgList[sessionId].Add(message);
                                else
                                    unSendMsgList.Add(sessionId, new List<PushMsgBase>() { message });
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Main delivery path used by both public push methods; it removes channels whose session
        /// is gone, sends to matching ones, and flushes that session's queued notifications after a
        /// successful send.
        /// </summary>
        private void PushMessage(PushMsgBase message)
        {
            if (callbackChannelList.Count > 0)
            {
                foreach (string sessionId in new List<string>(callbackChannelList.Keys))
                {
                    try
                    {
                        string hCode1 = null;

                        // For this action value, hCode1 is copied from the message, so the match
                        // below only needs a non-null message hotel code; every registered channel
                        // then receives it without a session lookup.
                        if (message.Action == "登录提示")
                            hCode1 = message.HotelCode;
                        else
                        {

                            // Channels whose session has left the session store are removed and
                            // skipped; Remove takes SyncObj itself.
                            if (Session.GetSession.Get(sessionId) == null)
                            {
                                log.Info("通道失效，移除通道，SessionId：" + sessionId);
                                Remove(callbackChannelList[sessionId], sessionId);
                                continue;
                            }
                            else hCode1 = ((SessionModel)Session.GetSession.Get(sessionId)).ThUser.HotelCode;


                        }
                        string hCode2 = message.HotelCode;

                        if ((hCode2 != null && hCode1 == hCode2))
                        {
                            if (message.Action == "登录提示")
                            {
                                // After this action is delivered, the channel is dropped if its
                                // session no longer exists; ContainsKey under the lock covers
                                // another thread having removed it first.
                                callbackChannelList[sessionId].ReceiveMessage(message);
                                
                                lock (SyncObj)
                                {
                                    if (Session.GetSession.Get(sessionId) == null && callbackChannelList.ContainsKey(sessionId))
                                    {
                                        Remove(callbackChannelList[sessionId], sessionId);
                                    }
                                }
                            }
                            else
                            {
                                // Reached only for a live session with the same hotel code as the
                                // message.
                                callbackChannelList[sessionId].ReceiveMessage(message);
                                
                                //修改消息相应表的状态
                                if (message is NotificationMsg)
                                {
                                    UpdateMessage2SendedState(message);
                                }

                                //检查是否存在推送失败列表中
                                lock (SyncObj)
                                {
                                    // The queue is flushed in insertion order right after the new
                                    // message, so the newest arrives first; for example, with [m1,
                                    // m2] queued for S, a push of m3 sends m3, m1, m2, marks each
                                    // sent, and deletes S's entry. A business message can trigger
                                    // this flush too.
                                    if (unSendMsgList.Count > 0)
                                    {
                                        if (unSendMsgList.ContainsKey(sessionId))
                                        {
                                            foreach (PushMsgBase failedMsg in unSendMsgList[sessionId])
                                            {
                                                callbackChannelList[sessionId].ReceiveMessage(failedMsg);
                                                //修改消息相应表的状态
                                                UpdateMessage2SendedState(failedMsg);
                                            }
                                            unSendMsgList.Remove(sessionId);
                                            log.Error("通道恢复正常,推送失败列表中的消息【" + sessionId + "】");
                                        }
                                    }
                                }
                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        // Any exception from the session lookup, a callback or the flush ends up
                        // here and treats the channel as dead.
                        log.Error("通道异常,添加到失败列表中【" + sessionId + "】：" + ex.Message, ex);
                        lock (SyncObj)
                        {
                            callbackChannelList.Remove(sessionId);

                            if (message is NotificationMsg)
                            {
                                if (unSendMsgList.Keys.Contains(sessionId))
                                    unSendMsgList[sessionId].Add(message);
                                else
                                    unSendMsgList.Add(sessionId, new List<PushMsgBase>() { message });
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Records a delivered notification as sent, with the current time, by message id.
        /// </summary>
        private void UpdateMessage2SendedState(PushMsgBase message)
        {
            try
            {
                // The service is looked up by its Spring object name on every call, not cached.
                IHMessageService ihMsgService = MELREVIO.Server.Core.Common.SpringContextHolder<IHMessageService>.GetObject("HotelService");
                // For a message that is not a NotificationMsg, as yields null, so reading msg.Id
                // throws and the catch only logs; no row is updated.
                NotificationMsg msg = message as NotificationMsg;
                THMessage hMsg = new THMessage()
                {
                    SendTime = DateTime.Now,
                    MsgState = (int)MsgStateType.HasBeenSent,
                    MsgId = msg.Id
                };
                ihMsgService.UpdateHMessage(hMsg);
            }
            catch (Exception ex)
            {
                log.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Public counterpart that marks a notification handled, storing userId as the handler; it
        /// has the same null behaviour for non-notification messages.
        /// </summary>
        public void UpdateMessage2HandledState(PushMsgBase message, string userId)
        {
            try
            {
                IHMessageService ihMsgService = MELREVIO.Server.Core.Common.SpringContextHolder<IHMessageService>.GetObject("HotelService");
                NotificationMsg msg = message as NotificationMsg;
                THMessage hMsg = new THMessage()
                {
                    HandleTime = DateTime.Now,
                    MsgState = (int)MsgStateType.HasBeenHandled,
                    Handler = userId,
                    MsgId = msg.Id
                };
                ihMsgService.UpdateHMessage(hMsg);
            }
            catch (Exception ex)
            {
                log.Error(ex.Message, ex);
            }
        }

        public void PushNotificationMsg(string msgBody, MsgType msgType, List<Module> modules, string userId, string hotelCode, string actionString = "无动作")
        {
            // All work runs in this delegate on a dedicated thread, so the method returns before
            // the message is saved or pushed, and separate calls may be delivered out of call
            // order.
            Action action = () =>
            {
                NotificationMsg message = new NotificationMsg();
                message.Body = msgBody;
                message.Modules = modules;
                message.Type = msgType;
                // The id is generated before saving, so the stored row and the pushed message
                // share it, and UpdateMessage2SendedState finds the row by it.
                message.Id = PushMsgUtils.GetPushMsgId();
                message.State = global::MsgPush.Contract.Enums.State.Unsent;
                message.Creater = userId;
                message.HotelCode = hotelCode;
                message.CreateTime = DateTime.Now;
                message.Action = actionString;

                try
                {
                    IHMessageService ihMsgService = MELREVIO.Server.Core.Common.SpringContextHolder<IHMessageService>.GetObject("HotelService");
                    THMessage hMsg = Convert2DBMessage(message);
                    // Saving comes first; if SaveHMessage throws, PushMessage is skipped and only
                    // the log records the message body and hotel code.
                    ihMsgService.SaveHMessage(hMsg);

                    PushMessage(message);
                }
                catch (Exception ex)
                {
                    log.Error("----保存消息异常,消息体:" + msgBody + ";----酒店代码:" + hotelCode);
                    log.Error(ex.Message, ex);
                }
            };

            // A new Thread is a foreground thread by default, so the process is not left until
            // this push finishes; Highest priority is only a hint to the scheduler.
            Thread oThread = new Thread(new ThreadStart(action))
            {
                Name = "通知消息推送线程",
                Priority = ThreadPriority.Highest
            };

            try
            {
                // Only failures to start the thread reach this catch; exceptions inside the
                // delegate occur on the new thread.
                oThread.Start();
            }
            catch (Exception ex)
            {
                log.Error("----保存消息异常,消息体:" + msgBody + ";----酒店代码:" + hotelCode);
                log.Error(ex.Message, ex);
            }
        }

        // 将消息对象转换为数据库消息实体
        private THMessage Convert2DBMessage(NotificationMsg message)
        {
            // Copies the message fields one to one, storing enums as their int values and packing
            // the module list into one int with PushMsgUtils.ListOfEnums2Int. After an exception
            // the partly filled entity is still returned, so the save goes ahead with the fields
            // already set.
            THMessage hMsg = new THMessage();
            try
            {
                hMsg.MsgId = message.Id;
                hMsg.MsgType = (int)message.Type;
                hMsg.ModulesFlag = PushMsgUtils.ListOfEnums2Int<Module>(message.Modules);
                hMsg.MsgBody = message.Body;
                hMsg.MsgState = (int)message.State;
                hMsg.Creater = message.Creater;
                hMsg.HotelCode = message.HotelCode;
                hMsg.CreateTime = message.CreateTime;
                hMsg.SendTime = message.SendTime;
                hMsg.ReceiveTime = message.ReceiveTime;
                hMsg.HandleTime = message.HandleTime;
                hMsg.Handler = message.Handler;
                hMsg.ActionString = message.Action;
            }
            catch (Exception ex)
            {
                log.Error(ex.Message, ex);
            }
            return hMsg;
        }

        /// <summary>
        /// Business messages are not saved and not queued on failure, and since they are not
        /// NotificationMsg nothing is marked sent for them.
        /// </summary>
        public void PushBusinessMsg(string userId, MsgType msgType, string msgBody, string actionString, string hotelCode)
        {
            Action action = () =>
            {
                BusinessMsg message = new BusinessMsg();
                message.Id = PushMsgUtils.GetPushMsgId();
                message.Creater = userId;
                message.Type = msgType;
                message.Body = msgBody;
                message.Action = actionString;
                message.HotelCode = hotelCode;
                PushMessage(message);
            };

            // The thread names differ between the two overloads, which tells their log output
            // apart.
            Thread oThread = new Thread(new ThreadStart(action))
            {
                Name = "业务消息推送线程1",
                Priority = ThreadPriority.Highest
            };

            try
            {
                oThread.Start();
            }
            catch (Exception ex)
            {
                log.Error("PushBusinessMsg1:" + ex.Message, ex);
            }
        }

        /// <summary>
        /// Only the keys of items are used: after the push, each key is removed from DoSession. The
        /// try covers creating and starting the thread, not the delegate body that runs on it.
        /// </summary>
        public void PushBusinessMsg(Dictionary<string, object> items, string userId, MsgType msgType, string msgBody, string actionString, string hotelCode)
        {
            try
            {
                Action action = () =>
                {

                    BusinessMsg message = new BusinessMsg();
                    message.Id = PushMsgUtils.GetPushMsgId();
                    message.Creater = userId;
                    message.Type = msgType;
                    message.Body = msgBody;
                    message.Action = actionString;
                    message.HotelCode = hotelCode;
                    PushMessage(message);
                    foreach (var item in items)
                    {
                        // Runs after PushMessage returns, so these session entries are removed
                        // only after delivery was tried on every channel.
                        DoSession.Remove(item.Key);
                    }
                };

                Thread oThread = new Thread(new ThreadStart(action))
                {
                    Name = "业务消息推送线程2",
                    Priority = ThreadPriority.Highest
                };

                oThread.Start();
            }
            catch (Exception ex)
            {
                log.Error("PushBusinessMsg2:" + ex.Message, ex);
            }
        }
    }
}
