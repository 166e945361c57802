/*
 * Shows a consumption summary report for the hotel in CommonEnums.ReportHotelCode, filtered by
 * date range, creator and a name text. Each filter handler writes straight into the shared PAR
 * object, and the query button redraws the report, which gets its rows through crp_OnLoadData.
 * Clicking a report hyperlink stores the row's Id and type in ID and TYPEMONEY and opens a modal
 * child report, whose detail rows load_dataDetails builds from those two fields.
 */
using Model.HotelService;
using Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Model.ServiceConnect;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using System.Data;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Viewer.Win;
using GrapeCity.ActiveReports.Extensibility.Rendering;
using GrapeCity.ActiveReports.Rendering.IO;

namespace Reports.View
{
    /// <summary>
    /// MediConsumeSummaryReport.xaml 的交互逻辑
    /// </summary>
    public partial class MediConsumeSummaryReport
    {
        /// <summary>
        /// Report helper whose OnLoadData callback answers every data set of the main report.
        /// </summary>
        CommReport crp = new CommReport();
        string hotelName = string.Empty;
        /// <summary>
        /// The default range runs from the first of the current month at 00:00:00 to today at
        /// 23:59:59, because AddDays(1).AddSeconds(-1) steps one second back from tomorrow's
        /// midnight.
        /// </summary>
        Model.HotelService.ReportInPutPar PAR = new Model.HotelService.ReportInPutPar()
        {
            StartTime = new DateTime(DateTime.Now.Year,DateTime.Now.Month,1),
            EndTime = System.DateTime.Now.Date.AddDays(1).AddSeconds(-1)
        };
        /// <summary>
        /// 构造函数
        /// </summary>
        public MediConsumeSummaryReport()
        {

            InitializeComponent();
            PAR.HotelCode = CommonEnums.ReportHotelCode;
            crp.OnLoadData += new CommReport.LoadDataDelegate(crp_OnLoadData);
            // First() throws if the lookup returns no hotel, so the view cannot be built without a
            // matching hotel record.
            hotelName= HotelConnect.SearchHHotel(new THHotel() { _hotel_code = CommonEnums.ReportHotelCode }).First()._name;
            BeginDate.DateTimeText = PAR.StartTime.ToString();
            EndDate.DateTimeText = PAR.EndTime.ToString();
            PAR.HotelCode = CommonEnums.ReportHotelCode;
            crp.DisplayReport(ReportViewer, "MediConsumeSummaryReport.rdlx", hotelName);
            
        }

        private object crp_OnLoadData(ReportDataSet rds)
        {
            // Data sets are matched by name: DataSet1 gives the summary rows, DataSet2 a one-row
            // date and hotel header, and ChildDataSet1 the detail rows; any other pair gets null.
            if (rds.DataSource == "DataSource1" && rds.DataSet == "DataSet1")//获取数据
                return load_data();
            else if (rds.DataSource == "DataSource1" && rds.DataSet == "DataSet2")
            {//获取日期数据
                return GetDateData();
            }
            else if (rds.DataSource == "DataSource1" && rds.DataSet == "ChildDataSet1")
            {
                return load_dataDetails();
            }
            return null;
        }
        /// <summary>
        /// Redraws with the current PAR, so filter edits take effect only on this click.
        /// </summary>
        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            crp.DisplayReport(ReportViewer, "MediConsumeSummaryReport.rdlx", hotelName);
        }
        private object load_data()
        {
            return HotelConnect.SelectMediConsumeSummary(PAR);
        }

        private object GetDateData()
        {
            List<ReportDateModel> list = new List<ReportDateModel>();
            ReportDateModel item = new ReportDateModel();
            // Both casts need StartTime and EndTime to hold values, or they throw.
            item.StartTime =(DateTime)PAR.StartTime;
            item.EndTime = (DateTime)PAR.EndTime;
            item.HotelName = hotelName;
            list.Add(item);//添加日期
            return list;
        }
        private void Export_Button_Click(object sender, RoutedEventArgs e)
        {
            crp.ExportOut("中介消费汇总表");
        }
        private void BeginDate_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Convert.ToDateTime throws on picker text it cannot parse.
            PAR.StartTime = Convert.ToDateTime(BeginDate.DateTimeText);
        }

        private void EndDate_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            PAR.EndTime = Convert.ToDateTime(EndDate.DateTimeText);
        }
        private void salesman_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBoxItem item = (sender as RadComboBox).SelectedItem as ComboBoxItem;
            // A null Value clears the creator filter instead of sending a string.
            if (item.Value != null)
            {
                PAR.Creater = item.Value.ToString();
            }
            else
            {
                PAR.Creater = null;
            }

        }

        private void RadWatermarkTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Text from the UnitName box becomes the MediName filter.
            PAR.MediName = UnitName.Text;
        }


        private string ID = "";   //单位编号
        private string TYPEMONEY = ""; //绑定钱类型  ff（房费）、xf（消费）
        private void ReportViewer_HyperLink(object sender, GrapeCity.ActiveReports.Viewer.Win.HyperLinkEventArgs e)
        {
            // This separate CommReport is wired to the same crp_OnLoadData, so the child report's
            // ChildDataSet1 is answered by load_dataDetails.
            CommReport crp = new CommReport();
            crp.OnLoadData += new CommReport.LoadDataDelegate(crp_OnLoadData);
            String str = e.HyperLink.ToString();
            Dictionary<Object, Object> dic = Reports.Common.CommStaticMethod.HyperLinkToDictionary(str);
            // The dictionary indexer throws if the link lacks an Id, type or ChildrenReportName
            // entry.
            ID = dic["Id"].ToString();  //当前钩出的数据
            TYPEMONEY = dic["type"].ToString();
            string rdlxstr = dic["ChildrenReportName"].ToString() + ".rdlx";
            ChildrenRpt w = new ChildrenRpt();
            // ID and TYPEMONEY are set before the child report is displayed, so its detail query
            // uses the clicked row.
            crp.DisplayReport(w.Children_ReportViewer, rdlxstr, "");
            e.Handled = true;
            w.Owner = Application.Current.MainWindow;
            // ShowDialog blocks until the detail window closes.
            w.ShowDialog();
        }
        /// <summary>  
        /// 子报表绑定数据源  
        /// </summary>  
        /// <param name="sender"></param>  
        /// <param name="args"></param>  
        private void OnLocateDataSourceDetails(object sender, LocateDataSourceEventArgs args)
        {
            // Supplies the same detail list that crp_OnLoadData returns for ChildDataSet1.
            args.Data = load_dataDetails();
        }
        private object load_dataDetails()
        {
            Model.HotelService.ReportInPutPar PAR = this.PAR;
            PAR.UnitCode = ID;
            PAR.BusinessType = GetBusinessType(TYPEMONEY);
            // This report sends child type "2"; the unit report sends "1".
            PAR.ChildReportType = "2";
            Model.HotelService.CommChildReport[] data = HotelConnect.SelectCommChildReport(PAR);
            return data.ToList();
        }
        private string GetBusinessType(string TYPEMONEY)
        {
            // Only "ff" maps to the FF prefix; "xf" and every other value fall to the XF prefix.
            if (TYPEMONEY == "ff")
            {
                return "YW-SR-FF-";
            }
            else
            {
                return "YW-SR-XF-";
            }
        }
    }
}
