/*
 * Shows a per-salesman agency performance detail report for a chosen date range, fills it on
 * demand and can export it to an Excel file. The constructor loads the report definition, hooks
 * the document's data request event and loads it into the viewer. The report engine then calls
 * OnLocateDataSource once per dataset. That handler routes the main dataset to load_data and the
 * date header dataset to GetDateData. load_data reads the pickers and salesman box on the UI
 * thread, queries the service and builds one row per performance record plus zero rows for agency
 * contracts with no performance. The bg and ed fields carry the resolved range between these
 * calls.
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
using Telerik.Windows.Controls;
using Model.ServiceConnect;
using Reports.ReportModels;
using System.Data.Common;

namespace Reports.View
{
    public partial class MediFeatDetailReport : UserControl
    {
        /// <summary>
        /// 设置文件的存储位置
        /// </summary>
        private string CurrentFileLocation = AppDomain.CurrentDomain.BaseDirectory + "Reports" + "\\AR" + "\\";


        /// <summary>
        /// The document wraps the report definition; both refresh and export work on this same
        /// instance, so export renders whatever range the document last located data for.
        /// </summary>
        PageDocument document;
        PageReport report;
        string hotelName = string.Empty;
        /// <summary>
        /// bg and ed hold the date range currently in use; OnLocateDataSource, load_data and
        /// GetDateData each write or read them, so their values depend on which of these ran last.
        /// </summary>
        DateTime bg = new DateTime();
        DateTime ed = new DateTime();


        public MediFeatDetailReport()
        {
            InitializeComponent();

            // The report file is resolved from the application base directory, so construction
            // fails if the file is not deployed there.
            report = new PageReport(new FileInfo(CurrentFileLocation + "MediFeatDetailReport.rdlx"));
            document = new PageDocument(report);
            // The handler is attached before Load_Report runs, so the first data request the
            // viewer triggers already reaches OnLocateDataSource.
            document.LocateDataSource += OnLocateDataSource;

            // First throws if the hotel lookup returns nothing, so the control cannot be built
            // without a matching hotel record.
            hotelName = Model.ServiceConnect.HotelConnect.SearchHHotel(new Model.HotelService.THHotel() { _hotel_code = global::Common.CommonEnums.ReportHotelCode }).First()._name;

            Load_Report();
        }

        private void Load_Report()
        {
            try
            {
                // The first parameter of the report definition receives the hotel name as its
                // default value.
                report.Report.ReportParameters[0].DefaultValue.Values.Add(hotelName);
                // Loading the document makes the engine request its datasets, which re-runs
                // OnLocateDataSource and the service queries.
                ReportViewer.LoadDocument(document);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        private void OnLocateDataSource(object sender, LocateDataSourceEventArgs args)
        {
            // The fields start from today 00:00:00 to today 23:59:59 before the pickers are read,
            // so GetDateData has a range even if the dispatched block fails to assign one.
            bg = DateTime.Now.Date;
            ed = DateTime.Now.Date.AddDays(1).AddSeconds(-1);
            // The picker values are read and defaulted through Dispatcher.Invoke, which runs the
            // block on the UI thread whichever thread raises the data request.
            Dispatcher.Invoke(new Action(() =>
            {
                if (BeginDate.SelectedValue == null || EndDate.SelectedValue == null)
                {
                    BeginDate.SelectedValue = DateTime.Now.Date;
                    EndDate.SelectedValue = DateTime.Now.Date.AddDays(1).AddSeconds(-1);
                }
                bg = System.Convert.ToDateTime(BeginDate.SelectedValue);
                ed = System.Convert.ToDateTime(EndDate.SelectedValue);
            }));

            // These names must match the data source and dataset names in the report file; any
            // other request is left without data.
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
        /// Wraps the current bg and ed in a one-element list, so the report's date dataset yields a
        /// single row for the header.
        /// </summary>
        private object GetDateData()
        {

            List<ReportDateModel> dateList = new List<ReportDateModel>();
            ReportDateModel dateModel = new ReportDateModel();
            dateModel.StartTime = bg;
            dateModel.EndTime = ed;
            dateList.Add(dateModel);
            return dateList;
        }

        /// <summary>
        /// Refresh reloads the same document, which re-runs the data queries with the current
        /// picker and salesman values.
        /// </summary>
        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            Load_Report();
        }

        /// <summary>
        /// 加载销售员-中介业绩明细表报表
        /// </summary>
        public object load_data()
        {
            var resultList = new ObservableCollection<MediFeatModel>();
            // The query runs inside the UI-thread block because it needs the salesman box text
            // along with the picker dates.
            Dispatcher.Invoke(new Action(() =>
            {
                if (BeginDate.SelectedDate == null || EndDate.SelectedDate == null)
                {
                    // If a picker is still empty here, the range falls back to yesterday 00:00
                    // through today 00:00.
                    BeginDate.SelectedDate = DateTime.Now.AddDays(-1).Date;
                    EndDate.SelectedDate = DateTime.Now.Date;
                }
                bg = System.Convert.ToDateTime(BeginDate.SelectedDate);
                ed = System.Convert.ToDateTime(EndDate.SelectedDate);
                // The salesman box text goes to the query as the user filter, together with the
                // resolved range and the configured hotel code.
                var tdata = new TUMedi()
                {
                    _where_begin_time = bg,
                    _where_end_time = ed,
                    _user_id = SalesName.Text,
                    _hotel_code = global::Common.CommonEnums.ReportHotelCode,
                };
                resultList = Model.ServiceConnect.UserConnect.QueryUMediFeat(tdata);
            }));


            // First pass: one report row per performance record returned for the range.
            List<MediFeatRptModel> listData = new List<MediFeatRptModel>();
            foreach (var item in resultList)
            {
                MediFeatRptModel data = new MediFeatRptModel();
                data.StartTime = bg;
                data.EndTime = ed;
                // Records without a salesman are grouped under a fixed placeholder label.
                data.SalesMan = string.IsNullOrWhiteSpace(item.SalesMan) ? "未分组" : item.SalesMan;
                data.ContractNo = item.ContractNo;
                data.MediName = item.MediName;
                data.Night = item.Night;
                data.RoomFee = item.RoomCharge;
                data.Other = item.Other;
                // The row subtotal is room charge plus other charges; for example 300 and 50 give
                // 350.
                data.SmallTotal = item.RoomCharge + item.Other;
                data.ArchMode = item.ArchMode;
                data.FY = item.FanYong;

                listData.Add(data);
            }

            // Second query: agency contracts for the same range and hotel with _is_disable 0.
            TUMedi source = new TUMedi()
            {
                _where_begin_time = bg,
                _where_end_time = ed,
                _is_disable = 0,
                _hotel_code = global::Common.CommonEnums.ReportHotelCode,
            };
            //查询中介合同信息
            ObservableCollection<TUMedi> value = Model.ServiceConnect.UserConnect.SearchUMedi(source);

            //设置临时列表
            List<TUMedi> mediTemp = new List<TUMedi>();
            //设置列表
            List<TUMedi> mediList = new List<TUMedi>();



            //设置为销售专员
            ObservableCollection<Model.HotelService.THUser> saleMans = Model.WareHouseConnect.SearchHUser(new Model.HotelService.THUser() { _salesman = 1, _forbidden = 0 });

            #region 获取销售员-中介信息


            // Only contracts whose owner is an active salesman (_salesman 1, _forbidden 0) pass
            // into mediTemp.
            foreach (var man in saleMans)
            {
                List<TUMedi> mm;
                mm = value.Where(x => x._user_id == man._user_id).ToList();

                #region 为中介设置明细信息
                if (mm != null)
                {
                    // Each matched contract's _user_id is replaced by the salesman's display name;
                    // the objects in value are changed in place, and the filter below compares
                    // against names.
                    mm.ForEach(x => { x._user_id = man._name; });
                    mediTemp.AddRange(mm);
                }
                #endregion

            }


            #endregion


            #region 获取要生成销售员-中介业绩明细表的数据
            Dispatcher.Invoke(new Action(() =>
            {
                // Contains matches part of the name, so the text "Li" keeps contracts of any
                // salesman whose name contains it; an empty box keeps all of them.
                mediList = mediTemp.Where(x => x._user_id.Contains(SalesName.Text)).ToList();
            }));

            //填充到数据明细结构中
            foreach (var tem in mediList)
            {
                //取出是否存在 中介业绩信息
                var datas = resultList.Where(y => y.MediCode == tem._medi_code).ToList();
                // Contracts with no performance record for their agency code get a zero row, so
                // every active contract appears in the report.
                if (datas.Count <= 0)
                {
                    MediFeatRptModel data = new MediFeatRptModel();
                    data.StartTime = bg;
                    data.EndTime = ed;
                    data.SalesMan = tem._user_id;
                    data.ContractNo = tem._contract_no;
                    data.MediName = tem._medi_name;
                    //资产方式，1按房费 2按间夜 3固定额 4协议方式',
                    int archmode = Convert.ToInt32(tem._arch_mode);
                    switch (archmode)
                    {
                        case 1:
                            data.ArchMode = "按房费";
                            break;
                        case 2:
                            data.ArchMode = "按间夜";
                            break;
                        case 3:
                            data.ArchMode = "固定额";
                            break;
                        case 4:
                            data.ArchMode = "按协议方式";
                            break;
                        case 5:
                            data.ArchMode = "按消费";
                            break;
                        case 6:
                            data.ArchMode = "按挂账额度";
                            break;
                        default:
                            data.ArchMode = "无";
                            break;
                    }
                    // All amounts are zero because no performance record exists for this contract
                    // in the range.
                    data.Night = 0;
                    data.RoomFee = 0;
                    data.Other = 0;
                    data.SmallTotal = 0;
                    data.FY = 0;

                    listData.Add(data);
                }

            }
            #endregion


            // The list holds the performance rows first, followed by the zero rows for contracts
            // without performance.
            return listData;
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
                fd.FileName = "销售员-中介业绩明细表";

                if (fd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    ReportsExport.ExcelRenderingExtensionSettings m_excelExportSettings = new ReportsExport.ExcelRenderingExtensionSettings();
                    m_excelExportSettings.FileFormat = ReportsExport.FileFormat.Xls;
                    // MultiSheet false writes the whole report to a single worksheet.
                    m_excelExportSettings.MultiSheet = false;

                    ReportsExport.ExcelRenderingExtension render = new ReportsExport.ExcelRenderingExtension();
                    var file = new FileInfo(fd.FileName);
                    // The stream provider gets the chosen folder and the file name with its
                    // extension removed.
                    GrapeCity.ActiveReports.Rendering.IO.FileStreamProvider fsp =
                        new GrapeCity.ActiveReports.Rendering.IO.FileStreamProvider(
                        file.Directory, System.IO.Path.GetFileNameWithoutExtension(file.Name));
                    // Renders the already loaded document, so the file holds the data from the
                    // last load or refresh.
                    document.Render(render, fsp, m_excelExportSettings.GetSettings());

                    MessageBox.Show("文件已经成功导出！");
                }
            }
            catch (Exception ex)
            {
                // Any failure while choosing the file or rendering is reduced to one generic
                // message box, and the exception details are discarded.
                MessageBox.Show("导出文件错误请检查相关设置！");
            }
        }
    }
}
