/*
 * Shows a shift handover detail report for one shift number, using helper methods in
 * DocumentExtension to display and export it. init runs first: it puts the number of a matching
 * shift into ClassNo and looks up the hotel name, and both are needed before the first display.
 * When the report asks for data, OnLocateDataSource reads ClassNo on the UI thread. It then fills
 * DataSet1 with shift records and DataSet2 with account rows merged with unit-account rows of one
 * business type. The query button rebuilds the document from the current shift number, and export
 * works from the most recently built document.
 */
using Common;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Export.Excel.Page;
using GrapeCity.ActiveReports.Rendering.IO;
using Model;
using Model.HotelModels;
using Model.HotelService;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
namespace Reports.View
{
    /// <summary>
    /// 交班表-详细表(发生-按科目)
    /// </summary>
    public partial class RightsAndResponseDetailByShiftReport : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Replaced on every query, so export always uses the document from the latest display.
        /// </summary>
        PageDocument document;
        string hotelName = string.Empty;
        string classNo = string.Empty;
        public DataTable _DatatableBusiness;
        public RightsAndResponseDetailByShiftReport()
        {
            InitializeComponent();
            init();
            // Runs after init so the hotel name and shift number it relies on are already filled.
            this.document = DocumentExtension.DisplayReport(ReportViewer, "RightsAndResponseDetailByShiftRpt.rdlx", OnLocateDataSource, this.hotelName);
        }
        #region "数据源加载"
        private void OnLocateDataSource(object sender, LocateDataSourceEventArgs args)
        {
            // Synchronous UI-thread read of the shift number before either data set is built.
            Dispatcher.Invoke(new Action(() =>
            {
                classNo = ClassNo.Text;
            }));

            // DataSet1 gets shift records and DataSet2 the account rows; other data set names are
            // left unset.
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
        #endregion

        #region "load_data班次数据源"
        private object load_data()
        {
            var where = new THShift
            {
                _no = classNo,
            };
            // Fetches one page of shifts matching the number, with size and index from Constants.
            var dp = Model.ServiceConnect.HotelConnect.SearchHShiftPage(where, new PageUtil { _pagesize = Constants.Pagesize, _pageIndex = Constants.PageIndex });
            return dp.List.ToList();
        }
        #endregion

        #region "load_data_set2流水data"
        private object load_data_set2()
        {
            // Account rows for the report hotel and shift form the base list that the unit-account
            // rows are appended to.
            var list = Model.ServiceConnect.HotelConnect.QueryHAccountsPage(new THAccounts { _hotel_code = CommonEnums.ReportHotelCode, _class_no = classNo }, null).List.ToList();
            // Only unit-account rows with business type "YW-CZ-SR" are merged in.
            var mlist = Model.ServiceConnect.HotelConnect.SearchHUnitAccount(new THUnitAccount { _hotel_code = CommonEnums.ReportHotelCode, _class_no = classNo, _business_type = "YW-CZ-SR" }).ToList();
            var entity = new Accounts();
            foreach (var item in mlist)
            {
                entity._no = item._order_no;
                entity._id = item._id;
                entity.BusinessName = item._business_detail;
                entity._business_type = item._business_type;
                // The card number is placed in the name column of the merged row.
                entity._name = item._card_no;
                entity._money = item._money;
                entity._business_detail = item._business_detail;
                entity._consume_time = item._time;
                list.Add(entity);
                // A new object after each Add keeps every appended row distinct; without it all
                // rows would reference one instance.
                entity = new Accounts();
            }
            // When both queries return nothing, one blank Accounts row is added so the data set is
            // never empty.
            if (list.Count() == 0)
            {
                list.Add(entity);
            }
            // Rows are grouped by ordering on business type before being handed to the report.
            return list.OrderBy(cc => cc._business_type).ToList();
        }
        #endregion

        #region "初始化界面 报表界面加载"
        /// <summary>
        /// 初始化界面 加载当前班次与酒店名称
        /// </summary>
        public void init()
        {
            // Looks up shifts of the report hotel with _whether set to 1; the first result's
            // number becomes the default shift.
            var where = new THShift
            {
                _whether = 1,
                _hotelcode = CommonEnums.ReportHotelCode,
            };
            var dp = Model.ServiceConnect.HotelConnect.SearchHShiftPage(where, new PageUtil { _pagesize = Constants.Pagesize, _pageIndex = Constants.PageIndex });
            // With no match, ClassNo keeps whatever text it already had.
            if (dp.List.Count > 0)
            {
                ClassNo.Text = dp.List.First()._no;
            }


            // First throws if no hotel matches the report hotel code.
            hotelName = Model.ServiceConnect.HotelConnect.SearchHHotel(new Model.HotelService.THHotel
            {
                _hotel_code = CommonEnums.ReportHotelCode,
            }).First()._name;
        }
        #endregion

        #region "查询"
        /// <summary>
        /// 查询按钮 响应事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            // Rebuilds the document so the handler re-reads ClassNo and reloads both data sets.
            this.document = DocumentExtension.DisplayReport(ReportViewer, "RightsAndResponseDetailByShiftRpt.rdlx", OnLocateDataSource, this.hotelName);
        }
        #endregion

        private void ClassName_Click(object sender, RoutedEventArgs e)
        {
            SelectClass select = new SelectClass();
            select.Owner = this;
            select.ShowDialog();

            // An empty or null shiftNo after the dialog closes leaves the current shift number
            // unchanged.
            if (!string.IsNullOrEmpty(select.shiftNo))
            {
                ClassNo.Text = select.shiftNo;
            }
        }

        #region "导出"
        /// <summary>
        /// 导出交班明细表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Export_Button_Click(object sender, RoutedEventArgs e)
        {
            // The title string is passed along with the latest document to the export helper.
            DocumentExtension.ExportOut(document, "交班明细表(发生-按项目)");//导出文本标题
        }
        #endregion

    }
}
