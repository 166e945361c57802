/*
 * Builds a shift handover report for one shift number. It pairs the shift's record with the
 * settled account lines and extra unit-account entries tied to that shift. Construction picks the
 * first active shift and loads the hotel name, then displays the report. OnLocateDataSource copies
 * the current shift-number text into classNo before either dataset is built, so both datasets use
 * the same shift. Picking a shift through the dialog only changes the text box; the report changes
 * on the next button click.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Document;
using Model.HotelService;
using Common;
using Reports.ReportModels;
using Model.ServiceConnect;
using System.Windows;
using Reports.View;
using Model.UserModels;
using Model.HotelModels;


namespace Reports.View
{
    /// <summary>
    /// ShiftSchedueByOrderReport.xaml 的交互逻辑
    /// </summary>
    public partial class ShiftSchedueByOrderReport : UserControl
    {
        private PageDocument document;
        private string hotelName = string.Empty;
        private string classNo = string.Empty;
        public ShiftSchedueByOrderReport()
        {
            InitializeComponent();
            init();
            document = ReportViewer.DisplayReport("ShiftSchedueByOrderRpt.rdlx", OnLocateDataSource, hotelName);
        }

        private void OnLocateDataSource(object sender, LocateDataSourceEventArgs args)
        {
            // The text box is read through the Dispatcher, so the control is accessed on the
            // thread that owns it.
            Dispatcher.Invoke(new Action(() =>
            {
                classNo = ClassNo.Text;
            }));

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

        //主表数据
        private object load_data()
        {
            // Looks up shift records matching classNo, using the shared default page size and page
            // index.
            THShift tHShift = new THShift();
            tHShift._no = classNo;
            tHShift._hotelcode = CommonEnums.ReportHotelCode;
            var list = HotelConnect.SearchHShiftPage(tHShift, new PageUtil { _pagesize = Constants.Pagesize, _pageIndex = Constants.PageIndex });
            return list.List.ToList();
        }

        //明细数据
        private object load_data_set2()
        {
            //已结账的营业记录
            var list = HotelConnect.QueryHAccountsPage(new THAccounts { _hotel_code = CommonEnums.ReportHotelCode, _class_no = classNo, _received = "1" }, null);
            // Copied into a List so the unit-account entries below can be appended.
            List<Accounts> accountList = list.List.ToList();

            // Adds unit-account entries of this one business type for the same shift to the detail
            // rows.
            var accList = HotelConnect.SearchHUnitAccount(new THUnitAccount { _hotel_code = CommonEnums.ReportHotelCode, _class_no = classNo, _business_type = "YW-CZ-SR" });
            var aList = accList.ToList();

            Accounts accounts = new Accounts { _business_type = string.Empty, _money = 0 };
            foreach (var li in aList)
            {
                accounts._no = li._order_no;
                accounts._id = li._id;
                accounts.BusinessName = li._business_detail;
                accounts._business_type = li._business_type;
                // The card number is placed in the name field, and the business detail fills both
                // BusinessName and _business_detail.
                accounts._name = li._card_no;
                accounts._money = li._money;
                accounts._business_detail = li._business_detail;
                accounts._consume_time = li._time;

                accountList.Add(accounts);
                // A new object after each Add keeps every appended row a separate instance.
                accounts = new Accounts();
            }
            // With no rows at all, the initial object (empty business type, zero money) is added
            // so the detail dataset has one row.
            if (accountList.Count() == 0)
            {
                accountList.Add(accounts);
            }
            
            return accountList;
        }

        public void init()
        {
            //默认取有效班次中的第一个
            THShift tHShift = new THShift();
            // Only shifts flagged 1 are considered; if none exist, the shift text stays as it was.
            tHShift._whether = 1;
            tHShift._hotelcode = CommonEnums.ReportHotelCode;
            var listShift = HotelConnect.SearchHShiftPage(tHShift, new PageUtil { _pagesize = Constants.Pagesize, _pageIndex = Constants.PageIndex });
            if (listShift.List.Count > 0)
            {
                ClassNo.Text = listShift.List.First()._no;
            }
            hotelName = HotelConnect.SearchHHotel(new THHotel { _hotel_code = CommonEnums.ReportHotelCode }).First()._name;
        }

        void RadButton_Click(object sender, RoutedEventArgs e)
        {
            document = ReportViewer.DisplayReport("ShiftSchedueByOrderRpt.rdlx", OnLocateDataSource, hotelName);
        }

        private void ClassName_Click(object sender, RoutedEventArgs e)
        {
            // Modal dialog; an empty shiftNo keeps the current shift text.
            SelectClass select = new SelectClass();
            select.Owner = this;
            select.ShowDialog();
            if (!string.IsNullOrEmpty(select.shiftNo))
            {
                ClassNo.Text = select.shiftNo;
            }
        }

        //导出报表
        private void Export_Button_Click(object sender, RoutedEventArgs e)
        {
            // Exports the document from the most recent display.
            document.ExportOut("交班明细表(已结-按订单)");
        }


    }
}
