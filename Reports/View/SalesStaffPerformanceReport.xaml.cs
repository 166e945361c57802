/*
 * Shows a salesman performance summary for a date range and a chosen set of salesmen. The
 * constructor fills PAR with month-to-date dates and the report hotel code, hooks crp_OnLoadData
 * and displays the report. It then adds one checked checkbox per returned user, tagged with the
 * user id. The query button turns the checkbox states into PAR.CreaterList and redisplays, so the
 * data callback reads the current PAR. The date pickers update PAR directly.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Model;
using Model.HotelService;
using Model.ServiceConnect;
using System;
using Common;


namespace Reports.View
{
    /// <summary>
    /// Interaction logic for SalesStaffPerformanceReport.xaml
    /// </summary>
    public partial class SalesStaffPerformanceReport : UserControl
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

        List<ComboBoxItem> peoplelist = new List<ComboBoxItem>();
        
        public SalesStaffPerformanceReport()
        {
            InitializeComponent();
            PAR.HotelCode = global::Common.CommonEnums.ReportHotelCode;
            crp.OnLoadData += new CommReport.LoadDataDelegate(crp_OnLoadData);

            hotelName = HotelConnect.SearchHHotel(new THHotel() { _hotel_code = global::Common.CommonEnums.ReportHotelCode })[0]._name; ;
            BeginDate.DateTimeText = PAR.StartTime.ToString();
            EndDate.DateTimeText = PAR.EndTime.ToString();
            crp.DisplayReport(ReportViewer, "SalesStaffPerformanceRpt.rdlx", hotelName);

            // salesman多选框初始化
           ObservableCollection<THUser> salesmanlist = WareHouseConnect.SearchHUser(new THUser() { _salesman = 1, _hotel_code = global::Common.User.GetHotel()._hotel_code });


            // Every box starts checked, which the query button reads as no salesman filter.
            foreach (THUser Item in salesmanlist)
            {
                System.Windows.Controls.CheckBox checkbox = new CheckBox();
                checkbox.FontSize = 15D;
                checkbox.Width = 80D;
                checkbox.IsChecked = true;
                checkbox.Content = Item._name;
                checkbox.Tag = Item._user_id;
                this.wp1.Children.Add(checkbox);
            }
        }

        /// <summary>
        /// DataSet1 gets the performance query and DataSet2 the date row; any other request gets
        /// null.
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




        /// <summary>
        /// flag stays true only when every box is checked, and CreaterList is then null, meaning no
        /// filter. Example: with three salesmen and two checked, CreaterList holds those two ids;
        /// with all three checked it is null; with none checked it is an empty array.
        /// </summary>
        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            bool flag = true;
            List<string> datalist = new List<string>();
            foreach (var item in wp1.Children)
            {
                // Each child of wp1 is used as a CheckBox with a non-null IsChecked and Tag, as
                // the constructor creates them.
                CheckBox checkbox = item as CheckBox;
                if (checkbox.IsChecked.Value == true)
                {
                    datalist.Add(checkbox.Tag.ToString());
                }
                else
                {
                    flag = false;
                }
            }
                PAR.CreaterList = flag ? null : datalist.ToArray();
            crp.DisplayReport(ReportViewer, "SalesStaffPerformanceRpt.rdlx", hotelName);
        }


        private object load_data()
        {
            return HotelConnect.SelectSalesStaffPerformance(PAR);
        }
        /// <summary>
        /// One-row list holding the range for DataSet2; HotelName is left unset here.
        /// </summary>
        private object GetDateData()
        {
            List<ReportDateModel> list = new List<ReportDateModel>();
            ReportDateModel model = new ReportDateModel();
            model.StartTime = this.PAR.StartTime.Value;
            model.EndTime = PAR.EndTime.Value;
            list.Add(model);
            return list;
        }
        #region 导出
        private void Export_Button_Click(object sender, RoutedEventArgs e)
        {
            crp.ExportOut("销售员业绩汇总表");
        }

        private void BeginDate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            PAR.StartTime = Convert.ToDateTime(BeginDate.DateTimeText);
        }

        private void EndDate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            PAR.EndTime = Convert.ToDateTime(EndDate.DateTimeText);
        }

        private void salesman_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        
            ComboBoxItem Item = (sender as Telerik.Windows.Controls.RadComboBox).SelectedItem as ComboBoxItem;

            // An item with a null Value leaves Creater as it was.
            if (Item.Value != null)
            {
                PAR.Creater = Item.Value.ToString();
            }

        }

      
        public List<ComboBoxItem> Peoplelist
        {
            get { return peoplelist; }
            set { peoplelist = value; }
        }
        #endregion

   
    }
}
