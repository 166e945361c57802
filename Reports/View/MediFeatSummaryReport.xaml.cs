/*
 * Shows a per-salesman agency performance summary for a chosen date range, fills it on demand and
 * can export it to an Excel file. The constructor loads the report definition, hooks the
 * document's data request event and loads it into the viewer. OnLocateDataSource resolves the
 * range into _bd and _ed and routes the main dataset through load_data to SearchReport. It routes
 * the date dataset to GetDateData. SearchReport queries performance records, agency contracts and
 * active salesmen. It then emits one aggregated row per salesman, and each row also carries
 * running grand totals.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Viewer.Wpf;
using ReportsExport = GrapeCity.ActiveReports.Export.Excel.Page;
using System.Collections.ObjectModel;
using Model.UserModels;
using Model.UserService;
using Model.ServiceConnect;
using Reports.ReportModels;

namespace Reports.View
{
    public partial class MediFeatSummaryReport : UserControl
    {
        /// <summary>
        /// 设置文件的存储位置
        /// </summary>
        private string CurrentFileLocation = AppDomain.CurrentDomain.BaseDirectory + "Reports" + "\\AR" + "\\";


        PageDocument document;
        PageReport report;
        /// <summary>
        /// _bd and _ed are set only by OnLocateDataSource and feed the date header dataset;
        /// SearchReport resolves its own local range.
        /// </summary>
        DateTime _bd;
        DateTime _ed;
        string hotelName = string.Empty;
        public MediFeatSummaryReport()
        {
            InitializeComponent();

            // The definition file is resolved from the application base directory, so construction
            // fails if it is missing.
            report = new PageReport(new FileInfo(CurrentFileLocation + "MediFeatSummaryRpt.rdlx"));
            document = new PageDocument(report);
            document.LocateDataSource += OnLocateDataSource;
            // First throws if no hotel matches the configured code, so the control cannot be built
            // without that record.
            hotelName = Model.ServiceConnect.HotelConnect.SearchHHotel(new Model.HotelService.THHotel() { _hotel_code = global::Common.CommonEnums.ReportHotelCode }).First()._name;
            Load_Report();
        }

        /// <summary>
        /// 初始化函数
        /// </summary>
        public void Init()
        {
            // Runs the queries and discards the resulting list.
            SearchReport();
        }

        public List<MediFeatRptModel> SearchReport()
        {
            // These accumulate across salesmen in loop order and are copied into each row, so
            // every row holds the totals up to and including itself.
            int _sum = 0;
            float _nightTotal = 0;
            float _roomTotal = 0;
            float _otherTotal = 0;
            float _smallTotal = 0;
            float _FYTotal = 0;
            DateTime bd =new DateTime();
            DateTime ed = new DateTime();
            Dispatcher.Invoke(new Action(() =>
            {
                // If a picker is empty, the range becomes the current time through today 23:59.
                if (BeginDate.SelectedDate == null || EndDate.SelectedDate == null)
                {
                    BeginDate.SelectedDate = DateTime.Now;
                    EndDate.SelectedDate = DateTime.Now.Date.AddHours(23).AddMinutes(59);
                }
                bd = Convert.ToDateTime(BeginDate.SelectedDate);
                ed = Convert.ToDateTime(EndDate.SelectedDate);
            }));



            List<MediFeatRptModel> listData = new List<MediFeatRptModel>();
            var data = new TUMedi()
            {
                _where_begin_time = bd,
                _where_end_time = ed,
                _hotel_code = global::Common.CommonEnums.ReportHotelCode,
            };

            // Performance records for the range; they are matched to salesmen by UserId below.
            var medicodes = Model.ServiceConnect.UserConnect.QueryUMediFeat(data);


            // Agency contracts that are not disabled for the same range; their count per salesman
            // becomes ZJS.
            TUMedi source = new TUMedi()
            {
                _where_begin_time = bd,
                _where_end_time = ed,
                _is_disable = 0,
                _hotel_code = global::Common.CommonEnums.ReportHotelCode,
            };
            //查询中介合同信息
            ObservableCollection<TUMedi> value = Model.ServiceConnect.UserConnect.SearchUMedi(source);


            //设置为销售专员
            ObservableCollection<Model.HotelService.THUser> saleMans = Model.WareHouseConnect.SearchHUser(new Model.HotelService.THUser() { _salesman = 1, _forbidden = 0 });


            // Salesmen come from the active salesman query; a salesman with neither performance
            // records nor contracts produces no row.
            foreach (var man in saleMans)
            {
                var medi = medicodes.Where(x => x.UserId == man._user_id).ToList();
                var medis = value.Where(x => x._user_id == man._user_id).ToList();


                // With performance records, the row sums them; otherwise a row is still added if
                // the salesman owns contracts.
                if (medi.Count > 0)
                {
                    float t_night = 0;
                    float t_roomcharge = 0;
                    float t_other = 0;
                    float t_sum = 0;
                    float t_fy = 0; 

                    MediFeatRptModel data1 = new MediFeatRptModel();
                    data1.StartTime = bd;
                    data1.EndTime = ed;
                    data1.SalesMan = man._name;
                    // ZJS is the salesman's contract count, taken from the contract list and not
                    // from the performance records.
                    data1.ZJS = medis.Count;
                    foreach (var item in medi)
                    {
                        t_night = t_night + item.Night;
                        t_roomcharge = t_roomcharge + item.RoomCharge;
                        t_other = t_other + item.Other;
                        // The subtotal adds room and other charges of each record; for example
                        // records of 200+20 and 100+0 give 320.
                        t_sum = t_sum + item.RoomCharge + item.Other;
                        t_fy = t_fy + item.FanYong; 
                    }
                    data1.Night = t_night;
                    data1.RoomFee = t_roomcharge;
                    data1.Other = t_other;
                    data1.SmallTotal = t_sum;
                    data1.FY = t_fy; 

                    // The running totals are updated before being copied into this row's Sum
                    // fields.
                    _sum = _sum + data1.ZJS;
                    _nightTotal = _nightTotal + data1.Night;
                    _roomTotal = _roomTotal + data1.RoomFee;
                    _otherTotal = _otherTotal + data1.Other;
                    _smallTotal = _smallTotal + data1.SmallTotal;
                    _FYTotal = _FYTotal + data1.FY; 

                    // Example: salesman A with 3 contracts and 5 nights, then B with 2 contracts
                    // and no performance, gives A MediSum 3 and NightSum 5, and B MediSum 5 and
                    // NightSum 5.
                    data1.MediSum = _sum;
                    data1.NightSum = _nightTotal;
                    data1.RoomFeeSum = _roomTotal;
                    data1.OtherSum = _otherTotal;
                    data1.AllTotal = _smallTotal;
                    data1.FYSum = _FYTotal; 

                    listData.Add(data1);
                }
                else if (medis.Count != 0)
                {
                    //实例化一个空信息
                    MediFeatRptModel data2 = new MediFeatRptModel();
                    // Zero row for a salesman who owns contracts but has no performance in the
                    // range.
                    data2.StartTime = bd;
                    data2.EndTime = ed;
                    data2.SalesMan = man._name;
                    data2.ZJS = medis.Count;

                    // Only the contract count adds to the running totals here, because the amounts
                    // are zero.
                    _sum = _sum + data2.ZJS;
                    float ft = 0;

                    data2.Night = ft;
                    data2.RoomFeeSum = ft;
                    data2.Other = ft;
                    data2.SmallTotal = ft;
                    data2.FY = ft;

                    data2.MediSum = _sum;
                    data2.NightSum = _nightTotal;
                    data2.RoomFeeSum = _roomTotal;
                    data2.OtherSum = _otherTotal;
                    data2.AllTotal = _smallTotal;
                    data2.FYSum = _FYTotal; 

                    listData.Add(data2);
                } 
            }


            // The last row carries the grand totals for all listed salesmen; an empty list means
            // no salesman had contracts or performance.
            return listData;
        }

        /// <summary>
        /// 加载数据信息
        /// </summary>
        private void Load_Report()
        {
            // The values are cleared before adding, so the first parameter keeps exactly one hotel
            // name across refreshes.
            report.Report.ReportParameters[0].DefaultValue.Values.Clear();
            report.Report.ReportParameters[0].DefaultValue.Values.Add(hotelName);
            // Loading makes the engine request the datasets again, which re-runs SearchReport.
            ReportViewer.LoadDocument(document);

        }
        /// <summary>
        /// 加载中介业绩汇总表报表
        /// </summary>
        private object load_data()
        {
            // Returns the list from SearchReport as the main dataset.
            return SearchReport();
        }

        /// <summary>
        /// 获取时间数据
        /// </summary>
        private object GetDateData()
        {

            // A single row carries _bd and _ed for the report's date header.
            List<ReportDateModel> dateList = new List<ReportDateModel>();
            ReportDateModel dateModel = new ReportDateModel();
            dateModel.StartTime = _bd;
            dateModel.EndTime = _ed;
            dateList.Add(dateModel);
            return dateList;
        }

        private void OnLocateDataSource(object sender, LocateDataSourceEventArgs args)
        {
            // The fields start from today 00:00:00 to today 23:59:59 before the pickers are read
            // on the UI thread.
            _bd = DateTime.Now.Date;
            _ed = DateTime.Now.Date.AddDays(1).AddSeconds(-1);
            // Dispatcher.Invoke runs the picker reads on the UI thread whichever thread raises the
            // data request.
            Dispatcher.Invoke(new Action(() =>
            {
                if (BeginDate.SelectedValue == null || EndDate.SelectedValue == null)
                {
                    BeginDate.SelectedValue = DateTime.Now.Date;
                    EndDate.SelectedValue = DateTime.Now.Date.AddDays(1).AddSeconds(-1);
                }
                _bd = Convert.ToDateTime(BeginDate.SelectedValue);
                _ed = Convert.ToDateTime(EndDate.SelectedValue);
            }));

            // The names must match the report file; other data requests are left without data.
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

        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            // Refresh reloads the document, so every dataset is requested again with the current
            // picker values.
            Load_Report();
        }

        /// <summary>
        /// 导出报表数据
        /// </summary>
        private void Export_Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Windows.Forms.SaveFileDialog fd = new System.Windows.Forms.SaveFileDialog();
                // The filter offers only the legacy .xls type, matching the Xls format set below.
                fd.Filter = "*.xls|.xls";
                fd.FileName = "销售员-中介业绩汇总表";

                if (fd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    ReportsExport.ExcelRenderingExtensionSettings m_excelExportSettings = new ReportsExport.ExcelRenderingExtensionSettings();
                    m_excelExportSettings.FileFormat = ReportsExport.FileFormat.Xls;
                    m_excelExportSettings.MultiSheet = false;

                    ReportsExport.ExcelRenderingExtension render = new ReportsExport.ExcelRenderingExtension();
                    var file = new FileInfo(fd.FileName);
                    GrapeCity.ActiveReports.Rendering.IO.FileStreamProvider fsp =
                        new GrapeCity.ActiveReports.Rendering.IO.FileStreamProvider(
                        file.Directory, System.IO.Path.GetFileNameWithoutExtension(file.Name));
                    // The currently loaded document is rendered into the chosen folder under the
                    // chosen base name, as a single worksheet.
                    document.Render(render, fsp, m_excelExportSettings.GetSettings());

                    MessageBox.Show("文件已经成功导出！");
                }
            }
            catch (Exception ex)
            {
                // Any failure is reduced to one generic message box, and the exception details are
                // discarded.
                MessageBox.Show("导出文件错误请检查相关设置！");
            }
        }
    }
}
