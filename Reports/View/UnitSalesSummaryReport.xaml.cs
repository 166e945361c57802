/*
 * Shows a summary report with one row per active salesperson, plus a row labelled 未分組-style
 * grouping for results and units with no owner. Each row holds that person's unit count and fee
 * sums, together with running totals up to that row. The constructor loads the report definition,
 * hooks OnLocateDataSource, fetches the hotel name and shows the report. When data is requested,
 * the handler stores the picker range in _bd and _ed, then routes DataSet1 through load_data to
 * SearchReport and DataSet2 to GetDateData. SearchReport reads the pickers again into its own
 * local range rather than using the fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Expressions;
using Model.UserModels;
using Model.ServiceConnect;
using Common;
using Telerik.Windows.Controls;
using System.Collections.ObjectModel;
using GrapeCity.ActiveReports.Viewer.Wpf;
using GrapeCity.ActiveReports.Export.Excel.Page;
using Model.UserService;
using Model.HotelService;
using Model;
using System.Windows.Forms;
using Reports.ReportModels;
namespace Reports.View
{
    /// <summary>
    /// UnitSalesSummaryReport.xaml 的交互逻辑
    /// </summary>
    public partial class UnitSalesSummaryReport : System.Windows.Controls.UserControl
    {
        #region 读取rpx文件
        private PageDocument document;
        private PageReport report;
        string CurrentFileLocation = AppDomain.CurrentDomain.BaseDirectory + @"Reports\AR\";
        string hotelName = string.Empty;        
        /// <summary>
        /// _bd and _ed are written only by OnLocateDataSource and read only by GetDateData;
        /// SearchReport keeps its own locals.
        /// </summary>
        DateTime _bd = new DateTime();
        DateTime _ed = new DateTime(); 
        public UnitSalesSummaryReport()
        {
            InitializeComponent();
            report = new PageReport(new FileInfo(this.CurrentFileLocation + "UnitSalesSummaryRpt.rdlx"));
            document = new PageDocument(report);
            document.LocateDataSource += new LocateDataSourceEventHandler(OnLocateDataSource);
            // If no hotel matches the report hotel code, First throws and the constructor fails.
            hotelName = HotelConnect.SearchHHotel(new THHotel { _hotel_code=CommonEnums.ReportHotelCode }).First()._name;
            Load_Report();
        }
        /// <summary>
        /// 查询报表数据
        /// </summary>
        /// <returns></returns>
        public List<Reports.ReportModels.UnitSalesDetailRptModel> SearchReport()
        {
            DateTime bd = new DateTime();
            DateTime ed = new DateTime();
            // These accumulate across rows, so each row carries the totals of all rows up to and
            // including itself, and the last row carries the grand totals.
            int unitNum = 0;
            float nightsTotal = 0;
            float roomFeeTotal = 0;
            float otherFeeTotal = 0;
            float diningTotal = 0;
            float leisureTotal = 0;
            float allTotal = 0;
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (!this.BeginDate.SelectedDate.HasValue || !this.EndDate.SelectedDate.HasValue)
                {
                    // The fallback range runs from today 00:00 to 23:59, with no seconds added.
                    this.BeginDate.SelectedDate = DateTime.Now.Date;
                    this.EndDate.SelectedDate = DateTime.Now.Date.AddHours(23).AddMinutes(59);
                }
                bd = Convert.ToDateTime(this.BeginDate.SelectedDate);
                ed = Convert.ToDateTime(this.EndDate.SelectedDate);
            }));
            List<Reports.ReportModels.UnitSalesDetailRptModel> spList = new List<Reports.ReportModels.UnitSalesDetailRptModel>();
            TUProtocolUnit _tuu = new TUProtocolUnit { _contract_begin = bd, _contract_end = ed,_hotel_code =CommonEnums.ReportHotelCode };
            // Unlike the detail report, this query has no salesperson filter; the results are
            // split by UserId below.
            ObservableCollection<UnitFateModel> resultList = UserConnect.SearchUProtocolUnitFeat(_tuu);
            DataPage<TUProtocolUnit> Page = UserConnect.SearchUProtocolUnitPage(new TUProtocolUnit() { _is_disable = 0 ,_contract_begin=bd,_contract_end=ed}, null, false);            
            ObservableCollection<THUser> _userlist = WareHouseConnect.SearchHUser(new THUser { _salesman = 1, _forbidden = 0 });
            // The 未分组 pseudo-user is appended last, so the row for unowned results and units is
            // always placed after the real salespeople.
            _userlist.Add(new THUser() { _name = "未分组",_user_id="未分组"});
            // Blank UserId values are rewritten before the loop, so those results match the
            // pseudo-user's id.
            resultList.ToList().ForEach(a => { if (string.IsNullOrEmpty(a.UserId)) a.UserId = "未分组"; });
            foreach (var item in _userlist)
            {   
                List<UnitFateModel> temp = resultList.Where(x => x.UserId == item._user_id).ToList();
                // This rename repeats on every iteration but only changes items on the first pass;
                // it lets units with no owner match the pseudo-user.
                Page.List.Where(x => string.IsNullOrEmpty(x._user_id)).ToList().ForEach(a => { a._user_id = "未分组"; });
                List<TUProtocolUnit> unitTemp = Page.List.Where(y => y._user_id == item._user_id).ToList();
                // Rows that have results get summed figures; salespeople with units but no results
                // get a zero row; anyone with neither produces no row.
                if (temp.Count > 0)
                {
                    Reports.ReportModels.UnitSalesDetailRptModel UnitSalesDetailRptModelk = new Reports.ReportModels.UnitSalesDetailRptModel();
                    UnitSalesDetailRptModelk.StartTime = bd;
                    UnitSalesDetailRptModelk.EndTime = ed;
                    UnitSalesDetailRptModelk.Sales = item._name;
                    //销售员单位数
                    UnitSalesDetailRptModelk.UnitNum = unitTemp.Count;
                    //单位总数
                    unitNum += UnitSalesDetailRptModelk.UnitNum;
                    // UnitTotal is a running count. For example, if salesperson A has 3 units and
                    // B has 2, A's row shows 3 and B's row shows 5.
                    UnitSalesDetailRptModelk.UnitTotal = unitNum;

                    float nights = 0;
                    float roomFee = 0;
                    float otherFee = 0;
                    float dining = 0;
                    float entertainment = 0;
                    float total = 0;
                    for (int h = 0; h < temp.Count; h++)
                    {
                        nights += Convert.ToSingle(temp[h].Nights);
                        roomFee += Convert.ToSingle(temp[h].RoomFee);
                        otherFee += Convert.ToSingle(temp[h].Other);
                        dining += Convert.ToSingle(temp[h].CanYing);
                        entertainment += Convert.ToSingle(temp[h].Yule);
                        // Total adds the four fee columns for each result and leaves out nights,
                        // the same way the detail report does.
                        total += Convert.ToSingle(temp[h].RoomFee) + Convert.ToSingle(temp[h].Other) + Convert.ToSingle(temp[h].CanYing) + Convert.ToSingle(temp[h].Yule);
                    }
                    UnitSalesDetailRptModelk.Nights = nights;
                    UnitSalesDetailRptModelk.RoomFee = roomFee;
                    UnitSalesDetailRptModelk.OtherFee = otherFee;
                    UnitSalesDetailRptModelk.Dining = dining;
                    UnitSalesDetailRptModelk.Entertainment = entertainment;
                    UnitSalesDetailRptModelk.Total = total;
                    //合计
                    nightsTotal += UnitSalesDetailRptModelk.Nights;
                    roomFeeTotal += UnitSalesDetailRptModelk.RoomFee;
                    otherFeeTotal += UnitSalesDetailRptModelk.OtherFee;
                    diningTotal += UnitSalesDetailRptModelk.Dining;
                    leisureTotal += UnitSalesDetailRptModelk.Entertainment;
                    allTotal += UnitSalesDetailRptModelk.Total;
                    // Each running total is copied onto the row at this point; for example, room
                    // fees of 100 and then 250 give the second row a RoomFeeTotal of 350.
                    UnitSalesDetailRptModelk.NightsTotal = nightsTotal;
                    UnitSalesDetailRptModelk.RoomFeeTotal = roomFeeTotal;
                    UnitSalesDetailRptModelk.OtherFeeTotal = otherFeeTotal;
                    UnitSalesDetailRptModelk.DiningTotal = diningTotal;
                    UnitSalesDetailRptModelk.LeisureTotal = leisureTotal;
                    UnitSalesDetailRptModelk.AllTotal = allTotal;
                    spList.Add(UnitSalesDetailRptModelk);
                }
                else if (unitTemp.Count != 0)
                {
                    Reports.ReportModels.UnitSalesDetailRptModel UnitSalesDetailRptModelk = new Reports.ReportModels.UnitSalesDetailRptModel();
                    UnitSalesDetailRptModelk.StartTime = bd;
                    UnitSalesDetailRptModelk.EndTime = ed;
                    UnitSalesDetailRptModelk.Sales = item._name;
                    UnitSalesDetailRptModelk.UnitNum = unitTemp.Count;
                    unitNum += UnitSalesDetailRptModelk.UnitNum;
                    UnitSalesDetailRptModelk.UnitTotal = unitNum;
                    UnitSalesDetailRptModelk.RoomFee = 0;
                    UnitSalesDetailRptModelk.Nights = 0;
                    UnitSalesDetailRptModelk.OtherFee = 0;
                    UnitSalesDetailRptModelk.Dining = 0;
                    UnitSalesDetailRptModelk.Entertainment = 0;
                    UnitSalesDetailRptModelk.Total = 0;
                    // A zero row still carries the current running totals, so even when the last
                    // row falls in this branch it holds the grand totals.
                    UnitSalesDetailRptModelk.AllTotal = allTotal;
                    UnitSalesDetailRptModelk.NightsTotal = nightsTotal;
                    UnitSalesDetailRptModelk.RoomFeeTotal = roomFeeTotal;
                    UnitSalesDetailRptModelk.OtherFeeTotal = otherFeeTotal;
                    UnitSalesDetailRptModelk.DiningTotal = diningTotal;
                    UnitSalesDetailRptModelk.LeisureTotal = leisureTotal;
                    spList.Add(UnitSalesDetailRptModelk);
                }
            }
            // The list can be empty if no salesperson, including the pseudo-user, has results or
            // units.
            return spList;
        }
        /// <summary>
        /// 加载查询数据
        /// </summary>
        private void Load_Report()
        {
            // There is no try here, so a failure in setting the parameter or loading the document
            // reaches the constructor or the button handler.
            report.Report.ReportParameters[0].DefaultValue.Values.Clear();
            report.Report.ReportParameters[0].DefaultValue.Values.Add((ExpressionInfo)hotelName);
            this.ReportViewer.LoadDocument(document);
        }
        /// <summary>
        /// 数据源主体部分绑定，以备展示数据使用报表调用参数为：DataSource1.load_data()
        /// </summary>
        /// <returns></returns>
        private object load_data()
        {
            // load_data calls SearchReport, which reads the pickers again on the UI thread.
            return SearchReport();
        }

        /// <summary>
        /// 数据源统计时间范围部分绑定，报表调用参数为：DataSource1.GetDateData()
        /// </summary>
        /// <returns></returns>
        private object GetDateData()
        {
            List<ReportDateModel> spList = new List<ReportDateModel>();
            ReportDateModel sp = new ReportDateModel();
            // The values come from _bd and _ed, which OnLocateDataSource has set before it calls
            // this method.
            sp.StartTime = _bd;
            sp.EndTime = _ed;
            spList.Add(sp);
            return spList;
        }
        /// <summary>
        /// 按时间设置查询范围
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnLocateDataSource(object sender, LocateDataSourceEventArgs args)
        {
            // These are today's fallback values, from 00:00:00 to 23:59:59; the picker values
            // replace them inside the Invoke block.
            _bd = DateTime.Now.Date;
            _ed = DateTime.Now.Date.AddDays(1).AddSeconds(-1);
            this.Dispatcher.Invoke(new Action(() =>
            {
                // If either picker is empty, both are set to cover the whole of today before they
                // are read.
                if (!this.BeginDate.SelectedValue.HasValue || !this.EndDate.SelectedValue.HasValue)
                {
                    this.BeginDate.SelectedValue = DateTime.Now.Date;
                    this.EndDate.SelectedValue = DateTime.Now.Date.AddDays(1).AddSeconds(-1);
                }
                _bd = Convert.ToDateTime(this.BeginDate.SelectedValue);
                _ed = Convert.ToDateTime(this.EndDate.SelectedValue);
            }));
            // The data source and data set names must match those in the report definition; any
            // other name leaves args.Data unset.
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
        /// 查询统计数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            // Reloading the document makes the viewer request its data sets again, so the rows are
            // rebuilt from the current picker values.
            Load_Report();
        }
        private void Export_Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                // The Windows Forms save dialog is modal; if the user cancels, nothing is
                // rendered.
                SaveFileDialog save_file_dialog = new SaveFileDialog();
                save_file_dialog.Filter = "*.xls|.xls";
                save_file_dialog.FileName = "销售员-单位业绩汇总表";
                if (save_file_dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    //.rpx文件输出为excel
                    // Create an instance of the export settings
                    var settings = new ExcelRenderingExtensionSettings { FileFormat = FileFormat.Xls, MultiSheet = false };
                    // Create an instance of the export provider
                    var exportExcel = new ExcelRenderingExtension();
                    // Create an instance of the stream provider
                    var streamProvider = new GrapeCity.ActiveReports.Rendering.IO.FileStreamProvider(new DirectoryInfo(save_file_dialog.FileName).Parent, Path.GetFileNameWithoutExtension(new DirectoryInfo(save_file_dialog.FileName).Name));
                    // The output goes to the chosen folder under the file name without its
                    // extension, for example C:\out and the base name a for C:\out\a.xls.
                    document.Render(exportExcel, streamProvider, settings.GetSettings());
                    System.Windows.MessageBox.Show("文件已经成功导出！");
                }
            }
            catch (Exception)
            {
                // Any failure is reported with a generic message, and the exception's details are
                // discarded.
                System.Windows.MessageBox.Show("导出文件错误请检查相关设置！");
            }
        }
        #endregion

        
    }
}
