using System;
using System.Linq;
using Model.ServiceConnect;
using Model.SmsService;
using Xunit;

namespace Hotel.Tests
{
    // SMS templet contents and templets of the SMS service, through the client's Model.SmsService proxies.
    [Collection("Server")]
    public class SmsTests
    {
        public SmsTests(ServerFixture server)
        {
        }

        /// <summary>
        /// Wraps a call to the templet content contract of SmsService.
        /// </summary>
        static TResult Content<TResult>(Func<ISTempletContentService, TResult> call)
        {
            return ServiceChannel.Call("SmsService", call);
        }

        [Fact]
        public void TempletContentIsSavedFoundEditedAndDeleted()
        {
            // Ticks make the text unique, so Single finds this test's row among those earlier runs
            // left.
            string text = "尊敬的{name}，欢迎入住" + DateTime.Now.Ticks;
            // a content without an id is saved for the signed-in hotel
            Assert.True(Content(c => c.UpdateSTempletContent(new TSTempletcontent { _content = text })));
            // An empty filter lists every content of the signed-in hotel.
            var saved = Content(c => c.SearchSTempletContent(new TSTempletcontent())).Single(t => t._content == text);
            Assert.Equal("H0001", saved._hotel_code);

            saved._content = text + "！";
            Assert.True(Content(c => c.UpdateSTempletContent(saved)));
            Assert.Equal(text + "！", Content(c => c.SearchSTempletContent(new TSTempletcontent { _id = saved._id })).Single()._content);

            Assert.True(Content(c => c.DeleteSTempletContent(new TSTempletcontent { _id = saved._id })));
            Assert.Empty(Content(c => c.SearchSTempletContent(new TSTempletcontent { _id = saved._id })));
            // a content that is no longer there can be neither edited nor deleted
            var ex = Assert.ThrowsAny<Exception>(() => Content(c => c.DeleteSTempletContent(new TSTempletcontent { _id = saved._id })));
            Assert.Contains("不存在", ex.Message);
            Assert.ThrowsAny<Exception>(() => Content(c => c.UpdateSTempletContent(new TSTempletcontent { _id = saved._id, _content = "x" })));
        }

        [Fact]
        public void PointingATempletThatDoesNotExistAtAContentIsRefused()
        {
            string text = "充值成功" + DateTime.Now.Ticks;
            Assert.True(Content(c => c.UpdateSTempletContent(new TSTempletcontent { _content = text })));
            int contentId = Content(c => c.SearchSTempletContent(new TSTempletcontent())).Single(t => t._content == text)._id.Value;

            // No templet is expected to have id 987654.
            var ex = Assert.ThrowsAny<Exception>(() => ServiceChannel.Call<ISTempletService, bool>("SmsService", c => c.UpdateSTemplet(new TSTemplet { _id = 987654, _content_id = contentId, _is_send = 1 })));
            Assert.Contains("不存在", ex.Message);
            // The refused update leaves no templet pointing at the content.
            Assert.Empty(ServiceChannel.Call<ISTempletService, TSTemplet[]>("SmsService", c => c.SearchSTemplet(new TSTemplet { _content_id = contentId })));
        }

        // the field list of the SMS screen, and the members the birthday queue (CreateSmsQueue.CreateMemberBirQueue) asks for with WhereBeginTime = now
        [Fact]
        public void FieldsAreListedAndTheBirthdayQueueAsksForTodaysBirthdays()
        {
            // Both field queries list the same number of fields.
            Assert.Equal(ServiceChannel.Call<ISFieldService, TSField[]>("SmsService", c => c.SearchSField(new TSField())).Length,
                ServiceChannel.Call<ISFieldService, System.Collections.Generic.Dictionary<object, object>[]>("SmsService", c => c.QuerySField(new TSField())).Length);

            Model.UserService.TUGuest guest, other;
            var member = MemberTests.NewMember(out guest);
            guest._birthday = DateTime.Today.AddYears(-30);
            Assert.True(UserConnect.SaveUMemberAndUGuest(member, guest) > 0);
            var notToday = MemberTests.NewMember(out other);
            // The suffixes keep card and certificate numbers apart from the first member's.
            notToday._card_no += "1";
            other._cert_no += "1";
            // One day off today's birthday, so this member must not be found.
            other._birthday = DateTime.Today.AddYears(-30).AddDays(1);
            Assert.True(UserConnect.SaveUMemberAndUGuest(notToday, other) > 0);

            // _where_begintime set to now asks for members whose birthday is today.
            var found = UserConnect.QueryUMember(new Model.UserService.TUMember { _where_begintime = DateTime.Now });
            Assert.Contains(found, m => m._card_no == member._card_no);
            Assert.DoesNotContain(found, m => m._card_no == notToday._card_no);
        }

        // the birthday run as the start's 9:00 job runs it (EveryDayJobSmsImpl), the birthday templet (5) on: members without a phone
        // (none, or the empty one the member import writes for a blank 手机号) are passed over and the one with a phone is taken on
        // to the hotel's SMS account, which only the central server gives
        [Fact]
        public void BirthdayRunPassesOverAMemberWithoutAPhone()
        {
            string text = "{name}生日快乐" + DateTime.Now.Ticks;
            Assert.True(Content(c => c.UpdateSTempletContent(new TSTempletcontent { _content = text })));
            int contentId = Content(c => c.SearchSTempletContent(new TSTempletcontent())).Single(t => t._content == text)._id.Value;
            // Switches templet 5 on or off by _is_send, always pointing it at this test's content.
            Func<int, bool> birthdayTemplet = on => ServiceChannel.Call<ISTempletService, bool>("SmsService", c => c.UpdateSTemplet(new TSTemplet { _id = 5, _content_id = contentId, _is_send = on }));
            Assert.True(birthdayTemplet(1));
            // The log is captured to tell whether the run got as far as asking for the SMS
            // account.
            var log = new log4net.Appender.MemoryAppender();
            log4net.Config.BasicConfigurator.Configure(log);
            try
            {
                Model.UserService.TUGuest guest, blankGuest, other;
                var noPhone = MemberTests.NewMember(out guest);
                guest._birthday = DateTime.Today.AddYears(-30);
                Assert.True(UserConnect.SaveUMemberAndUGuest(noPhone, guest) > 0);
                var blankPhone = MemberTests.NewMember(out blankGuest);
                blankPhone._card_no += "2";
                blankGuest._cert_no += "2";
                blankGuest._birthday = DateTime.Today.AddYears(-50);
                blankPhone._tel = "";
                Assert.True(UserConnect.SaveUMemberAndUGuest(blankPhone, blankGuest) > 0);
                Action run = () =>
                {
                    // The job is built with only a JobDetail and joined, so the run is over before
                    // the log is read.
                    var job = new System.Threading.Thread(() => new MELREVIO.Server.Service.Jobs.Impl.EveryDayJobSmsImpl().Execute(new Quartz.JobExecutionContext(null, new Quartz.JobDetail("EveryDayJobSms", null, typeof(MELREVIO.Server.Service.Jobs.Impl.EveryDayJobSmsImpl)), null)));
                    job.Start();
                    job.Join();
                };
                run();
                // This message from CreateSmsQueue shows the run went on to ask the central server
                // for the SMS account.
                Func<bool> smsAccountAsked = () => log.GetEvents().Any(e => e.LoggerName.EndsWith(".CreateSmsQueue") && e.RenderedMessage == "云端网络不通，请检测网络状况");
                // Only phoneless birthday members exist so far, so the account is never asked for.
                Assert.False(smsAccountAsked());

                var withPhone = MemberTests.NewMember(out other);
                withPhone._card_no += "1";
                other._cert_no += "1";
                other._birthday = DateTime.Today.AddYears(-40);
                withPhone._tel = other._mobile;
                Assert.True(UserConnect.SaveUMemberAndUGuest(withPhone, other) > 0);

                run();
                // Taking the member with a phone on must log no error from the queue service.
                Assert.DoesNotContain(log.GetEvents(), e => e.Level == log4net.Core.Level.Error && e.LoggerName.EndsWith(".ICreateQueueServcie"));
                Assert.True(smsAccountAsked());
            }
            finally
            {
                // The log setup is reset and the birthday templet switched off, so later runs of
                // the job send nothing.
                log4net.LogManager.ResetConfiguration();
                birthdayTemplet(0);
            }
        }
    }
}
