/*
 * Displays a page report of check-in analysis by guest source for a single business date at the
 * configured hotel, and can export it to Excel. Init sets the date picker, loads the
 * CheckinAnalysisByGuestSource.rdlx layout, attaches OnLocateDataSource and reads the hotel name,
 * then loads the document. Each load or refresh makes the engine request data, which load_data
 * fetches from the hotel service for the picked date.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Export.Excel.Page;
using Model.HotelService;
using Model.ServiceConnect;

namespace Reports.View
{
    /// <summary>
    /// CheckinAnalysisByGuestSourceReport.xaml 的交互逻辑
    /// </summary>
    public partial class CheckinAnalysisByGuestSourceReport : UserControl
    {
        private string CurrentFileLocation = AppDomain.CurrentDomain.BaseDirectory + "Reports\\AR\\";

        private PageDocument document;
        private PageReport report;
        private String hotelName=String.Empty;

        public CheckinAnalysisByGuestSourceReport()
        {
            InitializeComponent();
            Init();
        }

        public void Load_Report()
        {
            //加载酒店名称
            report.Report.ReportParameters[0].DefaultValue.Values.Clear();
            report.Report.ReportParameters[0].DefaultValue.Values.Add(hotelName);
            ReportViewer.LoadDocument(document);
        }

        public void Init()
        {
            // Defaults to yesterday, set before the first Load_Report so the initial query has a
            // date.
            Date.SelectedValue = DateTime.Now.Date.AddDays(-1);
            report = new PageReport(new FileInfo(CurrentFileLocation + "CheckinAnalysisByGuestSource.rdlx"));
            document = new PageDocument(report);
            document.LocateDataSource += OnLocateDataSource;

            //加载酒店名称
            hotelName = HotelConnect.SearchHHotel(new THHotel() { _hotel_code = global::Common.CommonEnums.ReportHotelCode })
                .First()._name;
            Load_Report();

            
        }

       private void OnLocateDataSource(object sender, LocateDataSourceEventArgs args)
        {
            // Only DataSet1 of DataSource1 is supplied; other datasets get no data.
            if (args.DataSourceName == "DataSource1" && args.DataSetName == "DataSet1")
            {
                args.Data = load_data();
            }
        }

        private object load_data()
       {
           // Fallback of yesterday, replaced inside the Invoke once the picker is read.
           var queryDate = DateTime.Now.Date.AddDays(-1);

            //获得查询日期
            this.Dispatcher.Invoke((Action)(() =>
            {
                // An empty picker is reset to yesterday, so the date on screen and the queried
                // date stay the same.
                if (!Date.SelectedValue.HasValue)
                {
                    Date.SelectedValue = DateTime.Now.Date.AddDays(-1);
                }
                   queryDate = Date.SelectedValue.Value;
            }));

            // The service result is handed to the engine unconverted, as the dataset's data.
            return HotelConnect.SearchHCheckinAnalysisByGuest(new THCheckinAnalysisByGuest() { BusinessDate = queryDate,HotelCode = global::Common.CommonEnums.ReportHotelCode });
       }

       private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            Load_Report();
        }

        /// <summary>
        /// Renders the loaded document to one .xls worksheet, built from the chosen folder and file
        /// name without extension; any error only shows a generic message.
        /// </summary>
        private void Export_Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var saveFileDialog = new System.Windows.Forms.SaveFileDialog();
                saveFileDialog.Filter = "*.xls|.xls";
                saveFileDialog.FileName = "客人入住分析(按客源)";
                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    var export = new ExcelRenderingExtensionSettings();
                    export.FileFormat = FileFormat.Xls;
                    export.MultiSheet = false;
                    var renderer = new ExcelRenderingExtension();
                    var sp = new GrapeCity.ActiveReports.Rendering.IO.FileStreamProvider(new DirectoryInfo(saveFileDialog.FileName).Parent, Path.GetFileNameWithoutExtension(new DirectoryInfo(saveFileDialog.FileName).Name));
                    document.Render(renderer, sp, export.GetSettings());
                    MessageBox.Show("文件已经成功导出！");
                }
            }
            catch (Exception)
            {
                MessageBox.Show("导出文件错误请检查相关设置！");
            }
        }


    }
}
