/*
 * A WPF user control shows a daily business report in an ActiveReports page viewer, and lets the
 * user drill down into account detail reports. The constructor loads the main report file, hooks
 * its data request to OnLocateDataSource, reads the hotel name, and calls init, which picks
 * yesterday's date and loads the report. When the viewer asks for data, load_data builds one
 * report row from the selected day's figures and the same day last year. A hyperlink click parses
 * the link's query string, fills the shared result or unitResult list, and opens a child report
 * that reads that list through getDataSource. Export renders the main document to an .xls file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Model.HotelModels;
using Reports.ReportModels;
using Reports.Common;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Viewer.Win;
using Model.ServiceConnect;
using Model.HotelService;
using Common;
using Common.Event;

namespace Reports.View
{
    public partial class BusinessByDay : UserControl
    {
        //报表所在路径
        private string CurrentFileLocation = AppDomain.CurrentDomain.BaseDirectory + "Reports\\AR\\";
        //DataSource Value
        private List<Accounts> result = new List<Accounts>();
        /// <summary>
        /// Rows for the two drill-down reports; ReportViewer_HyperLink clears and refills them on
        /// each click, and getDataSource hands one of them to the child report.
        /// </summary>
        private List<AClearingModel> unitResult = new List<AClearingModel>();

        /// <summary>
        /// The main report document; the viewer, the data handler and the Excel export all work on
        /// this same instance.
        /// </summary>
        private PageDocument document;
        private PageReport report;
        private string hotelName = string.Empty;
        /// <summary>
        /// Set by ReportViewer_HyperLink before the child report is shown; getDataSource reads it
        /// to choose between result and unitResult.
        /// </summary>
        private string childrenRptName = string.Empty;

        /// <summary>
        /// 指定页面地址
        /// </summary>
        public BusinessByDay()
        {
            InitializeComponent();
            // The report definition is read from the Reports\AR folder under the application base
            // directory, so the .rdlx file must ship there.
            report = new PageReport(new System.IO.FileInfo(CurrentFileLocation + "BusinessDayRpt.rdlx"));
            document = new PageDocument(report);
            // The handler is attached before init runs, so the first load already gets its data
            // from load_data.
            document.LocateDataSource += OnLocateDataSource; //生成数据源

            // LINQ First throws InvalidOperationException if the hotel search returns no rows, so
            // construction fails when the report hotel code matches no hotel.
            hotelName = HotelConnect.SearchHHotel(new THHotel() { _hotel_code = CommonEnums.ReportHotelCode }).First()._name;
            // Runs after the hotel name is known, because Load_Report passes that name into the
            // report's first parameter.
            init();
        }

        /// <summary>
        /// 预览CLICK事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            // The preview button reloads the report, so load_data runs again with the date
            // currently picked.
            Load_Report();
        }

        /// <summary>
        /// 点击Button预览
        /// </summary>
        private void Load_Report()
        {
            // The hotel name goes into the first report parameter by index. Each call appends it
            // to that parameter's default values without clearing what is already there.
            report.Report.ReportParameters[0].DefaultValue.Values.Add(hotelName);
            // Loading the document makes the report ask for its data, and OnLocateDataSource
            // answers with a fresh load_data result each time.
            ReportViewer.LoadDocument(document);
        }
        /// <summary>
        /// 生成数据源
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnLocateDataSource(object sender, LocateDataSourceEventArgs args)
        {
            // The report receives a list that always holds exactly one BusinessByRptModels row.
            args.Data = load_data();
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        /// <returns></returns>
        private Object load_data()
        {
            // Falls back to the current time when no date is picked.
            DateTime selectedDateValue = DateTime.Now;
            // Dispatcher.Invoke runs synchronously on the date picker's thread, so
            // selectedDateValue holds the picked value before the query below uses it, even when
            // the data request comes from another thread.
            SelectDates.Dispatcher.Invoke(new Action(() =>
            {
                if (SelectDates.SelectedDate != null)
                {
                    selectedDateValue = SelectDates.SelectedDate.Value;
                }               
            }));
            //选择时间创建 list
            List<BusinessByRptModels> list = new List<BusinessByRptModels>();
            // old_list serves two purposes: it runs the query, and it holds last year's figures
            // afterwards in HBusinessReportsLastYearByday.
            BusinessByCompute old_list = new BusinessByCompute();
            
            //查询方法
            HBusinessReports business = old_list.QueryDays("日报", selectedDateValue);

            // The single output row. Fields from a block that is skipped keep their default
            // values, so a missing day still yields one row.
            BusinessByRptModels bm = new BusinessByRptModels();
            #region 去年营业日报表数据
            // When there is no data for the same day last year, every Old* field keeps its default
            // value.
            if (old_list.HBusinessReportsLastYearByday != null)
            {
                // Each figure is converted to float for the report model, so values that are
                // decimal in the source lose precision beyond float.
                bm.OldBusinissHandin = Convert.ToSingle(old_list.HBusinessReportsLastYearByday.Revenues);
                bm.OldRoomRecharge = Convert.ToSingle(old_list.HBusinessReportsLastYearByday.RoomRevenue);
                bm.OldRoomAllRecharge = Convert.ToSingle(old_list.HBusinessReportsLastYearByday.TuBusiness._full_room_fee);
                bm.OldRoomHalfRecharge = Convert.ToSingle(old_list.HBusinessReportsLastYearByday.TuBusiness._half_room_fee);
                bm.OldHourRoom = Convert.ToSingle(old_list.HBusinessReportsLastYearByday.TuBusiness._hour_room_fee);
                bm.OldRentDiscount = Convert.ToSingle(old_list.HBusinessReportsLastYearByday.TuBusiness._discount_room_fee);
                bm.OldExtraBedFee = Convert.ToSingle(old_list.HBusinessReportsLastYearByday.TuBusiness._extra_room_fee);
                bm.OldRoomBar = Convert.ToSingle(old_list.HBusinessReportsLastYearByday.GuestRoomBar);
                bm.OldMiniBar = Convert.ToSingle(old_list.HBusinessReportsLastYearByday.TuBusiness._minbar_fee);
                bm.OldCateringfee = Convert.ToSingle(old_list.HBusinessReportsLastYearByday.TuBusiness._catering_fee);
                bm.OldBathroomItem = Convert.ToSingle(old_list.HBusinessReportsLastYearByday.TuBusiness._bathroom_fee);
                bm.OldCompensation = Convert.ToSingle(old_list.HBusinessReportsLastYearByday.TuBusiness._damages_fee);
                bm.OldMeeting = Convert.ToSingle(old_list.HBusinessReportsLastYearByday.TuBusiness._meeting_fee);
                bm.OldPhone = Convert.ToSingle(old_list.HBusinessReportsLastYearByday.TuBusiness._tel_fee);
                bm.OldOthera = Convert.ToSingle(old_list.HBusinessReportsLastYearByday.TuBusiness._others_fee);
                bm.OldGuestAccount = Convert.ToSingle(old_list.HBusinessReportsLastYearByday.FrontGathering);
                bm.OldCash = Convert.ToSingle(old_list.HBusinessReportsLastYearByday.TuBusiness._stage_cash);
                bm.OldBankCard = Convert.ToSingle(old_list.HBusinessReportsLastYearByday.TuBusiness._stage_card);
                bm.OldCheck = Convert.ToSingle(old_list.HBusinessReportsLastYearByday.TuBusiness._stage_cheque);
                bm.OldMemberCard = Convert.ToSingle(old_list.HBusinessReportsLastYearByday.TuBusiness._stage_member_card);
                bm.OldBill = Convert.ToSingle(old_list.HBusinessReportsLastYearByday.TuBusiness._stage_ledge);
                bm.OldFreeOrder = Convert.ToSingle(old_list.HBusinessReportsLastYearByday.TuBusiness._stage_free);
                bm.OldVoucher = Convert.ToSingle(old_list.HBusinessReportsLastYearByday.TuBusiness._stage_voucher);
                bm.OldOtherb = Convert.ToSingle(old_list.HBusinessReportsLastYearByday.TuBusiness._stage_others);
                bm.OldThirdPartyCollection = Convert.ToSingle(old_list.HBusinessReportsLastYearByday.TuBusiness._third_consume);
                bm.OldReceptionBanlance = Convert.ToSingle(old_list.HBusinessReportsLastYearByday.GuestAccount);
                bm.OldCurrentPeriod = Convert.ToSingle(old_list.HBusinessReportsLastYearByday.GuestAccountCurr);
                bm.OldOldBanlance = Convert.ToSingle(old_list.HBusinessReportsLastYearByday.TuBusiness._stage_old_balance);
                // The last-year finance figure is always zero. No source field feeds it.
                bm.OldFinance = Convert.ToSingle(0);
                bm.OldMemberValue = Convert.ToSingle(old_list.HBusinessReportsLastYearByday.MembershipValue);
                bm.OldCashValue = Convert.ToSingle(old_list.HBusinessReportsLastYearByday.TuBusiness._member_cash);
                bm.OldSwipeValue = Convert.ToSingle(old_list.HBusinessReportsLastYearByday.TuBusiness._member_card);
                bm.OldGivingValue = Convert.ToSingle(old_list.HBusinessReportsLastYearByday.TuBusiness._member_present);
                bm.OldMemberSavingComsumption = Convert.ToSingle(old_list.HBusinessReportsLastYearByday.MemberPrepaidConsumption);
                // The member card count is the only last-year figure converted to int rather than
                // float.
                bm.OldMemberCardNum = Convert.ToInt32(old_list.HBusinessReportsLastYearByday.TuBusiness._member_count);
                bm.OldUnitAdvanceRecption = Convert.ToSingle(old_list.HBusinessReportsLastYearByday.UnitMediAdvances);
                bm.OldUCash = Convert.ToSingle(old_list.HBusinessReportsLastYearByday.TuBusiness._unit_medi_cash);
                bm.OldUBankCard = Convert.ToSingle(old_list.HBusinessReportsLastYearByday.TuBusiness._unit_medi_card);
                bm.OldUCheck = Convert.ToSingle(old_list.HBusinessReportsLastYearByday.TuBusiness._unit_medi_cheque);
                bm.OldTransferReceivable = Convert.ToSingle(old_list.HBusinessReportsLastYearByday.TurnReceivable);
                bm.OldUnitBill = Convert.ToSingle(old_list.HBusinessReportsLastYearByday.TuBusiness._turn_receivables_unit);
                bm.OldAgencyBill = Convert.ToSingle(old_list.HBusinessReportsLastYearByday.TuBusiness._turn_receivables_medi);
                bm.OldReceivableBack = Convert.ToSingle(old_list.HBusinessReportsLastYearByday.ReceivableRecovery);
                bm.OldRCarsh = Convert.ToSingle(old_list.HBusinessReportsLastYearByday.TuBusiness._receivable_recovery_cash);
                bm.OldRBankCard = Convert.ToSingle(old_list.HBusinessReportsLastYearByday.TuBusiness._receivable_recovery_card);
                // The last-year "cheque" recovery line also includes WeChat, Alipay and zdy
                // recoveries. For example, 100 + 50 + 30 + 0 gives 180.
                bm.OldRCheck = Convert.ToSingle(old_list.HBusinessReportsLastYearByday.TuBusiness._receivable_recovery_cheque) + Convert.ToSingle(old_list.HBusinessReportsLastYearByday.TuBusiness._receivable_recovery_wechat_pay) + Convert.ToSingle(old_list.HBusinessReportsLastYearByday.TuBusiness._receivable_recovery_ali_pay) + Convert.ToSingle(old_list.HBusinessReportsLastYearByday.TuBusiness._receivable_recovery_zdy);
                // The last-year room sales statistic is a fixed zero.
                bm.OldRoomSalesStatistic = Convert.ToSingle(0);
                bm.OldTotalRoom = Convert.ToSingle(old_list.HBusinessReportsLastYearByday.TuBusiness._all_room_total);
                bm.OldRepairRoom = Convert.ToSingle(old_list.HBusinessReportsLastYearByday.TuBusiness._repair_room_total);
                bm.OldForSaleRoom = Convert.ToSingle(old_list.HBusinessReportsLastYearByday.TuBusiness._available_room_total);
                bm.OldSoldRoom = Convert.ToSingle(old_list.HBusinessReportsLastYearByday.RoomSalesNum);
                bm.OldFITRoom = Convert.ToSingle(old_list.HBusinessReportsLastYearByday.TuBusiness._private_room_total);
                bm.OldTeamRoom = Convert.ToSingle(old_list.HBusinessReportsLastYearByday.TuBusiness._team_room_total);
                bm.OldTRentRate = Convert.ToSingle(old_list.HBusinessReportsLastYearByday.OccupancyOfSum);
                bm.OldARentRate = Convert.ToSingle(old_list.HBusinessReportsLastYearByday.OccupancyOfAvailable);
                bm.OldRoomChargeIncome = Convert.ToSingle(old_list.HBusinessReportsLastYearByday.RoomRevenue);
                bm.OldAveRoomCharge = Convert.ToSingle(old_list.HBusinessReportsLastYearByday.AveragePrice);
                bm.OldAverageYield = Convert.ToSingle(old_list.HBusinessReportsLastYearByday.AverageRevenue);
                bm.OldAgencyCommission = Convert.ToSingle(old_list.HBusinessReportsLastYearByday.TuBusiness._commission);
                bm.OldAliPay = Convert.ToSingle(old_list.HBusinessReportsLastYearByday.TuBusiness._ali_pay);
                bm.OldWeChatPay = Convert.ToSingle(old_list.HBusinessReportsLastYearByday.TuBusiness._wechat_pay);

            }
            #endregion
            // When the selected day has no report, the current-day fields, including QueryDate,
            // StartTime and EndTime, keep their defaults.
            if (business != null)
            {
                #region 当天营业日报数据             
                // Each date goes through ToString and back through DateTime.Parse, which uses the
                // current culture; a null source date becomes the current time.
                bm.QueryDate = business.TuBusiness._business_date != null ? DateTime.Parse(business.TuBusiness._business_date.ToString()) : DateTime.Now;
                bm.StartTime = business.TuBusiness._business_start_datetime != null ? DateTime.Parse(business.TuBusiness._business_start_datetime.ToString()) : DateTime.Now;
                bm.EndTime = business.TuBusiness._business_end_datetime != null ? DateTime.Parse(business.TuBusiness._business_end_datetime.ToString()) : DateTime.Now;
                // Hotel holds a fixed report title, not the hotel name. The name reaches the
                // report through the first parameter in Load_Report.
                bm.Hotel = "营业日报";
                bm.BusinissHandin = Convert.ToSingle(business.Revenues);
                bm.RoomRecharge = Convert.ToSingle(business.RoomRevenue);
                bm.RoomAllRecharge = Convert.ToSingle(business.TuBusiness._full_room_fee);
                bm.RoomHalfRecharge = Convert.ToSingle(business.TuBusiness._half_room_fee);
                bm.HourRoom = Convert.ToSingle(business.TuBusiness._hour_room_fee);
                bm.RentDiscount = Convert.ToSingle(business.TuBusiness._discount_room_fee);
                bm.ExtraBedFee = Convert.ToSingle(business.TuBusiness._extra_room_fee);
                bm.RoomBar = Convert.ToSingle(business.GuestRoomBar);
                bm.MiniBar = Convert.ToSingle(business.TuBusiness._minbar_fee);
                bm.cateringBar = Convert.ToSingle(business.TuBusiness._catering_fee);
                bm.BathroomItem = Convert.ToSingle(business.TuBusiness._bathroom_fee);
                bm.Compensation = Convert.ToSingle(business.TuBusiness._damages_fee);
                bm.Meeting = Convert.ToSingle(business.TuBusiness._meeting_fee);
                bm.Phone = Convert.ToSingle(business.TuBusiness._tel_fee);
                bm.Othera = Convert.ToSingle(business.TuBusiness._others_fee);
                bm.GuestAccount = Convert.ToSingle(business.FrontGathering);
                bm.Cash = Convert.ToSingle(business.TuBusiness._stage_cash);
                bm.BankCard = Convert.ToSingle(business.TuBusiness._stage_card);
                bm.Check = Convert.ToSingle(business.TuBusiness._stage_cheque);
                bm.MemberCard = Convert.ToSingle(business.TuBusiness._stage_member_card);
                bm.Bill = Convert.ToSingle(business.TuBusiness._stage_ledge);
                bm.FreeOrder = Convert.ToSingle(business.TuBusiness._stage_free);
                bm.Voucher = Convert.ToSingle(business.TuBusiness._stage_voucher);
                bm.Otherb = Convert.ToSingle(business.TuBusiness._stage_others);
                bm.ThirdPartyCollection = Convert.ToSingle(business.TuBusiness._third_consume);
                bm.ReceptionBanlance = Convert.ToSingle(business.GuestAccount);
                bm.CurrentPeriod = Convert.ToSingle(business.GuestAccountCurr);
                bm.OldBanlance = Convert.ToSingle(business.TuBusiness._stage_old_balance);
                // The current-day finance figure is always zero, as it is for last year.
                bm.Finance = Convert.ToSingle(0);
                bm.MemberValue = Convert.ToSingle(business.MembershipValue);
                bm.CashValue = Convert.ToSingle(business.TuBusiness._member_cash);
                bm.SwipeValue = Convert.ToSingle(business.TuBusiness._member_card);
                bm.GivingValue = Convert.ToSingle(business.TuBusiness._member_present);
                bm.MemberSavingComsumption = Convert.ToSingle(business.MemberPrepaidConsumption);
                // The member count is converted to int, matching the last-year field.
                bm.MemberCardNum = Convert.ToInt32(business.TuBusiness._member_count);
                bm.UnitAdvanceRecption = Convert.ToSingle(business.UnitMediAdvances);
                bm.UCash = Convert.ToSingle(business.TuBusiness._unit_medi_cash);
                bm.UBankCard = Convert.ToSingle(business.TuBusiness._unit_medi_card);
                bm.UCheck = Convert.ToSingle(business.TuBusiness._unit_medi_cheque);
                bm.TransferReceivable = Convert.ToSingle(business.TurnReceivable);
                bm.UnitBill = Convert.ToSingle(business.TuBusiness._turn_receivables_unit);
                bm.AgencyBill = Convert.ToSingle(business.TuBusiness._turn_receivables_medi);
                bm.ReceivableBack = Convert.ToSingle(business.ReceivableRecovery);
                bm.RCarsh = Convert.ToSingle(business.TuBusiness._receivable_recovery_cash);
                bm.RBankCard = Convert.ToSingle(business.TuBusiness._receivable_recovery_card);
                // As for last year, RCheck combines cheque, WeChat, Alipay and zdy recoveries into
                // one number.
                bm.RCheck = Convert.ToSingle(business.TuBusiness._receivable_recovery_cheque) + Convert.ToSingle(business.TuBusiness._receivable_recovery_wechat_pay) + Convert.ToSingle(business.TuBusiness._receivable_recovery_ali_pay) + Convert.ToSingle(business.TuBusiness._receivable_recovery_zdy);
                bm.RoomSalesStatistic = (float)0;
                bm.TotalRoom = Convert.ToSingle(business.TuBusiness._all_room_total);
                bm.RepairRoom = Convert.ToSingle(business.TuBusiness._repair_room_total);
                bm.ForSaleRoom = Convert.ToSingle(business.TuBusiness._available_room_total);
                bm.SoldRoom = Convert.ToSingle(business.RoomSalesNum);
                bm.FITRoom = Convert.ToSingle(business.TuBusiness._private_room_total);
                bm.TeamRoom = Convert.ToSingle(business.TuBusiness._team_room_total);
                bm.TRentRate = Convert.ToSingle(business.OccupancyOfSum);
                bm.ARentRate = Convert.ToSingle(business.OccupancyOfAvailable);
                // RoomChargeIncome and RoomRecharge both come from RoomRevenue, so the two always
                // show the same value.
                bm.RoomChargeIncome = Convert.ToSingle(business.RoomRevenue);
                bm.AveRoomCharge = Convert.ToSingle(business.AveragePrice);
                bm.AverageYield = Convert.ToSingle(business.AverageRevenue);
                bm.AgencyCommission = Convert.ToSingle(business.TuBusiness._commission);
                bm.AliPay = Convert.ToSingle(business.TuBusiness._ali_pay);
                bm.WeChatPay = Convert.ToSingle(business.TuBusiness._wechat_pay);     
                #endregion
            }         
            // The list always holds exactly one row, whichever of the two blocks ran.
            list.Add(bm);
            return list;
        }
        /// <summary>
        /// 初始化数据
        /// </summary>
        public void init()
        {
            // The report opens on yesterday's date by default.
            SelectDates.SelectedDate = DateTime.Now.AddDays(-1);
            Load_Report();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {          
            // The report loads again when the control is shown, so load_data runs a second time
            // after the load in the constructor's init.
            Load_Report();                               
        }

        private void ReportViewer_HyperLink(object sender, GrapeCity.ActiveReports.Viewer.Win.HyperLinkEventArgs e)
        {
            // The link text is a query string such as
            // ChildrenReportName=BusinessChildrenRpt&StartTime=...&EndTime=...&Business_Type=A,B.
            // A missing ChildrenReportName key throws KeyNotFoundException.
            string hyperLinkValue = e.HyperLink.ToString();
            Dictionary<Object, Object> dic = HyperLinkToDictionary(hyperLinkValue);
            childrenRptName = dic["ChildrenReportName"].ToString();
            // The child report file is found by the name taken from the link, in the same folder
            // as the main report.
            string urlPath = CurrentFileLocation + childrenRptName + ".rdlx";             
            PageReport childrenReport = new PageReport(new System.IO.FileInfo(urlPath));
            PageDocument childrenDocument = new PageDocument(childrenReport);
            // The child document gets its rows through getDataSource, which reads the lists filled
            // below, so they must be filled before the child is shown.
            childrenDocument.LocateDataSource += getDataSource;           
            // Only report parameters whose names also appear as link keys get a value. Other
            // parameters keep their defaults, and extra link keys are ignored.
            for (int i = 0; i < childrenReport.Report.ReportParameters.Count; i++)
            {
                string paramName = childrenReport.Report.ReportParameters[i].Name;             
                if (dic.ContainsKey(paramName))
                {
                    childrenReport.Report.ReportParameters[i].DefaultValue.Values.Add(dic[paramName].ToString());
                }              
            }
            // Marking the event handled stops the viewer from acting on the link itself.
            e.Handled = true;
            // Both lists are cleared so rows from an earlier drill-down cannot appear in this one.
            result.Clear();
            unitResult.Clear();
            //获取跳转报表名
            if ("BusinessChildrenRpt".Equals(childrenRptName))
            {
                // Business_Type may list several types separated by commas. Each type gets its own
                // account query, and the results are concatenated; for example "A,B" runs two
                // queries.
                string business_types = dic["Business_Type"].ToString();
                foreach (string business_type in business_types.Split(','))
                {                   
                        result.AddRange(
                                   HotelConnect.QueryHAccountsPage(new THAccounts()
                                   {
                                       _business_type = business_type,                                       
                                       _consume_time = Convert.ToDateTime(dic["StartTime"].ToString()),
                                       _consume_time2 = Convert.ToDateTime(dic["EndTime"].ToString()),                                                                             
                                       _hotel_code = CommonEnums.ReportHotelCode
                                   }, null).List);                                                          
                }
      
            }
            else if ("BusinessUnitChildrenRpt".Equals(childrenRptName))
            {
                // One parameter dictionary is reused across the loop; only BusinessType changes
                // per query, and the hotel code and time range stay the same.
                Dictionary<object, object> parms = new Dictionary<object, object>();
                parms.Add("HotelCode", CommonEnums.ReportHotelCode);
                parms.Add("StartCreateTime", Convert.ToDateTime(dic["StartTime"].ToString()));
                parms.Add("EndCreateTime", Convert.ToDateTime(dic["EndTime"].ToString()));
                parms.Add("BusinessType", string.Empty);
                string business_types = dic["Business_Type"].ToString();
                foreach (string business_type in business_types.Split(','))
                {
                    // The indexer replaces the empty placeholder added above, so no duplicate-key
                    // error occurs.
                    parms["BusinessType"] = business_type;
                    unitResult.AddRange(
                               HotelConnect.QueryHUnitAccountPage(parms, null).List);
                }
            }
            // A link naming any other child report fills neither list, so the user gets the
            // no-data message instead of a window.
            if (result.Count > 0 || unitResult.Count > 0)
            {
                ChildrenRpt child = new ChildrenRpt();
                // The modal dialog shows the child document, which reads result or unitResult
                // while those still hold this click's rows.
                child.Children_ReportViewer.LoadDocument(childrenDocument);                
                // The main window is set as owner so the modal dialog stays in front of it.
                child.Owner = Application.Current.MainWindow;
                child.ShowDialog();
            }
            else
            {
                // Shown when the queries return no rows, so an empty child report window is never
                // opened.
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "无数据查看！" });
            }


        }
        /// <summary>
        /// Supplies data to the child report: result for account details and unitResult for unit
        /// accounts. For any other report name, args.Data is left unset.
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
        /// 分割超链接获取参数名与参数值
        /// </summary>
        /// <param name="hyperLink"></param>
        /// <returns></returns>
        public Dictionary<Object, Object> HyperLinkToDictionary(string hyperLink)
        {
            // Keys and values are kept as strings inside object slots; lookups with string keys
            // still match because string compares by value.
            Dictionary<Object, Object> dic = new Dictionary<Object, Object>();
            // No URL decoding is done. "a=1&b=2" becomes {a: "1", b: "2"}. A value containing '='
            // keeps only the part before the second '='.
            string[] strArray = hyperLink.Split('&');
            foreach (string s in strArray)
            {
                string[] strArray2 = s.Split('=');
                // A pair without '=' throws IndexOutOfRangeException, and a repeated key makes
                // Dictionary.Add throw ArgumentException.
                dic.Add(strArray2[0], strArray2[1]);
            }
            return dic;
        }

        private void Export_Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The WinForms save dialog is used from WPF; its DialogResult is checked against
                // the WinForms enum.
                var saveFileDialog = new System.Windows.Forms.SaveFileDialog();
                // The single filter entry shows the label *.xls with the pattern .xls.
                saveFileDialog.Filter = "*.xls|.xls";
                saveFileDialog.FileName = "营业日报";
                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    var xlsSettingEx = new GrapeCity.ActiveReports.Export.Excel.Page.ExcelRenderingExtensionSettings();
                    xlsSettingEx.FileFormat = GrapeCity.ActiveReports.Export.Excel.Page.FileFormat.Xls;
                    // MultiSheet false puts all report pages on one worksheet.
                    xlsSettingEx.MultiSheet = false;
                    GrapeCity.ActiveReports.Export.Excel.Page.ExcelRenderingExtension ext = new GrapeCity.ActiveReports.Export.Excel.Page.ExcelRenderingExtension();
                    // The provider gets the parent folder of the chosen path and the file name
                    // with its extension stripped, so the renderer names the output file itself.
                    GrapeCity.ActiveReports.Rendering.IO.FileStreamProvider xlsFilePath = new GrapeCity.ActiveReports.Rendering.IO.FileStreamProvider(new System.IO.DirectoryInfo(saveFileDialog.FileName).Parent, System.IO.Path.GetFileNameWithoutExtension(new System.IO.DirectoryInfo(saveFileDialog.FileName).Name));
                    // Exports the main report document only, not an open drill-down report.
                    this.document.Render(ext, xlsFilePath, xlsSettingEx.GetSettings());
                    MessageBox.Show("文件已经成功导出！");
                }
            }
            catch (Exception)
            {
                // Any failure in the dialog or the rendering ends up here with one generic
                // message, and the exception details are not shown.
                MessageBox.Show("导出文件错误请检查相关设置！");
            }
        }

    }
}
