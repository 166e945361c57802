/*
 * Fetches business report figures for one hotel from HotelConnect and fills in the derived totals
 * on each result. It covers a single day, one month, the twelve months of a year, or any period,
 * and in each case also fetches the same span one year earlier. Each raw result goes through one
 * of four matching Compute routines, which turn the stored fees, payments and room counts into
 * revenue, takings, guest balance, occupancy and price figures. QueryDays and month-mode
 * QueryBusiness return the current figures. The year-earlier figures, and everything from the year
 * and period modes, are left in the public properties, so a caller reads those only after the
 * matching call.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Telerik.Windows.Controls;
using Model;
using Common;
using System.Collections.ObjectModel;
using Model.HotelService;
using GrapeCity.ActiveReports;
using Model.HotelModels;
using Model.ServiceConnect;

namespace Reports.Common
{ 
  //业务分析数据计算类
  public class BusinessByCompute
  {
        #region 属性
           /// <summary>
           /// Same day one year earlier, set by Refshers only when the service returns a row; if it
           /// returns none, the value from an earlier call stays.
           /// </summary>
           public HBusinessReports HBusinessReportsLastYearByday { get; set; }
           /// <summary>
           /// Same calendar month one year earlier, set on every month-mode call to Refsher(year,
           /// month).
           /// </summary>
           public HSumBusinessReports HBusinessReportsLastYearByMonth { get; set; }
           /// <summary>
           /// This and the next eleven properties hold months 1 to 12 of the year passed to
           /// Refsher(year); month n goes into HBusinessReportsnMonth.
           /// </summary>
           public HSumBusinessReports HBusinessReports1Month { get; set; }
           public HSumBusinessReports HBusinessReports2Month { get; set; }
           public HSumBusinessReports HBusinessReports3Month { get; set; }
           public HSumBusinessReports HBusinessReports4Month { get; set; }
           public HSumBusinessReports HBusinessReports5Month { get; set; }
           public HSumBusinessReports HBusinessReports6Month { get; set; }
           public HSumBusinessReports HBusinessReports7Month { get; set; }
           public HSumBusinessReports HBusinessReports8Month { get; set; }
           public HSumBusinessReports HBusinessReports9Month { get; set; }
           public HSumBusinessReports HBusinessReports10Month { get; set; }
           public HSumBusinessReports HBusinessReports11Month { get; set; }
           /// <summary>
           /// December is the one month whose GuestAccount and _stage_old_balance are set to 0 by
           /// Refsher(year); the other eleven months are set to null.
           /// </summary>
           public HSumBusinessReports HBusinessReports12Month { get; set; }
           /// <summary>
           /// Whole calendar year before the selected one, from January 1 to December 31, fetched
           /// during the January pass of Refsher(year).
           /// </summary>
           public HSumBusinessReports HBusinessReportsLastYearByYear { get; set; }
           /// <summary>
           /// Figures for the exact begin/end range given to RefsherPeriod.
           /// </summary>
           public HSumBusinessReports HBusinessReportPeriod { get; set; }
           /// <summary>
           /// Same range as HBusinessReportPeriod, shifted back one year with AddYears(-1) on both
           /// ends.
           /// </summary>
           public HSumBusinessReports HBusinessReportPeriodLastYear { get; set; }
        #endregion

        #region  获取业务分析数据

        /// <summary>
        /// Day report: returns the computed figures for the given date, or for the current time
        /// when BeginDateTime is null; the year-earlier day is stored in
        /// HBusinessReportsLastYearByday instead of being returned.
        /// </summary>
        public HBusinessReports QueryDays(string ReportType, DateTime? BeginDateTime)
        {
            HBusinessReports hSumBusinessRept = new HBusinessReports();
            // Refshers cuts the time of day off, so any time on the same date gives the same
            // result.
            hSumBusinessRept = Refshers(BeginDateTime ?? DateTime.Now);
            return hSumBusinessRept;
        }

        /// <summary>
        /// Month or year report chosen by ReportType; blank year or month strings fall back to the
        /// current year and month.
        /// </summary>
        public HSumBusinessReports QueryBusiness(string ReportType, string SelectedYear, string SelectedMonth)
        {
            HSumBusinessReports hSumBusinessRept = new HSumBusinessReports();
            // Only the two literal values "月报" and "年报" are handled; any other ReportType skips
            // both cases and returns the empty HSumBusinessReports built above.
            switch (ReportType)
            {
                // Month mode: the month string is used as given, so both "3" and "03" are passed
                // on to the date parse in Refsher.
                case "月报":
                    if (string.IsNullOrWhiteSpace(SelectedYear)) SelectedYear = DateTime.Now.Year.ToString();
                    if (string.IsNullOrWhiteSpace(SelectedMonth)) SelectedMonth = DateTime.Now.Month.ToString();
                    hSumBusinessRept = Refsher(SelectedYear, SelectedMonth);
                    break;
                // Year mode: results go only into the twelve month properties and
                // HBusinessReportsLastYearByYear.
                case "年报":
                    if (string.IsNullOrWhiteSpace(SelectedYear)) SelectedYear = DateTime.Now.Year.ToString();
                    // The return value of Refsher(year) is void, so in year mode the caller gets
                    // back the empty object created above and must read the properties.
                    Refsher(SelectedYear);
                    break;
            }
            // In month mode this is the service result after ComputeByMonthItems, with
            // GuestAccount and _stage_old_balance cleared.
            return hSumBusinessRept;
        }

        /// <summary>
        /// Fetches the rows for one business date and for the same date a year earlier. The first
        /// row of each list is computed in place by ComputeBydayItems. When the current date has no
        /// rows, a new, uncomputed HBusinessReports is returned.
        /// </summary>
        private HBusinessReports Refshers(DateTime queryDate)
        {
            HBusinessReports hSumBusinessRept = new HBusinessReports();
            string thisQueryTime = queryDate.ToString("yyyy-MM-dd");
            // Formatting to "yyyy-MM-dd" and appending midnight drops the time of day, e.g.
            // 2024-03-15 14:30 becomes 2024-03-15 00:00:00, so that _business_date is always a
            // bare date.
            DateTime ThisDate = Convert.ToDateTime(queryDate.ToString("yyyy-MM-dd") + " 00:00:00");  //当天
            // DateTime.AddYears keeps the month and day where it can and clamps Feb 29 to Feb 28,
            // e.g. 2024-02-29 maps to 2023-02-28.
            DateTime LastYearDate = ThisDate.AddYears(-1);                                              //同期去年
            // Both lookups are filtered by CommonEnums.ReportHotelCode, so only that hotel's rows
            // are read; the two calls run one after the other.
            ObservableCollection<HBusinessReports> hSumBusinessRepts = Model.ServiceConnect.HotelConnect.SearchHBusiness(new THBusiness() { _business_date = ThisDate, _hotel_code = CommonEnums.ReportHotelCode });
            ObservableCollection<HBusinessReports> hSumBusinessReptsLastYear = Model.ServiceConnect.HotelConnect.SearchHBusiness(new THBusiness() { _business_date = LastYearDate, _hotel_code = CommonEnums.ReportHotelCode });
            // Only the first row is used; any further rows for the same date are ignored.
            if (hSumBusinessRepts.Count > 0)
            {
                hSumBusinessRept = hSumBusinessRepts[0];
                ComputeBydayItems(hSumBusinessRept);
            }
            // No else branch: with no year-earlier row, HBusinessReportsLastYearByday is left as
            // it was, which may be a value from an earlier date.
            if (hSumBusinessReptsLastYear.Count > 0)
            {
                this.HBusinessReportsLastYearByday = hSumBusinessReptsLastYear[0];
                ComputeBydayItems(this.HBusinessReportsLastYearByday);
            }
            // The returned object is the one from the service collection, changed in place by
            // ComputeBydayItems.
            return hSumBusinessRept;
        }

        /// <summary>
        /// Month report: builds the first and last day of the selected month and of the same month
        /// a year earlier, fetches both sums, and computes them with ComputeByMonthItems. The
        /// current month is returned and the year-earlier month is stored in
        /// HBusinessReportsLastYearByMonth.
        /// </summary>
        private HSumBusinessReports Refsher(string year, string month)
        {
            HSumBusinessReports hSumBusinessRept = new HSumBusinessReports();
            // The date is built as text and parsed with Convert.ToDateTime, e.g. year "2024" and
            // month "3" give "2024-3-01 00:00:00"; a year or month that does not form a valid date
            // throws here.
            DateTime monthStartDate = Convert.ToDateTime(year + '-' + month + "-01 00:00:00");                                      //月起始日期
            // Adding a month and stepping back a day gives the last day of the month at midnight,
            // e.g. 2024-02-01 gives 2024-02-29 and 2024-03-01 gives 2024-03-31.
            DateTime monthEndDate = monthStartDate.AddMonths(1).AddDays(-1);                                                        //月结束日期
            // The year-earlier range shifts both ends by AddYears(-1), e.g. 2024-03-01..2024-03-31
            // becomes 2023-03-01..2023-03-31.
            DateTime LastYearMonthStartDate = monthStartDate.AddYears(-1);                                                          //去年月起始日期
            DateTime LastYearMonthEndDate = monthEndDate.AddYears(-1);                                                              //去年月结束日期
            // Returns one summed report for the inclusive date range; ComputeByMonthItems reads
            // ThSumBusiness straight away, so the result and its ThSumBusiness must be non-null.
            HSumBusinessReports hSumBusinessMonth = Model.ServiceConnect.HotelConnect.QuerySumBusinessReport(new THBusiness()
            {
                _business_start_datetime = monthStartDate, 
                _business_end_datetime = monthEndDate, 
                _hotel_code = CommonEnums.ReportHotelCode
            });
            HSumBusinessReports hSumBusinessLastYearMonth = Model.ServiceConnect.HotelConnect.QuerySumBusinessReport(new THBusiness()
            {
                _business_start_datetime = LastYearMonthStartDate,
                _business_end_datetime = LastYearMonthEndDate, 
                _hotel_code = CommonEnums.ReportHotelCode
            });
            // No copy is made: the service object itself is computed and returned.
            hSumBusinessRept = hSumBusinessMonth;
            ComputeByMonthItems(hSumBusinessRept);
            // Cleared after computing, because ComputeByMonthItems writes GuestAccount from
            // _stage_old_balance; placed before the compute, GuestAccount would be written again.
            // The month view is left with GuestAccountCurr but no carried-over balance.
            hSumBusinessRept.GuestAccount = null;
            hSumBusinessRept.ThSumBusiness._stage_old_balance = null;
            // Stored on the instance, so a later month-mode call replaces it.
            this.HBusinessReportsLastYearByMonth = hSumBusinessLastYearMonth;
            ComputeByMonthItems(this.HBusinessReportsLastYearByMonth);
            // Same clearing as for the current month, so both months show the same set of figures.
            this.HBusinessReportsLastYearByMonth.GuestAccount = null;
            this.HBusinessReportsLastYearByMonth.ThSumBusiness._stage_old_balance = null;
            // Same object as hSumBusinessMonth, now with the computed fields filled in.
            return hSumBusinessRept;
        }

        /// <summary>
        /// Year report: makes one service query per month for months 1 to 12 of the given year and
        /// stores each computed result in its month property. The January pass also fetches the
        /// whole previous year. Nothing is returned; the results exist only in the properties.
        /// </summary>
        public void Refsher(string year)
        {
            // Each pass builds its own date range and result, so the months do not depend on each
            // other apart from the order in which the properties are written.
            for (int i = 1; i <= 12; i++)
            {
                DateTime monthStartDate = new DateTime();                                                                                   //月开始日期
                DateTime monthEndDate = new DateTime();                                                                                     //月结束日期
                HSumBusinessReports hSumBusinessRept = new HSumBusinessReports();
                // Months below 10 get a leading zero, e.g. "2024-03-01", and months 10 to 12 are
                // written as they are, e.g. "2024-10-01"; both branches then query in the same
                // way.
                if (i < 10)
                {
                    monthStartDate = Convert.ToDateTime(year + "-0" + i + "-01 00:00:00");
                    monthEndDate = monthStartDate.AddMonths(1).AddDays(-1);
                    hSumBusinessRept = Model.ServiceConnect.HotelConnect.QuerySumBusinessReport(new THBusiness()
                    {
                        _business_start_datetime = monthStartDate, 
                        _business_end_datetime = monthEndDate, 
                        _hotel_code = CommonEnums.ReportHotelCode
                    });
                }
                else
                {
                    // The end date is again the last day of the month, e.g. 2024-11-01 gives
                    // 2024-11-30 and 2024-12-01 gives 2024-12-31.
                    monthStartDate = Convert.ToDateTime(year + "-" + i + "-01 00:00:00");
                    monthEndDate = monthStartDate.AddMonths(1).AddDays(-1);
                    hSumBusinessRept = Model.ServiceConnect.HotelConnect.QuerySumBusinessReport(new THBusiness()
                    {
                        _business_start_datetime = monthStartDate, 
                        _business_end_datetime = monthEndDate, 
                        _hotel_code = CommonEnums.ReportHotelCode
                    });
                }
                // The loop counter selects which month property receives this pass's result; each
                // property is computed with ComputeByyearItems and then has its balance fields
                // reset.
                switch (i)
                {
                    // January is computed first, because its monthStartDate (January 1 of the
                    // selected year) is the base for the previous-year range below, and
                    // hSumBusinessRept is then reused for that query.
                    case 1:
                        this.HBusinessReports1Month = hSumBusinessRept;
                        ComputeByyearItems(this.HBusinessReports1Month);
                        this.HBusinessReports1Month.GuestAccount = null;
                        this.HBusinessReports1Month.ThSumBusiness._stage_old_balance = null;
                        // January 1 one year back, e.g. 2024-01-01 becomes 2023-01-01.
                        DateTime LastYearBeginDate = monthStartDate.AddYears(-1);                                                     //去年起始日期
                        // Jan 1 plus 12 months, back one year, back one day: 2024-01-01 goes to
                        // 2025-01-01, then 2024-01-01, then 2023-12-31, giving the full previous
                        // calendar year.
                        DateTime LastYearEndDate = monthStartDate.AddMonths(12).AddYears(-1).AddDays(-1);                             //去年结束日期
                        hSumBusinessRept = Model.ServiceConnect.HotelConnect.QuerySumBusinessReport(new THBusiness()
                        {
                            _business_start_datetime = LastYearBeginDate,
                            _business_end_datetime = LastYearEndDate,
                            _hotel_code = CommonEnums.ReportHotelCode
                        });
                        // hSumBusinessRept now holds the previous-year result;
                        // HBusinessReports1Month still points to January's object, which was
                        // stored just before the variable was reused.
                        this.HBusinessReportsLastYearByYear = hSumBusinessRept;
                        ComputeByyearItems(this.HBusinessReportsLastYearByYear);
                        // Cleared after ComputeByyearItems for the same reason as the month
                        // properties: the compute writes GuestAccount, so clearing must come last.
                        this.HBusinessReportsLastYearByYear.GuestAccount = null;
                        this.HBusinessReportsLastYearByYear.ThSumBusiness._stage_old_balance = null;
                        break;
                    case 2:
                        this.HBusinessReports2Month = hSumBusinessRept;
                        ComputeByyearItems(this.HBusinessReports2Month);
                        this.HBusinessReports2Month.GuestAccount = null;
                        this.HBusinessReports2Month.ThSumBusiness._stage_old_balance = null;
                        break;
                    case 3:
                        this.HBusinessReports3Month = hSumBusinessRept;
                        ComputeByyearItems(this.HBusinessReports3Month);
                        this.HBusinessReports3Month.GuestAccount = null;
                        this.HBusinessReports3Month.ThSumBusiness._stage_old_balance = null;
                        break;
                    case 4:
                        this.HBusinessReports4Month = hSumBusinessRept;
                        ComputeByyearItems(this.HBusinessReports4Month);
                        this.HBusinessReports4Month.GuestAccount = null;
                        this.HBusinessReports4Month.ThSumBusiness._stage_old_balance = null;
                        break;
                    case 5:
                        this.HBusinessReports5Month = hSumBusinessRept;
                        ComputeByyearItems(this.HBusinessReports5Month);
                        this.HBusinessReports5Month.GuestAccount = null;
                        this.HBusinessReports5Month.ThSumBusiness._stage_old_balance = null;
                        break;
                    case 6:
                        this.HBusinessReports6Month = hSumBusinessRept;
                        ComputeByyearItems(this.HBusinessReports6Month);
                        this.HBusinessReports6Month.GuestAccount = null;
                        this.HBusinessReports6Month.ThSumBusiness._stage_old_balance = null;
                        break;
                    case 7:
                        this.HBusinessReports7Month = hSumBusinessRept;
                        ComputeByyearItems(this.HBusinessReports7Month);
                        this.HBusinessReports7Month.GuestAccount = null;
                        this.HBusinessReports7Month.ThSumBusiness._stage_old_balance = null;
                        break;
                    case 8:
                        this.HBusinessReports8Month = hSumBusinessRept;
                        ComputeByyearItems(this.HBusinessReports8Month);
                        this.HBusinessReports8Month.GuestAccount = null;
                        this.HBusinessReports8Month.ThSumBusiness._stage_old_balance = null;
                        break;
                    case 9:
                        this.HBusinessReports9Month = hSumBusinessRept;
                        ComputeByyearItems(this.HBusinessReports9Month);
                        this.HBusinessReports9Month.GuestAccount = null;
                        this.HBusinessReports9Month.ThSumBusiness._stage_old_balance = null;
                        break;
                    case 10:
                        this.HBusinessReports10Month = hSumBusinessRept;
                        ComputeByyearItems(this.HBusinessReports10Month);
                        this.HBusinessReports10Month.GuestAccount = null;
                        this.HBusinessReports10Month.ThSumBusiness._stage_old_balance = null;
                        break;
                    case 11:
                        this.HBusinessReports11Month = hSumBusinessRept;
                        ComputeByyearItems(this.HBusinessReports11Month);
                        this.HBusinessReports11Month.GuestAccount = null;
                        this.HBusinessReports11Month.ThSumBusiness._stage_old_balance = null;
                        break;
                    // December also goes through ComputeByyearItems, but then sets GuestAccount
                    // and _stage_old_balance to 0 where the other months use null, so December
                    // shows zero values instead of blanks.
                    case 12:
                        this.HBusinessReports12Month = hSumBusinessRept;
                        ComputeByyearItems(this.HBusinessReports12Month);
                        this.HBusinessReports12Month.GuestAccount = 0;
                        this.HBusinessReports12Month.ThSumBusiness._stage_old_balance = 0;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Period report: fetches the sums for the given range and for the same range a year
        /// earlier, computes both with ComputeByperiodItems and stores them in
        /// HBusinessReportPeriod and HBusinessReportPeriodLastYear. Nothing is returned.
        /// </summary>
        public void RefsherPeriod(DateTime beginDate, DateTime endDate)
        {
            // Unlike Refshers, the period bounds are passed through with their time of day intact;
            // the caller decides whether they are midnight values.
            DateTime BeginDates = beginDate;
            DateTime EndDates = endDate;
            // Both ends move back one year, e.g. 2024-05-10..2024-06-09 becomes
            // 2023-05-10..2023-06-09, with Feb 29 clamped to Feb 28.
            DateTime LastYearBeginDate = beginDate.AddYears(-1);                                                     //去年起始日期
            DateTime LastYearEndDate = endDate.AddYears(-1);
            // The result must be non-null with ThSumBusiness set, since ComputeByperiodItems reads
            // it at once.
            HSumBusinessReports hSumBusinessRept = Model.ServiceConnect.HotelConnect.QuerySumBusinessReport(new THBusiness()
                {
                    _business_start_datetime = BeginDates,
                    _business_end_datetime = EndDates,
                    _hotel_code = CommonEnums.ReportHotelCode
                });
                // Stored first and then computed in place, so the property holds the finished
                // figures once this method returns.
                this.HBusinessReportPeriod = hSumBusinessRept;
                ComputeByperiodItems(this.HBusinessReportPeriod);
                // Reset after the compute, so the period view keeps GuestAccountCurr but no
                // carried-over balance.
                this.HBusinessReportPeriod.GuestAccount = null;
                this.HBusinessReportPeriod.ThSumBusiness._stage_old_balance = null;
                // Second, separate query for the year-earlier range; it runs after the current
                // period has already been stored.
                HSumBusinessReports hSumBusinessRpt = Model.ServiceConnect.HotelConnect.QuerySumBusinessReport(new THBusiness()
                {
                    _business_start_datetime = LastYearBeginDate,
                    _business_end_datetime = LastYearEndDate,
                    _hotel_code = CommonEnums.ReportHotelCode
                });
                // Computed and cleared in the same order as the current period, so the two
                // properties hold comparable fields.
                this.HBusinessReportPeriodLastYear = hSumBusinessRpt;
                ComputeByperiodItems(this.HBusinessReportPeriodLastYear);
                this.HBusinessReportPeriodLastYear.GuestAccount = null;
                this.HBusinessReportPeriodLastYear.ThSumBusiness._stage_old_balance = null;
        
        }

        #endregion

        #region 业务分析数据（公有)
        /// <summary>
        /// 按天页面计算数据
        /// </summary>
        /// <param name="hBusinessRept"></param>
        public static void ComputeBydayItems(HBusinessReports hBusinessRept)
        {
            //客房收入
            hBusinessRept.RoomRevenue = (hBusinessRept.TuBusiness._full_room_fee + hBusinessRept.TuBusiness._half_room_fee) + hBusinessRept.TuBusiness._hour_room_fee + hBusinessRept.TuBusiness._discount_room_fee + hBusinessRept.TuBusiness._extra_room_fee;
            //客房小酒吧
            hBusinessRept.GuestRoomBar = hBusinessRept.TuBusiness._minbar_fee + hBusinessRept.TuBusiness._bathroom_fee;
            //前台现收
            hBusinessRept.FrontGathering = hBusinessRept.TuBusiness._stage_cash + hBusinessRept.TuBusiness._stage_card + hBusinessRept.TuBusiness._stage_cheque + hBusinessRept.TuBusiness._stage_member_card + hBusinessRept.TuBusiness._stage_ledge + hBusinessRept.TuBusiness._stage_free + hBusinessRept.TuBusiness._stage_voucher + hBusinessRept.TuBusiness._stage_others - hBusinessRept.TuBusiness._third_consume + hBusinessRept.TuBusiness._ali_pay + hBusinessRept.TuBusiness._wechat_pay;
            //营业收入
            hBusinessRept.Revenues = hBusinessRept.RoomRevenue + hBusinessRept.TuBusiness._minbar_fee + hBusinessRept.TuBusiness._bathroom_fee + hBusinessRept.TuBusiness._catering_fee + hBusinessRept.TuBusiness._damages_fee + hBusinessRept.TuBusiness._meeting_fee + hBusinessRept.TuBusiness._tel_fee + hBusinessRept.TuBusiness._others_fee + (hBusinessRept.TuBusiness._rich_fee ?? 0);
            //主人应收
            hBusinessRept.GuestAccountCurr = (hBusinessRept.FrontGathering ?? 0) - (hBusinessRept.Revenues ?? 0);
            //主人账款
            hBusinessRept.GuestAccount = hBusinessRept.GuestAccountCurr + (hBusinessRept.TuBusiness._stage_old_balance ?? 0);
            //会员卡消费
            hBusinessRept.MembershipValue = hBusinessRept.TuBusiness._member_cash + hBusinessRept.TuBusiness._member_card + hBusinessRept.TuBusiness._member_present;
            //会员预储消费
            hBusinessRept.MemberPrepaidConsumption = hBusinessRept.TuBusiness._stage_member_card;
            //单位签单
            hBusinessRept.UnitMediAdvances = hBusinessRept.TuBusiness._unit_medi_card + hBusinessRept.TuBusiness._unit_medi_cash + hBusinessRept.TuBusiness._unit_medi_cheque;
            //转应收款发生
            hBusinessRept.TurnReceivable = hBusinessRept.TuBusiness._turn_receivables_unit + hBusinessRept.TuBusiness._turn_receivables_medi;
            //应收款收回
            hBusinessRept.ReceivableRecovery = hBusinessRept.TuBusiness._receivable_recovery_cash + hBusinessRept.TuBusiness._receivable_recovery_card + hBusinessRept.TuBusiness._receivable_recovery_cheque + (hBusinessRept.TuBusiness._receivable_recovery_wechat_pay ?? 0) + (hBusinessRept.TuBusiness._receivable_recovery_ali_pay ?? 0) + (hBusinessRept.TuBusiness._receivable_recovery_zdy ?? 0);
            //客房销售数
            hBusinessRept.RoomSalesNum = hBusinessRept.TuBusiness._private_room_total + hBusinessRept.TuBusiness._team_room_total;
            //出租率统一
            hBusinessRept.OccupancyOfSum = hBusinessRept.TuBusiness._all_room_total.GetValueOrDefault() == 0 ? 0.00f : (float)Math.Round(Convert.ToDouble(hBusinessRept.RoomSalesNum.GetValueOrDefault() / hBusinessRept.TuBusiness._all_room_total.GetValueOrDefault()) * 100, 2);
            //出租率可用
            hBusinessRept.OccupancyOfAvailable = hBusinessRept.TuBusiness._available_room_total.GetValueOrDefault() == 0 ? 0.00f : (float)Math.Round(Convert.ToDouble(hBusinessRept.RoomSalesNum.GetValueOrDefault() / hBusinessRept.TuBusiness._available_room_total.GetValueOrDefault()) * 100, 2);
            //客房均价
            if (hBusinessRept.RoomSalesNum == 0.00 || hBusinessRept.RoomSalesNum == null)
            {
                // A null or zero RoomSalesNum gives an average price of 0 instead of dividing by
                // zero. Earlier in this method, FrontGathering and Revenues count as 0 when null.
                // GuestAccountCurr is takings minus revenue, e.g. 10000 - 12500 = -2500, and
                // GuestAccount adds _stage_old_balance, e.g. -2500 + 3000 = 500. The occupancy
                // rates are 0 when their room total is null or 0, and otherwise the ratio times
                // 100 rounded to two places, e.g. a ratio of 0.75 gives 75.00.
                hBusinessRept.AveragePrice = 0f;
            }
            else
            {
                // Room revenue per sold room, rounded to two places, e.g. 12000 / 40 = 300.00; the
                // ?? applies to the whole quotient, so a null RoomRevenue gives 0. AverageRevenue,
                // set next, is occupancy over 100 times this price, e.g. 75.00 / 100 * 300 =
                // 225.00.
                hBusinessRept.AveragePrice = (float)Math.Round(Convert.ToDouble(hBusinessRept.RoomRevenue / hBusinessRept.RoomSalesNum ?? 0), 2);
            }
            //客房平均收入
            hBusinessRept.AverageRevenue = (float)Math.Round(Convert.ToDouble((hBusinessRept.OccupancyOfSum / 100.0) * hBusinessRept.AveragePrice), 2);
        }

        /// <summary>
        /// 按月页面计算数据
        /// </summary>
        /// <param name="hBusinessRept"></param>
        /// <returns></returns>
        public static HSumBusinessReports ComputeByMonthItems(HSumBusinessReports hBusinessRept)
        {
            //客房收入
            hBusinessRept.RoomRevenue = (hBusinessRept.ThSumBusiness._full_room_fee + hBusinessRept.ThSumBusiness._half_room_fee) + hBusinessRept.ThSumBusiness._hour_room_fee + hBusinessRept.ThSumBusiness._discount_room_fee + hBusinessRept.ThSumBusiness._extra_room_fee;
            //客房小酒吧
            hBusinessRept.GuestRoomBar = hBusinessRept.ThSumBusiness._minbar_fee + hBusinessRept.ThSumBusiness._bathroom_fee;
            //前台现收
            hBusinessRept.FrontGathering = hBusinessRept.ThSumBusiness._stage_cash + hBusinessRept.ThSumBusiness._stage_card + hBusinessRept.ThSumBusiness._stage_cheque + hBusinessRept.ThSumBusiness._stage_member_card + hBusinessRept.ThSumBusiness._stage_ledge + hBusinessRept.ThSumBusiness._stage_free + hBusinessRept.ThSumBusiness._stage_voucher + hBusinessRept.ThSumBusiness._stage_others - hBusinessRept.ThSumBusiness._third_consume + hBusinessRept.ThSumBusiness._ali_pay + hBusinessRept.ThSumBusiness._wechat_pay;
            //营业收入
            hBusinessRept.Revenues = hBusinessRept.RoomRevenue + hBusinessRept.ThSumBusiness._minbar_fee + hBusinessRept.ThSumBusiness._bathroom_fee + hBusinessRept.ThSumBusiness._catering_fee + hBusinessRept.ThSumBusiness._damages_fee + hBusinessRept.ThSumBusiness._meeting_fee + hBusinessRept.ThSumBusiness._tel_fee + hBusinessRept.ThSumBusiness._others_fee + (hBusinessRept.ThSumBusiness._rich_fee ?? 0);
            //主人应收
            hBusinessRept.GuestAccountCurr = (hBusinessRept.FrontGathering ?? 0) - (hBusinessRept.Revenues ?? 0);
            //主人账款
            hBusinessRept.GuestAccount = hBusinessRept.GuestAccountCurr + (hBusinessRept.ThSumBusiness._stage_old_balance ?? 0);
            //会员卡消费
            hBusinessRept.MembershipValue = hBusinessRept.ThSumBusiness._member_cash + hBusinessRept.ThSumBusiness._member_card + hBusinessRept.ThSumBusiness._member_present;
            //会员预储消费
            hBusinessRept.MemberPrepaidConsumption = hBusinessRept.ThSumBusiness._stage_member_card;
            //单位签单
            hBusinessRept.UnitMediAdvances = hBusinessRept.ThSumBusiness._unit_medi_card + hBusinessRept.ThSumBusiness._unit_medi_cash + hBusinessRept.ThSumBusiness._unit_medi_cheque;
            //转应收款发生
            hBusinessRept.TurnReceivable = hBusinessRept.ThSumBusiness._turn_receivables_unit + hBusinessRept.ThSumBusiness._turn_receivables_medi;
            //应收款收回
            hBusinessRept.ReceivableRecovery = hBusinessRept.ThSumBusiness._receivable_recovery_cash + hBusinessRept.ThSumBusiness._receivable_recovery_card + hBusinessRept.ThSumBusiness._receivable_recovery_cheque + (hBusinessRept.ThSumBusiness._receivable_recovery_wechat_pay ?? 0) + (hBusinessRept.ThSumBusiness._receivable_recovery_ali_pay ?? 0) + (hBusinessRept.ThSumBusiness._receivable_recovery_zdy ?? 0);
            //客房销售数
            hBusinessRept.RoomSalesNum = hBusinessRept.ThSumBusiness._private_room_total + hBusinessRept.ThSumBusiness._team_room_total;
            //出租率统一
            hBusinessRept.OccupancyOfSum = hBusinessRept.ThSumBusiness._all_room_total.GetValueOrDefault() == 0 ? 0.00f : (float)Math.Round(Convert.ToDouble(hBusinessRept.RoomSalesNum.GetValueOrDefault() / hBusinessRept.ThSumBusiness._all_room_total.GetValueOrDefault()) * 100, 2);
            //出租率可用
            hBusinessRept.OccupancyOfAvailable = hBusinessRept.ThSumBusiness._available_room_total.GetValueOrDefault() == 0 ? 0.00f : (float)Math.Round(Convert.ToDouble(hBusinessRept.RoomSalesNum.GetValueOrDefault() / hBusinessRept.ThSumBusiness._available_room_total.GetValueOrDefault()) * 100, 2);
            //客房均价
            if (hBusinessRept.RoomSalesNum == 0.00 || hBusinessRept.RoomSalesNum == null)
            {
                // Same guard as the day version: no rooms sold means an average price of 0. This
                // method reads the summed ThSumBusiness record instead of TuBusiness and uses the
                // same formulas, including FrontGathering minus _third_consume and GuestAccount
                // built from GuestAccountCurr plus _stage_old_balance.
                hBusinessRept.AveragePrice = 0f;
            }
            else
            {
                // Rounded to two places, e.g. 9150.5 / 30 = 305.0166 gives 305.02; a null quotient
                // is replaced by 0 before the conversion.
                hBusinessRept.AveragePrice = (float)Math.Round(Convert.ToDouble(hBusinessRept.RoomRevenue / hBusinessRept.RoomSalesNum ?? 0), 2);
            }
            //客房平均收入
            hBusinessRept.AverageRevenue = (float)Math.Round(Convert.ToDouble((hBusinessRept.OccupancyOfSum / 100.0) * hBusinessRept.AveragePrice), 2);
            // Returns the same instance that was passed in, so callers may ignore the return
            // value, as Refsher(year, month) does.
            return hBusinessRept;
        }

        /// <summary>
        /// 按年页面计算数据
        /// </summary>
        /// <param name="hBusinessRept"></param>
        /// <returns></returns>
        public HSumBusinessReports ComputeByyearItems(HSumBusinessReports hBusinessRept)
        {
            //客房收入
            hBusinessRept.RoomRevenue = (hBusinessRept.ThSumBusiness._full_room_fee + hBusinessRept.ThSumBusiness._half_room_fee) + hBusinessRept.ThSumBusiness._hour_room_fee + hBusinessRept.ThSumBusiness._discount_room_fee + hBusinessRept.ThSumBusiness._extra_room_fee;
            //客房小酒吧
            hBusinessRept.GuestRoomBar = hBusinessRept.ThSumBusiness._minbar_fee + hBusinessRept.ThSumBusiness._bathroom_fee;
            //前台现收
            hBusinessRept.FrontGathering = hBusinessRept.ThSumBusiness._stage_cash + hBusinessRept.ThSumBusiness._stage_card + hBusinessRept.ThSumBusiness._stage_cheque + hBusinessRept.ThSumBusiness._stage_member_card + hBusinessRept.ThSumBusiness._stage_ledge + hBusinessRept.ThSumBusiness._stage_free + hBusinessRept.ThSumBusiness._stage_voucher + hBusinessRept.ThSumBusiness._stage_others - hBusinessRept.ThSumBusiness._third_consume + hBusinessRept.ThSumBusiness._ali_pay + hBusinessRept.ThSumBusiness._wechat_pay;
            //营业收入
            hBusinessRept.Revenues = hBusinessRept.RoomRevenue + hBusinessRept.ThSumBusiness._minbar_fee + hBusinessRept.ThSumBusiness._bathroom_fee + hBusinessRept.ThSumBusiness._catering_fee + hBusinessRept.ThSumBusiness._damages_fee + hBusinessRept.ThSumBusiness._meeting_fee + hBusinessRept.ThSumBusiness._tel_fee + hBusinessRept.ThSumBusiness._others_fee + (hBusinessRept.ThSumBusiness._rich_fee ?? 0);
            //主人应收
            hBusinessRept.GuestAccountCurr = (hBusinessRept.FrontGathering ?? 0) - (hBusinessRept.Revenues ?? 0);
            //主人账款
            hBusinessRept.GuestAccount = hBusinessRept.GuestAccountCurr + (hBusinessRept.ThSumBusiness._stage_old_balance ?? 0);
            //会员卡消费
            hBusinessRept.MembershipValue = hBusinessRept.ThSumBusiness._member_cash + hBusinessRept.ThSumBusiness._member_card + hBusinessRept.ThSumBusiness._member_present;
            //会员预储消费
            hBusinessRept.MemberPrepaidConsumption = hBusinessRept.ThSumBusiness._stage_member_card;
            //单位签单
            hBusinessRept.UnitMediAdvances = hBusinessRept.ThSumBusiness._unit_medi_card + hBusinessRept.ThSumBusiness._unit_medi_cash + hBusinessRept.ThSumBusiness._unit_medi_cheque;
            //转应收款发生
            hBusinessRept.TurnReceivable = hBusinessRept.ThSumBusiness._turn_receivables_unit + hBusinessRept.ThSumBusiness._turn_receivables_medi;
            //应收款收回
            hBusinessRept.ReceivableRecovery = hBusinessRept.ThSumBusiness._receivable_recovery_cash + hBusinessRept.ThSumBusiness._receivable_recovery_card + hBusinessRept.ThSumBusiness._receivable_recovery_cheque + (hBusinessRept.ThSumBusiness._receivable_recovery_wechat_pay ?? 0) + (hBusinessRept.ThSumBusiness._receivable_recovery_ali_pay ?? 0) + (hBusinessRept.ThSumBusiness._receivable_recovery_zdy ?? 0);
            //客房销售数
            hBusinessRept.RoomSalesNum = hBusinessRept.ThSumBusiness._private_room_total + hBusinessRept.ThSumBusiness._team_room_total;
            //出租率统一
            hBusinessRept.OccupancyOfSum = hBusinessRept.ThSumBusiness._all_room_total.GetValueOrDefault() == 0 ? 0.00f : (float)Math.Round(Convert.ToDouble(hBusinessRept.RoomSalesNum.GetValueOrDefault() / hBusinessRept.ThSumBusiness._all_room_total.GetValueOrDefault()) * 100, 2);
            //出租率可用
            hBusinessRept.OccupancyOfAvailable = hBusinessRept.ThSumBusiness._available_room_total.GetValueOrDefault() == 0 ? 0.00f : (float)Math.Round(Convert.ToDouble(hBusinessRept.RoomSalesNum.GetValueOrDefault() / hBusinessRept.ThSumBusiness._available_room_total.GetValueOrDefault()) * 100, 2);
            //客房均价
            if (hBusinessRept.RoomSalesNum == 0.00 || hBusinessRept.RoomSalesNum == null)
            {
                // Same formulas as the month version, with the same zero guard on RoomSalesNum;
                // this one is an instance method but reads no instance state.
                hBusinessRept.AveragePrice = 0f;
            }
            else
            {
                // The average is taken per month or per year from that span's own summed revenue
                // and rooms sold, not by averaging the monthly averages.
                hBusinessRept.AveragePrice = (float)Math.Round(Convert.ToDouble(hBusinessRept.RoomRevenue / hBusinessRept.RoomSalesNum ?? 0), 2);
            }
            //客房平均收入
            hBusinessRept.AverageRevenue = (float)Math.Round(Convert.ToDouble((hBusinessRept.OccupancyOfSum / 100.0) * hBusinessRept.AveragePrice), 2);
            // The argument is changed in place and returned; Refsher(year) ignores the return
            // value and relies on the change.
            return hBusinessRept;
        }

        /// <summary>
        /// 按时间段页面计算数据
        /// </summary>
        /// <param name="hBusinessRept"></param>
        public void ComputeByperiodItems(HSumBusinessReports hBusinessRept)
        {
            //客房收入
            hBusinessRept.RoomRevenue = (hBusinessRept.ThSumBusiness._full_room_fee + hBusinessRept.ThSumBusiness._half_room_fee) + hBusinessRept.ThSumBusiness._hour_room_fee + hBusinessRept.ThSumBusiness._discount_room_fee + hBusinessRept.ThSumBusiness._extra_room_fee;
            //客房小酒吧
            hBusinessRept.GuestRoomBar = hBusinessRept.ThSumBusiness._minbar_fee + hBusinessRept.ThSumBusiness._bathroom_fee;
            //前台现收
            hBusinessRept.FrontGathering = hBusinessRept.ThSumBusiness._stage_cash + hBusinessRept.ThSumBusiness._stage_card + hBusinessRept.ThSumBusiness._stage_cheque + hBusinessRept.ThSumBusiness._stage_member_card + hBusinessRept.ThSumBusiness._stage_ledge + hBusinessRept.ThSumBusiness._stage_free + hBusinessRept.ThSumBusiness._stage_voucher + hBusinessRept.ThSumBusiness._stage_others - hBusinessRept.ThSumBusiness._third_consume + hBusinessRept.ThSumBusiness._ali_pay + hBusinessRept.ThSumBusiness._wechat_pay;
            //营业收入
            hBusinessRept.Revenues = hBusinessRept.RoomRevenue + hBusinessRept.ThSumBusiness._minbar_fee + hBusinessRept.ThSumBusiness._bathroom_fee + hBusinessRept.ThSumBusiness._catering_fee + hBusinessRept.ThSumBusiness._damages_fee + hBusinessRept.ThSumBusiness._meeting_fee + hBusinessRept.ThSumBusiness._tel_fee + hBusinessRept.ThSumBusiness._others_fee + (hBusinessRept.ThSumBusiness._rich_fee ?? 0);
            //主人应收
            hBusinessRept.GuestAccountCurr = (hBusinessRept.FrontGathering ?? 0) - (hBusinessRept.Revenues ?? 0);
            //主人账款
            hBusinessRept.GuestAccount = hBusinessRept.GuestAccountCurr + (hBusinessRept.ThSumBusiness._stage_old_balance ?? 0);
            //会员卡消费
            hBusinessRept.MembershipValue = hBusinessRept.ThSumBusiness._member_cash + hBusinessRept.ThSumBusiness._member_card + hBusinessRept.ThSumBusiness._member_present;
            //会员预储消费
            hBusinessRept.MemberPrepaidConsumption = hBusinessRept.ThSumBusiness._stage_member_card;
            //单位签单
            hBusinessRept.UnitMediAdvances = hBusinessRept.ThSumBusiness._unit_medi_card + hBusinessRept.ThSumBusiness._unit_medi_cash + hBusinessRept.ThSumBusiness._unit_medi_cheque;
            //转应收款发生
            hBusinessRept.TurnReceivable = hBusinessRept.ThSumBusiness._turn_receivables_unit + hBusinessRept.ThSumBusiness._turn_receivables_medi;
            //应收款收回
            hBusinessRept.ReceivableRecovery = hBusinessRept.ThSumBusiness._receivable_recovery_cash + hBusinessRept.ThSumBusiness._receivable_recovery_card + hBusinessRept.ThSumBusiness._receivable_recovery_cheque + (hBusinessRept.ThSumBusiness._receivable_recovery_wechat_pay ?? 0) + (hBusinessRept.ThSumBusiness._receivable_recovery_ali_pay ?? 0) + (hBusinessRept.ThSumBusiness._receivable_recovery_zdy ?? 0);
            //客房销售数
            hBusinessRept.RoomSalesNum = hBusinessRept.ThSumBusiness._private_room_total + hBusinessRept.ThSumBusiness._team_room_total;
            //出租率统一
            hBusinessRept.OccupancyOfSum = hBusinessRept.ThSumBusiness._all_room_total.GetValueOrDefault() == 0 ? 0.00f : (float)Math.Round(Convert.ToDouble(hBusinessRept.RoomSalesNum.GetValueOrDefault() / hBusinessRept.ThSumBusiness._all_room_total.GetValueOrDefault()) * 100, 2);
            //出租率可用
            hBusinessRept.OccupancyOfAvailable = hBusinessRept.ThSumBusiness._available_room_total.GetValueOrDefault() == 0 ? 0.00f : (float)Math.Round(Convert.ToDouble(hBusinessRept.RoomSalesNum.GetValueOrDefault() / hBusinessRept.ThSumBusiness._available_room_total.GetValueOrDefault()) * 100, 2);
            //客房均价
            if (hBusinessRept.RoomSalesNum == 0.00 || hBusinessRept.RoomSalesNum == null)
            {
                // Same guard and formulas as the other three routines, so a change to one formula
                // has to be copied to all four to keep day, month, year and period figures
                // consistent.
                hBusinessRept.AveragePrice = 0f;
            }
            else
            {
                // Rounded to two places from the period's summed room revenue and rooms sold. A
                // null quotient falls back to 0; AverageRevenue is then set from OccupancyOfSum
                // times this value.
                hBusinessRept.AveragePrice = (float)Math.Round(Convert.ToDouble(hBusinessRept.RoomRevenue / hBusinessRept.RoomSalesNum ?? 0), 2);
            }
            //客房平均收入
            hBusinessRept.AverageRevenue = (float)Math.Round(Convert.ToDouble((hBusinessRept.OccupancyOfSum / 100.0) * hBusinessRept.AveragePrice), 2);
        }
        #endregion
  }
}
