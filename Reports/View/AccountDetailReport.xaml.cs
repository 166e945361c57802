/*
 * Shows the invoiced account detail report in an ActiveReports viewer and exports it to Excel. The
 * constructor loads the page report definition, wraps it in a PageDocument and hooks
 * OnLocateDataSource, then Init fills the date pickers, fetches the hotel name and loads the
 * document. While the viewer renders, the report asks for two data sets. load_data reads the
 * filter controls on the UI thread, queries the service and turns each returned dictionary into an
 * AccountDetailRptModel row, and GetDateData returns the chosen period. The beginDate and endDate
 * fields are shared: load_data and GetDateData refresh them from the pickers, and the converter
 * stamps them on every row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Shapes;
using Reports.ViewModel;

using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Document;
using System.IO;
using GrapeCity.ActiveReports.Export.Excel.Page;
using Common;
using Model.ServiceConnect;
using Model.HotelService;
using Reports.ReportModels;

namespace Reports.View
{
    /// <summary>
    /// AccountDetailReport.xaml 的交互逻辑
    /// </summary>
    public partial class AccountDetailReport : UserControl
    {
        /// <summary>
        /// Report definitions are looked up in the Reports\AR folder under the application base
        /// directory, so the .rdlx file has to be deployed there.
        /// </summary>
        private string CurrentFileLocation = AppDomain.CurrentDomain.BaseDirectory + "Reports\\AR\\";
        private PageDocument document;
        private string hotelName = string.Empty;
        /// <summary>
        /// The default period is today from midnight to 23:59:59. The pickers overwrite these
        /// values before each query, and a null picker value falls back to the same range in
        /// GetDateData and in the converter.
        /// </summary>
        private DateTime? beginDate = DateTime.Now.Date;
        private DateTime? endDate = DateTime.Now.Date.AddDays(1).AddSeconds(-1);
        private PageReport report;

        public AccountDetailReport()
        {
            InitializeComponent();
            // The document is created once and reused, so every reload and every export works on
            // the same PageDocument and its single LocateDataSource handler.
            report = new PageReport(new FileInfo(CurrentFileLocation + "AccountDetailRpt.rdlx"));
            document = new PageDocument(report);
            document.LocateDataSource += new LocateDataSourceEventHandler(OnLocateDataSource);
            Init();
        }
        /// <summary>
        /// Init writes to the picker controls, so it must run after InitializeComponent. It ends by
        /// loading the report, which means construction already triggers a first query.
        /// </summary>
        public void Init()
        {
            BeginDate.SelectedValue = DateTime.Now.Date;
            EndDate.SelectedValue = DateTime.Now.Date.AddDays(1).AddSeconds(-1);
            // Looks up the hotel by the configured report hotel code and takes the name of the
            // first result for the report's title parameter.
            hotelName = HotelConnect.SearchHHotel(new THHotel()
            {
                _hotel_code = CommonEnums.ReportHotelCode,
            }).First()._name;
            Load_Report();
        }

        public void Load_Report()
        {
            // The hotel name goes into the default values of the report's first parameter. Loading
            // the document makes the viewer render it, and rendering raises OnLocateDataSource for
            // the data sets.
            report.Report.ReportParameters[0].DefaultValue.Values.Add(hotelName);
            ReportViewer.LoadDocument(document);
        }

        /// <summary>
        /// Only DataSet1 and DataSet2 of DataSource1 are supplied; any other data source or data
        /// set name leaves args.Data unset.
        /// </summary>
        private void OnLocateDataSource(object sender, LocateDataSourceEventArgs args)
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

        private object load_data()
        {
            try
            {
                string orderNo = null;
                string roomNo = null;
                string name = null;
                // The pickers and text boxes belong to the UI thread, so they are read through
                // Dispatcher.Invoke, which blocks until the values are copied. The call also
                // refreshes the shared beginDate and endDate that the converter later stamps on
                // each row.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    beginDate = BeginDate.SelectedValue;
                    endDate = EndDate.SelectedValue;
                    orderNo = OrderNo.Text;
                    roomNo = RoomNo.Text;
                    name = Name.Text;
                }));
                var uiData = new List<AccountDetailRptModel>();
                // The picker range becomes the consume-time bounds. The text box values are passed
                // as typed, so an empty box sends an empty string, not null.
                var sqlData = HotelConnect.SelectInvoicedDetailAccounts(new THAccounts()
                {
                    _consume_time = beginDate,
                    _consume_time2 = endDate,
                    _no = orderNo,
                    _room_no = roomNo,
                    _name = name,
                    _hotel_code = CommonEnums.ReportHotelCode

                });
                uiData = DetailAccountsConverter(sqlData);
                return uiData;
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Supplies DataSet2 with a single row holding the period. It re-reads the pickers first so
        /// the header matches the range used by the query, and a cleared picker falls back to today
        /// 00:00 to 23:59:59.
        /// </summary>
        private object GetDateData()
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                beginDate = BeginDate.SelectedValue;
                endDate = EndDate.SelectedValue;
            }));
            List<ReportDateModel> uiData = new List<ReportDateModel>();
            ReportDateModel reportDate = new ReportDateModel();
            reportDate.StartTime = beginDate ?? DateTime.Now.Date;
            reportDate.EndTime = endDate ?? DateTime.Now.Date.AddDays(1).AddSeconds(-1);
            uiData.Add(reportDate);
            return uiData;
        }

        /// <summary>
        /// Each dictionary is one row from the service, keyed by column name. Keys not listed in
        /// the switch are ignored, and Convert.ToSingle turns a null amount into 0, so a missing
        /// column adds nothing to the totals.
        /// </summary>
        private List<AccountDetailRptModel> DetailAccountsConverter(Dictionary<object, object>[] dictionaries)
        {
            var data = new List<AccountDetailRptModel>();
            for (int i = 0; i < dictionaries.Count(); i++)
            {
                var item = new AccountDetailRptModel();
                var arrivalTime = string.Empty;
                var leaveTime = string.Empty;
                string invoic_state = string.Empty;
                string checkin_state = string.Empty;
                string isReserve = string.Empty;
                // Name is built up in key order. An invoic_state of 2 or an in_state of 5 writes a
                // fixed label, and a non-empty name writes the guest name, so whichever of these
                // keys is enumerated last wins.
                foreach (var attribute in dictionaries[i])
                {
                    switch (attribute.Key.ToString())
                    {
                        case "order_no": item.OrderNo = Convert.ToString(attribute.Value); break;
                        case "room_price": item.RoomPrice = Convert.ToSingle(attribute.Value); break;
                        case "minibar_consumption": item.MiniBar = Convert.ToSingle(attribute.Value); break;



                        case "cash_deposit": item.CashDeposit = Convert.ToSingle(attribute.Value); break;
                        case "cash_collection": item.CashCollection = Convert.ToSingle(attribute.Value); break;
                        case "cash_refund": item.CashRefund = Convert.ToSingle(attribute.Value); break;
                        case "bank": item.Bank = Convert.ToSingle(attribute.Value); break;
                        case "member_card": item.MemberCard = Convert.ToSingle(attribute.Value); break;
                        case "wxin_pay": item.WXinPay = Convert.ToSingle(attribute.Value); break;
                        case "wxin_refund": item.WXinRefund = Convert.ToSingle(attribute.Value); break;
                        case "gua": item.Gua = Convert.ToSingle(attribute.Value); break;
                        case "ali_pay": item.AliPay = Convert.ToSingle(attribute.Value); break;
                        case "ali_refund": item.AliRefund = Convert.ToSingle(attribute.Value); break;
                        case "credit_in_pay": item.CreditInPay = Convert.ToSingle(attribute.Value); break;
                        case "other_pay": item.OtherPay = Convert.ToSingle(attribute.Value); break;
                        case "room_no": item.RoomNo = Convert.ToString(attribute.Value); break;
                        case "invoic_state":
                            invoic_state = Convert.ToString(attribute.Value);
                            if (invoic_state == "2")
                            {
                                item.Name = "反结订单";
                            }
                            break;

                        case "in_state":
                            checkin_state = Convert.ToString(attribute.Value);
                            if (checkin_state == "5")
                            {
                                item.Name = "非在住客";
                            }
                            break;
                        case "name":
                            // An empty or null name keeps whatever label was set earlier instead
                            // of clearing it.
                            item.Name = string.IsNullOrEmpty(Convert.ToString(attribute.Value)) ? item.Name : Convert.ToString(attribute.Value);
                            break;
                        case "team_name":
                            item.TeamName = string.IsNullOrEmpty(Convert.ToString(attribute.Value)) ? item.TeamName : Convert.ToString(attribute.Value);
                            break;
                        
                        case "in_time":
                            // Times are shown as month/day hour:minute without the year, for
                            // example 03/15 14:30; a null value leaves the column blank.
                            arrivalTime = attribute.Value != null ? Convert.ToDateTime(attribute.Value).ToString("MM/dd HH:mm") : string.Empty;
                            break;
                        case "out_time":
                            leaveTime = attribute.Value != null ? Convert.ToDateTime(attribute.Value).ToString("MM/dd HH:mm") : string.Empty;
                            break;
                    }
                }

                // A non-empty team name replaces every other name: name N1 with team_name T1 shows
                // T1.
                item.Name = string.IsNullOrEmpty(item.TeamName) ? item.Name : item.TeamName;
                item.ArrivalTime = arrivalTime;
                item.LeaveTime = leaveTime;
                // Derived totals: deposit 500, collection 200 and refund 100 give TotalCash 600.
                // TotalPay adds Bank, MemberCard, Gua, CreditInPay, OtherPay and the net cash,
                // AliPay and WXinPay figures, each net figure already having its refund
                // subtracted.
                item.TotalConsumption = item.RoomPrice + item.MiniBar;
                item.TotalCash = item.CashDeposit + item.CashCollection - item.CashRefund;
                item.TotalAli = item.AliPay - item.AliRefund;
                item.TotalWXin = item.WXinPay - item.WXinRefund;
                item.TotalPay = item.Bank + item.MemberCard + item.TotalAli + item.Gua + item.TotalWXin + item.CreditInPay + item.OtherPay + item.TotalCash;
                // Every row carries the same query period, taken from the fields that load_data
                // refreshed just before the conversion.
                item.BeginTime = beginDate ?? DateTime.Now.Date;
                item.EndTime = endDate ?? DateTime.Now.Date.AddDays(1).AddSeconds(-1);
                data.Add(item);
            }
            return data;
        }

        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            // Reloading the document re-runs the query with the current filter values.
            Load_Report();
        }

        private void Export_Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The dialog is the WinForms one, and the export only goes ahead when the user
                // confirms a path.
                var save = new System.Windows.Forms.SaveFileDialog();
                save.Filter = "*.xls|.xls";
                save.FileName = "结账明细表";
                if (save.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    var settings = new ExcelRenderingExtensionSettings();
                    settings.FileFormat = FileFormat.Xls;
                    settings.MultiSheet = false;

                    var excelRenderingExtension = new ExcelRenderingExtension();
                    // The stream provider writes into the folder of the chosen file, using the
                    // chosen name without its extension as the base name; the settings ask for a
                    // single-sheet .xls.
                    var streamProvider = new GrapeCity.ActiveReports.Rendering.IO.FileStreamProvider(new DirectoryInfo(save.FileName).Parent, System.IO.Path.GetFileNameWithoutExtension(new DirectoryInfo(save.FileName).Name));
                    document.Render(excelRenderingExtension, streamProvider, settings.GetSettings());
                    MessageBox.Show("文件已经成功导出！");
                }
            }
            catch (Exception)
            {
                // Any failure during the dialog or the render ends here with one generic message,
                // and the exception itself is not shown.
                MessageBox.Show("导出文件错误请检查相关设置！");
            }

        }
    }
}
