/*
 * Shows a front-desk settlement detail report in an ActiveReports viewer, filtered by a date range
 * and an optional user, and exports it to .xls. The constructor builds the report and document
 * once, fills the user combo box and loads the document; later loads reuse that same document. The
 * selection handlers copy date and user choices into PAR. When the viewer requests data,
 * OnLocateDataSource answers DataSet1 with the settlement query run on PAR and DataSet2 with a
 * one-row date range read from the pickers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Document;
using Telerik.Windows.Controls;
using System.IO;
using Common;
using GrapeCity.ActiveReports.Extensibility.Rendering;
using GrapeCity.ActiveReports.Rendering.IO;
using GrapeCity.ActiveReports.Export.Excel.Page;
using Reports.ReportModels;
using Reports.Common;
using System.Windows.Threading;
using Model.HotelService;
using Model.ServiceConnect;

namespace Reports.View
{
    /// <summary>
    /// FrontSettlementDetailReport.xaml 的交互逻辑
    /// </summary>
    public partial class FrontSettlementDetailReport : UserControl
    {
        private PageDocument document;
        private PageReport report;
        private string CurrentFileLocation = System.AppDomain.CurrentDomain.BaseDirectory + @"Reports\AR\";
        private DateTime _bd, _ed;
        private string hotelName = string.Empty;
        /// <summary>
        /// Query parameters shared by the selection handlers and load_data; the initial range
        /// covers today from 00:00 to 23:59.
        /// </summary>
        private ReportInPutPar PAR = new ReportInPutPar()
        {
            StartTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day),
            EndTime = DateTime.Now.Date.AddHours(23).AddMinutes(59),
            HotelCode = User.GetHotel()._hotel_code
        };

        public FrontSettlementDetailReport()
        {
            InitializeComponent();
            report = new PageReport(new FileInfo(CurrentFileLocation + "FrontSettlementDetailRpt.rdlx"));
            document = new PageDocument(report);
            document.LocateDataSource += new LocateDataSourceEventHandler(OnLocateDataSource);
            var _hotel_code = CommonEnums.ReportHotelCode;
            // Replaces the HotelCode taken from User.GetHotel() in the initializer, so queries use
            // the report hotel code.
            PAR.HotelCode = _hotel_code;
            BeginDate.DateTimeText = PAR.StartTime.ToString();
            EndDate.DateTimeText = PAR.EndTime.ToString();
            hotelName = HotelConnect.SearchHHotel(new THHotel { _hotel_code = CommonEnums.ReportHotelCode }).First()._name;
            //Get SALESMAN
            var us = Model.WareHouseConnect.SearchHUser(new THUser { _hotel_code = _hotel_code });
            // Each user becomes an item whose text is the name and whose value is the user id,
            // which salesman_SelectionChanged later passes on as the Creater filter.
            foreach (THUser item in us)
            {
                ComboBoxItem cbItem = new ComboBoxItem()
                {
                    Text = item._name,
                    Value = item._user_id
                };
                this.salesman.Items.Add(cbItem);
            }
            // The 全部 entry is inserted at the top after the loop, so index 0 selects it by
            // default.
            this.salesman.Items.Insert(0, new ComboBoxItem()
            {
                Text = "全部",
                Value = 0
            });
            this.salesman.SelectedIndex = 0;
            Load_Report();
        }

        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            Load_Report();
        }

        /// <summary>
        /// 加载报表
        /// </summary>
        private void Load_Report()
        {
            // Only the hotel name parameter is reset here; the date and user filters are picked up
            // through PAR and the pickers when data is requested.
            report.Report.ReportParameters[0].DefaultValue.Values.Clear();
            report.Report.ReportParameters[0].DefaultValue.Values.Add(hotelName);
            this.ReportViewer.LoadDocument(document);
        }

        private void OnLocateDataSource(object sender, LocateDataSourceEventArgs args)
        {
            // The fallback range is today from 00:00:00 to 23:59:59, one second before the next
            // midnight.
            _bd = DateTime.Now.Date;
            _ed = DateTime.Now.Date.AddDays(1).AddSeconds(-1);
            this.Dispatcher.Invoke(new Action(() =>
            {
                // If either picker is empty, both are reset to today, so a chosen date is never
                // paired with a default one.
                if (!BeginDate.SelectedValue.HasValue || !EndDate.SelectedValue.HasValue)
                {
                    BeginDate.SelectedValue = DateTime.Now.Date;
                    EndDate.SelectedValue = DateTime.Now.Date.AddDays(1).AddSeconds(-1);
                }
                _bd = Convert.ToDateTime(BeginDate.SelectedValue);
                _ed = Convert.ToDateTime(EndDate.SelectedValue);
            }));

            // The settlement query takes its range from PAR, which the SelectionChanged handlers
            // maintain, while DataSet2 uses the picker values read just above; data sets with
            // other names get no data from this handler.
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
        //报表日期字段赋值
        private object GetDateData()
        {
            // Wraps the range in a one-element list so the report can bind it as a data set for
            // its date fields.
            List<ReportDateModel> dates = new List<ReportDateModel>();
            ReportDateModel rdm = new ReportDateModel();
            rdm.StartTime = _bd;
            rdm.EndTime = _ed;
            dates.Add(rdm);
            return dates;
        }
        //报表数据
        private object load_data()
        {
            object ht = null;
            var arrHt = HotelConnect.SelectFrontSettlementDetails(PAR);//1.查询结算单
            ht = arrHt;
            return ht;
        }

        private void Export_Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string ExportDirector = "";
                System.Windows.Forms.SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog();
                sfd.Filter = "*.xls|.xls";
                sfd.FileName = "前台结算明细表";
                if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    ExportDirector = sfd.FileName;
                    ExcelRenderingExtensionSettings setting = new ExcelRenderingExtensionSettings();
                    setting.FileFormat = FileFormat.Xls;
                    // With MultiSheet off, the rendered pages go to a single worksheet.
                    setting.MultiSheet = false;
                    ExcelRenderingExtension render = new ExcelRenderingExtension();
                    // The provider receives the chosen file's folder and base name; for a chosen
                    // x.xls in folder F it gets folder F and name x.
                    FileStreamProvider provider = new FileStreamProvider(new DirectoryInfo(ExportDirector).Parent, System.IO.Path.GetFileNameWithoutExtension(new DirectoryInfo(ExportDirector).Name));
                    document.Render(render, provider, setting.GetSettings());
                    MessageBox.Show("文件已经成功导出！");
                }
            }
            catch (Exception)
            {
                MessageBox.Show("导出文件错误请检查相关设置！");
            }
        }

        public class ComboBoxItem
        {
            public string Text { get; set; }
            public object Value { get; set; }

            /// <summary>
            /// Returning Text makes the combo box display the user's name.
            /// </summary>
            public override string ToString()
            {
                return Text;
            }
        }

        private void BeginDate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // PAR takes the picker's displayed text; text that Convert.ToDateTime cannot parse
            // throws here.
            PAR.StartTime = Convert.ToDateTime(BeginDate.DateTimeText);
        }

        private void EndDate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            PAR.EndTime = Convert.ToDateTime(EndDate.DateTimeText);
        }

        private void salesman_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBoxItem item = (sender as RadComboBox).SelectedItem as ComboBoxItem;
            // An item with a null Value leaves the current Creater filter unchanged.
            if (item.Value != null)
            {
                // The 全部 entry has Value 0, which is not null, so it is recognised by its text and
                // clears the filter instead of sending "0".
                if (item.Text == "全部")
                {
                    PAR.Creater = null;
                    return;
                }
                PAR.Creater = item.Value.ToString();
            }
        }
    }
}
