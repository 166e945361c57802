/*
 * Tests the server's scheduled Quartz jobs and the operations around them on the shared running
 * server. The nightly fee trigger must survive a restart, and overdue reservations must be
 * cancelled after the start. The daily job must add the business report job, and the dirty-room
 * job must push a refresh over net.tcp. Police guest data is written at check-in and check-out,
 * the lock interface file is served, and the backup call answers false. Tests that change
 * hotel-wide settings put them back in finally blocks.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using Common;
using MELREVIO.Server.DataAccess.ApiPolice.Impl;
using MELREVIO.Server.Host;
using MELREVIO.Server.Service.Jobs;
using MELREVIO.Server.Service.Jobs.Impl;
using Model.HotelService;
using Model.RoomService;
using Model.ServiceConnect;
using Model.UserService;
using MsgPush.Contract;
using Quartz;
using Xunit;

namespace Hotel.Tests
{
    // The server start's scheduled jobs and the operations around them, on the running start.
    [Collection("Server")]
    public class JobTests
    {
        /// <summary>
        /// Taking the fixture ties the class to the collection's shared server; the value is not
        /// used.
        /// </summary>
        public JobTests(ServerFixture server)
        {
        }

        /// <summary>
        /// The server's own scheduler, read on each access from the Quartz factory QuartzBusiness
        /// holds.
        /// </summary>
        static IScheduler Scheduler
        {
            get { return QuartzBusiness.sfFactory.GetScheduler(); }
        }

        [Fact]
        public void NightlyFeeJobOfAnInHouseOrderOutlivesARestart()
        {
            string orderNo = AccountTests.CheckInAndFirstNight(RoomTests.NewRoom());
            // An order's fee triggers are named with its order number followed by "|"; the latest
            // next fire time among them is compared across the restart.
            Func<DateTime?> nextFee = () => Scheduler.GetTriggerNames(QuartzBusiness.TRIGGER_GROUP_NAME).Where(n => n.StartsWith(orderNo + "|"))
                .Max(n => Scheduler.GetTrigger(n, QuartzBusiness.TRIGGER_GROUP_NAME).GetNextFireTimeUtc());
            DateTime? before = nextFee();
            Assert.NotNull(before);

            // Stopping and starting the host on the same port reloads the jobs from what the
            // server kept.
            ServerHost.Stop();
            ServerHost.Start("http://127.0.0.1:" + ServiceChannel.Port + "/");
            DateTime? after = nextFee();
            Assert.NotNull(after);
            // The reloaded trigger must fire within 5 seconds of the time seen before the restart.
            Assert.Equal(before.Value, after.Value, TimeSpan.FromSeconds(5));
        }

        // with 客房预订自动取消 on, the start's auto-cancel (CancelReserve.Cancel) cancels reservations kept until yesterday, with their
        // rooms: the hotel's own and a 携程 one (source 2), which it also reports cancelled to 众荟
        [Fact]
        public void OverdueReservationIsCancelledAfterTheStart()
        {
            // The auto-cancel setting is switched on by setting _first_value to "1", and set back
            // to "0" in finally.
            var constant = HotelConnect.SearchHSysConstant(new THSysConstant { _code = Constants.YDQX }).Single();
            constant._first_value = "1";
            Assert.True(HotelConnect.BatchUpdateHSysConstant(new[] { constant }));
            try
            {
                // Both reservations start yesterday (inDay -1): one is the hotel's own, the other
                // has order source "2".
                string orderNo = ReservationTests.SaveReserve(RoomTests.NewRoom()._room_code, inDay: -1);
                string otaNo = ReservationTests.SaveReserve(RoomTests.NewRoom()._room_code, inDay: -1, orderSource: "2");
                ServerHost.Stop();
                ServerHost.Start("http://127.0.0.1:" + ServiceChannel.Port + "/");
                Func<string, string> state = no => UserConnect.SearchUReserve(new TUReserve { _order_no = no }).Single()._state;
                Func<string, string> roomState = no => UserConnect.SearchUReserveRoom(new TUReserveRoom { _main_order_no = no }).Single()._ReserveRoom._state;
                // The cancel runs after the start rather than inside it, so the test polls up to
                // 100 times at 200 ms, about 20 seconds, until neither room state is "0".
                for (int i = 0; i < 100 && (roomState(orderNo) == "0" || roomState(otaNo) == "0"); i++)
                    System.Threading.Thread.Sleep(200);
                // Both reservations and both of their rooms end in state "1".
                Assert.Equal(new[] { "1", "1", "1", "1" }, new[] { state(orderNo), roomState(orderNo), state(otaNo), roomState(otaNo) });
            }
            finally
            {
                constant._first_value = "0";
                HotelConnect.BatchUpdateHSysConstant(new[] { constant });
            }
        }

        [Fact]
        public void DailyJobLinesUpTheHotelsBusinessReport()
        {
            // The report job is deleted first, so finding it afterwards shows that this run added
            // it.
            QuartzBusiness.GetInstance().DeleteBusinessReportJob("H0001");
            // The job is run directly on the test thread with a hand-built context on the shared
            // scheduler, not through a trigger.
            new EveryDayJobImpl().Execute(new JobExecutionContext(Scheduler, new JobDetail("EveryDayJob", null, typeof(EveryDayJobImpl)), null));
            Assert.True(QuartzBusiness.GetInstance().IsExistsBusinessReportJob("H0001"));
        }

        /// <summary>
        /// Callback for the push channel: each message the server pushes is queued for the test to
        /// take, with a time-out.
        /// </summary>
        class Inbox : IMsgPushCallback
        {
            public readonly BlockingCollection<PushMsgBase> Messages = new BlockingCollection<PushMsgBase>();

            public void ReceiveMessage(PushMsgBase msg)
            {
                Messages.Add(msg);
            }
        }

        [Fact]
        public void DirtyRoomJobPushesTheRoomToTheSignedInClient()
        {
            TRRoom room = RoomTests.NewRoom();
            string orderNo = CheckInTests.CheckIn(room, 268);
            var order = UserConnect.SearchUOrder(new TUOrder { _order_no = orderNo }).Single();

            var inbox = new Inbox();
            // The push service listens on the port after the service port, over net.tcp with no
            // security.
            var factory = new DuplexChannelFactory<IMsgPushService>(new InstanceContext(inbox), new NetTcpBinding(SecurityMode.None),
                "net.tcp://127.0.0.1:" + (ServiceChannel.Port + 1) + "/MsgPushService/IMsgPushService");
            IMsgPushService push = factory.CreateChannel();
            // Subscribing with the fixture's session id makes this client the signed-in one that
            // receives the pushes.
            push.Subscribe(ServerFixture.SessionId);
            // subscribed before the stay is moved back, so no run of the job (the start's own included) turns the room dirty unseen
            Assert.Equal(Constants.SUCCESS, UserConnect.UpdateUOrder(new TUOrder { _id = order._id, _check_in_time = DateTime.Now.AddDays(-1) }));
            try
            {
                System.Threading.Thread.Sleep(500);
                // the start's own run re-schedules the job for the next ZKZZ time (tomorrow): forced before that, the forced trigger is
                // replaced by that re-schedule, or the forced run finds the next run hours ahead and skips
                for (int i = 0; i < 300 && !(Scheduler.GetTrigger("ChangeRoomStatus", QuartzBusiness.TRIGGER_GROUP_NAME)?.GetNextFireTimeUtc() > DateTime.UtcNow.AddMinutes(30)); i++)
                    System.Threading.Thread.Sleep(100);
                // Forces a run of AlterCheckInRoomStatusImpl under the name ChangeRoomStatus,
                // after the loop has seen the next scheduled run more than 30 minutes ahead or has
                // waited 30 seconds.
                QuartzBusiness.GetInstance().AddSimpleJobForce("ChangeRoomStatus", 0, typeof(AlterCheckInRoomStatusImpl));
                PushMsgBase msg;
                do
                {
                    // Pushes for other rooms may come first, so they are skipped until this room's
                    // code arrives; each wait lasts up to 10 seconds and fails the test on
                    // time-out.
                    Assert.True(inbox.Messages.TryTake(out msg, 10000), "no refresh pushed");
                } while (msg.Body != room._room_code);
                Assert.Equal("刷新房态", msg.Action);
                // The backdated stay's room now has state code Constants.OD.
                Assert.Equal(Constants.OD, RoomConnect.SearchRRoom(new TRRoom { _room_code = room._room_code }).Single()._room_state_code);
            }
            finally
            {
                // The subscription and the channel are closed even when an assertion failed.
                push.UnSubscribe(ServerFixture.SessionId);
                factory.Abort();
                // Mono's net.tcp channel leaves its never-committed ambient transaction on this pooled thread: cleared, as the server
                // start does, so server work that later runs on the thread does not join it and hold its rows locked
                System.Transactions.Transaction.Current = null;
            }
        }

        [Fact]
        public void PoliceUploadWritesEveryGuestOfTheCheckIn()
        {
            // Securityproperties: the police interface switched on
            Assert.Equal(Constants.SUCCESS, new HotelServiceClient().ThirdSetsetApiPoliceType(new ApiPoliceType { IsOpen = true, TypeName = "四川航天金穗接口" }));
            try
            {
                TRRoom room = RoomTests.NewRoom();
                TUCheckIn checkIn = CheckInTests.WalkIn(room, 268);
                // A companion with its own certificate, so the check-in has two guests to write.
                checkIn._Tutogethers = new[] { new TUGuest { _name = RoomTests.Unique("王"), _cert_type = "1", _cert_no = "3101" + RoomTests.Unique("2").PadLeft(14, '0'), _sex = 2 } };
                string orderNo = UserConnect.CheckInNew(CheckIntype.NORMALCHECKIN, null, null, null, new[] { checkIn }).OrderNoList.Single();

                // Suppressing the ambient transaction keeps the DAO's read out of any transaction
                // current on this thread.
                using (new System.Transactions.TransactionScope(System.Transactions.TransactionScopeOption.Suppress))
                {
                    var guests = new TGuestInfoDao().SearchTGuestInfo(new MELREVIO.Server.NewModel.ApiPolice.TGuestInfo { RoomNo = room._room_no });
                    // One row per guest: the main guest's source id is the order number, and the
                    // companion's is the order number followed by "0".
                    Assert.Equal(new[] { orderNo, orderNo + "0" }, guests.Select(g => g.Sourceid).OrderBy(s => s).ToArray());
                }

                // check-out (AccountsProcessVm.CheckOut) with the Xi'an interface: the guest's t_jk_guest_out row
                Assert.Equal(Constants.SUCCESS, new HotelServiceClient().ThirdSetsetApiPoliceType(new ApiPoliceType { IsOpen = true, TypeName = "西安公安接口" }));
                // The first night is paid in cash before the check-out.
                AccountTests.CollectCash(AccountTests.FirstNight(orderNo), room, 268);
                // A memory appender records every log event during the check-out, so the test can
                // see that none comes from a logger ending in ApiPoliceTypeComm.
                var log = new log4net.Appender.MemoryAppender();
                log4net.Config.BasicConfigurator.Configure(log);
                var rela = UserConnect.SearchUOrderRela(new TUOrderRela { _order_no = orderNo }).Single();
                // SaveOut checks the stay out with its relation code and group mark, the order's
                // room, and a history of 268 room charge and 0 other charges.
                HotelConnect.SaveOut(new TUOrderRela { _rela_code = rela._rela_code, _group_mark = rela._group_mark }, new TUOrder { _order_no = orderNo, _room_no = room._room_no, _room_code = room._room_code },
                    new TRRoom { _room_state_code = Constants.OC }, new TUHistoryOrder { _roomcharge = 268, _other = 0 });
                using (new System.Transactions.TransactionScope(System.Transactions.TransactionScopeOption.Suppress))
                {
                    // Exactly one check-out row exists for the room.
                    Assert.Single(new JkGuestOutDao().SearchJkGuestOut(new MELREVIO.Server.NewModel.ApiPolice.JkGuestOut { Roomid = room._room_no }));
                }
                Assert.DoesNotContain(log.GetEvents(), e => e.LoggerName.EndsWith("ApiPoliceTypeComm"));
            }
            finally
            {
                // Logging is reset and the police interface switched off again, whatever the
                // outcome.
                log4net.LogManager.ResetConfiguration();
                new HotelServiceClient().ThirdSetsetApiPoliceType(new ApiPoliceType { IsOpen = false, TypeName = "" });
            }
        }

        [Fact]
        public void LockInterfaceFileIsFoundAndDownloadedByHttpGet()
        {
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "InterfaceFile", "Lock");
            Directory.CreateDirectory(dir);
            // The file is written under InterfaceFile/Lock in the test's base directory, and the
            // service's answer must name that path.
            File.WriteAllBytes(Path.Combine(dir, "JOBSLOCK.zip"), new byte[] { 80, 75, 5, 6 });

            // Asks the service for the file's path with equipment type "1" and brand JOBSLOCK.
            string path = ServiceChannel.Call<Model.ProcessInterfaceDownload.IProcessInterfaceDownload, string>("ProcessInterfaceDownload", c => c.CheckInterfaceFilePathInServer("1", "JOBSLOCK"));
            Assert.Equal(Path.Combine(dir, "JOBSLOCK.zip"), path);
            byte[] file = new WebClient().DownloadData(string.Format("http://127.0.0.1:{0}/InterfaceFilesDownloadService/IInterfaceFilesDownloadService/do?equipmentType=1&brandType=JOBSLOCK", ServiceChannel.Port));
            // The HTTP GET endpoint returns exactly the four bytes written.
            Assert.Equal(new byte[] { 80, 75, 5, 6 }, file);
        }

        [Fact]
        public void BackupAnswersNoneSoDataInitialisationGoesOn()
        {
            // DataInitViewModel.InintData initialises only when BackUp() is false
            Assert.False(new SysHzServiceClient().BackUp());
        }
    }
}
