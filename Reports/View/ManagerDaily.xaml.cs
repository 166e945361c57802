/*
 * Shows a daily manager report for one business date from a report file that is loaded once in the
 * constructor. The constructor sets the date picker to yesterday, creates the report and its
 * document, and hooks the data callback before the first load. Each display click writes the hotel
 * name into the first report parameter and loads the same document again. When the viewer requests
 * data, the callback sends each of three data set names to a loader. Each loader reads the picked
 * date through the dispatcher and queries the hotel service for it. Export renders the loaded
 * document to a single-sheet XLS file.
 */
using System.Windows.Controls;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Reports.ReportModels;
using System;
using System.Linq;
using Telerik.Windows.Controls;
using Common;
using System.Windows;
using Model.HotelService;
using Model.ServiceConnect;
using Microsoft.Win32;
using System.IO;
using Telerik.Windows.Controls.GridView;
using Model.HotelModels;
using System.Xml.Serialization;
using Reports.Common;
using System.Data.SqlClient;
using GrapeCity.ActiveReports.Export.Excel.Page;
using GrapeCity.ActiveReports.Rendering.IO;
using GrapeCity.ActiveReports;
using System.ComponentModel;
using GrapeCity.ActiveReports.Extensibility.Rendering.IO;
using GrapeCity.ActiveReports.Extensibility.Rendering;
using GrapeCity.ActiveReports.Document;

namespace Reports.View
{
    /// <summary>
    /// ManagerDaily.xaml 的交互逻辑
    /// </summary>
    public partial class ManagerDaily : UserControl
    {
        /// <summary>
        /// Created once in the constructor around report; the same instance is loaded into the
        /// viewer on every display and rendered on export.
        /// </summary>
        PageDocument document = null;
        PageReport report = null;
        /// <summary>
        /// Report definitions are read from Reports\AR\ under the application base directory.
        /// </summary>
        private String CurrentFileLocation = AppDomain.CurrentDomain.BaseDirectory + @"Reports\AR\";
        public ManagerDaily()
        {
            InitializeComponent();
            // Defaults to the previous day; for example, opening the view on the 10th preselects
            // the 9th.
            SelectDates.SelectedDate = DateTime.Now.AddDays(-1);
            report = new PageReport(new System.IO.FileInfo(this.CurrentFileLocation + "ManagerDailyRpt.rdlx"));
            document = new PageDocument(report);
            // The handler is attached before the first Load_Report, so the initial display can
            // already fetch its data.
            document.LocateDataSource += OnLocateDataSource;
            Load_Report();
        }


        #region 报表主体

        /// <summary>
        /// 显示报表
        /// </summary>
        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            Load_Report();
        }
        private void Load_Report()
        {
            string name = string.Empty;
            string hotelcode = User.GetHotel()._hotel_code;
            if (string.IsNullOrWhiteSpace(hotelcode))
            {
                name = HotelConnect.SearchHHotelList(new THHotel { _hotel_code = hotelcode }).FirstOrDefault()._name;
            }
            else
            {
                name = User.GetHotel()._name;
            }

            // Changes the default value of the shared report's first parameter in place before
            // each load, so the displayed hotel name follows the current user's hotel.
            report.Report.ReportParameters[0].DefaultValue.Values[0] = name;
            // Loading the document into the viewer raises LocateDataSource for each data set the
            // report uses.
            ReportViewer.LoadDocument(document);
        }
        #endregion

        /// <summary>
        /// 绑定数据源
        /// </summary>
        private void OnLocateDataSource(object sender, GrapeCity.ActiveReports.LocateDataSourceEventArgs args)
        {
            // Requests for any other source or data set name leave args.Data unset.
            if (args.DataSourceName == "DataSource1")
            {
                if (args.DataSetName == "BusinessDataSet")
                {
                    args.Data = GetBusinessData();
                }
                if (args.DataSetName == "CheckInGuestDataSet")
                {
                    args.Data = GetCheckInGuestData();
                }
                if (args.DataSetName == "CheckInRoomTypeDataSet")
                {
                    args.Data = GetCheckInRoomTypeData();
                }
            }

        }
        /// <summary>
        /// Builds a one-row list for the business data set from the daily computation for the
        /// picked date. If the computation returns null, the row is a default BusinessByRptModels
        /// with none of the values below set.
        /// </summary>
        public object GetBusinessData()
        {
            //传入查询日期
            DateTime selectedDateValue = DateTime.Now;

            // Reads the picker on its UI thread; if no date is selected, the current time captured
            // above is used.
            SelectDates.Dispatcher.Invoke(new Action(() =>
              {
                  if (SelectDates.SelectedDate != null)
                  {
                      selectedDateValue = (DateTime)SelectDates.SelectedDate;
                  }
              }));
            List<BusinessByRptModels> dir_list = new List<BusinessByRptModels>();
            BusinessByCompute dir_business = new BusinessByCompute();
            // The result can be null, and the check below handles that by skipping all field
            // assignments.
            HBusinessReports hbuss = dir_business.QueryDays("日报", selectedDateValue);
            BusinessByRptModels entity = new BusinessByRptModels();
            if (hbuss != null)
            {
                // Null dates fall back to the current time; the business date is parsed back from
                // its string form.
                entity.QueryDate = hbuss.TuBusiness._business_date == null ? DateTime.Now : DateTime.Parse(hbuss.TuBusiness._business_date.ToString());
                entity.StartTime = hbuss.TuBusiness._business_start_datetime == null ? DateTime.Now : (DateTime)hbuss.TuBusiness._business_start_datetime;
                entity.EndTime = hbuss.TuBusiness._business_end_datetime == null ? DateTime.Now : (DateTime)hbuss.TuBusiness._business_end_datetime;
                entity.Hotel = "营业日报";
                // Convert.ToSingle narrows each value to float, and large amounts lose digits; for
                // example, 12345678.9 becomes 12345679. Totals come from HBusinessReports
                // properties, and the breakdowns come from its TuBusiness record.
                entity.BusinissHandin = Convert.ToSingle(hbuss.Revenues);//本日营业收入（不含会员卡储值）
                entity.RoomRecharge = Convert.ToSingle(hbuss.RoomRevenue);//客房充值（不含广州的特色））
                //2、客房充值(全日房）
                //3、客房充值(半日房）
                //4、客房充值(包房钟)
                //5、客房充值(优惠房)
                //6、客房充值(加床费)
                //7、客房充值(加床费)
                entity.RoomAllRecharge = Convert.ToSingle(hbuss.TuBusiness._full_room_fee);
                entity.RoomHalfRecharge = Convert.ToSingle(hbuss.TuBusiness._half_room_fee);
                entity.HourRoom = Convert.ToSingle(hbuss.TuBusiness._hour_room_fee);
                entity.RentDiscount = Convert.ToSingle(hbuss.TuBusiness._discount_room_fee);
                entity.ExtraBedFee = Convert.ToSingle(hbuss.TuBusiness._extra_room_fee);
                entity.RoomBar = Convert.ToSingle(hbuss.GuestRoomBar);//客房挂账例表（不含广州的特色））

                entity.MiniBar = Convert.ToSingle(hbuss.TuBusiness._minbar_fee);
                entity.cateringBar = Convert.ToSingle(hbuss.TuBusiness._catering_fee);
                entity.BathroomItem = Convert.ToSingle(hbuss.TuBusiness._bathroom_fee);
                entity.Compensation = Convert.ToSingle(hbuss.TuBusiness._damages_fee);
                entity.Meeting = Convert.ToSingle(hbuss.TuBusiness._meeting_fee);
                entity.Phone = Convert.ToSingle(hbuss.TuBusiness._tel_fee);
                entity.cateringBar = Convert.ToSingle(hbuss.TuBusiness._catering_fee);
                entity.Othera = Convert.ToSingle(hbuss.TuBusiness._others_fee); 
                entity.GuestAccount = Convert.ToSingle(hbuss.FrontGathering);
                entity.Cash = Convert.ToSingle(hbuss.TuBusiness._stage_cash);
                entity.BankCard = Convert.ToSingle(hbuss.TuBusiness._stage_card);
                entity.Check = Convert.ToSingle(hbuss.TuBusiness._stage_cheque);
                entity.MemberCard = Convert.ToSingle(hbuss.TuBusiness._stage_member_card);
                entity.Bill = Convert.ToSingle(hbuss.TuBusiness._stage_ledge);
                entity.FreeOrder = Convert.ToSingle(hbuss.TuBusiness._stage_free);
                entity.Voucher = Convert.ToSingle(hbuss.TuBusiness._stage_voucher);
                entity.Otherb = Convert.ToSingle(hbuss.TuBusiness._stage_others);
                entity.ThirdPartyCollection = Convert.ToSingle(hbuss.TuBusiness._third_consume);
                entity.ReceptionBanlance = Convert.ToSingle(hbuss.GuestAccount);
                entity.CurrentPeriod = Convert.ToSingle(hbuss.GuestAccountCurr);
                entity.OldBanlance = Convert.ToSingle(hbuss.TuBusiness._stage_old_balance);
                // Finance is set to a fixed 0 instead of being read from the record, as
                // RoomSalesStatistic is further down.
                entity.Finance = Convert.ToSingle(0);
                entity.MemberValue = Convert.ToSingle(hbuss.MembershipValue);
                entity.CashValue = Convert.ToSingle(hbuss.TuBusiness._member_cash);
                entity.SwipeValue = Convert.ToSingle(hbuss.TuBusiness._member_card);
                entity.GivingValue = Convert.ToSingle(hbuss.TuBusiness._member_present);
                entity.MemberSavingComsumption = Convert.ToSingle(hbuss.MemberPrepaidConsumption);
                // The member card count is the only field converted to an integer rather than a
                // float.
                entity.MemberCardNum = Convert.ToInt32(hbuss.TuBusiness._member_count);
                entity.UnitAdvanceRecption = Convert.ToSingle(hbuss.UnitMediAdvances);
                entity.UCash = Convert.ToSingle(hbuss.TuBusiness._unit_medi_cash);
                entity.UBankCard = Convert.ToSingle(hbuss.TuBusiness._unit_medi_card);
                entity.UCheck = Convert.ToSingle(hbuss.TuBusiness._unit_medi_cheque);
                entity.TransferReceivable = Convert.ToSingle(hbuss.TurnReceivable);
                entity.UnitBill = Convert.ToSingle(hbuss.TuBusiness._turn_receivables_unit);
                entity.AgencyBill = Convert.ToSingle(hbuss.TuBusiness._turn_receivables_medi);
                entity.ReceivableBack = Convert.ToSingle(hbuss.ReceivableRecovery);
                entity.RCarsh = Convert.ToSingle(hbuss.TuBusiness._receivable_recovery_cash);
                entity.RBankCard = Convert.ToSingle(hbuss.TuBusiness._receivable_recovery_card);
                entity.RCheck = Convert.ToSingle(hbuss.TuBusiness._receivable_recovery_cheque);
                entity.RoomSalesStatistic = 0;
                entity.TotalRoom = Convert.ToSingle(hbuss.TuBusiness._all_room_total);
                entity.RepairRoom = Convert.ToSingle(hbuss.TuBusiness._repair_room_total);
                entity.ForSaleRoom = Convert.ToSingle(hbuss.TuBusiness._available_room_total);
                entity.SoldRoom = Convert.ToSingle(hbuss.RoomSalesNum);
                entity.FITRoom = Convert.ToSingle(hbuss.TuBusiness._private_room_total);
                entity.TeamRoom = Convert.ToSingle(hbuss.TuBusiness._team_room_total);
                entity.TRentRate = Convert.ToSingle(hbuss.OccupancyOfSum);
                entity.ARentRate = Convert.ToSingle(hbuss.OccupancyOfAvailable);
                entity.RoomChargeIncome = Convert.ToSingle(hbuss.RoomRevenue);
                entity.AveRoomCharge = Convert.ToSingle(hbuss.AveragePrice);
                entity.AverageYield = Convert.ToSingle(hbuss.AverageRevenue);
                entity.AgencyCommission = Convert.ToSingle(hbuss.TuBusiness._commission);
                entity.AliPay = Convert.ToSingle(hbuss.TuBusiness._ali_pay);
                entity.WeChatPay = Convert.ToSingle(hbuss.TuBusiness._wechat_pay);
            }
            // The row is added even when hbuss is null, so this data set always has exactly one
            // row.
            dir_list.Add(entity);
            return dir_list;

        }
        /// <summary>
        /// Returns the guest check-in analysis for the picked date and the report hotel code.
        /// </summary>
        public object GetCheckInGuestData()
        {
            DateTime selectedDateValue = DateTime.Now;
            // Same dispatcher date read as in GetBusinessData, falling back to the current time
            // when the picker is empty.
            SelectDates.Dispatcher.Invoke(new Action(() =>
            {
                if (SelectDates.SelectedDate != null)
                {
                    selectedDateValue = (DateTime)SelectDates.SelectedDate;
                }
            }));

            ObservableCollection<THCheckinAnalysisByGuest> CheckInGuestList = HotelConnect.SearchHCheckinAnalysisByGuest(new THCheckinAnalysisByGuest()
            {
                BusinessDate = selectedDateValue,
                HotelCode = CommonEnums.ReportHotelCode
            });
            // Returns a deferred LINQ query over the fetched collection, ordered by Id ascending;
            // it runs when the report enumerates it.
            return from THCheckinAnalysisByGuest cc in CheckInGuestList orderby cc.Id select cc;
        }
        public object GetCheckInRoomTypeData()
        {
            DateTime selectedDateValue = DateTime.Now;
            SelectDates.Dispatcher.Invoke(new Action(() =>
            {
                if (SelectDates.SelectedDate != null)
                {
                    selectedDateValue = (DateTime)SelectDates.SelectedDate;
                }
            }));
            // Room-type rows keep the order the service returns; unlike the guest data, they are
            // not sorted.
            List<THCheckinAnalysisByRoomtype> CheckInRoomTypeList = HotelConnect.SearchHCheckinAnalysisByRoomtype(new THCheckinAnalysisByRoomtype()
            {
                BusinessDate = selectedDateValue,
                HotelCode = CommonEnums.ReportHotelCode
            }).ToList();
            return CheckInRoomTypeList;
        }
        #region 事件
        /// <summary>
        /// 导出Excel报表
        /// </summary>
        private void Export_Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Uses the Windows Forms save dialog, and only an OK result leads to export.
                System.Windows.Forms.SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog();
                sfd.Filter = "*.xls|.xls";
                sfd.FileName = "经理日报";
                if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    ExcelRenderingExtensionSettings excelSettings = new ExcelRenderingExtensionSettings();
                    excelSettings.FileFormat = FileFormat.Xls;
                    // With MultiSheet off, all report pages go into a single worksheet of an XLS
                    // file.
                    excelSettings.MultiSheet = false;
                    ExcelRenderingExtension excelExt = new ExcelRenderingExtension();

                    // The provider gets the folder and the base file name; for example,
                    // D:\out\daily.xls gives the folder D:\out and the name "daily", with the
                    // extension dropped here.
                    GrapeCity.ActiveReports.Rendering.IO.FileStreamProvider fileProvider =
                     new GrapeCity.ActiveReports.Rendering.IO.FileStreamProvider(new DirectoryInfo(sfd.FileName).Parent, Path.GetFileNameWithoutExtension(new DirectoryInfo(sfd.FileName).Name));

                    // Renders the document already loaded in the viewer, so the file reflects the
                    // data from the last load, not the current picker date.
                    document.Render(excelExt, fileProvider, excelSettings.GetSettings());
                    MessageBox.Show("文件已经成功导出！");
                }
            }
            catch (Exception)
            {
                // Any failure, whether in rendering or file access, ends in this one message, and
                // the exception itself is discarded.
                MessageBox.Show("导出文件错误请检查相关设置！");
            }
        }
        #endregion
    }
}
