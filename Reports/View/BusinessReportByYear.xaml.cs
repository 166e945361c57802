/*
 * Shows a yearly business report from the BusinessReportByYearRpt.rdlx template in the
 * application's Reports\AR folder. The constructor builds the report and document, hooks
 * LocateDataSource, looks up the hotel name and calls Init. Init fills the year combo, selects the
 * current year at the top and loads the report. On each data request the handler copies the combo
 * text into selectYear, then serves DataSet1 with the service's year summary and DataSet2 with one
 * row holding the first start and last end of that year's business periods. The query button
 * reloads, and export renders the same document to .xls.
 */
using Common;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Expressions;
using Model.HotelModels;
using Model.HotelService;
using Model.ServiceConnect;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Reports.View
{
    /// <summary>
    /// BusinessReportByYear.xaml 的交互逻辑
    /// </summary>
    public partial class BusinessReportByYear : System.Windows.Controls.UserControl
    {
        private PageDocument document; //生成一个新页面名称document
        private PageReport report;//新声明报表
        /// <summary>
        /// Folder of the .rdlx templates, relative to the application's base directory.
        /// </summary>
        private  string CurrentFileLocation = AppDomain.CurrentDomain.BaseDirectory + @"Reports\AR\";
        public BusinessReportByYear()
        {
            InitializeComponent();
            report = new PageReport(new System.IO.FileInfo(CurrentFileLocation + @"BusinessReportByYearRpt.rdlx"));

            document = new PageDocument(report);
            document.LocateDataSource += OnLocateDataSource;

            // The hotelName field initializer runs before this constructor body, so the name set
            // here is not reset to empty. First() throws if no hotel matches.
            hotelName = HotelConnect.SearchHHotel(new THHotel() { _hotel_code = CommonEnums.ReportHotelCode }).First()._name;

            Init();
        }

        /// <summary>
        /// 酒店名称
        /// </summary>
        private string hotelName = string.Empty;
        /// <summary>
        /// 初始化数据
        /// </summary>
        public void Init()
        {
            // Clearing first means a second Init call does not duplicate the years.
            ComBoxByYear.Items.Clear();

            ObservableCollection<string> yearsList = HotelConnect.SelectAllYear();

            HotelConnect.SelectAllMonth();

            foreach (var year in yearsList)
            {
                // The nested ComboBoxItem is used, and its ToString returns Text, so the combo
                // displays, and Text reads back, the year string.
                var info = new ComboBoxItem() { Text = year.ToString() };
                ComBoxByYear.Items.Add(info);
            }


            // The current year is always put first with Value 0; it also stays in the list if the
            // service returned it, so it can appear twice.
            ComBoxByYear.Items.Insert(0, new ComboBoxItem() { Text = DateTime.Now.Year.ToString(), Value = 0 });


            ComBoxByYear.SelectedIndex = 0;

            Load_Report();
        }
        /// <summary>
        /// 查询按键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            Load_Report();
        }
        /// <summary>
        /// 加载报表
        /// </summary>
        private void Load_Report()
        {
            // Runs on every query, so each click appends another copy of the hotel name to the
            // parameter's default values.
            report.Report.ReportParameters[0].DefaultValue.Values.Add(hotelName);
            ReportViewer.LoadDocument(document);
        }

        /// <summary>
        /// Starts as the current year and keeps its last value when the combo text is blank.
        /// </summary>
        private string selectYear = DateTime.Now.Year.ToString();
        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnLocateDataSource(object sender, LocateDataSourceEventArgs args)
        {
            // The combo is read through the dispatcher because it belongs to the UI thread;
            // selectYear must be set before either data set is loaded below.
            this.Dispatcher.Invoke(new Action(() =>
                {
                    if (!string.IsNullOrWhiteSpace(ComBoxByYear.Text))
                    {
                        selectYear = this.ComBoxByYear.Text;
                    }
                }));


            // Only DataSource1 with DataSet1 or DataSet2 gets data; any other name leaves
            // args.Data unset.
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
        /// 加载营业统计数据
        /// </summary>
        /// <returns></returns>
        private object load_data()
        {
            // A year text Y becomes "Y-01-01" parsed at midnight; text that is not a year makes
            // DateTime.Parse throw FormatException.
            DateTime startTime = DateTime.Parse(selectYear + "-01-01");

            // Only the year's first day is sent as the business date.
            return HotelConnect.QuerySumBusinessForYear(new THBusiness() { _hotel_code = CommonEnums.ReportHotelCode, _business_date = startTime });
        }

        private object GetDateData()
        {
            DateTime startTime = DateTime.Parse(selectYear + "-01-01");
            DateTime endTime = DateTime.Parse(selectYear + "-12-31");

            // Indexing [0] and [1] is safe because GetBeginAndEndBusinessDate returns exactly two
            // values on every branch.
            List<DateTime> dateList = GetBeginAndEndBusinessDate(startTime, endTime);
            List<ReportDateModel> modelList = new List<ReportDateModel>();

            var model = new ReportDateModel();
            model.StartTime = dateList[0];
            model.EndTime = dateList[1];
            modelList.Add(model);

            return modelList;
        }
        /// <summary>
        /// 获得营业日期
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        private List<DateTime> GetBeginAndEndBusinessDate(DateTime startDate, DateTime endDate)
        {
            // Returns [start, end]: the earliest start and latest end of the records in the range,
            // else yesterday's record, else now twice.
            List<DateTime> result = new List<DateTime>();
            var reports = HotelConnect.SearchHBusiness(new THBusiness() { _business_start_datetime = startDate.Date, _business_end_datetime = endDate.Date, _hotel_code = CommonEnums.ReportHotelCode });
            // Sorted newest first, so Last() is the earliest business day and First() the latest;
            // .Value throws if that record's datetime is null.
            var reportslist = reports.OrderByDescending(cc => cc.TuBusiness._business_date).ToList();


            if (reportslist.Count > 0)
            {
                result.Add(reportslist.Last().TuBusiness._business_start_datetime.Value);
                result.Add(reportslist.First().TuBusiness._business_end_datetime.Value);
            }
            else
            {
                // When the year has no records, yesterday's business day is used instead.
                var current = HotelConnect.SearchHBusiness(new THBusiness() { _business_date = DateTime.Now.AddDays(-1).Date, _hotel_code = CommonEnums.ReportHotelCode });

                if (current.Count > 0)
                {
                    result.Add(current.First().TuBusiness._business_start_datetime.Value);
                    result.Add(current.First().TuBusiness._business_end_datetime.Value);
                }
                else
                {
                    // With no record at all, both bounds are the current moment.
                    result.Add(DateTime.Now);
                    result.Add(DateTime.Now);
                }
            }

            return result;
        }
        /// <summary>
        /// 导出数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Export_Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Windows.Forms.SaveFileDialog dlg = new System.Windows.Forms.SaveFileDialog();
                dlg.Filter = "*.xls|.xls";
                dlg.FileName = "营业年报";
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    GrapeCity.ActiveReports.Export.Excel.Page.ExcelRenderingExtensionSettings settings = new GrapeCity.ActiveReports.Export.Excel.Page.ExcelRenderingExtensionSettings();
                    settings.FileFormat = GrapeCity.ActiveReports.Export.Excel.Page.FileFormat.Xls;
                    settings.MultiSheet = false;
                    GrapeCity.ActiveReports.Export.Excel.Page.ExcelRenderingExtension png = new GrapeCity.ActiveReports.Export.Excel.Page.ExcelRenderingExtension();
                    // As in the account summary export, the chosen path is split into its folder
                    // and its base name without extension.
                    GrapeCity.ActiveReports.Rendering.IO.FileStreamProvider sp = new GrapeCity.ActiveReports.Rendering.IO.FileStreamProvider(new System.IO.DirectoryInfo(dlg.FileName).Parent, System.IO.Path.GetFileNameWithoutExtension(new System.IO.DirectoryInfo(dlg.FileName).Name));
                    document.Render(png, sp, settings.GetSettings());
                    MessageBox.Show("文件已经成功导出！");
                }
            }
            catch (Exception)
            {
                MessageBox.Show("导出文件错误请检查相关设置！");
            }
        }

        /// <summary>
        /// Display item for the year combo: Text is shown through ToString and Value is carried
        /// alongside; only the inserted current year sets Value.
        /// </summary>
        public class ComboBoxItem
        {
            public string Text { get; set; }
            public object Value { get; set; }
            public override string ToString()
            {
                return Text;
            }
        }
    }
}
