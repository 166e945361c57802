/*
 * Posts the daily room fee for checked-in orders, and keeps one scheduled job per order that
 * triggers the next posting. A room-fee entry stores its period as two yy/MM/dd HH:mm stamps
 * joined by '-' and followed by a fixed suffix. GetFullDayAccountList and
 * GetLatestFullDayAccountEndTime read this text back to find where the last paid period ended.
 * FullDayChargingAction posts one period for normal or special rates, computes that period's end
 * from the standard's check-out rules, and after a successful save schedules the next run through
 * AddJob. AlterJob and AddJobAfterRoolBack rebuild the schedule from the last period's end.
 * ConvertToNoramlCheckInAction moves an order onto a normal standard chosen by its market type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.Room;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Service.Jobs;
using MELREVIO.Server.Service.Jobs.Impl;
using MELREVIO.Server.Common;
using MELREVIO.Server.Business.Hotel;
using System.ServiceModel;
using log4net;
using System.Globalization;


namespace MELREVIO.Server.Service.AutoCharging.Impl
{
    [ServiceBehavior(IncludeExceptionDetailInFaults = true, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public partial class AutoChargingService : BaseService, IAutoChargingService
    {
        /// <summary>
        /// Used only to log exceptions before they are rethrown.
        /// </summary>
        private ILog log = LogManager.GetLogger(typeof(AutoChargingService));

        /// <summary>
        /// Sample of the room-fee detail text. Only its length is used, as the minimum length a
        /// room-fee detail must have.
        /// </summary>
        private static string businessDetailDemo = "15/07/20 14:21-15/07/21 14:01房费";
        private static char splitChar = '-';
        private static string dateTimeFormat = "yy/MM/dd HH:mm";
        /// <summary>
        /// The length of one formatted stamp, 14 characters. It is used to cut the end stamp off
        /// the fee suffix.
        /// </summary>
        private static int dateTimeLength = "15/07/20 14:21".Length;
        private static string behindString = "房费";
        /// <summary>
        /// 31 characters: two 14-character stamps, the separator and the two-character suffix.
        /// </summary>
        private static int businessDetailDemoLength = AutoChargingService.businessDetailDemo.Length;

        #region IAutoChargingService 成员

        /// <summary>
        /// FullDayChargingAction
        /// </summary>
        /// <param name="orderNo"></param>
        /// <param name="hotelCode"></param>
        public void FullDayChargingAction(string orderNo, string hotelCode)
        {
            // This is the morning posting run. Hour-rate orders are not handled here; only normal,
            // special and type-4 standards post a period.
            try
            {
                //清晨计费
                TUOrder order = BusinessFacade.UOrderBusiness.SearchUOrder(new TUOrder()
                {
                    OrderNo = orderNo,
                    Hotelcode = hotelCode
                }).FirstOrDefault();
                if (order == null)
                {
                    return;
                }
                // Takes the first shift row with Whether = 0 for the hotel and tags the entry with
                // that shift. No such row throws, and the error is logged and rethrown.
                string shiftNo = BusinessFacade.HShiftBusiness.SearchHShift(
                    new THShift() { Whether = 0, Hotelcode = order.Hotelcode },null).FirstOrDefault().No;

                //根据前台房态标识自动计费
                switch (order.StandardType)
                {
                    // Standard type 4 is posted like a normal standard.
                    case Constants.NORMAL_STANDARD:
                        NormalCheckInCharging(order, shiftNo);
                        break;
                    case Constants.SPECIAL_STANDARD:
                        SpecialCheckInCharging(order, shiftNo);
                        break;
                    case 4:
                        //计费
                        NormalCheckInCharging(order, shiftNo);
                        break;
                }
            }
            catch (Exception exception)
            {
                // Exceptions are logged and rethrown, so the caller sees the failure.
                log.Error(exception.Message, exception);
                throw;
            }
        }

        /// <summary>
        /// 普通房清晨收费
        /// </summary>
        /// <param name="order"></param>
        /// <param name="shiftNo"></param>
        private void NormalCheckInCharging(TUOrder order, string shiftNo)
        {
            // Reads the hotel constant "C-LCRZ" as a time-of-day string. A check-in before that
            // time counts as an overnight stay. First() throws if the constant is missing.
            string openTime = BusinessFacade.HSysConstantBusiness.SearchHSysConstant(new THSysConstant() { Code = "C-LCRZ", HotelCode = order.Hotelcode }).First().FirstValue;
            THAccounts account = new THAccounts();
            // The entry keeps SetAccountItem's defaults, YYXM17 at the order's price; only the
            // detail text is filled in below.
            SetAccountItem(order, shiftNo, ref account);
            List<THAccounts> accountList = GetFullDayAccountList(order);
            DateTime startTime = new DateTime();
            DateTime endTime = new DateTime();

            THStandard standard = BusinessFacade.HStandardBusiness.SearchHStandard(new THStandard() { StandardCode = order.Standard, HotelCode = order.Hotelcode }).FirstOrDefault();

            if (accountList.Count == 0)
            {
                //取下单入住时间
                DateTime currTime = order.CheckInTime.Value;
                startTime = currTime;//开始时间为下单入住时间
                // For the first period, an early-morning check-in pulls the end back one day. For
                // example, OutRoomModel "1" with OutTime 12:00 and check-in at 03:00 on day D
                // gives D+1 12:00, and with an opening time of 06:00 this becomes D 12:00. Parsing
                // joins ToShortDateString with the constant, so it follows the current culture.
                endTime = SetEndTime_Normal(standard, startTime);//结束时间计算
                //统宵计算天数
                if (currTime < DateTime.Parse(currTime.ToShortDateString() + " " + openTime))
                {
                    //统宵
                    endTime = endTime.AddDays(-1);

                }

                //将房费写入
                account.BusinessDetail = GetBusinessDetailString(startTime, endTime);
            }

            else
            {
                // Later periods start exactly where the last one ended, so consecutive postings
                // chain without gaps.
                startTime = GetLatestFullDayAccountEndTime(accountList);    //endTime 清晨计费的房价的结束点
                endTime = SetEndTime_Normal(standard, startTime);

                //将房费写入
                account.BusinessDetail = GetBusinessDetailString(startTime, endTime);
            }

            // The next job is created only when the save reports success. On failure no new run is
            // scheduled.
            bool flag = BusinessFacade.HAccountsBusiness.SaveHAccounts(account);
            if (flag)
            {
                CreateNextJob(order, standard, endTime);
            }
        }

        /// <summary>
        /// 修改一些定时任务
        /// </summary>
        /// <param name="_order"></param>
        public void AlterJob(TUOrder _order)
        {
            // With no posted periods, the schedule is rebuilt as if the order had just checked in.
            List<THAccounts> accountList = GetFullDayAccountList(_order);
            if (accountList.Count == 0)
            {
                CheckInAddJob(_order.OrderNo, _order.Hotelcode);
                return;
            }

            var endTime = GetLatestFullDayAccountEndTime(accountList);//获得最后一条房价的结束时间

            // The order is reloaded so the current standard type and code are used.
            var order = BusinessFacade.UOrderBusiness.SearchUOrder(new TUOrder() { OrderNo = _order.OrderNo, Hotelcode = _order.Hotelcode }).FirstOrDefault();
            if (order == null) return;

            switch (order.StandardType)
            {
                case Constants.NORMAL_STANDARD:
                    // Passing the last end minus one day into SetEndTime_Normal yields that
                    // period's end again. For "2" and "3", end − 24h + 24h equals end. For "1", it
                    // is the end's date at OutTime. CreateNextJob then adds the next-run offset.
                    THStandard standard = BusinessFacade.HStandardBusiness.SearchHStandard(new THStandard() { StandardCode = order.Standard, HotelCode = order.Hotelcode }).FirstOrDefault();

                    //计算下次时间
                    CreateNextJob(order, standard, SetEndTime_Normal(standard, endTime.AddDays(-1)));

                    break;
                // The hour and special cases match CheckInAddJob but measure from the last fee
                // end. Type-4 standards are not rescheduled here.
                case Constants.HOUR_STANDARD:
                    TRHourRoom hourStandard = BusinessFacade.RHourRoomBusiness.SearchRHourRoom(new TRHourRoom() { ZCode = order.Standard, HotelCode = order.Hotelcode }).FirstOrDefault();
                    AddJob(order, endTime.AddHours((double)(hourStandard.TimeLength ?? 0)).AddMinutes((double)(hourStandard.MoreThanNormal ?? 0)), "2");
                    break;
                case Constants.SPECIAL_STANDARD:
                    TRSpecialRoom specialStandard = BusinessFacade.RSpecialRoomBusiness.SearchRSpecialRoom(new TRSpecialRoom() { PlanCode = order.Standard, HotelCode = order.Hotelcode }).FirstOrDefault();
                    AddJob(order, endTime.AddMinutes((double)(specialStandard.FullPriceTime ?? 0)), "1");
                    break;
            }

            return;
        }

        /// <summary>
        /// 连房后添加定时任务
        /// </summary>
        /// <param name="_order"></param>
        public void AddJobAfterRoolBack(TUOrder _order)
        {
            // Same flow as AlterJob, except for the special case below.
            List<THAccounts> accountList = GetFullDayAccountList(_order);
            if (accountList.Count == 0)
            {
                CheckInAddJob(_order.OrderNo, _order.Hotelcode);
                return;
            }

            var endTime = GetLatestFullDayAccountEndTime(accountList);//获得最后一条房价的结束时间

            var order = BusinessFacade.UOrderBusiness.SearchUOrder(new TUOrder() { OrderNo = _order.OrderNo, Hotelcode = _order.Hotelcode }).FirstOrDefault();
            if (order == null) return;

            switch (order.StandardType)
            {
                case Constants.NORMAL_STANDARD:
                    THStandard standard = BusinessFacade.HStandardBusiness.SearchHStandard(new THStandard() { StandardCode = order.Standard, HotelCode = order.Hotelcode }).FirstOrDefault();
                    //计算下次时间
                    CreateNextJob(order, standard, SetEndTime_Normal(standard, endTime.AddDays(-1)));

                    break;
                case Constants.HOUR_STANDARD:
                    TRHourRoom hourStandard = BusinessFacade.RHourRoomBusiness.SearchRHourRoom(new TRHourRoom() { ZCode = order.Standard, HotelCode = order.Hotelcode }).FirstOrDefault();
                    AddJob(order, endTime.AddHours((double)(hourStandard.TimeLength ?? 0)).AddMinutes((double)(hourStandard.MoreThanNormal ?? 0)), "2");
                    break;
                case Constants.SPECIAL_STANDARD:
                    TRSpecialRoom specialStandard = BusinessFacade.RSpecialRoomBusiness.SearchRSpecialRoom(new TRSpecialRoom() { PlanCode = order.Standard, HotelCode = order.Hotelcode }).FirstOrDefault();
                    // Special rates first move to the next OutTime at or after the last end: the
                    // same day if the end's time of day is not later than OutTime, else the next
                    // day. The job then fires OreThanIn minutes after that.
                    DateTime beginTime = endTime;
                    TimeSpan tsTemp = endTime.TimeOfDay;
                    if (tsTemp <= specialStandard.OutTime.Value.TimeOfDay)
                    {
                        beginTime = endTime.Date.AddHours(specialStandard.OutTime.Value.Hour).AddMinutes(specialStandard.OutTime.Value.Minute);
                    }
                    else
                    {
                        beginTime = endTime.Date.AddDays(1).AddHours(specialStandard.OutTime.Value.Hour).AddMinutes(specialStandard.OutTime.Value.Minute);
                    }
                    DateTime endTimeBaoChang = beginTime;
                    // For example, an end of 12:00 with OutTime 12:00 and OreThanIn 120 fires at
                    // 14:00 the same day.
                    AddJob(order, endTimeBaoChang.AddMinutes((double)specialStandard.OreThanIn.GetValueOrDefault()), "2");
                    break;
            }

            return;
        }

        /// <summary>
        /// 计算最后一条前台房价的时间
        /// </summary>
        /// <param name="accountList"></param>
        /// <returns></returns>
        private static DateTime GetLatestFullDayAccountEndTime(List<THAccounts> accountList)
        {
            // Takes the non-reversed entry with the highest Id and splits its detail at '-'. The
            // yy/MM/dd HH:mm format contains no '-', so part 1 is the end stamp plus suffix. The
            // first 14 characters are then parsed with the invariant culture. The list must hold
            // at least one entry, or FirstOrDefault gives null and the call throws.
            return DateTime.ParseExact(accountList.OrderByDescending(x => x.Id).Where(p => p.Red != 1).FirstOrDefault().BusinessDetail.Split(splitChar)[1].Substring(0, dateTimeLength), dateTimeFormat, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 获得业务描述
        /// </summary>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <returns></returns>
        private static string GetBusinessDetailString(DateTime startTime, DateTime endTime)
        {
            // Builds the text that GetLatestFullDayAccountEndTime parses later, so the format,
            // separator and suffix must stay in step with it.
            return startTime.ToString(dateTimeFormat, DateTimeFormatInfo.InvariantInfo) + splitChar + endTime.ToString(dateTimeFormat, DateTimeFormatInfo.InvariantInfo) + behindString;
        }

        /// <summary>
        /// 设置账目信息
        /// </summary>
        /// <param name="order"></param>
        /// <param name="shiftNo"></param>
        /// <param name="account"></param>
        private void SetAccountItem(TUOrder order, string shiftNo, ref THAccounts account)
        {
            // Replaces the caller's instance. Money starts at the order's price, and the charging
            // routines overwrite it when they apply a different amount.
            account = new THAccounts()
            {
                HotelCode = order.Hotelcode,
                No = order.OrderNo,
                RoomNo = order.RoomNo,
                ConsumeTime = DateTime.Now,
                BusinessType = Constants.YYXM17,
                BusinessDetail = "",
                Money = order.Price,
                CustomAccNo = "",
                AccAttr = null,
                Red = null,
                SerialNo = null,
                Num = 1,
                VoucherNo = "",
                ArchivesNo = order.ArchivesNo,
                ClassNo = shiftNo,
                RoomNightNo = 1,
                Page = null,
                Creater = Constants.DefaultId,
                Remark = null,
                CreateTime = DateTime.Now,
                PaymentMethod = null,
                RichId = null,
                RoomCode = order.RoomCode
            };
        }

        /// <summary>
        /// 获得所有该订单的房费集合
        /// </summary>
        /// <param name="order"></param>
        /// <returns></returns>
        private List<THAccounts> GetFullDayAccountList(TUOrder order)
        {
            //该订单的所有前台账目
            List<THAccounts> accounts = BusinessFacade.HAccountsBusiness.SearchHAccounts(new THAccounts()
            {
                No = order.OrderNo,
                HotelCode = order.Hotelcode,
                BusinessType = Constants.YYXM17
            });

            // Keeps only YYXM17 entries whose detail is at least 31 characters and contains '-',
            // and leaves out entries with Red set to 1. Base entries with an empty detail are
            // therefore never counted as room-fee periods.
            var accountList = accounts.Where(x => x.BusinessDetail.Length>=businessDetailDemoLength && x.BusinessDetail.Contains(splitChar) && x.Red != 1).ToList();
            //去掉冲红房费
            return accountList;
        }

        //创建下次的计费时间
        private void CreateNextJob(TUOrder order, THStandard standard,DateTime endTime)
        {
            // If FullModel matches no case, nextTime stays at default(DateTime). AddJob treats
            // that as past and schedules it with no delay.
            DateTime nextTime = new DateTime();
            // A null standard schedules nothing.
            if (standard != null)
            {
                //全日房
                if (standard.OutRoomModel == "3")
                {
                    // OutRoomModel "3" runs DayFullTime minutes after the period end. A null value
                    // counts as 0.
                    nextTime = endTime.AddMinutes(standard.DayFullTime ?? 0);
                }
                else
                {
                    string fullModel = standard.FullModel;
                    switch (fullModel)
                    {
                        case "1":
                            //指定时间
                            nextTime = endTime.Date.AddHours(standard.FullTime.Value.Hour).AddMinutes(standard.FullTime.Value.Minute);
                            break;
                        case "2":
                            //日租加时
                            nextTime = endTime.AddMinutes(standard.FullLength ?? 0);
                            break;
                    }
                }
                // Every job created here uses flag "1".
                AddJob(order, nextTime, "1");
            }
        }

        /// <summary>
        /// 前天清晨计费计算结束时间，供下次创建任务和下次前台房费计算
        /// </summary>
        /// <param name="standard"></param>
        /// <param name="startTime"></param>
        /// <returns></returns>
        private static DateTime SetEndTime_Normal(THStandard standard,DateTime startTime)
        {
            // An OutRoomModel other than "1", "2" or "3" returns default(DateTime).
            DateTime endTime = new DateTime();
            switch (standard.OutRoomModel)
            {
                case "1":
                    // Model "1" ends at OutTime on the day after the start. A start at D 15:30
                    // with OutTime 12:00 gives D+1 12:00, and a start at D 01:00 also gives D+1
                    // 12:00.
                    endTime = startTime.Date.AddDays(1).AddHours(standard.OutTime.Value.Hour).AddMinutes(standard.OutTime.Value.Minute);
                    break;
                case "2":
                    // Models "2" and "3" end exactly 24 hours after the start.
                    endTime = startTime.AddHours(24);
                    break;
                case "3":
                    endTime = startTime.AddHours(24);
                    break;
            }
            return endTime;
        }

        #region 专算
        /// <summary>
        /// 专算房清晨收费
        /// </summary>
        /// <param name="order"></param>
        /// <param name="shiftNo"></param>
        private void SpecialCheckInCharging(TUOrder order, string shiftNo)
        {
            // The special morning posting uses the same detail format as the normal one. Its
            // period always ends at the plan's OutTime.
            THAccounts account = new THAccounts();
            SetAccountItem(order, shiftNo, ref account);
            List<THAccounts> accountList = GetFullDayAccountList(order);
            DateTime startTime = new DateTime();
            DateTime endTime = new DateTime();

            TRSpecialRoom standard = BusinessFacade.RSpecialRoomBusiness.SearchRSpecialRoom(new TRSpecialRoom() { PlanCode = order.Standard, HotelCode = order.Hotelcode }).FirstOrDefault();

            if (accountList.Count == 0)
            {
                DateTime currTime = order.CheckInTime.Value;

                DateTime? overTime = standard.OutTime;

                //自动计费
                startTime = currTime;

                // A start whose time of day is at or before OutTime ends that same day at OutTime,
                // and a later start ends the next day. For example, 10:00 with OutTime 12:00 gives
                // the same day at 12:00, and 14:00 gives the next day.
                if (startTime.TimeOfDay <= overTime.Value.TimeOfDay)
                {
                    endTime = startTime.Date.AddHours(overTime.Value.Hour).AddMinutes(overTime.Value.Minute);
                }
                else
                {
                    endTime = startTime.Date.AddDays(1).AddHours(overTime.Value.Hour).AddMinutes(overTime.Value.Minute);
                }

                //将房费写入
                account.BusinessDetail = GetBusinessDetailString(startTime, endTime);
            }
            else
            {
                DateTime? overTime = standard.OutTime;

                startTime = GetLatestFullDayAccountEndTime(accountList);//获得最后一条房价的结束时间

                // Later periods use the same rule, starting from the last fee end.
                if (startTime.TimeOfDay <= overTime.Value.TimeOfDay)
                {
                    endTime = startTime.Date.AddHours(overTime.Value.Hour).AddMinutes(overTime.Value.Minute);
                }
                else
                {
                    endTime = startTime.Date.AddDays(1).AddHours(overTime.Value.Hour).AddMinutes(overTime.Value.Minute);
                }

                //将房费写入
                account.BusinessDetail = GetBusinessDetailString(startTime, endTime);
            }

            // Scheduling depends on a successful save, as in the normal path.
            bool flag = BusinessFacade.HAccountsBusiness.SaveHAccounts(account);
            if (flag)
            {
                DateTime nextTime = new DateTime();
                // The next run is OreThanIn minutes after the period end, with flag "2". A null
                // OreThanIn counts as 0.
                nextTime = endTime.AddMinutes((double)standard.OreThanIn.GetValueOrDefault());
                AddJob(order, nextTime, "2");
            }
        }
        #endregion 专算

        /// <summary>
        /// 修改前满房价为标准房价
        /// </summary>
        /// <param name="orderNo"></param>
        public void ConvertToNoramlCheckInAction(string orderNo, string hotelCode)
        {
            // An unknown order is ignored.
            TUOrder order = BusinessFacade.UOrderBusiness.SearchUOrder(new TUOrder() { OrderNo = orderNo, Hotelcode = hotelCode }).FirstOrDefault();
            if (order == null) return;

            // The shift number is looked up here. The first shift row with Whether = 0 must exist,
            // or the call throws.
            string shiftNo = BusinessFacade.HShiftBusiness.SearchHShift(
                new THShift() { Whether = 0, Hotelcode = order.Hotelcode }, null).FirstOrDefault().No;
            //获取转正房价
            THStandard normalStandard = this.GetNormalStandard(order);
            //获取新房价修改订单信息
            this.AlterNormalStandardUpdateOrder(normalStandard, ref order);
            //天数增加
            if (order.StandardType.Value == Constants.SPECIAL_STANDARD)
            {
                order.Days = (order.Days ?? 0) + 1;
            }
            else if (order.StandardType.Value == Constants.HOUR_STANDARD)
            {
                order.Days = 1;
            }

            // The fee list depends only on the order number and hotel, so the rate change above
            // does not affect it.
            List<THAccounts> accountList = GetFullDayAccountList(order);
            DateTime nextTime = new DateTime();
            DateTime startTime = new DateTime();
            string houseCode;
            if (accountList.Count == 0)
            {
                // The next run is DayFullTime minutes after check-in, or after the last fee end.
                // The expected check-out uses the normal period rule from the same base time.
                startTime = order.CheckInTime.Value;
                //第一天收价格  开房时间
                nextTime = startTime.AddMinutes((double)normalStandard.DayFullTime.Value);
                order.DueCheckOutTime = SetEndTime_Normal(normalStandard, order.CheckInTime.Value);
            }
            else
            {
                startTime = GetLatestFullDayAccountEndTime(accountList);
                //原价格第一天。价格计算
                nextTime = startTime.AddMinutes((double)normalStandard.DayFullTime.Value);
                order.DueCheckOutTime = SetEndTime_Normal(normalStandard, startTime);
            }

            houseCode = BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel() { HotelCode = hotelCode }).First().QlyHotelCode;
            // The order is saved before the job is added. This method does not delete an existing
            // job.
            BusinessFacade.UOrderBusiness.UpdateUOrder(order, houseCode, hotelCode);
            AddJob(order, nextTime, "1");
        }

        /// <summary>
        /// 获得转正房价信息
        /// </summary>
        /// <param name="order"></param>
        /// <returns></returns>
        private THStandard GetNormalStandard(TUOrder order)
        {
            // Returned unchanged when the market type matches none of the four cases.
            THStandard standard = new THStandard();
            switch (order.MarketType)
            {
                // Every branch reads the looked-up rows without null checks, so the related member
                // type, intermediary, unit or member must exist.
                case "散客":
                    TUMemberType memberTypeSK = BusinessFacade.UMemberTypeBusiness.SearchUMemberType(new TUMemberType()
                    {
                        SystemDefault = "0",
                        HotelCode = order.Hotelcode
                    }, null).FirstOrDefault();

                    // The "散客" standard is the CheckinStandard of the hotel member type whose
                    // SystemDefault is "0". The "会员" branch uses the member's own type instead.
                    standard = BusinessFacade.HStandardBusiness.SearchHStandard(new THStandard()
                    {
                        StandardCode = memberTypeSK.CheckinStandard,
                        HotelCode = order.Hotelcode
                    }).FirstOrDefault();
                    break;
                case "中介":
                    TUMedi mediInfo = BusinessFacade.UMediBusiness.SearchUMedi(new TUMedi()
                    {
                        MediCode = order.MediCode,
                        HotelCode = order.Hotelcode
                    }).FirstOrDefault();
                    standard = BusinessFacade.HStandardBusiness.SearchHStandard(new THStandard()
                    {
                        StandardCode = mediInfo.Standard,
                        HotelCode = order.Hotelcode
                    }).FirstOrDefault();
                    break;

                case "单位":
                    TUProtocolUnit protocolUnitInfo = BusinessFacade.UProtocolUnitBusiness.SearchUProtocolUnit(new TUProtocolUnit()
                    {
                        ArchivesNo = order.UnitAccNo,
                        HotelCode = order.Hotelcode
                    }).FirstOrDefault();
                    standard = BusinessFacade.HStandardBusiness.SearchHStandard(new THStandard()
                    {
                        StandardCode = protocolUnitInfo.Standard,
                        HotelCode = order.Hotelcode
                    }).FirstOrDefault();
                    break;
                case "会员":
                    TUMember memberInfo = BusinessFacade.UMemberBusiness.SearchUMember(new TUMember()
                    {
                        AccNo = order.MemberAccNo,
                        HotelCode = order.Hotelcode
                    }).FirstOrDefault();
                    TUMemberType memberTypeInfo = BusinessFacade.UMemberTypeBusiness.SearchUMemberType(new TUMemberType()
                    {
                        TypeCode = memberInfo.MemberType,
                        HotelCode = order.Hotelcode
                    }, null).FirstOrDefault();
                    standard = BusinessFacade.HStandardBusiness.SearchHStandard(new THStandard()
                    {
                        StandardCode = memberTypeInfo.CheckinStandard,
                        HotelCode = order.Hotelcode
                    }).FirstOrDefault();
                    break;
            }
            return standard;

        }
        

        #endregion IAutoChargingService 成员

        #region 一些共用方法

        /// <summary>
        /// 加入定时任务
        /// </summary>
        /// <param name="order"></param>
        /// <param name="nextTime"></param>
        /// <param name="flag"></param>
        public void AddJob(TUOrder order, DateTime nextTime, string flag)
        {
            try
            {
                // The job key joins order number, hotel code, flag, room number, guest name and a
                // fresh serial number with '|'. The serial keeps keys unique when the same order
                // is scheduled again.
                string job_no = order.OrderNo + "|" + order.Hotelcode + "|" + flag + "|" + order.RoomNo + "|" + order.Name + "|" + BusinessFacade.SerialNoBusiness.GetSerialNo(Constants.JOB);
                double timeSpan = 0;
                // A time in the past or at the current moment gives a delay of 0, so the job fires
                // right away.
                if (nextTime > DateTime.Now)
                {
                    timeSpan = (nextTime - DateTime.Now).TotalMilliseconds;
                }
                // Adds a one-shot trigger after the delay in milliseconds. The job type is
                // AccountImpl.
                QuartzBusiness.GetInstance().AddSimpleTriggerJob(job_no, timeSpan, typeof(AccountImpl));
            }
            catch (Exception exception)
            {
                log.Error(exception.Message, exception);
                throw;
            }
        }
        #endregion 一些共通方法
    }
}
