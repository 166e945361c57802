/*
 * Shows the AccountRedRpt page report for the chosen period and exports it. init copies the
 * pickers into PAR, fetches the hotel name and has the viewer display the report with
 * OnLocateDataSource as its data callback. DataSet1 gets the raw result of SelectRedHaccounts
 * without conversion, and DataSet2 gets a one-row period built from PAR.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Common;
using Model.HotelService;
using Model.ServiceConnect;
using Reports.ViewModel;
using GrapeCity.ActiveReports.Document;

namespace Reports.View
{
    /// <summary>
    /// AccountRedReport.xaml 的交互逻辑
    /// </summary>
    public partial class AccountRedReport : UserControl
    {
        PageDocument document;
        string hotelName = string.Empty;
        DateTime? begintime = null;
        DateTime? endtime = null;
        /// <summary>
        /// The constructor calls init, which overwrites these month-to-date defaults with the
        /// picker values, so they are never what the report shows.
        /// </summary>
        ReportInPutPar PAR = new ReportInPutPar() { StartTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1), EndTime = DateTime.Now };

        public AccountRedReport()
        {
            InitializeComponent();
            BeginDate.SelectedValue = DateTime.Now.Date;
            // The end of the range is one millisecond before tomorrow, that is today at
            // 23:59:59.999.
            EndDate.SelectedValue = DateTime.Now.Date.AddDays(1).AddMilliseconds(-1);
            init();
        }

        private void Export_Button_Click(object sender, RoutedEventArgs e)
        {
            // Exports whichever document the last init produced.
            document.ExportOut( "冲调报表");
        }

        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            init();
        }

        private void init()
        {
            PAR.StartTime = BeginDate.SelectedValue;
            PAR.EndTime = EndDate.SelectedValue;
            hotelName = HotelConnect.SearchHHotel(new THHotel()
            {
                _hotel_code = CommonEnums.ReportHotelCode,
            }).First()._name;
            // The returned document is kept so the export button can reach it, and each query
            // click replaces it.
            document = ReportViewer.DisplayReport("AccountRedRpt.rdlx", OnLocateDataSource, hotelName);
        }

        private void OnLocateDataSource(object sender, GrapeCity.ActiveReports.LocateDataSourceEventArgs args)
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

        private object load_data()
        {
            // The query range is re-read from the pickers on the UI thread, while the period row
            // comes from PAR as captured at the last init. The two agree as long as the pickers
            // are unchanged since then.
            this.Dispatcher.Invoke(new Action(() =>
            {
                begintime = BeginDate.SelectedValue;
                endtime = EndDate.SelectedValue;
            }
            ));
            var data = HotelConnect.SelectRedHaccounts(new THAccounts()
            {
                _hotel_code = CommonEnums.ReportHotelCode,
                _consume_time = begintime,
                _consume_time2 = endtime,
            });
            return data; ;
        }

        private object GetDateData()
        {
            List<ReportDateModel> uiData = new List<ReportDateModel>();
            ReportDateModel reportDate = new ReportDateModel();
            // A null bound becomes DateTime.MinValue through GetValueOrDefault.
            reportDate.StartTime = PAR.StartTime.GetValueOrDefault();
            reportDate.EndTime = PAR.EndTime.GetValueOrDefault();
            uiData.Add(reportDate);
            return uiData;
        }
    }
}
