/*
 * Shows a check-in analysis page report for one business date in an ActiveReports viewer and can
 * export it to an .xls file. FillReportData loads the report definition, puts the hotel's name
 * into its first parameter and hands the document to the viewer. When the viewer asks for data,
 * OnLocateDataSource calls load_data, which reads the date picker and queries the hotel service
 * for that date. The refresh button repeats the whole load, and export renders the document from
 * the latest load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Document;
using System.IO;
using Reports.ReportModels;
using GrapeCity.ActiveReports.Extensibility.Rendering;
using GrapeCity.ActiveReports.Rendering.IO;
using GrapeCity.ActiveReports.Export.Excel.Page;
using Model.ServiceConnect;
using Model.HotelService;
using Common;

namespace Reports.View
{
    /// <summary>
    /// CheckinAnalysisByCheckinStandand.xaml 的交互逻辑
    /// </summary>
    public partial class CheckinAnalysisByCheckinStandand : UserControl
    {
        private PageDocument document;
        /// <summary>
        /// Report definitions are read from the Reports\AR folder under the application's base
        /// directory.
        /// </summary>
        private string CurrentFileLocation = System.AppDomain.CurrentDomain.BaseDirectory + @"Reports\AR\";
        private string hotelName = string.Empty;

        public CheckinAnalysisByCheckinStandand()
        {
            InitializeComponent();
            FillReportData();
        }

        private void FillReportData()
        {
            try
            {
                PageReport report = new PageReport(new FileInfo(CurrentFileLocation + "CheckinAnalysisByCheckinStandand.rdlx"));
                document = new PageDocument(report);
                document.LocateDataSource += new LocateDataSourceEventHandler(OnLocateDataSource);
                // First throws if no hotel matches the report hotel code, and the rethrow below
                // passes that exception to the caller.
                hotelName = HotelConnect.SearchHHotel(new Model.HotelService.THHotel { _hotel_code = CommonEnums.ReportHotelCode }).First()._name;

                // Parameter 0's default is replaced rather than appended to, so repeated loads
                // keep a single hotel name value.
                report.Report.ReportParameters[0].DefaultValue.Values.Clear();
                report.Report.ReportParameters[0].DefaultValue.Values.Add(hotelName);
                this.ReportViewer.LoadDocument(document);
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void OnLocateDataSource(object sender, LocateDataSourceEventArgs args)
        {
            // The handler does not check data set names, so every data set the report requests
            // receives the object from load_data.
            args.Data = load_data();
        }

        public object load_data()
        {
            List<CheckinAnalysisByStandardModel> resultsData = new List<CheckinAnalysisByStandardModel>();
            // Defaults to yesterday; for example, if no date is picked on the 10th, the query runs
            // for the 9th.
            DateTime selectDate = DateTime.Now.Date.AddDays(-1);

            // The picker is read through its Dispatcher so the access runs on the control's
            // thread, whichever thread raised the data request.
            this.Date.Dispatcher.Invoke(new Action(() =>
            {

                if (this.Date.SelectedDate != null)
                {
                    selectDate = Convert.ToDateTime(this.Date.SelectedDate);
                }
                else
                {
                    // An empty picker is filled with yesterday so the screen shows the date the
                    // query actually used.
                    this.Date.SelectedDate = System.DateTime.Now.Date.AddDays(-1);
                }
            }));

            THSysConstant remark = HotelConnect.SearchHSysConstant(new THSysConstant()
            {
                _code = Constants.YRJZ,
                _hotel_code = CommonEnums.ReportHotelCode

            }).FirstOrDefault();

            string fv = remark != null ? remark._first_value : null;

            var results = Model.ServiceConnect.HotelConnect.SearchHCheckinAnalysisByStandand(new THCheckinAnalysisByStandand()
            {
                BusinessDate = selectDate,
                HotelCode = CommonEnums.ReportHotelCode
            });

            return results;
        }

        /// <summary>
        /// 报表导出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Export_Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string ExportDirector = "";
                System.Windows.Forms.SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog();
                sfd.Filter = "*.xls|.xls";
                sfd.FileName = "入住分析表-按入住标准";
                if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    ExportDirector = sfd.FileName;

                    ExcelRenderingExtensionSettings setting = new ExcelRenderingExtensionSettings();
                    setting.FileFormat = FileFormat.Xls;
                    ExcelRenderingExtension render = new ExcelRenderingExtension();
                    // The provider gets the chosen file's folder and its name without extension;
                    // for example, a chosen x.xls in folder F gives folder F and base name x.
                    FileStreamProvider provider = new FileStreamProvider(new DirectoryInfo(ExportDirector).Parent, Path.GetFileNameWithoutExtension(new DirectoryInfo(ExportDirector).Name));

                    // Any failure while rendering or writing is caught below and reported in a
                    // message box instead of propagating.
                    document.Render(render, provider, setting.GetSettings());
                    MessageBox.Show("文件已经成功导出！");
                }

            }
            catch (Exception)
            {
                MessageBox.Show("导出文件错误请检查相关设置！");
            }

        }

        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            FillReportData();
        }
    }
}
