/*
 * Shows the page report laid out in UnitGuaDetailRpt.rdlx in an ActiveReports viewer and exports
 * it to Excel. The constructor builds one PageReport and PageDocument, and every later load and
 * export reuses them. The date handlers write into the shared UnitInPara query. When the document
 * loads, OnLocateDataSource reads the pickers again for DataSet2 and fetches DataSet1 rows with
 * that query. New dates or unit text take effect only when the confirm button reloads the
 * document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Document;
using Model.HotelService;
using Model.ServiceConnect;
using Common;
using Telerik.Windows.Controls;
using GrapeCity.ActiveReports.Viewer.Win;
using GrapeCity.ActiveReports.Export.Excel;
using GrapeCity.ActiveReports.Export.Excel.Page;
using GrapeCity.ActiveReports.Rendering.IO;
using GrapeCity.ActiveReports.Extensibility.Rendering;
using GrapeCity.ActiveReports.Extensibility.Rendering.IO;

namespace Reports.View
{
    /// <summary>
    /// 单位挂账
    /// </summary>
    public partial class UnitGuaDetailReport : UserControl
    {        
        /// <summary>
        /// Layouts are read from Reports\AR under the application base directory, so the .rdlx
        /// files must sit beside the executable.
        /// </summary>
        private string CurrentFileLocation = AppDomain.CurrentDomain.BaseDirectory + @"Reports\AR\";
        private PageDocument document;
        string hotelName = string.Empty;
        DateTime _bd;
        DateTime _ed;
        /// <summary>
        /// Shared filter for DataSet1. It starts at 00:00 on the first day of the current month and
        /// ends today at 23:59:00, and the date handlers overwrite both times.
        /// </summary>
        private UnitInPara par = new UnitInPara()
        {
            HotelCode = User.GetHotel()._hotel_code,            
            StartTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1),
            EndTime = DateTime.Now.Date.AddHours(23).AddMinutes(59)
        };
        PageReport report;
        public UnitGuaDetailReport()
        {
            InitializeComponent();
            //绑定数据源
            report = new PageReport(new FileInfo(CurrentFileLocation + "UnitGuaDetailRpt.rdlx"));
            document = new PageDocument(report);
            document.LocateDataSource += new LocateDataSourceEventHandler(OnLocateDataSource);
            // The title hotel is looked up by CommonEnums.ReportHotelCode, not by the user's hotel
            // code used in the query. First throws if the lookup returns nothing.
            hotelName = HotelConnect.SearchHHotel(new THHotel { _hotel_code = CommonEnums.ReportHotelCode }).First()._name;
            BeginDate.DateTimeText = par.StartTime.ToString();
            EndDate.DateTimeText = par.EndTime.ToString();
            Load_Report();
        }
        private void Load_Report()
        {
            // Parameter 0 is cleared before the hotel name is added, so it keeps a single value
            // across reloads. LoadDocument then has the viewer pull its data through
            // OnLocateDataSource.
            this.report.Report.ReportParameters[0].DefaultValue.Values.Clear();
            this.report.Report.ReportParameters[0].DefaultValue.Values.Add(hotelName);
            this.ReportViewer.LoadDocument(document);
        }        

        //加载一个数据源
        private void OnLocateDataSource(object sender, LocateDataSourceEventArgs args)
        {
            _bd = DateTime.Now.Date;
            _ed = DateTime.Now.Date.AddDays(1).AddSeconds(-1);
            // Dispatcher.Invoke runs the picker reads on the control's thread and waits for them,
            // so _bd and _ed are set before any data set is built below. An empty picker resets
            // both to today, 00:00:00 to 23:59:59.
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (BeginDate.SelectedValue is null || EndDate.SelectedValue is null)
                {
                    BeginDate.SelectedValue = DateTime.Now.Date;
                    EndDate.SelectedValue = DateTime.Now.Date.AddDays(1).AddSeconds(-1);
                }
                // These values feed only DataSet2. DataSet1 filters by par, whose dates come from
                // DateTimeText through the SelectionChanged handlers.
                _bd = Convert.ToDateTime(BeginDate.SelectedValue);
                _ed = Convert.ToDateTime(EndDate.SelectedValue);
            }));
            // Names must match the data sets in the .rdlx. Any other name leaves args.Data unset.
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
        /// <summary>
        /// Returns a one-element list holding _bd and _ed, giving DataSet2 a single row.
        /// </summary>
        private object GetDateData()
        {
            List<ReportDateModel> list = new List<ReportDateModel>();
            ReportDateModel data = new ReportDateModel();
            data.StartTime = _bd;
            data.EndTime = _ed;
            list.Add(data);
            return list;
        }
        //加载数据
        private object load_data()
        {
            // UnitName is a UI control, so its text is copied into par.CustomAcc on the UI thread
            // before the service query runs.
            this.Dispatcher.Invoke(new Action(() =>
            {
                par.CustomAcc = UnitName.Text;
            }));
            return HotelConnect.SelectUnitGuaDetail(par);
        }


        /// <summary>
        /// 开始日期
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BeginDate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Convert.ToDateTime parses the picker text and throws FormatException on text it
            // can't parse.
            par.StartTime = Convert.ToDateTime(BeginDate.DateTimeText);
        }
        /// <summary>
        /// 结束日期
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EndDate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            par.EndTime = Convert.ToDateTime(EndDate.DateTimeText);
        }
        /// <summary>
        /// 确定按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            Load_Report();
        }
        /// <summary>
        /// 导出按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Export_Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Windows.Forms.SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog();
                sfd.Filter = "*.xls|.xls";
                sfd.FileName = "单位挂账明细表";
                if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {     
                    // 确定导出数据类型
                    ExcelRenderingExtensionSettings xlssettings = new ExcelRenderingExtensionSettings();
                    xlssettings.FileFormat = GrapeCity.ActiveReports.Export.Excel.Page.FileFormat.XLS;
                    xlssettings.MultiSheet = false; // true:按页生成多sheet; false:生成整张sheet

                    ExcelRenderingExtension xlsext = new ExcelRenderingExtension();
                    // FileStreamProvider gets the chosen folder and the file name without its
                    // extension, and the renderer writes the single-sheet XLS there under that
                    // name.
                    StreamProvider sp = new FileStreamProvider(new DirectoryInfo(sfd.FileName).Parent, Path.GetFileNameWithoutExtension(new DirectoryInfo(sfd.FileName).Name));
                    document.Render(xlsext, sp, xlssettings.GetSettings());
                    MessageBox.Show("文件已经成功导出！");
                }
            }
            catch (Exception)
            {
                // Any failure from the dialog or the render ends here with one generic message,
                // and the exception is discarded.
                MessageBox.Show("导出文件错误请检查相关设置！");
            }
        }


    }
}
