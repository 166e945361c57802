/*
 * Shows the cash-flow detail report for one date range and an optional salesman filter. The
 * constructor fills the shared PAR query object with today's range and the report hotel code,
 * hooks crp_OnLoadData to crp, and displays the report. The date pickers and the salesman combo
 * then rewrite PAR, and the query button redisplays the report, so the next data load reads the
 * updated PAR. DataSet1 gets the query result and DataSet2 gets a single row with the range and
 * hotel name.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Model;
using Model.HotelService;
using Microsoft.Win32;
using Model.ServiceConnect;
using Common;

namespace Reports.View
{
    /// <summary>
    /// Interaction logic for CashFlowDetailsReport.xaml
    /// </summary>
    public partial class CashFlowDetailsReport : UserControl
    {
        CommReport crp = new CommReport();
        string hotelName = string.Empty;
        /// <summary>
        /// Defaults to today: StartTime is today's midnight and EndTime is that midnight plus one
        /// day minus one second, i.e. 23:59:59 the same day.
        /// </summary>
        ReportInPutPar PAR = new ReportInPutPar()
        {
            StartTime = new DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day),
            EndTime = System.DateTime.Now.Date.AddDays(1).AddSeconds(-1)
        };
        public CashFlowDetailsReport()
        {
            InitializeComponent();
            PAR.HotelCode = global::Common.CommonEnums.ReportHotelCode;
            crp.OnLoadData += new CommReport.LoadDataDelegate(crp_OnLoadData);
            // Only the first match's name is used, so the lookup must return at least one hotel
            // for ReportHotelCode.
            hotelName = HotelConnect.SearchHHotel(new THHotel() { _hotel_code = global::Common.CommonEnums.ReportHotelCode })[0]._name; ;
            BeginDate.DateTimeText = PAR.StartTime.ToString();
            EndDate.DateTimeText = PAR.EndTime.ToString();
            PAR.HotelCode = global::Common.CommonEnums.ReportHotelCode;
            crp.DisplayReport(ReportViewer, "CashFlowDetailsRpt.rdlx", hotelName);

            // salesman初始化

            ObservableCollection<THUser> salesmanlist = WareHouseConnect.SearchHUser(new THUser() { _hotel_code = global::Common.User.GetHotel()._hotel_code });
            foreach (THUser Item in salesmanlist)
            { 
                ComboBoxItem comboxitem = new ComboBoxItem() { Text = Item._name, Value = Item._user_id };
                 this.salesman.Items.Add(comboxitem);
                
            }
            // Inserted after the users so it sits at index 0; its null Value makes
            // salesman_SelectionChanged clear Creater, so the initial selection means no salesman
            // filter.
            this.salesman.Items.Insert(0, new ComboBoxItem() { Text = "全部", Value = null });
            this.salesman.SelectedIndex = 0;
        }

        /// <summary>
        /// Answers crp's data requests by data source and data set name; any other pair gets null.
        /// </summary>
        private object crp_OnLoadData(ReportDataSet rds)
        {
            if (rds.DataSource == "DataSource1" && rds.DataSet == "DataSet1")
            {
                return load_data();
            }
            else if (rds.DataSource == "DataSource1" && rds.DataSet == "DataSet2")
            {
                return GetDateData();
            }
            else
            {
                return null;
            }
        }

        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            crp.DisplayReport(ReportViewer, "CashFlowDetailsRpt.rdlx", hotelName);
        }



        private object load_data()
        {
            return HotelConnect.SelectCashFlowDetails(PAR);
        }
        /// <summary>
        /// Wraps the range in a one-item list so the report can bind it like a table; both times
        /// are set at construction and only replaced by parsed dates, so .Value has a value.
        /// </summary>
        private object GetDateData()
        {
            List<ReportDateModel> list = new List<ReportDateModel>();
            ReportDateModel model = new ReportDateModel();
            model.StartTime = this.PAR.StartTime.Value;
            model.EndTime = PAR.EndTime.Value;
            model.HotelName = hotelName;
            list.Add(model);
            return list;
        }
        #region 导出
        private void Export_Button_Click(object sender, RoutedEventArgs e)
        {
            crp.ExportOut("现金流明细表");
        }

        private void BeginDate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            // Convert.ToDateTime throws if the picker text cannot be parsed as a date.
            PAR.StartTime = Convert.ToDateTime(BeginDate.DateTimeText);
        }

        private void EndDate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            PAR.EndTime = Convert.ToDateTime(EndDate.DateTimeText);
        }
        
        private void salesman_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A null Value (the "全部" entry) removes the salesman filter; otherwise the user id, as
            // a string, becomes Creater.
            ComboBoxItem Item = (sender as Telerik.Windows.Controls.RadComboBox).SelectedItem as ComboBoxItem;
            if (Item.Value != null)
            { PAR.Creater = Item.Value.ToString(); }
            else
            { PAR.Creater = null; }
        }
        #endregion
    }
}
