/*
 * Builds a per-user check-in performance summary for a date range and shows it in an ActiveReports
 * viewer. SearchReport fills empty date pickers from the current business day and fetches check-in
 * records in two states. It folds reverse records into their related orders with
 * HandleReverseOrder and moves each main record's creator to another member of its group with
 * HandleTeamOrder. It then adds up nights, room fee and consumption per user, with running totals.
 * The viewer pulls the rows and the PAR dates through OnLocateDataSource, and Export writes out
 * the document built by the last search.
 */
using Common;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Export.Excel;
using GrapeCity.ActiveReports.Viewer.Wpf;
using Model;
using Model.HotelModels;
using Model.HotelService;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;
using Reports.ReportModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace Reports.View
{ 
    public partial class CheckinFeatSummaryReport : UserControl 
    {
        
        /// <summary>
        /// Set by SearchReport, which the constructor already runs through Init; the export button
        /// writes out whatever document the last search displayed.
        /// </summary>
        private PageDocument document;
        string hotelName = string.Empty;
        /// <summary>
        /// Rebuilt on every search, with one row per user who has at least one matching record.
        /// </summary>
        private List<CheckinFeatRptModel> u_list;
        /// <summary>
        /// SearchReport overwrites both dates before displaying, so DataSet2 always shows the
        /// picker range rather than these month-start defaults.
        /// </summary>
        private ReportInPutPar PAR = new ReportInPutPar { StartTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1), EndTime = System.DateTime.Now };//硬控制搜索参数类
        public CheckinFeatSummaryReport()
        {
            InitializeComponent();
            Init();
        }

        public void Init()
        {
            this.SearchReport();
        }

        /// <summary>
        /// 从服务器获取数据
        /// </summary>
        public void SearchReport()
        {
            // The s-prefixed sums are the overall totals and the z-prefixed sums are the team
            // totals; each row gets a copy of them as they stand after that row is added.
            int ssum = 0, zsum = 0;
            float sjys = 0, sroom = 0, sconsum = 0;
            float zjys = 0, zroom = 0, zconsu = 0;

            // If either picker is empty, both are reset: to the current business day's start and
            // end if a record is found, otherwise to the whole of today.
            if (BeginDate.SelectedValue == null || EndDate.SelectedValue == null)
            {
                THBusiness hb = new THBusiness();
                hb._hotel_code = CommonEnums.ReportHotelCode;
                hb._business_date = DateTime.Now.Date;
                ObservableCollection<HBusinessReports> hblist = HotelConnect.SearchHBusiness(hb);
                if (hblist.Count > 0)
                {
                    THBusiness tc = hblist.First().TuBusiness;
                    BeginDate.SelectedValue = tc._business_start_datetime;
                    EndDate.SelectedValue = tc._business_end_datetime;
                }
                else
                {
                    BeginDate.SelectedValue = DateTime.Now.Date;
                    // Adding one day and subtracting one millisecond gives today's last
                    // millisecond, so the range covers the full day.
                    EndDate.SelectedValue = DateTime.Now.Date.AddDays(1).AddMilliseconds(-1);
                }
            }

            DateTime begintime = Convert.ToDateTime(BeginDate.SelectedValue);
            DateTime endtime = Convert.ToDateTime(EndDate.SelectedValue);

            u_list = new List<CheckinFeatRptModel>();
            ObservableCollection<THUser> u = WareHouseConnect.SearchHUser(new THUser { _forbidden = 0 });
            TUOrderRela tor = new TUOrderRela { _where_begintime = begintime, _where_endtime = endtime, _hotelcode = CommonEnums.ReportHotelCode };
            // Builds a quoted, comma-separated list of the two state constants.
            tor._in_state = "'" + Constants.RZZT3 + "','" + Constants.RZZT4 + "'";
            List<CheckinFeatModel> list_all0 = UserConnect.QueryCheckinFeatPage(tor, null).List.ToList();
            // Reverse entries (_invoic_state "2") must be merged into their related orders before
            // the filter below drops them, or their amounts would be lost.
            List<CheckinFeatModel> listreverse = list_all0.Where(x => x._invoic_state == "2").ToList();
            this.HandleReverseOrder(list_all0, listreverse);
            List<CheckinFeatModel> listteam = list_all0.Where(x => x._group_mark == "2").ToList();
            List<CheckinFeatModel> listmain = list_all0.Where(y => y._main_mark == "1").ToList();
            // Changes _in_creater on the main records in place, so listmain later credits each one
            // to the creator taken from its group.
            this.HandleTeamOrder(listmain, listteam);
            // Reverse entries and main records are left out here; main records are counted through
            // listmain instead, so they are not added twice.
            List<CheckinFeatModel> list_all = list_all0.Where(x => x._invoic_state != "2").ToList();
            list_all = list_all.Where(y => y._main_mark != "1").ToList();
            foreach (var user in u)
            {
                // Only this user's records with a non-zero room fee or consumption count; records
                // with zero amounts are ignored.
                List<CheckinFeatModel> listSumComp = list_all.Where(x =>
                {
                    if (x._in_creater == user._user_id)
                    {
                        if (x._roomfee != 0 || x._consume != 0) return true;
                    }
                    return false;
                }).ToList();
                List<CheckinFeatModel> reverseSum0 = listmain.Where(y =>
                {
                    if (y._in_creater == user._user_id)
                    {
                        if (y._roomfee != 0 || y._consume != 0) return true;
                    }
                    return false;
                }).ToList();
                // A user with neither kind of record gets no row.
                if (listSumComp.Count == 0 && reverseSum0.Count == 0) continue;
                float nights = 0, roomfee = 0, consume = 0;
                float teamNights = 0, teamRoomfee = 0, teamConsume = 0;
                CheckinFeatRptModel s = new CheckinFeatRptModel();
                s.StartTime = begintime;
                s.EndTime = endtime;
                s.Cashier = user._name;
                // The count includes only records from list_all; main records add to the amounts
                // but not to num.
                s.num = listSumComp.Count;
                ssum += s.num;
                // Main records add to both the overall figures and the team figures.
                for (int j = 0; j < reverseSum0.Count; j++)
                {
                    nights += Convert.ToSingle(reverseSum0[j]._jys);
                    roomfee += Convert.ToSingle(reverseSum0[j]._roomfee);
                    consume += Convert.ToSingle(reverseSum0[j]._consume);
                    teamNights += Convert.ToSingle(reverseSum0[j]._jys);
                    teamRoomfee += Convert.ToSingle(reverseSum0[j]._roomfee);
                    teamConsume += Convert.ToSingle(reverseSum0[j]._consume);
                }
                // The team figures also take this user's group-marked records, treating null
                // values as 0.
                teamNights += listSumComp.Where(cc => cc._group_mark == "2").Sum(cc => cc._jys ?? 0);
                teamRoomfee += listSumComp.Where(cc => cc._group_mark == "2").Sum(cc => cc._roomfee ?? 0);
                teamConsume += listSumComp.Where(cc => cc._group_mark == "2").Sum(cc => cc._consume ?? 0);

                for (int j = 0; j < listSumComp.Count; j++)
                {
                    nights += Convert.ToSingle(listSumComp[j]._jys);
                    roomfee += Convert.ToSingle(listSumComp[j]._roomfee);
                    consume += Convert.ToSingle(listSumComp[j]._consume);
                }
                s.Nights = nights;
                s.RoomFee = roomfee;
                s.Consume = consume;
                sjys += s.Nights;
                sroom += s.RoomFee;
                sconsum += s.Consume;
                // Counts distinct group codes, not records: three records sharing code A and one
                // with code B give 2.
                s.teamNum = listSumComp.Where(x => x._group_mark == "2").Select(x => x._rela_code).Distinct().ToList().Count;
                s.teamNights = teamNights;
                s.teamRoom = teamRoomfee;
                s.teamConsume = teamConsume;
                zsum += s.teamNum;
                zjys += s.teamNights;
                zroom += s.teamRoom;
                zconsu += s.teamConsume;
                // Because the totals are cumulative, the last row carries the grand totals.
                s.NumTotal = ssum;
                s.NightsTotal = sjys;
                s.RoomFeeTotal = sroom;
                s.ConsumeTotal = sconsum;
                s.Numt = zsum;
                s.Nightst = zjys;
                s.Roomt = zroom;
                s.Consumet = zconsu;
                u_list.Add(s);
            }
            PAR.StartTime = begintime;
            PAR.EndTime = endtime;
            // Takes the name from the first hotel record returned for the report hotel code and
            // passes it to the viewer.
            hotelName = HotelConnect.SearchHHotel(new THHotel { _hotel_code = CommonEnums.ReportHotelCode }).First()._name;
            document = ReportViewer.DisplayReport("CheckinFeatSummaryRpt.rdlx", OnLocateDataSource, hotelName);
        }

        /// <summary>
        /// The viewer calls this for each dataset: DataSet1 gets the user rows and DataSet2 gets
        /// the date range.
        /// </summary>
        private void OnLocateDataSource(object sender, LocateDataSourceEventArgs args)
        {
            if (args.DataSourceName == "DataSource1")
            {
                if (args.DataSetName == "DataSet1")
                {
                    args.Data = this.load_data();
                }
                if (args.DataSetName == "DataSet2")
                {
                    args.Data = this.GetDateData();
                }
            }
        }

        private object load_data()
        {
            return u_list;
        }

        private object GetDateData()
        {
            // Wraps the PAR dates in a one-element list so the report can bind them as a dataset.
            List<ReportDateModel> u_list = new List<ReportDateModel>();
            ReportDateModel list = new ReportDateModel();
            list.StartTime = (DateTime)PAR.StartTime;
            list.EndTime = (DateTime)PAR.EndTime;
            u_list.Add(list);
            return u_list;
        }

        /// <summary>
        /// For each main record, gathers the team records that share its _rela_code. Only when the
        /// main record itself is in that group and another member remains does it take the first
        /// remaining member's creator.
        /// </summary>
        public void HandleTeamOrder(List<CheckinFeatModel> mainOrder, List<CheckinFeatModel> teamOrder)
        {
            foreach (CheckinFeatModel ite in mainOrder)
            {
                List<CheckinFeatModel> ss = teamOrder.Where(x => x._rela_code == ite._rela_code).ToList();
                if (ss.Remove(ite))
                {
                    if (ss.Count > 0)
                    {
                        ite._in_creater = ss[0]._in_creater;
                    }
                }
            }

        }
        /// <summary>
        /// For each reverse record, looks up the order whose _order_no matches its
        /// _related_order_no. When that order is found and removed, the reverse record's room fee,
        /// consumption and nights are added to it and it is appended back to the list. When none
        /// matches, Remove(null) returns false and nothing changes.
        /// </summary>
        public void HandleReverseOrder(List<CheckinFeatModel> allOrder, List<CheckinFeatModel> reverseOrder)
        {
            foreach (CheckinFeatModel iem in reverseOrder)
            {
                CheckinFeatModel iel = allOrder.Where(y => y._order_no == iem._related_order_no).FirstOrDefault();
                if (allOrder.Remove(iel))
                {
                    iel._roomfee = iel._roomfee + iem._roomfee;
                    iel._consume = iel._consume + iem._consume;
                    iel._jys = iel._jys + iem._jys;
                    allOrder.Add(iel);
                }
            }
        }


        /// <summary>
        /// Reruns the search with whatever dates are currently in the pickers.
        /// </summary>
        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            SearchReport();
        }

        /// <summary>
        /// Returns the first constant matching the query, or null if the service returns none.
        /// </summary>
        public THSysConstant GetBusinessTime(THSysConstant sys)
        {
            ObservableCollection<THSysConstant> list = new ObservableCollection<THSysConstant>();
            THSysConstant info = new THSysConstant();
            list = HotelConnect.SearchHSysConstant(sys);
            info = list.FirstOrDefault();
            return info;
        }

        private void Export_Button_Click(object sender, RoutedEventArgs e)
        {
            // Exports the document from the most recent search under this fixed name.
            this.document.ExportOut("前台业绩汇总");
        }

 
    }
}
