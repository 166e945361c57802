/*
 * Shows a room-cleaning detail report built from room state-change logs, filtered by date range
 * and cleaner name, with export. The constructor presets the pickers to today. It then calls
 * ReportViewer.DisplayReport with the .rdlx name, OnLocateDataSource and the hotel name, and keeps
 * the returned document for export; the search button repeats that call. OnLocateDataSource reads
 * the pickers and the cleaner text, then serves DataSet1 from the log search and DataSet2 as one
 * row of range and hotel name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using Common;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Export.Excel.Page;
using GrapeCity.ActiveReports.Viewer.Wpf;
using Model.HotelService;
using Model.RoomModels;
using Model.RoomService;
using Model.ServiceConnect;
using Model.UserService;
using System.Windows.Forms;
using GrapeCity.ActiveReports.Rendering.IO;

namespace Reports.View
{
    /// <summary>
    /// RoomCleanDetailReport.xaml 的交互逻辑
    /// </summary>
    public partial class RoomCleanDetailReport : System.Windows.Controls.UserControl
    {
        private PageDocument document;
        private DateTime _bd, _ed;
        string hotelName = string.Empty;
        /// <summary>
        /// Trimmed cleaner filter, captured together with the dates on each data request.
        /// </summary>
        private string cleanPerson;
        public RoomCleanDetailReport()
        {
            InitializeComponent();
            BeginDate.SelectedValue = DateTime.Now.Date;
            EndDate.SelectedValue = DateTime.Now.Date.AddDays(1).AddSeconds(-1);
            hotelName = Model.ServiceConnect.HotelConnect.SearchHHotel(new THHotel { _hotel_code = CommonEnums.ReportHotelCode }).First()._name;
            document = ReportViewer.DisplayReport(@"RoomCleanDetailRpt.rdlx", new LocateDataSourceEventHandler(OnLocateDataSource), hotelName);
        }
        private void OnLocateDataSource(object sender, LocateDataSourceEventArgs args)
        {
            _bd = System.DateTime.Now.Date;
            _ed = System.DateTime.Now.Date.AddDays(1).AddSeconds(-1);
            // Pickers and Cleaner text are read through the Dispatcher so this works whichever
            // thread raises the event. The defaults on the two lines above are always replaced.
            Dispatcher.Invoke(new Action(() =>
            {
                if (!BeginDate.SelectedValue.HasValue || !EndDate.SelectedValue.HasValue)
                {
                    BeginDate.SelectedValue = DateTime.Now.Date;
                    EndDate.SelectedValue = DateTime.Now.Date.AddDays(1).AddSeconds(-1);
                }
                _bd = Convert.ToDateTime(BeginDate.SelectedValue);
                _ed = Convert.ToDateTime(EndDate.SelectedValue);
                cleanPerson = Cleaner.Text.Trim();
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
        private object load_data()
        {
            // The filter passes VC and OC as new states and OD and VD as old states, with the
            // picked range applied to change time.
            Model.UserModels.DataPage<TRRoomStateLog> list = RoomConnect.SearchRRoomStateLogPage(new TRRoomStateLog
            {
                _change_time_begin = _bd,
                _change_time_end = _ed,
                _new_state = "VC",
                _new_state2 = "OC",
                _old_state1 = "OD",
                _old_state2 = "VD",
                _clean_person = cleanPerson,
                _hotel_code = CommonEnums.ReportHotelCode
            }, null);
            // Only the rows of the returned page go to the report.
            return  list.List;
        }
        private object GetDateData()
        {
            List<ReportDateModel> list = new List<ReportDateModel>();
            ReportDateModel model = new ReportDateModel();
            model.StartTime = _bd;
            model.EndTime = _ed;
            // The hotel name travels with the range in the same single row.
            model.HotelName = hotelName;
            list.Add(model);
            return list;
        }
        #region 按钮事件
        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            // Replaces the kept document, so a later export uses the most recent load.
            document = ReportViewer.DisplayReport(@"RoomCleanDetailRpt.rdlx", new LocateDataSourceEventHandler(OnLocateDataSource), hotelName);
        }
        private void Export_Button_Click(object sender, RoutedEventArgs e)
        {
            // Export goes through the ExportOut helper with this default file name.
            document.ExportOut("房扫业绩明细表");
        }
        #endregion
    }
}
