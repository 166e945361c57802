/*
 * Builds a per-unit check-in analysis as an ActiveReports page report in a WPF control, and can
 * export it to Excel. The constructor loads the .rdlx layout into a PageDocument and hooks
 * LocateDataSource; whenever the viewer loads the document, that handler supplies DataSet1 from
 * load_data and DataSet2 from GetDateData. load_data reads the date pickers and fetches account
 * rows from the hotel service. GetAnalysisByGuestAccounts maps those rows to TUOrderRela, and
 * HandleOrder folds hourly-room accounts into their related accounts. The accounts are then
 * grouped by type name into nights, revenue, occupancy rate and average rate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Shapes;
using System.IO;
using System.Collections.ObjectModel;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Rendering.IO;
using GrapeCity.ActiveReports.Export.Excel.Page;
using GrapeCity.ActiveReports.Extensibility.Rendering;
using Model.HotelService;
using Common;
using TUOrderRela = Model.UserService.TUOrderRela;

namespace Reports.View
{
    /// <summary>
    /// CheckinAnalysisByUnitReport.xaml 的交互逻辑
    /// </summary>
    public partial class CheckinAnalysisByUnitReport : UserControl
    {
        /// <summary>
        /// Folder of the report layouts, under the application base directory; the constructor
        /// appends the .rdlx file name.
        /// </summary>
        private string CurrentFileLocation = AppDomain.CurrentDomain.BaseDirectory + @"Reports\AR\";
        private String hotelName = String.Empty;
        /// <summary>
        /// Both dates are overwritten from the pickers in load_data and GetDateData before they are
        /// used, so these initial values only matter until then.
        /// </summary>
        private DateTime? beginDate = DateTime.Now.Date;
        private DateTime? endDate = DateTime.Now.Date.AddDays(1).AddSeconds(-1);
        /// <summary>
        /// The same document is shown by the viewer and rendered by the export button; its
        /// LocateDataSource event feeds both datasets.
        /// </summary>
        private PageDocument document;
        private PageReport report;

        public CheckinAnalysisByUnitReport()
        {
            InitializeComponent();

            // Pickers default to the whole of yesterday: on the 10th the range is the 9th 00:00:00
            // to the 9th 23:59:59.
            BeginDate.SelectedValue = DateTime.Now.Date.AddDays(-1);
            EndDate.SelectedValue = DateTime.Now.Date.AddSeconds(-1);
            report = new GrapeCity.ActiveReports.PageReport(new System.IO.FileInfo(CurrentFileLocation + "CheckinAnalysisByUnitRpt.rdlx"));
            document = new GrapeCity.ActiveReports.Document.PageDocument(report);
            // Subscribed before the first LoadDocument, since the report pulls its data through
            // this handler.
            document.LocateDataSource += OnLocateDataSource;
            //酒店信息
            hotelName = Model.ServiceConnect.HotelConnect.SearchHHotel(new Model.HotelService.THHotel { _hotel_code = CommonEnums.ReportHotelCode }).First()._name;
            // Runs after hotelName is fetched, because Load_Report passes the name into the
            // report's first parameter.
            Load_Report();
        }

        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            // Reloading makes the report ask for its datasets again, which re-reads the current
            // picker values.
            Load_Report();
        }

        private void Load_Report()
        {
            // The hotel name goes into the default values of the first report parameter; the
            // layout decides where it appears.
            report.Report.ReportParameters[0].DefaultValue.Values.Add(hotelName);
            ReportViewer.LoadDocument(document);

        }

        /// <summary>
        /// Both datasets belong to "DataSource1"; any other source or dataset name leaves args.Data
        /// unset.
        /// </summary>
        private void OnLocateDataSource(object sender, GrapeCity.ActiveReports.LocateDataSourceEventArgs args)
        {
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
        /// Returns one model per distinct _standard_type, with nights, revenue, occupancy rate and
        /// average rate.
        /// </summary>
        private object load_data()
        {
            List<ReportModels.CheckinAnalysisByMemberModel> _AnalysisGuestAccountsRptModels = new List<ReportModels.CheckinAnalysisByMemberModel>();
            var hCode = CommonEnums.ReportHotelCode;
            // Dispatcher.Invoke reads the pickers on the thread that owns them and blocks until
            // both fields are set, so the service call uses the current range.
            Dispatcher.Invoke(new Action(() =>
            {
                beginDate = BeginDate.SelectedValue;
                endDate = EndDate.SelectedValue;
            }));
            // Each returned dictionary is one account row; the first row also carries "roomCount",
            // used below as the room-night total.
            var roomallcount = Model.ServiceConnect.HotelConnect.QueryAnalysisByUnitRpt(new Model.HotelService.THAccounts()
            {
                _hotel_code = hCode,
                _consume_time = beginDate,
                _consume_time2 = endDate
            });

            var query = GetAnalysisByGuestAccounts(roomallcount);
            var rptlst = query.ToList().Where(x => x._invoic_state != "2").ToList();     //不含钟点房账目

            rptlst = rptlst.Where(y => y._main_mark != "1").ToList();     //非主账

            var rptlst_main = query.ToList().Where(x => x._main_mark == "1" && x._invoic_state != "2").ToList();     //主账
            var rptlst_main2 = rptlst_main.Where(y => y._invoic_state != "2").ToList();    //主账，不含钟点房账目
            // HandleOrder changes rptlst and rptlst_main in place, so it must run before the two
            // lists are merged and grouped.
            HandleOrder(hCode, query, rptlst, rptlst_main);

            if (rptlst_main.Count > 0)
            {
                rptlst.AddRange(rptlst_main);
            }
            List<TUOrderRela> prices = new List<TUOrderRela>();
            // Only accounts with a non-blank type name are counted; others never reach a report
            // row.
            prices = rptlst.Where(x => !string.IsNullOrWhiteSpace(x._standard_type)).ToList();

            int totalper = 0;
            if (roomallcount.Count() > 0)
            {
                // A null roomCount counts as 0, which triggers the fallback below.
                totalper = Convert.ToInt32(roomallcount.First()["roomCount"] ?? 0);//total为房间
                if (totalper == 0)
                {
                    int roomCount = Model.ServiceConnect.RoomConnect.SearchRRoom(new Model.RoomService.TRRoom { _hotel_code = hCode,_publish=1 }).Count();
                    // Fallback total is published rooms times days in the range, inclusive: 50
                    // rooms from the 9th 00:00 to the 10th 23:59:59 gives Days 1, plus 1, so 100
                    // room-nights.
                    totalper = roomCount * ((endDate.Value - beginDate.Value).Days + 1);
                }
            }

            // Each distinct type name becomes one report row, in order of first appearance.
            List<string> priceTypeNames =prices.Select(x => x._standard_type).Distinct().ToList();
            if (priceTypeNames.Count > 0)
            {
                for (int i = 0; i < priceTypeNames.Count; i++)
                {
                    ReportModels.CheckinAnalysisByMemberModel _AnalysisByMember = new ReportModels.CheckinAnalysisByMemberModel();
                    _AnalysisByMember.MemberLevel = priceTypeNames[i];
                    // Every row carries the same hotel-wide total, not a per-type figure.
                    _AnalysisByMember.ZFS = totalper;
                    _AnalysisByMember.Nights = Convert.ToSingle(prices.Where(x => x._standard_type == _AnalysisByMember.MemberLevel).Select(b => b._nights).Sum());
                    // Occupancy is nights over total, rounded to 4 places: 37 nights of 100 gives
                    // 0.37; a zero total yields 0 instead of dividing.
                    _AnalysisByMember.RentRate = totalper == 0 ? 0 : (Single)Math.Round(Convert.ToDouble(_AnalysisByMember.Nights / totalper), 4);
                    _AnalysisByMember.Revenues = Convert.ToSingle(prices.Where(x => x._standard_type == _AnalysisByMember.MemberLevel).Select(b => b._ff).Sum());
                    // Average rate is revenue per night to 2 places: 5000 over 37 nights gives
                    // 135.14; zero nights yields 0.
                    _AnalysisByMember.AverageFJ = _AnalysisByMember.Nights == 0 ? 0 : (Single)Math.Round(Convert.ToDouble(_AnalysisByMember.Revenues / _AnalysisByMember.Nights), 2);
                    _AnalysisGuestAccountsRptModels.Add(_AnalysisByMember);
                }
            }

            // Empty when no account has a type name, so the report shows no rows.
            return _AnalysisGuestAccountsRptModels;
        }

        //获取报表起始日期数据源
        private object GetDateData()
        {
            // Reads the pickers again because DataSet2 is requested separately from DataSet1.
            Dispatcher.Invoke(new Action(() =>
            {
                beginDate = BeginDate.SelectedValue;
                endDate = EndDate.SelectedValue;
            }));
            List<ReportDateModel> _AnalysisReportlst = new List<ReportDateModel>();
            ReportDateModel _ReportDateModel = new ReportDateModel();
            // A cleared picker gives DateTime.MinValue here rather than throwing.
            _ReportDateModel.StartTime = beginDate.GetValueOrDefault();
            _ReportDateModel.EndTime = endDate.GetValueOrDefault();
            _AnalysisReportlst.Add(_ReportDateModel);
            return _AnalysisReportlst;
        }
        /// <summary>
        /// 获取入住宾客账目信息
        /// </summary>
        public ObservableCollection<TUOrderRela> GetAnalysisByGuestAccounts(Dictionary<object, object>[] dic)
        {
            ObservableCollection<TUOrderRela> tufos = new ObservableCollection<TUOrderRela>();
            // If a conversion throws, mapping stops, the message goes to the console, and the rows
            // mapped so far are returned.
            try
            {
                for (int i = 0; i < dic.Count(); i++)
                {
                    TUOrderRela tufo = new TUOrderRela();
                    // Columns are matched by key name; unknown keys are ignored and absent keys
                    // leave the field at its default.
                    foreach (var item in dic[i])
                    {
                        if (item.Key.ToString() == "hotel_code")
                        {
                            if (item.Value != null)
                            {
                                tufo._hotelcode = item.Value == null ? "" : item.Value.ToString();
                            }
                        }
                        else if (item.Key.ToString() == "no")
                        {
                            if (item.Value != null)
                            {
                                tufo._order_no = item.Value == null ? "" : item.Value.ToString();
                            }
                        }
                        else if (item.Key.ToString() == "money")
                        {
                            // Convert.ToSingle turns a null amount into 0; a non-numeric value
                            // throws and ends the mapping.
                            tufo._ff = Convert.ToSingle(item.Value);
                        }
                        else if (item.Key.ToString() == "nights")
                        {
                            tufo._nights = Convert.ToSingle(item.Value);
                        }
                        else if (item.Key.ToString() == "rela_code")
                        {
                            if (item.Value != null)
                            {
                                tufo._rela_code = item.Value == null ? "" : item.Value.ToString();
                            }
                        }
                        else if (item.Key.ToString() == "invoic_state")
                        {
                            if (item.Value != null)
                            {
                                // A null invoic_state stays unset, and such rows pass the != "2"
                                // filters as non-hourly.
                                tufo._invoic_state = item.Value.ToString();
                            }
                        }
                        else if (item.Key.ToString() == "in_state")
                        {
                            if (item.Value != null)
                            {
                                tufo._in_state = item.Value == null ? "" : item.Value.ToString();
                            }
                        }
                        else if (item.Key.ToString() == "main_mark")
                        {
                            // From here on a null value is stored as an empty string, so a null
                            // main_mark counts as a non-main account.
                            tufo._main_mark = item.Value == null ? "" : item.Value.ToString();
                        }
                        else if (item.Key.ToString() == "group_mark")
                        {
                            tufo._group_mark = item.Value == null ? "" : item.Value.ToString();
                        }
                        else if (item.Key.ToString() == "related_order_no")
                        {
                            tufo._related_order_no = item.Value == null ? "" : item.Value.ToString();
                        }
                        else if (item.Key.ToString() == "type_name")
                        {
                            // type_name becomes _standard_type, the grouping key in load_data.
                            tufo._standard_type = item.Value == null ? "" : item.Value.ToString();
                        }
                    }
                    tufos.Add(tufo);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            return tufos;
        }


        /// <summary>
        /// Fills _guestsource from order, history and team records, then adds each hourly-room
        /// account's nights and money onto the account it is related to.
        /// </summary>
        public void HandleOrder(string hcode, ObservableCollection<TUOrderRela> rptaccounts, List<TUOrderRela> normallist, List<TUOrderRela> mainlist)
        {
            // Loads every current order, history order and team of the hotel without a date
            // filter; matching is done in memory.
            var orderlist = Model.ServiceConnect.UserConnect.LS_SearchUOrder(new Model.UserService.TUOrder { _hotelcode = hcode }).ToList();
            var historyorderlist = Model.ServiceConnect.UserConnect.LS_SearchUHistoryOrder(new Model.UserService.TUHistoryOrder { _hotelcode = hcode }).ToList();
            var teamlist = Model.ServiceConnect.UserConnect.LS_SearchUTeam(new Model.UserService.TUTeam { _hotelcode = hcode }).ToList();
            //开房取协议市场来源
            var preroomlist = rptaccounts.ToList().Where(x => x._invoic_state == "2").ToList();//2 钟点房
            foreach (var item in normallist)
            {
                // State "3" is matched to current orders by order number and "4" to history orders
                // by check-in number; other states keep their _guestsource.
                if (item._in_state == "3")
                {
                    var order = orderlist.Where(x => x._order_no == item._order_no).FirstOrDefault();
                    if (order != null)
                    {
                        item._guestsource = order._market_type;
                    }
                }
                else if (item._in_state == "4")
                {
                    var hisorder = historyorderlist.Where(x => x._checkinno == item._order_no).FirstOrDefault();
                    if (hisorder != null)
                    {
                        item._guestsource = hisorder._market_type;
                    }
                }
            }
            foreach (var tem in mainlist)
            {
                // Main accounts take the market type of the first team with the same _rela_code.
                var teamod = teamlist.Where(x => x._rela_code == tem._rela_code).FirstOrDefault();
                if (teamod != null)
                {
                    tem._guestsource = teamod._market_type;
                }
            }
            // Hourly accounts are split by main mark so each is merged only into the list of its
            // own kind.
            var clublist = preroomlist.Where(x => x._main_mark != "1").ToList();
            var mainclublist = preroomlist.Where(x => x._main_mark == "1").ToList();
            foreach (var iem in clublist)
            {
                // If no account has the hourly account's related order number, rpt is null, Remove
                // returns false and the hourly amounts are dropped.
                var rpt = normallist.Where(x => x._order_no == iem._related_order_no).FirstOrDefault();
                if (normallist.Remove(rpt))
                {
                    // Example: a related account of 2 nights and 300 plus an hourly account of 0.5
                    // nights and 80 becomes 2.5 nights and 380; several hourly accounts can add to
                    // the same one.
                    rpt._nights = rpt._nights + iem._nights;
                    rpt._ff = rpt._ff + iem._ff;
                    // Remove then Add moves the updated account to the end of the list.
                    normallist.Add(rpt);
                }
            }
            foreach (var em in mainclublist)
            {
                var rpt = mainlist.Where(x => x._order_no == em._related_order_no).FirstOrDefault();
                if (mainlist.Remove(rpt))
                {
                    rpt._nights = rpt._nights + em._nights;
                    rpt._ff = rpt._ff + em._ff;
                    mainlist.Add(rpt);
                }
            }

        }

        private void Export_Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A Windows Forms save dialog is used from this WPF control.
                System.Windows.Forms.SaveFileDialog SaveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
                SaveFileDialog1.Filter = "*.xls|*.xls";
                SaveFileDialog1.FileName = "单位入住分析表";
                if (SaveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    ExcelRenderingExtensionSettings xlsxSettings = new ExcelRenderingExtensionSettings();
                    // Writes the older .xls format; MultiSheet off keeps the output on one
                    // worksheet.
                    xlsxSettings.FileFormat = GrapeCity.ActiveReports.Export.Excel.Page.FileFormat.Xls;
                    xlsxSettings.MultiSheet = false;

                    ExcelRenderingExtension xlsx = new ExcelRenderingExtension();
                    // DirectoryInfo only splits the chosen path into its folder and its name
                    // without the extension, which become the provider's target folder and base
                    // file name.
                    var provider = new FileStreamProvider(new DirectoryInfo(SaveFileDialog1.FileName).Parent, System.IO.Path.GetFileNameWithoutExtension(new DirectoryInfo(SaveFileDialog1.FileName).Name));
                    document.Render(xlsx, provider, xlsxSettings.GetSettings());
                    MessageBox.Show("文件已经成功导出！");
                }
            }
            catch (Exception)
            {
                // Any failure in the dialog or the rendering ends here with a generic message, and
                // the exception is discarded.
                MessageBox.Show("导出文件错误请检查相关设置！");
            }
        }

    }
}
