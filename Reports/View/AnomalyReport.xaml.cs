/*
 * Displays a page report of anomaly records for the configured hotel, filtered by anomaly type and
 * a date range, and can export it to an Excel file. The constructor loads the AnomalyRpt.rdlx
 * layout, wraps it in a PageDocument and attaches OnLocateDataSource. It then calls Load, which
 * fills the type combo box and date pickers and hands the document to the viewer. Whenever the
 * document loads, the report engine asks OnLocateDataSource for data. load_data and GetDateData
 * then read the current selections through the Dispatcher and query the room service.
 * AnomalyTypeList is shared between the combo box and AnomalyTypeCode2Name, which turns record
 * codes into display names.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Export.Excel.Page;
using Model;
using Model.HotelService;
using Model.RoomService;
using Model.ServiceConnect;
using Reports.ReportModels;
using Telerik.Windows.Controls;

namespace Reports.View
{
    /// <summary>
    /// AnomalyReport.xaml 的交互逻辑
    /// </summary>
    public partial class AnomalyReport : UserControl
    {
        /// <summary>
        /// Filled in Load with system constants of type "YD" plus a leading "ALL" entry; entries
        /// need non-null codes because AnomalyTypeCode2Name trims each one.
        /// </summary>
        public ObservableCollection<THSysConstant> AnomalyTypeList { get; set; }


        /// <summary>
        /// Layout files are looked up here; the trailing backslash lets a file name be appended
        /// directly.
        /// </summary>
        private string CurrentFileLocation = AppDomain.CurrentDomain.BaseDirectory + "Reports\\AR\\";

        private PageDocument document;
        private PageReport report;

        private String hotelName = String.Empty;

        /// <summary>
        /// Defaults cover today from 00:00:00 to 23:59:59; both fields are overwritten from the
        /// date pickers on every data request.
        /// </summary>
        private DateTime? _condition_begin_time = DateTime.Now.Date;
        private DateTime? _condition_end_time = DateTime.Now.Date.AddDays(1).AddSeconds(-1);

        public AnomalyReport()
        {
            InitializeComponent();

            report = new PageReport(new FileInfo(CurrentFileLocation + "AnomalyRpt.rdlx"));
            document = new PageDocument(report);
            // Attached before Load so the first LoadDocument call already receives data for its
            // datasets.
            document.LocateDataSource += OnLocateDataSource;
            Load();
        }

        public void Load()
        {
            //加载酒店名称
            hotelName = HotelConnect.SearchHHotel(new THHotel() { _hotel_code = global::Common.CommonEnums.ReportHotelCode })
                .First()._name;

            AnomalyTypeList = HotelConnect.SearchHSysConstant(new THSysConstant()
            {
                _type = "YD",
                _hotel_code = global::Common.CommonEnums.ReportHotelCode
            }
                );

            // Sentinel at index 0; load_data turns its "ALL" code into a null filter so the query
            // is not limited by type.
            AnomalyTypeList.Insert(0, new THSysConstant() { _name = "全部", _code = "ALL" });

            AnomalyType.ItemsSource = AnomalyTypeList;
            AnomalyType.SelectedIndex = 0;

            BeginDate.SelectedValue = DateTime.Now.Date;
            EndDate.SelectedValue = DateTime.Now.Date.AddDays(1).AddSeconds(-1);

            Load_Report();
        }

        private void Load_Report()
        {
            try
            {
                report.Report.ReportParameters[0].DefaultValue.Values.Add(hotelName);

                // Loading the document makes the engine raise LocateDataSource, so each call
                // re-queries with the current selections.
                ReportViewer.LoadDocument(document);
            }
            catch (Exception)
            {
                throw;
            }
        }

        private List<AnomalyReportModel> AnomalyConverter(List<TRAnomaly> res)
        {
            var anomalyRpt = new List<AnomalyReportModel>();
            foreach (var r in res)
            {
                var temp = new AnomalyReportModel();
                temp.RoomNo = r._room_no;
                temp.Time = r._createtime.Value;
                temp.AnomalyType = AnomalyTypeCode2Name(r._anomalytypecode);
                temp.OldRoomNo = r._oldroom;
                temp.NewRoomNo = r._newroom;
                temp.OldRoomProtocol = r._oldpriceplan;
                temp.NewRoomProtocol = r._newpriceplan;
                temp.OldPrice = (float)Convert.ToDouble(r._oldprice);
                temp.NewPrice = (float)Convert.ToDouble(r._newprice);
                temp.Employee = r._employee;
                temp.Remark = r._remark;
                temp.HotelName = hotelName;
                anomalyRpt.Add(temp);
            }

            return anomalyRpt;

        }

        /// <summary>
        /// Both sides are trimmed, so a stored code "A " matches list code "A". A null code
        /// compares as empty. A code with no match is returned unchanged instead of a name.
        /// </summary>
        private string AnomalyTypeCode2Name(string p)
        {
            var match = AnomalyTypeList.FirstOrDefault(x => x._code.Trim().ToString() == (p ?? string.Empty).Trim());
            return match == null ? p : match._name;
        }

        /// <summary>
        /// Refresh button; Load_Report reloads the document, which pulls fresh data.
        /// </summary>
        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            Load_Report();
        }

        /// <summary>
        /// The engine calls this once per dataset in the layout. DataSet1 gets the anomaly rows,
        /// DataSet2 a single row holding the date range, and any other name is left without data.
        /// </summary>
        private void OnLocateDataSource(object sender, LocateDataSourceEventArgs args)
        {
            //异动报表
            if (args.DataSourceName == "DataSource1")
            {
                if (args.DataSetName == "DataSet1")
                {
                    args.Data = load_data();
                }

                //日期
                if (args.DataSetName == "DataSet2")
                {
                    args.Data = GetDateData();
                }
            }

        }

        private object load_data()
        {
            var anomalyRpt = new List<AnomalyReportModel>();
            var anomalyTypeCode = "ALL";
            //获得异动类型
            AnomalyType.Dispatcher.Invoke((Action)(() =>
            {
                anomalyTypeCode = (AnomalyType.SelectedItem as THSysConstant)._code;
            }));

            // A null type code sends no type filter to the service.
            if (anomalyTypeCode == "ALL")
            {
                anomalyTypeCode = null;
            }
            //获得查询日期
            BeginDate.Dispatcher.Invoke((Action)(() =>
            {
               
                // The picked dates are stored in the shared fields, which GetDateData also fills
                // for the date row.
                _condition_begin_time = BeginDate.SelectedValue; 
            }));

            EndDate.Dispatcher.Invoke((Action)(() =>
            {

                _condition_end_time = EndDate.SelectedValue; 
            }));
            var res = RoomConnect.SearchRAnomaly(new TRAnomaly()
            {
                _anomalytypecode = anomalyTypeCode,
                _condition_begin_time = _condition_begin_time,
                _condition_end_time = _condition_end_time,
                _hotel_code = global::Common.CommonEnums.ReportHotelCode
            });

            var myReportViewModel = res.ToList();
            anomalyRpt = AnomalyConverter(myReportViewModel);

            return anomalyRpt;
        }
        /// <summary>
        /// Returns a single-row list for the date dataset. A cleared picker yields
        /// DateTime.MinValue through GetValueOrDefault.
        /// </summary>
        private object GetDateData()
        {
            //获得查询日期
            this.Dispatcher.Invoke((Action)(() =>
            {
                
                _condition_begin_time = BeginDate.SelectedValue;
                _condition_end_time = EndDate.SelectedValue; 
            }));

            var models = new List<ReportDateModel>();

            var model = new ReportDateModel();

            model.StartTime = _condition_begin_time.GetValueOrDefault();
            model.EndTime = _condition_end_time.GetValueOrDefault();

            models.Add(model);


            return models;
        }

        /// <summary>
        /// Renders the already loaded document to .xls. The chosen path is split into its parent
        /// folder and its file name without extension, and the stream provider writes the output
        /// from these.
        /// </summary>
        private void Export_Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var saveFileDialog = new System.Windows.Forms.SaveFileDialog();
                saveFileDialog.Filter = "*.xls|.xls";
                saveFileDialog.FileName = "异动报表";
                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    var export = new ExcelRenderingExtensionSettings();
                    export.FileFormat = FileFormat.Xls;
                    // With MultiSheet off, all pages go to one worksheet.
                    export.MultiSheet = false;
                    var renderer = new ExcelRenderingExtension();
                    var sp = new GrapeCity.ActiveReports.Rendering.IO.FileStreamProvider(new DirectoryInfo(saveFileDialog.FileName).Parent, Path.GetFileNameWithoutExtension(new DirectoryInfo(saveFileDialog.FileName).Name));
                    document.Render(renderer, sp, export.GetSettings());
                    MessageBox.Show("文件已经成功导出！");
                }
            }
            catch (Exception)
            {
                // Any failure in the dialog or rendering is caught here and reported only with a
                // generic message.
                MessageBox.Show("导出文件错误请检查相关设置！");
            }
        }

    }
}
