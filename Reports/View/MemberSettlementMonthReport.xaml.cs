/*
 * Shows a monthly member settlement report for the configured hotel, defaulting to the previous
 * calendar month. The month picker rewrites both ends of PAR's range, and the query button redraws
 * the report, whose two data sets crp_OnLoadData serves from PAR.
 */
using Model.HotelService;
using Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Model.ServiceConnect;
using System.Data;
using GrapeCity.ActiveReports;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Reports.View
{
    /// <summary>
    /// MemberSettlementMonthReport.xaml 的交互逻辑
    /// </summary>
    public partial class MemberSettlementMonthReport
    {
        CommReport crp = new CommReport();
        string hotelName = string.Empty;
        /// <summary>
        /// Covers the whole previous month: AddMonths(-1) also rolls January back to December of
        /// the prior year, and EndTime is one second before the current month's first midnight.
        /// </summary>
        Model.HotelService.ReportInPutPar PAR = new Model.HotelService.ReportInPutPar()
        {
            StartTime = new DateTime(DateTime.Now.AddMonths(-1).Year, DateTime.Now.AddMonths(-1).Month,1),
            EndTime = new DateTime(DateTime.Now.Year,DateTime.Now.Month,1).AddSeconds(-1)
        };
        /// <summary>
        /// 构造函数
        /// </summary>
        public MemberSettlementMonthReport()
        {
            InitializeComponent();
            // Only year and month are shown, since the range always spans a whole month.
            BeginDate.DateTimeText = PAR.StartTime.Value.ToString("yyyy-MM");
            crp.OnLoadData += new CommReport.LoadDataDelegate(crp_OnLoadData);
            // First() throws when no hotel matches the configured code.
            hotelName= HotelConnect.SearchHHotel(new THHotel() { _hotel_code = CommonEnums.ReportHotelCode }).First()._name;
            PAR.HotelCode = CommonEnums.ReportHotelCode;
            crp.DisplayReport(ReportViewer, "MemberSettlementMonthReport.rdlx", hotelName);
            
        }

        private object crp_OnLoadData(ReportDataSet rds)
        {
            // Only DataSet1 (settlement rows) and DataSet2 (one-row date header) are served; any
            // other name gets null.
            if (rds.DataSource == "DataSource1" && rds.DataSet == "DataSet1")//获取数据
                return load_data();
            else if (rds.DataSource == "DataSource1" && rds.DataSet == "DataSet2")
            {//获取日期数据
                return GetDateData();
            }
            return null;
        }

        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            crp.DisplayReport(ReportViewer, "MemberSettlementMonthReport.rdlx", hotelName);
        }

        private object load_data()
        {
            return HotelConnect.SelectMemberSettlementMonthReport(PAR);
        }

        private object GetDateData()
        {
            List<ReportDateModel> list = new List<ReportDateModel>();
            ReportDateModel item = new ReportDateModel();
            item.StartTime =(DateTime)PAR.StartTime;
            item.EndTime = (DateTime)PAR.EndTime;
            item.HotelName = hotelName;
            list.Add(item);//添加日期
            return list;
        }
        private void Export_Button_Click(object sender, RoutedEventArgs e)
        {
             crp.ExportOut("会员结算月报");
        }
        private void BeginDate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            PAR.StartTime = Convert.ToDateTime(BeginDate.DateTimeText);
            // The end becomes the last second of the chosen month: a start on the 1st at 00:00:00,
            // plus one month, minus one second, lands at 23:59:59 on that month's last day.
            PAR.EndTime = PAR.StartTime.Value.AddMonths(1).AddSeconds(-1);
        }
    }

   
}
