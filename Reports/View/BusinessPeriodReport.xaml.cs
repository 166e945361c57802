/*
 * A WPF user control that shows a business report for a chosen date range, built from the page
 * report BusinessDayRpt.rdlx in the Reports\AR folder under the application base directory. The
 * constructor builds the report and its document and hooks up the data handler. It then looks up
 * the hotel name and calls Init, which sets the default dates and loads the report. Each time the
 * viewer needs data, load_data reads the two date pickers and has BusinessByCompute work out the
 * range's figures. It copies them into a single model row, filling the Old* fields from its
 * HBusinessReportPeriodLastYear result. Clicking a report hyperlink parses the link's name=value
 * pairs, opens the named child report in a modal window and fills result or unitResult from
 * account queries; the child's data handler picks a list using the shared field childrenRptName.
 * Export renders the main document to an Excel 97 .xls file.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Telerik.Windows.Controls;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Document;
using Model.HotelModels;
using GrapeCity.ActiveReports.Expressions;
using System.Windows;
using GrapeCity.ActiveReports.Viewer.Win;
using Common.Event;
using Model.HotelService;
using Model.ServiceConnect;
using System.Windows.Controls;
using ChildrnReports = Reports.View.ChildrenRpt;
using System.Windows.Forms;

namespace Reports.View
{
    /// <summary>
    /// 营业时间段报表查询
    /// </summary>


    public partial class BusinessPeriodReport : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Main document, used both by Load_Report for the viewer and by Export_Button_Click for
        /// rendering; its LocateDataSource handler is attached once in the constructor, so every
        /// load or render builds the data again through load_data.
        /// </summary>
        private PageDocument document;
        /// <summary>
        /// Template for the main report; Load_Report adds the hotel name to its first parameter's
        /// default values.
        /// </summary>
        private PageReport report;
        //列报子报表文件的位置
        private string CurrentFileLocation = AppDomain.CurrentDomain.BaseDirectory + @"Reports\AR\";

        /// <summary>
        /// Account rows for the child report BusinessChildrenRpt; cleared and refilled on every
        /// hyperlink click and handed to the child document by getDataSource.
        /// </summary>
        List<Accounts> result = new List<Accounts>();
        /// <summary>
        /// Unit account rows for the child report BusinessUnitChildrenRpt, with the same lifetime
        /// as result.
        /// </summary>
        List<AClearingModel> unitResult = new List<AClearingModel>();

        /// <summary>
        /// Looked up once in the constructor and passed to the report as a parameter, not as a data
        /// field.
        /// </summary>
        string hotelName = string.Empty;
        public BusinessPeriodReport()
        {
            // Must run before Init, which sets BeginDate, EndDate and loads ReportViewer, all of
            // them controls created here.
            InitializeComponent();
            //获取报表文件地址，其中的"rdlx"需自行设计报表更改
            report = new PageReport(new FileInfo(CurrentFileLocation + "BusinessDayRpt.rdlx"));
            //设置
            document = new PageDocument(report);
            //绑定DataSource
            document.LocateDataSource += OnLocateDataSource;

            // First() throws if no hotel matches ReportHotelCode, so the control cannot be built
            // without a matching hotel record.
            hotelName = HotelConnect.SearchHHotel(new THHotel()
            {
                _hotel_code = global::Common.CommonEnums.ReportHotelCode
            }).First()._name;
            // Init loads the report at once, which is why the LocateDataSource handler has to be
            // attached above first.
            Init();//开业初始化时间
        }
        /// <summary>
        /// Set by ReportViewer_HyperLink before a child document is loaded; getDataSource reads it
        /// to choose between result and unitResult, so only the most recently clicked child report
        /// name is in effect.
        /// </summary>
        string childrenRptName = string.Empty;

        /// <summary>
        /// Query button: reloads the main report so load_data picks up the currently selected
        /// dates.
        /// </summary>
        private void RadButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
           Load_Report();
        }

        private void Load_Report()
        {
            // Parameter index 0 is the one that receives the hotel name; the value is appended to
            // its default-value list on each call rather than assigned.
            report.Report.ReportParameters[0].DefaultValue.Values.Add(hotelName);
            // Loading the document makes it request data, which raises LocateDataSource and so
            // runs load_data.
            ReportViewer.LoadDocument(document);
        }
        /// <summary>
        /// 绑定主报表的DataSource
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnLocateDataSource(object sender, LocateDataSourceEventArgs args)
        {
            // The main report's data is a list holding exactly one BusinessByRptModels row, built
            // afresh on each request.
            args.Data = load_data();
        }

    


        private object load_data()
        {            
            // Defaults for empty pickers are yesterday at midnight and today at midnight; if today
            // is the 10th, startDate is the 9th 00:00 and endDate the 10th 00:00.
            DateTime startDate = DateTime.Now.Date.AddDays(-1);
            DateTime endDate = DateTime.Now.Date;

            // The pickers are read through their Dispatcher so this works whichever thread raises
            // the data event; Invoke runs synchronously, so startDate is already updated when the
            // next statement runs.
            BeginDate.Dispatcher.Invoke(
           (Action)(() =>
           {
               if (BeginDate.SelectedDate != null)
               {
                   startDate = BeginDate.SelectedDate.Value;
               }
           }));
            EndDate.Dispatcher.Invoke(
          (Action)(() =>
          {
              if (EndDate.SelectedDate != null)
              {
                  endDate = EndDate.SelectedDate.Value;
              }
          }));


            // Always holds exactly one row; if neither computed result is present, that row keeps
            // only its default values.
            List<Reports.ReportModels.BusinessByRptModels> ResultList = new List<Reports.ReportModels.BusinessByRptModels>();
            Reports.ReportModels.BusinessByRptModels byRptMdmodel = new Reports.ReportModels.BusinessByRptModels();
            Reports.Common.BusinessByCompute byCompute = new Common.BusinessByCompute();

           


            // Both HBusinessReportPeriodLastYear and HBusinessReportPeriod are read after this
            // call, so it must come before them.
            byCompute.RefsherPeriod(startDate, endDate);
            // The Old* fields are filled only when this result exists; otherwise they stay at the
            // model's defaults while the current fields may still be filled below.
            if (byCompute.HBusinessReportPeriodLastYear != null)
            {
                HSumBusinessReports hBusinessReport = byCompute.HBusinessReportPeriodLastYear;
                byRptMdmodel.OldBusinissHandin = Convert.ToSingle(hBusinessReport.Revenues);
                byRptMdmodel.OldRoomRecharge = Convert.ToSingle(hBusinessReport.RoomRevenue);
                byRptMdmodel.OldRoomAllRecharge = Convert.ToSingle(hBusinessReport.ThSumBusiness._full_room_fee);
                byRptMdmodel.OldRoomHalfRecharge = Convert.ToSingle(hBusinessReport.ThSumBusiness._half_room_fee);
                byRptMdmodel.OldHourRoom = Convert.ToSingle(hBusinessReport.ThSumBusiness._hour_room_fee);
                byRptMdmodel.OldRentDiscount = Convert.ToSingle(hBusinessReport.ThSumBusiness._discount_room_fee);
                byRptMdmodel.OldExtraBedFee = Convert.ToSingle(hBusinessReport.ThSumBusiness._extra_room_fee);
                byRptMdmodel.OldRoomBar = Convert.ToSingle(hBusinessReport.GuestRoomBar);
                byRptMdmodel.OldMiniBar = Convert.ToSingle(hBusinessReport.ThSumBusiness._minbar_fee);
                byRptMdmodel.OldCateringfee = Convert.ToSingle(hBusinessReport.ThSumBusiness._catering_fee);
                byRptMdmodel.OldBathroomItem = Convert.ToSingle(hBusinessReport.ThSumBusiness._bathroom_fee);
                byRptMdmodel.OldCompensation = Convert.ToSingle(hBusinessReport.ThSumBusiness._damages_fee);
                byRptMdmodel.OldMeeting = Convert.ToSingle(hBusinessReport.ThSumBusiness._meeting_fee);
                byRptMdmodel.OldPhone = Convert.ToSingle(hBusinessReport.ThSumBusiness._tel_fee);
                byRptMdmodel.OldOthera = Convert.ToSingle(hBusinessReport.ThSumBusiness._others_fee);
                byRptMdmodel.OldGuestAccount = Convert.ToSingle(hBusinessReport.FrontGathering);
                byRptMdmodel.OldCash = Convert.ToSingle(hBusinessReport.ThSumBusiness._stage_cash);
                byRptMdmodel.OldBankCard = Convert.ToSingle(hBusinessReport.ThSumBusiness._stage_card);
                byRptMdmodel.OldCheck = Convert.ToSingle(hBusinessReport.ThSumBusiness._stage_cheque);
                byRptMdmodel.OldMemberCard = Convert.ToSingle(hBusinessReport.ThSumBusiness._stage_member_card);
                byRptMdmodel.OldBill = Convert.ToSingle(hBusinessReport.ThSumBusiness._stage_ledge);
                byRptMdmodel.OldFreeOrder = Convert.ToSingle(hBusinessReport.ThSumBusiness._stage_free);
                byRptMdmodel.OldVoucher = Convert.ToSingle(hBusinessReport.ThSumBusiness._stage_voucher);
                byRptMdmodel.OldOtherb = Convert.ToSingle(hBusinessReport.ThSumBusiness._stage_others);
                byRptMdmodel.OldThirdPartyCollection = Convert.ToSingle(hBusinessReport.ThSumBusiness._third_consume);
                byRptMdmodel.OldReceptionBanlance = Convert.ToSingle(hBusinessReport.GuestAccount);
                byRptMdmodel.OldCurrentPeriod = Convert.ToSingle(hBusinessReport.GuestAccountCurr);
                byRptMdmodel.OldOldBanlance = Convert.ToSingle(hBusinessReport.ThSumBusiness._stage_old_balance);
                byRptMdmodel.OldMemberValue = Convert.ToSingle(hBusinessReport.MembershipValue);
                byRptMdmodel.OldCashValue = Convert.ToSingle(hBusinessReport.ThSumBusiness._member_cash);
                byRptMdmodel.OldSwipeValue = Convert.ToSingle(hBusinessReport.ThSumBusiness._member_card);
                byRptMdmodel.OldGivingValue = Convert.ToSingle(hBusinessReport.ThSumBusiness._member_present);
                byRptMdmodel.OldMemberSavingComsumption = Convert.ToSingle(hBusinessReport.MemberPrepaidConsumption);
                // Member count is the only value here converted to an integer; every other figure
                // becomes a float.
                byRptMdmodel.OldMemberCardNum = Convert.ToInt32(hBusinessReport.ThSumBusiness._member_count);
                byRptMdmodel.OldUnitAdvanceRecption = Convert.ToSingle(hBusinessReport.UnitMediAdvances);
                byRptMdmodel.OldUCash = Convert.ToSingle(hBusinessReport.ThSumBusiness._unit_medi_cash);
                byRptMdmodel.OldUBankCard = Convert.ToSingle(hBusinessReport.ThSumBusiness._unit_medi_card);
                byRptMdmodel.OldUCheck = Convert.ToSingle(hBusinessReport.ThSumBusiness._unit_medi_cheque);
                byRptMdmodel.OldTransferReceivable = Convert.ToSingle(hBusinessReport.TurnReceivable);
                byRptMdmodel.OldUnitBill = Convert.ToSingle(hBusinessReport.ThSumBusiness._turn_receivables_unit);
                byRptMdmodel.OldAgencyBill = Convert.ToSingle(hBusinessReport.ThSumBusiness._turn_receivables_medi);
                byRptMdmodel.OldReceivableBack = Convert.ToSingle(hBusinessReport.ReceivableRecovery);
                byRptMdmodel.OldRCarsh = Convert.ToSingle(hBusinessReport.ThSumBusiness._receivable_recovery_cash);

                byRptMdmodel.OldRBankCard = Convert.ToSingle(hBusinessReport.ThSumBusiness._receivable_recovery_card);
                // Sums four recovery channels, cheque, WeChat, Alipay and zdy, counting each null
                // as 0; for example cheque 100, WeChat null, Alipay 50 and zdy null give 150.
                byRptMdmodel.OldRCheck =
               Convert.ToSingle(hBusinessReport.ThSumBusiness._receivable_recovery_cheque == null ? 0 : hBusinessReport.ThSumBusiness._receivable_recovery_cheque) +
               Convert.ToSingle(hBusinessReport.ThSumBusiness._receivable_recovery_wechat_pay == null ? 0 : hBusinessReport.ThSumBusiness._receivable_recovery_wechat_pay) +
               Convert.ToSingle(hBusinessReport.ThSumBusiness._receivable_recovery_ali_pay == null ? 0 : hBusinessReport.ThSumBusiness._receivable_recovery_ali_pay) +
               Convert.ToSingle(hBusinessReport.ThSumBusiness._receivable_recovery_zdy == null ? 0 : hBusinessReport.ThSumBusiness._receivable_recovery_zdy); ;
                byRptMdmodel.OldTotalRoom = Convert.ToSingle(hBusinessReport.ThSumBusiness._all_room_total);
                byRptMdmodel.OldRepairRoom = Convert.ToSingle(hBusinessReport.ThSumBusiness._repair_room_total);
                byRptMdmodel.OldForSaleRoom = Convert.ToSingle(hBusinessReport.ThSumBusiness._available_room_total);
                byRptMdmodel.OldSoldRoom = Convert.ToSingle(hBusinessReport.RoomSalesNum);
                byRptMdmodel.OldFITRoom = Convert.ToSingle(hBusinessReport.ThSumBusiness._private_room_total);
                byRptMdmodel.OldTeamRoom = Convert.ToSingle(hBusinessReport.ThSumBusiness._team_room_total);
                byRptMdmodel.OldTRentRate = Convert.ToSingle(hBusinessReport.OccupancyOfSum);
                byRptMdmodel.OldARentRate = Convert.ToSingle(hBusinessReport.OccupancyOfAvailable);
                // Reads the same RoomRevenue value already assigned to OldRoomRecharge above.
                byRptMdmodel.OldRoomChargeIncome = Convert.ToSingle(hBusinessReport.RoomRevenue);
                byRptMdmodel.OldAveRoomCharge = Convert.ToSingle(hBusinessReport.AveragePrice);
                byRptMdmodel.OldAverageYield = Convert.ToSingle(hBusinessReport.AverageRevenue);
                byRptMdmodel.OldAgencyCommission = Convert.ToSingle(hBusinessReport.ThSumBusiness._commission);
                byRptMdmodel.OldAliPay = Convert.ToSingle(hBusinessReport.ThSumBusiness._ali_pay);
                byRptMdmodel.OldWeChatPay = Convert.ToSingle(hBusinessReport.ThSumBusiness._wechat_pay);
               

            }
            // Current-range block; unlike the Old* block, it also sets the start and end times and
            // the title field.
            if (byCompute.HBusinessReportPeriod != null)
            {
                HSumBusinessReports hBusinessReport = byCompute.HBusinessReportPeriod;
                THSysConstant sy = HotelConnect.SearchHSysConstant(new THSysConstant()
                {
                    _code = "T_HTIME"
                }).FirstOrDefault();
                var hotelTime = sy != null ? sy._first_value : null;
                // GetBeginAndEndBusinessDate always returns exactly two entries, so indexes 0 and
                // 1 are always present.
                List<DateTime> dates = GetBeginAndEndBusinessDate(startDate.Date, endDate.Date);//根据传进来的时间获取时间段
                byRptMdmodel.StartTime = dates[0];
                byRptMdmodel.EndTime = dates[1];
                // Fixed title string; the hotel name reaches the report through the parameter set
                // in Load_Report instead.
                byRptMdmodel.Hotel = "时间段报表";
                byRptMdmodel.BusinissHandin = Convert.ToSingle(hBusinessReport.Revenues);
                byRptMdmodel.RoomRecharge = Convert.ToSingle(hBusinessReport.RoomRevenue);
                byRptMdmodel.RoomAllRecharge = Convert.ToSingle(hBusinessReport.ThSumBusiness._full_room_fee);
                byRptMdmodel.RoomHalfRecharge = Convert.ToSingle(hBusinessReport.ThSumBusiness._half_room_fee);
                byRptMdmodel.HourRoom = Convert.ToSingle(hBusinessReport.ThSumBusiness._hour_room_fee);
                byRptMdmodel.RentDiscount = Convert.ToSingle(hBusinessReport.ThSumBusiness._discount_room_fee);
                byRptMdmodel.ExtraBedFee = Convert.ToSingle(hBusinessReport.ThSumBusiness._extra_room_fee);
                byRptMdmodel.RoomBar = Convert.ToSingle(hBusinessReport.GuestRoomBar);
                byRptMdmodel.MiniBar = Convert.ToSingle(hBusinessReport.ThSumBusiness._minbar_fee);
                byRptMdmodel.cateringBar = Convert.ToSingle(hBusinessReport.ThSumBusiness._catering_fee);
                byRptMdmodel.BathroomItem = Convert.ToSingle(hBusinessReport.ThSumBusiness._bathroom_fee);
                byRptMdmodel.Compensation = Convert.ToSingle(hBusinessReport.ThSumBusiness._damages_fee);
                byRptMdmodel.Meeting = Convert.ToSingle(hBusinessReport.ThSumBusiness._meeting_fee);
                byRptMdmodel.Phone = Convert.ToSingle(hBusinessReport.ThSumBusiness._tel_fee);
                byRptMdmodel.Othera = Convert.ToSingle(hBusinessReport.ThSumBusiness._others_fee);
                byRptMdmodel.GuestAccount = Convert.ToSingle(hBusinessReport.FrontGathering);
                byRptMdmodel.Cash = Convert.ToSingle(hBusinessReport.ThSumBusiness._stage_cash);
                byRptMdmodel.BankCard = Convert.ToSingle(hBusinessReport.ThSumBusiness._stage_card);
                byRptMdmodel.Check = Convert.ToSingle(hBusinessReport.ThSumBusiness._stage_cheque);
                byRptMdmodel.MemberCard = Convert.ToSingle(hBusinessReport.ThSumBusiness._stage_member_card);
                byRptMdmodel.Bill = Convert.ToSingle(hBusinessReport.ThSumBusiness._stage_ledge);
                byRptMdmodel.FreeOrder = Convert.ToSingle(hBusinessReport.ThSumBusiness._stage_free);
                byRptMdmodel.Voucher = Convert.ToSingle(hBusinessReport.ThSumBusiness._stage_voucher);
                byRptMdmodel.Otherb = Convert.ToSingle(hBusinessReport.ThSumBusiness._stage_others);
                byRptMdmodel.ThirdPartyCollection = Convert.ToSingle(hBusinessReport.ThSumBusiness._third_consume);
                byRptMdmodel.ReceptionBanlance = Convert.ToSingle(hBusinessReport.GuestAccount);
                byRptMdmodel.CurrentPeriod = Convert.ToSingle(hBusinessReport.GuestAccountCurr);
                byRptMdmodel.OldBanlance = Convert.ToSingle(hBusinessReport.ThSumBusiness._stage_old_balance);
                byRptMdmodel.MemberValue = Convert.ToSingle(hBusinessReport.MembershipValue);
                byRptMdmodel.CashValue = Convert.ToSingle(hBusinessReport.ThSumBusiness._member_cash);
                byRptMdmodel.SwipeValue = Convert.ToSingle(hBusinessReport.ThSumBusiness._member_card);
                byRptMdmodel.GivingValue = Convert.ToSingle(hBusinessReport.ThSumBusiness._member_present);
                byRptMdmodel.MemberSavingComsumption = Convert.ToSingle(hBusinessReport.MemberPrepaidConsumption);
                byRptMdmodel.MemberCardNum = Convert.ToInt32(hBusinessReport.ThSumBusiness._member_count);
                byRptMdmodel.UnitAdvanceRecption = Convert.ToSingle(hBusinessReport.UnitMediAdvances);
                byRptMdmodel.UCash = Convert.ToSingle(hBusinessReport.ThSumBusiness._unit_medi_cash);
                byRptMdmodel.UBankCard = Convert.ToSingle(hBusinessReport.ThSumBusiness._unit_medi_card);
                byRptMdmodel.UCheck = Convert.ToSingle(hBusinessReport.ThSumBusiness._unit_medi_cheque);
                byRptMdmodel.TransferReceivable = Convert.ToSingle(hBusinessReport.TurnReceivable);
                byRptMdmodel.UnitBill = Convert.ToSingle(hBusinessReport.ThSumBusiness._turn_receivables_unit);
                byRptMdmodel.AgencyBill = Convert.ToSingle(hBusinessReport.ThSumBusiness._turn_receivables_medi);
                byRptMdmodel.ReceivableBack = Convert.ToSingle(hBusinessReport.ReceivableRecovery);
                byRptMdmodel.RCarsh = Convert.ToSingle(hBusinessReport.ThSumBusiness._receivable_recovery_cash);
                byRptMdmodel.RBankCard = Convert.ToSingle(hBusinessReport.ThSumBusiness._receivable_recovery_card);
                // Same four-channel sum as OldRCheck, with each null channel counted as 0.
                byRptMdmodel.RCheck =
                                                    Convert.ToSingle(hBusinessReport.ThSumBusiness._receivable_recovery_cheque == null ? 0 : hBusinessReport.ThSumBusiness._receivable_recovery_cheque) +
                                                    Convert.ToSingle(hBusinessReport.ThSumBusiness._receivable_recovery_wechat_pay == null ? 0 : hBusinessReport.ThSumBusiness._receivable_recovery_wechat_pay) +
                                                    Convert.ToSingle(hBusinessReport.ThSumBusiness._receivable_recovery_ali_pay == null ? 0 : hBusinessReport.ThSumBusiness._receivable_recovery_ali_pay) +
                                                    Convert.ToSingle(hBusinessReport.ThSumBusiness._receivable_recovery_zdy == null ? 0 : hBusinessReport.ThSumBusiness._receivable_recovery_zdy);
                byRptMdmodel.TotalRoom = Convert.ToSingle(hBusinessReport.ThSumBusiness._all_room_total);
                byRptMdmodel.RepairRoom = Convert.ToSingle(hBusinessReport.ThSumBusiness._repair_room_total);
                byRptMdmodel.ForSaleRoom = Convert.ToSingle(hBusinessReport.ThSumBusiness._available_room_total);
                byRptMdmodel.SoldRoom = Convert.ToSingle(hBusinessReport.RoomSalesNum);
                byRptMdmodel.FITRoom = Convert.ToSingle(hBusinessReport.ThSumBusiness._private_room_total);
                byRptMdmodel.TeamRoom = Convert.ToSingle(hBusinessReport.ThSumBusiness._team_room_total);
                byRptMdmodel.TRentRate = Convert.ToSingle(hBusinessReport.OccupancyOfSum);
                byRptMdmodel.ARentRate = Convert.ToSingle(hBusinessReport.OccupancyOfAvailable);
                byRptMdmodel.RoomChargeIncome = Convert.ToSingle(hBusinessReport.RoomRevenue);
                byRptMdmodel.AveRoomCharge = Convert.ToSingle(hBusinessReport.AveragePrice);
                byRptMdmodel.AverageYield = Convert.ToSingle(hBusinessReport.AverageRevenue);
                byRptMdmodel.AgencyCommission = Convert.ToSingle(hBusinessReport.ThSumBusiness._commission);
                byRptMdmodel.AliPay = Convert.ToSingle(hBusinessReport.ThSumBusiness._ali_pay);
                byRptMdmodel.WeChatPay = Convert.ToSingle(hBusinessReport.ThSumBusiness._wechat_pay);
            }
            // The single row is added whether or not either computed block ran.
            ResultList.Add(byRptMdmodel);
            return ResultList;
        }

        /// <summary>
        /// 根据输入开始时间结束时间获取营业时间
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns>0：返回开始营业时间 1：返回结束营业时间</returns>
        private List<DateTime> GetBeginAndEndBusinessDate(DateTime startDate, DateTime endDate)
        {
            // Always ends up with two entries: the business start time at index 0 and the business
            // end time at index 1.
            List<DateTime> times = new List<DateTime>();
            //查询输入时间段内的营业记录，按营业日期倒序
            List<HBusinessReports> HTBusinessResult = HotelConnect.SearchHBusiness(new THBusiness()
            {
                _business_start_datetime = startDate.Date,
                _business_end_datetime = endDate.Date,
                _hotel_code = global::Common.CommonEnums.ReportHotelCode
            }).OrderByDescending(cc => cc.TuBusiness._business_date).ToList();
            // The list is sorted newest business date first, so Last() is the earliest day and
            // First() the latest; records for the 3rd, 4th and 5th give the 3rd's start time and
            // the 5th's end time. .Value throws if either datetime is null.
            if (HTBusinessResult.Count > 0)
            {
                times.Add(HTBusinessResult.Last().TuBusiness._business_start_datetime.Value);
                times.Add(HTBusinessResult.First().TuBusiness._business_end_datetime.Value);
            }
            else
            {
                //找前一天的营业记录
                ObservableCollection<HBusinessReports> searchResult = HotelConnect.SearchHBusiness(new THBusiness()
                {
                    _business_date = DateTime.Now.AddDays(-1).Date,
                    _hotel_code = global::Common.CommonEnums.ReportHotelCode
                });
                // This fallback looks at yesterday relative to the current clock, not at the
                // requested range.
                if (searchResult.Count > 0)
                {
                    times.Add(searchResult.First().TuBusiness._business_start_datetime.Value);
                    times.Add(searchResult.First().TuBusiness._business_end_datetime.Value);
                }
                else
                {
                    // With no business records at all, both times are the current moment.
                    times.Add(DateTime.Now);
                    times.Add(DateTime.Now);
                }
            }
            return times;
        }

        /// <summary>
        /// Called from the constructor; the dates are set before Load_Report so that load_data sees
        /// yesterday and today in the pickers.
        /// </summary>
        public void Init()
        {
            BeginDate.SelectedDate = DateTime.Now.Date.AddDays(-1);
            EndDate.SelectedDate = DateTime.Now.Date;
            Load_Report();
        }

        /// <summary>
        /// Expects link text of the form name=value&amp;name=value that includes
        /// ChildrenReportName; the indexer throws KeyNotFoundException if that key is missing.
        /// </summary>
        private void ReportViewer_HyperLink(object sender, HyperLinkEventArgs e)
        {
            
            string str = e.HyperLink.ToString();
            Dictionary<object, object> strParam = HyperLinkToDictionary(str);

            childrenRptName = strParam["ChildrenReportName"].ToString();

            // The child report file is the link's report name plus .rdlx in the same folder as the
            // main report.
            string args = CurrentFileLocation + childrenRptName + ".rdlx";

            // These locals hide the report and document fields; a new child document is created on
            // each click, leaving the main one untouched.
            PageReport report = new PageReport(new FileInfo(args));
            PageDocument document = new PageDocument(report);
            document.LocateDataSource += getDataSource;
            // Each child report parameter whose name appears as a link key gets that value added
            // to its default values; parameters without a matching key are left unchanged.
            for (int i = 0; i < report.Report.ReportParameters.Count; i++)
            {
                string key = report.Report.ReportParameters[i].Name;
                if (strParam.ContainsKey(key))
                {
                    report.Report.ReportParameters[i].DefaultValue.Values.Add(strParam[key].ToString());
                }
            }
            // Marking the event handled stops the viewer from acting on the hyperlink itself.
            e.Handled = true;
            // Both lists are cleared so no rows from an earlier click remain and the count check
            // below reflects only this click.
            result.Clear();
            unitResult.Clear();
            if ("BusinessChildrenRpt".Equals(childrenRptName))//营业款
            {
                // Business_Type is a comma-separated list; one query runs per type and the rows
                // are concatenated, so "A,B" makes two queries. StartTime and EndTime are parsed
                // with Convert.ToDateTime, which uses the current culture.
                string BusinessType = strParam["Business_Type"].ToString();
                foreach (string type in BusinessType.Split(','))
                {
                    result.AddRange(HotelConnect.QueryHAccountsPage(new THAccounts
                    {
                        _business_type = type,
                        _consume_time = Convert.ToDateTime(strParam["StartTime"].ToString()),
                        _consume_time2 = Convert.ToDateTime(strParam["EndTime"].ToString()),
                        _hotel_code = global::Common.CommonEnums.ReportHotelCode
                    }, null).List.ToList());
                }

            }
            else if ("BusinessUnitChildrenRpt".Equals(childrenRptName))////单位营业款
            {
                // One parameter dictionary is reused; only BusinessType is overwritten on each
                // pass of the loop.
                Dictionary<Object, Object> searchparam = new Dictionary<Object, Object>();
                searchparam.Add("HotelCode", global::Common.CommonEnums.ReportHotelCode);
                searchparam.Add("StartCreateTime", Convert.ToDateTime(strParam["StartTime"].ToString()));
                searchparam.Add("EndCreateTime", Convert.ToDateTime(strParam["EndTime"].ToString()));
                searchparam.Add("BusinessType", string.Empty);
                string BusinessType = strParam["Business_Type"].ToString();
                foreach (string type in BusinessType.Split(','))
                {
                    searchparam["BusinessType"] = type;
                    unitResult.AddRange(HotelConnect.QueryHUnitAccountPage(searchparam, null).List.ToList());
                }
            }

            // The window opens only when rows were found; a child report name matching neither
            // branch leaves both lists empty and shows the message instead.
            if (result.Count > 0 || unitResult.Count > 0)
            {
                ChildrnReports childrnReports = new ChildrnReports();

                // Loading raises getDataSource, which reads childrenRptName set above to pick the
                // list.
                childrnReports.Children_ReportViewer.LoadDocument(document);
                //需要设置弹出窗口的所有者
                childrnReports.Owner = System.Windows.Application.Current.MainWindow;
                // ShowDialog blocks until the child window is closed.
                childrnReports.ShowDialog();
            }
            else
            {
                CustomShowMessage.ShowMessage(null, new global::Common.Event.EventHandlerArgs { Message = "无数据查看！" });
            }
        }
        /// <summary>
        /// For any child report name other than the two handled here, args.Data is left unset.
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
        /// 将超链接的参数转换为字典
        /// </summary>
        /// <param name="hyperLink"></param>
        /// <returns></returns>
        public Dictionary<object, object> HyperLinkToDictionary(string hyperLink)
        {
            // Splits on '&' and then '='; for example
            // "ChildrenReportName=BusinessChildrenRpt&Business_Type=A,B" gives two string entries.
            // A part without '=' throws IndexOutOfRangeException, anything after a second '=' is
            // dropped, and a repeated name throws ArgumentException from Add.
            Dictionary<object, object> dict = new Dictionary<object, object>();
            string[] hyperLinkAndParamsArray = hyperLink.Split('&');
            foreach (string s in hyperLinkAndParamsArray)
            {
                string[] paramArray = s.Split('=');
                dict.Add(paramArray[0], paramArray[1]);

            }
            return dict;
        }

   
          /// <summary>
          /// Exports the main document with its current data to an .xls file chosen by the user.
          /// </summary>
          private void Export_Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // This is the Windows Forms dialog, so its result is compared with
                // System.Windows.Forms.DialogResult.
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Filter = "*.xls|.xls";
                saveFileDialog.FileName = "营业时间段报表";

                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    var xls = new GrapeCity.ActiveReports.Export.Excel.Page.ExcelRenderingExtensionSettings();
                    // Old binary Excel format, with the whole report written to a single sheet.
                    xls.FileFormat = GrapeCity.ActiveReports.Export.Excel.Page.FileFormat.Xls97;
                    xls.MultiSheet = false;
                    var extension = new GrapeCity.ActiveReports.Export.Excel.Page.ExcelRenderingExtension();
                    // The stream provider is given the folder of the chosen path and the file name
                    // without its extension; for D:\Reports\a.xls that is the folder D:\Reports
                    // and the name "a".
                    var sp = new GrapeCity.ActiveReports.Rendering.IO.FileStreamProvider(new DirectoryInfo(saveFileDialog.FileName).Parent, System.IO.Path.GetFileNameWithoutExtension(new DirectoryInfo(saveFileDialog.FileName).Name));
                    // Rendering pulls data through the document's LocateDataSource handler, so the
                    // export uses the dates currently set in the pickers.
                    document.Render(extension, sp, xls.GetSettings());
                    System.Windows.MessageBox.Show("文件已经成功导出！");
                }
            }
            catch (Exception)
            {
                // Any failure in the dialog or the export ends up here and shows one general error
                // message.
                System.Windows.MessageBox.Show("导出文件错误请检查相关设置！");
            }
        }
    }
}
