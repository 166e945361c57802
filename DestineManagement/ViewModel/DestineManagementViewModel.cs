/*
 * Builds the data behind a reservation-management screen: a 16-day strip of
 * booked-versus-published room counts and a paged list of reservations, each wrapped in a
 * DestineManagementBusModel whose button flags come from reservation, room and account state.
 * Refresh fills the strip and loads reservations arriving from server time through the last strip
 * day. CheckTimeRefresh recounts the strip and reloads the list for the checked days only.
 * QueryReserveList loads an arbitrary arrival range. All three clear and refill the shared
 * _ReserveBusList, which the view binds to, while GetReserveRoomList and CanCelDestine work on one
 * item already in that list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Common;
using Common.ViewModelBase;
using DestineManagement.Bussiness;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using Model.HotelService;
using Model.RoomModels;
using Model.RoomService;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;
using Reception.Bussiness;

namespace DestineManagement.ViewModel
{
    /// <summary>
    /// Loaders call the UserConnect, RoomConnect and HotelConnect services synchronously, one or
    /// more calls per row, so a large page means many round trips on the calling thread.
    /// </summary>
    public class DestineManagementViewModel : BaseViewModel, INotifyPropertyChanged
    {
        private IUnityContainer _unity;
        private IRegionManager _region;
        /// <summary>
        /// Room-level reservation rows from the last SelectDestineRoom call with an in-time 15 days
        /// ahead; Refresh and CheckTimeRefresh each overwrite it and then count booked rooms per
        /// strip day from it.
        /// </summary>
        private ObservableCollection<ResserveRoomModel> _distinelist; 
        /// <summary>
        /// The unity container and region manager are only stored here; the date options are seeded
        /// before the messenger handler is registered.
        /// </summary>
        public DestineManagementViewModel(IUnityContainer unity, IRegionManager region)
        {
            this.DisPlayName = "预定管理";
            _unity = unity;
            _region = region;
            InitializeDateList();
            // The handler reloads with Constants.PageIndex and Constants.Pagesize, so a refresh
            // requested from elsewhere resets paging to those values instead of keeping the page
            // the user is on.
            Messenger.Default.Register<NotificationMessage>(this, nm =>
                {
                    if (nm.Notification == "刷新预订管理")
                    {
                        this.Refresh(Constants.PageIndex, Constants.Pagesize);
                    }
                });
        }

        /// <summary>
        /// Clearing first means a second call replaces the three options instead of appending
        /// duplicates.
        /// </summary>
        private void InitializeDateList()
        {
            OrderDateList.Clear();
            OrderDateList.Add(new OrderInquiryDate { OrderDate = "最近15天" });
            OrderDateList.Add(new OrderInquiryDate { OrderDate = "前15天" });
            OrderDateList.Add(new OrderInquiryDate { OrderDate = "15天后" });
            // Matches the first option added above, so the selection starts on it and goes through
            // the setter, which raises the change notification.
            SelectOrderDate = OrderDateList.FirstOrDefault(x => x.OrderDate == "最近15天");
        }
       
      

        /// <summary>
        /// Page is created lazily so bindings read an empty page, never null, before the first
        /// load; loaders replace it through the setter.
        /// </summary>
        private DataPage<DestineManagementBusModel> _page;
        public DataPage<DestineManagementBusModel> Page
        {
            get { return _page ?? (_page = new DataPage<DestineManagementBusModel>()); }
            set
            {
                _page = value;
                this.RaisePropertyChanged("Page");
            }
        }

        /// <summary>
        /// Holds the raw TUReserve page returned for one checked day in CheckTimeRefresh; only its
        /// PageUtil is copied into Page, and its rows are wrapped into _ReserveBusList.
        /// </summary>
        private DataPage<TUReserve> _checkpage;
        public DataPage<TUReserve> CheckPage
        {
            get { return _checkpage ?? (_checkpage = new DataPage<TUReserve>()); }
            set
            {
                _checkpage = value;
                this.RaisePropertyChanged("CheckPage");
            }
        }

        /// <summary>
        /// 此刻刷新数据.
        /// </summary>
        /// <param name="pageindex">页码.</param>
        /// <param name="pagesize">每页显示行数.</param>
        public void Refresh(int pageindex, int pagesize)
        {
            // Rebuilds the strip from scratch, always ending with 16 entries, one per calendar day
            // from today to today plus 15.
            this._DestineTimeList.Clear();
            // Server time is used only as the lower bound of the reservation query below; the
            // strip days themselves are computed from the local clock.
            DateTime nowTime = HotelConnect.GetDateTime();
            // Denominator for every strip entry: the number of rooms whose _publish is 1, counted
            // once per refresh and reused later by CheckTimeRefresh.
            _RoomCount = RoomConnect.SearchRRoom(new TRRoom() { _publish = 1 }).Count();
            _distinelist = UserConnect.SelectDestineRoom(new TUReserve() { _in_time = DateTime.Now.AddDays(15) });
            // Inclusive bound, so i runs 0 through 15, giving 16 days.
            for (int i = 0; i <= 15; i++)
            {
                DateTime distime = DateTime.Now.AddDays(i).Date;
                // A room row counts for day D when its in-date is on or before D, its out-date is
                // after D, and its room state is "0". Example: in on the 3rd and out on the 5th
                // counts for the 3rd and 4th but not the 5th.
                List<ResserveRoomModel> roomlist = _distinelist
                                             .Where(d => d._in_time.GetValueOrDefault().Date <= distime && d._out_time.GetValueOrDefault().Date > distime && d._ReserveRoom._state == "0")
                                             .ToList();
                int count = 0;
                if(roomlist.Count>0)
                {
                    foreach (var  m in roomlist)
                    {
                        // Booked rooms are summed by _amount, not by row count. Two rows with
                        // amounts 2 and 1 on a day with 40 published rooms give the label "3 /
                        // 40".
                        count += m._ReserveRoom._amount.Value;
                    }
                }
                // The concatenation already yields a string, so Convert.ToString returns it
                // unchanged; each entry starts unchecked, which CheckTimeRefresh later reads.
                this._DestineTimeList.Add(new DestineTimeBusModel { _IsChecked = false, _DestineTime = distime, _RoomDestine = Convert.ToString(count + " / " + _RoomCount) });
            }
            this._ReserveBusList.Clear();
            // The upper bound is the last strip day, today plus 15 at midnight, which exists
            // because the loop above always adds 16 entries.
            TUReserve reserve = new TUReserve { _in_time = nowTime, _in_time1 = _DestineTimeList.Last()._DestineTime };
            Page = UserConnect.QueryUReservePage(reserve, new PageUtil() { _pageIndex = pageindex, _pagesize = pagesize });
            // Each page row has its _Reserve flags reset and its mode label set before being
            // wrapped; the wrapper below shares the same _Reserve object, so these edits show
            // through it.
            foreach (var item in Page.List)
            {
                item._Reserve._isenable = false;
                item._Reserve._isenablepf = true;
                // Order type "6" takes priority over order source "4"; any other reservation is
                // labelled personal or, when it has a group name, team plus that name.
                if (item._Reserve._order_type == "6")
                {
                    item._Reserve._reserverMode = "线上信用住";
                }
                else if (item._Reserve._order_source == "4")
                {
                    item._Reserve._reserverMode = "去哪儿" + (item._Reserve._order_type == "1" ? "(预付)" : "(现付)");
                }
                else
                {
                    item._Reserve._reserverMode = string.IsNullOrEmpty(item._Reserve._groupname) ? "个人" : "团队：" + item._Reserve._groupname;    
                }

                // One room query per reservation; together with the three account searches below,
                // each page row costs four service calls.
                ObservableCollection<ResserveRoomModel> roomlist = UserConnect.SelectDestineRoom(new TUReserve { _order_no = item._Reserve._order_no });
                // _DestineRoomCount sums room amounts with null treated as 0, and _IsTownHouse is
                // Constants.TRUE whenever at least one room row exists.
                DestineManagementBusModel desmodel = new DestineManagementBusModel
                    {
                        _Reserve = item._Reserve,
                        _DestineRoomCount = roomlist.Sum(cc => Convert.ToInt32(cc._ReserveRoom._amount ?? 0)),
                        _IsTownHouse = roomlist.Count > 0? Constants.TRUE : Constants.FALSE,
                        _ReserveRoomList = roomlist,
                    };
                // Deposit total is the money of accounts matching "YW-JS-DJ" plus those matching
                // "OTA-YDJ", nulls as 0 and negatives included. Example: 200 and 100 in the first
                // search plus 50 in the second gives 350.
                var reslist = HotelConnect.SearchHAccounts(new THAccounts { _no = item._Reserve._order_no, _business_type_like = "YW-JS-DJ" }).ToList();
                var otaList = HotelConnect.SearchHAccounts(new THAccounts { _no = item._Reserve._order_no, _business_type_like = "OTA-YDJ" }).ToList();
                desmodel.Reservation = reslist.Sum(cc => Convert.ToSingle(cc._money ?? 0)) + otaList.Sum(cc => Convert.ToSingle(cc._money ?? 0));

                // Reads the flag that arrived with the page row, not the _IsTownHouse value just
                // computed on desmodel.
                if (item._IsTownHouse.Equals("是"))
                {
                    // When fewer than all rooms are in state "2", the reservation is marked
                    // enabled and confirmation is turned off.
                    if (desmodel._ReserveRoomList.Where(p => p._ReserveRoom._state == "2").Count() < desmodel._ReserveRoomList.Count)
                    {
                        desmodel._Reserve._isenable = true;
                        desmodel.IsConfirm = false;
                    }
                }
                // With an empty room list both counts are 0, so a state "0" reservation without
                // rooms also loses alter and confirm.
                if (desmodel._ReserveRoomList.Where(p => p._ReserveRoom._state == "2").Count() == desmodel._ReserveRoomList.Count && desmodel._Reserve._state == "0")
                {
                    desmodel.IsAlter = false;
                    desmodel.IsConfirm = false;
                }
                // One room in state "2" is enough to turn off no-show, DJ and confirm for a state
                // "0" reservation.
                if (desmodel._ReserveRoomList.Where(p => p._ReserveRoom._state == "2").Count() > 0 && desmodel._Reserve._state == "0")
                {
                    desmodel.IsNoShow = false;
                    desmodel.IsDJ = false;
                    desmodel.IsConfirm = false;
                }
                // The state checks below run in order and mostly only clear flags; state "4" is
                // the one that sets IsConfirm true, and later checks can still clear it.
                if (desmodel._Reserve._state == "1")
                {
                    desmodel.IsAlter = false;
                    desmodel.IsDJ = false;
                    desmodel.IsNoShow = false;
                    desmodel.IsConfirm = false;
                }
                if (desmodel._Reserve._state == "3")
                {
                    desmodel.IsAlter = false;
                    desmodel.IsDJ = false;
                    desmodel.IsNoShow = false;
                    desmodel.IsCancelRecoverBtn = false;
                    desmodel.IsConfirm = false;
                }
                if (desmodel._Reserve._state == "4")
                {
                    desmodel.IsAlter = false;
                    desmodel.IsDJ = false;
                    desmodel.IsNoShow = false;
                    desmodel.IsCancelRecoverBtn = false;
                    desmodel.IsConfirm = true;
                }
                if (desmodel._Reserve._state == "5")
                {
                    desmodel.IsAlter = false;
                    desmodel.IsDJ = false;
                    desmodel.IsNoShow = false;
                    desmodel.IsCancelRecoverBtn = false;
                }
                // Source "4" reservations lose cancel-recover and no-show regardless of state.
                if(desmodel._Reserve._order_source == "4")
                {
                    desmodel.IsCancelRecoverBtn = false;
                    desmodel.IsNoShow = false;
                }
                // This search has no business-type filter, so any account row at all under the
                // order number turns off cancel-recover and confirm, as does order type "6".
                var settlelist = HotelConnect.SearchHAccounts(new THAccounts { _no = desmodel._Reserve._order_no });
                if(desmodel._Reserve._order_type == "6" || settlelist.Count()>0)
                {
                    desmodel.IsCancelRecoverBtn = false;
                    desmodel.IsConfirm = false;
                }
                // Any room not in state "0", on a reservation not in state "1", turns off cancel,
                // DJ and no-show; IsConfirm is left as set above.
                if (desmodel._ReserveRoomList.Where(p => p._ReserveRoom._state != "0").Count() > 0 && desmodel._Reserve._state != "1")
                {
                    desmodel.IsCancel = false;
                    desmodel.IsDJ = false;
                    desmodel.IsNoShow = false;
                }
                // A room row without a room code overrides the Constants value set at construction
                // with the literal "否".
                if(desmodel._ReserveRoomList.Where(p=>string.IsNullOrEmpty(p._ReserveRoom._room_code)).Count()>=1)
                {
                    desmodel._IsTownHouse = "否";
                }
                // Rows are appended in page order; _ReserveBusList is cleared earlier in this
                // method, so it only holds this page.
                this._ReserveBusList.Add(desmodel);
            }
        }
        /// <summary>
        /// 勾选的此刻刷新数据
        /// </summary>
        /// <param name="pageindex"></param>
        /// <param name="pagesize"></param>
        public void CheckTimeRefresh(int pageindex,int pagesize)
        {
            // Needs a prior Refresh: the strip entries and _RoomCount come from it, and with an
            // empty strip nothing is loaded and the list stays cleared.
            this._ReserveBusList.Clear();
            // Room rows are fetched again so the per-day counts reflect current bookings, while
            // the denominator stays the _RoomCount from the last Refresh.
            _distinelist = UserConnect.SelectDestineRoom(new TUReserve() { _in_time = DateTime.Now.AddDays(15) });
            List<ResserveRoomModel> roomlist;
            if(_DestineTimeList.Count>0)
            {
                foreach(var Destineitem in _DestineTimeList)
                {
                    // Same in-date, out-date and state "0" rule as Refresh; _DestineTime is
                    // already a date, so no .Date is needed on that side.
                    roomlist = _distinelist.Where(
                        d => d._in_time.GetValueOrDefault().Date <= Destineitem._DestineTime && d._out_time.GetValueOrDefault().Date > Destineitem._DestineTime && d._ReserveRoom._state == "0").ToList();
                    int count = 0;
                    if (roomlist.Count > 0)
                    {
                        foreach (var m in roomlist)
                        {
                            count += m._ReserveRoom._amount.Value;
                        }
                    }
                    // Only the label is rewritten; the entry's date and checked state are kept.
                    Destineitem._RoomDestine = Convert.ToString(count + " / " + _RoomCount);
                    // Every checked day adds its own page of reservations, so checking several
                    // days puts all their rows together in _ReserveBusList.
                    if(Destineitem._IsChecked)
                    {
                        // Filters on arrival date equal to the strip day rather than a range, and
                        // uses SearchUReservePage, which returns TUReserve rows instead of wrapped
                        // models.
                        TUReserve reserve = new TUReserve { _in_time = Destineitem._DestineTime.Date };
                        // Each checked day queries with the same pageindex and pagesize, and each
                        // call overwrites CheckPage.
                        CheckPage = UserConnect.SearchUReservePage(reserve, new PageUtil() { _pageIndex = pageindex, _pagesize = pagesize });
                        foreach (var item in CheckPage.List)
                        {
                            // Same priority as Refresh: order type "6", then source "4" with a
                            // prepaid or pay-at-hotel suffix, else personal or team.
                            if (item._order_type == "6")
                            {
                                item._reserverMode = "线上信用住";
                            }
                            else if (item._order_source == "4")
                            {
                                item._reserverMode = "去哪儿" + (item._order_type == "1" ? "(预付)" : "(现付)");
                            }
                            else
                            {
                                item._reserverMode = string.IsNullOrEmpty(item._groupname) ? "个人" : "团队：" + item._groupname;
                            }

                            ObservableCollection<ResserveRoomModel> roomlist2 = UserConnect.SelectDestineRoom(new TUReserve { _order_no = item._order_no });
                            // Unlike Refresh, only "YW-JS-DJ" accounts are summed and only
                            // positive amounts count. Example: 300 and -50 give 300.
                            float reservation = 0;
                            var reslist = HotelConnect.SearchHAccounts(new THAccounts { _no = item._order_no, _business_type_like = "YW-JS-DJ" }).ToList();
                            reslist.ForEach(x => reservation += Convert.ToSingle((x._money ?? 0) > 0 ? x._money ?? 0 : 0));
                            // _DestineRoomCount here is the number of room rows, not the sum of
                            // their amounts as in Refresh; two rows with amounts 2 and 3 give 2.
                            DestineManagementBusModel desmodel = new DestineManagementBusModel
                            {
                                _Reserve = item,
                                _DestineRoomCount = roomlist2.Count,
                                _IsTownHouse = roomlist2.Count > 0 ? Constants.TRUE : Constants.FALSE,
                                _ReserveRoomList = roomlist2,
                                Reservation = reservation
                            };
                            // Uses the _IsTownHouse just computed, so this check passes whenever
                            // the reservation has any room rows.
                            if (desmodel._IsTownHouse.Equals("是"))
                            {
                                if (desmodel._ReserveRoomList.Where(p => p._ReserveRoom._state == "2").Count() < desmodel._ReserveRoomList.Count)
                                {
                                    desmodel._Reserve._isenable = true;
                                }
                            }

                            if (desmodel._ReserveRoomList.Where(p => p._ReserveRoom._state == "2").Count() == desmodel._ReserveRoomList.Count && desmodel._Reserve._state == "0")
                            {
                                desmodel.IsAlter = false;
                                desmodel.IsConfirm = false;
                            }
                            if (desmodel._ReserveRoomList.Where(p => p._ReserveRoom._state == "2").Count() > 0 && desmodel._Reserve._state == "0")
                            {
                                desmodel.IsNoShow = false;
                                desmodel.IsDJ = false;
                                desmodel.IsConfirm = false;
                            }
                            // item and desmodel._Reserve are the same object, so testing
                            // item._state is the same as testing desmodel._Reserve._state.
                            if (item._state == "1")
                            {
                                desmodel.IsAlter = false;
                                desmodel.IsDJ = false;
                                desmodel.IsNoShow = false;
                                desmodel.IsConfirm = false;
                            }
                            if (item._state == "3")
                            {
                                desmodel.IsAlter = false;
                                desmodel.IsDJ = false;
                                desmodel.IsNoShow = false;
                                desmodel.IsCancelRecoverBtn = false;
                                desmodel.IsConfirm = false;
                            }
                            if (desmodel._Reserve._state == "4")
                            {
                                desmodel.IsAlter = false;
                                desmodel.IsDJ = false;
                                desmodel.IsNoShow = false;
                                desmodel.IsCancelRecoverBtn = false;
                                desmodel.IsConfirm = true;
                            }
                            if (desmodel._Reserve._state == "5")
                            {
                                desmodel.IsAlter = false;
                                desmodel.IsDJ = false;
                                desmodel.IsNoShow = false;
                                desmodel.IsCancelRecoverBtn = false;
                            }
                            if (desmodel._Reserve._order_source == "4")
                            {
                                desmodel.IsCancelRecoverBtn = false;
                                desmodel.IsNoShow = false;
                            }
                            var settlelist = HotelConnect.SearchHAccounts(new THAccounts { _no = desmodel._Reserve._order_no });
                            // Any account row under the order number, or order type "6", turns off
                            // cancel-recover and confirm.
                            if (item._order_type == "6" || settlelist.Count() > 0)
                            {
                                desmodel.IsCancelRecoverBtn = false;
                                desmodel.IsConfirm = false;
                            }
                            // This variant also clears IsConfirm, so a state "4" reservation with
                            // any room not in state "0" ends with confirm off.
                            if (desmodel._ReserveRoomList.Where(p => p._ReserveRoom._state != "0").Count() > 0 && desmodel._Reserve._state != "1")
                            {
                                desmodel.IsCancel = false;
                                desmodel.IsDJ = false;
                                desmodel.IsNoShow = false;
                                desmodel.IsConfirm = false;
                            }
                            if (desmodel._ReserveRoomList.Where(p => string.IsNullOrEmpty(p._ReserveRoom._room_code)).Count() >= 1)
                            {
                                desmodel._IsTownHouse = "否";
                            }
                            this._ReserveBusList.Add(desmodel);
                        }
                        // Page keeps its instance: its List now points at _ReserveBusList and its
                        // PageUtil at the last checked day's paging, and the Page setter is not
                        // called, so no "Page" change is raised from here.
                        Page.List = this._ReserveBusList;
                        Page.PageUtil = CheckPage.PageUtil;
                    }
                }
            }
        }

        /// <summary>
        /// Loads reservations arriving between start and end with the same per-row shaping as
        /// Refresh, but leaves the strip untouched, counts only positive "YW-JS-DJ" deposits, and
        /// turns IsConfirm on or off only for state "4".
        /// </summary>
        public void QueryReserveList(DateTime start, DateTime end, int pageindex, int pagesize)
        {
            this._ReserveBusList.Clear();
            TUReserve reserve = new TUReserve { _in_time = start, _in_time1 = end };
            // Page is replaced through its setter, so views bound to it are notified.
            Page = UserConnect.QueryUReservePage(reserve, new PageUtil() { _pageIndex = pageindex, _pagesize = pagesize });
            foreach (var item in Page.List)
            {
                item._Reserve._isenable = false;
                item._Reserve._isenablepf = true;
                if (item._Reserve._order_type == "6")
                {
                    item._Reserve._reserverMode = "线上信用住";
                }
                else if (item._Reserve._order_source == "4")
                {
                    item._Reserve._reserverMode = "去哪儿" + (item._Reserve._order_type == "1" ? "(预付)" : "(现付)");
                }
                else
                {
                    item._Reserve._reserverMode = string.IsNullOrEmpty(item._Reserve._groupname) ? "个人" : "团队：" + item._Reserve._groupname;
                }

                // One room query per row, plus two account searches below, so three service calls
                // per page row.
                ObservableCollection<ResserveRoomModel> roomlist = UserConnect.SelectDestineRoom(new TUReserve { _order_no = item._Reserve._order_no });
                DestineManagementBusModel desmodel = new DestineManagementBusModel
                {
                    _Reserve = item._Reserve,
                    _DestineRoomCount = roomlist.Count > 0 ? roomlist.First()._ReserveRoom._amount.GetValueOrDefault() : 0,
                    _IsTownHouse = roomlist.Count > 0 ? Constants.TRUE : Constants.FALSE,
                    _ReserveRoomList = roomlist,
                };
                int number = 0;
                if (desmodel._ReserveRoomList.Count > 0)
                {
                    foreach (var m in desmodel._ReserveRoomList)
                    {
                        // Sums amounts of every room row. Example: rows with amounts 1 and 2 give
                        // _DestineRoomCount 3.
                        number += m._ReserveRoom._amount.Value;
                    }
                }
                desmodel._DestineRoomCount = number;

                float reservation = 0;
                var reslist = HotelConnect.SearchHAccounts(new THAccounts { _no = item._Reserve._order_no, _business_type_like = "YW-JS-DJ" }).ToList();
                // Negative and null amounts add nothing, so refunds do not reduce the total.
                reslist.ForEach(x => reservation += Convert.ToSingle((x._money ?? 0) > 0 ? x._money ?? 0 : 0));
                desmodel.Reservation = reservation;

                // As in Refresh, the page row's own flag is read here, and _isenable is set
                // without touching IsConfirm.
                if (item._IsTownHouse.Equals("是"))
                {
                    if (desmodel._ReserveRoomList.Where(p => p._ReserveRoom._state == "2").Count() < desmodel._ReserveRoomList.Count)
                    {
                        desmodel._Reserve._isenable = true;
                    }
                }
                // Only alter is turned off here; confirmation stays as the model set it.
                if (desmodel._ReserveRoomList.Where(p => p._ReserveRoom._state == "2").Count() == desmodel._ReserveRoomList.Count && desmodel._Reserve._state == "0")
                {
                    desmodel.IsAlter = false;
                }
                if (desmodel._ReserveRoomList.Where(p => p._ReserveRoom._state == "2").Count() > 0 && desmodel._Reserve._state == "0")
                {
                    desmodel.IsNoShow = false;
                    desmodel.IsDJ = false;
                }
                if (desmodel._Reserve._state == "1")
                {
                    desmodel.IsAlter = false;
                    desmodel.IsDJ = false;
                    desmodel.IsNoShow = false;
                }
                if (desmodel._Reserve._state == "3")
                {
                    desmodel.IsAlter = false;
                    desmodel.IsDJ = false;
                    desmodel.IsNoShow = false;
                    desmodel.IsCancelRecoverBtn = false;
                }
                // Nothing after this turns IsConfirm off, so every state "4" reservation here ends
                // with confirm on.
                if (desmodel._Reserve._state == "4")
                {
                    desmodel.IsAlter = false;
                    desmodel.IsDJ = false;
                    desmodel.IsNoShow = false;
                    desmodel.IsCancelRecoverBtn = false;
                    desmodel.IsConfirm = true;
                }
                if (desmodel._Reserve._state == "5")
                {
                    desmodel.IsAlter = false;
                    desmodel.IsDJ = false;
                    desmodel.IsNoShow = false;
                    desmodel.IsCancelRecoverBtn = false;
                }
                if (desmodel._Reserve._order_source == "4")
                {
                    desmodel.IsCancelRecoverBtn = false;
                    desmodel.IsNoShow = false;
                }
                var settlelist = HotelConnect.SearchHAccounts(new THAccounts { _no = desmodel._Reserve._order_no });
                // Turns off only cancel-recover; unlike the other two loaders, confirm is kept.
                if (desmodel._Reserve._order_type == "6" || settlelist.Count() > 0)
                {
                    desmodel.IsCancelRecoverBtn = false;
                }
                if (desmodel._ReserveRoomList.Where(p => p._ReserveRoom._state != "0").Count() > 0 && desmodel._Reserve._state != "1")
                {
                    desmodel.IsCancel = false;
                    desmodel.IsDJ = false;
                    desmodel.IsNoShow = false;
                }
                // Overrides the Constants value with the literal "否" when any room lacks a room
                // code.
                if (desmodel._ReserveRoomList.Where(p => string.IsNullOrEmpty(p._ReserveRoom._room_code)).Count() >= 1)
                {
                    desmodel._IsTownHouse = "否";
                }
                this._ReserveBusList.Add(desmodel);
            }
        }

        /// <summary>
        /// Loaded from RoomConnect on first read with an empty TRRoomType filter; the empty
        /// collection created first is replaced by the query result. Later reads return the cached
        /// list, and only the setter raises a change.
        /// </summary>
        private ObservableCollection<StandardModel> _allStandardObc=null;
        public ObservableCollection<StandardModel> AllStandardObc 
        { 
            get 
            {
                if (_allStandardObc == null)
                {
                    this._allStandardObc = new ObservableCollection<StandardModel>();
                    this._allStandardObc = RoomConnect.SelectAllStandardByRoomType(new TRRoomType());
                }
              return _allStandardObc;
            }
            set
            {
                _allStandardObc = value;
                this.RaisePropertyChanged("AllStandardObc");
            }
        }

        /// <summary>
        /// The single collection all three loaders clear and refill, so a view bound to it keeps
        /// the same instance while rows change.
        /// </summary>
        private ObservableCollection<DestineManagementBusModel> _reservebuslist;
        public ObservableCollection<DestineManagementBusModel> _ReserveBusList
        {
            get
            {
                if(_reservebuslist == null)
                {
                    _reservebuslist = new ObservableCollection<DestineManagementBusModel>();
                }
                return _reservebuslist;
            }
            set
            {
                _reservebuslist = value;
                this.RaisePropertyChanged("_ReserveBusList");
            }
        }

        /// <summary>
        /// 选中的数据
        /// </summary>
        private DestineManagementBusModel _selectreservebusitem;
        /// <summary>
        /// Current selection in the reservation list; nothing in this class sets it, and it can be
        /// null.
        /// </summary>
        public DestineManagementBusModel _SelectReserveBusItem
        {
            get
            {
                return _selectreservebusitem;
            }
            set
            {
                _selectreservebusitem = value;
                this.RaisePropertyChanged("_SelectReserveBusItem");
            }
        }


        /// <summary>
        /// The 16-day strip: filled only by Refresh, relabelled in place by CheckTimeRefresh, which
        /// also reads each entry's _IsChecked.
        /// </summary>
        private ObservableCollection<DestineTimeBusModel> _destinetimelist;
        public ObservableCollection<DestineTimeBusModel> _DestineTimeList
        {
            get
            {
                if(_destinetimelist == null)
                {
                    _destinetimelist = new ObservableCollection<DestineTimeBusModel>();
                }
                return _destinetimelist;
            }
            set
            {
                _destinetimelist = value;
                this.RaisePropertyChanged("_DestineTimeList");
            }
        }

        private DestineTimeBusModel _selectdestinetimeitem;
        /// <summary>
        /// Selected strip entry; only stored and notified here, with no logic reading it in this
        /// class.
        /// </summary>
        public DestineTimeBusModel _SelectDestineTimeItem
        {
            get
            {
                return _selectdestinetimeitem;
            }
            set
            {
                _selectdestinetimeitem = value;
                this.RaisePropertyChanged("_SelectDestineTimeItem");
            }
        }
        /// <summary>
        /// 当前房晶总间数.
        /// </summary>
        private int _roomcount;
        /// <summary>
        /// Set by Refresh through this property, so bound views update; CheckTimeRefresh reads it
        /// without re-querying.
        /// </summary>
        public int _RoomCount
        {
            get
            {
                return _roomcount;
            }
            set
            {
                _roomcount = value;
                this.RaisePropertyChanged("_RoomCount");
            }
        }


        //添加的日期时间
        private ObservableCollection<OrderInquiryDate> _orderdateList;

        /// <summary>
        /// Created lazily so InitializeDateList can clear and fill it during construction.
        /// </summary>
        public ObservableCollection<OrderInquiryDate> OrderDateList
        {
            get { return _orderdateList ?? (_orderdateList = new ObservableCollection<OrderInquiryDate>()); }
            set
            {
                _orderdateList = value;
                RaisePropertyChanged("OrderDateList");
            }
        }
        private OrderInquiryDate _selectOrderDate;

        /// <summary>
        /// The getter never returns null: when nothing is selected it stores and returns an empty
        /// OrderInquiryDate.
        /// </summary>
        public OrderInquiryDate SelectOrderDate
        {
            get { return _selectOrderDate ?? (_selectOrderDate = new OrderInquiryDate()); }
            set
            {
                _selectOrderDate = value;
                RaisePropertyChanged("SelectOrderDate");
            }
        }



        /// <summary>
        /// Prepares one reservation for editing: fills its customer, its pricing standard with all
        /// matching choices, and reloads its room rows from the service.
        /// </summary>
        public void GetReserveRoomList(DestineManagementBusModel item)
        {
          
            //预订客户信息
            if (!string.IsNullOrWhiteSpace(item._Reserve._menber_no))
            {
                // Customer source is chosen by the first non-blank of member number, unit account
                // number and medi code, recorded as type "1", "2" or "3".
                item._SelectCustomer.CustomerType = "1";
                item._SelectCustomer.CustomerCode = item._Reserve._menber_no;
                // Only a member with _member_state 1 is looked up; if none is found, type and code
                // stay set but the customer name is left unchanged.
                var member = UserConnect.QueryUMember(new TUMember { _acc_no = item._Reserve._menber_no, _member_state = 1 }).FirstOrDefault();
                if (member != null)
                {
                    var membertype = UserConnect.SearchUMemberType(new TUMemberType { _type_code = member._member_type }).First();
                    string str = string.Empty;
                    if (!string.IsNullOrWhiteSpace(membertype._type_name))
                    {
                        // Type name and card number are joined without a separator. Example: name
                        // "Li", type "Gold", card "123" gives "Li(Gold123)".
                        str = "(" + membertype._type_name + member._card_no + ")";
                    }
                    else
                    {
                        str = "(" + member._card_no + ")";
                    }
                    item._SelectCustomer.CustormerName = member._name + str;
                }
            }
            else if (!string.IsNullOrWhiteSpace(item._Reserve._unit_acc_no))
            {
                item._SelectCustomer.CustomerType = "2";
                item._SelectCustomer.CustomerCode = item._Reserve._unit_acc_no;
                item._SelectCustomer.CustormerName = UserConnect.SearchUProtocolUnit(new TUProtocolUnit { _archives_no = item._Reserve._unit_acc_no }).First()._name ;
            }
            else if (!string.IsNullOrWhiteSpace(item._Reserve._medi_code))
            {
                item._SelectCustomer.CustomerType = "3";
                item._SelectCustomer.CustomerCode = item._Reserve._medi_code;
                item._SelectCustomer.CustormerName = UserConnect.SearchUMedi(new TUMedi { _medi_code = item._Reserve._medi_code }).First()._medi_name;
            }

            #region//保存原来的标准代码
            //保存原来的标准代码
            if (item._Reserve._standard_type.Equals("1"))
            {
                // Standard type "1" reads hotel standards; the first hit becomes the selection and
                // every hit becomes a choice. Types other than "1", "2" and "3" leave the standard
                // data untouched.
                item.NormalStandard = true;
                var standards = HotelConnect.SearchHStandard(new THStandard(){_standard_code=item._Reserve._standard});
                if (standards.Any())
                {
                    item._SelectStandard.StandardCode = standards.First()._standard_code;
                    item._SelectStandard.StandardName = standards.First()._standard_name;
                }
                // Clearing before adding keeps choices from a previous call from piling up in
                // CheckInStandardObc.
                item.CheckInStandardObc.Clear();
                foreach (var standard in standards)
                {
                    CheckInStandard check = new CheckInStandard()
                    {
                        StandardCode = standard._standard_code,
                        StandardName = standard._standard_name,
                        OutTime = standard._out_time
                    };
                    item.CheckInStandardObc.Add(check);
                }
            }
            else if (item._Reserve._standard_type.Equals("2"))
            {
                // Type "2" sets HourStandard and reads SearchRSpecialRoom by plan code, using
                // _planname and _out_time for each choice.
                item.HourStandard = true;
                var reslist = RoomConnect.SearchRSpecialRoom(new TRSpecialRoom {_plan_code = item._Reserve._standard });
                if (reslist.Any())
                {
                    item._SelectStandard.StandardCode = reslist.First()._plan_code;
                    item._SelectStandard.StandardName = reslist.First()._planname;
                }
                item.CheckInStandardObc.Clear();
                foreach (var rs in reslist)
                {
                    CheckInStandard check = new CheckInStandard()
                    {
                        StandardCode = rs._plan_code,
                        StandardName = rs._planname,
                        OutTime = rs._out_time
                    };
                    item.CheckInStandardObc.Add(check);
                }
            }
            else if (item._Reserve._standard_type.Equals("3"))
            {
                // Type "3" sets PreferentialStandard and reads SearchRHourRoom by _z_code; the
                // choice's OutTime comes from _end_time here, not _out_time.
                item.PreferentialStandard = true;
                var reslist = RoomConnect.SearchRHourRoom(new TRHourRoom {_z_code = item._Reserve._standard });
                if (reslist.Any())
                {
                    item._SelectStandard.StandardCode = reslist.First()._z_code;
                    item._SelectStandard.StandardName = reslist.First()._z_name;
                }
                item.CheckInStandardObc.Clear();
                foreach (var rs in reslist)
                {
                    CheckInStandard check = new CheckInStandard()
                    {
                        StandardCode = rs._z_code,
                        StandardName = rs._z_name,
                        OutTime = rs._end_time
                    };
                    item.CheckInStandardObc.Add(check);
                }
            }
            #endregion

            #region//保存原来选择的房晶类型
            // Replaces the room list built by the loader with a fresh query, so edits made to the
            // old list objects are not carried over.
            item._ReserveRoomList = UserConnect.SelectDestineRoom(new TUReserve { _order_no = item._Reserve._order_no });
            foreach (var model in item._ReserveRoomList)
            {
                // _is_handprice 1 selects one plan constant; any other value, including 0, selects
                // the other.
                model._SelectHousePlan = model._ReserveRoom._is_handprice == 1 ? Constants.FJFASGFJ : Constants.FJFASK;
            }
            #endregion

        }

        /// <summary>
        /// 取消预定.
        /// </summary>
        /// <param name="destine">总预定信息.</param>
        public void CanCelDestine(DestineManagementBusModel destine, string RZZT)
        {
            // The new state is written to the in-memory reservation before the update, so it stays
            // changed even if the service does not report success.
            destine._Reserve._state = RZZT;
            if (UserConnect.UpdateUReserve(destine._Reserve).Equals(Constants.SUCCESS))
            {
                // Room rows are only updated after the reservation update succeeds; each room gets
                // the same state code.
                foreach (ResserveRoomModel res in destine._ReserveRoomList)
                {
                    res._ReserveRoom._state = RZZT;
                    // A failing room update does not stop the loop; only rooms that update
                    // successfully have their room state display refreshed.
                    if (UserConnect.UpdateUReserveRoom(res._ReserveRoom).Equals(Constants.SUCCESS))
                    {
                        Common.MessageEx.RefreshRoomStateEx(res._ReserveRoom._room_code);
                    }
                }
            }
        }

        /// <summary>
        /// 改变单据为未到.
        /// </summary>
        public void ChangedStateNoShow(DestineManagementBusModel destine)
        {
            // Opens a modal NoShow window for the reservation and returns only after it closes;
            // the list is not reloaded from here.
            var noshowwindow = new NoShow(destine);
            noshowwindow.ShowDialog();

        }

        /// <summary>
        /// 删除预定信息.
        /// </summary>
        public void DeleteReserveRoom(ResserveRoomModel item)
        {
            
        }



        public void SaveReservation(DestineManagementBusModel destine)
        {
          
        }
       
    }
}
