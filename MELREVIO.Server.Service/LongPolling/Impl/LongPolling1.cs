/*
 * Serves a WCF long-poll where each call blocks for about a minute at most, checking the caller's
 * session every half second. Once the session's Refresh flag is set, the call returns the room
 * entries queued on the session. The session model is the shared state: whatever sets Refresh and
 * fills RoomList hands the data over, and this method takes it by copying the list and then
 * clearing the list and the flag. Multiple concurrency without a synchronization context lets many
 * waiting calls run at once, each on its own thread.
 */
namespace MELREVIO.Server.Service.LongPolling.Impl
{
    using MELREVIO.Server.Core.Common.Session;
    using MELREVIO.Server.Models.Utils;
    using log4net;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.ServiceModel;
    using System.Threading;

    [ServiceBehavior(IncludeExceptionDetailInFaults=true, ConcurrencyMode=ConcurrencyMode.Multiple, UseSynchronizationContext=false)]
    public class LongPolling : BaseService, ILongPollingService
    {
        private ILog log = LogManager.GetLogger(typeof(LongPolling));

        public List<string> LongPollingSer(string sessionId)
        {
            List<string> result = new List<string>();
            System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();
            try
            {
                stopwatch.Start();
                while (true)
                {
                    long ms;
                    // The timeout is 60000 ms of elapsed time, checked before each poll. With 500
                    // ms sleeps the loop ends after roughly 120 checks and returns an empty list.
                    if ((ms = stopwatch.ElapsedMilliseconds) > 60000L)
                    {
                        this.log.Error(string.Concat(new object[] { "(", ms, ")设定超时时间5分钟返回:", sessionId }));
                        break;
                    }

                    // A missing session is not an error, and the loop keeps waiting until the
                    // timeout.
                    SessionModel smodel = Session.GetSession.Get(sessionId) as SessionModel;
                    if (smodel != null)
                    {
                        bool lockTaken = false;
                        try
                        {
                            // The copy, the flag reset and the clear all run under the lock on the
                            // session object. Code that locks the same object can't add rooms
                            // between the copy and the clear.
                            Monitor.Enter(smodel, ref lockTaken);

                            if (smodel.Refresh)
                            {
                                result.Clear();
                                for (int i = 0; i < smodel.RoomList.Count; i++)
                                {
                                    result.Add(smodel.RoomList[i]);
                                }
                                smodel.Refresh = false;
                                smodel.RoomList.Clear();
                                break;
                            }
                        }
                        finally
                        {
                            if (lockTaken)
                            {
                                Monitor.Exit(smodel);
                            }
                        }
                    }

                    if (result.Count == 0)
                    {
                        Thread.Sleep(500);
                    }
                }
            }
            catch (Exception ex2)
            {
                this.log.Error(ex2.Message, ex2);
            }

            stopwatch.Stop();
            return result;
        }
    }
}
