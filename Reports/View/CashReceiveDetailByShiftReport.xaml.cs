/*
 * Shows a shift cash-receipt report in an ActiveReports viewer, filtered by the shift number in
 * the ClassNo box. Setup fills that box with a shift that has _whether = 1 and looks up the hotel
 * name before the first render. Each render calls OnLocateDataSource, which copies the box text
 * into classNo and then fills DataSet1 with shift rows and DataSet2 with account rows. The search
 * button and the shift picker let the user re-render for another shift, and export works on the
 * last rendered document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model.ServiceConnect;
using Model.HotelService;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using Common;
using GrapeCity.ActiveReports.Viewer;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Document;
using Telerik.Windows.Controls;

namespace Reports.View
{
    /// <summary>
    /// CashReceiveDetailByShiftReport.xaml 的交互逻辑
    /// </summary>
    public partial class CashReceiveDetailByShiftReport : UserControl
    {
        /// <summary>
        /// Replaced on each DisplayReport call, so export always writes the most recent render.
        /// </summary>
        private GrapeCity.ActiveReports.Document.PageDocument document;
        private string hotelName = string.Empty;
        /// <summary>
        /// Shared shift number: OnLocateDataSource sets it before either loader runs, and both
        /// loaders filter by it.
        /// </summary>
        private string classNo = string.Empty;

        /// <summary>
        /// 数据源-交班信息
        /// </summary>
        public System.Data.DataTable _DatatableBusiness;

        public CashReceiveDetailByShiftReport()
        {
            this.InitializeComponent();
            // Must run before DisplayReport, because it sets the ClassNo text and hotelName that
            // the render uses.
            init();

            //报表展览
            document = this.ReportViewer.DisplayReport("CashReceiveDetailByShiftRpt.rdlx", OnLocateDataSource,hotelName);        
        }

        void OnLocateDataSource(object sender, GrapeCity.ActiveReports.LocateDataSourceEventArgs args)
        {
            // The text box is read through the Dispatcher, so the value comes from the UI thread
            // even when the viewer calls back on another thread.
            this.Dispatcher.Invoke((Action)(() =>
            {
                classNo = this.ClassNo.Text;
            }));
            if (args.DataSourceName == "DataSource1")
            {
                if (args.DataSetName == "DataSet1")
                {
                    args.Data = load_data();
                }
                if (args.DataSetName == "DataSet2"){
                    args.Data = load_data_set2();
                }
            }
        }

        /*搜索交班信息*/
        object load_data()
        {
            THShift _sh = new Model.HotelService.THShift();
            _sh._no = classNo;
            _sh._hotelcode = CommonEnums.ReportHotelCode;
            var p = new Model.HotelService.PageUtil()
            {
                _pagesize = Constants.Pagesize,
                _pageIndex = Constants.PageIndex
            };
            Model.UserModels.DataPage<THShift> su = Model.ServiceConnect.HotelConnect.SearchHShiftPage(_sh, p);
            return su.List.ToList<Model.HotelService.THShift>();
        }
        /*搜索账单信息*/
        object load_data_set2()
        {
            // Starts with received accounts (_received = "1") for this shift, then appends
            // unit-account rows of type "YW-CZ-SR" mapped onto the same Accounts shape.
            List<Model.HotelModels.Accounts> accounts = new List<Model.HotelModels.Accounts>();
            accounts = Model.ServiceConnect.HotelConnect.QueryHAccountsPage(new THAccounts()
            {
                _hotel_code = CommonEnums.ReportHotelCode,
                _class_no = classNo,
                _received = "1"
            }, null).List.ToList();
            List<THUnitAccount> _huas = Model.ServiceConnect.HotelConnect.SearchHUnitAccount(new THUnitAccount() { _hotel_code = CommonEnums.ReportHotelCode, _class_no = classNo, _business_type = "YW-CZ-SR" }).ToList<THUnitAccount>();
            Model.HotelModels.Accounts a = new Model.HotelModels.Accounts();
            foreach (THUnitAccount _hua in _huas)
            {
                a._no = _hua._order_no;
                a._id = _hua._id;
                a.BusinessName = _hua._business_detail;
                a._business_type = _hua._business_type;
                a._name = _hua._card_no;
                a._money = _hua._money;
                a._business_detail = _hua._business_detail;
                a._consume_time = _hua._time;
                accounts.Add(a);
                // A fresh object after each Add keeps every appended row separate; after the loop,
                // a is left as an empty Accounts.
                a = new Model.HotelModels.Accounts();
            }
            // With no rows, that empty Accounts is added, so DataSet2 always has at least one row.
            if (accounts.Count()==0)
            {
                accounts.Add(a);
            }
            // Received accounts and unit-account rows are interleaved by _business_type; rows of
            // equal type keep their insertion order.
            return accounts.OrderBy(cc => cc._business_type).ToList();
        }
        #region 初始化
        public void init()
        {
            THShift _shi = new Model.HotelService.THShift();
            _shi._whether = 1;
            _shi._hotelcode = CommonEnums.ReportHotelCode;
            var p = new Model.HotelService.PageUtil()
            {
                _pagesize = Constants.Pagesize,
                _pageIndex = Constants.PageIndex
            };
            Model.UserModels.DataPage<THShift> su = Model.ServiceConnect.HotelConnect.SearchHShiftPage(_shi, p);
            // If no shift matches, ClassNo keeps its existing text.
            if (su.List.Count > 0)
            {
                this.ClassNo.Text = su.List.First()._no;
            }

            // Takes the name of the first hotel returned for the report hotel code, so the lookup
            // needs at least one result.
            hotelName = Model.ServiceConnect.HotelConnect.SearchHHotel(new Model.HotelService.THHotel() { _hotel_code = CommonEnums.ReportHotelCode }).First()._name;
        }
        #endregion

        /*搜索*/
        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            // Re-rendering runs OnLocateDataSource again, so it reads whatever ClassNo now holds.
            document = this.ReportViewer.DisplayReport("CashReceiveDetailByShiftRpt.rdlx", OnLocateDataSource,hotelName);
        }

        private void ClassName_Click(object sender, RoutedEventArgs e)
        {
            SelectClass classes = new SelectClass();
            classes.Owner = this;
            classes.ShowDialog();
            // If the dialog is closed with no shift chosen, shiftNo stays empty and the current
            // shift number is kept.
            if (!string.IsNullOrEmpty(classes.shiftNo))
            {
                this.ClassNo.Text = classes.shiftNo;
            }
           
        }

        private void Export_Button_Click(object sender, RoutedEventArgs e)
        {
            document.ExportOut("交班明细表(已结-按项目)");
        }
    }
}
