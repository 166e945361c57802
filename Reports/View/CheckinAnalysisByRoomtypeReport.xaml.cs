/*
 * Shows a page report of check-ins by room type for one business date in a WPF viewer, and exports
 * it to an .xls file. The constructor loads the .rdlx layout, wraps it in a single document, hooks
 * that document's data-source lookup and loads it into the viewer. Each load puts the hotel name
 * into a report parameter and hands the same document to the viewer, which asks the handler for
 * data. The handler then queries rows for the date chosen in SelectDates. Export renders that same
 * document with the Excel extension.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Common;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Export.Excel.Page;
using GrapeCity.ActiveReports.Rendering.IO;
using GrapeCity.ActiveReports.Viewer;
using GrapeCity.ActiveReports.Viewer.Wpf;
using Model.HotelService;
using Model.ServiceConnect;
using Telerik.Windows.Controls;
namespace Reports.View
{
    /// <summary>
    /// CheckinAnalysisByRoomtypeReport.xaml 的交互逻辑
    /// </summary>
    public partial class CheckinAnalysisByRoomtypeReport : UserControl
    {
        /// <summary>
        /// Built once and shared by the viewer and the export, so both get their rows through
        /// OnLocateDataSource.
        /// </summary>
        private PageDocument document;
        private PageReport report;
        /// 当前执行文件位置
        string CurrentFileLocation = AppDomain.CurrentDomain.BaseDirectory + @"Reports\AR\";
        public CheckinAnalysisByRoomtypeReport()
        {
            InitializeComponent();
            // Defaults the picker to yesterday, the same date load_data falls back to when nothing
            // is selected.
            SelectDates.SelectedDate = DateTime.Now.AddDays(-1);
            //表格路径
            report = new PageReport(new System.IO.FileInfo(this.CurrentFileLocation + "CheckinAnalysisByRoomtypeRpt.rdlx"));
            document = new PageDocument(report);
            // The handler must be attached before Load_Report, because loading the document is
            // what asks for its data.
            document.LocateDataSource += new LocateDataSourceEventHandler(OnLocateDataSource);
            Load_Report();
        }

        /// <summary>
        /// 查询按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            Load_Report();
        }
        /// <summary>
        /// 调用查询方法
        /// </summary>
        private void Load_Report()
        {
            string hotelName = string.Empty;
            // The search branch reads the first hotel it returns, so it needs at least one result.
            string hotel_code = global::Common.User.GetHotel()._hotel_code;
            if (string.IsNullOrWhiteSpace(hotel_code))
            {
                hotelName = HotelConnect.SearchHHotelList(new THHotel()
                {
                    _hotel_code = hotel_code
                }).FirstOrDefault()._name;
            }
            else
            {
                hotelName = global::Common.User.GetHotel()._name;
            }
            // Index 0 is the layout's first parameter, and the name is added to its default values
            // before each load.
            report.Report.ReportParameters[0].DefaultValue.Values.Add(hotelName);
            ReportViewer.LoadDocument(document);
        }

        private void OnLocateDataSource(object sender, LocateDataSourceEventArgs args)
        {
            //根加查询条件加载数据对象
            args.Data = load_data();
        }
        /// <summary>
        /// 查询数据
        /// </summary>
        /// <returns></returns>
        private object load_data()
        {
            var selectedDateValue = DateTime.Now.AddDays(-1).Date;
            // Dispatcher.Invoke reads the picker on its own thread and waits, so the date is set
            // before the query runs.
            SelectDates.Dispatcher.Invoke(new Action(() =>
            {
                if (SelectDates.SelectedDate != null) selectedDateValue = (DateTime)SelectDates.SelectedDate;
            }));
            // The hotel code comes from CommonEnums.ReportHotelCode, not from the user's hotel
            // used for the name.
            return HotelConnect.SearchHCheckinAnalysisByRoomtype(new THCheckinAnalysisByRoomtype() { BusinessDate = selectedDateValue, HotelCode = CommonEnums.ReportHotelCode }).ToList();
        }
        /// <summary>
        /// 导出点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Export_Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {


                var sfd = new System.Windows.Forms.SaveFileDialog();
                sfd.Filter = "*.xls|*.xls";
                sfd.FileName = "入住分析表(按房型)";
                if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    ExcelRenderingExtensionSettings settings = new ExcelRenderingExtensionSettings();
                    settings.FileFormat = FileFormat.Xls;
                    ExcelRenderingExtension ex = new ExcelRenderingExtension();
                    // The provider gets the folder and the bare file name separately, so
                    // C:\out\a.xls gives folder C:\out and name "a".
                    FileStreamProvider ft = new GrapeCity.ActiveReports.Rendering.IO.FileStreamProvider(new DirectoryInfo(sfd.FileName).Parent, Path.GetFileNameWithoutExtension(new DirectoryInfo(sfd.FileName).Name));
                    document.Render(ex, ft, settings.GetSettings());
                    MessageBox.Show("文件已经成功导出！");
                }
            }
            catch (Exception in_e)
            {

                // Any failure in the dialog or the render ends here with this message.
                MessageBox.Show("导出文件错误请检查相关设置！");
            }


        }
    }
}
