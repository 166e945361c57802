/*
 * Builds hotel SMS messages from stored templates, saves each as a queue row, and later submits
 * pending rows to a remote SMS web service. Each Create…Queue method calls CreateContent to load a
 * template's text into _sendContent and its placeholder map into _dic. It then fills the
 * placeholders from business objects, either by reflection in the Init… helpers or by explicit
 * Replace calls, and prefixes the hotel's SmsSign. The message must then pass the template switch,
 * the account check from GetSmsId and AbleSendSms before SaveSQueue runs and a scheduler job is
 * added. SendSms reads rows with Status 0, posts each one as escaped XML through the web service
 * client and writes back a status taken from the parsed reply. Replies are parsed by
 * ResoveResultXmlString into the shared dictionary field, so GetSmsId and SendSms read their
 * results from instance state that the next parse overwrites.
 */
#region using...
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using MELREVIO.Server.Common;
using MELREVIO.Server.Core.Common;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.Room;
using MELREVIO.Server.Models.Sms;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Service.Common;
using MELREVIO.Server.Service.Hotel;
using MELREVIO.Server.Service.Jobs;
using MELREVIO.Server.Service.Jobs.Impl;
using MELREVIO.Server.WebService;
using Constants = MELREVIO.Server.Common.Constants;
#endregion

namespace MELREVIO.Server.Service.Sms.Impl
{
    public partial class CreateSmsQueue : BaseService, ICreateQueueServcie
    {
        /// <summary>
        /// Placeholder map built by CreateContent. The key is a field name (a property name of a
        /// business object, or a fixed key such as _cz_money) and the value is the placeholder text
        /// found in the template content. It is cleared and rebuilt on every CreateContent call, so
        /// it only ever describes the template loaded last.
        /// </summary>
        private Dictionary<string, string> _dic = new Dictionary<string, string>();
        /// <summary>
        /// Template text being filled in. CreateContent resets it to empty and loads the template,
        /// and each Replace call on it moves it closer to the final message body.
        /// </summary>
        private string _sendContent;
        /// <summary>
        /// Recipient number for anomaly messages. CreateContent writes it only when the template id
        /// is 8 or 9, and CreateAnomalyQueue uses it as the queue's Tel.
        /// </summary>
        private string _sendTel;

        /// <summary>
        /// Last parsed service reply, keyed by child element name. ResoveResultXmlString clears and
        /// refills it and returns this same instance, so each parse replaces what an earlier reader
        /// saw.
        /// </summary>
        public Dictionary<string, string> dictionary = new Dictionary<string, string>();

        #region 新会员开卡短信
        /// <summary>
        /// 增加会员开卡队列
        /// </summary>
        /// <param name="uMember">会员类</param>
        /// <param name="uGuest">客人类</param>
        public void CreateAddMemberQueue(TUMember uMember, TUGuest uGuest)
        {
            #region 查询酒店类型

            // 根据当前登录用户取酒店代码
            var hotelService = SpringContextHolder<IHotelService>.GetObject("HotelService");
            // Loads the member's hotel through the service fetched by name from
            // SpringContextHolder. First throws when no hotel has that code, so this lookup must
            // succeed even when a logged-in user's hotel replaces it below.
            var hotelList1 = hotelService.SearchHHotel_qly(new THHotel { HotelCode = uMember.HotelCode });
            var hotel = hotelList1.First();

            var hotelCode = uMember.HotelCode;
            // When a user is logged in, that user's hotel code and the matching entry in their own
            // HHotels list win over the member's hotel. Find returns null if the list lacks that
            // code.
            if (Common.User.GetUser() != null)
            {
                hotelCode = Common.User.GetUser().HotelCode;
                hotel = Common.User.GetUser().HHotels.Find(x => x.HotelCode == hotelCode);
            }
            // The name is copied from the guest before InitMember runs, so a Name placeholder in
            // the template is filled with the guest's name.
            uMember.Name = uGuest.Name;
            // CreateContent has to come first: it resets _sendContent and _dic, and the Init calls
            // only replace placeholders it recorded. Template 1 is the new-member message.
            CreateContent(1);
            InitMember(uMember);
            InitGuest(uGuest);
            // The queue row is built before any send checks. Status 0 marks it as pending for
            // SendSms, which selects only rows with Status 0.
            TSQueue queue = new TSQueue()
            {
                Content = hotel.SmsSign + _sendContent,
                HotelCode = hotelCode,
                CreateTime = DateTime.Now,
                Status = 0,
                Tel = uMember.Tel,
                TemplateId = 1
            };

            #endregion 模板id为1

            // A template row with IsSend 0 ends the call without saving anything. A missing row
            // does not block sending, though CreateContent then found no text and the content is
            // just the hotel sign.
            List<TSTemplet> listTemplet = BusinessDataAccessFacade.BusinessFacade.StempletBusiness.
                SearchSTemplet(new TSTemplet { Id = 1 });
            if (listTemplet.Any())
            {
                TSTemplet templet = listTemplet[0];
                if (templet.IsSend == 0)
                {
                    return;
                }
            }

            // GetSmsId asks the remote service for the hotel's account. A null result (service
            // gate off, no remote hotel code, failed reply, business not opened) or a remaining
            // amount of zero or less drops the message without an error.
            TSInfo info = GetSmsId(hotel);

            if (info == null || Convert.ToInt32(info.MsgAmount) <= 0)
            {
                return;
            }

            // AbleSendSms rejects an empty Tel or content, and a hotel with no remote hotel code.
            if (!AbleSendSms(queue))
            {
                return;
            }

            // Only a failed save raises an error; every earlier check returns quietly.
            bool flag = BusinessDataAccessFacade.BusinessFacade.SQueueBusiness.SaveSQueue(queue);

            if (!flag)
            {
                throw new Exception(Constants.SMSERROR);
            }

            // The job name joins the queue Id read after the save with DateTime.Now.ToBinary().
            // For queue 42 that gives "sms-42-" followed by the binary timestamp, so each call
            // produces a different name.
            var jobName = "sms-" + queue.Id + "-" + DateTime.Now.ToBinary();

            // Hands the job to the QuartzBusiness wrapper with job type AccountImpl and the value
            // 1d. What AccountImpl runs is defined outside this class.
            QuartzBusiness.GetInstance().AddSimpleTriggerJob(jobName, 1d, typeof(AccountImpl));
        }

        #endregion

        #region 会员充值短信
        /// <summary>
        /// 增加会员充值队列
        /// </summary>
        /// <param name="uMember">会员类</param>
        /// <param name="uGuest">客人类</param>
        /// <param name="recharge">充值金额</param>
        /// <param name="gift">赠送金额</param>
        public void CreateMemberRecQueue(TUMember uMember, TUGuest uGuest, float recharge, float gift)
        {
            // Falls back to the logged-in user's hotel code when the member has none. Unlike
            // CreateAddMemberQueue, this method needs a logged-in user either way, because the
            // hotel always comes from the user's HHotels.
            var hotelCode = uMember.HotelCode;
            if (string.IsNullOrEmpty(hotelCode))
            {
                hotelCode = Common.User.GetUser().HotelCode;
            }
            //模板id为2
            var hotel = Common.User.GetUser().HHotels.Find(x => x.HotelCode == hotelCode);
            uMember.Name = uGuest.Name;
            // Template 2. After the member and guest properties are applied, the two amount
            // placeholders are replaced with the float values as text.
            CreateContent(2);
            InitMember(uMember);
            InitGuest(uGuest);

            // Amounts use float.ToString with the current culture. For example, recharge 100 and
            // gift 20.5 appear as "100" and "20.5"; a key missing from _dic means the template has
            // no such placeholder.
            if (_dic.ContainsKey("_cz_money"))
            {
                _sendContent = _sendContent.Replace(_dic["_cz_money"], recharge.ToString());
            }

            if (_dic.ContainsKey("_zs_money"))
            {
                _sendContent = _sendContent.Replace(_dic["_zs_money"], gift.ToString());
            }
            TSQueue queue = new TSQueue
            {
                Content = hotel.SmsSign + _sendContent,
                HotelCode = hotelCode,
                CreateTime = DateTime.Now,
                Status = 0,
                Tel = uMember.Tel,
                TemplateId = 2
            };

            // This is the same gate as in the other queue methods. A disabled template, a missing
            // or empty account, or a failed AbleSendSms ends the call with nothing saved.
            List<TSTemplet> listTemplet = BusinessDataAccessFacade.BusinessFacade.StempletBusiness.
                SearchSTemplet(new TSTemplet { Id = 2 });
            if (listTemplet.Any())
            {
                TSTemplet templet = listTemplet[0];
                if (templet.IsSend == 0)
                {
                    return;
                }
            }
            TSInfo info = GetSmsId(hotel);

            if (info == null || Convert.ToInt32(info.MsgAmount) <= 0)
            {
                return;
            }

            if (!AbleSendSms(queue))
            {
                return;
            }

            bool flag = BusinessDataAccessFacade.BusinessFacade.SQueueBusiness.SaveSQueue(queue);

            if (!flag)
            {
                throw new Exception(Constants.SMSERROR);
            }

            var jobName = "sms-" + queue.Id + "-" + DateTime.Now.ToBinary();

            QuartzBusiness.GetInstance().AddSimpleTriggerJob(jobName, 1d, typeof(AccountImpl));
        }

        /// <summary>
        /// 外部增加会员充值队列
        /// </summary>
        /// <param name="uMember">会员类</param>
        /// <param name="uGuest">客人类</param>
        /// <param name="recharge">充值金额</param>
        /// <param name="gift">赠送金额</param>
        public void CreateMemberRecQueue_Third(TUMember uMember, TUGuest uGuest, float recharge, float gift, THHotel hotel)
        {
            // Variant for callers with no logged-in user. The hotel is passed in and supplies both
            // the sign and the account lookup, while the queue's HotelCode is taken from the
            // member as it is, even when empty.
            var hotelCode = uMember.HotelCode;
            //模板id为2
            uMember.Name = uGuest.Name;
            // Uses the same template 2 as CreateMemberRecQueue, so both paths produce the same
            // message layout.
            CreateContent(2);
            InitMember(uMember);
            InitGuest(uGuest);

            if (_dic.ContainsKey("_cz_money"))
            {
                _sendContent = _sendContent.Replace(_dic["_cz_money"], recharge.ToString());
            }

            if (_dic.ContainsKey("_zs_money"))
            {
                _sendContent = _sendContent.Replace(_dic["_zs_money"], gift.ToString());
            }
            TSQueue queue = new TSQueue
            {
                Content = hotel.SmsSign + _sendContent,
                HotelCode = hotelCode,
                CreateTime = DateTime.Now,
                Status = 0,
                Tel = uMember.Tel,
                TemplateId = 2
            };

            List<TSTemplet> listTemplet = BusinessDataAccessFacade.BusinessFacade.StempletBusiness.
                SearchSTemplet(new TSTemplet { Id = 2 });
            if (listTemplet.Any())
            {
                TSTemplet templet = listTemplet[0];
                if (templet.IsSend == 0)
                {
                    return;
                }
            }

            // The account is looked up for the passed hotel, so that object must carry the remote
            // hotel code and the name and phone that GetSmsId sends.
            TSInfo info = GetSmsId(hotel);

            if (info == null || Convert.ToInt32(info.MsgAmount) <= 0)
            {
                return;
            }

            if (!AbleSendSms(queue))
            {
                return;
            }

            bool flag = BusinessDataAccessFacade.BusinessFacade.SQueueBusiness.SaveSQueue(queue);

            if (!flag)
            {
                throw new Exception(Constants.SMSERROR);
            }
            var jobName = "sms-" + queue.Id + "-" + DateTime.Now.ToBinary();

            QuartzBusiness.GetInstance().AddSimpleTriggerJob(jobName, 1d, typeof(AccountImpl));
        }
        #endregion

        #region 会员消费短信
        /// <summary>
        /// 增加会员消费队列
        /// </summary>
        /// <param name="uMember">会员信息</param>
        /// <param name="point">赠送积分</param>
        /// <param name="money">消息总金额</param>
        public void CreateMemberConQueue(TUMember uMember, int point, float money)
        {
            // Needs a logged-in user; the hotel code and hotel both come from that user.
            var hotelCode = Common.User.GetUser().HotelCode;
            // The guest is matched by the member's ArchivesNo and the first match supplies the
            // name. With no match, guest is null and the next line throws.
            var list = BusinessDataAccessFacade.BusinessFacade.UGuestBusiness.SearchUGuest(new TUGuest { ArchivesNo = uMember.ArchivesNo });

            var guest = list.FirstOrDefault();

            uMember.Name = guest.Name;
            var hotel = Common.User.GetUser().HHotels.Find(x => x.HotelCode == hotelCode);
            CreateContent(3);

            // The ConsumeMoney placeholder gets the member's Overage, or "0" when Overage has no
            // value. This happens before InitMember runs.
            if (_dic.ContainsKey("ConsumeMoney"))
            {
                var consMoney = uMember.Overage.HasValue ? uMember.Overage.ToString() : "0";
                _sendContent = _sendContent.Replace(_dic["ConsumeMoney"], consMoney);
            }
            InitMember(uMember);
            // The points and total are written with plain ToString, e.g. point 15 and money 88.5
            // appear as "15" and "88.5".
            if (_dic.ContainsKey("ConPoint"))
            {
                _sendContent = _sendContent.Replace(_dic["ConPoint"], point.ToString());
            }
            // HotelName comes from the user's hotel entry found above.
            if (_dic.ContainsKey("HotelName"))
            {
                _sendContent = _sendContent.Replace(_dic["HotelName"], hotel.Name);
            }
            if (_dic.ContainsKey("AllConsume"))
            {
                _sendContent = _sendContent.Replace(_dic["AllConsume"], money.ToString());
            }
            TSQueue queue = new TSQueue
            {
                Content = hotel.SmsSign + _sendContent,
                HotelCode = hotelCode,
                CreateTime = DateTime.Now,
                Status = 0,
                Tel = uMember.Tel,
                TemplateId = 3
            };

            List<TSTemplet> listTemplet = BusinessDataAccessFacade.BusinessFacade.StempletBusiness.
                SearchSTemplet(new TSTemplet { Id = 3 });
            if (listTemplet.Any())
            {
                TSTemplet templet = listTemplet[0];
                if (templet.IsSend == 0)
                {
                    return;
                }
            }
            TSInfo info = GetSmsId(hotel);

            if (info == null || Convert.ToInt32(info.MsgAmount) <= 0)
            {
                return;
            }

            if (!AbleSendSms(queue))
            {
                return;
            }

            bool flag = BusinessDataAccessFacade.BusinessFacade.SQueueBusiness.SaveSQueue(queue);

            if (!flag)
            {
                throw new Exception(Constants.SMSERROR);
            }

            var jobName = "sms-" + queue.Id + "-" + DateTime.Now.ToBinary();

            QuartzBusiness.GetInstance().AddSimpleTriggerJob(jobName, 1d, typeof(AccountImpl));
        }

        #endregion

        #region 会员买单短信

        /// <summary>
        /// 增加会员买单队列
        /// </summary>
        /// <param name="uMember">会员</param>
        /// <param name="money">消息总金额</param>
        public void CreateMemberPayQueue(TUMember uMember, float money)
        {
            #region 查询酒店类型
            // Starts from the member's hotel read from the database (First throws when there is no
            // match). It switches to the logged-in user's hotel when there is one, as
            // CreateAddMemberQueue does.
            var hotelCode = uMember.HotelCode;
            var hotel = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = hotelCode }).First();
            if (Common.User.GetUser() != null)
            {
                hotelCode = Common.User.GetUser().HotelCode;
                hotel = Common.User.GetUser().HHotels.Find(x => x.HotelCode == hotelCode);
            }

            // The guest found by ArchivesNo supplies the member's name, so at least one guest with
            // that ArchivesNo must exist.
            var list = BusinessDataAccessFacade.BusinessFacade.UGuestBusiness.SearchUGuest(new TUGuest { ArchivesNo = uMember.ArchivesNo });

            var guest = list.FirstOrDefault();

            uMember.Name = guest.Name;
            #endregion
            //模板id为11
            CreateContent(11);

            // Template 11 uses the ConsumeMoney, HotelName and AllConsume placeholders like
            // template 3. This method fills no ConPoint placeholder.
            if (_dic.ContainsKey("ConsumeMoney"))
            {
                var consMoney = uMember.Overage.HasValue ? uMember.Overage.ToString() : "0";
                _sendContent = _sendContent.Replace(_dic["ConsumeMoney"], consMoney);
            }
            InitMember(uMember);
            if (_dic.ContainsKey("HotelName"))
            {
                _sendContent = _sendContent.Replace(_dic["HotelName"], hotel.Name);
            }
            if (_dic.ContainsKey("AllConsume"))
            {
                _sendContent = _sendContent.Replace(_dic["AllConsume"], money.ToString());
            }
            TSQueue queue = new TSQueue
            {
                Content = hotel.SmsSign + _sendContent,
                HotelCode = hotelCode,
                CreateTime = DateTime.Now,
                Status = 0,
                Tel = uMember.Tel,
                TemplateId = 11
            };

            // This gate checks template 11 itself, not template 3.
            List<TSTemplet> listTemplet = BusinessDataAccessFacade.BusinessFacade.StempletBusiness.
                SearchSTemplet(new TSTemplet { Id = 11 });
            if (listTemplet.Any())
            {
                TSTemplet templet = listTemplet[0];
                if (templet.IsSend == 0)
                {
                    return;
                }
            }
            TSInfo info = GetSmsId(hotel);

            if (info == null || Convert.ToInt32(info.MsgAmount) <= 0)
            {
                return;
            }

            if (!AbleSendSms(queue))
            {
                return;
            }

            bool flag = BusinessDataAccessFacade.BusinessFacade.SQueueBusiness.SaveSQueue(queue);

            if (!flag)
            {
                throw new Exception(Constants.SMSERROR);
            }

            var jobName = "sms-" + queue.Id + "-" + DateTime.Now.ToBinary();

            QuartzBusiness.GetInstance().AddSimpleTriggerJob(jobName, 1d, typeof(AccountImpl));
        }

        #endregion

        #region 顾客入住短信
        /// <summary>
        /// 增加顾客入住队列
        /// </summary>
        /// <param name="order">订单</param>
        /// <param name="uGuest">客人类</param>
        public void CreateGuestCheckInQueue(TUOrder order, TUGuest uGuest)
        {
            //模板id为4
            THHotel hotel = null;
            // With a logged-in user, the order's Hotelcode is overwritten with the user's hotel
            // code, which also changes the caller's order object. Without one, the hotel is read
            // from the database and First throws when none matches.
            if (Common.User.GetUser() != null)
            {
                order.Hotelcode = Common.User.GetUser().HotelCode;
                hotel = Common.User.GetUser().HHotels.Find(x => x.HotelCode == order.Hotelcode);
            }
            else
            {
                hotel = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = order.Hotelcode }).First();
            }
            // Template 4 is filled first from the order's properties, then from the guest's
            // properties.
            CreateContent(4);
            InitOrder(order);
            InitGuest(uGuest);
            if (_dic.ContainsKey("HotelName"))
            {
                _sendContent = _sendContent.Replace(_dic["HotelName"], hotel.Name);
            }
            // Room numbers come from every order that shares this order's related-order code, each
            // followed by a comma; rooms 101 and 102 give "101,102,". The relation row must exist,
            // otherwise orderRelate is null when RelaCode is read.
            if (_dic.ContainsKey("_room_no"))
            {
                string roomNo = null;
                TUOrderRela orderRelate = BusinessDataAccessFacade.BusinessFacade.UOrderRelaBusiness.SearchUOrderRela(new TUOrderRela { OrderNo = order.OrderNo, Hotelcode = order.Hotelcode }).
                    FirstOrDefault();
                List<TUOrder> list = BusinessDataAccessFacade.BusinessFacade.UOrderBusiness.SearchUOrder(new TUOrder { RelaCode = orderRelate.RelaCode, Hotelcode = order.Hotelcode });
                foreach (TUOrder uOrder in list)
                {
                    roomNo = roomNo + uOrder.RoomNo + ",";
                }
                _sendContent = _sendContent.Replace(_dic["_room_no"], roomNo);
            }
            // Only the first matching room type's title is used. If none is found, the placeholder
            // stays in the text.
            if (_dic.ContainsKey("_room_type"))
            {
                List<TRRoomType> listRoomType = BusinessDataAccessFacade.BusinessFacade.RRoomTypeBusiness.
                    SearchRRoomType(new TRRoomType { RoomTypeCode = order.RoomTypeCode, HotelCode = order.Hotelcode });
                if (listRoomType.Any())
                {
                    var title = listRoomType[0].RoomTypeTitle;
                    _sendContent = _sendContent.Replace(_dic["_room_type"], title);
                }
            }
            // The message goes to the guest's Mobile, not to a member Tel.
            TSQueue queue = new TSQueue
            {
                Content = hotel.SmsSign + _sendContent,
                HotelCode = order.Hotelcode,
                CreateTime = DateTime.Now,
                Status = 0,
                Tel = uGuest.Mobile,
                TemplateId = 4
            };

            List<TSTemplet> listTemplet = BusinessDataAccessFacade.BusinessFacade.StempletBusiness.
                SearchSTemplet(new TSTemplet { Id = 4 });
            if (listTemplet.Any())
            {
                TSTemplet templet = listTemplet[0];
                if (templet.IsSend == 0)
                {
                    return;
                }
            }

            TSInfo info = GetSmsId(hotel);

            if (info == null || Convert.ToInt32(info.MsgAmount) <= 0)
            {
                return;
            }

            if (!AbleSendSms(queue))
            {
                return;
            }

            bool flag = BusinessDataAccessFacade.BusinessFacade.SQueueBusiness.SaveSQueue(queue);

            if (!flag)
            {
                throw new Exception(Constants.SMSERROR);
            }

            var jobName = "sms-" + queue.Id + "-" + DateTime.Now.ToBinary();

            QuartzBusiness.GetInstance().AddSimpleTriggerJob(jobName, 1d, typeof(AccountImpl));
        }
        #endregion

        #region 会员生日短信
        /// <summary>
        /// 会员生日短信发送
        /// </summary>
        public void CreateMemberBirQueue()
        {
            //模板id为5
            IList<Hashtable> result = BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.
                QueryUMember(new TUMember { WhereBeginTime = DateTime.Now });
            // The template is loaded once for the whole batch. Each row below starts from a fresh
            // copy of _sendContent, so values filled in for one member do not carry over to the
            // next.
            CreateContent(5);
            string content = string.Empty;
            // Each row is a Hashtable from QueryUMember run with WhereBeginTime set to now. The
            // keys read here are "hotel_code", "tel" and the field names held in _dic.
            foreach (Hashtable table in result)
            {
                // A missing hotel_code becomes "", and FirstOrDefault may then find no hotel,
                // leaving hotel null for the HotelName and sign steps.
                string hotelCode = table["hotel_code"] == null ? "" : table["hotel_code"].ToString();
                THHotel hotel = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = hotelCode }).FirstOrDefault();
                content = _sendContent;
                // Rows without a tel string are skipped without building a message.
                if (!string.IsNullOrEmpty(table["tel"] as string))
                {
                    // Every _dic key that also names a column in the row has its placeholder
                    // replaced by that column's text. Keys with no matching column leave their
                    // placeholder in place.
                    foreach (KeyValuePair<string, string> keyValuePair in _dic)
                    {
                        if (table.Contains(keyValuePair.Key) && !table[keyValuePair.Key].Equals(null))
                        {
                            content = content.Replace(keyValuePair.Value, table[keyValuePair.Key].ToString());
                        }
                    }
                    if (_dic.ContainsKey("HotelName"))
                    {
                        content = content.Replace(_dic["HotelName"], hotel.Name);
                    }

                    TSQueue queue = new TSQueue
                    {
                        Content = hotel.SmsSign + content,
                        HotelCode = hotelCode,
                        CreateTime = DateTime.Now,
                        Status = 0,
                        Tel = table["tel"].ToString(),
                        TemplateId = 5
                    };

                    List<TSTemplet> listTemplet = BusinessDataAccessFacade.BusinessFacade.StempletBusiness.
                        SearchSTemplet(new TSTemplet { Id = 5 });
                    // A disabled template returns here, which ends the whole loop and leaves any
                    // later members unqueued.
                    if (listTemplet.Any())
                    {
                        TSTemplet templet = listTemplet[0];
                        if (templet.IsSend == 0)
                        {
                            return;
                        }
                    }

                    TSInfo info = GetSmsId(hotel);

                    // A missing account or a balance of zero or less skips only this member; the
                    // loop moves on to the next row.
                    if (info != null)
                    {
                        if (Convert.ToInt32(info.MsgAmount) <= 0)
                        {
                            continue;
                        }
                    }
                    else
                    {
                        continue;
                    }

                    if (!AbleSendSms(queue))
                    {
                        continue;
                    }

                    bool flag = BusinessDataAccessFacade.BusinessFacade.SQueueBusiness.SaveSQueue(queue);

                    if (!flag)
                    {
                        // A failed save throws and stops the remaining rows.
                        throw new Exception(Constants.SMSERROR);
                    }

                    var jobName = "sms-" + queue.Id + "-" + DateTime.Now.ToBinary();

                    QuartzBusiness.GetInstance().AddSimpleTriggerJob(jobName, 1d, typeof(AccountImpl));
                }
            }
        }

        #endregion

        #region 增加协议单位短信
        /// <summary>
        /// 增加协议单位队列
        /// </summary>
        public void CreateUnitAddQueue(TUProtocolUnit tuProtocolUnit)
        {
            // Uses the unit's hotel code, or the user's when it is null. The hotel itself always
            // comes from the logged-in user's HHotels.
            string hotelCode = tuProtocolUnit.HotelCode;
            if (tuProtocolUnit.HotelCode == null)
            {
                hotelCode = Common.User.GetUser().HotelCode;
            }
            //模板id为6
            var hotel = Common.User.GetUser().HHotels.Find(x => x.HotelCode == hotelCode);
            CreateContent(6);
            // Template 6. Every public property of the unit whose name is a placeholder key is
            // substituted.
            InitProtocolUnit(tuProtocolUnit);
            if (_dic.ContainsKey("HotelName"))
            {
                _sendContent = _sendContent.Replace(_dic["HotelName"], hotel.Name);
            }
            // The message goes to the unit's Mobile.
            TSQueue queue = new TSQueue
            {
                Content = hotel.SmsSign + _sendContent,
                HotelCode = hotelCode,
                CreateTime = DateTime.Now,
                Status = 0,
                Tel = tuProtocolUnit.Mobile,
                TemplateId = 6
            };

            List<TSTemplet> listTemplet = BusinessDataAccessFacade.BusinessFacade.StempletBusiness.
                SearchSTemplet(new TSTemplet { Id = 6 });
            if (listTemplet.Any())
            {
                TSTemplet templet = listTemplet[0];
                if (templet.IsSend == 0)
                {
                    return;
                }
            }

            TSInfo info = GetSmsId(hotel);

            if (info == null || Convert.ToInt32(info.MsgAmount) <= 0)
            {
                return;
            }

            if (!AbleSendSms(queue))
            {
                return;
            }

            bool flag = BusinessDataAccessFacade.BusinessFacade.SQueueBusiness.SaveSQueue(queue);

            if (!flag)
            {
                throw new Exception(Constants.SMSERROR);
            }

            var jobName = "sms-" + queue.Id + "-" + DateTime.Now.ToBinary();

            QuartzBusiness.GetInstance().AddSimpleTriggerJob(jobName, 1d, typeof(AccountImpl));
        }

        /// <summary>
        /// 增加预约客人队列
        /// </summary>
        public void CreateGuestDesQueue(TUReserve model)
        {
            // The reservation's Hotelcode picks the hotel, from the user's list when logged in or
            // from the database otherwise. The initial new THHotel() is replaced in both branches.
            var hotelCode = model.Hotelcode;
            //模板id为12
            var hotel = new THHotel();
            if (Common.User.GetUser() != null)
            {
                hotel = Common.User.GetUser().HHotels.Find(x => x.HotelCode == hotelCode);
            }
            else
            {
                hotel = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = hotelCode }).FirstOrDefault();
            }

            CreateContent(12);
            // The Name placeholder takes the reservation's own Name, since no member or guest
            // object is involved.
            if (_dic.ContainsKey("Name"))
            {
                _sendContent = _sendContent.Replace(_dic["Name"], model.Name);
            }
            if (_dic.ContainsKey("HotelName"))
            {
                _sendContent = _sendContent.Replace(_dic["HotelName"], hotel.Name);
            }
            // For every room type of the hotel, this counts reserved rooms under this
            // reservation's OrderNo and skips types with zero. Two rooms of type A and none of
            // type B give "A:2间,". If no type has rooms, roomInfo stays null and Replace removes
            // the placeholder.
            if (_dic.ContainsKey("_room_type_info"))
            {
                string roomInfo = null;
                List<TRRoomType> listRoomType = BusinessDataAccessFacade.BusinessFacade.RRoomTypeBusiness.
                    SearchRRoomType(new TRRoomType { HotelCode = model.Hotelcode });
                foreach (TRRoomType roomType in listRoomType)
                {
                    // One reserve-room query runs per room type of the hotel.
                    var count = BusinessDataAccessFacade.BusinessFacade.UReserveRoomBusiness.
                        SearchUReserveRoom(new TUReserveRoom { MainOrderNo = model.OrderNo, RoomtypeCode = roomType.RoomTypeCode }).Count();
                    if (count <= 0)
                    {
                        continue;
                    }
                    roomInfo += roomType.RoomTypeTitle + ":" + count + "间,";
                }

                _sendContent = _sendContent.Replace(_dic["_room_type_info"], roomInfo);
            }
            // Daynum, InTime and KeepTime are read through .Value, so each must be set whenever
            // its placeholder is in the template. InTime prints as yy-MM-dd and KeepTime as
            // yy-MM-dd HH:mm in 24-hour form.
            if (_dic.ContainsKey("Day"))
            {
                _sendContent = _sendContent.Replace(_dic["Day"], model.Daynum.Value.ToString());
            }
            if (_dic.ContainsKey("Time"))
            {
                _sendContent = _sendContent.Replace(_dic["Time"], model.InTime.Value.ToString("yy-MM-dd"));
            }
            if (_dic.ContainsKey("ReseTime"))
            {
                _sendContent = _sendContent.Replace(_dic["ReseTime"], model.KeepTime.Value.ToString("yy-MM-dd HH:mm"));
            }
            if (_dic.ContainsKey("BatchNum"))
            {
                _sendContent = _sendContent.Replace(_dic["BatchNum"], model.BatchNo);
            }
            if (_dic.ContainsKey("Tel"))
            {
                // The hotel phone is read again from the database by Hotelcode, and First throws
                // when no hotel matches.
                var tel = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = model.Hotelcode }).First().Tel;
                _sendContent = _sendContent.Replace(_dic["Tel"], tel);
            }
            // Template 12; the message goes to the reservation's Mobile.
            TSQueue queue = new TSQueue
            {
                Content = hotel.SmsSign + _sendContent,
                HotelCode = model.Hotelcode,
                CreateTime = DateTime.Now,
                Status = 0,
                Tel = model.Mobile,
                TemplateId = 12
            };

            List<TSTemplet> listTemplet = BusinessDataAccessFacade.BusinessFacade.StempletBusiness.
                SearchSTemplet(new TSTemplet { Id = 12 });
            if (listTemplet.Any())
            {
                TSTemplet templet = listTemplet[0];
                if (templet.IsSend == 0)
                {
                    return;
                }
            }

            TSInfo info = GetSmsId(hotel);

            if (info == null || Convert.ToInt32(info.MsgAmount) <= 0)
            {
                return;
            }

            if (!AbleSendSms(queue))
            {
                return;
            }

            bool flag = BusinessDataAccessFacade.BusinessFacade.SQueueBusiness.SaveSQueue(queue);

            if (!flag)
            {
                throw new Exception(Constants.SMSERROR);
            }

            var jobName = "sms-" + queue.Id + "-" + DateTime.Now.ToBinary();

            QuartzBusiness.GetInstance().AddSimpleTriggerJob(jobName, 1d, typeof(AccountImpl));
        }
        #endregion

        #region 协议单位挂账短信
        /// <summary>
        /// 协议单位挂账短信
        /// </summary>
        /// <param name="tuProtocolUnit"></param>
        /// <param name="_gz_money"></param>
        public void CreateUnitConQueue(TUProtocolUnit tuProtocolUnit, float _gz_money)
        {
            // Needs a logged-in user; hotel code and hotel come from that user.
            var hotelCode = Common.User.GetUser().HotelCode;
            //模板id为7
            var hotel = Common.User.GetUser().HHotels.Find(x => x.HotelCode == hotelCode);
            CreateContent(7);
            // Template 7 is filled from the unit's properties before the two amount placeholders
            // are handled.
            InitProtocolUnit(tuProtocolUnit);
            if (_dic.ContainsKey("HotelName"))
            {
                _sendContent = _sendContent.Replace(_dic["HotelName"], hotel.Name);
            }
            // _gz_money is the amount of this single charge, written with float.ToString.
            if (_dic.ContainsKey("_gz_money"))
            {
                _sendContent = _sendContent.Replace(_dic["_gz_money"], _gz_money.ToString());
            }

            // The total is the sum of the unit's unsettled entries (IsSettle 0) of business type
            // JSGZDW under its ArchivesNo. Entries of 300 and 200 give "500", and no entries give
            // "0".
            if (_dic.ContainsKey("_gz_allMoney"))
            {
                //取累计未结挂账金额
                List<THUnitAccount> listAcc = BusinessDataAccessFacade.BusinessFacade.HUnitAccountBusiness.
                    SearchHUnitAccount(new THUnitAccount { CustomAcc = tuProtocolUnit.ArchivesNo, BusinessType = Constants.JSGZDW, IsSettle = 0 });
                var sumAcc = listAcc.Sum(acc => acc.Money);
                _sendContent = _sendContent.Replace(_dic["_gz_allMoney"], sumAcc.ToString());
            }
            {
                // The message goes to the unit's Tel, whereas CreateUnitAddQueue uses Mobile.
                TSQueue queue = new TSQueue
                {
                    Content = hotel.SmsSign + _sendContent,
                    HotelCode = hotelCode,
                    CreateTime = DateTime.Now,
                    Status = 0,
                    Tel = tuProtocolUnit.Tel,
                    TemplateId = 7
                };

                List<TSTemplet> listTemplet = BusinessDataAccessFacade.BusinessFacade.StempletBusiness.
                SearchSTemplet(new TSTemplet { Id = 7 });
                if (listTemplet.Any())
                {
                    TSTemplet templet = listTemplet[0];
                    if (templet.IsSend == 0)
                    {
                        return;
                    }
                }

                TSInfo info = GetSmsId(hotel);

                if (info == null || Convert.ToInt32(info.MsgAmount) <= 0)
                {
                    return;
                }

                if (!AbleSendSms(queue))
                {
                    return;
                }

                bool flag = BusinessDataAccessFacade.BusinessFacade.SQueueBusiness.SaveSQueue(queue);

                if (!flag)
                {
                    throw new Exception(Constants.SMSERROR);
                }

                var jobName = "sms-" + queue.Id + "-" + DateTime.Now.ToBinary();

                QuartzBusiness.GetInstance().AddSimpleTriggerJob(jobName, 1d, typeof(AccountImpl));
            }
        }

        #endregion

        #region 异常事件单短信
        /// <summary>
        /// 增加异常队列
        /// </summary>
        public void CreateAnomalyQueue(TRAnomaly trAnomaly, int i)
        {
            // The template id comes from the caller. For ids 8 and 9, CreateContent also sets
            // _sendTel from the template's Tel.
            var hotelCode = Common.User.GetUser().HotelCode;
            var hotel = Common.User.GetUser().HHotels.Find(x => x.HotelCode == hotelCode);
            CreateContent(i);
            // Fills the anomaly's properties and, when the template asks for it, the room number.
            InitTrAnomaly(trAnomaly);
            // The recipient is whatever _sendTel holds after CreateContent; AbleSendSms rejects an
            // empty one.
            TSQueue queue = new TSQueue
            {
                Content = hotel.SmsSign + _sendContent,
                HotelCode = hotelCode,
                CreateTime = DateTime.Now,
                Status = 0,
                Tel = _sendTel,
                TemplateId = i
            };

            List<TSTemplet> listTemplet = BusinessDataAccessFacade.BusinessFacade.StempletBusiness.
                SearchSTemplet(new TSTemplet { Id = i });
            if (listTemplet.Any())
            {
                TSTemplet templet = listTemplet[0];
                if (templet.IsSend == 0)
                {
                    return;
                }
            }

            TSInfo info = GetSmsId(hotel);

            if (info == null || Convert.ToInt32(info.MsgAmount) <= 0)
            {
                return;
            }

            if (!AbleSendSms(queue))
            {
                return;
            }

            bool flag = BusinessDataAccessFacade.BusinessFacade.SQueueBusiness.SaveSQueue(queue);

            if (!flag)
            {
                throw new Exception(Constants.SMSERROR);
            }

            var jobName = "sms-" + queue.Id + "-" + DateTime.Now.ToBinary();

            QuartzBusiness.GetInstance().AddSimpleTriggerJob(jobName, 1d, typeof(AccountImpl));
        }
        #endregion

        #region 短信账户信息
        /// <summary>
        /// 获取账户信息
        /// </summary>
        /// <returns></returns>
        public TSInfo GetSmsInfo()
        {
            // Uses the current user's hotel. Going through GetSmsId also registers the account
            // locally when it is not yet stored.
            var hotelCode = Common.User.GetUser().HotelCode;
            var hotel = Common.User.GetUser().HHotels.Find(x => x.HotelCode == hotelCode);
            return GetSmsId(hotel);
        }

        #endregion

        #region 私有化方法
        /// <summary>
        /// 千里眼账户获取
        /// </summary>
        /// <returns></returns>
        public TSInfo GetSmsId(THHotel thhotel)
        {
            try
            {
                // XmlService.IsInter gates the remote call; when it is false, the method logs and
                // returns null without contacting the service.
                if (XmlService.IsInter)
                {
                    // Without a remote hotel code there is nothing to ask the service for, so null
                    // is returned after logging.
                    if (!string.IsNullOrWhiteSpace(thhotel.QlyHotelCode))
                    {
                        // The request body is request/sms with hotelCode, hotelName and telPhone.
                        // Each value passes through EscapeXml so characters such as & or < cannot
                        // break the markup, and a null value becomes an empty element.
                        StringBuilder stringBuilder = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
                        stringBuilder.Append("<request>");
                        stringBuilder.Append("<sms>");
                        stringBuilder.AppendFormat("<hotelCode>{0}</hotelCode>", EscapeXml(thhotel.QlyHotelCode));
                        stringBuilder.AppendFormat("<hotelName>{0}</hotelName>", EscapeXml(thhotel.Name));
                        stringBuilder.AppendFormat("<telPhone>{0}</telPhone>", EscapeXml(thhotel.Tel));
                        stringBuilder.Append("</sms>");
                        stringBuilder.Append("</request>");

                        MelrevioServiceClient client = new MelrevioServiceClient();
                        //调用方法

                        string xmlResult = client.getHotelSmsId(stringBuilder.ToString());

                        // The client is closed only after the reply string has been received.
                        client.Close();

                        // Parses the reply into the shared dictionary field. Its result entry
                        // carries the status, and "0" means success.
                        ResoveResultXmlString(xmlResult);

                        if (dictionary["result"] == "0")
                        {
                            // The data entry holds a nested XML string whose SMS element has
                            // children id, msgAmount, msgTotal and IsOpen. Each child becomes an
                            // entry keyed by element name, and a missing child makes the indexer
                            // below throw.
                            String xmlString = dictionary["data"];
                            XmlDocument xDoc = new XmlDocument();
                            // With XmlResolver set to null, external resources referenced by the
                            // document are not resolved while loading.
                            xDoc.XmlResolver = null;
                            xDoc.LoadXml(xmlString);
                            XmlNode node = xDoc.SelectSingleNode("SMS");
                            XmlNodeList cNodeList = node.ChildNodes;
                            Dictionary<string, string> dic = new Dictionary<string, string>();
                            dic.Clear();
                            foreach (XmlNode cNode in cNodeList)
                            {
                                dic.Add(cNode.Name, cNode.InnerXml);
                            }

                            TSInfo info = new TSInfo();

                            info.Id = dic["id"];
                            info.MsgAmount = dic["msgAmount"];
                            info.MsgTotal = dic["msgTotal"];
                            info.IsOpen = dic["IsOpen"];
                            // IsOpen "0" returns null, which every caller treats the same as
                            // having no account.
                            if (info.IsOpen == "0")
                            {
                                log.Error("小飞鸽业务未开通！");
                                return null;
                            }
                            // A remaining amount of zero or less is only logged here; the account
                            // is still returned, and each caller checks MsgAmount itself.
                            if (Convert.ToInt32(info.MsgAmount) <= 0)
                            {
                                log.Error("小飞鸽剩余短信不足！");
                            }
                            // All register rows are loaded, and a row with the returned id is
                            // added only when this hotel has none. An existing row is left as it
                            // is.
                            List<TSRegisterInfo> list = BusinessDataAccessFacade.BusinessFacade.SRegisterInfoBusiness.SearchSRegisterInfo(new TSRegisterInfo());
                            if (!list.Any(x => x.HotelCode == thhotel.HotelCode))
                            {
                                bool flag = BusinessDataAccessFacade.BusinessFacade.SRegisterInfoBusiness.
                                SaveSRegisterInfo(new TSRegisterInfo { Account = info.Id, HotelCode = thhotel.HotelCode });
                                if (!flag)
                                {
                                    throw new Exception(Constants.ERROR0);
                                }
                            }
                            return info;
                        }
                        // Any result other than "0" logs the code and returns null.
                        log.Error("小飞鸽账户获取失败：" + dictionary["result"]);
                        return null;
                    }
                    log.Error("千里眼酒店代码为空");
                    return null;
                }
                log.Error("云端网络不通，请检测网络状况");
                return null;
            }
            catch (Exception err)
            {
                // Every failure inside, including XML parse and missing-key errors, is rethrown as
                // a new Exception carrying only the original message.
                throw new Exception(err.Message);
            }
        }

        /// <summary>
        /// 发送短信
        /// </summary>
        public void SendSms()
        {
            try
            {
                string result = "";
                //获取所有未发短信
                IList<TSQueue> queues = BusinessDataAccessFacade.BusinessFacade.SQueueBusiness.
                    SearchSQueue(new TSQueue { Status = 0 }, null);

                TSRegisterInfo info = new TSRegisterInfo();
                // All register rows are loaded once. Each queue then picks the row whose HotelCode
                // matches its own to get the account id.
                List<TSRegisterInfo> list = BusinessDataAccessFacade.BusinessFacade.SRegisterInfoBusiness.
                    SearchSRegisterInfo(new TSRegisterInfo());
                if (list.Any())
                {
                    info = list[0];
                }

                // A queue whose TemplateId is among the templates this search returns gets msgType
                // 2 with a fixed send hour. Any other queue gets msgType 1 with the current time.
                List<TSTemplet> templets = BusinessDataAccessFacade.BusinessFacade.StempletBusiness.
                    SearchSTemplet(new TSTemplet { SendTime = 25 });

                string msgType = string.Empty;
                string sendTime = string.Empty;

                foreach (TSQueue tsQueue in queues)
                {
                    TSTemplet temp = templets.Find(x => x.Id == tsQueue.TemplateId);
                    if (temp != null && temp.Id != null)
                    {
                        msgType = "2";
                        // Hours below 12 are scheduled for today and all others for tomorrow.
                        // SendTime 9 gives today's date plus " 9:00:00", and SendTime 20 gives
                        // tomorrow's date plus " 20:00:00".
                        if (temp.SendTime < 12)
                        {
                            sendTime = DateTime.Now.ToString("yyyy-MM-dd") + " " + temp.SendTime + ":" + "00:00";
                        }
                        else
                        {
                            sendTime = DateTime.Now.AddDays(1).ToString("yyyy-MM-dd") + " " + temp.SendTime + ":" + "00:00";
                        }
                    }
                    else
                    {
                        // Immediate messages carry the current time formatted as yyyy-MM-dd
                        // HH:mm:ss.
                        sendTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        msgType = "1";
                    }

                    // The hotel is looked up only for its remote hotel code, so the queue's hotel
                    // has to exist when SendSms runs.
                    var thHotel = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = tsQueue.HotelCode }).FirstOrDefault(); ;
                    var qlyCode = thHotel.QlyHotelCode;
                    // Falls back to an empty register row when the hotel has none. Account is then
                    // null and the id element is written empty.
                    info = list.Find(x => x.HotelCode == tsQueue.HotelCode) ?? new TSRegisterInfo();

                    // The request carries id, hotelCode, msgType, sendTime, msgContent and
                    // phoneNumber, each escaped.
                    StringBuilder stringBuilder = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
                    stringBuilder.Append("<request>");
                    stringBuilder.Append("<sms>");
                    stringBuilder.AppendFormat("<id>{0}</id>", EscapeXml(info.Account));
                    stringBuilder.AppendFormat("<hotelCode>{0}</hotelCode>", EscapeXml(qlyCode));
                    stringBuilder.AppendFormat("<msgType>{0}</msgType>", EscapeXml(msgType));
                    stringBuilder.AppendFormat("<sendTime>{0}</sendTime>", EscapeXml(sendTime));
                    stringBuilder.AppendFormat("<msgContent>{0}</msgContent>", EscapeXml(tsQueue.Content));
                    stringBuilder.AppendFormat("<phoneNumber>{0}</phoneNumber>", EscapeXml(tsQueue.Tel));
                    stringBuilder.Append("</sms>");
                    stringBuilder.Append("</request>");

                    MelrevioServiceClient client = new MelrevioServiceClient();
                    try
                    {
                        // Status 3 is saved before the remote call, so a row whose send is under
                        // way no longer has Status 0 and a later run does not pick it up again.
                        tsQueue.Status = 3;
                        BusinessDataAccessFacade.BusinessFacade.SQueueBusiness.UpdateSQueue(tsQueue);
                        result = client.sendMsg(stringBuilder.ToString());
                    }
                    catch (Exception)
                    {
                        // A failed call marks the row Status 2 and moves on to the next queue.
                        // Only a failed status update throws here.
                        log.Error(@"云端网络错误,发送短信失败!");
                        tsQueue.Status = 2;
                        var f = BusinessDataAccessFacade.BusinessFacade.SQueueBusiness.UpdateSQueue(tsQueue);
                        if (!f)
                        {
                            throw new Exception(Constants.ERROR0);
                        }
                        continue;
                    }

                    client.Close();

                    // The errMsg entry decides the outcome: "0" sets Status 1, and any other value
                    // is logged and sets Status 2. A reply without errMsg, such as an empty one,
                    // makes the lookup throw into the outer catch.
                    ResoveResultXmlString(result);
                    if (dictionary["errMsg"] == "0")
                    {
                        tsQueue.Status = 1;
                        // A failed status write is rethrown as ERROR0. The outer catch logs it,
                        // and the remaining queues in this run are not processed.
                        try
                        {
                            var flag = BusinessDataAccessFacade.BusinessFacade.SQueueBusiness.
                                UpdateSQueue(tsQueue);
                            if (!flag)
                            {
                                throw new Exception(Constants.ERROR0);
                            }
                        }
                        catch (Exception)
                        {
                            throw new Exception(Constants.ERROR0);
                        }
                    }
                    else
                    {
                        log.Error(@"发送短信失败：" + dictionary["errMsg"]);
                        tsQueue.Status = 2;
                        try
                        {
                            var flag = BusinessDataAccessFacade.BusinessFacade.SQueueBusiness.
                                UpdateSQueue(tsQueue);
                            if (!flag)
                            {
                                throw new Exception(Constants.ERROR0);
                            }
                        }
                        catch (Exception)
                        {
                            throw new Exception(Constants.ERROR0);
                        }
                    }
                }
            }
            catch (Exception err)
            {
                // Every error is logged and swallowed here, so callers never see a failure. Queues
                // not yet reached keep Status 0 for a later run.
                log.Error(@"发送短信失败", err);
            }
        }

        /// <summary>
        /// Null stays null, so AppendFormat writes an empty element. Other values go through
        /// ToString and SecurityElement.Escape, which turns &lt;, &gt;, &amp;, " and ' into
        /// entities; "A&amp;B" becomes "A&amp;amp;B".
        /// </summary>
        private static string EscapeXml(object value)
        {
            if (value == null)
            {
                return null;
            }
            return SecurityElement.Escape(value.ToString());
        }

        /// <summary>
        /// 判断短信能否发送
        /// </summary>
        private bool AbleSendSms(TSQueue tsQueue)
        {
            // Checks run in order: empty Tel, then empty content, then the hotel code. Only the
            // first failing check decides the result.
            bool able = false;
            if (string.IsNullOrEmpty(tsQueue.Tel))
            {
                able = false;
            }
            else if (string.IsNullOrEmpty(tsQueue.Content))
            {
                able = false;
            }
            else if (!string.IsNullOrWhiteSpace(tsQueue.HotelCode))
            {
                // With a hotel code, the result depends only on that hotel having a remote hotel
                // code. The phone pattern is not checked on this path, and the hotel has to exist
                // for the property read.
                var thHotel = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = tsQueue.HotelCode }).FirstOrDefault();
                if (string.IsNullOrWhiteSpace(thHotel.QlyHotelCode))
                {
                    able = false;
                }
                else
                {
                    able = true;
                }
            }
            else
            {
                // The mobile-number pattern is applied only to queues that carry no hotel code.
                if (!IsHandset(tsQueue.Tel))
                {
                    able = false;
                }
                else
                {
                    able = true;
                }
            }
            return able;
        }

        /// <summary>
        /// 判断是否为手机号码
        /// </summary>
        public bool IsHandset(string str_handset)
        {
            // From the start of the string, the pattern needs a 1, then one of 3, 4, 5, 7, 8, then
            // nine more digits. "13812345678" matches; "12812345678" fails at the second digit.
            return Regex.IsMatch(str_handset, "^[1]+[3,4,5,7,8]+\\d{9}");
        }

        /// <summary>
        /// Uses the same reflection pattern as the other Init helpers, plus the RoomCode handling
        /// below. Requires a logged-in user whenever the template has a RoomCode placeholder.
        /// </summary>
        private void InitTrAnomaly(TRAnomaly trAnomaly)
        {
            Type trType = trAnomaly.GetType();

            PropertyInfo[] pis = trType.GetProperties();
            foreach (PropertyInfo pi in pis)
            {
                // Only public properties whose names are placeholder keys are used. A null
                // property value leaves its placeholder in the text.
                if (_dic.ContainsKey(pi.Name))
                {
                    object obj = pi.GetValue(trAnomaly, null);
                    if (obj != null)
                    {
                        _sendContent = _sendContent.Replace(_dic[pi.Name], obj.ToString());
                    }
                }

                // Looks up the room by the anomaly's RoomCode within the current user's hotel and
                // puts its RoomNo wherever the RoomCode placeholder text still appears. No match
                // leaves the text unchanged.
                if (_dic.ContainsKey("RoomCode"))
                {
                    var hotelCode = Common.User.GetUser().HotelCode;

                    List<TRRoom> rooms = BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.
                        SearchRRoom(new TRRoom { RoomCode = trAnomaly.RoomCode, HotelCode = hotelCode });
                    if (rooms.Any())
                    {
                        var roomNo = rooms[0].RoomNo;
                        _sendContent = _sendContent.Replace(_dic["RoomCode"], roomNo);
                    }
                }
            }
        }

        /// <summary>
        /// Every public property of the unit whose name is a key in _dic replaces all occurrences
        /// of its placeholder text with the value's ToString. Null values are skipped.
        /// </summary>
        private void InitProtocolUnit(TUProtocolUnit unit)
        {
            Type trType = unit.GetType();

            PropertyInfo[] pis = trType.GetProperties();
            foreach (PropertyInfo pi in pis)
            {
                if (_dic.ContainsKey(pi.Name))
                {
                    object obj = pi.GetValue(unit, null);
                    if (obj != null)
                    {
                        _sendContent = _sendContent.Replace(_dic[pi.Name], obj.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Same substitution for the order. Keys not matching any property are left for the
        /// caller's explicit Replace steps.
        /// </summary>
        private void InitOrder(TUOrder order)
        {
            Type orderType = order.GetType();

            PropertyInfo[] pis = orderType.GetProperties();
            foreach (PropertyInfo pi in pis)
            {
                if (_dic.ContainsKey(pi.Name))
                {
                    object obj = pi.GetValue(order, null);
                    if (obj != null)
                    {
                        _sendContent = _sendContent.Replace(_dic[pi.Name], obj.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Same substitution for the member. If _dic maps Tel to its placeholder text, every
        /// occurrence of that text becomes the member's Tel string.
        /// </summary>
        private void InitMember(TUMember uMember)
        {
            Type memberType = uMember.GetType();

            PropertyInfo[] pis = memberType.GetProperties();
            foreach (PropertyInfo pi in pis)
            {
                if (_dic.ContainsKey(pi.Name))
                {
                    object obj = pi.GetValue(uMember, null);
                    if (obj != null)
                    {
                        _sendContent = _sendContent.Replace(_dic[pi.Name], obj.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Same substitution for the guest. Because Replace acts on text already filled in, a
        /// placeholder handled by an earlier Init call is no longer present here.
        /// </summary>
        private void InitGuest(TUGuest uGuest)
        {
            Type guestType = uGuest.GetType();

            PropertyInfo[] pis = guestType.GetProperties();
            foreach (PropertyInfo pi in pis)
            {
                if (_dic.ContainsKey(pi.Name))
                {
                    object obj = pi.GetValue(uGuest, null);
                    if (obj != null)
                    {
                        _sendContent = _sendContent.Replace(_dic[pi.Name], obj.ToString());
                    }
                }
            }
        }

        private void CreateContent(int id)
        {
            // Resets the shared state so placeholders and text from the previous template cannot
            // mix into this message.
            _dic.Clear();
            _sendContent = string.Empty;
            // Only an enabled template (IsSend 1) is loaded. If none is found, content and _dic
            // stay empty, and every later Replace and Init step does nothing.
            List<TSTemplet> listTemplet = BusinessDataAccessFacade.BusinessFacade.StempletBusiness.
                SearchSTemplet(new TSTemplet { Id = id, IsSend = 1 });
            if (listTemplet.Any())
            {
                TSTemplet templet = listTemplet[0];
                // Templates 8 and 9 keep their own recipient number on the template row; it is
                // copied into _sendTel for CreateAnomalyQueue.
                if (id == 8 || id == 9)
                {
                    _sendTel = templet.Tel;
                }
                // The template's ContentId points to the text row. A missing text row throws
                // GETDATEERROR instead of sending an empty message.
                List<TSTempletcontent> listContent = BusinessDataAccessFacade.BusinessFacade.STempletContentBusiness.
                    SearchSTempletContent(new TSTempletcontent { Id = templet.ContentId });
                if (listContent.Any())
                {
                    TSTempletcontent tempContent = listContent[0];
                    _sendContent = tempContent.Content;
                    List<TSField> fields = BusinessDataAccessFacade.BusinessFacade.SFieldBusiness.
                        SearchSField(new TSField { TempletId = id });
                    // Only fields whose placeholder text actually occurs in the content are
                    // recorded. A FieldName listed twice for the same template makes Add throw.
                    foreach (TSField field in fields)
                    {
                        if (_sendContent.Contains(field.FieldChinaName))
                        {
                            _dic.Add(field.FieldName, field.FieldChinaName);
                        }
                    }
                }
                else
                {
                    throw new Exception(Constants.GETDATEERROR);
                }
            }
        }


        public Dictionary<string, string> ResoveResultXmlString(string xml)
        {
            // Cleared on every call, so entries from an earlier reply never survive into this one.
            dictionary.Clear();
            // A null or empty reply produces result "1" with a message and no errMsg key, so
            // GetSmsId treats it as a failure.
            if (String.IsNullOrEmpty(xml))
            {
                dictionary.Add("result", "1");
                dictionary.Add("resultMessage", "云端返回值为空！！！");
            }
            else
            {
                XmlDocument xDoc = new XmlDocument();
                xDoc.XmlResolver = null;
                xDoc.LoadXml(xml);
                // The root is looked for as "results" first and then as "returnResult". If neither
                // exists, node stays null and reading ChildNodes throws.
                XmlNode node = xDoc.SelectSingleNode("results");
                if (node == null)
                {
                    node = xDoc.SelectSingleNode("returnResult");
                }
                XmlNodeList cNodeList = node.ChildNodes;
                foreach (XmlNode cNode in cNodeList)
                {
                    // Each child's name and inner XML become one entry; two children with the same
                    // name make Add throw.
                    dictionary.Add(cNode.Name, cNode.InnerXml);
                }
            }
            return dictionary;
        }

        /// <summary>
        /// One log4net logger shared by all instances of this class.
        /// </summary>
        static log4net.ILog log = log4net.LogManager.GetLogger(typeof(CreateSmsQueue));

        #endregion
    }
}
