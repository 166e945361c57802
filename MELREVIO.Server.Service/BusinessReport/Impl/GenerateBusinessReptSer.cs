/*
 * Builds a hotel's daily business report row and two check-in analysis tables (by guest source and
 * by check-in standard), hands the room-type analysis to a helper, and schedules the next run
 * through QuartzBusiness. GenerateBusinessRptByHotelCode compares the last reported date with
 * today and with the configured cutoff time. It then queues a delayed BusinessReptImpl job,
 * catches up one day, or catches up several days in a row. For each caught-up day, ProcessData
 * runs first because GetBusinessBeginDateTime reads the business rows it saves and the first-run
 * analysis backfills iterate over them. Account rows arrive as Hashtables, are turned into
 * TUOrderRela objects, get their guest source or standard from current, history and team orders,
 * and have their InvoicState "2" rows folded into parent rows before totals are summed. Writing is
 * serialized on the static syncObj lock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using MELREVIO.Server.Common;
using MELREVIO.Server.DataAccess;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.Room;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Service.Jobs;
using MELREVIO.Server.Service.Jobs.Impl;
using System.Globalization;

namespace MELREVIO.Server.Service.BusinessReport.Impl
{
    /// <summary>
    /// Derives from BaseService. Both public entry points end in GenerateBusinessRptByHotelCode,
    /// and most of the other public methods are steps it calls or helpers for those steps.
    /// </summary>
    public class GenerateBusinessReptSer : BaseService, IGenerateBusinessReptSer
    {
        /// <summary>
        /// Logger shared by every step. Success lines for each saved row are written at Info.
        /// ProcessData failures are written at Error, while analysis failures are written at Info
        /// with the exception attached.
        /// </summary>
        private log4net.ILog log = log4net.LogManager.GetLogger(typeof(GenerateBusinessReptSer));
        /// <summary>
        /// The room-type analysis is delegated to this helper, one per service instance. It is
        /// called after the guest and standard analyses with the same window begin, window end and
        /// hotel code.
        /// </summary>
        private CheckinAnalysisByRoomtypeHelper checkInRoomTypeHelper = new CheckinAnalysisByRoomtypeHelper();


        /// <summary>
        ///  生成全部酒店营业日报
        /// </summary>
        public void GenerateBusinessRept()
        {
            // Every hotel is loaded with an empty filter, together with all T_HTIME constants
            // across hotels, so each hotel's time is looked up in memory rather than with one
            // query per hotel.
            List<THHotel> hotel_list = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel());
            List<THSysConstant> hotel_time_list = BusinessDataAccessFacade.BusinessFacade.HSysConstantBusiness.SearchHSysConstant(new THSysConstant { Code = "T_HTIME" });
            foreach (var item in hotel_list)
            {
                // SingleOrDefault allows at most one T_HTIME row per hotel, and reading FirstValue
                // needs that row to be present. The value is the hotel's configured time string,
                // compared below only against "25:00".
                var hotel_time = hotel_time_list.Where(x => x.HotelCode == item.HotelCode).SingleOrDefault().FirstValue;
                // Hotels whose time is the literal "25:00" are skipped by this loop.
                // GenerateBusinessReptByShift applies no such filter, so such a hotel can still be
                // processed through it.
                if (hotel_time != "25:00")
                {
                    string hotelCode = item.HotelCode;
                    // The next date to report comes from the saved business rows, or from the
                    // earliest consumption date when the hotel has no business row yet.
                    DateTime hotelDate = GetBusinessBeginDateTime(hotelCode);
                    this.GenerateBusinessRptByHotelCode(hotelCode, hotelDate);
                }
            }
        }


        /// <summary>
        /// 根据酒店代码和当前时间生成营业日报
        /// </summary>
        /// <param name="hotelCode"></param>
        public void GenerateBusinessReptByShift(string hotelCode)
        {
            //营业日期
            var hotelDate = GetBusinessBeginDateTime(hotelCode);
            // This path has no "25:00" filter. For such a hotel the cutoff becomes the current
            // hour and minute. A report date one day old therefore yields a window end equal to
            // now to the minute, which has already passed, so the day is processed at once and no
            // job is queued.
            GenerateBusinessRptByHotelCode(hotelCode, hotelDate);
        }


        /// <summary>
        /// 根据酒店代码来生成营业日报
        /// 4款营业日报
        /// 1款入住分析--按客源
        /// 1款入住分析--按入住标准
        /// 1款入住分析--按房型
        /// </summary>
        /// <param name="hotelCode">酒店代码</param>
        /// <param name="hotelDate">营业日期</param>
        public void GenerateBusinessRptByHotelCode(string hotelCode, DateTime hotelDate)
        {
            //当前时间
            DateTime curr = DateTime.Now;
            // Today at midnight, built by formatting the date and parsing it back. Only its Date
            // part is used below, to count whole elapsed days.
            DateTime theCurrTime = Convert.ToDateTime(curr.ToString("yyyy-MM-dd") + " 00:00:00");

            //1900-01-01为系统默认时间，无需生成日报，由其他方法获取上次生成的日报时间进行生成日报操作
            if (hotelDate.ToString("yyyy-MM-dd").Equals("1900-01-01"))
            {
                return;
            }
            //将要生成营业日报的日期
            int landDays = (theCurrTime.Date - hotelDate.Date).Days;
            //获取营业时间设置
            List<THSysConstant> yesjList = BusinessDataAccessFacade.BusinessFacade.HSysConstantBusiness.SearchHSysConstant(new THSysConstant() { HotelCode = hotelCode, Code = MELREVIO.Server.Common.Constants.YSSJ });
            // YSSJ holds the cutoff time and T_HTIME holds the hotel time, both read for this
            // hotel. The [0] indexing below needs at least one row in each list.
            List<THSysConstant> hotelTimeList = BusinessDataAccessFacade.BusinessFacade.HSysConstantBusiness.SearchHSysConstant(new THSysConstant() { HotelCode = hotelCode, Code = "T_HTIME" });
            // yesj must be an hour:minute string, because ":00" is appended and the result is
            // parsed as a date-time. hoteltime only decides whether the "25:00" behaviour applies.
            string yesj = yesjList[0].FirstValue;
            string hoteltime = hotelTimeList[0].FirstValue;
            if (hoteltime == "25:00")
            {
                // For "25:00" hotels the cutoff is replaced by the present hour and minute,
                // unpadded (09:05 becomes "9:5"). The window then ends one day after the report
                // date at the current time of day.
                yesj = DateTime.Now.Hour + ":" + DateTime.Now.Minute;
            }
            //计算出今日要计算的营业日日期.
            DateTime jrysDataTime = Convert.ToDateTime(hotelDate.ToString("yyyy-MM-dd") + " " + yesj + ":00").AddDays(1);
            //计算日期：从要生成营业日报的日期开始，+1后的的营业日报日期.
            DateTime beginDatetime = hotelDate;
            // Captured once here and compared with jrysDataTime to decide whether the window has
            // already closed.
            DateTime curentTime = DateTime.Now;
            //做一个差异的计算，主要是计算间隔天数
            if (landDays == 0 && curentTime < jrysDataTime)
            {
                if (hoteltime != "25:00")
                {
                    // The job name combines the hotel code and the report date in yyyyMMdd form,
                    // so each hotel and date gets its own name.
                    string name = "BusinessReport-" + hotelCode + "-" + hotelDate.ToString("yyyyMMdd");
                    // This is positive because curentTime < jrysDataTime was just checked.
                    // Example: three hours left gives 10,800,000 milliseconds.
                    double time = (jrysDataTime - curentTime).TotalMilliseconds;
                    this.log.Info("----插入营业日报Job(O)----Job执行时间:"
                        + jrysDataTime.ToString() + ",将要生成的营业日报日期："
                        + hotelDate.ToString() + ",当前时间:" + curentTime.ToString()
                        + ",任务毫秒数:" + time.ToString() + "----酒店代码:" + hotelCode);
                    // Queues a job of type BusinessReptImpl on the QuartzBusiness singleton with
                    // this name and delay. Every scheduling branch below makes the same call.
                    MELREVIO.Server.Service.Jobs.QuartzBusiness.GetInstance().AddSimpleTriggerJob(name, time, typeof(BusinessReptImpl));
                }
                else
                {
                    // A "25:00" hotel whose report date is today is left for a later call; no job
                    // is queued for it.
                    return;
                }
            }
            else if (landDays == 1 && curentTime < jrysDataTime)
            {
                //系统当前时间小于今日要跑的营业时间.
                if (hoteltime != "25:00")
                {
                    string name = "BusinessReport-" + hotelCode + "-" + hotelDate.ToString("yyyyMMdd");
                    double time = (jrysDataTime - curentTime).TotalMilliseconds;
                    this.log.Info("----插入营业日报Job(S)----Job执行时间:"
                        + jrysDataTime.ToString() + ",将要生成的营业日报日期："
                        + hotelDate.ToString() + ",当前时间:" + curentTime.ToString()
                        + ",任务毫秒数:" + time.ToString() + "----酒店代码:" + hotelCode);
                    MELREVIO.Server.Service.Jobs.QuartzBusiness.GetInstance().AddSimpleTriggerJob(name, time, typeof(BusinessReptImpl));
                }
                else
                {
                    return;
                }
            }
            else if (landDays == 1 && curentTime >= jrysDataTime)
            {
                //若营业日期与当前系统时间之间相差的天数 = 1，那么开始更新当日营业日报表一整天中用到的费用数据。
                ProcessData(beginDatetime, jrysDataTime, hotelCode);//酒店部分

                // The guest and standard steps return early for a date that already has rows, so
                // rerunning the same window adds no duplicate analysis rows.
                this.MakeAnalysisByGuestData(beginDatetime, jrysDataTime, hotelCode);//入住分析--按客源

                this.MakeAnalysisByStandandData(beginDatetime, jrysDataTime, hotelCode);//入住分析--按入住标准
                
                // Runs after the business row for this window has been saved, with the same begin,
                // end and hotel code.
                checkInRoomTypeHelper.MakeAnalysisByRoomtypeData(beginDatetime, jrysDataTime, hotelCode);//入住分析--按房型
                
                // Only hotels with a fixed time get a follow-up job. A "25:00" hotel returns here
                // and waits for the next explicit call.
                if (hoteltime != "25:00")
                {
                    // Re-read after ProcessData, so the follow-up targets the date after the one
                    // just written rather than the same day again.
                    DateTime time = this.GetBusinessBeginDateTime(hotelCode);
                    List<THSysConstant> yesjList2 = BusinessDataAccessFacade.BusinessFacade.HSysConstantBusiness.SearchHSysConstant(new THSysConstant() { HotelCode = hotelCode, Code = MELREVIO.Server.Common.Constants.YSSJ });
                    string yesj2 = yesjList2[0].FirstValue;
                    //计算出今日要计算的营业日日期.
                    DateTime jrysDataTime2 = Convert.ToDateTime(time.ToString("yyyy-MM-dd") + " " + yesj2 + ":00").AddDays(1);
                    // Named after the new report date, so it does not share a name with the job
                    // queued for the previous day.
                    string name = "BusinessReport-" + hotelCode + "-" + time.ToString("yyyyMMdd");
                    //系统当前时间小于今日要跑的营业时间.
                    double tims = (jrysDataTime2 - DateTime.Now).TotalMilliseconds;
                    this.log.Info("----插入营业日报Job(T)----Job执行时间:"
                        + jrysDataTime2.ToString() + ",将要生成的营业日报日期："
                        + time.ToString() + ",当前时间:" + DateTime.Now.ToString()
                        + ",任务毫秒数:" + tims.ToString() + "----酒店代码:" + hotelCode);
                    MELREVIO.Server.Service.Jobs.QuartzBusiness.GetInstance().AddSimpleTriggerJob(name, tims, typeof(BusinessReptImpl));
                }
                else
                {
                    return;
                }
            }
            else if (landDays > 1)//经历过n天
            {
                // Stops after landDays windows, or as soon as the next window end is still in the
                // future, so an open day is never written. Example: report date three days ago,
                // cutoff 06:00, now 05:00 today. The windows ending two days ago and yesterday at
                // 06:00 are written; the one ending today at 06:00 is not.
                for (int i = 0; i < landDays && jrysDataTime <= DateTime.Now; i++)
                {
                    //若营业日期与当前系统时间之间相差的天数 > 1，那么循环更新每天营业日报表用到的费用数据。
                    ProcessData(beginDatetime, jrysDataTime, hotelCode); //酒店部分

                    this.MakeAnalysisByGuestData(beginDatetime, jrysDataTime, hotelCode);//入住分析--按客源

                    this.MakeAnalysisByStandandData(beginDatetime, jrysDataTime, hotelCode);//入住分析--按入住标准

                    checkInRoomTypeHelper.MakeAnalysisByRoomtypeData(beginDatetime, jrysDataTime, hotelCode);//入住分析--按房型

                    // Advances the window by re-reading the begin from the business rows
                    // ProcessData has just saved, rather than adding a day locally.
                    beginDatetime = this.GetBusinessBeginDateTime(hotelCode);

                    List<THSysConstant> yesjList2 = BusinessDataAccessFacade.BusinessFacade.HSysConstantBusiness.SearchHSysConstant(new THSysConstant() { HotelCode = hotelCode, Code = MELREVIO.Server.Common.Constants.YSSJ });
                    // The cutoff is re-read for each day. Here the "25:00" test is applied to the
                    // YSSJ value itself, which is then replaced by the current hour and minute.
                    yesj = yesjList2[0].FirstValue;
                    if (yesj == "25:00")
                    {
                        yesj = DateTime.Now.Hour + ":" + DateTime.Now.Minute;
                    }
                    // Example: a new begin of D-2 06:00 with yesj "06:00" gives a window end of
                    // D-1 06:00.
                    jrysDataTime = Convert.ToDateTime(beginDatetime.ToString("yyyy-MM-dd") + " " + yesj + ":00").AddDays(1);
                }//end for
                // After catching up, a job is queued for the first window that is still open,
                // using the same rule as the single-day branch.
                if (hoteltime != "25:00")
                {
                    DateTime time = this.GetBusinessBeginDateTime(hotelCode);
                    List<THSysConstant> yesjList2 = BusinessDataAccessFacade.BusinessFacade.HSysConstantBusiness.SearchHSysConstant(new THSysConstant() { HotelCode = hotelCode, Code = MELREVIO.Server.Common.Constants.YSSJ });
                    string yesj2 = yesjList2[0].FirstValue;
                    //计算出今日要计算的营业日日期.
                    DateTime jrysDataTime2 = Convert.ToDateTime(time.ToString("yyyy-MM-dd") + " " + yesj2 + ":00").AddDays(1);
                    string name = "BusinessReport-" + hotelCode + "-" + time.ToString("yyyyMMdd");
                    //系统当前时间小于今日要跑的营业时间.
                    double tims = (jrysDataTime2 - DateTime.Now).TotalMilliseconds;
                    this.log.Info("----插入营业日报Job(F)----Job执行时间:"
                        + jrysDataTime2.ToString() + ",将要生成的营业日报日期："
                        + time.ToString() + ",当前时间:" + DateTime.Now.ToString()
                        + ",任务毫秒数:" + tims.ToString() + "----酒店代码:" + hotelCode);
                    MELREVIO.Server.Service.Jobs.QuartzBusiness.GetInstance().AddSimpleTriggerJob(name, tims, typeof(BusinessReptImpl));
                }
            }//end else if
        }




        /// <summary>
        /// 获得最近营业日日期.
        /// 若this.beginDatetime==0，则返回最小消费日期；
        /// 若this.beginDatetime>0，则返回生成日报表后的最后一条数据的结束日期
        /// </summary>
        /// <returns></returns>
        public DateTime GetBusinessBeginDateTime(string hotelCode)
        {

            // Returned when the earliest-consumption row has no "consume_time" key. The caller
            // treats this date as a signal to do nothing.
            DateTime beginDatetime = Convert.ToDateTime("1900-01-01 00:00:00");
            // Business rows for the hotel. With none, the start comes from account data; otherwise
            // it comes from the end time of the first row returned.
            List<THBusiness> list = BusinessDataAccessFacade.BusinessFacade.HBusinessBusiness.SearchHBusiness(new THBusiness { HotelCode = hotelCode });
            if (list.Count == 0 || !list.Any()) {
                // Earliest consumption time for the hotel, returned as Hashtable rows keyed by
                // column name.
                List<Hashtable> dic = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SelectMinConsumeDate(new THAccounts() { HotelCode = hotelCode });
                if (dic.Any())
                {
                    // Only the first row is read, scanning its entries for the "consume_time" key.
                    foreach (DictionaryEntry item in dic[0])
                    {
                        if (item.Key.Equals("consume_time"))
                        {
                            if (item.Value != null)
                            {
                                // The format and exact-parse round trip, followed by Date, keep
                                // only the calendar date, so the first window starts at midnight
                                // of the earliest consumption day.
                                beginDatetime = Convert.ToDateTime(item.Value.ToString());
                                string datastring = beginDatetime.ToString("yyyy-MM-dd HH:mm:ss");
                                beginDatetime = DateTime.ParseExact(datastring, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                                beginDatetime = beginDatetime.Date;
                            }
                            else
                            {
                                // A null earliest consumption time makes today the start date.
                                DateTime curr = DateTime.Now;
                                beginDatetime = curr.Date;
                            }
                        }
                    }
                }
                else {
                    // An empty result also falls back to today.
                    beginDatetime = DateTime.Now.Date;
                }
            }
            else {
                THBusiness business = new THBusiness();
                // Uses the first row the search returns. Its end time, not its business date,
                // becomes the next begin, so later windows start at the cutoff time rather than at
                // midnight.
                business = list[0];
                    // A null end becomes default(DateTime), the year-1 minimum, not the 1900 value
                    // set above.
                    beginDatetime = business.BusinessEndDatetime.GetValueOrDefault();
            }
            return beginDatetime;
        }

        /// <summary> 
        /// 处理数据源 
        /// </summary> 
        public void ProcessData(DateTime beginDateTime, DateTime endDateTime, string hotelcode)
        {
            // Writes one business row for the window in order: delete any row for the date, fill
            // fees and payments from the account query, carry yesterday's balance forward, then
            // save.
            try
            {
                // Static lock shared by every instance, so business rows for all hotels are
                // written one at a time within this process. The analysis methods take the same
                // lock.
                lock (syncObj)
                {
                    // The [0] indexing needs a hotel row for this code, and hoCode is then taken
                    // from the stored row.
                    List<THHotel> hotelList = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel() { HotelCode = hotelcode });
                    string hoCode = hotelList[0].HotelCode;
                    THBusiness business = new THBusiness();
                    DateTime beginDate = beginDateTime.Date;
                    business.HotelCode = hoCode;
                    // Rows are keyed by the begin's calendar date, so a begin of D 06:00 fills the
                    // row for D.
                    business.BusinessDate = beginDate;
                    // Existing rows for this hotel and date are deleted before the new one is
                    // saved, so rerunning a window replaces its figures. If a delete reports
                    // failure, the method returns without saving.
                    List<THBusiness> busList = BusinessDataAccessFacade.BusinessFacade.HBusinessBusiness.SearchHBusiness(business);
                    if (busList.Count > 0)
                    {
                        foreach (THBusiness item in busList)
                        {
                            bool b = BusinessDataAccessFacade.BusinessFacade.HBusinessBusiness.DeleteHBusiness(item);
                            if (!b)
                            {
                                return;
                            }
                        }//end foreach    
                    }//消费起始日期, 消费结束日期      
                    business.BusinessStartDatetime = beginDateTime;
                    business.BusinessEndDatetime = endDateTime;
                    // Totals for consumption between begin and end. Only the first Hashtable is
                    // read, so the query must return at least one row.
                    List<Hashtable> rptaccounts = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.QueryBusinessReport(new THAccounts() { HotelCode = hoCode, ConsumeTime = beginDateTime, ConsumeTime2 = endDateTime });
                    // Each column key is matched against a fixed set of codes and its value is
                    // copied into the corresponding float field. Keys not listed are ignored.
                    foreach (DictionaryEntry item in rptaccounts[0])
                    {
                        if (item.Key.Equals("qrz"))
                        {
                            business.FullRoomFee = Convert.ToSingle(item.Value.ToString());
                        }
                        else if (item.Key.Equals("brz"))
                        {
                            business.HalfRoomFee = Convert.ToSingle(item.Value.ToString());
                        }
                        else if (item.Key.Equals("zd"))
                        {
                            business.HourRoomFee = Convert.ToSingle(item.Value.ToString());
                        }
                        else if (item.Key.Equals("ffzk"))
                        {
                            business.DiscountRoomFee = Convert.ToSingle(item.Value.ToString());
                        }
                        else if (item.Key.Equals("jcf"))
                        {
                            business.ExtraRoomFee = Convert.ToSingle(item.Value.ToString());
                        }
                        else if (item.Key.Equals("kfb"))
                        {
                            business.MinbarFee = Convert.ToSingle(item.Value.ToString());
                        }
                        else if (item.Key.Equals("cy"))
                        {
                            business.CateringFee = Convert.ToSingle(item.Value.ToString());
                        }
                        else if (item.Key.Equals("kl"))
                        {
                            business.BathroomFee = Convert.ToSingle(item.Value.ToString());
                        }
                        else if (item.Key.Equals("pc"))
                        {
                            business.DamagesFee = Convert.ToSingle(item.Value.ToString());
                        }
                        else if (item.Key.Equals("hy"))
                        {
                            business.MeetingFee = Convert.ToSingle(item.Value.ToString());
                        }
                        else if (item.Key.Equals("dh"))
                        {
                            business.TelFee = Convert.ToSingle(item.Value.ToString());
                        }
                        else if (item.Key.Equals("qt"))
                        {
                            business.OthersFee = Convert.ToSingle(item.Value.ToString());
                        }
                        else if (item.Key.Equals("ctyj"))
                        {
                            business.RichFee = Convert.ToSingle(item.Value.ToString());
                        }
                        else if (item.Key.Equals("qtxj"))
                        {
                            business.StageCash = Convert.ToSingle(item.Value.ToString());
                        }
                        else if (item.Key.Equals("qtsk"))
                        {
                            business.StageCard = Convert.ToSingle(item.Value.ToString());
                        }
                        else if (item.Key.Equals("alipay"))
                        {
                            business.AliPay = Convert.ToSingle(item.Value.ToString());
                        }
                        else if (item.Key.Equals("wechatpay"))
                        {
                            business.WeChatPay = Convert.ToSingle(item.Value.ToString());
                        }
                        else if (item.Key.Equals("ysshzdy"))
                        {
                            business.ReceivableRecoveryZDY = Convert.ToSingle(item.Value.ToString());
                        }
                        else if (item.Key.Equals("ysshali"))
                        {
                            business.ReceivableRecoveryAli = Convert.ToSingle(item.Value.ToString());
                        }
                        else if (item.Key.Equals("ysshwxin"))
                        {
                            business.ReceivableRecoveryWeChat = Convert.ToSingle(item.Value.ToString());
                        }
                        else if (item.Key.Equals("wechatpay"))
                        {
                            business.WeChatPay = Convert.ToSingle(item.Value.ToString());
                        }
                        else if (item.Key.Equals("qtzp"))
                        {
                            business.StageCheque = Convert.ToSingle(item.Value.ToString());
                        }
                        else if (item.Key.Equals("qthy"))
                        {
                            business.StageMemberCard = Convert.ToSingle(item.Value.ToString());
                        }
                        else if (item.Key.Equals("qtgz"))
                        {
                            business.StageLedge = Convert.ToSingle(item.Value.ToString());
                        }
                        else if (item.Key.Equals("qtmd"))
                        {
                            business.StageFree = Convert.ToSingle(item.Value.ToString());
                        }
                        else if (item.Key.Equals("qtdjj"))
                        {
                            business.StageVoucher = Convert.ToSingle(item.Value.ToString());
                        }
                        else if (item.Key.Equals("qtqt"))
                        {
                            business.StageOthers = Convert.ToSingle(item.Value.ToString());
                        }
                        else if (item.Key.Equals("hyxjcz"))
                        {
                            business.MemberCash = Convert.ToSingle(item.Value.ToString());
                        }
                        else if (item.Key.Equals("hyskcz"))
                        {
                            business.MemberCard = Convert.ToSingle(item.Value.ToString());
                        }
                        else if (item.Key.Equals("hyzscz"))
                        {
                            business.MemberPresent = Convert.ToSingle(item.Value.ToString());
                        }
                        else if (item.Key.Equals("hysum"))
                        {
                            business.MemberCount = Convert.ToSingle(item.Value.ToString());
                        }
                        else if (item.Key.Equals("dwxj"))
                        {
                            business.UnitMediCash = Convert.ToSingle(item.Value.ToString());
                        }
                        else if (item.Key.Equals("dwsk"))
                        {
                            business.UnitMediCard = Convert.ToSingle(item.Value.ToString());
                        }
                        else if (item.Key.Equals("dwzp"))
                        {
                            business.UnitMediCheque = Convert.ToSingle(item.Value.ToString());
                        }
                        else if (item.Key.Equals("dwgz"))
                        {
                            business.TurnReceivablesUnit = Convert.ToSingle(item.Value.ToString());
                        }
                        else if (item.Key.Equals("zjgz"))
                        {
                            business.TurnReceivablesMedi = Convert.ToSingle(item.Value.ToString());
                        }
                        else if (item.Key.Equals("ysshxj"))
                        {
                            business.ReceivableRecoveryCash = Convert.ToSingle(item.Value.ToString());
                        }
                        else if (item.Key.Equals("ysshsk"))
                        {
                            business.ReceivableRecoveryCard = Convert.ToSingle(item.Value.ToString());
                        }
                        else if (item.Key.Equals("ysshzp"))
                        {
                            business.ReceivableRecoveryCheque = Convert.ToSingle(item.Value.ToString());
                        }
                        else if (item.Key.Equals("yskzf"))
                        {
                            business.ReceivableRecoveryAdvance = Convert.ToSingle(item.Value.ToString());
                        }
                        else if (item.Key.Equals("zfs"))
                        {
                            business.AllRoomTotal = Convert.ToSingle(item.Value.ToString());
                        }
                        else if (item.Key.Equals("wxfs"))
                        {
                            business.RepairRoomTotal = Convert.ToSingle(item.Value.ToString());
                        }
                        else if (item.Key.Equals("ksfs"))
                        {
                            business.AvailableRoomTotal = Convert.ToSingle(item.Value.ToString());
                        }
                        else if (item.Key.Equals("tdfs"))
                        {
                            business.TeamRoomTotal = Convert.ToSingle(item.Value.ToString());
                        }
                        else if (item.Key.Equals("skfs"))
                        {
                            business.PrivateRoomTotal = Convert.ToSingle(item.Value.ToString());
                        }
                        else if (item.Key.Equals("zjfy"))
                        {
                            business.Commission = Convert.ToSingle(item.Value.ToString());
                        }
                        else if (item.Key.Equals("third"))
                        {
                            business.ThirdConsume = Convert.ToSingle(item.Value.ToString());
                        }
                    }//end foreach 
                    // RichFee is cleared after the mapping, so the "ctyj" value is not saved and
                    // counts as 0 in the next day's carried balance.
                    business.RichFee = null;
                    //昨天的 起始日期, 用来取本日的"历史挂账金额"的历史金额
                    DateTime yesterday = beginDate.AddDays(-1);
                    // Yesterday's saved row supplies the balance carried into today.
                    List<THBusiness> list = BusinessDataAccessFacade.BusinessFacade.HBusinessBusiness.SearchHBusiness(new THBusiness { HotelCode = hoCode, BusinessDate = yesterday });
                    if (list.Any() && list.Count > 0)
                    {
                        // Carried balance is computed from yesterday's row. It takes yesterday's
                        // balance (null counts as 0), adds its Stage* receipts plus AliPay and
                        // WeChatPay, subtracts ThirdConsume, then subtracts all its fees, with a
                        // null RichFee counting as 0. The result is rounded to 2 places. A null
                        // nullable term makes the sum null, and the ?? then sets the balance to 0.
                        // Example: 100 + 500 − 0 − 450 = 150.
                        business.StageOldBalance = (float)Math.Round((((list[0].StageOldBalance == null ? 0 : (float)list[0].StageOldBalance) + (list[0].StageCash + list[0].StageCard + list[0].StageCheque + list[0].StageMemberCard + list[0].StageLedge + list[0].StageFree + list[0].StageVoucher + list[0].StageOthers + list[0].AliPay + list[0].WeChatPay - list[0].ThirdConsume)) - (list[0].FullRoomFee + list[0].HalfRoomFee + list[0].HourRoomFee + list[0].DiscountRoomFee + list[0].ExtraRoomFee + list[0].MinbarFee + list[0].BathroomFee + list[0].CateringFee + list[0].DamagesFee + list[0].MeetingFee + list[0].TelFee + list[0].OthersFee + (list[0].RichFee == null ? 0 : (float)list[0].RichFee))) ?? 0, 2);
                    }
                    else
                    {
                        // With no row for yesterday, as on the first reported day, the balance
                        // starts at 0.
                        business.StageOldBalance = 0;
                    }
                    // QlyHotelCode is read through the DataAccessFacade DAO rather than the
                    // business facade, then passed to the save. First needs the hotel row to be
                    // present.
                    string qly = BusinessDataAccessFacade.DataAccessFacade.HHotelDao.SearchHHotel(new THHotel() { HotelCode = hoCode }).First().QlyHotelCode;

                    bool result =
                  BusinessDataAccessFacade.BusinessFacade.HBusinessBusiness.SaveHBusiness(business, qly, hoCode);
                    log.Info("----生成营业日报日志----营业日期:"
                      + beginDate.ToString()
                      + ",执行当前时间:" + DateTime.Now.ToString()
                      + "----酒店代码:" + hotelcode);
                    if (!result)
                    {
                        // A save that reports failure throws Constants.ERROR0, which the catch
                        // below logs and rethrows.
                        throw new Exception(Constants.ERROR0);
                    }
                }
            }
            catch (Exception e)
            {
                // Logs the full exception, then rethrows a new Exception that carries only the
                // message. Callers see the text but not the original type or stack trace.
                log.Error(e.Message, e);
                throw new Exception(e.Message);
            }
        }
        //THCheckinAnalysisByGuest--获得最近营业日日期.
        //若this.beginDatetime = ""，则返回最小消费日期；
        //若this.beginDatetime != ""，则返回生成入住分析按客源表后的最后一条数据的结束日期。
        public DateTime GetAnalysisByGuestDateTime(string hotelCode)
        {
            //默认返回时间1900-01-01
            DateTime beginDatetime = Convert.ToDateTime("1900-01-01 00:00:00");
            // Same rule as GetBusinessBeginDateTime, but over the guest-analysis table. Here a
            // null earliest consumption time leaves the 1900 default instead of switching to
            // today.
            List<THCheckinAnalysisByGuest> list = BusinessDataAccessFacade.BusinessFacade.HCheckinAnalysisByGuestBusiness.SearchHCheckinAnalysisByGuest(new THCheckinAnalysisByGuest() { HotelCode = hotelCode });
            if (list.Count == 0 || !list.Any())
            {
                List<Hashtable> dic = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SelectMinConsumeDate(new THAccounts() { HotelCode = hotelCode });
                if (dic.Any())
                {
                    foreach (DictionaryEntry item in dic[0])
                    {
                        if (item.Key.Equals("consume_time"))
                        {
                            if (item.Value != null)
                            {
                                beginDatetime = Convert.ToDateTime(item.Value.ToString());
                                string datastring = beginDatetime.ToString("yyyy-MM-dd HH:mm:ss");
                                beginDatetime = DateTime.ParseExact(datastring, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                                beginDatetime = beginDatetime.Date;
                            }
                        }
                    }
                }
                else
                {
                    beginDatetime = DateTime.Now.Date;
                }
            }
            else
            {
                THCheckinAnalysisByGuest byGuest = new THCheckinAnalysisByGuest();
                byGuest = list[0];
                // End time of the first row returned, or default(DateTime) when that end time is
                // null.
                beginDatetime = byGuest.BusinessEndDatetime.GetValueOrDefault();

            }
            return beginDatetime;
        }


        /// <summary>
        /// 处理入住分析--按客源的数据
        /// </summary>
        /// <param name="beginDatetime">营业日开始时间</param>
        /// <param name="endDatetime">营业日结束时间</param>
        public void MakeAnalysisByGuestData(DateTime beginDatetime, DateTime endDatetime, string hotelcode)
        {
            try
            {
                // Same static lock as ProcessData. In GenerateBusinessRptByHotelCode it is taken
                // after ProcessData has returned, not while ProcessData holds it.
                lock (syncObj)
                {
                    // An empty guest-analysis table for the hotel triggers a full backfill from
                    // every saved business row. Otherwise only this window is processed, so the
                    // backfill runs once per hotel.
                    List<THCheckinAnalysisByGuest> LIST = BusinessDataAccessFacade.BusinessFacade.HCheckinAnalysisByGuestBusiness.SearchHCheckinAnalysisByGuest(new THCheckinAnalysisByGuest { HotelCode = hotelcode});
                    if (LIST.Count <= 0)
                    {//第一次生成之前的所有的营业日报
                        // The begin and end passed in are not used on this path. The current
                        // window is still covered because ProcessData has already saved its
                        // business row.
                        this.MakeAnalysisReportFirstData(hotelcode);
                    }
                    else
                    {//生成当前营业日的营业日报
                        this.MakeAnalysisReportEachData(beginDatetime, endDatetime, hotelcode);
                    }
                }
            }
            catch (Exception e)
            {
                // Rethrows with the message only, dropping the original exception object.
                throw new Exception(e.Message);
            }
        }

        //处理入住分析--按入住标准的数据
        public void MakeAnalysisByStandandData(DateTime beginDatetime, DateTime endDatetime, string hotelcode)
        {
            try
            {
                lock (syncObj)
                {
                    // Same first-run-or-single-day choice as the guest analysis, decided by
                    // whether the standard-analysis table has rows for the hotel.
                    List<THCheckinAnalysisByStandand> LIST = BusinessDataAccessFacade.BusinessFacade.HCheckinAnalysisByStandandBusiness.SearchHCheckinAnalysisByStandand(new THCheckinAnalysisByStandand { HotelCode = hotelcode});
                    if (LIST.Count <= 0)
                    {//第一次生成之前的所有的营业日报
                        this.MakeAnalysisReportByStandandFirstData(hotelcode);
                    }
                    else
                    {//生成当前营业日的营业日报
                        this.MakeAnalysisReportByStandandEachData(beginDatetime, endDatetime, hotelcode);
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 第一次生成之前的入住分析--按客源
        /// </summary>
        /// <param name="hotelcode"></param>
        public void MakeAnalysisReportFirstData(string hotelcode)
        {
            
            // All saved business rows for the hotel; each one supplies the start and end of its
            // own window.
            List<THBusiness> list = BusinessDataAccessFacade.BusinessFacade.HBusinessBusiness.SearchHBusiness(new THBusiness() { HotelCode = hotelcode});
            // Ascending by date, so that each day's monthly totals can build on the previous day's
            // row, which is saved before the next day is processed.
            IOrderedEnumerable<THBusiness> LIST = list.OrderBy(cc => cc.BusinessDate); //只有今天生成的日报排在这个数组的最后。
            foreach (THBusiness item in LIST)
            {

                // Convert.ToDateTime turns a null start or end into DateTime.MinValue. Dates that
                // already have analysis rows are skipped inside the called method.
                this.MakeAnalysisReportEachData(Convert.ToDateTime(item.BusinessStartDatetime), Convert.ToDateTime(item.BusinessEndDatetime), hotelcode);

            }//end foreach

        }

        //第一次生成之前的入住分析--按入住标准
        public void MakeAnalysisReportByStandandFirstData(string hotelcode)
        {
            
            // Same business-row source as the guest backfill.
            List<THBusiness> list = BusinessDataAccessFacade.BusinessFacade.HBusinessBusiness.SearchHBusiness(new THBusiness() { HotelCode = hotelcode });
            IOrderedEnumerable<THBusiness> LIST = list.OrderBy(cc => cc.BusinessDate); //只有今天生成的日报排在这个数组的最后。
            foreach (THBusiness item in LIST)
            {

                // Processed oldest first for the same reason as the guest backfill: each day adds
                // to the previous day's saved monthly totals.
                this.MakeAnalysisReportByStandandEachData(Convert.ToDateTime(item.BusinessStartDatetime), Convert.ToDateTime(item.BusinessEndDatetime), hotelcode);

            }//end foreach

        }

        //生成入住分析--按客源每一天的数据,并保存到数据表中
        public void MakeAnalysisReportEachData(DateTime beginDate, DateTime endDate, string hoCode)
        {
            // Builds and saves four rows, one per guest source, for the calendar date of
            // beginDate.
            try
            {
                // The hotel row must exist, and hcode is taken from the stored row.
                List<THHotel> hotelList = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel() { HotelCode = hoCode });
                string hcode = hotelList[0].HotelCode;
                // Four fixed rows in index order 0 to 3. GuestRevenues, GuestNights and the switch
                // below all use this same order.
                List<THCheckinAnalysisByGuest> analysisList = new List<THCheckinAnalysisByGuest>(4);
                analysisList.Add(new THCheckinAnalysisByGuest() { GuestSource = "中介" });
                analysisList.Add(new THCheckinAnalysisByGuest() { GuestSource = "散客" });
                analysisList.Add(new THCheckinAnalysisByGuest() { GuestSource = "会员" });
                analysisList.Add(new THCheckinAnalysisByGuest() { GuestSource = "单位" });
                THCheckinAnalysisByGuest query = new THCheckinAnalysisByGuest();
                DateTime date = beginDate.Date;
                query.HotelCode = hcode;
                query.BusinessDate = date;
                // Existing rows for this hotel and date end the method. Each date is therefore
                // written at most once, and a rerun never replaces those rows, unlike ProcessData,
                // which deletes and rewrites.
                List<THCheckinAnalysisByGuest> list = BusinessDataAccessFacade.BusinessFacade.HCheckinAnalysisByGuestBusiness.SearchHCheckinAnalysisByGuest(query);
                if (list.Count > 0)
                {
                    return;
                }
                query.BusinessStartDatetime = beginDate;
                query.BusinessEndDatetime = endDate;
                // One Hashtable per account row in the window, converted to TUOrderRela objects on
                // the next line.
                List<Hashtable> rptaccounts = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.QueryAnalysisByGuestRpt(new THAccounts() { HotelCode = hcode, ConsumeTime = beginDate, ConsumeTime2 = endDate });
                ObservableCollection<TUOrderRela> oRoomAccountsModels = GetAnalysisByGuestAccounts(rptaccounts);
                // Three disjoint groups: ordinary rows (InvoicState not "2" and MainMark not "1"),
                // main rows (MainMark "1"), and InvoicState "2" rows, which HandleOrder folds into
                // a parent.
                List<TUOrderRela> normallist = oRoomAccountsModels.Where(x => x.InvoicState != "2" && x.MainMark != "1").ToList();
                List<TUOrderRela> mainlist = oRoomAccountsModels.Where(x => x.InvoicState != "2" && x.MainMark == "1").ToList();
                List<TUOrderRela> fjList = oRoomAccountsModels.Where(x => x.InvoicState == "2").ToList();
                // HandleOrder fills GuestSource and merges the InvoicState "2" rows into
                // normallist or mainlist, mutating both lists and their items in place.
                HandleOrder(hcode, oRoomAccountsModels, normallist, mainlist, fjList);
                if (mainlist.Count > 0)
                {
                    // From here on, main rows are counted together with the ordinary ones.
                    normallist.AddRange(mainlist);
                }
                // Published rooms only (Publish = 1). Their count becomes the day's room number on
                // all four rows.
                List<TRRoom> roomList = BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.SearchRRoom(new TRRoom { HotelCode = hcode, Publish = 1 });
                analysisList.ForEach(x => x.DayRoomNum = roomList.Count);
                analysisList.ForEach(x => x.BusinessDate = date);
                analysisList.ForEach(x => x.BusinessStartDatetime = beginDate);
                analysisList.ForEach(x => x.BusinessEndDatetime = endDate);
                analysisList.ForEach(x => x.HotelCode = hcode);
                float[] GuestRevenues = new float[4];//客房收入
                float[] GuestNights = new float[4];//间夜数
                // Each bucket sums the rows whose GuestSource equals one constant. RZSCFL3,
                // RZSCFL4, RZSCFL1 and RZSCFL5 fill indices 0 to 3 in that order. Rows that match
                // none of them are not counted anywhere.
                List<TUOrderRela> zhongi = normallist.Where(x => x.GuestSource == Constants.RZSCFL3).ToList();
                if (zhongi.Count > 0)
                {
                    GuestRevenues[0] = Convert.ToSingle(zhongi.Sum(cc => cc.Ff));
                    GuestNights[0] = Convert.ToSingle(zhongi.Sum(dd => dd.Nights));
                }
                List<TUOrderRela> sankei = normallist.Where(x => x.GuestSource == Constants.RZSCFL4).ToList();
                if (sankei.Count > 0)
                {
                    GuestRevenues[1] = Convert.ToSingle((sankei.Sum(cc => cc.Ff)));
                    GuestNights[1] = Convert.ToSingle(sankei.Sum(dd => dd.Nights));
                }
                List<TUOrderRela> huiyuan = normallist.Where(x => x.GuestSource == Constants.RZSCFL1).ToList();
                if (huiyuan.Count > 0)
                {
                    GuestRevenues[2] = Convert.ToSingle(huiyuan.Sum(cc => cc.Ff));
                    GuestNights[2] = Convert.ToSingle(huiyuan.Sum(dd => dd.Nights));
                }
                List<TUOrderRela> danwei = normallist.Where(x => x.GuestSource == Constants.RZSCFL5).ToList();
                if (danwei.Count > 0)
                {
                    GuestRevenues[3] = Convert.ToSingle(danwei.Sum(cc => cc.Ff));
                    GuestNights[3] = Convert.ToSingle(danwei.Sum(dd => dd.Nights));
                }
                // First day of a calendar month. The monthly figures restart from today's values
                // instead of adding yesterday's.
                if (date.Day == 1)//营业月的第一天
                {
                    for (int i = 0; i < analysisList.Count; i++)
                    {
                        analysisList[i].DayRevenues = GuestRevenues[i];//客房收入 = 全部消费 - 直接应收      
                        analysisList[i].DayNights = GuestNights[i];//间夜数      
                        analysisList[i].DayRentRate = 0;//日客房出租率 = 日间夜数 / 日房间数     
                        analysisList[i].DayAveragePrice = 0;//日平均房价 = 日客房收入 / 日间夜数      
                                                            //月
                        analysisList[i].MonthRoomNum = analysisList[i].DayRoomNum;//月房间数
                        analysisList[i].MonthNights = analysisList[i].DayNights;//月间夜数          
                        analysisList[i].MonthRevenues = analysisList[i].DayRevenues;//月客房收入          
                        // Skipped when there are no rooms, leaving the rate at 0. Example: 30
                        // nights over 120 rooms gives 0.25, rounded to 4 places.
                        if (analysisList[i].DayRoomNum != 0 || analysisList[i].DayRoomNum == null)
                        {
                            analysisList[i].DayRentRate = (float)Math.Round(Convert.ToDouble(analysisList[i].DayNights / analysisList[i].DayRoomNum), 4);
                        }//日间夜数 / 日房间数
                        // Skipped at zero nights, so the price stays 0. Example: 9000 over 30
                        // nights gives 300.00, rounded to 2 places.
                        if (analysisList[i].DayNights != 0 || analysisList[i].DayNights == null)
                        {
                            analysisList[i].DayAveragePrice = (float)Math.Round(Convert.ToDouble(analysisList[i].DayRevenues / analysisList[i].DayNights), 2);
                        }//日客房收入 / 日间夜数
                        analysisList[i].MonthRentRate = analysisList[i].DayRentRate;//月客房出租率 = 月间夜数 / 月房间数
                        analysisList[i].MonthAveragePrice = analysisList[i].DayAveragePrice;//月平均房价 = 月客房收入 / 月间夜数
                    }//end for
                }
                else
                {
                    DateTime yesterday = date.AddDays(-1);
                    // Yesterday's rows supply the running monthly totals that today adds to.
                    List<THCheckinAnalysisByGuest> analic = BusinessDataAccessFacade.BusinessFacade.HCheckinAnalysisByGuestBusiness.SearchHCheckinAnalysisByGuest(new THCheckinAnalysisByGuest { HotelCode = hcode, BusinessDate = yesterday });
                    if (analic.Any() && analic.Count > 0)
                    {
                        for (int i = 0; i < analic.Count; i++)
                        {
                            int per = 0;
                            // Maps yesterday's row to today's index by its label. A label outside
                            // the four leaves per at 0.
                            switch (analic[i].GuestSource)
                            {
                                case "中介":
                                    per = 0;
                                    break;
                                case "散客":
                                    per = 1;
                                    break;
                                case "会员":
                                    per = 2;
                                    break;
                                case "单位":
                                    per = 3;
                                    break;
                                default:
                                    break;
                            }
                            //日
                            analysisList[per].DayRentRate = 0;//日客房出租率 = 日间夜数 / 日房间数，可以=0
                            analysisList[per].MonthRentRate = 0;//月客房出租率 = 月间夜数 / 月房间数，可以=0
                            analysisList[per].DayAveragePrice = 0;//日平均房价 = 日客房收入 / 日间夜数,可以=0
                            analysisList[per].MonthAveragePrice = 0;//月平均房价 = 月客房收入 / 月间夜数,可以=0
                            analysisList[per].DayRevenues = GuestRevenues[per];//客房收入 = 全部消费 - 直接应收
                            analysisList[per].DayNights = GuestNights[per];//间夜数                
                            // Monthly room count accumulates the daily room counts. Example: 100
                            // rooms today on top of 200 gives 300, so the monthly rate is nights
                            // per room-day.
                            analysisList[per].MonthRoomNum = analysisList[per].DayRoomNum + analic[i].MonthRoomNum;//月房间数
                            analysisList[per].MonthNights = analysisList[per].DayNights + analic[i].MonthNights;
                            analysisList[per].MonthRevenues = analysisList[per].DayRevenues + analic[i].MonthRevenues;
                            //月
                            if (analysisList[per].MonthRoomNum != 0 || analysisList[per].MonthRoomNum == null)
                            {
                                analysisList[per].MonthRentRate = (float)Math.Round(Convert.ToDouble(analysisList[per].MonthNights / analysisList[per].MonthRoomNum), 4);
                            }//月间夜数 / 月房间数
                            if (analysisList[per].MonthNights != 0 || analysisList[per].MonthNights == null)
                            {
                                analysisList[per].MonthAveragePrice = (float)Math.Round(Convert.ToDouble(analysisList[per].MonthRevenues / analysisList[per].MonthNights), 2);
                            }//月客房收入 / 月间夜数         
                            if (analysisList[per].DayRoomNum != 0 || analysisList[per].DayRoomNum == null)
                            {
                                analysisList[per].DayRentRate = (float)Math.Round(Convert.ToDouble(analysisList[per].DayNights / analysisList[per].DayRoomNum), 4);
                            }//日间夜数 / 日房间数
                            if (analysisList[per].DayNights != 0 || analysisList[per].DayNights == null)
                            {
                                analysisList[per].DayAveragePrice = (float)Math.Round(Convert.ToDouble(analysisList[per].DayRevenues / analysisList[per].DayNights), 2);
                            }//日客房收入 / 日间夜数    
                        }//endfor
                    }
                    else
                    {
                        // Mid-month with no rows for yesterday: the month starts from today's
                        // figures, as it does on the first day.
                        for (int i = 0; i < analysisList.Count; i++)
                        {
                            analysisList[i].DayRevenues = GuestRevenues[i];//客房收入 = 全部消费 - 直接应收
                            analysisList[i].DayNights = GuestNights[i];//间夜数                
                            analysisList[i].DayRentRate = 0;//日客房出租率 = 日间夜数 / 日房间数，可以=0
                            analysisList[i].DayAveragePrice = 0;//日平均房价 = 日客房收入 / 日间夜数,可以=0
                            analysisList[i].DayAveragePrice = 0;//日平均房价 = 日客房收入 / 日间夜数,可以=0
                            analysisList[i].MonthAveragePrice = 0;//月平均房价 = 月客房收入 / 月间夜数,可以=0
                            analysisList[i].MonthRoomNum = analysisList[i].DayRoomNum;//月房间数
                            analysisList[i].MonthNights = analysisList[i].DayNights;//月间夜数          
                            analysisList[i].MonthRevenues = analysisList[i].DayRevenues;//月客房收入          
                            if (analysisList[i].DayRoomNum != 0 || analysisList[i].DayRoomNum == null)
                            {
                                analysisList[i].DayRentRate = (float)Math.Round(Convert.ToDouble(analysisList[i].DayNights / analysisList[i].DayRoomNum), 4);
                            }//日间夜数 / 日房间数
                            if (analysisList[i].DayNights != 0 || analysisList[i].DayNights == null)
                            {
                                analysisList[i].DayAveragePrice = (float)Math.Round(Convert.ToDouble(analysisList[i].DayRevenues / analysisList[i].DayNights), 2);
                            }//日客房收入 / 日间夜数
                            analysisList[i].MonthRentRate = analysisList[i].DayRentRate;//月客房出租率 = 月间夜数 / 月房间数
                            analysisList[i].MonthAveragePrice = analysisList[i].DayAveragePrice;//月平均房价 = 月客房收入 / 月间夜数
                        }
                    }
                }
                // Each row is saved separately. The first save that reports failure throws
                // Constants.ERROR0, and the remaining rows are not attempted.
                foreach (THCheckinAnalysisByGuest item in analysisList)
                {
                    bool saveResult = BusinessDataAccessFacade.BusinessFacade.HCheckinAnalysisByGuestBusiness.SaveHCheckinAnalysisByGuest(item);
                    log.Info("----生成入住分析--按客源日志----营业日期："
                        + date.ToString()
                        + ",执行当前时间："
                        + DateTime.Now.ToString() + "酒店代码:" + hoCode + "----");
                    if (!saveResult)
                    {
                        throw new Exception(Constants.ERROR0);
                    }
                }//end 内部 foreach
            }
            catch (Exception e)
            {
                // Failures are logged at Info with the exception attached, then rethrown as a new
                // Exception that carries only the message.
                log.Info("----生成入住分析--按客源 异常----营业开始日期："
                    + beginDate.ToString() + ",执行当前时间："
                    + DateTime.Now.ToString() + "酒店代码:" + hoCode + "----", e);
                throw new Exception(e.Message);
            }
        }

        //生成入住分析--按入住标准每一天的数据,并保存到数据表中
        public void MakeAnalysisReportByStandandEachData(DateTime beginDate, DateTime endDate, string hoCode)
        {
            // Builds one row per configured check-in standard code for the calendar date of
            // beginDate, then saves the rows.
            try
            {
                List<THHotel> hotelList = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel() { HotelCode = hoCode });
                string hcode = hotelList[0].HotelCode;
                List<THCheckinAnalysisByStandand> u_list = new List<THCheckinAnalysisByStandand>();
                // The row set is built in three parts: distinct standard codes, then distinct
                // hour-room ZCodes, then distinct special-room PlanCodes. Duplicates are removed
                // only within each source, so a code present in two sources gets two rows.
                List<THStandard> standard = BusinessDataAccessFacade.BusinessFacade.HStandardBusiness.SearchHStandard(new THStandard() { HotelCode = hoCode });
                List<string> z_list = standard.Select(a => a.StandardCode).Distinct().ToList();
                List<TRHourRoom> hour_list = BusinessDataAccessFacade.BusinessFacade.RHourRoomBusiness.SearchRHourRoom(new TRHourRoom() { HotelCode = hoCode });
                List<string> h_list = hour_list.Select(a => a.ZCode).Distinct().ToList();
                List<TRSpecialRoom> spe_list = BusinessDataAccessFacade.BusinessFacade.RSpecialRoomBusiness.SearchRSpecialRoom(new TRSpecialRoom() { HotelCode = hoCode});
                List<string> t_list = spe_list.Select(a => a.PlanCode).Distinct().ToList();
                for (int i = 0; i < z_list.Count; i++)
                {
                    string item = z_list[i];
                    u_list.Add(new THCheckinAnalysisByStandand() { CheckinStandand = item });
                }
                for (int i = 0; i < h_list.Count; i++)
                {
                    string item = h_list[i];
                    u_list.Add(new THCheckinAnalysisByStandand() { CheckinStandand = item });
                }
                for (int i = 0; i < t_list.Count; i++)
                {
                    string item = t_list[i];
                    u_list.Add(new THCheckinAnalysisByStandand() { CheckinStandand = item });
                }
                THCheckinAnalysisByStandand u = new THCheckinAnalysisByStandand();
                DateTime date = beginDate.Date;
                u.HotelCode = hcode;
                u.BusinessDate = date;
                // Same once-per-date rule as the guest analysis: existing rows for the date end
                // the method.
                List<THCheckinAnalysisByStandand> list = BusinessDataAccessFacade.BusinessFacade.HCheckinAnalysisByStandandBusiness.SearchHCheckinAnalysisByStandand(u);
                if (list.Count > 0)
                {
                    return;
                }
                u.BusinessStartDatetime = beginDate;
                u.BusinessEndDatetime = endDate;
                List<Hashtable> rptaccounts = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.QueryAnalysisByStandandRpt(new THAccounts() { HotelCode = hcode, ConsumeTime = beginDate, ConsumeTime2 = endDate });
                ObservableCollection<TUOrderRela> oRoomAccountsModels = GetAnalysisByGuestAccounts(rptaccounts);
                // normallist keeps the main rows. temp1 leaves them out and is the list
                // HandleStandardOrder fills. mainlist is appended to temp1 afterwards, so each
                // main row is counted once.
                List<TUOrderRela> normallist = oRoomAccountsModels.Where(x => x.InvoicState != "2").ToList();
                List<TUOrderRela> temp1 = normallist.Where(y => y.MainMark != "1").ToList();
                List<TUOrderRela> mainlist = oRoomAccountsModels.Where(x => x.InvoicState != "2" && x.MainMark == "1").ToList();
                // The full collection is passed so that HandleStandardOrder can pick out the
                // InvoicState "2" rows itself.
                HandleStandardOrder(hcode, oRoomAccountsModels, temp1, mainlist);
                if (mainlist.Count > 0)
                {
                    temp1.AddRange(mainlist);
                }
                var roomList = BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.SearchRRoom(new TRRoom { HotelCode = hcode, Publish = 1 });
                u_list.ForEach(x => x.DayRoomNum = roomList.Count);
                u_list.ForEach(x => x.BusinessDate = date);
                u_list.ForEach(x => x.BusinessStartDatetime = beginDate);
                u_list.ForEach(x => x.BusinessEndDatetime = endDate);
                u_list.ForEach(x => x.HotelCode = hcode);
                // Each row sums Ff into DayRevenues and Nights into DayNights over the accounts
                // whose StandardType equals its code. A code with no accounts gets 0, and accounts
                // matching no code are not counted.
                for (int i = 0; i < u_list.Count; i++)
                {
                    var list_temp = temp1.Where(x => x.StandardType == u_list[i].CheckinStandand).ToList();
                    u_list[i].DayRevenues = Convert.ToSingle(list_temp.Sum(cc => cc.Ff));
                    u_list[i].DayNights = Convert.ToSingle(list_temp.Sum(cc => cc.Nights));
                }
                if (date.Day == 1)//营业月的第一天
                {
                    for (int i = 0; i < u_list.Count; i++)
                    {
                        u_list[i].DayRentRate = 0;//日客房出租率 = 日间夜数 / 日房间数     
                        u_list[i].DayAveragePrice = 0;//日平均房价 = 日客房收入 / 日间夜数    
                        // The monthly room number restarts at today's room count.
                        u_list[i].MonthRoomNum = roomList.Count;//月房间数
                        u_list[i].MonthNights = u_list[i].DayNights;//月间夜数          
                        u_list[i].MonthRevenues = u_list[i].DayRevenues;//月客房收入          
                        if (u_list[i].DayRoomNum != 0 || u_list[i].DayRoomNum == null)
                        {
                            u_list[i].DayRentRate = (float)Math.Round(Convert.ToDouble(u_list[i].DayNights / u_list[i].DayRoomNum), 4);
                        }//日间夜数 / 日房间数
                        if (u_list[i].DayNights != 0 || u_list[i].DayNights == null)
                        {
                            u_list[i].DayAveragePrice = (float)Math.Round(Convert.ToDouble(u_list[i].DayRevenues / u_list[i].DayNights), 2);
                        }//日客房收入 / 日间夜数
                        u_list[i].MonthRentRate = u_list[i].DayRentRate;//月客房出租率 = 月间夜数 / 月房间数
                        u_list[i].MonthAveragePrice = u_list[i].DayAveragePrice;//月平均房价 = 月客房收入 / 月间夜数
                    }//end for
                }
                else
                {
                    DateTime yesterday = date.AddDays(-1);
                    var analic = BusinessDataAccessFacade.BusinessFacade.HCheckinAnalysisByStandandBusiness.SearchHCheckinAnalysisByStandand(new THCheckinAnalysisByStandand() { HotelCode = hcode, BusinessDate = yesterday });
                    if (analic.Any() && analic.Count > 0)
                    {
                        for (int i = 0; i < analic.Count; i++)
                        {
                            int per = -1;
                            // Stored codes are compared after TrimEnd, so a padded "A01  " matches
                            // "A01". When several of today's rows share the code, the last one
                            // wins.
                            string z = analic[i].CheckinStandand.TrimEnd();
                            for (int j = 0; j < u_list.Count; j++)
                            {
                                string s = u_list[j].CheckinStandand;
                                if (z.Equals(s))
                                {
                                    per = j;
                                }
                            }
                            // Yesterday's codes that are no longer configured are skipped.
                            if (per < 0)
                            {
                                continue;
                            }
                            //日
                            u_list[per].DayRentRate = 0;//日客房出租率 = 日间夜数 / 日房间数，可以=0
                            u_list[per].MonthRentRate = 0;//月客房出租率 = 月间夜数 / 月房间数，可以=0
                            u_list[per].DayAveragePrice = 0;//日平均房价 = 日客房收入 / 日间夜数,可以=0
                            u_list[per].MonthAveragePrice = 0;//月平均房价 = 月客房收入 / 月间夜数,可以=0
                            // Monthly rooms are today's room count plus yesterday's monthly count,
                            // as in the guest analysis.
                            u_list[per].MonthRoomNum = roomList.Count + analic[i].MonthRoomNum;//月房间数
                            u_list[per].MonthNights = u_list[per].DayNights + analic[i].MonthNights;//月间夜数          
                            u_list[per].MonthRevenues = u_list[per].DayRevenues + analic[i].MonthRevenues;//月客房收入          
                            if (u_list[per].MonthRoomNum != 0 || u_list[per].MonthRoomNum == null)
                            {
                                u_list[per].MonthRentRate = (float)Math.Round(Convert.ToDouble(u_list[per].MonthNights / u_list[per].MonthRoomNum), 4);
                            }//月间夜数 / 月房间数
                            if (u_list[per].MonthNights != 0 || u_list[per].MonthNights == null)
                            {
                                u_list[per].MonthAveragePrice = (float)Math.Round(Convert.ToDouble(u_list[per].MonthRevenues / u_list[per].MonthNights), 2);
                            }//月客房收入 / 月间夜数         
                            if (u_list[per].DayRoomNum != 0 || u_list[per].DayRoomNum == null)
                            {
                                u_list[per].DayRentRate = (float)Math.Round(Convert.ToDouble(u_list[per].DayNights / u_list[per].DayRoomNum), 4);
                            }//日间夜数 / 日房间数
                            if (u_list[per].DayNights != 0 || u_list[per].DayNights == null)
                            {
                                u_list[per].DayAveragePrice = (float)Math.Round(Convert.ToDouble(u_list[per].DayRevenues / u_list[per].DayNights), 2);
                            }//日客房收入 / 日间夜数    
                        }//endfor
                    }
                    else
                    {
                        for (int i = 0; i < u_list.Count; i++)
                        {
                            u_list[i].DayRentRate = 0;//日客房出租率 = 日间夜数 / 日房间数，可以=0
                            u_list[i].DayAveragePrice = 0;//日平均房价 = 日客房收入 / 日间夜数,可以=0
                            u_list[i].MonthAveragePrice = 0;//月平均房价 = 月客房收入 / 月间夜数,可以=0
                            u_list[i].MonthRoomNum = roomList.Count;//月房间数
                            u_list[i].DayRoomNum = roomList.Count; //日房间数
                            u_list[i].MonthNights = u_list[i].DayNights;//月间夜数          
                            u_list[i].MonthRevenues = u_list[i].DayRevenues;//月客房收入          
                            if (u_list[i].DayRoomNum != 0 || u_list[i].DayRoomNum == null)
                            {
                                u_list[i].DayRentRate = (float)Math.Round(Convert.ToDouble(u_list[i].DayNights / u_list[i].DayRoomNum), 4);
                            }//日间夜数 / 日房间数
                            if (u_list[i].DayNights != 0 || u_list[i].DayNights == null)
                            {
                                u_list[i].DayAveragePrice = (float)Math.Round(Convert.ToDouble(u_list[i].DayRevenues / u_list[i].DayNights), 2);
                            }//日客房收入 / 日间夜数
                            u_list[i].MonthRentRate = u_list[i].DayRentRate;//月客房出租率 = 月间夜数 / 月房间数
                            u_list[i].MonthAveragePrice = u_list[i].DayAveragePrice;//月平均房价 = 月客房收入 / 月间夜数
                        }
                    }
                }
                // Saved row by row. The first save that reports failure throws, and the rest are
                // not attempted.
                foreach (THCheckinAnalysisByStandand item in u_list)
                {
                    bool saveResult = BusinessDataAccessFacade.BusinessFacade.HCheckinAnalysisByStandandBusiness.SaveHCheckinAnalysisByStandand(item);
                    log.Info("----生成入住分析--按入住标准日志----营业日期："
                        + date.ToString()
                        + ",执行当前时间："
                        + DateTime.Now.ToString() + "酒店代码:" + hoCode + "----");
                    if (!saveResult)
                    {
                        throw new Exception(Constants.ERROR0);
                    }
                }//end for
            }
            catch (Exception e)
            {
                log.Info("----生成入住分析--按入住标准 异常----营业开始日期："
                    + beginDate.ToString() + ",执行当前时间："
                    + DateTime.Now.ToString() + "酒店代码:" + hoCode + "----", e);
                throw new Exception(e.Message);
            }
        }
        /// <summary>
        /// Sets GuestSource on ordinary and main rows and folds InvoicState "2" rows into them. It
        /// changes the lists and objects passed in and returns nothing.
        /// </summary>
        public void HandleOrder(string hcode, ObservableCollection<TUOrderRela> rptaccounts, List<TUOrderRela> normallist, List<TUOrderRela> mainlist, List<TUOrderRela> fjList)
        {
            // All current orders, history orders and teams of the hotel are loaded once and then
            // searched in memory for every row.
            List<TUOrder> normalOrder = BusinessDataAccessFacade.BusinessFacade.UOrderBusiness.SearchUOrder(new TUOrder { Hotelcode = hcode }).ToList();
            List<TUHistoryOrder> historyOrder = BusinessDataAccessFacade.BusinessFacade.UHistoryOrderBusiness.SearchUHistoryOrder(new TUHistoryOrder { Hotelcode = hcode }).ToList();
            List<TUTeam> TUTeam = BusinessDataAccessFacade.BusinessFacade.UTeamBusiness.SearchUTeam(new TUTeam { Hotelcode = hcode }).ToList();
            foreach (TUOrderRela item in normallist)//预订的在住的
            {
                // Rows with InState "3" look up the current order by OrderNo; rows with InState
                // "4" look up the history order by CheckInno. Other states, and rows with no
                // match, get no GuestSource from this method.
                if (item.InState == "3")
                {
                    TUOrder n = normalOrder.Where(x => x.OrderNo == item.OrderNo).FirstOrDefault();
                    if (n != null)
                    {
                        item.GuestSource = n.MarketType;
                    }
                }
                else if (item.InState == "4")
                {
                    TUHistoryOrder h = historyOrder.Where(x => x.CheckInno == item.OrderNo).FirstOrDefault();
                    if (h != null)
                    {
                        item.GuestSource = h.MarketType;
                    }
                }
            }
            foreach (TUOrderRela tem in mainlist)//预订的在住的
            {
                // Main rows take the MarketType of the team whose RelaCode matches theirs.
                TUTeam t = TUTeam.Where(x => x.RelaCode == tem.RelaCode).FirstOrDefault();
                if (t != null) { tem.GuestSource = t.MarketType; };
            }
            foreach (TUOrderRela iem in fjList)//分房
            {
                // A row tied to a history order is added to its parent in normallist, the row
                // whose OrderNo equals RelatedOrderNo. When no parent is present, it becomes a new
                // row carrying the history order's MarketType.
                if (historyOrder.Where(cc => cc.CheckInno == iem.RelatedOrderNo).Any())
                {
                    TUOrderRela main = normallist.Where(x => x.OrderNo == iem.RelatedOrderNo).FirstOrDefault();
                    if (main != null)
                    {
                        // Remove then Add keeps the same object and moves it to the end of the
                        // list. Only the summed totals are used later, so the order does not
                        // matter.
                        if (normallist.Remove(main))
                        {
                            main.Nights += iem.Nights;
                            main.Ff += iem.Ff;
                            normallist.Add(main);
                        }
                    }
                    else
                    {
                        // The new row has no OrderNo, so a later row for the same related order
                        // creates another new row instead of merging into this one. The summed
                        // totals come out the same.
                        main = new TUOrderRela();
                        main.GuestSource = historyOrder.Where(x => x.CheckInno == iem.RelatedOrderNo).First().MarketType;
                        main.Nights = iem.Nights;
                        main.Ff = iem.Ff;
                        normallist.Add(main);
                    }
                }
                else if (TUTeam.Where(cc => cc.RelaCode == iem.RelatedOrderNo).Any())
                {
                    TUOrderRela main = mainlist.Where(x => x.OrderNo == iem.RelatedOrderNo).FirstOrDefault();
                    if (main != null)
                    {
                        if (mainlist.Remove(main))
                        {
                            main.Nights += iem.Nights;
                            main.Ff += iem.Ff;
                            mainlist.Add(main);
                        }
                    }
                    else
                    {
                        main = new TUOrderRela();
                        main.GuestSource = TUTeam.Where(x => x.RelaCode == iem.RelatedOrderNo).First().MarketType;
                        main.Nights = iem.Nights;
                        main.Ff = iem.Ff;
                        mainlist.Add(main);
                    }
                }

            }
        }
        /// <summary>
        /// Standard-analysis counterpart of HandleOrder. It sets StandardType from orders and teams
        /// and folds the InvoicState "2" rows, taken from rptaccounts, into normallist or mainlist.
        /// </summary>
        public void HandleStandardOrder(string hcode, ObservableCollection<TUOrderRela> rptaccounts, List<TUOrderRela> normallist, List<TUOrderRela> mainlist)
        {
            List<TUOrder> normalOrder = BusinessDataAccessFacade.BusinessFacade.UOrderBusiness.SearchUOrder(new TUOrder { Hotelcode = hcode }).ToList();
            List<TUHistoryOrder> historyOrder = BusinessDataAccessFacade.BusinessFacade.UHistoryOrderBusiness.SearchUHistoryOrder(new TUHistoryOrder { Hotelcode = hcode }).ToList();
            List<TUTeam> TUTeam = BusinessDataAccessFacade.BusinessFacade.UTeamBusiness.SearchUTeam(new TUTeam { Hotelcode = hcode }).ToList();
            List<TUOrderRela> aa = rptaccounts.Where(x => x.InvoicState == "2").ToList();
            // The InvoicState "2" rows are split by MainMark. Non-main ones are matched against
            // parents in normallist, main ones against parents in mainlist.
            List<TUOrderRela> temp1 = aa.Where(x => x.MainMark != "1").ToList();
            List<TUOrderRela> temp2 = aa.Where(x => x.MainMark == "1").ToList();
            foreach (TUOrderRela item in normallist)//预订的在住的
            {
                if (item.InState == "3")
                {
                    TUOrder n = normalOrder.Where(x => x.OrderNo == item.OrderNo).FirstOrDefault();
                    if (n != null)
                    {
                        item.StandardType = n.Standard;
                    }
                }
                else if (item.InState == "4")
                {
                    TUHistoryOrder h = historyOrder.Where(x => x.CheckInno == item.OrderNo).FirstOrDefault();
                    if (h != null)
                    {
                        item.StandardType = h.Standard;
                    }
                }
            }
            foreach (TUOrderRela tem in mainlist)//预订的在住的
            {
                TUTeam t = TUTeam.Where(x => x.RelaCode == tem.RelaCode).FirstOrDefault();
                if (t != null) { tem.StandardType = t.Standard; };
            }
            foreach (TUOrderRela iem in temp1)//分房
            {
                // When no parent is found, main is null and Remove(null) returns false. The else
                // branch then builds a row from the history order, or failing that from the
                // current order.
                TUOrderRela main = normallist.Where(x => x.OrderNo == iem.RelatedOrderNo).FirstOrDefault();
                if (normallist.Remove(main))
                {
                    main.Nights += iem.Nights;
                    main.Ff += iem.Ff;
                    normallist.Add(main);
                }
                else
                {
                    // A row that matches neither a history order nor a current order is not added.
                    TUOrderRela ms = new TUOrderRela();
                    if (historyOrder.Where(cc => cc.CheckInno == iem.RelatedOrderNo).Any())
                    {
                        ms.StandardType = historyOrder.Where(x => x.CheckInno == iem.RelatedOrderNo).First().Standard;
                        ms.Nights = iem.Nights;
                        ms.Ff = iem.Ff;
                        normallist.Add(ms);
                    }
                    else if (normalOrder.Where(cc => cc.OrderNo == iem.RelatedOrderNo).Any())
                    {
                        ms.StandardType = normalOrder.Where(x => x.OrderNo == iem.RelatedOrderNo).First().Standard;
                        ms.Nights = iem.Nights;
                        ms.Ff = iem.Ff;
                        normallist.Add(ms);
                    }

                }

            }
            foreach (TUOrderRela em in temp2)//分房
            {

                TUOrderRela main = mainlist.Where(x => x.OrderNo == em.RelatedOrderNo).FirstOrDefault();
                // Same no-parent behaviour as above. A team match without a parent is added to
                // normallist, which is the caller's non-main list, so it is still counted.
                if (mainlist.Remove(main))
                {
                    main.Nights += em.Nights;
                    main.Ff += em.Ff;
                    mainlist.Add(main);
                }
                else if (TUTeam.Where(cc => cc.RelaCode == em.RelatedOrderNo).Any())
                {
                    TUOrderRela m = new TUOrderRela();
                    m.StandardType = TUTeam.Where(x => x.RelaCode == em.RelatedOrderNo).First().Standard;
                    m.Nights = em.Nights;
                    m.Ff = em.Ff;
                    normallist.Add(m);
                }

            }
        }





        /// <summary>
        /// 实体赋值
        /// </summary>
        /// <param name="dic"></param>
        /// <returns></returns>
        public ObservableCollection<TUOrderRela> GetAnalysisByGuestAccounts(List<Hashtable> dic)
        {
            // Builds one TUOrderRela per Hashtable by matching column keys. Unknown keys are
            // ignored, and keys that are absent leave the property at its default.
            ObservableCollection<TUOrderRela> observAccts = new ObservableCollection<TUOrderRela>();
            try
            {
                for (int i = 0; i < dic.Count(); i++)
                {
                    TUOrderRela thisnow = new TUOrderRela();
                    foreach (DictionaryEntry item in dic[i])
                    {
                        if (item.Key.ToString() == "hotel_code")
                        {
                            if (item.Value != null)
                            {
                                thisnow.Hotelcode = item.Value == null ? "" : item.Value.ToString();
                            }
                        }
                        else if (item.Key.ToString() == "no")
                        {
                            if (item.Value != null)
                            {
                                thisnow.OrderNo = item.Value == null ? "" : item.Value.ToString();
                            }
                        }
                        else if (item.Key.ToString() == "money")
                        {
                            // Convert.ToSingle of a null value gives 0, so a missing amount or
                            // night count counts as zero.
                            thisnow.Ff = Convert.ToSingle(item.Value);
                        }
                        else if (item.Key.ToString() == "nights")
                        {
                            thisnow.Nights = Convert.ToSingle(item.Value);
                        }
                        else if (item.Key.ToString() == "rela_code")
                        {
                            if (item.Value != null)
                            {
                                thisnow.RelaCode = item.Value == null ? "" : item.Value.ToString();
                            }
                        }
                        else if (item.Key.ToString() == "invoic_state")
                        {
                            if (item.Value != null)
                            {
                                thisnow.InvoicState = item.Value.ToString();
                            }
                        }
                        else if (item.Key.ToString() == "in_state")
                        {
                            if (item.Value != null)
                            {
                                thisnow.InState = item.Value == null ? "" : item.Value.ToString();
                            }
                        }
                        else if (item.Key.ToString() == "main_mark")
                        {
                            // For these four keys a null value becomes an empty string rather than
                            // leaving the property null.
                            thisnow.MainMark = item.Value == null ? "" : item.Value.ToString();
                        }
                        else if (item.Key.ToString() == "group_mark")
                        {
                            thisnow.GroupMark = item.Value == null ? "" : item.Value.ToString();
                        }
                        else if (item.Key.ToString() == "related_order_no")
                        {
                            thisnow.RelatedOrderNo = item.Value == null ? "" : item.Value.ToString();
                        }
                        else if (item.Key.ToString() == "standard")
                        {
                            thisnow.StandardType = item.Value == null ? "" : item.Value.ToString();
                        }
                    }
                    observAccts.Add(thisnow);
                }
            }
            catch (Exception e)
            {
                // A conversion error is only written to the console. The rows built so far are
                // returned, without the failing row and any rows after it.
                Console.WriteLine(e.Message);
            }
            return observAccts;
        }
        /// <summary>
        /// Static readonly, so every instance and every hotel share this single lock object, and it
        /// cannot be replaced.
        /// </summary>
        public static readonly object syncObj = new object();
    }
}
