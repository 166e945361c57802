/*
 * Shows a summary of settled accounts for a chosen time range as an ActiveReports page report,
 * built from the AccountSummaryRpt.rdlx template in the application's Reports\AR folder. The
 * constructor builds the report and its document and hooks LocateDataSource. It then calls Load,
 * which resets both pickers to today, puts the hotel name into the first report parameter and
 * hands the document to the viewer. Whenever the document needs data, load_data reads the pickers
 * on the UI thread and asks the service for invoiced summary rows. SummaryAccountsConverter then
 * turns each row dictionary into one model and adds income and payment totals. The query button
 * reloads the document so data is fetched again, and the export button renders the same document
 * to an .xls file.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Document;
using Telerik.Windows.Controls;
using System.ComponentModel;
using Model.ServiceConnect;
using Common;
using GrapeCity.ActiveReports.Expressions;
using Reports.ReportModels;
using Model.HotelService;
using System.Linq;

namespace Reports.View
{
    /// <summary>
    /// AccountSummaryReport.xaml 的交互逻辑
    /// </summary>
    public partial class AccountSummaryReport : UserControl
    {
        /// <summary>
        /// The document wraps the report below; it is what the viewer shows and what export
        /// renders, and its LocateDataSource event is the only place rows are supplied.
        /// </summary>
        private PageDocument document; //生成一个新页面名称document
        private PageReport report;//新声明报表
        /// <summary>
        /// 报表模板
        /// </summary>
        private String CurrentFileLocation = AppDomain.CurrentDomain.BaseDirectory + @"Reports\AR\";
        /// <summary>
        /// Looked up once per Load call and passed to the report as its first parameter's default
        /// value.
        /// </summary>
        private string hotelName = string.Empty;

        /// <summary>
        /// Both default to today's full day, from 00:00:00 to 23:59:59. For day D, D+1 at 00:00:00
        /// minus one second gives D 23:59:59. load_data overwrites them from the pickers before
        /// each query, and the converter stamps them on every row.
        /// </summary>
        private Nullable<DateTime> beginDate = DateTime.Now.Date;
        private Nullable<DateTime> endDate = DateTime.Now.Date.AddDays(1).AddSeconds(-1);
        /// <summary>
        /// InitializeComponent must run first so the pickers and viewer exist when Load touches
        /// them. The handler is attached before Load so the first render already gets data.
        /// </summary>
        public AccountSummaryReport()
        {
            InitializeComponent();
            // The template path is the base directory plus Reports\AR\; a missing file surfaces
            // here, during construction.
            report = new PageReport(new System.IO.FileInfo(CurrentFileLocation + @"AccountSummaryRpt.rdlx"));
            //声明报表模板
            document = new PageDocument(report);
            //新生成的页面绑定模板格式
            document.LocateDataSource += OnLocateDataSource;
            Load();
        }

        /// <summary>
        /// Resets the range to today, sets the hotel name parameter, then displays the report; the
        /// pickers must be set before Load_Report because the data handler reads them during
        /// rendering.
        /// </summary>
        public void Load()
        {
            // Dispatcher.Invoke runs the assignment synchronously on the picker's own thread, so
            // Load works whichever thread calls it.
            BeginDate.Dispatcher.Invoke(new Action(() =>
            {
                BeginDate.SelectedValue = DateTime.Now.Date;
            }));
            EndDate.Dispatcher.Invoke(new Action(() =>
            {
                EndDate.SelectedValue = DateTime.Now.Date.AddDays(1).AddSeconds(-1);
            }));

            // First() throws InvalidOperationException if no hotel matches the report hotel code.
            hotelName = HotelConnect.SearchHHotel(new THHotel() { _hotel_code = CommonEnums.ReportHotelCode }).First()._name;
            // Each call appends the name to the parameter's list of default values rather than
            // replacing it.
            report.Report.ReportParameters[0].DefaultValue.Values.Add(hotelName);
            Load_Report();
        }

        /// <summary>
        /// Loading the document makes it render, which raises LocateDataSource and so refetches
        /// data with the current picker values.
        /// </summary>
        public void Load_Report()
        {
            ReportViewer.LoadDocument(document);
        }

        /// <summary>
        /// The data source and data set names are not checked, so every request from the template
        /// gets the same list.
        /// </summary>
        private void OnLocateDataSource(object sender, LocateDataSourceEventArgs args)
        {
            //重新给locate数据源装填数据
            args.Data = load_data();
        }

        /// <summary>
        /// Returns one model per row the service sends back; an empty service result gives an empty
        /// list.
        /// </summary>
        private object load_data()
        {
            try
            {
                //构造AccountSummaryRptModel的列表
                List<AccountSummaryRptModel> ragms = new List<AccountSummaryRptModel>();

                //获取结账日期
                Dispatcher.Invoke(new Action(() =>
                {
                    // Read inside Invoke because the pickers belong to the UI thread; either value
                    // may be null if the picker has no selection.
                    beginDate = BeginDate.SelectedValue;
                    endDate = EndDate.SelectedValue;
                }));

                //声明结账实体
                THAccounts _accounts = new THAccounts() { _consume_time = beginDate, _consume_time2 = endDate, _hotel_code = CommonEnums.ReportHotelCode };

                // Each element of the returned array is one result row, keyed by column name.
                var _installInfo = HotelConnect.SelectInvoicedSummaryAccounts(_accounts);

                ragms = SummaryAccountsConverter(_installInfo);


                return ragms;
            }
            catch (Exception)
            {
                // A bare throw rethrows with the original stack trace, so service or conversion
                // errors reach whoever raised LocateDataSource.
                throw;
            }
        }

        /// <summary>
        /// Maps rows by key. Amount keys go through Convert.ToSingle and their _count partners
        /// through Convert.ToInt32. A null value converts to 0, while a DBNull or non-numeric value
        /// throws. Keys not listed are ignored, and a key absent from a row leaves that property at
        /// the model's default.
        /// </summary>
        private List<AccountSummaryRptModel> SummaryAccountsConverter(Dictionary<object, object>[] dictionaries)
        {
            List<AccountSummaryRptModel> rptList = new List<AccountSummaryRptModel>();
            // Count() on the array throws if dictionaries is null; an empty array yields an empty
            // list.
            for (int i = 0; i < dictionaries.Count(); i++)
            {
                AccountSummaryRptModel rptModel = new AccountSummaryRptModel();
                foreach (var item in dictionaries[i])
                {
                    // Matching is on the key's string form and is case-sensitive, so a key such as
                    // "FF_QRZ" would fall to default and be dropped.
                    switch (item.Key.ToString())
                    {
                        case "ff_qrz_count":
                            rptModel.FF_QRZ_Count = Convert.ToInt32(item.Value);
                            break;
                        case "ff_qrz":
                            rptModel.FF_QRZ = Convert.ToSingle(item.Value);
                            break;
                        case "ff_zd_count":
                            rptModel.FF_ZD_Count = Convert.ToInt32(item.Value);
                            break;
                        case "ff_zd":
                            rptModel.FF_ZD = Convert.ToSingle(item.Value);
                            break;
                        case "ff_brz_count":
                            rptModel.FF_BRZ_Count = Convert.ToInt32(item.Value);
                            break;
                        case "ff_brz":
                            rptModel.FF_BRZ = Convert.ToSingle(item.Value);
                            break;
                        case "ff_ffzk_count":
                            rptModel.FF_FFZK_Count = Convert.ToInt32(item.Value);
                            break;
                        case "ff_ffzk":
                            rptModel.FF_FFZK = Convert.ToSingle(item.Value);
                            break;
                        case "ff_jcf_count":
                            rptModel.FF_JCF_Count = Convert.ToInt32(item.Value);
                            break;
                        case "ff_jcf":
                            rptModel.FF_JCF = Convert.ToSingle(item.Value);
                            break;
                        case "xf_minibar_count":
                            rptModel.XF_Minibar_Count = Convert.ToInt32(item.Value);
                            break;
                        case "xf_minibar":
                            rptModel.XF_Minibar = Convert.ToSingle(item.Value);
                            break;
                        case "xf_other_count":
                            rptModel.XF_Other_Count = Convert.ToInt32(item.Value);
                            break;
                        case "xf_other":
                            rptModel.XF_Other = Convert.ToSingle(item.Value);
                            break;
                        case "cash_count":
                            rptModel.Cash_Count = Convert.ToInt32(item.Value);
                            break;
                        case "cash":
                            rptModel.Cash = Convert.ToSingle(item.Value);
                            break;
                        case "bank_count":
                            rptModel.Bank_Count = Convert.ToInt32(item.Value);
                            break;
                        case "bank":
                            rptModel.Bank = Convert.ToSingle(item.Value);
                            break;
                        case "card_count":
                            rptModel.Card_Count = Convert.ToInt32(item.Value);
                            break;
                        case "card":
                            rptModel.Card = Convert.ToSingle(item.Value);
                            break;
                        case "gua_count":
                            rptModel.Gua_Count = Convert.ToInt32(item.Value);
                            break;
                        case "gua":
                            rptModel.Gua = Convert.ToSingle(item.Value);
                            break;
                        case "ali_pay_count":
                            rptModel.AliPay_Count = Convert.ToInt32(item.Value);
                            break;
                        case "ali_pay":
                            rptModel.AliPay = Convert.ToSingle(item.Value);
                            break;
                        case "wxin_pay_count":
                            rptModel.WXinPay_Count = Convert.ToInt32(item.Value);
                            break;
                        case "wxin_pay":
                            rptModel.WXinPay = Convert.ToSingle(item.Value);
                            break;
                        case "free_count":
                            rptModel.Free_Count = Convert.ToInt32(item.Value);
                            break;
                        case "free":
                            rptModel.Free = Convert.ToSingle(item.Value);
                            break;
                        case "cheque_count":
                            rptModel.Cheque_Count = Convert.ToInt32(item.Value);
                            break;
                        case "cheque":
                            rptModel.Cheque = Convert.ToSingle(item.Value);
                            break;
                        case "credit_in_count":
                            rptModel.CreditIn_Count = Convert.ToInt32(item.Value);
                            break;
                        case "credit_in":
                            rptModel.CreditIn = Convert.ToSingle(item.Value);
                            break;
                        case "other_count":
                            rptModel.Other_Count = Convert.ToInt32(item.Value);
                            break;
                        case "other":
                            rptModel.Other = Convert.ToSingle(item.Value);
                            break;
                        default:
                            break;
                    }
                }
                // Every row carries the same range; a null picker value falls back to today's full
                // day.
                rptModel.BeginTime = beginDate ?? DateTime.Now.Date;
                rptModel.EndTime = endDate ?? DateTime.Now.Date.AddDays(1).AddSeconds(-1);
                // The income count is the sum of the seven ff_ and xf_ counts; for example,
                // ff_qrz_count 3 plus xf_minibar_count 2 with the rest 0 gives 5.
                rptModel.In_Count = rptModel.FF_QRZ_Count + rptModel.FF_ZD_Count + rptModel.FF_BRZ_Count + rptModel.FF_FFZK_Count + rptModel.FF_JCF_Count + rptModel.XF_Minibar_Count + rptModel.XF_Other_Count;
                // The income total adds the matching seven amounts as float; 100.5 plus 20.25
                // gives 120.75, though larger sums carry float rounding.
                rptModel.In_Total = rptModel.FF_QRZ + rptModel.FF_ZD + rptModel.FF_BRZ + rptModel.FF_FFZK + rptModel.FF_JCF + rptModel.XF_Minibar + rptModel.XF_Other;
                // The payment count sums all ten payment kinds, from cash through other.
                rptModel.Pay_Count = rptModel.Cash_Count + rptModel.Bank_Count + rptModel.Card_Count + rptModel.Gua_Count + rptModel.AliPay_Count + rptModel.WXinPay_Count + rptModel.CreditIn_Count + rptModel.Free_Count + rptModel.Cheque_Count + rptModel.Other_Count;
                // The payment total sums the same ten amounts.
                rptModel.Pay_Total = rptModel.Cash + rptModel.Bank + rptModel.Card + rptModel.Gua + rptModel.AliPay + rptModel.WXinPay + rptModel.CreditIn + rptModel.Free + rptModel.Cheque + rptModel.Other;
                rptList.Add(rptModel);

            }
            return rptList;


        }

        /// <summary>
        /// 查询按键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            // Reloading is what makes load_data read the pickers again; changing a picker alone
            // does not refresh the report.
            Load_Report();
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
                // The filter pairs a display text with a pattern; the file name below is only the
                // suggested base name.
                dlg.Filter = "*.xls|.xls";
                dlg.FileName = "结账汇总表";
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    GrapeCity.ActiveReports.Export.Excel.Page.ExcelRenderingExtensionSettings settings = new GrapeCity.ActiveReports.Export.Excel.Page.ExcelRenderingExtensionSettings();
                    settings.FileFormat = GrapeCity.ActiveReports.Export.Excel.Page.FileFormat.Xls;
                    settings.MultiSheet = false;
                    GrapeCity.ActiveReports.Export.Excel.Page.ExcelRenderingExtension png = new GrapeCity.ActiveReports.Export.Excel.Page.ExcelRenderingExtension();
                    // DirectoryInfo is used here only to split the chosen path. Parent gives the
                    // containing folder and Name the last segment, whose extension is then
                    // stripped, so a path in folder F named 结账汇总表.xls yields F and 结账汇总表.
                    GrapeCity.ActiveReports.Rendering.IO.FileStreamProvider sp = new GrapeCity.ActiveReports.Rendering.IO.FileStreamProvider(new System.IO.DirectoryInfo(dlg.FileName).Parent, System.IO.Path.GetFileNameWithoutExtension(new System.IO.DirectoryInfo(dlg.FileName).Name));

                    // Rendering runs the report through the same document, so its data comes from
                    // the same LocateDataSource handler and current picker values.
                    document.Render(png, sp, settings.GetSettings());
                    MessageBox.Show("文件已经成功导出！");
                }
            }
            catch (Exception)
            {
                // Any exception, including dialog or render failures, ends here with a generic
                // message and no details.
                MessageBox.Show("导出文件错误请检查相关设置！");
            }
        }
    }
}
