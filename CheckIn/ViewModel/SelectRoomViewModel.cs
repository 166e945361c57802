/*
 * Loads the rooms of one hotel for selection, grouped into one entry per floor under its building,
 * and tracks which rooms the user ticks. The constructor looks up the requested room type and then
 * runs Init. Init fetches buildings and all orders, gets the candidate rooms from FilterRoom or
 * RoomConnect.FilterRoom, and wraps each room in a RoomClient whose PropertyChanged feeds
 * roomClient_PropertyChanged. That handler keeps SelectRoomClientObc, the per-type summary in
 * ShowSelectRoomObc, SumCount and CanOk in step. Assigning RoomType applies collection-view
 * filters that hide rooms and floors of other types.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Common;
using Common.ViewModelBase;
using Microsoft.Practices.Prism.Commands;
using Model;
using Model.RoomService;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;
using System.Windows;
using System.Windows.Data;

namespace CheckIn.ViewModel
{
    public class SelectRoomViewModel : BaseViewModel
    {
        /// <summary>
        /// Every order returned by a search with an empty TUOrder. Init fills it before calling
        /// FilterRoom, which reads it to exclude rooms, so that order of steps must be kept.
        /// </summary>
        private List<TUOrder> getOrderList = new List<TUOrder>();

        /// <summary>
        /// Selection parameters for this dialog; FilterRoom may write BookTime back into it when
        /// booking without a start time.
        /// </summary>
        private SelectRoomPar _par;
        public SelectRoomViewModel(SelectRoomPar par)
        {
            _par = par;
            // Only the room type matching both the requested code and the hotel is searched, and
            // the result goes to RoomTypes; RoomType itself keeps its default instance and is
            // filled in by Init.
            TRRoomType rtc = new TRRoomType();
            rtc._room_type_code = par.Roomtype_code;
            rtc._hotel_code = par.HotelCode;
            var roomType = RoomConnect.SearchRRoomType(rtc);
            RoomTypes = roomType.ToList();
            Init();
        }

        /// <summary>
        /// Set while the single-selection loop unchecks other rooms, so the nested PropertyChanged
        /// calls that loop triggers skip the loop.
        /// </summary>
        private bool _isChanged;
        private List<TRRoomType> _roomTypes;
        private ObservableCollection<RoomByType> _roomByTypeList;
        private bool _canOk;
        private ObservableCollection<RoomClient> _selectRoomClientObc;
        private ObservableCollection<ShowSelectRoom> _showSelectRoomObc;
        private int _sumCount;
        private TRRoomType _roomType = new TRRoomType();


        /// <summary>
        /// Rebuilds RoomByTypeList from scratch: one RoomByType per floor that has at least one
        /// candidate room.
        /// </summary>
        private void Init()
        {
            var buildings = RoomConnect.SearchRBuilding(new TRBuilding { _hotel_code = _par.HotelCode });
            var room = new TRRoom();
            if (RoomType != null)
            {
                // Writes the requested type code into the existing RoomType instance without going
                // through the setter, so no filters are applied here; FilterRoom and
                // RoomConnect.FilterRoom read this code.
                RoomType._room_type_code = _par.Roomtype_code;
                if (!string.IsNullOrWhiteSpace(RoomType._room_type_code))
                {
                    room._room_type_code = RoomType._room_type_code;
                }
            }
            getOrderList = UserConnect.SearchUOrder(new TUOrder()).ToList();

            TRRoom[] rooms;
            // Without a booking time the local FilterRoom decides availability; with one, the
            // server-side filter covers the stay from BookTime to BookTime plus Days. Days must
            // have a value in that case, otherwise Value throws InvalidOperationException.
            if (!_par.BookTime.HasValue)
            {
                rooms = FilterRoom();
            }
            else
            {
                DateTime start = _par.BookTime.Value;
                DateTime end = _par.BookTime.Value.AddDays(_par.Days.Value);
                RoomType._hotel_code = _par.HotelCode;
                rooms = RoomConnect.FilterRoom(start, end, RoomType, _par.SelectRoomType);
            }

            // Entries whose parent code is "0" are buildings; every other entry is a floor whose
            // parent code is a building code. A floor whose parent matches no building is never
            // shown.
            var floors = buildings.Where(x => x._parent_code == "0").ToList();
            //组装数据
            var layers = buildings.Where(x => x._parent_code != "0").ToList();
            RoomByTypeList.Clear();
            foreach (var build in floors)
            {
                string buildingCode = build._code;
                foreach (var layer in layers)
                {
                    string layerCode = layer._code;
                    if (layer._parent_code == build._code)
                    {
                        var roomByType = new RoomByType();
                        // The building title is set only when no entry for that building is in the
                        // list yet. Empty floors are never added, so the title lands on the first
                        // floor that has rooms.
                        if (RoomByTypeList.Where(x => x.Buliding == build._title).Count() <= 0)
                        {
                            roomByType.Buliding = build._title;
                        }
                        roomByType.Layer = layer._title;
                        // Rooms are matched to the floor by both building code and floor code.
                        var roomsByLayer = rooms.Where(x => x._building == buildingCode && x._floor == layerCode).ToList();
                        roomByType.RoomList = new List<RoomClient>();
                        foreach (var trRoom in roomsByLayer)
                        {
                            var roomClient = new RoomClient();
                            roomClient.PropertyChanged += roomClient_PropertyChanged;
                            roomClient.Room = trRoom;
                            // For occupied rooms (OC or OD) the order with the latest due
                            // check-out time decides the state. Example: a due check-out of today
                            // or earlier turns the state into YL; a due date of tomorrow keeps the
                            // room's own state code.
                            if (trRoom._room_state_code == Constants.OC || trRoom._room_state_code == Constants.OD)
                            {
                                var dueOrder = getOrderList.Where(cc => cc._room_code == trRoom._room_code && cc._due_check_out_time.HasValue).OrderByDescending(cc => cc._due_check_out_time.Value).FirstOrDefault();
                                if (dueOrder != null && dueOrder._due_check_out_time.Value.Date <= DateTime.Now.Date)
                                {
                                    roomClient.RState = Constants.YL;
                                }
                                else
                                {
                                    roomClient.RState = trRoom._room_state_code;
                                }
                            }
                            else
                            {
                                roomClient.RState = trRoom._room_state_code;
                            }
                            // Outside booking mode, VD rooms stay in the list but are marked not
                            // enabled.
                            if (!_par.IsBook && trRoom._room_state_code == Common.Constants.VD)
                            {
                                roomClient.IsEnabled = false;
                            }
                            roomByType.RoomList.Add(roomClient);
                        }
                        // Floors with no candidate rooms are left out, which also keeps building
                        // titles from being lost on them.
                        if (roomByType.RoomList.Any())
                        {
                            RoomByTypeList.Add(roomByType);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the candidate room list when no booking time is given. It asks the server for
        /// published rooms of the hotel and type, then removes rooms in a fixed order:
        /// _par.RoomCode, rooms tied to certain orders, and, when booking, reserved rooms.
        /// </summary>
        private TRRoom[] FilterRoom()
        {
            var room = new TRRoom();
            if (RoomType != null && !string.IsNullOrWhiteSpace(RoomType._room_type_code))
            {
                room._room_type_code = RoomType._room_type_code;
            }
            // SelectRoomType "1" limits the search to VC and VD state codes, and "2" to OC and OD;
            // they are passed as a quoted, comma-separated list. Any other value applies no state
            // filter.
            if (_par.SelectRoomType == "1")
            {
                room._room_state_inCode = "'" + Constants.VC + "','" + Constants.VD + "'";
            }
            else if (_par.SelectRoomType == "2")
            {
                room._room_state_inCode = "'" + Constants.OC + "','" + Constants.OD + "'";
            }

            room._publish = 1;
            room._hotel_code = _par.HotelCode;
            var rooms = RoomConnect.SearchRRoom(room);
            var roomList = rooms.ToList();
            //排除掉指定的房间
            roomList.Remove(roomList.Find(x => x._room_code == _par.RoomCode));
            rooms = roomList.ToArray();


            // Skipped only when IsLF and IsTeam are both true. IsLF alone selects relations with
            // group mark "2", IsTeam alone group mark "1", and neither selects both marks; every
            // search uses in_state "3".
            if (!_par.IsLF || !_par.IsTeam)
            {
                var orders = new List<TUOrder>();
                var rela = new List<TUOrderRela>();
                if (!_par.IsTeam && _par.IsLF)
                {
                    rela =
                        UserConnect.SearchUOrderRela(new TUOrderRela { _in_state = "3", _group_mark = "2" })
                            .ToList();
                }
                else if (!_par.IsLF && _par.IsTeam)
                {
                    rela =
                        UserConnect.SearchUOrderRela(new TUOrderRela { _in_state = "3", _group_mark = "1" })
                            .ToList();
                }
                else
                {
                    var relaTemp = new TUOrderRela();
                    relaTemp._in_state = "3";
                    rela =
                        UserConnect.SearchUOrderRela(relaTemp)
                            .Where(x => x._group_mark == "1" || x._group_mark == "2")
                            .ToList();
                }
                foreach (TUOrderRela item in rela)
                {
                    TUOrderRela rela1 = item;
                    // The order numbers from the relations are matched against getOrderList, so
                    // orders missing from that list cannot exclude any room.
                    var order = getOrderList.Where(x => rela1 != null && x._order_no == rela1._order_no);
                    orders.AddRange(order);
                }
                var roomLstForLF = rooms.ToList();
                if (getOrderList.Count > 0)
                {
                    // Rooms carrying any order of type "6" or "7" are removed as well. Only the
                    // first room with a matching code is removed per order.
                    var checkInOrders =
                        getOrderList.Where(
                            x => x._order_type == "6" || x._order_type == "7")
                            .ToList();
                    if (checkInOrders.Count > 0)
                    {
                        foreach (var item in checkInOrders)
                        {
                            var row = rooms.Where(x => x._room_code == item._room_code).ToList();
                            if (row.Any())
                            {
                                roomLstForLF.Remove(row[0]);
                            }
                        }
                    }
                }
                foreach (var order in orders)
                {
                    var order1 = order;
                    var row = rooms.Where(x => x._room_code == order1._room_code).ToList();
                    if (row.Any())
                    {
                        roomLstForLF.Remove(row[0]);
                    }
                }
                // roomLstForLF was copied from rooms, so the row[0] references found in rooms are
                // the same objects and Remove finds them.
                rooms = roomLstForLF.ToArray();
            }
            // Booking mode defaults the start to now and the length to one day. Example: Days = 3
            // checks reservations with in-time start, start+1 and start+2, and removes each
            // reserved room from the list.
            if (_par.IsBook)
            {
                int days = 0;
                if (!_par.BookTime.HasValue)
                {
                    _par.BookTime = DateTime.Now;
                }
                days = !_par.Days.HasValue ? 1 : _par.Days.Value;
                DateTime start = _par.BookTime.Value;
                var roomLstFor = rooms.ToList();
                for (int i = 0; i < days; i++)
                {
                    //取预定情况
                    var reserves = UserConnect.SearchUReserve(new TUReserve { _in_time1 = start.AddDays(i) });
                    if (reserves.Count > 0)
                    {
                        foreach (var item in reserves)
                        {
                            var roomItems = UserConnect.SearchUReserveRoom(new TUReserveRoom { _main_order_no = item._order_no });
                            if (roomItems.Count > 0)
                            {
                                foreach (var roomItem in roomItems)
                                {
                                    if (roomItem._ReserveRoom._room_code != null)
                                    {
                                        // FirstOrDefault yields null when the room is already
                                        // gone, so repeated reservations of one room remove it
                                        // once without failing.
                                        roomLstFor.Remove(roomLstFor.Where(r => r._room_code == roomItem._ReserveRoom._room_code).FirstOrDefault());
                                    }
                                }
                            }
                        }
                    }

                }
                rooms = roomLstFor.ToArray();
            }
            return rooms;
        }

        //预定时筛选排除维修计划中的房间
        private TRRoom[] FilterRoom(DateTime StartDate, DateTime EndDate, string selectRoomType)
        {
            List<TRRoom> RoomLists = new List<TRRoom>();
            TRRoom room = new TRRoom();
            if (RoomType != null && !string.IsNullOrWhiteSpace(RoomType._room_type_code))
            {
                room._room_type_code = RoomType._room_type_code;
            }
            room._room_state_inCode = "'" + Constants.VC + "','" + Constants.VD + "'";

            room._publish = 1;
            room._lock_room = 1;
            var rooms = RoomConnect.SearchRRoom(room);//所有空闲的客房
            RoomLists = rooms.ToList();

            if (selectRoomType == "1")
            {
                //加入预离的房间
                var orderSearchPar = new TUOrder { _room_type_code = RoomType._room_type_code };
                var orders = UserConnect.SearchUOrder(orderSearchPar);
                if (orders.Count > 0)
                {
                    // An order qualifies when its due check-out date is on or before the start
                    // date. Its room is fetched again by code, and "(预离)" is appended to the room
                    // number that is shown and later sorted on.
                    var orderShow = orders.Where(order => StartDate.Date >= order._due_check_out_time.Value.Date).ToList();
                    if (orderShow.Count > 0)
                    {
                        foreach (var item in orderShow)
                        {
                            string code = item._room_code;
                            var roomByCode =
                                RoomConnect.SearchRRoom(new TRRoom { _room_code = code });
                            if (roomByCode.Count() > 0)
                            {
                                roomByCode[0]._room_no = roomByCode[0]._room_no + "(预离)";
                                RoomLists.Add(roomByCode[0]);
                            }
                        }
                    }
                }
            }
            // ts.Days counts only whole 24-hour spans, and the loop runs inclusive. Example: 10:00
            // on day 1 to 10:00 on day 4 gives 3, so repair plans are checked for four dates.
            TimeSpan ts = EndDate - StartDate;
            int days = ts.Days;
            for (int i = 0; i <= days; i++)
            {
                var RepairPlans = RoomConnect.SearchRRepairPlan(new TRRepairPlan { _where_time = StartDate.AddDays(i), _state = 2 });
                if (RepairPlans.Count > 0)
                {
                    foreach (var item in RepairPlans)
                    {
                        // The repair room is looked up again with the current type code, so plans
                        // for rooms of another type find nothing and remove nothing.
                        var repairRoom = RoomConnect.SearchRRoom(new TRRoom { _room_code = item._room_code, _room_type_code = RoomType._room_type_code }).ToList();
                        if (repairRoom.Count() > 0 && !string.IsNullOrWhiteSpace(repairRoom[0]._room_code))
                        {
                            var Rooms = RoomLists.Where(x => x._room_code == repairRoom[0]._room_code).ToList();
                            if (Rooms.Count > 0)
                            {
                                foreach (var item1 in Rooms)
                                {
                                    // Rooms is a separate list, so removing from RoomLists while
                                    // iterating it does not disturb the loop. A room added twice
                                    // (vacant plus due to leave) is removed in both copies.
                                    RoomLists.Remove(item1);
                                }
                            }
                        }
                    }
                }
            }

            //取预定情况
            int days1 = (EndDate.Date - StartDate.Date).Days;
            for (int i = 0; i < days1; i++)
            {
                var reserves = UserConnect.SearchUReserve(new TUReserve { _in_time1 = StartDate.Date.AddDays(i), _state = "0" });
                if (reserves.Count > 0)
                {
                    foreach (var item in reserves)
                    {
                        var roomItems = UserConnect.SearchUReserveRoom(new TUReserveRoom { _main_order_no = item._order_no, _state = "0", _roomtype_code = RoomType._room_type_code });
                        if (roomItems.Count > 0)
                        {
                            foreach (var roomItem in roomItems)
                            {
                                if (!string.IsNullOrWhiteSpace(roomItem._ReserveRoom._room_code))
                                {
                                    var reserveRoom = RoomConnect.SearchRRoom(new TRRoom { _room_code = roomItem._ReserveRoom._room_code }).ToList();
                                    if (reserveRoom.Count > 0)
                                    {
                                        var ss = RoomLists.Where(x => x._room_code == reserveRoom[0]._room_code).ToList();
                                        if (ss.Count > 0)
                                        {
                                            foreach (var s in ss)
                                            {
                                                RoomLists.Remove(s);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            //加入排序(按照房间号排序)
            RoomLists.Sort(delegate(TRRoom rlist1, TRRoom rlist2) { return rlist1._room_no.CompareTo(rlist2._room_no); });
            rooms = RoomLists.ToArray();
            return rooms;

        }

        /// <summary>
        /// Reacts only to "IsCheck". It fills the room type name once, enforces single selection
        /// when SelectBoxType is false, updates the selected list, then rebuilds the summary and
        /// CanOk.
        /// </summary>
        void roomClient_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "IsCheck":
                    // The cast assumes the sender is a RoomClient; every subscription in Init is
                    // on one.
                    RoomClient rc = sender as RoomClient;
                    if (string.IsNullOrWhiteSpace(rc.RoomType))
                    {
                        //房型名称
                        var roomtypes = RoomConnect.SearchRRoomType(new TRRoomType { _room_type_code = rc.Room._room_type_code });
                        if (roomtypes.Any())
                        {
                            rc.RoomType = roomtypes[0]._room_type_title;
                            rc.TRoomType = roomtypes[0];
                        }
                    }
                    // Unchecking the others raises this handler again for each of them. Those
                    // nested calls remove those rooms from SelectRoomClientObc before rc is added,
                    // so at most one room stays selected.
                    if (!_isChanged && !_par.SelectBoxType)
                    {
                        _isChanged = true;
                        foreach (RoomByType roomByType in RoomByTypeList)
                        {
                            foreach (RoomClient roomClient in roomByType.RoomList)
                            {
                                    if (roomClient.IsCheck && roomClient != rc)
                                    {
                                        roomClient.IsCheck = false;
                                    }
                            }
                        }
                        _isChanged = false;
                    }
                    // A client that is unchecked and listed is removed; otherwise the client is
                    // appended.
                    if (!rc.IsCheck && SelectRoomClientObc.Contains(rc))
                    {
                        SelectRoomClientObc.Remove(rc);
                    }
                    else
                    {
                        SelectRoomClientObc.Add(rc);

                    }
                    // The summary is rebuilt before CanOk is set, so the confirm flag always
                    // matches the current selection count.
                    InitShow();
                    if (SelectRoomClientObc.Count > 0)
                    {
                        CanOk = true;
                    }
                    else
                    {
                        CanOk = false;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Regroups the selected rooms by room type name from scratch. Example: two rooms of type A
        /// and one of type B give SumCount 3 and entries A with Num 2 and B with Num 1, each
        /// holding its rooms.
        /// </summary>
        private void InitShow()
        {
            SumCount = SelectRoomClientObc.Count;
            ShowSelectRoomObc.Clear();
            foreach (var roomClient in SelectRoomClientObc)
            {
                if (ShowSelectRoomObc.Where(x => x.RoomType == roomClient.RoomType).Count() <= 0)
                {
                    var roomClient1 = new ShowSelectRoom();
                    roomClient1.RoomType = roomClient.RoomType;
                    roomClient1.Num = 1;
                    roomClient1.RoomList.Add(roomClient);
                    ShowSelectRoomObc.Add(roomClient1);
                }
                else
                {
                    var roomClient2 = ShowSelectRoomObc.Where(x => x.RoomType == roomClient.RoomType).First();
                    roomClient2.Num = roomClient2.Num + 1;
                    roomClient2.RoomList.Add(roomClient);
                }
            }
        }

        #region 绑定属性
        public List<TRRoomType> RoomTypes
        {
            get
            {
                // Created on first read, so callers never see null.
                return _roomTypes ?? (_roomTypes = new List<TRRoomType>());
            }
            set
            {
                _roomTypes = value;
                RaisePropertyChanged("RoomTypes");
            }
        }

        /// <summary>
        /// Only assigning a new value applies the filters. Init changes fields of the current
        /// instance without passing through this setter.
        /// </summary>
        public TRRoomType RoomType
        {
            get
            {
                return _roomType;
            }
            set
            {
                _roomType = value;
                RaisePropertyChanged("RoomType");
                foreach (var roomByType in RoomByTypeList)
                {
                    // Each floor's default view shows only rooms whose type code equals
                    // RoomType's. IsHave is true when that view is empty, meaning the floor has no
                    // room of the selected type.
                    ICollectionView cv = CollectionViewSource.GetDefaultView(roomByType.RoomList);
                    cv.Filter = Contains;
                    if (cv.IsEmpty)
                    {
                        roomByType.IsHave = true;
                    }
                    else
                    {
                        roomByType.IsHave = false;
                    }
                }
                ICollectionView roomByTypeView = CollectionViewSource.GetDefaultView(RoomByTypeList);
                // Applied after all IsHave flags are set, so the list view hides exactly the
                // floors marked true.
                roomByTypeView.Filter = ContainsR;
            }
        }
        /// <summary>
        /// Filter for RoomByTypeList's view: keeps a floor only while IsHave is false.
        /// </summary>
        private bool ContainsR(object obj)
        {
            RoomByType roomByType = obj as RoomByType;
            if (roomByType.IsHave)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// Filter for each floor's room view: compares the room's type code with the current
        /// RoomType's code at the time the view refreshes.
        /// </summary>
        public bool Contains(object de)
        {
            RoomClient rs = de as RoomClient;
            return rs.Room._room_type_code == RoomType._room_type_code;
        }

        public ObservableCollection<RoomByType> RoomByTypeList
        {
            get
            {
                // Lazily created, so Init can Clear it on first use without a null check.
                return _roomByTypeList ?? (_roomByTypeList = new ObservableCollection<RoomByType>());
            }
            set
            {
                _roomByTypeList = value;
                RaisePropertyChanged("RoomByTypeList");
            }
        }


        public bool CanOk
        {
            // True whenever SelectRoomClientObc holds at least one room; set by
            // roomClient_PropertyChanged.
            get { return _canOk; }
            set
            {
                _canOk = value;
                RaisePropertyChanged("CanOk");
            }
        }


        public ObservableCollection<RoomClient> SelectRoomClientObc
        {
            // Holds the ticked RoomClient objects in the order they were added; InitShow groups
            // from this list.
            get { return _selectRoomClientObc ?? (_selectRoomClientObc = new ObservableCollection<RoomClient>()); }
            set
            {
                _selectRoomClientObc = value;
                RaisePropertyChanged("SelectRoomClientObc");
            }
        }

        public ObservableCollection<ShowSelectRoom> ShowSelectRoomObc
        {
            get
            {
                // Created on first read; InitShow clears and refills it after every check change.
                if (_showSelectRoomObc == null)
                {
                    _showSelectRoomObc = new ObservableCollection<ShowSelectRoom>();
                }
                return _showSelectRoomObc;
            }
            set
            {
                _showSelectRoomObc = value;
                RaisePropertyChanged("ShowSelectRoomObc");
            }
        }


        public int SumCount
        {
            // Number of selected rooms, copied from SelectRoomClientObc by InitShow.
            get { return _sumCount; }
            set
            {
                _sumCount = value;
                RaisePropertyChanged("SumCount");
            }
        }

        private int needcount;

        /// <summary>
        /// Raises change notification on set; nothing in this class writes it.
        /// </summary>
        public int NeedCount
        {
            get { return needcount; }
            set
            {
                needcount = value;
                RaisePropertyChanged("NeedCount");
            }
        }

        #endregion
    }
}
