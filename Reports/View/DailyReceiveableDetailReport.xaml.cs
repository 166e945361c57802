/*
 * Builds a daily receivables detail report for one business day and shows it in an ActiveReports
 * viewer. InintReport runs at construction and on each button click. It finds the business-day
 * window for the picked date, loads the day's order accounts for that window, and turns them into
 * row models with running totals. It then stores the window in PAR and opens the report. The
 * viewer then pulls rows and the header date range through OnLocateDataSource, which only reads
 * the u_models and PAR state that InintReport left behind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Document;
using Model.HotelService;
using Common;
using Reports.ReportModels;
using Model.ServiceConnect;
using System.Collections.ObjectModel;
using System.Windows;
using Reports.View;
using Model.UserModels;
using Model.HotelModels;


namespace Reports.View
{
    /// <summary>
    /// DailyReceiveableDetailReport.xaml 的交互逻辑
    /// </summary>
    public partial class DailyReceiveableDetailReport : UserControl
    {
        private PageDocument document;
        /// <summary>
        /// Starts as the first day of the current month through now, but InintReport replaces both
        /// ends before any report is shown.
        /// </summary>
        private ReportInPutPar PAR = new ReportInPutPar { StartTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1), EndTime = DateTime.Now };
        private string hotelName = string.Empty;
        /// <summary>
        /// Rebuilt from scratch by every InintReport call; load_data hands this same list to the
        /// report as its main dataset.
        /// </summary>
        List<DailyReceiveableDetailRptModel> u_models;
        public DailyReceiveableDetailReport()
        {
            InitializeComponent();
            // Order matters: Inint puts today into the date picker, so InintReport has a date to
            // look up when it runs right after.
            Inint();
            InintReport();
        }

        void RadButton_Click(object sender, RoutedEventArgs e)
        {
            InintReport();
        }

        private void InintReport()
        {
            u_models = new List<DailyReceiveableDetailRptModel>();
            DateTime? BDateTime = null, EDateTime = null;
            // Nullable Equals(null) is true when the picker has no date, so the lookup below
            // always has a value to read.
            if (BeginDate.SelectedDate.Equals(null))
            {
                BeginDate.SelectedDate = DateTime.Now;
            }
            ObservableCollection<HBusinessReports> HpretBusiness = HotelConnect.SearchHBusiness(new THBusiness
            {
                _business_date = BeginDate.SelectedDate.Value,
                _hotel_code = CommonEnums.ReportHotelCode
            });
            // A business-day record for the picked date supplies the exact start and end times;
            // only the first match is used.
            if (HpretBusiness.Count > 0)
            {
                DateTime start = HpretBusiness.First().TuBusiness._business_start_datetime.Value;
                BDateTime = start;

                DateTime end = HpretBusiness.First().TuBusiness._business_end_datetime.Value;
                EDateTime = end;
            }
            else
            {
                // With no business-day record, the window defaults to today from midnight to one
                // millisecond before the next midnight.
                var str_time = DateTime.Now;
                BDateTime = str_time.Date;
                var str_time_2 = DateTime.Now;
                var str_time_3 = str_time_2.Date;
                var end_time = str_time_3.AddDays(1);
                EDateTime = end_time.AddMilliseconds(-1);

                var select = BeginDate.SelectedDate;
                // For a day other than today, the window becomes the picked value through the
                // picked date plus one day minus 1 ms. With the picked date at midnight, that
                // covers that day up to 23:59:59.999.
                if (select.Value.Date != DateTime.Now.Date)
                {
                    BDateTime = BeginDate.SelectedValue;
                    var end_time2 = BeginDate.SelectedDate;
                   
                    EDateTime = end_time2.Value.AddDays(1).AddMilliseconds(-1);
                }
            }

            ObservableCollection<OrderRelaModel> pret = HotelConnect.QueryDailyAccounts(new THBusiness
            {
                _business_start_datetime = BDateTime,
                _business_end_datetime = EDateTime,
                _hotel_code = CommonEnums.ReportHotelCode
            });
           
            float u_total = 0;
            float u_totalroomprice = 0;
            float u_otherprice = 0;
            foreach (var re in pret)
            {
                DailyReceiveableDetailRptModel report = new DailyReceiveableDetailRptModel();
                report.HousingScheme = re.UOrder.StandardName;
                report.Charge = Convert.ToSingle(re.UOrder.Ff);
                // A missing check-in or checkout time is shown as the current time, so each row
                // still gets a value.
                report.CheckinTime = re.UOrder._check_in_time==null?DateTime.Now:DateTime.Parse(re.UOrder._check_in_time.ToString());
                report.CheckoutTime = re.ShowOutTime == null ? DateTime.Now : DateTime.Parse(re.ShowOutTime.ToString());
                string type = re.UOrder._market_type;
                report.Customer = type;
                report.StartTime = BDateTime.Value;
                report.EndTime = EDateTime.Value;
                report.Id = re._order_no;
                report.Name = re.UOrder._name;
                report.other = Convert.ToSingle(re.UOrder.Sp) + Convert.ToSingle(re.UOrder.Cy);
                report.Price = Convert.ToSingle(re.UOrder._price);
                report.Roomno = re.RoomNumber;
                report.State = re.Invoicname;
                // These three sums are running totals, so Total, Totalff and TotalOther first hold
                // the sum up to that row. Example: charges 100 and 50 with other 20 and 0 give
                // Total 120 on row one and 170 on row two.
                u_total = u_total + Convert.ToSingle(report.Charge) + Convert.ToSingle(report.other);
                report.Total = u_total;
                u_totalroomprice = u_totalroomprice + report.Charge; 
                report.Totalff = u_totalroomprice;
                u_otherprice = u_otherprice + report.other;
                // TotalPrice is per row only, charge plus other, unlike the running fields around
                // it.
                report.TotalPrice = Convert.ToSingle(report.Charge) + Convert.ToSingle(report.other);
                report.TotalOther = u_otherprice;
                u_models.Add(report);
            }
            if (u_models.Count > 0)
            {
                // Overwrites the running values with the grand totals, so every row carries the
                // same totals. In the example, both rows end with Total 170, Totalff 150 and
                // TotalOther 20.
                u_models.ForEach(cc =>
                {
                    cc.Totalff = u_totalroomprice;
                    cc.TotalOther = u_otherprice;
                    cc.Total = u_total;
                });
            }
            // GetDateData reads these later when the viewer asks for the header dataset.
            PAR.StartTime = BDateTime;
            PAR.EndTime = EDateTime;
            hotelName = HotelConnect.SearchHHotel(new THHotel { _hotel_code = CommonEnums.ReportHotelCode }).First()._name;
            document = ReportViewer.DisplayReport("DailyReceiveableDetailRpt.rdlx", OnLocateDataSource, hotelName);
        }

        /// <summary>
        /// The viewer calls this once per dataset it needs. DataSet1 gets the detail rows and
        /// DataSet2 gets the one-row date range.
        /// </summary>
        private void OnLocateDataSource(object sender, LocateDataSourceEventArgs args)
        {
            if (args.DataSourceName == "DataSource1")
            {
                if (args.DataSetName == "DataSet1")
                {
                    args.Data = load_data();
                }
                if (args.DataSetName == "DataSet2")
                {
                    args.Data = GetDateData();
                }

            }
        }

        //主表数据
        private object load_data()
        {
            return u_models;
        }

        //头表数据统计日期时间段
        private object GetDateData()
        {
            List<ReportDateModel> list = new List<ReportDateModel>();
            ReportDateModel repDat = new ReportDateModel();
            repDat.StartTime = PAR.StartTime.Value;
            repDat.EndTime = PAR.EndTime.Value;
            list.Add(repDat);
            return list;
        }


        public void Inint()
        {
            BeginDate.SelectedDate = DateTime.Now;
        }



        private void Grid_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {

        }


        public THSysConstant GetBusinessTime(THSysConstant sys)
        {
            ObservableCollection<THSysConstant> sysConsU = HotelConnect.SearchHSysConstant(sys);
            return sysConsU.FirstOrDefault();
        }

        //导出报表
        private void Export_Button_Click(object sender, RoutedEventArgs e)
        {
            // Exports whatever document the last InintReport call displayed.
            document.ExportOut("应收日报明细");
        }
    }
}
