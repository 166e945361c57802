/*
 * Shows a summary of medi bills through a shared CommReport helper and the
 * MediBillSummaryReport.rdlx template. PAR holds the query filters: time range, hotel code,
 * creator and medi name. The picker, combo and text handlers keep PAR updated as the user edits.
 * DisplayReport is given the viewer, the template name and the hotel name. When crp raises
 * OnLoadData, DataSet1 gets the service result for PAR and DataSet2 gets a single row with the
 * range and hotel name.
 */
using Common;
using Model.HotelService;
using Model.ServiceConnect;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace Reports.View
{
    /// <summary>
    /// MediBillSummaryReport.xaml 的交互逻辑
    /// </summary>
    public partial class MediBillSummaryReport : UserControl
    {
        private CommReport crp = new CommReport();

        private string hotelName = string.Empty;
        /// <summary>
        /// The range defaults to the first of the current month at 00:00:00 through today at
        /// 23:59:59.
        /// </summary>
        private ReportInPutPar PAR = new ReportInPutPar
        {
            StartTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1),
            EndTime = DateTime.Now.Date.AddDays(1).AddSeconds(-1)
        };
        public MediBillSummaryReport()
        {
            InitializeComponent();


            // Attached before the first DisplayReport so the initial report receives data.
            crp.OnLoadData += crp_OnLoadData;

            PAR.HotelCode = CommonEnums.ReportHotelCode;

            hotelName = HotelConnect.SearchHHotel(new THHotel() { _hotel_code = CommonEnums.ReportHotelCode }).First()._name;
            BeginDate.DateTimeText = PAR.StartTime.ToString();
            EndDate.DateTimeText = PAR.EndTime.ToString();


            PAR.HotelCode = CommonEnums.ReportHotelCode;
            crp.DisplayReport(ReportViewer, "MediBillSummaryReport.rdlx", hotelName);

        }
        /// <summary>
        /// 查询按键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            crp.DisplayReport(ReportViewer, "MediBillSummaryReport.rdlx", hotelName);
        }

        /// <summary>
        /// Returns null for any data source or data set other than DataSource1 with DataSet1 or
        /// DataSet2.
        /// </summary>
        private object crp_OnLoadData(ReportDataSet rds)
        {
            if (rds.DataSource == "DataSource1" && rds.DataSet == "DataSet1")
                return load_data();

            else if (rds.DataSource == "DataSource1" && rds.DataSet == "DataSet2")
                return GetDateData();
            else
                return null;
        }

        /// <summary>
        /// 加载营业统计数据
        /// </summary>
        /// <returns></returns>
        private object load_data()
        {
            // The whole PAR is sent, so the creator and medi name filters apply along with the
            // range.
            return HotelConnect.SelectMediBillSummary(PAR);
        }

        private object GetDateData()
        {
            List<ReportDateModel> modelList = new List<ReportDateModel>();

            var model = new ReportDateModel();
            // Both .Value calls throw if the range bound is null.
            model.StartTime = PAR.StartTime.Value;
            model.EndTime = PAR.EndTime.Value;
            model.HotelName = hotelName;
            modelList.Add(model);

            return modelList;
        }

        /// <summary>
        /// 导出数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Export_Button_Click(object sender, RoutedEventArgs e)
        {
            crp.ExportOut("中介挂账汇总表");
        }

        private void BeginDate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Convert.ToDateTime parses the text with the current culture; null text gives
            // DateTime.MinValue, and unparsable text throws FormatException.
            PAR.StartTime = Convert.ToDateTime((BeginDate as RadDateTimePicker).DateTimeText);

        }


        private void EndDate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            PAR.EndTime = Convert.ToDateTime((EndDate as RadDateTimePicker).DateTimeText);

        }


        private void salesman_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var info = (sender as RadComboBox).SelectedItem as ComboBoxItem;
            // A null Value clears the creator filter; otherwise its string form is used.
            if (info.Value != null)
                PAR.Creater = info.Value.ToString();
            else
                PAR.Creater = null;
        }

        private void RadWatermarkTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The name filter follows the box on every keystroke but only applies on the next
            // query.
            PAR.MediName = UnitName.Text;
        }

    }
}
