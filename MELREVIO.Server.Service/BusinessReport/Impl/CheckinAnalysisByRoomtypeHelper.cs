/*
 * Builds one daily check-in analysis row per room type for a hotel and saves it.
 * MakeAnalysisByRoomtypeData runs a single day's window when the hotel already has rows; when it
 * has none, it replays every stored business day in date order. For each day, the account rows are
 * parsed by GetAnalysisAccounts and split into plain, reversal and team lists.
 * HandleByRoomtypeOrder resolves each entry to a room type with its nights and money.
 * Per-room-type totals are then combined with published room counts and the previous day's stored
 * month totals to give day and month-to-date figures. Month figures chain from the prior calendar
 * day's row, so days must be produced in chronological order.
 */
using log4net;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.ServiceModel;


using Quartz;
using MELREVIO.Server.Business.Hotel;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Core.Common;
using MELREVIO.Server.Business.User;
using MELREVIO.Server.Models.Room;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Business.Room;
using MELREVIO.Server.Service.Common;

namespace MELREVIO.Server.Service.BusinessReport.Impl
{
    public class CheckinAnalysisByRoomtypeHelper
    {
        #region 成员变量
        /// <summary>
        /// The logger is registered under GenerateBusinessReptSer's type, so entries from this
        /// helper appear under that logger's name.
        /// </summary>
        private ILog log = LogManager.GetLogger(typeof(GenerateBusinessReptSer));
        #endregion

        #region 接口方法
        /// <summary>
        /// 处理按房型入住分析表信息
        /// </summary>
        /// <param name="begintime"></param>
        /// <param name="endtime"></param>
        /// <param name="hotelCode"></param>
        public void MakeAnalysisByRoomtypeData(DateTime begintime,DateTime endtime, String hotelCode)
        {
            IHCheckinAnalysisByRoomtypeBusiness BHAbelyByRoomtype = SpringContextHolder<IHCheckinAnalysisByRoomtypeBusiness>.GetObject("HCheckinAnalysisByRoomtypeBusiness");
            try
            {
                // The filter carries only the hotel code, so any stored row for the hotel, on any
                // date, counts as existing history.
                List<THCheckinAnalysisByRoomtype> byroomtype = BHAbelyByRoomtype.SearchHCheckinAnalysisByRoomtype(new THCheckinAnalysisByRoomtype()
                {
                    HotelCode = hotelCode
                });

                // With no history, the given begintime and endtime are ignored and every business
                // day of the hotel is rebuilt instead.
                if (byroomtype.Count <= 0)
                {
                    MakeAnalysisByRoomtypeFirstData(hotelCode);
                }
                else
                {
                    MakeAnalysisByRoomtypeEachData(begintime, endtime, hotelCode);
                }
            }
            catch (Exception ex)
            {
                // Callers receive a plain Exception holding only the original message text.
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 生成之前的数据
        /// </summary>
        /// <param name="hotelCode"></param>
        public void MakeAnalysisByRoomtypeFirstData(String hotelCode)
        {
            IHBusinessBusiness BHBusiness = SpringContextHolder<IHBusinessBusiness>.GetObject("HBusinessBusiness");
            List<THBusiness> resultList = BHBusiness.SearchHBusiness(new THBusiness() { HotelCode = hotelCode }); ;
            // Days are replayed in BusinessDate order because each day's month totals read the row
            // saved for the previous calendar day. Processing out of order would restart month
            // totals wherever that row is not yet saved.
            IOrderedEnumerable<THBusiness> Carwah = resultList.OrderBy(cc => cc.BusinessDate);
            foreach (var business in Carwah)
            {
                // Each business record supplies its own start and end time as the query window,
                // and the date part of the start becomes the business date.
                MakeAnalysisByRoomtypeEachData(Convert.ToDateTime(business.BusinessStartDatetime), Convert.ToDateTime(business.BusinessEndDatetime), hotelCode);
            }
        }
        /// <summary>
        /// 执行入住分析--按房型入住分析统计
        /// </summary>
        /// <param name="begindate"></param>
        /// <param name="enddate"></param>
        public void MakeAnalysisByRoomtypeEachData(DateTime begindate, DateTime enddate, String hotelcode)
        {
            IHHotelBusiness BHHotel = SpringContextHolder<IHHotelBusiness>.GetObject("HHotelBusiness");
            IHCheckinAnalysisByRoomtypeBusiness BHAbelyByRoomtype = SpringContextHolder<IHCheckinAnalysisByRoomtypeBusiness>.GetObject("HCheckinAnalysisByRoomtypeBusiness");
            IHAccountsBusiness BHAccounts = SpringContextHolder<IHAccountsBusiness>.GetObject("HAccountsBusiness");
            IRRoomTypeBusiness BRoomType = SpringContextHolder<IRRoomTypeBusiness>.GetObject("RRoomTypeBusiness");
            IRRoomBusiness BRoom = SpringContextHolder<IRRoomBusiness>.GetObject("RRoomBusiness");

            try
            {
                // curdate is the key for the stored rows. The month chaining and the
                // first-of-month reset both use its calendar date, not the time window.
                DateTime curdate = begindate.Date;
                List<THCheckinAnalysisByRoomtype> resultabelyByRoomtypeList = new List<THCheckinAnalysisByRoomtype>();

                #region 确认数据是否生成
                THCheckinAnalysisByRoomtype searchabelyByRoomtype = new THCheckinAnalysisByRoomtype();
                searchabelyByRoomtype.HotelCode = hotelcode;
                searchabelyByRoomtype.BusinessDate = curdate;
                List<THCheckinAnalysisByRoomtype> abelyByRoomtype = BHAbelyByRoomtype.SearchHCheckinAnalysisByRoomtype(searchabelyByRoomtype);
                // If any room type already has a row for this hotel and date, the whole day is
                // skipped, so rerunning a day never adds rows.
                if (abelyByRoomtype.Count > 0)
                {
                    return;
                }
                #endregion
                // Account rows whose consume time falls in the business window become the raw
                // input for the day.
                List<Hashtable> reporthashtable = BHAccounts.QueryAnalysisByGuestRpt(new THAccounts() { HotelCode = hotelcode, ConsumeTime = begindate, ConsumeTime2 = enddate });
                ObservableCollection<TUOrderRela> acounts = GetAnalysisAccounts(reporthashtable);

                // Rows with InState "5" are dropped before any other split and take no part in the
                // counts.
                List<TUOrderRela> normalList = acounts.Where(x => x.InState != "5").ToList();
                List<TUOrderRela> reverseList = normalList.Where(x => x.InvoicState == "2").ToList();
                // The lists can overlap: a team main row whose InvoicState is not "2" is in both
                // carList and teamList.
                List<TUOrderRela> teamList = normalList.Where(x => x.GroupMark == "2" && x.MainMark == "1").ToList();
                List<TUOrderRela> carList = normalList.Where(x => x.InvoicState != "2").ToList();
                // HandleByRoomtypeOrder appends the resolved reversal and team entries to carList
                // itself, then returns one analysis entry per carList entry.
                List<THCheckinAnalysisByRoomtype> teamanalysis = HandleByRoomtypeOrder(hotelcode, carList, reverseList, teamList);
                List<TRRoomType> roomtypes = BRoomType.SearchRRoomType(new TRRoomType() { HotelCode = hotelcode }).ToList();
                // Only rooms with Publish = 1 count toward a room type's available rooms.
                List<TRRoom> rooms = BRoom.SearchRRoom(new TRRoom() { HotelCode = hotelcode, Publish = 1 }).ToList();
                // The rows saved for the day before supply the running month totals that today's
                // figures are added to.
                List<THCheckinAnalysisByRoomtype> monthanalysis = BHAbelyByRoomtype.SearchHCheckinAnalysisByRoomtype(new THCheckinAnalysisByRoomtype() { HotelCode = hotelcode, BusinessDate = curdate.AddDays(-1) });

                foreach (var type in roomtypes)
                {
                    List<TRRoom> currooms = rooms.Where(x => x.RoomTypeCode == type.RoomTypeCode).ToList();                    
                    // Room types with no published rooms produce no row at all for the day.
                    if (currooms.Count > 0)
                    {
                        THCheckinAnalysisByRoomtype teamanalysis1 = new THCheckinAnalysisByRoomtype();
                        teamanalysis1.HotelCode = hotelcode;
                        teamanalysis1.BusinessDate = begindate.Date;
                        teamanalysis1.BusinessBegintime = begindate;
                        teamanalysis1.BusinessEndtime = enddate;
                        teamanalysis1.RoomTypeCode = type.RoomTypeCode;
                        teamanalysis1.DayRoomNum = currooms.Count;
                        // A room type may have many entries, one per resolved order, and their
                        // nights and revenues are summed below.
                        List<THCheckinAnalysisByRoomtype> issameroomtype = teamanalysis.Where(x => x.RoomTypeCode == type.RoomTypeCode).ToList();
                        if (issameroomtype.Count > 0)
                        {
                            float tempinnum = 0;
                            float temprevenues = 0;
                            foreach (var item in issameroomtype)
                            {
                                tempinnum += Convert.ToSingle(item.DayInNum);
                                temprevenues += Convert.ToSingle(item.DayRevenues);
                            }
                            teamanalysis1.DayInNum = (float)Math.Round(tempinnum, 2);
                            teamanalysis1.DayRevenues = (float)Math.Round(temprevenues, 2);
                            // The day's occupancy is nights sold divided by available rooms,
                            // rounded to 4 places. For example, 7 nights over 20 rooms gives 0.35.
                            teamanalysis1.DayRentRate = (float)Math.Round(Convert.ToDouble(teamanalysis1.DayInNum / currooms.Count), 4);
                            // The average price is revenue per night sold, rounded to 2 places,
                            // and is 0 when no nights were sold. For example, 1400 over 7 nights
                            // gives 200.
                            teamanalysis1.DayAvePrice = teamanalysis1.DayInNum == 0 ? 0 : (float)Math.Round(Convert.ToDouble(teamanalysis1.DayRevenues / teamanalysis1.DayInNum), 2);
                            // On the first day of a month, the month figures restart and equal the
                            // day figures.
                            if (curdate.Day == 1)
                            {
                                teamanalysis1.MonthRoomNum = teamanalysis1.DayRoomNum;
                                teamanalysis1.MonthInNum = teamanalysis1.DayInNum;
                                teamanalysis1.MonthRevenues = teamanalysis1.DayRevenues;
                                teamanalysis1.MonthRentRate = teamanalysis1.DayRentRate;
                                teamanalysis1.MonthAvePrice = teamanalysis1.DayAvePrice;
                            }
                            else
                            {
                                // The month totals add today's figures to the previous day's
                                // totals. For example, prior MonthRoomNum 40 and MonthInNum 30,
                                // plus today's 20 rooms and 7 nights, give 60 and 37, a rate of
                                // 0.6167.
                                if (monthanalysis.Any(cc => cc.RoomTypeCode == type.RoomTypeCode) && monthanalysis.Where(cc => cc.RoomTypeCode == type.RoomTypeCode).Count() > 0)
                                {
                                    THCheckinAnalysisByRoomtype firstmonth = monthanalysis.Where(cc => cc.RoomTypeCode == type.RoomTypeCode).FirstOrDefault();
                                    teamanalysis1.MonthRoomNum = teamanalysis1.DayRoomNum + firstmonth.MonthRoomNum;
                                    teamanalysis1.MonthInNum = teamanalysis1.DayInNum + firstmonth.MonthInNum;
                                    teamanalysis1.MonthRevenues = teamanalysis1.DayRevenues + firstmonth.MonthRevenues;
                                    teamanalysis1.MonthRentRate = (float)Math.Round(Convert.ToDouble(teamanalysis1.MonthInNum / teamanalysis1.MonthRoomNum), 4);
                                    teamanalysis1.MonthAvePrice = teamanalysis1.MonthInNum == 0 ? 0 : (float)Math.Round(Convert.ToDouble(teamanalysis1.MonthRevenues / teamanalysis1.MonthInNum), 2);
                                }
                                else
                                {
                                    // Without a previous-day row for this room type, such as after
                                    // a skipped day, the month restarts from today's figures even
                                    // mid-month.
                                    teamanalysis1.MonthRoomNum = teamanalysis1.DayRoomNum;
                                    teamanalysis1.MonthInNum = teamanalysis1.DayInNum;
                                    teamanalysis1.MonthRevenues = teamanalysis1.DayRevenues;
                                    teamanalysis1.MonthRentRate = teamanalysis1.DayRentRate;
                                    teamanalysis1.MonthAvePrice = teamanalysis1.DayAvePrice;
                                }

                            }
                        }
                        else
                        {
                            // No resolved entries means nothing was sold today for this room type,
                            // so all day figures are zero.
                            teamanalysis1.DayInNum = 0; teamanalysis1.DayRevenues = 0; teamanalysis1.DayRentRate = 0; teamanalysis1.DayAvePrice = 0;
                            if (curdate.Day == 1)
                            {
                                teamanalysis1.MonthRoomNum = teamanalysis1.DayRoomNum;
                                teamanalysis1.MonthInNum = teamanalysis1.DayInNum;
                                teamanalysis1.MonthRevenues = teamanalysis1.DayRevenues;
                                teamanalysis1.MonthRentRate = teamanalysis1.DayRentRate;
                                teamanalysis1.MonthAvePrice = teamanalysis1.DayAvePrice;
                            }
                            else
                            {
                                if (monthanalysis.Any(cc => cc.RoomTypeCode == type.RoomTypeCode) && monthanalysis.Where(cc => cc.RoomTypeCode == type.RoomTypeCode).Count() > 0)
                                {
                                    THCheckinAnalysisByRoomtype firstmonth = monthanalysis.Where(cc => cc.RoomTypeCode == type.RoomTypeCode).FirstOrDefault();
                                    // Month nights and revenue carry forward unchanged, but
                                    // today's rooms still add to MonthRoomNum, so the month rate
                                    // falls. For example, 30 nights over 40 rooms becomes 30 over
                                    // 60, which is 0.5.
                                    teamanalysis1.MonthRoomNum = firstmonth.MonthRoomNum + teamanalysis1.DayRoomNum;
                                    teamanalysis1.MonthInNum = firstmonth.MonthInNum;
                                    teamanalysis1.MonthRevenues = firstmonth.MonthRevenues;
                                    teamanalysis1.MonthRentRate = (float)Math.Round(Convert.ToDouble(teamanalysis1.MonthInNum / teamanalysis1.MonthRoomNum), 4);
                                    teamanalysis1.MonthAvePrice = teamanalysis1.MonthInNum == 0 ? 0 : (float)Math.Round(Convert.ToDouble(teamanalysis1.MonthRevenues / teamanalysis1.MonthInNum), 2);
                                }
                                else
                                {
                                    teamanalysis1.MonthRoomNum = teamanalysis1.DayRoomNum;
                                    teamanalysis1.MonthInNum = teamanalysis1.DayInNum;
                                    teamanalysis1.MonthRevenues = teamanalysis1.DayRevenues;
                                    teamanalysis1.MonthRentRate = teamanalysis1.DayRentRate;
                                    teamanalysis1.MonthAvePrice = teamanalysis1.DayAvePrice;
                                }
                            }

                        }
                        resultabelyByRoomtypeList.Add(teamanalysis1);
                    }
                }

                foreach (var analysiss in resultabelyByRoomtypeList)
                {
                    // Before saving, each room type is checked again for an existing row with the
                    // same hotel, date and room type, so no duplicate is inserted.
                    if (BHAbelyByRoomtype.SearchHCheckinAnalysisByRoomtype(new THCheckinAnalysisByRoomtype() { HotelCode = analysiss.HotelCode, BusinessDate = analysiss.BusinessDate, RoomTypeCode = analysiss.RoomTypeCode }).Count() < 1)
                    {
                        bool returnvalues = BHAbelyByRoomtype.SaveHCheckinAnalysisByRoomtype(analysiss);
                        // The log records the save result returned by the business layer for each
                        // room type.
                        log.Info("----生成入住分析--按房型日志----营业日期：" + curdate + ",执行当前时间：" + DateTime.Now + "----酒店代码----" + analysiss.HotelCode + "----房型代码----" + analysiss.RoomTypeCode + "----生成结果----" + returnvalues);
                    }
                    else
                    {
                        log.Info("----该房型数据已经生成----生成入住分析--按房型日志----营业日期：" + curdate + ",执行当前时间：" + DateTime.Now + "----酒店代码----" + analysiss.HotelCode + "----房型代码----" + analysiss.RoomTypeCode);
                    }
                }

            }
            catch (Exception ex)
            {
                // The error is logged with its stack here before only its message is rethrown.
                log.Error(ex.Message, ex);
                throw new Exception(ex.Message);
            }
        }
        #endregion
        #region 对账订单解析
        /// <summary>
        /// 解析数据
        /// </summary>
        /// <param name="dic"></param>
        /// <returns></returns>
        public ObservableCollection<TUOrderRela> GetAnalysisAccounts(List<Hashtable> dic)
        {
            // Each hashtable is one account row keyed by column name; keys that are not listed are
            // ignored.
            ObservableCollection<TUOrderRela> list = new ObservableCollection<TUOrderRela>();
            try
            {
                for (int i = 0; i < dic.Count(); i++)
                {
                    TUOrderRela temp = new TUOrderRela();
                    foreach (DictionaryEntry de in dic[i])
                    {
                        switch (de.Key.ToString())
                        {
                            case "hotel_code":
                                // A null value leaves the field at its default, while a present
                                // value is stored as its string.
                                if (de.Value != null)
                                {
                                    temp.Hotelcode = de.Value == null ? "" : de.Value.ToString();
                                }
                                break;
                            case "no":
                                if (de.Value != null)
                                {
                                    temp.OrderNo = de.Value == null ? "" : de.Value.ToString();
                                }
                                break;
                            case "money":
                                // Convert.ToSingle turns a null value into 0, but a value that
                                // cannot convert throws and ends the whole parse.
                                temp.Ff = Convert.ToSingle(de.Value);
                                break;
                            case "nights":
                                temp.Nights = Convert.ToSingle(de.Value);
                                break;
                            case "rela_code":
                                if (de.Value != null)
                                {
                                    temp.RelaCode = de.Value == null ? "" : de.Value.ToString();
                                }
                                break;
                            case "invoic_state":
                                if (de.Value != null)
                                {
                                    temp.InvoicState = de.Value.ToString();
                                }
                                break;
                            case "in_state":
                                if (de.Value != null)
                                {
                                    temp.InState = de.Value == null ? "" : de.Value.ToString();
                                }
                                break;
                            case "main_mark":
                                // A null main_mark, group_mark or related_order_no becomes an
                                // empty string, so the later string comparisons never see null.
                                temp.MainMark = de.Value == null ? "" : de.Value.ToString(); ;
                                break;
                            case "group_mark":
                                temp.GroupMark = de.Value == null ? "" : de.Value.ToString();
                                break;
                            case "related_order_no":
                                temp.RelatedOrderNo = de.Value == null ? "" : de.Value.ToString();
                                break;
                            default:
                                break;
                        }
                    }
                    list.Add(temp);
                }
            }
            catch (Exception ex)
            {
                // A failed row is only written to the console, and the rows parsed before it are
                // returned; that row and all later rows are lost.
                Console.WriteLine(ex.Message);
            }
            return list;
        }
        /// <summary>
        /// 处理数据并返回完整数据
        /// </summary>
        /// <returns></returns>
        public List<THCheckinAnalysisByRoomtype> HandleByRoomtypeOrder(String hotelcode, List<TUOrderRela> normalList, List<TUOrderRela> reverseList, List<TUOrderRela> teamList)
        {
            // The result holds one entry per normalList entry after the reversal and team entries
            // are appended, each carrying a room type, nights and revenue.
            List<THCheckinAnalysisByRoomtype> abelyByRoomtype = new List<THCheckinAnalysisByRoomtype>();

            OrderHelper helper = new OrderHelper();
            IUOrderBusiness businessOrder = SpringContextHolder<IUOrderBusiness>.GetObject("UOrderBusiness");
            IUOrderRelaBusiness BUOrderRela = SpringContextHolder<IUOrderRelaBusiness>.GetObject("UOrderRelaBusiness");
            IHAccountsBusiness accounts = SpringContextHolder<IHAccountsBusiness>.GetObject("HAccountsBusiness");
            IUHistoryOrderBusiness histroy = SpringContextHolder<IUHistoryOrderBusiness>.GetObject("UHistoryOrderBusiness");

            // All current and history orders for the hotel are loaded once, and every lookup below
            // searches these lists in memory.
            List<TUOrder> orderList = businessOrder.SearchUOrder(new TUOrder() { Hotelcode = hotelcode }).ToList();
            List<TUHistoryOrder> hOrder = histroy.SearchUHistoryOrder(new TUHistoryOrder() { Hotelcode = hotelcode }).ToList();


            foreach (TUOrderRela item in reverseList)
            {
                // A reversal points at the order it reverses through RelatedOrderNo, and that
                // order's relation record decides how it is resolved.
                TUOrderRela tempOrderRela = BUOrderRela.SearchUOrderRela(new TUOrderRela() { OrderNo = item.RelatedOrderNo }).FirstOrDefault();
                // A reversal whose original cannot be found contributes nothing.
                if (tempOrderRela == null)
                {
                    continue;
                }
                // When the original is a team main order, the room order is found by RelaCode:
                // among current orders when it is checked in ("3"), otherwise among history
                // orders.
                if (tempOrderRela.GroupMark == "2" && tempOrderRela.MainMark == "1")
                {
                    if (tempOrderRela.InState == "3")
                    {
                        TUOrder relatedOrder = orderList.Where(cc => cc.RelaCode == tempOrderRela.RelaCode).FirstOrDefault();
                        if (relatedOrder != null)
                        {
                            // The appended entry keeps the reversal's own money and nights but
                            // takes the original's InState, which routes the final lookup.
                            normalList.Add(new TUOrderRela() { OrderNo = relatedOrder.OrderNo, Ff = item.Ff, Nights = item.Nights, InState = tempOrderRela.InState });
                        }
                    }
                    else
                    {
                        TUHistoryOrder relatedOrder = hOrder.Where(cc => cc.RelaCode == tempOrderRela.RelaCode).FirstOrDefault();
                        if (relatedOrder != null)
                        {
                            // History entries are keyed by CheckInno. The final loop looks them up
                            // only when the copied InState is "4".
                            normalList.Add(new TUOrderRela() { OrderNo = relatedOrder.CheckInno, Ff = item.Ff, Nights = item.Nights, InState = tempOrderRela.InState });
                        }
                    }

                }
                else
                {
                    // For a non-team original, the history order is matched directly on the
                    // reversal's RelatedOrderNo, whatever state the original is in.
                    TUHistoryOrder tempHistory = hOrder.Where(cc => cc.CheckInno == item.RelatedOrderNo).FirstOrDefault();
                    if (tempHistory != null)
                    {
                        normalList.Add(new TUOrderRela() { OrderNo = tempHistory.CheckInno, Ff = item.Ff, Nights = item.Nights, InState = tempOrderRela.InState });
                    }
                }
            }
            // Team main orders are resolved to the room order through RelaCode in the same way as
            // team reversals. A current order is used when checked in ("3"), otherwise a history
            // order.
            foreach (TUOrderRela team in teamList)
            {
                if (team.InState == "3")
                {
                    TUOrder relatedOrder = orderList.Where(cc => cc.RelaCode == team.RelaCode).FirstOrDefault();
                    if (relatedOrder != null)
                    {
                        normalList.Add(new TUOrderRela() { OrderNo = relatedOrder.OrderNo, Ff = team.Ff, Nights = team.Nights, InState = team.InState });
                    }
                }
                else
                {
                    TUHistoryOrder relatedOrder = hOrder.Where(cc => cc.RelaCode == team.RelaCode).FirstOrDefault();
                    if (relatedOrder != null)
                    {
                        normalList.Add(new TUOrderRela() { OrderNo = relatedOrder.CheckInno, Ff = team.Ff, Nights = team.Nights, InState = team.InState });
                    }
                }
            }
            // Entries with InState "3" look up their room type in current orders by OrderNo, and
            // "4" in history orders by CheckInno. Any other state, or a failed lookup, leaves the
            // entry without a room type.
            foreach (TUOrderRela ite in normalList)
            {
                THCheckinAnalysisByRoomtype teamanalysis1 = new THCheckinAnalysisByRoomtype();
                if (ite.InState == "3")
                {
                    TUOrder teamanalysis = orderList.Where(x => x.OrderNo == ite.OrderNo).FirstOrDefault();
                    if (teamanalysis != null)
                    {
                        teamanalysis1.RoomTypeCode = teamanalysis.RoomTypeCode;
                        teamanalysis1.DayInNum = ite.Nights;
                        teamanalysis1.DayRevenues = ite.Ff;
                    }
                }
                else if (ite.InState == "4")
                {
                    TUHistoryOrder teamhostory = hOrder.Where(x => x.CheckInno == ite.OrderNo).FirstOrDefault();
                    if (teamhostory != null)
                    {
                        teamanalysis1.RoomTypeCode = teamhostory.Roomtypecode;
                        teamanalysis1.DayInNum = ite.Nights;
                        teamanalysis1.DayRevenues = ite.Ff;
                    }
                }
                // Unresolved entries are still added, keeping the default RoomTypeCode, nights and
                // revenue. They count only toward a room type whose code equals that default.
                abelyByRoomtype.Add(teamanalysis1);
            }
            return abelyByRoomtype;
        }

        #endregion
    }
}
