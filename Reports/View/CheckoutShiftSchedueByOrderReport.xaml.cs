/*
 * Shows a shift handover report filtered by one shift number, filling its two data sets from hotel
 * service queries. The constructor runs init first, and only then displays the report. init sets
 * the starting shift number in the text box and looks up the hotel name that is passed to the
 * viewer. Each data request copies the text box into classNo, and both loaders filter on it. The
 * display button rebuilds the report from the current number, which can be typed or picked in the
 * selection dialog, and export writes out the last displayed document.
 */
using GrapeCity.ActiveReports.Document;
using System.Windows.Controls;
using System.Collections.Generic;
using Reports.ReportModels;
using System;
using System.Linq;
using Telerik.Windows.Controls;
using Common;
using System.Windows;
using Model.HotelService;
using Model.ServiceConnect;
using Model.HotelModels;
using Model.UserModels;

namespace Reports.View
{
    /// <summary>
    /// CheckoutShiftSchedueByOrderReport.xaml 的交互逻辑
    /// </summary>
    public partial class CheckoutShiftSchedueByOrderReport : UserControl
    {
        /// <summary>
        /// Holds the document from the latest DisplayReport call; export uses this instance.
        /// </summary>
        PageDocument document;
        string hotelName = string.Empty;
        /// <summary>
        /// Shift number copied from the text box on each data request and used as the filter by
        /// both loaders.
        /// </summary>
        string classNo = string.Empty;
        public CheckoutShiftSchedueByOrderReport()
        {
            InitializeComponent();
            init();
            document = ReportViewer.DisplayReport("CheckoutShiftSchedueByOrderRpt.rdlx", OnLocateDataSource,hotelName);

        }
        private void OnLocateDataSource(object sender, GrapeCity.ActiveReports.LocateDataSourceEventArgs args)
        {
            // Reads the text box through the dispatcher so the read happens on the UI thread even
            // when the callback comes from another thread.
            this.Dispatcher.Invoke(new Action(() => { classNo = ClassNo.Text; }));
            // The two data set checks are independent ifs; a request for any other source or set
            // leaves args.Data unset.
            if (args.DataSourceName == "DataSource1")
            {
                if (args.DataSetName == "DataSet1")
                {
                    args.Data = load_data();
                }
                if (args.DataSetName == "DataSet2")
                {
                    args.Data = load_data_set2();
                }
            }

        }

        private object load_data()
        {
            THShift search_condition = new THShift();
            search_condition._no = classNo;
            search_condition._hotelcode = CommonEnums.ReportHotelCode;
            // Only one page is fetched, sized by Constants.Pagesize at Constants.PageIndex, so
            // matching shifts outside that page are not returned.
            DataPage<THShift> datapage_result = Model.ServiceConnect.HotelConnect.SearchHShiftPage(search_condition, new PageUtil() { _pagesize = Constants.Pagesize, _pageIndex = Constants.PageIndex });
            return datapage_result.List.ToList();
        }

        private object load_data_set2()
        {
            //直接录入的款（包含不是来自帐户挂账的）
            List<Accounts> dir_accounts_debt_list = Model.ServiceConnect.HotelConnect.QueryHAccountsPage(new THAccounts() { _hotel_code = CommonEnums.ReportHotelCode, _class_no = classNo }, null).List.ToList();
            //从unit消费里合来的账
            List<THUnitAccount> unit_list = Model.ServiceConnect.HotelConnect.SearchHUnitAccount(new THUnitAccount() { _hotel_code = CommonEnums.ReportHotelCode, _class_no = classNo, _business_type = "YW-CZ-SR" }).ToList();

            // Starts with an empty business type and a zero amount; if the direct list is empty
            // and no unit records exist, this same object becomes the single placeholder row.
            Accounts temp_accounts = new Accounts()//为了向表格中添加相连的结构所以每个循环立项做一个，但如果不曾假如结构就要new一个新的
            {
                _business_type = string.Empty,
                _money = 0,
            };
            // Maps each unit record onto an Accounts row: order number into _no, card number into
            // _name, detail into both BusinessName and _business_detail, and time into
            // _consume_time.
            foreach (var item in unit_list)
            {
               temp_accounts._no= item._order_no;
               temp_accounts._id = item._id;
               temp_accounts.BusinessName = item._business_detail;
               temp_accounts._business_type = item._business_type;
               temp_accounts._name = item._card_no;
               temp_accounts._money = item._money;
                temp_accounts._business_detail = item._business_detail;
               temp_accounts._consume_time = item._time;
               dir_accounts_debt_list.Add(temp_accounts);
               // The list holds references, so a new object is needed after each Add or the next
               // iteration would overwrite the row just added.
               temp_accounts = new Accounts();
            }
            // Guarantees at least one row; for example, no direct entries and no unit records
            // yield one row with an empty business type and amount 0.
            if (dir_accounts_debt_list.Count() == 0)
            {
                dir_accounts_debt_list.Add(temp_accounts);
            }
            return dir_accounts_debt_list;
        }
        /// <summary>
        /// 初始化数据
        /// </summary>
        public void init()
        {
            THShift search_condition = new THShift();
            search_condition._whether = 1;
            search_condition._hotelcode = CommonEnums.ReportHotelCode;
            DataPage<THShift> datapage_result = Model.ServiceConnect.HotelConnect.SearchHShiftPage(search_condition, new PageUtil() { _pagesize = Constants.Pagesize, _pageIndex = Constants.PageIndex });
            // When no shift matches, the text box keeps whatever it already held.
            if (datapage_result.List.Count > 0)
                this.ClassNo.Text = datapage_result.List.First()._no;
            // First() needs at least one hotel for the report hotel code; the name is later passed
            // to DisplayReport.
            hotelName = Model.ServiceConnect.HotelConnect.SearchHHotel(new THHotel() { _hotel_code = CommonEnums.ReportHotelCode }).First()._name;
        }

        /// <summary>
        /// 生成报表
        /// </summary>
        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            // Displaying again raises the data callback again, so the current text box value is
            // read anew.
            document = ReportViewer.DisplayReport("CheckoutShiftSchedueByOrderRpt.rdlx", OnLocateDataSource, hotelName);
        }
        /// <summary>
        /// 选择班节号
        /// </summary>
        private void ClassName_Click(object sender, RoutedEventArgs e)
        {
            SelectClass selectClass = new SelectClass();
            //窗口的处理,非常重要
            selectClass.Owner = this;
            // ShowDialog blocks until the dialog closes; only a non-empty shiftNo replaces the
            // text, so closing without a choice keeps the previous number.
            selectClass.ShowDialog();
            //为主窗口赋赋值.
            if (!string.IsNullOrEmpty(selectClass.shiftNo))
            {
                this.ClassNo.Text = selectClass.shiftNo;
            }
        }
        /// <summary>
        /// 导出Excel报表
        /// </summary>
        private void Export_Button_Click(object sender, RoutedEventArgs e)
        {
            // Exports the document from the most recent display without querying again.
            document.ExportOut("交班明细表(发生-按订单)");
        }
    }
}
