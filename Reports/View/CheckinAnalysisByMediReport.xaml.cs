/*
 * A WPF control that shows an ActiveReports page report of check-ins grouped by room type, and
 * exports it to Excel. The constructor loads the report definition from the Reports\AR folder
 * under the application base directory, hooks the document's data-source lookup, and shows the
 * report. When the viewer asks for data, OnLocateDataSource returns either the per-type totals
 * from load_data or a single date row from GetDateData; both read the date pickers through the
 * Dispatcher into the shared beginDate and endDate fields. load_data turns service rows into
 * TUOrderRela objects, splits them by invoice state and main mark, lets HandleOrder set guest
 * sources and merge settled bills in place, and then totals nights and revenue per type.
 */
using Common;
using GrapeCity.ActiveReports;
using Model.HotelService;
using Model.RoomService;
using Model.ServiceConnect;
using Model.UserService;
using Reports.ReportModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Reports.View
{
    /// <summary>
    /// 中介入住分析表
    /// </summary>
    public partial class CheckinAnalysisByMediReport : UserControl
    {
        //当前文件所在目录
        private string CurrentFileLocation = AppDomain.CurrentDomain.BaseDirectory + "Reports\\AR\\";
        private GrapeCity.ActiveReports.Document.PageDocument document;
        private PageReport report;
        private string hotelName = string.Empty;
        /// <summary>
        /// These starting values are overwritten with the picker values each time data is
        /// requested.
        /// </summary>
        private DateTime? beginDate = DateTime.Now.Date;
        private DateTime? endDate = DateTime.Now.Date.AddDays(1).AddSeconds(-1);

        public CheckinAnalysisByMediReport()
        {
            //加载XAML中定义控件
            this.InitializeComponent();
            // The pickers default to the whole of the previous day, from its midnight to one
            // second before today's midnight.
            BeginDate.SelectedValue = DateTime.Now.Date.AddDays(-1);
            EndDate.SelectedValue = DateTime.Now.Date.AddSeconds(-1);
            report = new PageReport(new System.IO.FileInfo(CurrentFileLocation + "CheckinAnalysisByMediRpt.rdlx"));
            document = new GrapeCity.ActiveReports.Document.PageDocument(report);
            // Subscribed before the first load so that the viewer's data requests reach
            // OnLocateDataSource.
            document.LocateDataSource += OnLocateDataSource;
            // First throws if no hotel matches the report hotel code, so the control cannot be
            // built without one.
            hotelName = HotelConnect.SearchHHotel(new THHotel { _hotel_code = CommonEnums.ReportHotelCode }).First()._name;
            Load_Report();
        }

        #region【事件】
        /// <summary>
        /// 查询按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            // Reloading the document makes the viewer request its data sets again, which re-reads
            // the current picker values.
            Load_Report();
        }
        #endregion

        #region 加载报表数据
        /// <summary>
        /// 加载报表数据
        /// </summary>
        private void Load_Report()
        {
            // Adds the hotel name to the default values of the report's first parameter, and then
            // hands the document to the viewer, which fetches each data set through
            // OnLocateDataSource.
            this.report.Report.ReportParameters[0].DefaultValue.Values.Add(hotelName);
            this.ReportViewer.LoadDocument(this.document);
        }
        #endregion

        #region 加载数据源
        /// <summary>
        /// 读取报表数据源
        /// </summary>
        private void OnLocateDataSource(object sender, GrapeCity.ActiveReports.LocateDataSourceEventArgs args)
        {
            // The source and set names must match the ones defined in the .rdlx file; for any
            // other name args.Data stays unset.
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
        #endregion

        #region 获取报表数据
        /// <summary>
        /// 获取报表数据
        /// </summary>
        /// <returns></returns>
        private object load_data()
        {
            string _hotel_code = CommonEnums.ReportHotelCode;
            List<CheckinAnalysisByMemberModel> list = new List<CheckinAnalysisByMemberModel>();
            // Invoke runs synchronously on the UI thread, so the picker values are stored in the
            // fields before the query below uses them.
            this.Dispatcher.Invoke(new Action(() =>
            {
                beginDate = BeginDate.SelectedValue;
                endDate = EndDate.SelectedValue;
            }));
            // Both ends of the range go to the service as _consume_time and _consume_time2.
            var res = HotelConnect.QueryAnalysisByMediRpt(new THAccounts
            {
                _hotel_code = _hotel_code,
                _consume_time = beginDate,
                _consume_time2 = endDate
            });
            var tmp = GetAnalysisByGuestAccounts(res);
            // Rows with invoice state "2" are kept out of both lists; HandleOrder treats them as
            // settled bills and merges them into their related rows.
            var normallist = tmp.Where(x => x._invoic_state != "2").ToList();
            normallist = normallist.Where(y => y._main_mark != "1").ToList();
            var mainlist = tmp.Where(x => x._main_mark == "1" && x._invoic_state != "2").ToList();
            // HandleOrder changes normallist, mainlist and the objects in them in place, so it
            // must run before the lists are combined and totalled.
            HandleOrder(_hotel_code, tmp, normallist, mainlist);
            if (mainlist.Count > 0)
            {
                normallist.AddRange(mainlist);
            }
            List<TUOrderRela> _newall = new List<TUOrderRela>();
            // Rows with an empty or blank type name are left out of the totals.
            _newall = normallist.Where(x => !string.IsNullOrWhiteSpace(x._standard_type)).ToList();
            int count = 0;
            // The room-night capacity comes from the roomCount column of the first row and stays 0
            // if the query returned nothing.
            if (res.Count() > 0)
            {
                count = Convert.ToInt32(res.First()["roomCount"] ?? 0);
                if (count == 0)
                {
                    // When roomCount is 0, capacity is published rooms times days, counting both
                    // ends: 50 rooms from day 1 00:00 to day 3 23:59:59 gives (2 + 1) × 50 = 150.
                    int roomnum = RoomConnect.SearchRRoom(new TRRoom { _hotel_code = _hotel_code, _publish = 1 }).Count();
                    count = roomnum * ((endDate.Value - beginDate.Value).Days + 1);
                }
            }
            List<string> levellist = _newall.Select(x => x._standard_type).Distinct().ToList();
            if (levellist.Count > 0)
            {
                for (int i = 0; i < levellist.Count; i++)
                {
                    CheckinAnalysisByMemberModel _model = new CheckinAnalysisByMemberModel();
                    _model.MemberLevel = levellist[i];
                    // Every type gets the same capacity, so the occupancy rates are shares of one
                    // common total.
                    _model.ZFS = count;
                    _model.Nights = Convert.ToSingle(_newall.Where(x => x._standard_type == _model.MemberLevel).Select(b => b._nights).Sum());
                    // Nights is a float, so the division is not integer division; for example 30
                    // nights over 150 gives 0.2, rounded to four places.
                    _model.RentRate = (count == 0 ? 0 : (float)Math.Round(Convert.ToDouble(_model.Nights / count), 4));
                    _model.Revenues = Convert.ToSingle(_newall.Where(x => x._standard_type == _model.MemberLevel).Select(b => b._ff).Sum());
                    // Average rate is revenue per night, rounded to two places; for example 6000
                    // over 30 nights gives 200, and it is 0 when there are no nights.
                    _model.AverageFJ = (_model.Nights == 0 ? 0 : (float)Math.Round(Convert.ToDouble(_model.Revenues / _model.Nights), 2));
                    list.Add(_model);
                }
            }
            return list;
        }
        /// <summary>
        /// 获取报表日期数据
        /// </summary>
        /// <returns></returns>
        private object GetDateData()
        {
            // Re-reads the pickers so that the date band matches the range used for the main data
            // set.
            this.Dispatcher.Invoke(new Action(() =>
            {
                beginDate = BeginDate.SelectedValue;
                endDate = EndDate.SelectedValue;
            }));
            List<ReportDateModel> list = new List<ReportDateModel>();
            ReportDateModel model = new ReportDateModel();
            // A cleared picker gives DateTime.MinValue instead of null.
            model.StartTime = beginDate.GetValueOrDefault();
            model.EndTime = endDate.GetValueOrDefault();
            list.Add(model);
            return list;
        }
        /// <summary>
        /// 将从数据库查到的数据放到订单集合中
        /// </summary>
        /// <param name="dic">数据集</param>
        /// <returns>订单信息</returns>
        public System.Collections.ObjectModel.ObservableCollection<TUOrderRela> GetAnalysisByGuestAccounts(Dictionary<object, object>[] dic)
        {
            // Each dictionary is one result row, and its keys are compared by their string form.
            System.Collections.ObjectModel.ObservableCollection<TUOrderRela> tresults = new System.Collections.ObjectModel.ObservableCollection<TUOrderRela>();
            try
            {
                //遍历数据集 将数据放到数据模型集合中
                for (int i = 0; i < dic.Count(); i++)
                {
                    //实例化 订单模型 对象
                    TUOrderRela tur = new TUOrderRela();
                    // Keys that are not listed below are ignored, and a field whose key is missing
                    // keeps the model's default.
                    foreach (KeyValuePair<object, object> p in dic[i])
                    {
                        if (p.Key.ToString() == "hotel_code")
                        {

                            if (p.Value != null)
                            {
                                tur._hotelcode = p.Value == null ? "" : p.Value.ToString();
                            }
                        }
                        else if (p.Key.ToString() == "no")
                        {
                            if (p.Value != null)
                            {
                                tur._order_no = p.Value == null ? "" : p.Value.ToString();
                            }
                        }
                        else if (p.Key.ToString() == "money")
                        {
                            // Convert.ToSingle turns a null money or nights value into 0, and a
                            // value that cannot be converted throws.
                            tur._ff = Convert.ToSingle(p.Value);
                        }
                        else if (p.Key.ToString() == "nights")
                        {
                            tur._nights = Convert.ToSingle(p.Value);
                        }
                        else if (p.Key.ToString() == "rela_code")
                        {
                            if (p.Value != null)
                            {
                                tur._rela_code = p.Value == null ? "" : p.Value.ToString();
                            }
                        }
                        else if (p.Key.ToString() == "invoic_state")
                        {
                            if (p.Value != null)
                            {
                                tur._invoic_state = p.Value.ToString();
                            }
                        }
                        else if (p.Key.ToString() == "in_state")
                        {
                            if (p.Value != null)
                            {
                                tur._in_state = p.Value == null ? "" : p.Value.ToString();
                            }
                        }
                        else if (p.Key.ToString() == "main_mark")
                        {
                            tur._main_mark = p.Value == null ? "" : p.Value.ToString();
                        }
                        else if (p.Key.ToString() == "group_mark")
                        {
                            tur._group_mark = p.Value == null ? "" : p.Value.ToString();
                        }
                        else if (p.Key.ToString() == "related_order_no")
                        {
                            tur._related_order_no = p.Value == null ? "" : p.Value.ToString();
                        }
                        else if (p.Key.ToString() == "type_name")
                        {
                            tur._standard_type = p.Value == null ? "" : p.Value.ToString();
                        }
                    }
                    //添加到集合中
                    tresults.Add(tur);
                }
            }
            catch (Exception ex)
            {
                // After an exception the rows added so far are still returned; only the row being
                // built is lost.
                Console.WriteLine(ex.Message);
            }
            return tresults;
        }

        /// <summary>
        /// 客源渠道查询统计取值，合并需要合并的数据
        /// </summary>
        /// <param name="rptaccounts">数据库</param>
        /// <param name="hcode">酒店代码</param>
        public void HandleOrder(string hcode, System.Collections.ObjectModel.ObservableCollection<TUOrderRela> rptaccounts, List<TUOrderRela> normallist, List<TUOrderRela> mainlist)
        {
            // All orders, history orders and teams for the hotel are fetched once and then
            // searched in memory for each row.
            List<TUOrder> uorderlist = Model.ServiceConnect.UserConnect.LS_SearchUOrder(new TUOrder { _hotelcode = hcode }).ToList();
            List<TUHistoryOrder> hisuorderlist = Model.ServiceConnect.UserConnect.LS_SearchUHistoryOrder(new TUHistoryOrder { _hotelcode = hcode }).ToList();
            List<TUTeam> teamlist = Model.ServiceConnect.UserConnect.LS_SearchUTeam(new TUTeam { _hotelcode = hcode }).ToList();
            //已结账的其他账单数据
            List<TUOrderRela> allhistorylist = rptaccounts.Where(x => x._invoic_state == "2").ToList();


            //绑定客源渠道
            foreach (TUOrderRela item in normallist)
            {
                // In-state "3" rows are matched to current orders by order number, "4" rows to
                // history orders by check-in number; rows in any other state get no guest source.
                if (item._in_state == "3")
                {
                    var us = uorderlist.Where(x => x._order_no == item._order_no).FirstOrDefault();
                    if (us != null)
                    {
                        item._guestsource = us._market_type;
                    }
                }
                else if (item._in_state == "4")
                {
                    var us = hisuorderlist.Where(x => x._checkinno == item._order_no).FirstOrDefault();
                    if (us != null)
                    {
                        item._guestsource = us._market_type;
                    }
                }
            }
            foreach (TUOrderRela tem in mainlist)
            {
                // Main-mark rows take the market type of the team with the same relation code.
                var ts = teamlist.Where(x => x._rela_code == tem._rela_code).FirstOrDefault();
                if (ts != null)
                {
                    tem._guestsource = ts._market_type;
                }
            }



            //已结账的非主账单
            var ismerge = allhistorylist.Where(x => x._main_mark != "1").ToList();
            //已结账的主账单
            var mergeMain = allhistorylist.Where(x => x._main_mark == "1").ToList();
            //逐条合并到关联账单
            foreach (TUOrderRela item in ismerge)
            {
                // The settled row is matched to the first normal row whose order number equals its
                // related order number.
                var index = normallist.Where(x => x._order_no == item._related_order_no).FirstOrDefault();
                //找到关联账单时合并
                if (normallist.Remove(index))
                {
                    // Adds the settled nights and amount to the related row; for example 2 nights
                    // and 400 plus 1 night and 200 gives 3 nights and 600, and the row moves to
                    // the end of the list.
                    index._nights += item._nights;
                    index._ff += item._ff;
                    normallist.Add(index);
                }
            }
            //已结账的主账单
            foreach (TUOrderRela item in mergeMain)
            {
                // Settled main bills are merged the same way, but only into rows of mainlist.
                var index = mainlist.Where(x => x._order_no == item._related_order_no).FirstOrDefault();
                //找到关联账单时合并
                if (mainlist.Remove(index))
                {
                    index._nights += item._nights;
                    index._ff += item._ff;
                    mainlist.Add(index);
                }
            }
        }
        #endregion

        #region【导出Excel】
        /// <summary>
        /// 导出Excel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Export_Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Windows.Forms.SaveFileDialog save = new System.Windows.Forms.SaveFileDialog();
                // Only the .xls format is offered, which matches the Xls file format set below.
                save.Filter = "*.xls|.xls";//保存文件的类型   
                save.FileName = "中介入住分析表";
                if (save.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    GrapeCity.ActiveReports.Export.Excel.Page.ExcelRenderingExtensionSettings xlsSetting = new GrapeCity.ActiveReports.Export.Excel.Page.ExcelRenderingExtensionSettings();
                    xlsSetting.FileFormat = GrapeCity.ActiveReports.Export.Excel.Page.FileFormat.Xls;
                    // With MultiSheet off, the whole report is written to a single worksheet.
                    xlsSetting.MultiSheet = false;
                    GrapeCity.ActiveReports.Export.Excel.Page.ExcelRenderingExtension xlsExport = new GrapeCity.ActiveReports.Export.Excel.Page.ExcelRenderingExtension();
                    // The stream provider is given the chosen folder and the chosen file name
                    // without its extension.
                    GrapeCity.ActiveReports.Rendering.IO.FileStreamProvider xlsProvider = new GrapeCity.ActiveReports.Rendering.IO.FileStreamProvider(new System.IO.DirectoryInfo(save.FileName).Parent, System.IO.Path.GetFileNameWithoutExtension(new System.IO.DirectoryInfo(save.FileName).Name));
                    // Renders the document object shown in the viewer, so the export uses the same
                    // report definition and data sources.
                    document.Render(xlsExport, xlsProvider, xlsSetting.GetSettings());
                    MessageBox.Show("文件已经成功导出！");
                }
            }
            catch (Exception)
            {
                // Any failure, whether in the dialog or in rendering, is reported only by this
                // generic message.
                MessageBox.Show("导出文件错误请检查相关设置！");
            }
        }
        #endregion
    }
}
