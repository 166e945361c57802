/*
 * Shows a monthly hotel business report in an ActiveReports page viewer, with drill-down into
 * detail reports and export to Excel. The constructor loads the main report layout, finds the
 * hotel's name and fills the year and month pickers. Filling the pickers ends by loading the
 * report. The viewer then asks for data through LocateDataSource, which builds a single row
 * holding this month's figures and the same month of last year. A hyperlink clicked in the report
 * opens a child report, fed from the account lists that the link handler fills just before the
 * child viewer asks for data.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Data;
using System.Windows.Threading;
using Reports.Common;
using Reports.ReportModels;
using Model.HotelModels;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Extensibility.Rendering;
using System.IO;
using Model.ServiceConnect;
using Telerik.Windows.Controls;
using Model.HotelService;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Viewer.Wpf;
using GrapeCity.ActiveReports.Export.Excel.Page;
using System.Windows.Controls.Primitives;
using Common;

namespace Reports.View
{
    /// <summary>
    /// BusinessByMonth.xaml 的交互逻辑
    /// </summary>
    public partial class BusinessByMonth : UserControl
    {
        /// <summary>
        /// Folder of the .rdlx layouts, below the application's base directory; both the main
        /// report and every child report named by a hyperlink are loaded from here.
        /// </summary>
        private string CurrentFileLocation = AppDomain.CurrentDomain.BaseDirectory + "Reports\\AR\\";
        /// <summary>
        /// The main report and its document live for the whole life of the control; Load_Report
        /// reloads this same document, and the Excel export renders it.
        /// </summary>
        private PageReport report;
        private PageDocument document;
        /// <summary>
        /// Detail rows for the drill-down reports; ReportViewer_HyperLink fills them and
        /// getDataSource hands them to the child document, so they must be filled before the child
        /// viewer loads.
        /// </summary>
        private List<Accounts> result = new List<Accounts>();
        private List<AClearingModel> unitResult = new List<AClearingModel>();

        private String hotelName = string.Empty;
        /// <summary>
        /// Name of the child report picked by the last hyperlink click; getDataSource uses it to
        /// choose which list to return.
        /// </summary>
        String childrenRptName = string.Empty;

        /// <summary>
        /// The order matters here: the document's data handler must be attached before inint calls
        /// Load_Report, and hotelName must be set first because Load_Report passes it into the
        /// report.
        /// </summary>
        public BusinessByMonth()
        {
            InitializeComponent();
            this.report = new PageReport(new FileInfo(CurrentFileLocation + @"BusinessDayRpt.rdlx"));
            this.document = new PageDocument(this.report);
            document.LocateDataSource += OnLocateDataSource;

            // First() throws if the hotel lookup returns no rows, so the control cannot be built
            // without a hotel record for the report hotel code.
            hotelName = HotelConnect.SearchHHotel(new THHotel() { _hotel_code = global::Common.CommonEnums.ReportHotelCode }).First()._name;

            // Fills the year and month pickers and, through Load_Report, shows the report for the
            // current period.
            inint();
        }

        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            Load_Report();
        }

        /// <summary>
        /// Adds the hotel name to the values of the first report parameter, then hands the document
        /// to the viewer. The viewer raises LocateDataSource when it needs data, and that builds
        /// the rows from the current picker selection.
        /// </summary>
        private void Load_Report()
        {
            report.Report.ReportParameters[0].DefaultValue.Values.Add(hotelName);
            ReportViewer.LoadDocument(document);
        }

        /// <summary>
        /// Answers every data request of the main document with the freshly computed single-row
        /// list, so each reload queries the service again.
        /// </summary>
        private void OnLocateDataSource(object sender, LocateDataSourceEventArgs args)
        {
            args.Data = load_data();
        }
        //动态加载数据
        private object load_data()
        {
            // Defaults to the current year and month, so an empty picker still gives a valid
            // period.
            string selectYear = DateTime.Now.Year.ToString();
            string selectMonth = DateTime.Now.Month.ToString();

            // Dispatcher.Invoke reads the combo boxes synchronously on their own thread, so the
            // data request may come from any thread and the year and month are set before the
            // query below runs.
            ComBoxByYear.Dispatcher.Invoke(new Action(() =>
            {
                if (!string.IsNullOrWhiteSpace(ComBoxByYear.Text))
                {
                    selectYear = ComBoxByYear.Text;
                }
            }));
            ComBoxByMonth.Dispatcher.Invoke(new Action(() =>
            {
                if (!string.IsNullOrWhiteSpace(ComBoxByMonth.Text))
                {
                    selectMonth = ComBoxByMonth.Text;
                }
            }));

            // The report binds to a list, so the single row is wrapped in one.
            List<BusinessByRptModels> dataTable = new List<BusinessByRptModels>();

            BusinessByCompute computer = new BusinessByCompute();
            // QueryBusiness returns the figures for the chosen month and also fills
            // computer.HBusinessReportsLastYearByMonth, which is why that property is read only
            // after this call.
            HSumBusinessReports result = computer.QueryBusiness("月报", selectYear, selectMonth);

            BusinessByRptModels items = new BusinessByRptModels();

            //去年数据
            if (computer.HBusinessReportsLastYearByMonth != null)
            {
                // Copies last year's figures for the same month into the Old* fields. If the
                // computer has no last-year data, these fields keep their defaults and the report
                // shows empty comparison columns.
                items.OldBusinissHandin = Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.Revenues);
                items.OldRoomRecharge = Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.RoomRevenue);
                items.OldRoomAllRecharge = Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.ThSumBusiness._full_room_fee);
                items.OldRoomHalfRecharge = Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.ThSumBusiness._half_room_fee);
                items.OldHourRoom = Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.ThSumBusiness._hour_room_fee);
                items.OldRentDiscount = Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.ThSumBusiness._discount_room_fee);
                items.OldExtraBedFee = Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.ThSumBusiness._extra_room_fee);
                items.OldRoomBar = Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.GuestRoomBar);
                items.OldMiniBar = Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.ThSumBusiness._minbar_fee);
                items.OldCateringfee = Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.ThSumBusiness._catering_fee);
                items.OldBathroomItem = Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.ThSumBusiness._bathroom_fee);
                items.OldCompensation = Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.ThSumBusiness._damages_fee);
                items.OldMeeting = Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.ThSumBusiness._meeting_fee);
                items.OldPhone = Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.ThSumBusiness._tel_fee);
                items.OldOthera = Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.ThSumBusiness._others_fee);
                items.OldGuestAccount = Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.FrontGathering);
                items.OldCash = Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.ThSumBusiness._stage_cash);
                items.OldBankCard = Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.ThSumBusiness._stage_card);
                items.OldCheck = Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.ThSumBusiness._stage_cheque);
                items.OldMemberCard = Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.ThSumBusiness._stage_member_card);
                items.OldBill = Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.ThSumBusiness._stage_ledge);
                items.OldFreeOrder = Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.ThSumBusiness._stage_free);
                items.OldVoucher = Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.ThSumBusiness._stage_voucher);
                items.OldOtherb = Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.ThSumBusiness._stage_others);
                items.OldThirdPartyCollection = Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.ThSumBusiness._third_consume);
                items.OldReceptionBanlance = Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.GuestAccount);
                items.OldCurrentPeriod = Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.GuestAccountCurr);
                items.OldOldBanlance = Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.ThSumBusiness._stage_old_balance);
                // Finance is not taken from the query; it is always 0 in both the last-year and
                // current-month columns.
                items.OldFinance = Convert.ToSingle(0);
                items.OldMemberValue = Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.MembershipValue);
                items.OldCashValue = Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.ThSumBusiness._member_cash);
                items.OldSwipeValue = Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.ThSumBusiness._member_card);
                items.OldGivingValue = Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.ThSumBusiness._member_present);
                items.OldMemberSavingComsumption = Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.MemberPrepaidConsumption);
                // The member card count is the only integer field; all money, room and rate values
                // are converted to float.
                items.OldMemberCardNum = Convert.ToInt32(computer.HBusinessReportsLastYearByMonth.ThSumBusiness._member_count);
                items.OldUnitAdvanceRecption = Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.UnitMediAdvances);
                items.OldUCash = Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.ThSumBusiness._unit_medi_cash);
                items.OldUBankCard = Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.ThSumBusiness._unit_medi_card);
                items.OldUCheck = Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.ThSumBusiness._unit_medi_cheque);
                items.OldTransferReceivable = Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.TurnReceivable);
                items.OldUnitBill = Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.ThSumBusiness._turn_receivables_unit);
                items.OldAgencyBill = Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.ThSumBusiness._turn_receivables_medi);
                items.OldReceivableBack = Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.ReceivableRecovery);
                items.OldRCarsh = Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.ThSumBusiness._receivable_recovery_cash);
                items.OldRBankCard = Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.ThSumBusiness._receivable_recovery_card);
                // The "RCheck" column combines four recovery channels: cheque, WeChat Pay, Alipay
                // and the zdy amount, with a null channel counted as 0. For example, 100 by
                // cheque, 50 by WeChat and null for the others gives 150.
                items.OldRCheck = Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.ThSumBusiness._receivable_recovery_cheque ?? 0) + Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.ThSumBusiness._receivable_recovery_wechat_pay ?? 0) + Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.ThSumBusiness._receivable_recovery_ali_pay ?? 0) + Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.ThSumBusiness._receivable_recovery_zdy ?? 0);
                items.OldRoomSalesStatistic = Convert.ToSingle(0);
                items.OldTotalRoom = Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.ThSumBusiness._all_room_total);
                items.OldRepairRoom = Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.ThSumBusiness._repair_room_total);
                items.OldForSaleRoom = Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.ThSumBusiness._available_room_total);
                items.OldSoldRoom = Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.RoomSalesNum);
                items.OldFITRoom = Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.ThSumBusiness._private_room_total);
                items.OldTeamRoom = Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.ThSumBusiness._team_room_total);
                items.OldTRentRate = Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.OccupancyOfSum);
                items.OldARentRate = Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.OccupancyOfAvailable);
                items.OldRoomChargeIncome = Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.RoomRevenue);
                items.OldAveRoomCharge = Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.AveragePrice);
                items.OldAverageYield = Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.AverageRevenue);
                items.OldAgencyCommission = Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.ThSumBusiness._commission);
                items.OldAliPay = Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.ThSumBusiness._ali_pay);
                items.OldWeChatPay = Convert.ToSingle(computer.HBusinessReportsLastYearByMonth.ThSumBusiness._wechat_pay);
            }

            // When the current-month query returns null, the row is still added but holds no date
            // range or current figures, only any last-year values.
            if (result != null)
            {
                var firstValue = HotelConnect.SearchHSysConstant(new THSysConstant() { _code = "T_HTIME" }).FirstOrDefault()?._first_value;
                //填充数据
                items.QueryDate = Convert.ToDateTime((selectYear + '-' + selectMonth + "-01 00:00:00"));
                // The period runs from the first day of the month to the day before the first of
                // the next month. For month 2 of a leap year that is day 1 to day 29. The dates
                // are then replaced by the actual business-day boundaries. A non-numeric year or
                // month text makes Convert.ToDateTime throw.
                List<DateTime> timeRange = GetBeginAndEndBusinessDate(items.QueryDate, items.QueryDate.AddMonths(1).AddDays(-1));
                items.StartTime = timeRange[0];
                items.EndTime = timeRange[1];
                items.Hotel = "营业月报";
                items.BusinissHandin = Convert.ToSingle(result.Revenues);
                items.RoomRecharge = Convert.ToSingle(result.RoomRevenue);
                items.RoomAllRecharge = Convert.ToSingle(result.ThSumBusiness._full_room_fee);
                items.RoomHalfRecharge = Convert.ToSingle(result.ThSumBusiness._half_room_fee);
                items.HourRoom = Convert.ToSingle(result.ThSumBusiness._hour_room_fee);
                items.RentDiscount = Convert.ToSingle(result.ThSumBusiness._discount_room_fee);
                items.ExtraBedFee = Convert.ToSingle(result.ThSumBusiness._extra_room_fee);
                items.RoomBar = Convert.ToSingle(result.GuestRoomBar);
                items.MiniBar = Convert.ToSingle(result.ThSumBusiness._minbar_fee);
                items.cateringBar = Convert.ToSingle(result.ThSumBusiness._catering_fee);
                items.BathroomItem = Convert.ToSingle(result.ThSumBusiness._bathroom_fee);
                items.Compensation = Convert.ToSingle(result.ThSumBusiness._damages_fee);
                items.Meeting = Convert.ToSingle(result.ThSumBusiness._meeting_fee);
                items.Phone = Convert.ToSingle(result.ThSumBusiness._tel_fee);
                items.Othera = Convert.ToSingle(result.ThSumBusiness._others_fee);
                items.GuestAccount = Convert.ToSingle(result.FrontGathering);
                items.Cash = Convert.ToSingle(result.ThSumBusiness._stage_cash);
                items.BankCard = Convert.ToSingle(result.ThSumBusiness._stage_card);
                items.Check = Convert.ToSingle(result.ThSumBusiness._stage_cheque);
                items.MemberCard = Convert.ToSingle(result.ThSumBusiness._stage_member_card);
                items.Bill = Convert.ToSingle(result.ThSumBusiness._stage_ledge);
                items.FreeOrder = Convert.ToSingle(result.ThSumBusiness._stage_free);
                items.Voucher = Convert.ToSingle(result.ThSumBusiness._stage_voucher);
                items.Otherb = Convert.ToSingle(result.ThSumBusiness._stage_others);
                items.ThirdPartyCollection = Convert.ToSingle(result.ThSumBusiness._third_consume);
                items.ReceptionBanlance = Convert.ToSingle(result.GuestAccount);
                items.CurrentPeriod = Convert.ToSingle(result.GuestAccountCurr);
                items.OldBanlance = Convert.ToSingle(result.ThSumBusiness._stage_old_balance);
                items.Finance = Convert.ToSingle(0);
                items.MemberValue = Convert.ToSingle(result.MembershipValue);
                items.CashValue = Convert.ToSingle(result.ThSumBusiness._member_cash);
                items.SwipeValue = Convert.ToSingle(result.ThSumBusiness._member_card);
                items.GivingValue = Convert.ToSingle(result.ThSumBusiness._member_present);
                items.MemberSavingComsumption = Convert.ToSingle(result.MemberPrepaidConsumption);
                items.MemberCardNum = Convert.ToInt32(result.ThSumBusiness._member_count);
                items.UnitAdvanceRecption = Convert.ToSingle(result.UnitMediAdvances);
                items.UCash = Convert.ToSingle(result.ThSumBusiness._unit_medi_cash);
                items.UBankCard = Convert.ToSingle(result.ThSumBusiness._unit_medi_card);
                items.UCheck = Convert.ToSingle(result.ThSumBusiness._unit_medi_cheque);
                items.TransferReceivable = Convert.ToSingle(result.TurnReceivable);
                items.UnitBill = Convert.ToSingle(result.ThSumBusiness._turn_receivables_unit);
                items.AgencyBill = Convert.ToSingle(result.ThSumBusiness._turn_receivables_medi);
                items.ReceivableBack = Convert.ToSingle(result.ReceivableRecovery);
                items.RCarsh = Convert.ToSingle(result.ThSumBusiness._receivable_recovery_cash);
                items.RBankCard = Convert.ToSingle(result.ThSumBusiness._receivable_recovery_card);
                // Uses the same four-channel sum as OldRCheck, adding the nullable amounts before
                // one conversion.
                items.RCheck = Convert.ToSingle((result.ThSumBusiness._receivable_recovery_cheque??0)+(result.ThSumBusiness._receivable_recovery_wechat_pay??0)+ (result.ThSumBusiness._receivable_recovery_ali_pay ?? 0) + (result.ThSumBusiness._receivable_recovery_zdy ?? 0));
                items.RoomSalesStatistic = 0;
                items.TotalRoom = Convert.ToSingle(result.ThSumBusiness._all_room_total);
                items.RepairRoom = Convert.ToSingle(result.ThSumBusiness._repair_room_total);
                items.ForSaleRoom = Convert.ToSingle(result.ThSumBusiness._available_room_total);
                items.SoldRoom = Convert.ToSingle(result.RoomSalesNum);
                items.FITRoom = Convert.ToSingle(result.ThSumBusiness._private_room_total);
                items.TeamRoom = Convert.ToSingle(result.ThSumBusiness._team_room_total);
                items.TRentRate = Convert.ToSingle(result.OccupancyOfSum);
                items.ARentRate = Convert.ToSingle(result.OccupancyOfAvailable);
                items.RoomChargeIncome = Convert.ToSingle(result.RoomRevenue);
                items.AveRoomCharge = Convert.ToSingle(result.AveragePrice);
                items.AverageYield = Convert.ToSingle(result.AverageRevenue);
                items.AgencyCommission = Convert.ToSingle(result.ThSumBusiness._commission);
                items.AliPay = Convert.ToSingle(result.ThSumBusiness._ali_pay);
                items.WeChatPay = Convert.ToSingle(result.ThSumBusiness._wechat_pay);
            }
            // The list always holds exactly one row, whichever branches above ran.
            dataTable.Add(items);

            return dataTable;
        }

        /// <summary>
        /// Returns a two-element list of [start, end]. The values are the real opening time of the
        /// earliest business day and the closing time of the latest business day recorded in the
        /// date range. Business days need not begin at midnight, so these can differ from the
        /// calendar dates passed in.
        /// </summary>
        private List<DateTime> GetBeginAndEndBusinessDate(DateTime startDate, DateTime endDate)
        {
            List<DateTime> timeRange = new List<DateTime>();
            ObservableCollection<HBusinessReports> data = HotelConnect.SearchHBusiness(new THBusiness()
            {
                _business_start_datetime = startDate.Date,
                _business_end_datetime = endDate.Date,
                _hotel_code = global::Common.CommonEnums.ReportHotelCode
            });
            // Sorted newest first, so First() is the latest business day and Last() the earliest.
            // For records on days 1 to 20, the range is day 1's start to day 20's end.
            List<HBusinessReports> cc = data.OrderByDescending(c => c.TuBusiness._business_date).ToList();
            if (cc.Count > 0)
            {
                // Value throws if a matching record has no start or end time.
                timeRange.Add(cc.Last().TuBusiness._business_start_datetime.Value);
                timeRange.Add(cc.First().TuBusiness._business_end_datetime.Value);
            }
            else
            {
                // With no business days in the range, the range falls back to yesterday's business
                // day.
                ObservableCollection<HBusinessReports> dd = HotelConnect.SearchHBusiness(new THBusiness()
                {
                    _business_date = DateTime.Now.AddDays(-1).Date,
                    _hotel_code = global::Common.CommonEnums.ReportHotelCode
                });
                if (dd.Count > 0)
                {
                    timeRange.Add(dd.First().TuBusiness._business_start_datetime.Value);
                    timeRange.Add(dd.First().TuBusiness._business_end_datetime.Value);
                }
                else
                {
                    // When neither query finds a record, the start and end are both the current
                    // time.
                    timeRange.Add(DateTime.Now);
                    timeRange.Add(DateTime.Now);
                }
            }
            return timeRange;
        }

        /// <summary>
        /// 重新绑定数据
        /// </summary>
        public void inint()
        {
            //配置查询年月
            ComBoxByMonth.Items.Clear();
            // Rebuilds both pickers from the service lists and then reloads the report. Clearing
            // first keeps repeated calls from piling up duplicate entries.
            ComBoxByYear.Items.Clear();

            ObservableCollection<string> year = HotelConnect.SelectAllYear();
            ObservableCollection<string> month = HotelConnect.SelectAllMonth();

            foreach (string i in month)
            {
                ComboBoxItem items = new ComboBoxItem() { Text = i.ToString() };
                this.ComBoxByMonth.Items.Add(items);
            }
            // The current month is inserted at the top with Value 0 and selected, so the first
            // load shows the current period. The same month may also appear again further down the
            // list.
            this.ComBoxByMonth.Items.Insert(0, new ComboBoxItem() { Text = DateTime.Now.Month.ToString(), Value = 0 });
            this.ComBoxByMonth.SelectedIndex = 0;

            foreach (string i in year)
            {
                ComboBoxItem items = new ComboBoxItem() { Text = i.ToString() };
                this.ComBoxByYear.Items.Add(items);
            }
            this.ComBoxByYear.Items.Insert(0, new ComboBoxItem() { Text = DateTime.Now.Year.ToString(), Value = 0 });
            this.ComBoxByYear.SelectedIndex = 0;
            // Reloading here makes the report follow the newly selected defaults.
            Load_Report();
        }

        //报表内链接
        private void ReportViewer_HyperLink(object sender, GrapeCity.ActiveReports.Viewer.Win.HyperLinkEventArgs e)
        {
            // The hyperlink text is a query string of key=value pairs. ChildrenReportName picks
            // the child layout, and the other keys can fill child parameters or select the detail
            // data.
            string url = e.HyperLink.ToString();

            Dictionary<Object, Object> hyperLink = HyperLinkToDictionary(url);
            // Stored in a field because getDataSource runs later, when the child viewer asks for
            // data, and must know which list to give.
            this.childrenRptName = hyperLink["ChildrenReportName"].ToString();

            string childrenRptFileName = CurrentFileLocation + childrenRptName + ".rdlx";
            PageReport report = new PageReport(new FileInfo(childrenRptFileName));
            PageDocument document = new PageDocument(report);
            document.LocateDataSource += getDataSource;

            // Copies each link value whose key matches a child parameter name into that
            // parameter's values. Child parameters with no matching key are left unchanged.
            for (int index = 0; index < report.Report.ReportParameters.Count; index++)
            {
                string parameterName = report.Report.ReportParameters[index].Name;
                if (hyperLink.ContainsKey(parameterName))
                {
                    report.Report.ReportParameters[index].DefaultValue.Values.Add(hyperLink[parameterName].ToString());
                }
            }
            // Marks the click as handled, so the viewer's own hyperlink action does not run as
            // well.
            e.Handled = true;
            // The lists are cleared so that rows from an earlier drill-down never appear in this
            // one.
            result.Clear();
            unitResult.Clear();
            if ("BusinessChildrenRpt".Equals(childrenRptName))
            {
                // Business_Type may list several types separated by commas. Each type is queried
                // on its own within StartTime to EndTime, and the results are appended. For "1,2",
                // two queries run and both result sets are combined.
                string businessTypes = hyperLink["Business_Type"].ToString();
                foreach (string businessType in businessTypes.Split(','))
                {
                    result.AddRange(HotelConnect.QueryHAccountsPage(new THAccounts()
                    {
                        _business_type = businessType,
                        _consume_time = Convert.ToDateTime(hyperLink["StartTime"].ToString()),
                        _consume_time2 = Convert.ToDateTime(hyperLink["EndTime"].ToString()),
                        _hotel_code = global::Common.CommonEnums.ReportHotelCode
                    }, null).List.ToList());
                }
            }
            else if ("BusinessUnitChildrenRpt".Equals(childrenRptName))
            {
                // A single criteria dictionary is reused for every type. Only BusinessType is
                // overwritten on each pass, while the hotel code and the time window stay the
                // same.
                Dictionary<Object, Object> data = new Dictionary<Object, Object>();
                data.Add("HotelCode", global::Common.CommonEnums.ReportHotelCode);
                data.Add("StartCreateTime", Convert.ToDateTime(hyperLink["StartTime"].ToString()));
                data.Add("EndCreateTime", Convert.ToDateTime(hyperLink["EndTime"].ToString()));
                data.Add("BusinessType", string.Empty);
                string businessType = hyperLink["Business_Type"].ToString();
                foreach (string cc in businessType.Split(','))
                {
                    data["BusinessType"] = cc;
                    unitResult.AddRange(HotelConnect.QueryHUnitAccountPage(data, null).List.ToList());
                }
            }

            // The modal child window is shown only when some detail rows were found. It is owned
            // by the main window. Otherwise the shared message event reports that there is nothing
            // to view.
            if (result.Count > 0 || unitResult.Count > 0)
            {
                ChildrenRpt rpt = new ChildrenRpt();
                rpt.Children_ReportViewer.LoadDocument(document);
                rpt.Owner = Application.Current.MainWindow;
                rpt.ShowDialog();
            }
            else
            {
                global::Common.Event.CustomShowMessage.ShowMessageEventHandler showMessageHandler = global::Common.Event.CustomShowMessage.ShowMessage;
                //触发调用消息事件
                global::Common.Event.EventHandlerArgs myArgs = new global::Common.Event.EventHandlerArgs();
                myArgs.Message = "无数据查看！";
                showMessageHandler(null, myArgs);
            }
        }

        /// <summary>
        /// Supplies the child document's data from the list chosen by childrenRptName. For any
        /// other child name, Data is left unset.
        /// </summary>
        private void getDataSource(object sender, LocateDataSourceEventArgs args)
        {
            if ("BusinessChildrenRpt".Equals(childrenRptName))
            {
                args.Data = result;
            }
            else if ("BusinessUnitChildrenRpt".Equals(childrenRptName))
            {
                args.Data = unitResult;
            }
        }

        /// <summary>
        /// Splits on '&amp;' and then on '=' with no decoding. For example,
        /// "ChildrenReportName=BusinessChildrenRpt&amp;Business_Type=1,2" gives two entries, with
        /// Business_Type set to "1,2". Keys are stored as strings, so lookups with string literals
        /// match.
        /// </summary>
        public Dictionary<Object, Object> HyperLinkToDictionary(String hyperLink)
        {
            Dictionary<Object, Object> result = new Dictionary<Object, Object>();
            string[] urlString = hyperLink.Split('&');
            foreach (string kvString in urlString)
            {
                string[] kv = kvString.Split('=');
                // A pair without '=' throws IndexOutOfRangeException, text after a second '=' is
                // dropped, and a repeated key makes Add throw ArgumentException.
                result.Add(kv[0], kv[1]);
            }
            return result;
        }

        //导出excel
        private void Export_Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Uses the Windows Forms save dialog. The suggested file name matches the report
                // title.
                System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
                saveFileDialog.Filter = "*.xls|.xls";
                saveFileDialog.FileName = "营业月报";
                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    ExcelRenderingExtensionSettings settings = new ExcelRenderingExtensionSettings();
                    settings.FileFormat = FileFormat.Xls;
                    settings.MultiSheet = false;
                    ExcelRenderingExtension extension = new ExcelRenderingExtension();
                    // The file stream provider takes a folder and a base name, so the chosen path
                    // is split into its parent folder and its name without the extension.
                    GrapeCity.ActiveReports.Rendering.IO.FileStreamProvider streamProvider = new GrapeCity.ActiveReports.Rendering.IO.FileStreamProvider(new DirectoryInfo(saveFileDialog.FileName).Parent, Path.GetFileNameWithoutExtension(new DirectoryInfo(saveFileDialog.FileName).Name));

                    // Renders the main monthly document, not a drill-down child, as a single-sheet
                    // XLS.
                    document.Render(extension, streamProvider, settings.GetSettings());
                    System.Windows.MessageBox.Show("文件已经成功导出！");
                }
            }
            catch (Exception)
            {
                // Any failure in the dialog, in setup or in rendering ends here with one general
                // message, and the exception details are not kept.
                System.Windows.MessageBox.Show("导出文件错误请检查相关设置！");
            }
        }

        //配置查询下拉项
        public class ComboBoxItem
        {
            /// <summary>
            /// The label shown in the pickers; load_data reads it back through the combo box's
            /// Text. Because this nested class is declared inside the control, the name
            /// ComboBoxItem in this file refers to it rather than to any imported type of the same
            /// name.
            /// </summary>
            public string Text
            {
                get;
                set;
            }

            /// <summary>
            /// Set only on the inserted current-period entries, as 0; it is null on entries that
            /// come from the service lists.
            /// </summary>
            public object Value
            {
                get;
                set;
            }

            /// <summary>
            /// Returns Text so the combo box displays the plain year or month string, and that
            /// string is what ends up in its Text.
            /// </summary>
            public override string ToString()
            {
                return Text;
            }
        }
    }
}
