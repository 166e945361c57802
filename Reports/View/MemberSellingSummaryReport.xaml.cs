/*
 * Builds and shows an ActiveReports page report that sums member-card sales per salesperson, with
 * Excel export. The constructor loads the report definition once, hooks OnLocateDataSource onto
 * the shared PageDocument and looks up the hotel name. Load_Report runs on Loaded and on the
 * search button; it puts that name into the first report parameter and hands the document to the
 * viewer. When the report asks for data, OnLocateDataSource reads the date pickers into _bd/_ed,
 * then fills DataSet1 from SearchReport and DataSet2 with a single date-range row. Export renders
 * the same document to an .xls file.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GrapeCity.ActiveReports;
using Model.HotelService;
using Model.MemberService;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;
using Common;
using Reports.ReportModels;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Export.Excel.Page;
using System.Windows.Forms;
using System.IO;


namespace Reports.View
{
    /// <summary>
    /// MemberSellingSummaryReport.xaml 的交互逻辑
    /// </summary>
    public partial class MemberSellingSummaryReport : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Folder of the .rdlx definitions, resolved under the application's base directory rather
        /// than the working directory.
        /// </summary>
        string CurrentFileLocation = AppDomain.CurrentDomain.BaseDirectory + (@"Reports\AR\");
        private PageDocument document;
        PageReport report;
        /// <summary>
        /// Date range last read from the pickers by OnLocateDataSource; GetDateData passes it on to
        /// the report.
        /// </summary>
        private DateTime _bd, _ed;
        string hotelName = string.Empty;
        public MemberSellingSummaryReport()
        {
            InitializeComponent();
            // The first load is deferred to Loaded, and the search button calls the same
            // Load_Report.
            this.Loaded += UserControl_Loaded;
            //load report
            report = new GrapeCity.ActiveReports.PageReport(new FileInfo(CurrentFileLocation + "MemberSellingSummaryRpt.rdlx"));
            document = new PageDocument(report);
            // Every data request from the report comes through this handler, whichever dataset it
            // needs.
            document.LocateDataSource += OnLocateDataSource;
           
            // First() throws when the hotel search returns nothing, so construction fails if no
            // hotel matches ReportHotelCode.
            hotelName = Model.ServiceConnect.HotelConnect.SearchHHotel(new THHotel { _hotel_code = CommonEnums.ReportHotelCode }).First()._name;
        }

        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            Load_Report();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            Load_Report();
        }
        /// <summary>
        /// Runs for each dataset the report requests; DataSourceName and DataSetName pick which
        /// builder fills args.Data, and any other name leaves it unset.
        /// </summary>
        private void OnLocateDataSource(object sender, LocateDataSourceEventArgs args)
        {
            _bd = System.DateTime.Now.Date;
            _ed = System.DateTime.Now.Date.AddHours(23).AddMinutes(59);
            // Controls are read through the Dispatcher so this works whichever thread raises the
            // event. The today defaults above are always replaced, because both pickers hold a
            // value after the check. With empty pickers the range becomes today 00:00 to today
            // 23:59:59, which is tomorrow minus one second.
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
                if (args.DataSetName == "DataSet2")
                {
                    args.Data = GetDateData();
                }
            }
        }

        private void Load_Report()
        {
            // Clearing before adding keeps exactly one hotel-name value on parameter 0, however
            // often the report is reloaded.
            report.Report.ReportParameters[0].DefaultValue.Values.Clear();
            report.Report.ReportParameters[0].DefaultValue.Values.Add(hotelName);
            // The viewer renders the shared document, and the data it needs arrives through
            // OnLocateDataSource.
            ReportViewer.LoadDocument(document);
        }

        private object load_data()
        {
            return SearchReport();
        }
        /// <summary>
        /// Wraps the picked range in a one-item list because a report dataset is bound to a
        /// collection.
        /// </summary>
        private object GetDateData()
        {
            List<ReportDateModel> list = new List<ReportDateModel>();
            ReportDateModel model = new ReportDateModel();
            model.StartTime = _bd;
            model.EndTime = _ed;
            list.Add(model);
            return list;
        }
        #region 销售员-会员业绩汇总表
        /// <summary>
        /// Produces one row per salesperson who has sales, or members with _member_state 1 returned
        /// for the range, including a catch-all entry for unassigned ones. The grand totals are
        /// then copied onto every row so the report can print them from any row.
        /// </summary>
        public List<MemberSellingSummaryRptModel> SearchReport()
        {
            List<MemberSellingSummaryRptModel> list = new List<MemberSellingSummaryRptModel>();
            DateTime bd = new DateTime(), ed = new DateTime();
            int skst = 0; float jyst = 0, fft = 0, qtt = 0, xjt = 0;
            // Reads SelectedDate rather than SelectedValue and defaults an empty range to
            // yesterday 00:00 through today 00:00, so these dates can differ from _bd/_ed.
            Dispatcher.Invoke(new Action(() =>
            {
                if (!BeginDate.SelectedDate.HasValue || !EndDate.SelectedDate.HasValue)
                {
                    BeginDate.SelectedDate = DateTime.Now.AddDays(-1).Date;
                    EndDate.SelectedDate = DateTime.Now.Date;
                }
                bd = Convert.ToDateTime(BeginDate.SelectedDate);
                ed = Convert.ToDateTime(EndDate.SelectedDate);
            }));
            Model.UserService.TUMember member = new Model.UserService.TUMember
            {
                _where_begintime = bd,
                _where_endtime = ed,
                _hotel_code = CommonEnums.ReportHotelCode
            };
            DataPage<TMemberCardSales> sales_list = MemberConnect.QueryTuMemberSales(member, null);
            // Members are later matched on the salesperson's _user_id, while sales rows are
            // matched on _name.
            List<Model.UserService.TUMember> member_list = UserConnect.SearchUMember(new Model.UserService.TUMember() { _where_begintime = bd, _where_endtime = ed, _member_state = 1 }).ToList();
            ObservableCollection<THUser> user_list = Model.WareHouseConnect.SearchHUser(new THUser { _salesman = 1, _forbidden = 0 });
            // Catch-all user whose name and id are the same string, so after the renaming below it
            // matches blank-salesman sales by name and blank-salesman members by id.
            user_list.Add(new THUser { _name = "未分组", _user_id = "未分组" });
            // Sales with no salesman move to the catch-all; sales whose salesman matches no listed
            // user's name end up in no row.
            sales_list.List.Where(a => string.IsNullOrEmpty(a._salesman)).ToList().ForEach(a => { a._salesman = "未分组"; });
            foreach (THUser sales in user_list)
            {
                List<TMemberCardSales> thisUser_sales_list = sales_list.List.Where(x => x._salesman == sales._name).ToList();
                member_list.Where(x => string.IsNullOrEmpty(x._salesman)).ToList().ForEach(a => { a._salesman = "未分组"; });
                List<Model.UserService.TUMember> thisUser_member_list = member_list.Where(y => y._salesman == sales._user_id).ToList();
                // Example: two sales rows with nights 2 and 3, room fees 300 and 450, and other
                // fees 50 and 0 give Nights 5, RoomFee 750, OtherFee 50 and SmallTotal 800.
                // CardNum is this salesperson's member count, or 0 when there are none.
                if (thisUser_sales_list.Count > 0)
                {
                    MemberSellingSummaryRptModel model = new MemberSellingSummaryRptModel();
                    int cardNum = 0;
                    float nights = 0, roomfee = 0, otherfee = 0;
                    model.Sales = sales._name;
                    model.StartTime = bd;
                    model.EndTime = ed;
                    foreach (TMemberCardSales item in thisUser_sales_list)
                    {
                        nights += Convert.ToSingle(item._nights);
                        roomfee += Convert.ToSingle(item._room_fee);
                        otherfee += Convert.ToSingle(item._other_fee);
                    }
                    if (thisUser_member_list.Count > 0)
                    {
                        cardNum = thisUser_member_list.Count;
                    }
                    model.CardNum = cardNum;
                    model.Nights = nights;
                    model.RoomFee = roomfee;
                    model.OtherFee = otherfee;
                    model.SmallTotal = model.RoomFee + model.OtherFee;
                    skst += model.CardNum;
                    jyst += model.Nights;
                    fft += model.RoomFee;
                    qtt += model.OtherFee;
                    xjt += model.SmallTotal;
                    list.Add(model);
                }
                else
                {
                    // A salesperson with members but no sales still gets a row with zero amounts;
                    // one with neither gets no row.
                    if (thisUser_member_list.Count != 0)
                    {
                        MemberSellingSummaryRptModel model = new MemberSellingSummaryRptModel();
                        model.Sales = sales._name;
                        model.StartTime = bd;
                        model.EndTime = ed;
                        model.CardNum = thisUser_member_list.Count;
                        model.Nights = 0;
                        model.RoomFee = 0;
                        model.OtherFee = 0;
                        model.SmallTotal = 0;
                        skst += model.CardNum;
                        jyst += model.Nights;
                        fft += model.RoomFee;
                        qtt += model.OtherFee;
                        xjt += model.SmallTotal;
                        list.Add(model);
                    }
                }
            }
            // Grand totals are only complete after the loop, so they are stamped on every row
            // here; when no salesperson qualifies, the list stays empty.
            list.ForEach(x => { x.CardSum = skst; });
            list.ForEach(x => { x.NightsSum = jyst; });
            list.ForEach(x => { x.RoomFeeSum = fft; });
            list.ForEach(x => { x.OtherFeeSum = qtt; });
            list.ForEach(x => { x.TotalSum = xjt; });
            return list;
        }
        #endregion
        #region 导出
        private void Export_Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Filter = "*.xls|.xls";
                saveFileDialog.FileName = "销售员-会员业绩汇总表";
                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    ExcelRenderingExtensionSettings settings = new ExcelRenderingExtensionSettings();
                    settings.FileFormat = FileFormat.Xls;
                    // MultiSheet false keeps all pages on a single worksheet.
                    settings.MultiSheet = false;
                    ExcelRenderingExtension extension = new ExcelRenderingExtension();
                    // The chosen path is split into its parent folder and extension-less base
                    // name, which FileStreamProvider uses as the output location.
                    GrapeCity.ActiveReports.Rendering.IO.FileStreamProvider streamProvider = new GrapeCity.ActiveReports.Rendering.IO.FileStreamProvider(new DirectoryInfo(saveFileDialog.FileName).Parent, Path.GetFileNameWithoutExtension(new DirectoryInfo(saveFileDialog.FileName).Name));
                    document.Render(extension, streamProvider, settings.GetSettings());
                    System.Windows.MessageBox.Show("文件已经成功导出！");
                }
            }
            catch (Exception)
            {
                // Any failure in the dialog or the rendering ends in one generic message, and the
                // exception itself is discarded.
                System.Windows.MessageBox.Show("导出文件错误请检查相关设置！");
            }

        }
        #endregion
    }
}
