/*
 * Builds the front-desk check-in performance detail report for the configured hotel and a chosen
 * time range. SearchReport fetches check-in records and folds reversal records into the orders
 * they relate to. It then turns individual orders and team main orders into report rows with
 * running totals, plus separate team totals. The rows, team totals and hotel name go to
 * ReportViewer.DisplayReport, whose callback OnLocateDataSource later reads the rows and date
 * range from fields that SearchReport set. The constructor, the search button and Enter in the
 * cashier box all rerun SearchReport, and export uses the document it last produced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Controls;
using Model;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Document;
using Common;
using Model.HotelModels;
using Model.HotelService;
using Model.ServiceConnect;
using Model.UserService;
using Model.UserModels;
using Reports.ReportModels;
using System.Collections.ObjectModel;

namespace Reports.View
{
    /// <summary>
    /// CheckinFeatDetailReport.xaml 的交互逻辑
    /// </summary>
    public partial class CheckinFeatDetailReport
    {
        /// <summary>
        /// Team totals kept as strings because they are passed as report parameters; they stay "0"
        /// until SearchReport runs.
        /// </summary>
        private string _teamNum = "0";
        private string _teamConsume = "0";
        private string _teamRoom = "0";
        private string _teamNights = "0";
        /// <summary>
        /// Set by every SearchReport call and used by the export button.
        /// </summary>
        private PageDocument document;
        private string hotelName = string.Empty;
        List<CheckinFeatRptModel> u_list;
        /// <summary>
        /// Defaults to the first of the current month through now, but SearchReport overwrites both
        /// values with the picker dates before the report reads them.
        /// </summary>
        ReportInPutPar PAR = new ReportInPutPar()
        {
            StartTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1),
            EndTime = DateTime.Now
        };
        public CheckinFeatDetailReport()
        {
            InitializeComponent();
            Init();
        }

        public void Init()
        {
            SearchReport();
        }

        public void SearchReport()
        {
            int num = 0;
            float totalNights = 0;
            float totalRoomFee = 0;
            float totalConsume = 0;
            int td = 0;
            float tdff = 0;
            float tdjy = 0;
            float tdxf = 0;
            // If either picker is empty, both are reset: first to the hotel's business day for
            // today, otherwise to midnight today through one millisecond before the next midnight.
            if (BeginDate.SelectedValue == null || EndDate.SelectedValue == null)
            {
                THBusiness tb = new THBusiness();
                tb._hotel_code = CommonEnums.ReportHotelCode;
                tb._business_date = DateTime.Now.Date;
                var t = HotelConnect.SearchHBusiness(tb);
                if (t.Count > 0)
                {
                    var i = t.First().TuBusiness;
                    BeginDate.SelectedValue = i._business_start_datetime;
                    EndDate.SelectedValue = i._business_end_datetime; ;
                }
                else
                {
                    BeginDate.SelectedValue = DateTime.Now.Date;
                    EndDate.SelectedValue = DateTime.Now.Date.AddDays(1).AddMilliseconds(-1);
                }
            }
            DateTime nbeginTime = Convert.ToDateTime(BeginDate.SelectedValue);
            DateTime nendTime = Convert.ToDateTime(EndDate.SelectedValue);
            u_list = new List<CheckinFeatRptModel>();
            TUOrderRela p_tu = new TUOrderRela
            {
                _where_begintime = nbeginTime,
                _where_endtime = nendTime,
                _hotelcode = CommonEnums.ReportHotelCode
            };
            // Builds a quoted, comma-separated list of the two state constants that the query
            // filters on.
            p_tu._in_state = "'" +Constants.RZZT3 +"','" +Constants.RZZT4+"'";
            List<CheckinFeatModel> sourcecheckFeat = UserConnect.QueryCheckinFeatPage(p_tu, null).List.ToList();
            // Records with invoice state "2" are reversals; they are merged into their related
            // orders below and kept out of the individual rows.
            List<CheckinFeatModel> reverseCheckFeat = sourcecheckFeat
                .Where(x => x._invoic_state == "2")
                .ToList();
            // Must run before the lists below are built, so every row already carries the merged
            // room fee, consumption and nights.
            HandleReverseOrder(sourcecheckFeat,reverseCheckFeat);

            List<CheckinFeatModel> mainOrder = sourcecheckFeat
                .Where(y=>y._main_mark == "1")
                .ToList();
            List<CheckinFeatModel> teamOrder = sourcecheckFeat
                .Where(z => z._group_mark == "2")
                .ToList();
            //处理团队订单的操作员问题
            HandleTeamOrder(mainOrder,teamOrder);

            // Non-main team members; their distinct relation codes give the team count after
            // zero-value members are removed in the loop below.
            List<CheckinFeatModel> teamOrder2 = teamOrder
                .Where(x => x._main_mark != "1")
                .ToList();

            // Individual rows cover every non-reversal, non-main record, so team members appear as
            // separate rows too.
            List<CheckinFeatModel> singleOrder = sourcecheckFeat
                .Where(x=>x._invoic_state != "2")
                .ToList();
            singleOrder = singleOrder.Where(y => y._main_mark != "1").ToList();

            if (Cashier.Text != "")
            {
                // Substring match, so entering part of a cashier name keeps every cashier
                // containing it.
                singleOrder = singleOrder.Where(z => z._cashier.Contains(Cashier.Text)).ToList();
            }
            foreach (var item in singleOrder)
            {
                CheckinFeatRptModel checkinFeat = new CheckinFeatRptModel();
                checkinFeat.StartTime = nbeginTime;
                checkinFeat.EndTime = nendTime;
                checkinFeat.Cashier = item._cashier;
                checkinFeat.Roomno = item._room_no;
                checkinFeat.GuestName = item._guest_name;
                checkinFeat.RoomType = item._room_type;
                checkinFeat.RoomPrice = Convert.ToSingle(item._price);
                checkinFeat.CheckinTime = Convert.ToDateTime(item._checkin_time);
                checkinFeat.CheckoutTime = Convert.ToDateTime(item._out_time);
                // For in-state "3" the expected checkout time is shown instead of the actual one.
                if (item._in_state == "3")
                {
                    checkinFeat.CheckoutTime = Convert.ToDateTime(item._due_outtime);
                }
                checkinFeat.num = 1;
                checkinFeat.Nights = Convert.ToSingle(item._jys);
                checkinFeat.RoomFee = Convert.ToSingle(item._roomfee);
                checkinFeat.Consume = Convert.ToSingle(item._consume);
                // A team member with no room fee and no consumption gets no row and is dropped
                // from teamOrder2, so it does not count toward the team count.
                if (checkinFeat.RoomFee == 0 && checkinFeat.Consume == 0 && teamOrder2.Contains(item))
                {
                    teamOrder2.Remove(item);
                    continue;
                }
                num += checkinFeat.num;
                totalNights += checkinFeat.Nights;
                totalRoomFee += checkinFeat.RoomFee;
                totalConsume += checkinFeat.Consume;
                // Running totals as of this row; NumTotal is overwritten later with the final
                // count for every row.
                checkinFeat.NumTotal = num;
                checkinFeat.NightsTotal = totalNights;
                checkinFeat.RoomFeeTotal = totalRoomFee;
                checkinFeat.ConsumeTotal = totalConsume;
                u_list.Add(checkinFeat);
            }

            if (Cashier.Text != "")
            {
                mainOrder = mainOrder.Where(x => x._cashier.Contains(Cashier.Text)).ToList();
            }
            List<string> teamCode = teamOrder2
                    .Select(r => r._rela_code)
                    .Distinct()
                    .ToList();
            td = teamCode.Count;
            foreach (var team in mainOrder)
            {
                CheckinFeatRptModel t_checkinFeat = new CheckinFeatRptModel();
                // All team records sharing the main order's relation code, the main order itself
                // included when it is a team record, hence the minus one below: a main plus two
                // members gives 3 − 1 = 2.
                var single = teamOrder
                    .Where(x => x._rela_code == team._rela_code)
                    .ToList();
                t_checkinFeat.Cashier = team._cashier;
                t_checkinFeat.GuestName = team._team_name;
                t_checkinFeat.CheckinTime = Convert.ToDateTime(team._team_in_time);
                t_checkinFeat.CheckoutTime = Convert.ToDateTime(team._team_out_time);
                t_checkinFeat.num = single.Count - 1;
                t_checkinFeat.Nights = Convert.ToSingle(team._jys);
                t_checkinFeat.RoomFee = Convert.ToSingle(team._roomfee);
                t_checkinFeat.Consume = Convert.ToSingle(team._consume);
                // Added before the zero check, so a team whose row is skipped still raises the
                // running totals seen by later rows.
                totalNights += t_checkinFeat.Nights;
                totalRoomFee += t_checkinFeat.RoomFee;
                totalConsume += t_checkinFeat.Consume;
                if (t_checkinFeat.RoomFee !=0 || t_checkinFeat.Consume != 0)
                {
                t_checkinFeat.NumTotal = num;
                t_checkinFeat.NightsTotal = totalNights;
                t_checkinFeat.RoomFeeTotal = totalRoomFee;
                t_checkinFeat.ConsumeTotal = totalConsume;
                tdff += t_checkinFeat.RoomFee;
                tdjy += t_checkinFeat.Nights;
                tdxf += t_checkinFeat.Consume;
                u_list.Add(t_checkinFeat);
                }


            }

            // Team totals also include every non-main team member that passes the cashier filter,
            // in addition to the team main rows added above.
            foreach (var cc in teamOrder.Where(x=>x._main_mark!="1" && (Cashier.Text == "" || x._cashier.Contains(Cashier.Text))))
            {
                tdff += Convert.ToSingle(cc._roomfee);
                tdjy += Convert.ToSingle(cc._jys);
                tdxf += Convert.ToSingle(cc._consume);
            }
            // Every row gets the same final count of individual rows and the same team totals.
            u_list.ForEach(x => x.NumTotal = num);
            u_list.ForEach(x => x.teamConsume = tdxf);
            u_list.ForEach(x => x.teamNights = tdjy);
            u_list.ForEach(x => x.teamNum = td);
            u_list.ForEach(x => x.teamRoom = tdff);
            _teamRoom = tdff.ToString();
            _teamNum = td.ToString();
            _teamNights = tdjy.ToString();
            _teamConsume = tdxf.ToString();
            PAR.StartTime = BeginDate.SelectedValue;
            PAR.EndTime = EndDate.SelectedValue;
            // First throws if no hotel matches the configured code.
            hotelName = HotelConnect.SearchHHotel(new THHotel { _hotel_code = CommonEnums.ReportHotelCode }).First()._name;
            // The report calls OnLocateDataSource to fetch its data, which reads u_list and PAR as
            // set above.
            document = ReportViewer.DisplayReport("CheckinFeatDetailRpt.rdlx", OnLocateDataSource, hotelName, _teamNum, _teamConsume, _teamRoom, _teamNights);
        }

        /// <summary>
        /// Serves DataSet1 with the report rows and DataSet2 with the date range; other names leave
        /// args.Data unset.
        /// </summary>
        void OnLocateDataSource(object sender, LocateDataSourceEventArgs args)
        {
            if (args.DataSourceName == "DataSource1")
            {
                switch (args.DataSetName)
                {
                    case "DataSet1":
                        args.Data = load_data(); break;
                    case "DataSet2":
                        args.Data = GetDateData();
                        break;
                }
            }
        }

        object load_data()
        {
            return u_list;

        }

        /// <summary>
        /// Wraps the current start and end times in a one-item list; Value throws if either picker
        /// value is null.
        /// </summary>
        object GetDateData()
        {
            List<ReportDateModel> p = new List<ReportDateModel>();
            ReportDateModel d = new ReportDateModel();
            d.StartTime = PAR.StartTime.Value;
            d.EndTime = PAR.EndTime.Value;
            p.Add(d);
            return p;
        }

        /// <summary>
        /// For each main order, looks at a copy of the team records with the same relation code; if
        /// the main order is in that copy, it is removed there only and the main order takes the
        /// first remaining member's cashier. For example, a main order whose members are handled by
        /// cashier A is reported under A.
        /// </summary>
        public void HandleTeamOrder(List<CheckinFeatModel> mainOrder,List<CheckinFeatModel> teamOrder)
        {

            foreach(var ite in mainOrder)
            {
                var temp = teamOrder.Where(x => x._rela_code == ite._rela_code).ToList();
                if (temp.Remove(ite))
                {
                    if(temp.Count>0)
                    ite._cashier = temp[0]._cashier;
                }
            }

        }

        /// <summary>
        /// For each reversal, finds the order whose order number equals the reversal's related
        /// order number and adds the reversal's room fee, consumption and nights to it, e.g. room
        /// fee 200 plus 50 gives 250. The order is removed and re-added, so it moves to the end of
        /// the list; a reversal with no match changes nothing.
        /// </summary>
        public void HandleReverseOrder(List<CheckinFeatModel> allOrder,List<CheckinFeatModel> reverseOrder)
        {
            foreach(var iem in reverseOrder)
            {
                var temp = allOrder.Where(y=>y._order_no == iem._related_order_no).FirstOrDefault();
                if(allOrder.Remove(temp))
                {
                    temp._roomfee = temp._roomfee + iem._roomfee;
                    temp._consume = temp._consume + iem._consume;
                    temp._jys = temp._jys + iem._jys;
                    allOrder.Add(temp);
                }
            }
        }

        /// <summary>
        /// Returns the first system constant matching the given criteria, or null when none
        /// matches.
        /// </summary>
        public THSysConstant GetBusinessTime(THSysConstant sys)
        {
            ObservableCollection<THSysConstant> syslist = new ObservableCollection<THSysConstant>();
            THSysConstant temp = new THSysConstant();
            syslist = HotelConnect.SearchHSysConstant(sys);
            temp = syslist.FirstOrDefault();

            return temp;
        }

        private void Cashier_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Only the Enter key reruns the search, so typing a name does not query on each
            // keystroke.
            if (e.Key != System.Windows.Input.Key.Return)
            {
                return;
            }

            SearchReport();
        }

        private void RadButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            SearchReport();
        }

        /// <summary>
        /// 导出按钮事件
        /// </summary>
        private void Export_Button_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            document.ExportOut("前台业绩明细");
        }
    }
}
