/*
 * Shows the unit billing summary report for a date range, optionally filtered by unit name and
 * salesman. The constructor fills PAR with month-to-date dates and the report hotel code, hooks
 * crp_OnLoadData to crp and displays the report. The pickers, the unit name box and the salesman
 * combo each write their value into PAR. The query button redisplays the report, so the next data
 * load uses those values.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using Model.HotelService;
using Model.ServiceConnect;
using System;

namespace Reports.View
{
    /// <summary>
    /// Interaction logic for UnitBillSummaryReport.xaml
    /// </summary>
    public partial class UnitBillSummaryReport : UserControl
    {
        CommReport crp = new CommReport();
        string hotelName = string.Empty;
        /// <summary>
        /// First of this month 00:00 through today 23:59:59; on the 15th, that is the 1st 00:00:00
        /// to the 15th 23:59:59.
        /// </summary>
        ReportInPutPar PAR = new ReportInPutPar()
        {
            StartTime = new DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, 1),
            EndTime = System.DateTime.Now.Date.AddDays(1).AddSeconds(-1)
        };
        public UnitBillSummaryReport()
        {
            InitializeComponent();
            PAR.HotelCode = global::Common.CommonEnums.ReportHotelCode;
            crp.OnLoadData += new CommReport.LoadDataDelegate(crp_OnLoadData);
            hotelName = HotelConnect.SearchHHotel(new THHotel() { _hotel_code = global::Common.CommonEnums.ReportHotelCode })[0]._name; ;
            BeginDate.DateTimeText = PAR.StartTime.ToString();
            EndDate.DateTimeText = PAR.EndTime.ToString();
            PAR.HotelCode = global::Common.CommonEnums.ReportHotelCode;
            crp.DisplayReport(ReportViewer, "UnitBillSummaryReport.rdlx", hotelName);
        }

        /// <summary>
        /// Every request except DataSet1 of DataSource1 gets the one-row date list, including
        /// requests for other data sources.
        /// </summary>
        private object crp_OnLoadData(ReportDataSet rds)
        {
            if (rds.DataSource == "DataSource1" && rds.DataSet == "DataSet1")
            {
                return load_data();
            }
            else
            {
                return GetDateData();
            }
        }

        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            
            crp.DisplayReport(ReportViewer, "UnitBillSummaryReport.rdlx", hotelName);
        }


         
        private object load_data()
        {
            return HotelConnect.SelectUnitBillSummary(PAR);
        }
        /// <summary>
        /// One row with the range and the hotel name for DataSet2.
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
            crp.ExportOut("单位挂账汇总表");
        }

        private void BeginDate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            PAR.StartTime = Convert.ToDateTime(BeginDate.DateTimeText);
        }

        private void EndDate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            PAR.EndTime = Convert.ToDateTime(EndDate.DateTimeText);
        }

       

        #endregion

        private void salesman_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBoxItem Item = (sender as Telerik.Windows.Controls.RadComboBox).SelectedItem as ComboBoxItem;
            // A null Value clears the salesman filter; otherwise the user id, as a string, becomes
            // Creater.
            if (Item.Value != null)
            { PAR.Creater = Item.Value.ToString(); }
            else
            { PAR.Creater = null; }
        }

        /// <summary>
        /// Runs on each text change, so PAR.UnitName tracks the box text before the query button is
        /// pressed.
        /// </summary>
        private void RadWatermarkTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            PAR.UnitName = UnitName.Text;
        }

    }
}
