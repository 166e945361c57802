/*
 * Shows an ActiveReports page report of account details for a picked out-time range, with Excel
 * export. The constructor loads the report definition, hooks OnLocateDataSource onto the
 * PageDocument, fetches the hotel name and loads the report at once; the search button reloads it.
 * OnLocateDataSource reads the date pickers into _bd/_ed, then fills DataSet1 from
 * SearchOtherAccountDetail and DateDataSet with that range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using Common;
using GrapeCity.ActiveReports;
using System.IO;
using GrapeCity.ActiveReports.Export.Excel.Page;
using GrapeCity.ActiveReports.Document;
using System.Windows.Forms;
using Model.HotelModels;
using Model.HotelService;
using Model.ServiceConnect;
using Model.UserService;
namespace Reports.View
{
    /// <summary>
    /// OtherAccountDetailReport.xaml 的交互逻辑
    /// </summary>
    public partial class OtherAccountDetailReport : System.Windows.Controls.UserControl
    {
        string CurrentFileLocation = AppDomain.CurrentDomain.BaseDirectory + (@"Reports\AR\");
        string hotelName = string.Empty;
        /// <summary>
        /// Result of the latest data request, overwritten on each load.
        /// </summary>
        private List<Accounts> _accountsList;
        private DateTime _bd, _ed;

        private PageDocument document;
        PageReport report;
        public OtherAccountDetailReport()
        {
            InitializeComponent();
            //load report
            report = new GrapeCity.ActiveReports.PageReport(new FileInfo(CurrentFileLocation + "OtherAccountDetailRpt.rdlx"));
            document = new PageDocument(report);
            document.LocateDataSource += OnLocateDataSource;
            // First() throws when no hotel matches ReportHotelCode, so the control cannot be built
            // in that case.
            hotelName = Model.ServiceConnect.HotelConnect.SearchHHotel(new THHotel { _hotel_code = CommonEnums.ReportHotelCode }).First()._name;
            // Called after the handler is attached, so the first render already receives data.
            Load_Report();
        }

        public void Load_Report()

        {
            // Adds to parameter 0's default values without clearing them first, so each reload
            // appends one more hotel-name value.
            report.Report.ReportParameters[0].DefaultValue.Values.Add(hotelName);
            ReportViewer.LoadDocument(document);
        }
        private void OnLocateDataSource(object sender, LocateDataSourceEventArgs args)
        {
            _bd = System.DateTime.Now.Date;
            _ed = System.DateTime.Now.Date.AddDays(1).AddSeconds(-1);
            // The pickers are read through the Dispatcher so this works whichever thread raises
            // the event. Empty pickers become today 00:00 to today 23:59:59, and the defaults on
            // the two lines above are always replaced.
            Dispatcher.Invoke(new Action(() =>
            {
                if (!BeginDate.SelectedValue.HasValue || !EndDate.SelectedValue.HasValue)
                {
                    BeginDate.SelectedValue = DateTime.Now.Date;
                    EndDate.SelectedValue = DateTime.Now.Date.AddDays(1).AddSeconds(-1);
                }
                _bd = Convert.ToDateTime(BeginDate.SelectedValue);
                _ed = Convert.ToDateTime(EndDate.SelectedValue);
            }));
            if (args.DataSourceName == "DataSource1")
            {
                if (args.DataSetName == "DataSet1")
                {
                    args.Data = load_data();
                }
                // This report names its range dataset DateDataSet; any other name leaves args.Data
                // unset.
                if (args.DataSetName == "DateDataSet")
                {
                    args.Data = GetDateData();
                }
            }
        }
        private object load_data()
        {

            // The picked range bounds the out-time through _where_outtime and _where_outtime2, for
            // the report hotel only.
            _accountsList = UserConnect.SearchOtherAccountDetail(new TUOrderRela()
                                                                     {
                                                                        
                                                                         _where_outtime = _bd,
                                                                         _where_outtime2 = _ed,
                                                                         _hotelcode = CommonEnums.ReportHotelCode
                                                                     }).ToList();
            return _accountsList;
        }
        private object GetDateData()
        {
            List<ReportDateModel> list = new List<ReportDateModel>();
            ReportDateModel model = new ReportDateModel();
            model.StartTime = _bd;
            model.EndTime = _ed;
            list.Add(model);
            return list;
        }

        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            Load_Report();
        }

        private void Export_Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Filter = "*.xls|.xls";
                saveFileDialog.FileName = "结账汇总表-自定义类明细";
                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    ExcelRenderingExtensionSettings settings = new ExcelRenderingExtensionSettings();
                    settings.FileFormat = FileFormat.Xls;
                    settings.MultiSheet = false;
                    ExcelRenderingExtension extension = new ExcelRenderingExtension();
                    // The parent folder and base name of the chosen path feed FileStreamProvider,
                    // so the rendered .xls is written where the dialog pointed.
                    GrapeCity.ActiveReports.Rendering.IO.FileStreamProvider streamProvider = new GrapeCity.ActiveReports.Rendering.IO.FileStreamProvider(new DirectoryInfo(saveFileDialog.FileName).Parent, Path.GetFileNameWithoutExtension(new DirectoryInfo(saveFileDialog.FileName).Name));
                    document.Render(extension, streamProvider, settings.GetSettings());
                    System.Windows.MessageBox.Show("文件已经成功导出！");
                }
            }
            catch (Exception)
            {
                // Any export failure shows one generic message, and the exception is dropped.
                System.Windows.MessageBox.Show("导出文件错误请检查相关设置！");
            }

        }
    }
}
