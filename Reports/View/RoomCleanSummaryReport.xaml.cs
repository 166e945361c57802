/*
 * Builds a cleaning summary that counts qualifying room state changes per cleaner within a chosen
 * time range. The constructor sets the range pickers to today and displays the report at once; the
 * generate button displays it again. Each time the viewer asks for data, OnLocateDataSource reads
 * the pickers into _bd and _ed. The row query and the header dataset both use these two fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Document;
using Common;
using Model.HotelService;
using Model.RoomService;
using Reports.ReportModels;
using Model.ServiceConnect;
using System.Windows;
using Model.RoomModels;
using Telerik.Windows.Controls;


namespace Reports.View
{
    /// <summary>
    /// RoomCleanSummaryReport.xaml 的交互逻辑
    /// </summary>
    public partial class RoomCleanSummaryReport : UserControl
    {
        private PageDocument document;
        private DateTime _bd;
        private DateTime _ed;
        private string hotelName = string.Empty;
        public RoomCleanSummaryReport()
        {
            InitializeComponent();
          
            BeginDate.SelectedValue = DateTime.Now.Date;
            // The end is one second before the next midnight, so the default range covers the
            // whole current day.
            EndDate.SelectedValue = DateTime.Now.Date.AddDays(1).AddSeconds(-1);
            hotelName = HotelConnect.SearchHHotel(new THHotel { _hotel_code = CommonEnums.ReportHotelCode }).First()._name;
            document = ReportViewer.DisplayReport("RoomCleanSummaryRpt.rdlx", OnLocateDataSource, hotelName);
        }
        private void OnLocateDataSource(object sender, LocateDataSourceEventArgs args)
        {
            // Reset first, so a failed picker read still leaves today's range.
            _bd = DateTime.Now.Date;
            _ed = DateTime.Now.Date.AddDays(1).AddSeconds(-1);

            // The picker values are read through the Dispatcher, so the controls are accessed on
            // the thread that owns them. An empty picker is refilled with today's range.
            Dispatcher.Invoke(new Action(() =>
            {
                //没有时间的话，就默认为当天
                if (BeginDate.SelectedValue == null || EndDate.SelectedValue == null)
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

        //主表数据
        private object load_data()
        {
            TRRoomStateLog tRRoom = new TRRoomStateLog();
            tRRoom._change_time_begin = _bd;
            tRRoom._change_time_end = _ed;
            // Filters the state log by these two new-state and two old-state codes plus the hotel
            // and the time range; the null argument is passed as the paging value.
            tRRoom._new_state = "VC";
            tRRoom._new_state2 = "OC";
            tRRoom._old_state1 = "OD";
            tRRoom._old_state2 = "VD";
            tRRoom._hotel_code = CommonEnums.ReportHotelCode;

            var list = RoomConnect.SearchRRoomStateLogPage(tRRoom,null);

            // Groups the log entries by cleaner id and name and counts them, highest first.
            // Example: one cleaner with three entries and another with one gives rows of 3 and
            // then 1. The query is lazy and runs when the report enumerates it.
            var data = list.List
                .GroupBy(x => new { x._clean_person_id, x._clean_person })
                .Select(x => new RoomCleanSummaryModel
                {
                    No = x.Key._clean_person_id,
                    Cleaner = x.Key._clean_person,
                    Totals = x.Count()
                }).OrderByDescending(x => x.Totals);

            return data;
        }

        //头表数据   统计日期时间段
        private object GetDateData()
        {
            List<ReportDateModel> list = new List<ReportDateModel>();
            ReportDateModel repDat = new ReportDateModel();
            repDat.StartTime = _bd;
            repDat.EndTime = _ed;
            // Unlike the other reports, the header row here also carries the hotel name.
            repDat.HotelName = hotelName;
            list.Add(repDat);
            return list;
        }

        //生成报表
        void RadButton_Click(object sender, RoutedEventArgs e)
        {
            document = ReportViewer.DisplayReport("RoomCleanSummaryRpt.rdlx", OnLocateDataSource, hotelName);
        }
        //导出报表
        private void Export_Button_Click(object sender, RoutedEventArgs e)
        {
            document.ExportOut("房扫业绩汇总表");
        }

    }
}
