/*
 * Drives a room-status board: it loads rooms, the building/floor hierarchy and system constants
 * from service connectors, groups rooms into one RoomStateModel per building and floor, and
 * decorates each room with badges, button flags and permission checks. LatestAllRoomStateList
 * keeps the unfiltered grid from the last full load, and the condition filters and the search
 * rebuild the bound RoomStateList from it, reusing the same room objects. Setting IsBusy to true
 * runs Refresh_Implement on a BackgroundWorker, while single-room updates arrive by messenger and
 * are swapped into both collections on the UI dispatcher. InitializeCondition then recounts rooms
 * and replaces every filter list.
 */
using Common;
using Common.Control;
using Common.Event;
using Common.ViewModelBase;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using log4net;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Unity;
using Model;
using Model.HotelModels;
using Model.HotelService;
using Model.RoomService;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;
using RoomManager.Bussiness;
using RoomManager.ChildWindow;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using TRRoom = Model.RoomService.TRRoom;

namespace RoomManager.ViewModel
{
    public class RoomStateViewModel : BaseViewModel, INotifyPropertyChanged
    {

        #region 属性 && 字段
        /// <summary>
        /// Used by SetRoomMinStateModel and RefreshRoomList to record exceptions that they catch
        /// and do not rethrow.
        /// </summary>
        ILog log = LogManager.GetLogger(typeof(RoomStateViewModel));

        private IUnityContainer _unity;
        private Microsoft.Practices.Prism.Regions.IRegionManager _region;
        private bool _IsBusy;
        /// <summary>
        /// Initial text for the busy indicator, exposed and changed through BusyContent.
        /// </summary>
        private string _BusyContent = Constants.TOOLTIPSLEEP;
        /// <summary>
        /// Backing field for _IsOneLoad; starts true and changes only through that property's
        /// setter.
        /// </summary>
        bool isoneload = true;
        private double _loadwidth;
        /// <summary>
        /// Current tile width, set by SetRoomItemSize. It is copied into each room's RestoredWidth
        /// whenever a tile is reset, and ExecSelectedRoomItemSize divides the grid width by it to
        /// get the column count.
        /// </summary>
        public double SmallRoomItemWidth;

        /// <summary>
        /// Current tile height, set together with SmallRoomItemWidth by SetRoomItemSize and copied
        /// into each room's RestoredHeight on reset.
        /// </summary>
        public double SmallRoomItemHeight;
        private object _Condition;
        #endregion

        #region 构造函数
        /// <summary>
        /// The tile size is set up first, so SmallRoomItemWidth and SmallRoomItemHeight already
        /// hold values before any refresh can use them. The messenger registration ties this
        /// instance to room-level refresh notifications for its whole lifetime.
        /// </summary>
        public RoomStateViewModel(IUnityContainer unity, Microsoft.Practices.Prism.Regions.IRegionManager region)
        {
            InitRoomStateItemSize();
            base.DisPlayName = "房态盘";
            _unity = unity;
            _region = region;
            // The handler casts the notification to GenericMessage<string> and uses its Content as
            // the comma-separated room-code list that RefreshRoomList expects.
            Messenger.Default.Register<NotificationMessage<string>>(this, nm =>
            {
                // Only this exact notification text triggers a refresh; any other
                // NotificationMessage<string> is ignored.
                if (nm.Notification == "刷新房态")
                {
                    // Runs on a separate thread so the service query does not block the sender.
                    // RefreshRoomList marshals its own collection changes to
                    // Application.Current.Dispatcher.
                    System.Threading.Thread t = new System.Threading.Thread(() =>
                    {
                        RefreshRoomList(((GenericMessage<string>)nm).Content);
                    });
                    t.Start();
                }
            }
            );
        }
        #endregion
        #region 方法
        /// <summary>
        /// Restores the tile size from the cache. On first use it stores "大" with the value 480,
        /// then applies whichever label it has to both SelectedRoomItemSize and the tile
        /// dimensions.
        /// </summary>
        private void InitRoomStateItemSize()
        {
            string size;
            if (!CacheHelper.IsContains(casheEnum.cache_RoomItemSize))
            {
                CacheHelper.Add(casheEnum.cache_RoomItemSize, "大", 480);
                size = "大";
            }
            else
            {
                size = CacheHelper.Get<string>(casheEnum.cache_RoomItemSize);
            }
            SelectedRoomItemSize = size;
            SetRoomItemSize(size);
        }
        /// <summary>
        /// Rebuilds the bound grid so it shows only rooms whose _rela_code equals the condition
        /// code, or every room when the code is blank. Rooms are grouped by building and floor
        /// title, because SetRoomMinStateModel has already replaced their codes with titles.
        /// </summary>
        public void SelectTeamHandle(ConditionsModel m)
        {
            ObservableCollection<RoomStateModel> RoomStateList = new ObservableCollection<RoomStateModel>();
            ObservableCollection<RoomMinStateModel> allRoomList = new ObservableCollection<RoomMinStateModel>();
            ObservableCollection<RoomMinStateModel> chooseRoomList = new ObservableCollection<RoomMinStateModel>();

            // Flattens the per-floor lists of the last full load into one list of the same room
            // instances.
            LatestAllRoomStateList.ToList().ForEach(x =>
            {
                x.RModelList.ToList().ForEach(y => { allRoomList.Add(y); });
            });
            if (string.IsNullOrWhiteSpace(m._ConditionCode))
            {
                // Uses the flattened list as is when no condition code is given, so the blank case
                // shows the whole hotel.
                chooseRoomList = allRoomList;
            }
            else
            {
                allRoomList.Where(cc => cc._rela_code == m._ConditionCode).ToList().ForEach(x => { chooseRoomList.Add(x); });
            }

            RoomStateList = new ObservableCollection<RoomStateModel>();
            // Buildings are the entries whose _parent_code is "0"; floors are the entries whose
            // _parent_code equals a building's _code. For example, a building with code B1 and two
            // floors with parent B1 produce two groups.
            IEnumerable<BuildingCategory> build = BuildingCategoryList.Where(b => b._parent_code == "0");
            foreach (BuildingCategory bitem in build)
            {
                if (bitem != null)
                {
                    IEnumerable<BuildingCategory> floors = (BuildingCategoryList.Where(f => f._parent_code == bitem._code));
                    if (floors != null)
                    {
                        foreach (BuildingCategory fitem in floors)
                        {
                            // One group per building/floor pair, carrying the current column count
                            // so the view lays tiles out to match the chosen tile size.
                            RoomStateModel r = new RoomStateModel
                            {
                                BuildingTitle = bitem._title,
                                FloorTitle = fitem._title,
                                _ColumnCount = ColumnCountNow
                            };
                            // Matches on titles, not codes, since the rooms already hold titles in
                            // _building and _floor.
                            List<RoomMinStateModel> rooms = chooseRoomList.Where(rr => rr._building.Equals(bitem._title) && rr._floor.Equals(fitem._title)).ToList();
                            // Floors with no matching rooms are left out of the grid.
                            if (rooms.Count() > 0)
                            {
                                foreach (RoomMinStateModel ritem in rooms)
                                {
                                    // Collapses any expanded tile back to the small state at the
                                    // current size before it is shown again.
                                    RecoverRoomItem(ritem);
                                    r.RModelList.Add(ritem);
                                }
                                RoomStateList.Add(r);
                            }
                        }
                    }
                }
            }
            // Assigns the property rather than editing in place, so one change notification swaps
            // the whole grid.
            this.RoomStateList = RoomStateList;
        }

        /// <summary>
        /// Clears the recent check-in list and refills it with at most 10 orders, newest check-in
        /// first, from an order search whose filter carries a check-in time 15 days before now.
        /// </summary>
        public void RefreshCheckInLog()
        {
            TRRoom search = new TRRoom();
            RoomConnect.SearchRRoom(search);
            // The list is cleared before the query, so a null result leaves it empty rather than
            // stale.
            _CheckInLogList.Clear();
            ObservableCollection<TUOrder> orders = UserConnect.SearchUOrder(new TUOrder { _check_in_time = DateTime.Now.AddDays(-15) });
            // With 25 matching orders, only the 10 with the latest _check_in_time are added.
            if (orders != null)
                foreach (var item in orders.OrderByDescending(o => o._check_in_time).Take(10))
                {
                    _CheckInLogList.Add(item);
                }

        }
        /// <summary>
        /// 后台刷新房态
        /// </summary>
        public void Refresh()
        {
            // Queues IsBusy = true on the calling thread's dispatcher, so it runs after this
            // method returns and after the clear below. Its setter then starts the background full
            // load.
            Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
            {
                this.IsBusy = true;
            }));
            // Empties the bound grid right away, so the board is blank until Refresh_Implement
            // publishes new data.
            RoomStateList.Clear();
        }

        /// <summary>
        /// Performs the full load on the BackgroundWorker thread started by IsBusy. It loads the
        /// constants first, because SetRoomMinStateModel looks up _first_value in them. It then
        /// loads every room and the building list, groups rooms by building and floor code,
        /// decorates each room, and publishes the result.
        /// </summary>
        public void Refresh_Implement()
        {
            try
            {
                ObservableCollection<RoomStateModel> roomStateList = new ObservableCollection<RoomStateModel>();

                // Type "2" constants supply the status entries whose _second_value is matched
                // against "OC", "OO" and "VC", and whose _name InitializeCondition overwrites with
                // counts.
                _hSysConstant = HotelConnect.SearchHSysConstant(new THSysConstant() { _type = "2" });
                // Rooms returned here still carry building and floor codes, which is why the
                // grouping below compares against _code.
                ObservableCollection<RoomMinStateModel> allRoomsItemLits = RoomConnect.QueryRoomOrder(new TRRoom());
                BuildingCategoryList = RoomConnect.SearchRBuilding(new TRBuilding());
                // Buildings are the entries whose parent code is "0"; their floors are the entries
                // whose parent code is the building's code.
                IEnumerable<BuildingCategory> build = BuildingCategoryList.Where(b => b._parent_code == "0");
                foreach (BuildingCategory bitem in build)
                {
                    if (bitem != null)
                    {
                        IEnumerable<BuildingCategory> floors = (BuildingCategoryList.Where(f => f._parent_code == bitem._code));
                        if (floors != null)
                        {
                            foreach (BuildingCategory fitem in floors)
                            {
                                RoomStateModel r = new RoomStateModel
                                {
                                    BuildingTitle = bitem._title,
                                    FloorTitle = fitem._title,
                                    _ColumnCount = ColumnCountNow
                                };
                                // Room numbers are ordered as strings, so "1001" sorts before
                                // "201".
                                List<RoomMinStateModel> rooms = allRoomsItemLits.Where(rr => rr._building.Equals(bitem._code) && rr._floor.Equals(fitem._code)).OrderBy(p => p._room_no).ToList();

                                if (rooms.Count() > 0)
                                {
                                    foreach (RoomMinStateModel ritem in rooms)
                                    {
                                        // Decorates the room and turns its _building and _floor
                                        // codes into titles. Every later filter relies on those
                                        // titles.
                                        SetRoomMinStateModel(bitem, fitem, ritem);
                                        r.RModelList.Add(ritem);
                                    }
                                    roomStateList.Add(r);
                                }
                            }
                        }
                    }
                }

                // Assigned on the worker thread, before the UI update. Filters, the search and
                // InitializeCondition all start from this unfiltered copy.
                this.LatestAllRoomStateList = roomStateList; //原始数据
                // BeginInvoke lets the worker finish without waiting. InitializeCondition then
                // runs on the UI thread, where its own Dispatcher.Invoke calls execute inline.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    this.RoomStateList = roomStateList;  //绑定数据
                    InitializeCondition();
                }));
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Decorates one room for the small tile. It builds a fresh badge list from the room's
        /// flags, replaces building and floor codes with titles, and resets size and visibility
        /// unless isAutoRefresh is set. It maps the state code to a display value, then clears
        /// action flags for reservations, locks, service state and missing permissions. Any
        /// exception is logged and the remaining steps are skipped. For example, a null bitem stops
        /// the method at the title assignment, before ImageList is set.
        /// </summary>
        private void SetRoomMinStateModel(BuildingCategory bitem, BuildingCategory fitem, RoomMinStateModel ritem, bool isAutoRefresh = false)
        {
            try
            {
                bool isYuding = false;
                ObservableCollection<ImageTemplateModel> imagelist = new ObservableCollection<ImageTemplateModel>();
                // Any _yyd other than "0", null included, adds the reservation badge and later
                // disables check-in.
                if (ritem._yyd != "0")
                {
                    imagelist.Add(new ImageTemplateModel() { ImageSource = "预" });
                    isYuding = true;
                }
                if (ritem._due_check_out_time == "1")
                {
                    imagelist.Add(new ImageTemplateModel() { ImageSource = "预离" });
                }
                // _Balance is compared with two constants; a room gets at most one of the two
                // balance badges.
                if (ritem._Balance == Constants.YEZT2)
                {
                    imagelist.Add(new ImageTemplateModel() { ImageSource = "警告" });
                }
                if (ritem._Balance == Constants.YEZT3)
                {
                    imagelist.Add(new ImageTemplateModel() { ImageSource = "欠费" });
                }

                if (ritem._lease > 0)
                {
                    imagelist.Add(new ImageTemplateModel() { ImageSource = "租" });
                }

                if (ritem._lock_room == "1")
                {
                    imagelist.Add(new ImageTemplateModel() { ImageSource = "锁房" });
                }

                if (ritem._room_manage_state == "1")
                {
                    imagelist.Add(new ImageTemplateModel() { ImageSource = "房管" });
                }

                // The cleaning badge is added for both the OD and the VD state codes.
                if (ritem._room_state_code == Constants.OD || ritem._room_state_code == Constants.VD)
                {
                    imagelist.Add(new ImageTemplateModel() { ImageSource = "打扫" });
                }

                // After these two lines, _building and _floor hold titles. Grouping, filtering and
                // condition counting all compare titles, so rooms that skip this step do not
                // appear in any grid.
                ritem._building = bitem._title;
                ritem._floor = fitem._title;

                // Every call in this class uses the default false, so the tile is always collapsed
                // to the current small size here.
                if (!isAutoRefresh)
                {
                    ritem.RestoredWidth = SmallRoomItemWidth;
                    ritem.RestoredHeight = SmallRoomItemHeight;
                    ritem.Not_Lived_Visibility = false;
                    ritem.Lived_Visibility = false;
                    ritem.MinState_Visibility = true;
                }
                ritem.ImageList = imagelist;
                // OC and OD share the "OC" entry and OO has its own; every other code, VD
                // included, uses "VC". If no entry matches, FirstOrDefault returns null and the
                // member read throws, which is caught below.
                if (ritem._room_state_code == Constants.OC || ritem._room_state_code == Constants.OD)
                {
                    ritem._first_value = _hSysConstant.FirstOrDefault(sys => sys._second_value == "OC")._first_value;
                }
                else if (ritem._room_state_code == Constants.OO)
                {
                    ritem._first_value = _hSysConstant.FirstOrDefault(sys => sys._second_value == "OO")._first_value;
                }
                else
                {
                    ritem._first_value = _hSysConstant.FirstOrDefault(sys => sys._second_value == "VC")._first_value;
                }

                // These checks only ever clear CheckInEnable and never set it to true.
                if (isYuding)
                {
                    ritem.CheckInEnable = false;
                }
                if (ritem._lock_room == "1")
                {
                    ritem.CheckInEnable = false;
                }

                // The waiting and in-progress service states both enable the checked-OK button and
                // disable the check-room button. "ROOM_CHK_OK" disables both, and any other value,
                // null included, enables only check-room.
                if (ritem._room_service_state_code == "ROOM_CHK_WAIT_STATE")
                {
                    ritem.IsChkOkBtnEnable = true;
                    ritem.IsChkRoomBtnEnable = false;
                }
                else if (ritem._room_service_state_code == "ROOM_CHKING_STATE")
                {
                    ritem.IsChkOkBtnEnable = true;
                    ritem.IsChkRoomBtnEnable = false;
                }
                else if (ritem._room_service_state_code == "ROOM_CHK_OK")
                {
                    ritem.IsChkOkBtnEnable = false;
                    ritem.IsChkRoomBtnEnable = false;
                }
                else
                {
                    ritem.IsChkOkBtnEnable = false;
                    ritem.IsChkRoomBtnEnable = true;
                }
                // Each permission check can only clear a flag, so a flag ends up true only if the
                // model already had it true and the role grants the permission.
                if (!Common.User.VerifyRolePerm(Constants.TSQX0006))
                {
                    ritem.CheckInEnable = false;
                }
                if (!Common.User.VerifyRolePerm(Constants.TSQX0011))
                {
                    ritem.ChangeRoomStausEnable = false;
                }
                if (!Common.User.VerifyRolePerm(Constants.TSQX0009))
                {
                    ritem.LfEnable = false;
                }
                if (!Common.User.VerifyRolePerm(Constants.TSQX0007))
                {
                    ritem.ContinueLiveEnable = false;
                }
                if (!Common.User.VerifyRolePerm(Constants.TSQX0008))
                {
                    ritem.ChangRoomEnable = false;
                }
                if (!Common.User.VerifyRolePerm(Constants.TSQX0012))
                {
                    ritem.SetRoomManagerEnable = false;
                }
            }
            catch (Exception e)
            {
                log.Error(e.Message, e);
            }
        }

        /// <summary>
        /// Reloads the rooms named in a comma-separated list and swaps the new objects into both
        /// grids. A list with more than one element goes to the service unchanged, quotes included,
        /// as _in_room_code. A single element has its single quotes removed and is sent as
        /// _room_code. For example, "'A1','A2'" is queried as is, while "'A1'" becomes "A1". Errors
        /// are logged, not rethrown.
        /// </summary>
        public void RefreshRoomList(string roomCodeListStr)
        {
            try
            {
                // A blank or null list does nothing.
                if (string.IsNullOrWhiteSpace(roomCodeListStr))
                {
                    return;
                }
                List<RoomMinStateModel> rooms = new List<RoomMinStateModel>();
                string[] array = roomCodeListStr.Split(',');
                if (array.Count() > 1)
                {
                    rooms = RoomConnect.QueryRoomOrder(new TRRoom() { _in_room_code = roomCodeListStr }).ToList();
                }
                else if (array.Count() == 1)
                {
                    string room = roomCodeListStr.Replace("'", "");
                    rooms = RoomConnect.QueryRoomOrder(new TRRoom() { _room_code = room }).ToList();
                }
                else
                {
                    return;
                }
                // Reloads the building list because the new rooms carry building and floor codes
                // that must be resolved to entries here.
                BuildingCategoryList = RoomConnect.SearchRBuilding(new TRBuilding());
                int index = 0;
                foreach (RoomMinStateModel roomNew in rooms)
                {
                    if (roomNew != null)
                    {
                        // Looks up the building and floor by code. A code with no entry yields
                        // null, and SetRoomMinStateModel then logs the failure and leaves the room
                        // partly decorated.
                        BuildingCategory build = BuildingCategoryList.FirstOrDefault(x => x._code == roomNew._building);
                        BuildingCategory floor = BuildingCategoryList.FirstOrDefault(x => x._code == roomNew._floor);
                        SetRoomMinStateModel(build, floor, roomNew);

                        // 刷新ViewModel 的整个房态盘集合
                        RoomMinStateModel roomtemp = new RoomMinStateModel();
                        bool isContinue = false;
                        // Finds the room in the full grid by _room_code. Only the first match is
                        // replaced. A room not already in the full grid is not added anywhere.
                        foreach (var item in LatestAllRoomStateList)
                        {
                            for (int i = 0; i < item.RModelList.Count; i++)
                            {
                                if (item.RModelList[i]._room_code == roomNew._room_code)
                                {
                                    // Invoke is synchronous, so the captured loop variables i and
                                    // item still hold this iteration's values when the lambda runs
                                    // on the UI thread.
                                    Application.Current.Dispatcher.Invoke(new Action(() =>
                                    {
                                        RoomMinStateModel rroll = roomNew;
                                        //修改 最新数据的（RoomManagerList）
                                        item.RModelList[i] = rroll;
                                        // Scans the bound grid up to three times. Setting j to -1
                                        // on a match ends the loop after the first replacement. A
                                        // room hidden by the current filter is not found, and the
                                        // bound grid is left as it is.
                                        for (int j = 3; j > 0; j--)
                                        {
                                            bool isEnd = false;
                                            foreach (var ite in RoomStateList)
                                            {
                                                for (int t = 0; t < ite.RModelList.Count; t++)
                                                {
                                                    if (ite.RModelList[t]._room_code == roomNew._room_code)
                                                    {
                                                        ite.RModelList[t] = rroll; //修改绑定数据
                                                        isEnd = true;
                                                        j = -1;   //结束循环
                                                        break;
                                                    }
                                                }
                                                if (isEnd)
                                                {
                                                    break;
                                                }

                                            }
                                        }
                                    }

                                   ));
                                    isContinue = true;
                                    break;
                                }
                            }
                            if (isContinue)
                            {
                                break;
                            }
                        }
                    }

                    index++;
                }
                // Recounts all filter conditions from the updated full grid. This runs on the
                // calling thread, with list assignments marshalled inside InitializeCondition.
                InitializeCondition();
            }
            catch (Exception ex)
            {
                log.Error(ex.Message, ex);
            }
        }

        //uc调用房间刷新
        public void RefreshMin(RoomMinStateModel _minstatemodel)
        {
            // Refreshes one tile in place: it queries the room by code and, only when exactly one
            // row comes back, copies the changed fields onto the existing object. The instance
            // therefore stays the same in both grids. It then rebuilds the badge list and
            // reapplies the permission checks.
            ObservableCollection<RoomMinStateModel> items = RoomConnect.QueryRoomOrder(new TRRoom { _room_code = _minstatemodel._room_code });
            if (items.Count == 1)
            {
                _minstatemodel._room_state_code = items.First()._room_state_code;
                _minstatemodel._state = items.First()._state;
                _minstatemodel._name = items.First()._name;
                _minstatemodel._standard_type = items.First()._standard_type;
                _minstatemodel._market_type = items.First()._market_type;

                // VD, VC, OS and YD all use the "VC" entry, OC and OD use "OC", and OO uses "OO".
                // Any other code leaves _first_value unchanged.
                if (_minstatemodel._room_state_code.Equals(Constants.VD) || _minstatemodel._room_state_code.Equals(Constants.VC) || _minstatemodel._room_state_code.Equals(Constants.OS) || _minstatemodel._room_state_code.Equals(Constants.YD))
                {
                    _minstatemodel._first_value = _hSysConstant.FirstOrDefault(sys => sys._second_value.Equals("VC"))._first_value;
                }
                else if (_minstatemodel._room_state_code.Equals(Constants.OC) || _minstatemodel._room_state_code.Equals(Constants.OD))
                {
                    _minstatemodel._first_value = _hSysConstant.FirstOrDefault(sys => sys._second_value.Equals("OC"))._first_value;
                }
                else if (_minstatemodel._room_state_code.Equals(Constants.OO))
                {
                    _minstatemodel._first_value = _hSysConstant.FirstOrDefault(sys => sys._second_value.Equals("OO"))._first_value;
                }
                _minstatemodel._yyd = items.First()._yyd;
                _minstatemodel._due_check_out_time = items.First()._due_check_out_time;
                _minstatemodel._Balance = items.First()._Balance;
                _minstatemodel._lease = items.First()._lease;
                _minstatemodel._lock_room = items.First()._lock_room;
                _minstatemodel._room_manage_state = items.First()._room_manage_state;
                _minstatemodel._group_mark = items.First()._group_mark;
                _minstatemodel._name = items.First()._name;
                _minstatemodel._sex = items.First()._sex;


                // A new collection is assigned, so the badges of the refreshed room replace the
                // old ones instead of adding to them.
                _minstatemodel.ImageList = new ObservableCollection<ImageTemplateModel>();
                if (_minstatemodel._yyd != null && !_minstatemodel._yyd.Equals("0"))
                {
                    _minstatemodel.ImageList.Add(new ImageTemplateModel() { ImageSource = "预" });
                }
                if (_minstatemodel._due_check_out_time != null && _minstatemodel._due_check_out_time.Equals("1"))
                {
                    _minstatemodel.ImageList.Add(new ImageTemplateModel() { ImageSource = "预离" });
                }
                // Only one of the two balance badges can be added because of the else-if.
                if (_minstatemodel._Balance != null && _minstatemodel._Balance.Equals(Constants.YEZT2))
                {
                    _minstatemodel.ImageList.Add(new ImageTemplateModel() { ImageSource = "警告" });
                }
                else if (_minstatemodel._Balance != null && _minstatemodel._Balance.Equals(Constants.YEZT3))
                {
                    _minstatemodel.ImageList.Add(new ImageTemplateModel() { ImageSource = "欠费" });
                }
                if (_minstatemodel._lock_room != null && _minstatemodel._lock_room.Equals("1"))
                {
                    _minstatemodel.ImageList.Add(new ImageTemplateModel() { ImageSource = "锁房" });
                }
                if (_minstatemodel._room_manage_state != null && _minstatemodel._room_manage_state.Equals("1"))
                {
                    _minstatemodel.ImageList.Add(new ImageTemplateModel() { ImageSource = "房管" });
                }
                if ((_minstatemodel._room_state_code != null && _minstatemodel._room_state_code.Equals(Constants.OD)) || _minstatemodel._room_state_code.Equals(Constants.VD))
                {
                    _minstatemodel.ImageList.Add(new ImageTemplateModel() { ImageSource = "打扫" });
                }
                // As in SetRoomMinStateModel, these checks only clear action flags and never grant
                // them.
                if (!User.VerifyRolePerm(Constants.TSQX0006))
                {
                    _minstatemodel.CheckInEnable = false;
                }
                if (!User.VerifyRolePerm(Constants.TSQX0011))
                {
                    _minstatemodel.ChangeRoomStausEnable = false;
                }

                if (!User.VerifyRolePerm(Constants.TSQX0009))
                {
                    _minstatemodel.LfEnable = false;
                }
                if (!User.VerifyRolePerm(Constants.TSQX0007))
                {
                    _minstatemodel.ContinueLiveEnable = false;
                }
                if (!User.VerifyRolePerm(Constants.TSQX0008))
                {
                    _minstatemodel.ChangRoomEnable = false;
                }
                if (!User.VerifyRolePerm(Constants.TSQX0012))
                {
                    _minstatemodel.SetRoomManagerEnable = false;
                }
            }
        }

        //uc调用房间刷新
        public void RefreshMedium(RoomMinStateModel _minstatemodel)
        {
            // An OS state disables check-in before the reservation details are loaded.
            if (_minstatemodel._room_state_code.Equals(Constants.OS))
            {
                _minstatemodel.CheckInEnable = false;
            }

            // Builds the medium detail panel from the room's reservation info. It sets
            // _yvisibility, builds feature tags, attaches the model to the room, then sets button
            // flags by state code.
            RoomMediumStateModel item = RoomConnect.QueryRoomReserveInfo(new TRRoom { _room_code = _minstatemodel._room_code });
            // The reservation block is shown when either the name or the mobile number is
            // non-blank.
            if (!string.IsNullOrWhiteSpace(item._name) || !string.IsNullOrWhiteSpace(item._mobile))
            {
                item._yvisibility = true;
            }
            else
            {
                item._yvisibility = false;
            }
            // The orientation tag is always the first tag, even when _toward is empty. The next
            // tags follow in order for road "0" and for window, quiet and smokeless "1".
            item.RoomInfoList.Add(new RoomInfoTemplateModel() { RoomInfo = item._toward });
            if (item._road == "0")
            {
                item.RoomInfoList.Add(new RoomInfoTemplateModel() { RoomInfo = "不靠马路" });
            }
            if (item._window == "1")
            {
                item.RoomInfoList.Add(new RoomInfoTemplateModel() { RoomInfo = "有窗" });
            }
            if (item._quiet == "1")
            {
                item.RoomInfoList.Add(new RoomInfoTemplateModel() { RoomInfo = "安静" });
            }
            if (item._smokeless == "1")
            {
                item.RoomInfoList.Add(new RoomInfoTemplateModel() { RoomInfo = "无烟房" });
            }
            _minstatemodel.MediumStateModel = item;
            #region 给按钮Enable赋值
            RoomMediumStateModel _mediummodel = _minstatemodel.MediumStateModel;
            // Compares literal codes, not Constants. Only "VC", "VD" and "OO" set flags; any other
            // state keeps the defaults of the freshly queried model.
            switch (_minstatemodel._room_state_code)
            {
                case "VC":
                    _mediummodel.IsCheckinBtn = true;
                    _mediummodel.IsLockBtn = true;
                    _mediummodel.IsNeatBtn = false;
                    _mediummodel.IsMaintainBtn = false;
                    _mediummodel.IsAvailableBtn = false;
                    _mediummodel.IsRemarkBtn = false;
                    _mediummodel.IsOtherBtn = true;
                    _mediummodel.IsLockBtn_Other = false;
                    _mediummodel.IsReserveBtn = true;
                    _mediummodel.IsMakeCard = true;
                    _mediummodel.IsMaintainBtn_Other = true;
                    _mediummodel.IsRemarkBtn_Other = true;
                    _mediummodel.IsDirtyBtn_Other = true;
                    _mediummodel.IsAvailableBtn_Other = false;
                    // A locked vacant room swaps lock for make-available and disables the other
                    // maintenance action and reservation.
                    if (_minstatemodel._lock_room == "1")
                    {
                        _mediummodel.IsLockBtn = false;
                        _mediummodel.IsAvailableBtn = true;
                        _mediummodel.IsMaintainBtn_Other = false;
                        _mediummodel.IsReserveBtn = false;
                    }
                    break;
                case "VD":
                    _mediummodel.IsCheckinBtn = false;
                    _mediummodel.IsLockBtn = false;
                    _mediummodel.IsNeatBtn = true;
                    _mediummodel.IsMaintainBtn = true;
                    _mediummodel.IsAvailableBtn = false;
                    _mediummodel.IsRemarkBtn = false;
                    _mediummodel.IsOtherBtn = true;
                    _mediummodel.IsLockBtn_Other = true;
                    _mediummodel.IsReserveBtn = true;
                    _mediummodel.IsMakeCard = false;
                    _mediummodel.IsMaintainBtn_Other = false;
                    _mediummodel.IsRemarkBtn_Other = true;
                    _mediummodel.IsDirtyBtn_Other = false;
                    _mediummodel.IsAvailableBtn_Other = true;

                    // A locked dirty room also loses the lock, maintenance and reservation actions
                    // while keeping make-available.
                    if (_minstatemodel._lock_room == "1")
                    {
                        _mediummodel.IsLockBtn_Other = false;
                        _mediummodel.IsAvailableBtn_Other = true;
                        _mediummodel.IsMaintainBtn_Other = false;
                        _mediummodel.IsMaintainBtn = false;
                        _mediummodel.IsReserveBtn = false;
                    }
                    break;
                case "OO":
                    _mediummodel.IsCheckinBtn = false;
                    _mediummodel.IsLockBtn = false;
                    _mediummodel.IsNeatBtn = false;
                    _mediummodel.IsMaintainBtn = false;
                    _mediummodel.IsAvailableBtn = true;
                    _mediummodel.IsRemarkBtn = true;
                    _mediummodel.IsOtherBtn = false;
                    break;
                default:

                    break;
            }
            #endregion
        }
        //uc调用房间刷新
        public void RefreshMax(RoomMinStateModel _minstatemodel)
        {
            // Builds the large detail panel. It finds orders for the room, uses the first one's
            // order number to load order details, loads the guest photo and composes the
            // market-type label. It then adds feature tags, applies housekeeping settings and
            // service-state flags, attaches the model, and loads account data.
            ObservableCollection<TUOrder> UserList = UserConnect.SearchUOrder(new TUOrder() { _room_code = _minstatemodel._room_code });
            string order_no = null;
            // Without an order, order_no stays null and the detail query runs with the room code
            // only.
            if (UserList.Count > 0)
            {
                order_no = UserList[0]._order_no;
            }
            RoomMaxStateModel item = RoomConnect.QueryRoomOrderInfo(new TRRoom { _room_code = _minstatemodel._room_code, _order_no = order_no });
            // The photo is loaded only when an order exists, using the first order's archive
            // number.
            if (UserList.Count > 0) ShowImage(UserList[0]._archives_no, item);

            // The label is the market type followed by a detail that depends on which RZSCFL
            // constant matches. For example, a member type with account M01 shows the type text
            // followed by "(M01)". A type that matches none of the four leaves _display unchanged.
            if (!string.IsNullOrWhiteSpace(item._market_type))
            {
                if (item._market_type == Constants.RZSCFL1)
                {
                    item._display = item._market_type + "(" + item._member_acc_no + ")";
                }
                else if (item._market_type == Constants.RZSCFL2)
                {
                    item._display = item._market_type + "(" + item._pu_name + ")";
                }
                else if (item._market_type == Constants.RZSCFL3)
                {
                    item._display = item._market_type + "(" + item._medi_name + ")";
                }
                else if (item._market_type == Constants.RZSCFL4)
                {
                    item._display = item._market_type + "(" + item._name + ")";
                }
            }

            // Same feature tags as the medium panel: orientation first, then road "0" and window,
            // quiet and smokeless "1".
            item.RoomInfoList.Add(new RoomInfoTemplateModel() { RoomInfo = item._toward });
            if (item._road == "0")
            {
                item.RoomInfoList.Add(new RoomInfoTemplateModel() { RoomInfo = "不靠马路" });
            }
            if (item._window == "1")
            {
                item.RoomInfoList.Add(new RoomInfoTemplateModel() { RoomInfo = "有窗" });
            }
            if (item._quiet == "1")
            {
                item.RoomInfoList.Add(new RoomInfoTemplateModel() { RoomInfo = "安静" });
            }
            if (item._smokeless == "1")
            {
                item.RoomInfoList.Add(new RoomInfoTemplateModel() { RoomInfo = "无烟房" });
            }
            // The housekeeping setting shows or hides both check buttons: the one on the room tile
            // and the one on the large panel.
            if (HousekeepSetControl.HousekeepingSet())
            {
                _minstatemodel.ChkOkBtnVisibility = Visibility.Visible;
                item.ChkRoomBtnVisibility = Visibility.Visible;
            }
            else
            {
                _minstatemodel.ChkOkBtnVisibility = Visibility.Collapsed;
                item.ChkRoomBtnVisibility = Visibility.Collapsed;
            }
            // Same state mapping as SetRoomMinStateModel, except that the check-room flag is set
            // on the large panel model instead of the tile.
            if (_minstatemodel._room_service_state_code == "ROOM_CHK_WAIT_STATE")
            {
                _minstatemodel.IsChkOkBtnEnable = true;
                item.IsChkRoomBtnEnable = false;
            }
            else if (_minstatemodel._room_service_state_code == "ROOM_CHKING_STATE")
            {
                _minstatemodel.IsChkOkBtnEnable = true;
                item.IsChkRoomBtnEnable = false;
            }
            else if (_minstatemodel._room_service_state_code == "ROOM_CHK_OK")
            {
                _minstatemodel.IsChkOkBtnEnable = false;
                item.IsChkRoomBtnEnable = false;
            }
            else
            {
                _minstatemodel.IsChkOkBtnEnable = false;
                item.IsChkRoomBtnEnable = true;
            }

            // The price tip below is written through MaxStateModel, which is the same object as
            // item.
            _minstatemodel.MaxStateModel = item;

            // When _is_handprice is "2", the price labels carry the event name, for example
            // "房价活动【X】" and "(X)" for event X.
            if (item._is_handprice == "2")
            {
                _minstatemodel.MaxStateModel.RoomPriceTip = "房价活动【" + item.event_name + "】";
                _minstatemodel.MaxStateModel.RoomPriceInfo = "(" + item.event_name + ")";
            }
            // Loads the order's accounts after the panel is attached, using the panel's _order_no.
            QueryAccountOrder(item);
        }

        /// <summary>
        /// Asks for a refresh of this room, or of all rooms in its group. When isLianFang is set
        /// and _group_mark is "1", every room found under the order number equal to this room's
        /// _rela_code is refreshed together. Otherwise only this room's code is sent.
        /// </summary>
        public void RefreshRoomState(RoomMinStateModel _minstatemodel, bool isLianFang = false)
        {
            if (isLianFang)
            {
                if (_minstatemodel._group_mark == "1")
                {
                    List<string> roomCodes = RoomConnect.QueryRoomOrder(new TRRoom() { _order_no = _minstatemodel._rela_code }).Select(cc => cc._room_code).ToList();
                    MessageEx.RefreshRoomStateEx(roomCodes); //需要刷新的房间
                }
                else
                {
                    MessageEx.RefreshRoomStateEx(_minstatemodel._room_code); //需要刷新的房间
                }
            }
            else
            {
                MessageEx.RefreshRoomStateEx(_minstatemodel._room_code); //需要刷新的房间
            }
        }

        /// <summary>
        /// 显示图像
        /// </summary>
        /// <param name="archivesNo"></param>
        /// <param name="maxItem"></param>
        private void ShowImage(string archivesNo, RoomMaxStateModel maxItem)
        {
            // Loads the guest photo for an archive number and sets it on the large panel. It does
            // nothing if the archive number is blank, no guest matches, or no blob is stored.
            if (!string.IsNullOrWhiteSpace(archivesNo))
            {
                ObservableCollection<TUGuest> gList = UserConnect.SearchUGuest(new TUGuest { _archives_no = archivesNo });
                if (gList.Count > 0)
                {
                    // Reads the blob for the first matching guest; a null _id makes .Value throw.
                    byte[] buffer = HotelConnect.SearchBlobFile("t_u_guest", gList.First()._id.Value, "宾客相片");
                    if (buffer != null)
                    {
                        MemoryStream memStream = new MemoryStream(buffer);
                        memStream.Seek(0, SeekOrigin.Begin);
                        // The BitmapImage is built on the UI thread because the panel property it
                        // is assigned to is bound there.
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            //显示
                            BitmapImage img = new BitmapImage();
                            img.BeginInit();
                            img.StreamSource = memStream.Copy();
                            img.EndInit();
                            maxItem.ImageSource = img;
                        }));
                        // The stream is closed only after the synchronous Invoke has returned, so
                        // the image setup has already read from memStream.Copy().
                        memStream.Close();
                    }
                }
            }
        }


        //uc调用房间刷新
        public void RefreshMediumFWardRoomState(RoomMinStateModel _minstatemodel)
        {
            // Rebuilds the forward room-state rows on the medium panel. It clears the old rows,
            // queries from now to 14 days ahead, drops the first returned entry, and turns each
            // remaining entry's Content items into one row of cells.
            _minstatemodel.MediumStateModel._WardRoomStates.Clear();
            DateTime weekTime = DateTime.Now.AddDays(14);
            ObservableCollection<FWardRoomState> WardRoomStates = UserConnect.SelectFwardRoomStateByRoomCode(weekTime, new Model.RoomService.TRRoom() { _room_code = _minstatemodel._room_code });
            // A null or empty result leaves the rows cleared.
            if (WardRoomStates == null || WardRoomStates.Count == 0)
            {
                return;
            }
            // The first entry is removed before building rows, so N returned entries give N−1
            // rows.
            WardRoomStates.RemoveAt(0);
            foreach (var item in WardRoomStates)
            {
                ForWardRoomsModel newrooms = new ForWardRoomsModel();
                foreach (var room in item.Content)
                {
                    newrooms._FwrRooms.Add(new FWRoomModel() { _Content = room });
                }
                _minstatemodel.MediumStateModel._WardRoomStates.Add(newrooms);
            }
        }

        //uc调用房间刷新
        public void RefreshMaxFWardRoomState(RoomMinStateModel _minstatemodel)
        {
            // Same as the medium version, but the rows go to the large panel: cleared, queried 14
            // days ahead, first entry dropped, one row per remaining entry.
            _minstatemodel.MaxStateModel._WardRoomStates.Clear();
            DateTime weekTime = DateTime.Now.AddDays(14);
            ObservableCollection<FWardRoomState> WardRoomStates = UserConnect.SelectFwardRoomStateByRoomCode(weekTime, new Model.RoomService.TRRoom() { _room_code = _minstatemodel._room_code });
            if (WardRoomStates == null || WardRoomStates.Count == 0)
            {
                return;
            }
            WardRoomStates.RemoveAt(0);
            foreach (var item in WardRoomStates)
            {
                ForWardRoomsModel newrooms = new ForWardRoomsModel();
                foreach (var room in item.Content)
                {
                    newrooms._FwrRooms.Add(new FWRoomModel() { _Content = room });
                }
                _minstatemodel.MaxStateModel._WardRoomStates.Add(newrooms);
            }
        }


        /// <summary>
        /// Loads orders for the panel's order number and, when any come back, copies the deposit
        /// from the balance query onto the first order. It then selects the order whose number
        /// matches. Exceptions are written to the console and swallowed.
        /// </summary>
        public void QueryAccountOrder(RoomMaxStateModel _maxmodel)
        {
            try
            {
                AccountsOrdersList.Clear();
                AccountsOrdersList = new ObservableCollection<AccountsOrder>();
                // The service result replaces the list. If it is null, the FirstOrDefault below
                // throws, the outer catch prints it, and AccountsOrders keeps its previous value.
                AccountsOrdersList = UserConnect.QueryUOrder(new TUOrder() { _order_no = _maxmodel._order_no });
                if (AccountsOrdersList != null && AccountsOrdersList.Count > 0)
                {
                    //账余额
                    try
                    {
                        THAccounts th = new THAccounts() { _no = AccountsOrdersList[0]._order_no };
                        ThAccountsList = HotelConnect.SelectHAccountsYuee(th);
                        if (ThAccountsList != null && ThAccountsList.Count > 0)
                        {
                            AccountsOrdersList[0].ExistDeposit = ThAccountsList[0].ExistDeposit;
                        }
                    }
                    catch (Exception e1)
                    {
                        System.Console.WriteLine(e1.Message);
                    }
                }
                // If no order matches, the field becomes null and the AccountsOrders getter
                // returns a new empty AccountsOrder instead.
                AccountsOrders = AccountsOrdersList.FirstOrDefault(x => x._order_no == _maxmodel._order_no);
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }
        }

        //uc调用房间刷新
        public void QueryRoomLog_Max(RoomMinStateModel _minstatemodel)
        {
            // Loads the 10 most recent state-log entries for the room number into the large panel.
            _minstatemodel.MaxStateModel.RoomLogList = RoomConnect.SearchRRoomStateLog(new TRRoomStateLog { _room_num = _minstatemodel._room_no, _top_count = 10 });
        }

        //uc调用房间刷新
        public void QueryRoomLog_Medium(RoomMinStateModel _minstatemodel)
        {
            // Same 10-entry state log, loaded into the medium panel.
            _minstatemodel.MediumStateModel.RoomLogList = RoomConnect.SearchRRoomStateLog(new TRRoomStateLog { _room_num = _minstatemodel._room_no, _top_count = 10 });
        }

        /// <summary>
        /// Replaces the large panel's order log with the check-in log for the room's order number.
        /// The list is cleared first, so views bound to the old instance also empty.
        /// </summary>
        public void QueryOrderLog(RoomMinStateModel _minstatemodel)
        {
            _minstatemodel.MaxStateModel.OrderLogList.Clear();
            _minstatemodel.MaxStateModel.OrderLogList = UserConnect.SearchUCheckInLog(new TUCheckInLog { _order_no = _minstatemodel._order_no }, null).List;
        }


        /// <summary>
        /// Locks the room by id and requests a tile refresh only when the update result equals
        /// Constants.SUCCESS.
        /// </summary>
        public void LockRoom(RoomMinStateModel rm)
        {
            TRRoom roomDetail = new TRRoom { _id = rm._id, _lock_room = 1 };
            string result = RoomConnect.UpdateRRoom(roomDetail);
            if (result.Equals(Constants.SUCCESS))
            {
                MessageEx.RefreshRoomStateEx(rm._room_code); //需要刷新的房间
            }
        }

        /// <summary>
        /// For an OO room, finds the first repair plan for the room using _not_state 3, marks it
        /// state 1 with the current user and time, and opens the repair-result dialog modally. If
        /// no plan is found, nothing happens. Any other room is unlocked if _lock_room is "1". No
        /// refresh is requested in either branch.
        /// </summary>
        public void AvailableRoom(RoomMinStateModel rm)
        {
            if (rm._room_state_code == Constants.OO)
            {
                TRRepairPlan plan = RoomConnect.SearchRRepairPlan(new TRRepairPlan { _room_code = rm._room_code, _not_state = 3 }).FirstOrDefault();
                if (plan == null)
                {
                    return;
                }
                plan._state = 1;
                plan._end_op = Common.User.GetUser()._user_id;
                plan._end_time = DateTime.Now;
                RepairResultWnd wnd = new RepairResultWnd(plan, false);
                wnd.Owner = Application.Current.MainWindow;
                wnd.ShowDialog();
            }
            else
            {
                if (rm._lock_room == "1")
                {
                    RoomConnect.UpdateRRoom(new TRRoom() { _id = rm._id, _lock_room = 0 });
                }
            }
        }

        /// <summary>
        /// Writes the new state code for the room and requests a tile refresh only when the result
        /// equals Constants.SUCCESS.
        /// </summary>
        public void ChangedRoomState(RoomMinStateModel rm, string roomstate)
        {
            string oldState = rm._room_state_code;
            TRRoom uproom = new TRRoom { _id = rm._id, _room_state_code = roomstate, _room_code = rm._room_code };
            string result = RoomConnect.UpdateorAddRRoom(uproom);
            if (result.Equals(Constants.SUCCESS))
            {
                MessageEx.RefreshRoomStateEx(rm._room_code); //需要刷新的房间
            }
        }

        //取消联房
        public void CancelAllianceRoom(RoomMinStateModel rm)
        {
            // Takes the first relation row of the room's order. The method returns early when
            // there is none.
            ObservableCollection<TUOrderRela> rs = UserConnect.SearchUOrderRela(new TUOrderRela { _order_no = rm._order_no });
            TUOrderRela rela = rs != null && rs.Count > 0 ? rs.First() : null;
            if (rela == null)
            {
                return;
            }
            // A fresh serial number from the DDGX sequence becomes the new relation code. Clearing
            // _group_mark detaches the order from its group before it is saved and the tile
            // reloaded.
            rela._rela_code = WareHouseConnect.GetSerialNo(Constants.DDGX);
            rela._group_mark = null;
            UserConnect.UpdateUOrderRela(rela);
            RefreshMin(rm);
        }
        #endregion

        #region 属性和字段及通知
        /// <summary>
        /// Only a real change does anything. A false-to-true change starts one BackgroundWorker
        /// running Refresh_Implement, and the worker's completion sets it back to false. Setting
        /// true again while already true therefore never starts a second load.
        /// </summary>
        public bool IsBusy
        {
            get { return _IsBusy; }
            set
            {
                if (_IsBusy != value)
                {
                    _IsBusy = value;
                    RaisePropertyChanged("IsBusy");
                    if (_IsBusy == true)
                    {
                        // A new worker is created for each load, and its handlers are detached
                        // again when it completes.
                        BackgroundWorker worker = new BackgroundWorker();
                        worker.DoWork += new DoWorkEventHandler(OnBackgroundWorkerDoWork);
                        worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnBackgroundWorkerRunWorkerCompleted);
                        worker.RunWorkerAsync();
                    }
                }
            }
        }

        /// <summary>
        /// Runs when Refresh_Implement finishes or throws. It unhooks the handlers and clears
        /// IsBusy, which lets the next Refresh start a new load.
        /// </summary>
        void OnBackgroundWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            worker.DoWork -= OnBackgroundWorkerDoWork;
            worker.RunWorkerCompleted -= OnBackgroundWorkerRunWorkerCompleted;
            this.IsBusy = false;
        }
        /// <summary>
        /// Runs on a thread-pool thread, so Refresh_Implement must marshal any UI-bound changes
        /// itself.
        /// </summary>
        void OnBackgroundWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            Refresh_Implement();
        }

        public string BusyContent
        {
            get { return _BusyContent; }
            set
            {
                _BusyContent = value;
                this.RaisePropertyChanged("BusyContent");
            }
        }
        #region 
        /// <summary>
        /// 信息弹窗宽度
        /// </summary>
        public double _LoadWidth
        {
            get
            {
                return _loadwidth;
            }
            set
            {
                _loadwidth = value;
                this.RaisePropertyChanged("_LoadWidth");
            }
        }

        public bool _IsOneLoad
        {
            get
            {
                return isoneload;
            }
            set
            {
                isoneload = value;
                this.RaisePropertyChanged("_IsOneLoad");
            }
        }



        #endregion
        #endregion


        #region 房态盘属性
        /// <summary>
        /// Columns per floor group; the default 6 matches 964 / 150. ExecSelectedRoomItemSize
        /// recomputes it, and each RoomStateModel gets the current value when a grid is built.
        /// </summary>
        private int _ColumnCountNow = 6;
        public int ColumnCountNow
        {
            get { return _ColumnCountNow; }
            set
            {
                _ColumnCountNow = value;
                this.RaisePropertyChanged("ColumnCountNow");
            }
        }

        /// <summary>
        /// The width divided by the tile width to get the column count. It is not updated anywhere
        /// else in this class.
        /// </summary>
        private double _RoomStateGridWidth = 964;
        public double RoomStateGridWidth
        {
            get { return _RoomStateGridWidth; }
            set
            {
                _RoomStateGridWidth = value;
                this.RaisePropertyChanged("RoomStateGridWidth");
            }
        }

        /// <summary>
        /// Size labels offered for selection; SetRoomItemSize maps each one to tile dimensions.
        /// </summary>
        private ObservableCollection<string> _RoomItemSizeList = new ObservableCollection<string>() { "大", "中", "小" };
        public ObservableCollection<string> RoomItemSizeList
        {
            get { return _RoomItemSizeList; }
            set
            {
                _RoomItemSizeList = value;
                this.RaisePropertyChanged("RoomItemSizeList");
            }
        }

        private string _SelectedRoomItemSize = "大";
        public string SelectedRoomItemSize
        {
            get { return _SelectedRoomItemSize; }
            set
            {
                _SelectedRoomItemSize = value;
                this.RaisePropertyChanged("SelectedRoomItemSize");
            }
        }
        /// <summary>
        /// The getter returns a new command on every read.
        /// </summary>
        public DelegateCommand SelectedRoomItemSizeCommand
        {
            get
            {
                return new DelegateCommand(ExecSelectedRoomItemSize, CanExecSelectedRoomItemSize);
            }
        }
        /// <summary>
        /// Applies the chosen tile size. If the cache holds a size, it is replaced by the selection
        /// and the selection is used. Otherwise "大" is applied and nothing is cached. The column
        /// count is recomputed, for example 964 / 75 = 12.85, truncated to 12, and every tile in
        /// the bound grid is collapsed and resized.
        /// </summary>
        private void ExecSelectedRoomItemSize()
        {
            string size = "大";
            if (CacheHelper.IsContains(casheEnum.cache_RoomItemSize))
            {
                CacheHelper.Remove(casheEnum.cache_RoomItemSize);
                CacheHelper.Add(casheEnum.cache_RoomItemSize, SelectedRoomItemSize, 480);
                size = SelectedRoomItemSize;
            }
            SetRoomItemSize(size);
            ColumnCountNow = (int)(RoomStateGridWidth / SmallRoomItemWidth);
            for (int i = 0; i < RoomStateList.Count; i++)
            {
                RoomStateList[i]._ColumnCount = ColumnCountNow;
                ObservableCollection<RoomMinStateModel> modellist = RoomStateList[i].RModelList;
                for (int j = 0; j < modellist.Count; j++)
                {
                    RoomMinStateModel _room = modellist[j];
                    _room.Lived_Visibility = false;
                    _room.Not_Lived_Visibility = false;
                    _room.MinState_Visibility = true;
                    _room.RestoredWidth = SmallRoomItemWidth;
                    _room.RestoredHeight = SmallRoomItemHeight;
                    // Removing and re-inserting at the same index keeps the order and raises
                    // collection notifications, so the view recreates the tile at its new size.
                    modellist.Remove(_room);
                    modellist.Insert(j, _room);
                }
            }
        }

        /// <summary>
        /// "大" gives 150×100, "中" 150×50 and "小" 75×50. Any other value falls back to 150×100.
        /// </summary>
        private void SetRoomItemSize(string size)
        {
            switch (size)
            {
                case "大":
                    SmallRoomItemWidth = 150;
                    SmallRoomItemHeight = 100;
                    break;
                case "中":
                    SmallRoomItemWidth = 150;
                    SmallRoomItemHeight = 50;
                    break;
                case "小":
                    SmallRoomItemWidth = 75;
                    SmallRoomItemHeight = 50;
                    break;
                default:
                    SmallRoomItemWidth = 150;
                    SmallRoomItemHeight = 100;
                    break;
            }
        }
        private bool CanExecSelectedRoomItemSize()
        {
            return true;
        }
        /// <summary>
        /// Occupancy ratio written by InitializeCondition as OC+OD rooms over all rooms. For
        /// example, 30 of 120 gives 0.25, and zero rooms gives NaN through float division.
        /// </summary>
        private float _Rents;
        public float Rents
        {
            get
            {
                return _Rents;
            }
            set
            {
                _Rents = value;
                this.RaisePropertyChanged("Rents");
            }
        }

        /// <summary>
        /// Type "2" status constants. InitializeCondition writes counts into the _name of the
        /// entries at positions 0 to 3 in returned order, so the list must hold at least four
        /// entries.
        /// </summary>
        ObservableCollection<THSysConstant> hsysconstant = new ObservableCollection<THSysConstant>();
        public ObservableCollection<THSysConstant> _hSysConstant
        {
            get { return hsysconstant; }
            set { hsysconstant = value; this.RaisePropertyChanged("_hSysConstant"); }
        }
        #region 今日入住
        /// <summary>
        /// Recent check-in orders, filled by RefreshCheckInLog.
        /// </summary>
        private ObservableCollection<TUOrder> _checkinloglist = new ObservableCollection<TUOrder>();
        public ObservableCollection<TUOrder> _CheckInLogList
        {
            get
            {
                return _checkinloglist;
            }
            set
            {
                _checkinloglist = value;
                this.RaisePropertyChanged("_CheckInLogList");
            }
        }
        #endregion

        #region 获得建筑分类
        /// <summary>
        /// Flat list of buildings and floors. Buildings have parent code "0", and floors have their
        /// building's code as parent.
        /// </summary>
        private ObservableCollection<BuildingCategory> _buildingcategorylist = new ObservableCollection<BuildingCategory>();
        public ObservableCollection<BuildingCategory> BuildingCategoryList
        {
            get { return _buildingcategorylist; }
            set { _buildingcategorylist = value; this.RaisePropertyChanged("BuildingCategoryList"); }
        }
        #endregion

        #region 获得房间状态列表集合
        /// <summary>
        /// The grid bound to the view. It is replaced whole by loads, filters and searches, and
        /// edited in place by RefreshRoomList, RefreshByBuilding and Refresh.
        /// </summary>
        private ObservableCollection<RoomStateModel> _roomstatelist = new ObservableCollection<RoomStateModel>();
        public ObservableCollection<RoomStateModel> RoomStateList
        {
            get
            {
                return _roomstatelist;
            }
            set
            {
                _roomstatelist = value;
                this.RaisePropertyChanged("RoomStateList");
            }
        }
        /// <summary>
        /// Unfiltered grid from the last full load. The filters read their rooms from here, so
        /// after filtering both grids share the same room objects.
        /// </summary>
        private ObservableCollection<RoomStateModel> _LatestAllRoomStateList = new ObservableCollection<RoomStateModel>();
        public ObservableCollection<RoomStateModel> LatestAllRoomStateList
        {
            get { return _LatestAllRoomStateList; }
            set { _LatestAllRoomStateList = value; this.RaisePropertyChanged("OldRoomStateList"); }
        }
        #endregion


        RoomModel _room;
        public RoomModel Room
        {
            get
            {
                if (_room == null)
                {
                    _room = new RoomModel();
                }
                return _room;
            }
            set
            {
                _room = value;
                this.RaisePropertyChanged("Room");
            }
        }
        #endregion


        #region 账务显示属性
        /// <summary>
        /// The getter creates an empty list on first read, so callers never see null from it.
        /// </summary>
        ObservableCollection<AccountsOrder> _accountsOrdersList;
        public ObservableCollection<AccountsOrder> AccountsOrdersList
        {
            get
            {
                if (_accountsOrdersList == null)
                {
                    _accountsOrdersList = new ObservableCollection<AccountsOrder>();
                }
                return _accountsOrdersList;
            }
            set
            {
                _accountsOrdersList = value;
                this.RaisePropertyChanged("AccountsOrdersList");
            }
        }

        private AccountsOrder _accountsOrders;
        /// <summary>
        /// Never null from the getter; an empty AccountsOrder is created when nothing is selected.
        /// </summary>
        public AccountsOrder AccountsOrders
        {
            get
            {
                if (_accountsOrders == null)
                {
                    _accountsOrders = new AccountsOrder();
                }
                return _accountsOrders;
            }
            set
            {
                _accountsOrders = value;
                this.RaisePropertyChanged("AccountsOrders");
            }
        }

        ObservableCollection<Accounts> _thAccounts;
        /// <summary>
        /// 账务余额
        /// </summary>
        public ObservableCollection<Accounts> ThAccountsList
        {
            get
            {
                if (_thAccounts == null)
                {
                    _thAccounts = new ObservableCollection<Accounts>();
                }
                return _thAccounts;
            }
            set
            {
                _thAccounts = value;
                this.RaisePropertyChanged("ThAccountsList");
            }
        }

        #endregion
        #region 房态概况

        #region 条件筛选

        public ICommand CheckConditionCommand
        {
            get
            {
                // The command passes its parameter to CheckConditionHandle, which ignores it and
                // reads the checked conditions instead.
                return new DelegateCommand<object>(CheckConditionHandle);
            }

        }
        /// <summary>
        /// Combines all condition groups. Within a group, checked conditions are joined as a union;
        /// no checks, or all checks, mean every room. The groups are then intersected, so a
        /// building check and a VC check show only VC rooms in that building. The team and union
        /// dropdowns join the intersection, and the grid is rebuilt by building and floor title.
        /// </summary>
        public void CheckConditionHandle(object Condition)
        {
            ObservableCollection<RoomMinStateModel> allRoomList = new ObservableCollection<RoomMinStateModel>();
            LatestAllRoomStateList.ToList().ForEach(x => { x.RModelList.ToList().ForEach(y => { allRoomList.Add(y); }); });
            ObservableCollection<RoomMinStateModel> roomStateRes = new ObservableCollection<RoomMinStateModel>();
            ObservableCollection<RoomMinStateModel> roomTypeRes = new ObservableCollection<RoomMinStateModel>();
            ObservableCollection<RoomMinStateModel> buildingRes = new ObservableCollection<RoomMinStateModel>();
            ObservableCollection<RoomMinStateModel> floorRes = new ObservableCollection<RoomMinStateModel>();
            ObservableCollection<RoomMinStateModel> standardRes = new ObservableCollection<RoomMinStateModel>();
            ObservableCollection<RoomMinStateModel> guestSourceRes = new ObservableCollection<RoomMinStateModel>();
            ObservableCollection<RoomMinStateModel> channelRes = new ObservableCollection<RoomMinStateModel>();
            ObservableCollection<RoomMinStateModel> teamRes = new ObservableCollection<RoomMinStateModel>();
            ObservableCollection<RoomMinStateModel> unionRes = new ObservableCollection<RoomMinStateModel>();

            List<ConditionsModel> selectedBuildingCondition = _BuildingConditions.Where(x => x._IsChecked).ToList();
            List<ConditionsModel> selectedFloorCondition = _FloorConditions.Where(x => x._IsChecked).ToList();
            List<ConditionsModel> selectedRSCondition = _RoomStateConditions.Where(x => x._IsChecked).ToList();
            List<ConditionsModel> selectedRTCondition = _RoomTypeConditions.Where(x => x._IsChecked).ToList();
            List<ConditionsModel> selectedStandardCondition = _StandardConditions.Where(x => x._IsChecked).ToList();
            List<ConditionsModel> selectedGuestSourceCondition = _GuestSourceConditions.Where(x => x._IsChecked).ToList();
            List<ConditionsModel> selectedChannelCondition = _channelConditions.Where(x => x._IsChecked).ToList();


            // Each call fills its own result list from the same allRoomList instances, which lets
            // the intersection below match rooms across groups.
            SetChooseRes("building", buildingRes, allRoomList, selectedBuildingCondition, _BuildingConditions);
            SetChooseRes("floor", floorRes, allRoomList, selectedFloorCondition, _FloorConditions);
            SetChooseRes("roomState", roomStateRes, allRoomList, selectedRSCondition, _RoomStateConditions);
            SetChooseRes("roomType", roomTypeRes, allRoomList, selectedRTCondition, _RoomTypeConditions);
            SetChooseRes("standard", standardRes, allRoomList, selectedStandardCondition, _StandardConditions);
            SetChooseRes("guestSource", guestSourceRes, allRoomList, selectedGuestSourceCondition, _GuestSourceConditions);
            SetChooseRes("channel", channelRes, allRoomList, selectedChannelCondition, _ChannelConditions);
            SetTeamOrUnoinRes(teamRes, allRoomList, _SelectTeam, _TeamObc);
            SetTeamOrUnoinRes(unionRes, allRoomList, _SelectUnion, _UnionObc);

            ObservableCollection<RoomMinStateModel> chooseRoomList = new ObservableCollection<RoomMinStateModel>();

            // Intersect keeps buildingRes order and drops duplicates, so the grid order follows
            // the flattened full grid.
            buildingRes.Intersect(floorRes).Intersect(roomStateRes).Intersect(roomTypeRes).Intersect(standardRes).Intersect(guestSourceRes).Intersect(channelRes).Intersect(teamRes).Intersect(unionRes).ToList().ForEach(x => { chooseRoomList.Add(x); });

            ObservableCollection<RoomStateModel> RoomStateList = new ObservableCollection<RoomStateModel>();
            IEnumerable<BuildingCategory> build = BuildingCategoryList.Where(b => b._parent_code == "0");
            foreach (BuildingCategory bitem in build)
            {
                if (bitem != null)
                {
                    IEnumerable<BuildingCategory> floors = (BuildingCategoryList.Where(f => f._parent_code == bitem._code));
                    if (floors != null)
                    {
                        foreach (BuildingCategory fitem in floors)
                        {
                            RoomStateModel r = new RoomStateModel
                            {
                                BuildingTitle = bitem._title,
                                FloorTitle = fitem._title,
                                _ColumnCount = ColumnCountNow
                            };
                            List<RoomMinStateModel> rooms = chooseRoomList.Where(rr => rr._building.Equals(bitem._title) && rr._floor.Equals(fitem._title)).ToList();
                            if (rooms.Count() > 0)
                            {
                                foreach (RoomMinStateModel ritem in rooms)
                                {
                                    RecoverRoomItem(ritem);
                                    r.RModelList.Add(ritem);
                                }
                                RoomStateList.Add(r);
                            }
                        }
                    }
                }
            }
            this.RoomStateList = RoomStateList;
        }

        /// <summary>
        /// Resets a tile to the small state at the current size and closes its popup.
        /// </summary>
        private void RecoverRoomItem(RoomMinStateModel ritem)
        {
            double width = SmallRoomItemWidth;
            double height = SmallRoomItemHeight;
            ritem.RestoredWidth = width;
            ritem.RestoredHeight = height;
            ritem.Lived_Visibility = false;
            ritem.Not_Lived_Visibility = false;
            ritem.MinState_Visibility = true;
            ritem._IsOpen = false;
        }

        private void SetTeamOrUnoinRes(ObservableCollection<RoomMinStateModel> selectRes, ObservableCollection<RoomMinStateModel> allRoomList, ConditionsModel selectCondition, ObservableCollection<ConditionsModel> allConditions)
        {
            // A null selection, or one equal to the first entry (the "all" entry
            // InitializeCondition puts first), selects every room. Otherwise only rooms whose
            // _rela_code equals the selection's code are selected. Unless the selection is null,
            // allConditions needs at least one entry.
            if (selectCondition == null || selectCondition.Equals(allConditions[0]))
            {
                allRoomList.ToList().ForEach(x =>
                {
                    if (!selectRes.Contains(x))
                    {
                        selectRes.Add(x);
                    }
                });
            }
            else
            {
                List<RoomMinStateModel> ss = new List<RoomMinStateModel>();
                ss = allRoomList.Where(x => x._rela_code == selectCondition._ConditionCode).ToList();
                ss.ForEach(x =>
                {
                    if (!selectRes.Contains(x))
                    {
                        selectRes.Add(x);
                    }
                });
            }
        }



        private void SetChooseRes(string conditionType, ObservableCollection<RoomMinStateModel> chooseRes, ObservableCollection<RoomMinStateModel> allRoomList, List<ConditionsModel> selectedConditions, ObservableCollection<ConditionsModel> allConditions)
        {
            List<RoomMinStateModel> showItems = new List<RoomMinStateModel>();
            // No checks and all checks both mean "no filter" for this group, so every room is
            // added.
            if (selectedConditions.Count() == 0 || selectedConditions.Count() == allConditions.Count)
            {
                allRoomList.ToList().ForEach(x =>
                {
                    if (!chooseRes.Contains(x))
                    {
                        chooseRes.Add(x);
                    }
                });
            }
            else
            {
                // Each checked condition adds its matches; Contains keeps a room from being added
                // twice.
                foreach (var item in selectedConditions)
                {
                    showItems = new List<RoomMinStateModel>();
                    switch (conditionType)
                    {
                        case "building":
                            // Condition titles have the form "title(counts)", so the part before
                            // "(" is the building title. For example, "East(12/4)" matches rooms
                            // whose _building is "East".
                            showItems = allRoomList.Where(x => x._building == item._ConditionTitile.Split('(')[0]).ToList();
                            break;
                        case "floor":
                            // Floor titles are built as building title plus floor title, so rooms
                            // are matched on the same concatenation, for example "East" + "3F" =
                            // "East3F".
                            showItems = allRoomList.Where(x => (x._building + x._floor) == item._ConditionTitile.Split('(')[0]).ToList();
                            break;
                        case "roomState":
                            // Three pseudo-states filter on other fields: "YL" on
                            // _due_check_out_time "1", and "YEZT2"/"YEZT3" on _Balance. Any other
                            // code is compared with _room_state_code.
                            if (item._ConditionCode == "YL")
                            {
                                showItems = allRoomList.Where(x => x._due_check_out_time == "1").ToList();
                            }
                            else if (item._ConditionCode == "YEZT2")
                            {
                                showItems = allRoomList.Where(x => x._Balance == Constants.YEZT2).ToList();
                            }
                            else if (item._ConditionCode == "YEZT3")
                            {
                                showItems = allRoomList.Where(x => x._Balance == Constants.YEZT3).ToList();
                            }
                            else
                            {
                                showItems = allRoomList.Where(x => x._room_state_code == item._ConditionCode).ToList();
                            }
                            break;
                        case "roomType":
                            showItems = allRoomList.Where(x => x._room_type_code == item._ConditionCode).ToList();
                            break;
                        case "standard":
                            showItems = allRoomList.Where(x => x._standard_type == Convert2StdTypeName(item._ConditionCode)).ToList();
                            break;
                        case "guestSource":
                            showItems = allRoomList.Where(x => x._market_type == item._ConditionTitile.Split('(')[0]).ToList();
                            break;
                        case "channel":
                            // Substring match on _order_type. A channel label contained in a
                            // longer label, as the fourth channel's label is in the sixth's, also
                            // matches rooms of the longer one.
                            showItems = allRoomList.Where(x => x._order_type.Contains(item._ConditionTitile.Split('(')[0])).ToList();
                            break;
                        default:
                            break;
                    }
                    showItems.ForEach(x =>
                    {
                        if (!chooseRes.Contains(x))
                        {
                            chooseRes.Add(x);
                        }
                    });
                }
            }
        }
        /// <summary>
        /// Turns a standard condition code into the _standard_type text stored on rooms. "4" maps
        /// to itself, and an unknown code gives null, which matches rooms whose _standard_type is
        /// null.
        /// </summary>
        private string Convert2StdTypeName(string p)
        {
            switch (p)
            {
                case "1":
                    return "正常入住";
                case "2":
                    return "特殊入住";
                case "3":
                    return "钟点房";
                case "4":
                    return "4";
                default:
                    return null;
            }
        }

        public ICommand CheckRoomStateCommand
        {
            get
            {
                return new DelegateCommand<THSysConstant>(CheckRoomStateHandle);
            }

        }

        /// <summary>
        /// Filters by the clicked constant's _second_value: "ALL" shows every room, "VC" shows VC
        /// and VD, "OC" shows OC and OD, and "OO" shows only OO. Any other value produces an empty
        /// grid. The grid is rebuilt by building and floor title.
        /// </summary>
        public void CheckRoomStateHandle(THSysConstant sys)
        {
            ObservableCollection<RoomStateModel> RoomStateList = new ObservableCollection<RoomStateModel>();

            ObservableCollection<RoomMinStateModel> allRoomList = new ObservableCollection<RoomMinStateModel>();
            LatestAllRoomStateList.ToList().ForEach(x => { x.RModelList.ToList().ForEach(y => { allRoomList.Add(y); }); });

            ObservableCollection<RoomMinStateModel> chooseRoomList = new ObservableCollection<RoomMinStateModel>();
            switch (sys._second_value)
            {
                case "ALL":
                    chooseRoomList = allRoomList;
                    break;
                case "VC":
                    allRoomList.ToList().Where(x => (x._room_state_code == Constants.VC) || (x._room_state_code == Constants.VD)).ToList().ForEach(y => { chooseRoomList.Add(y); });
                    break;
                case "OC":
                    allRoomList.ToList().Where(x => x._room_state_code == Constants.OC || x._room_state_code == Constants.OD).ToList().ForEach(y => { chooseRoomList.Add(y); });
                    break;
                case "OO":
                    allRoomList.ToList().Where(x => x._room_state_code == Constants.OO).ToList().ForEach(y => { chooseRoomList.Add(y); });
                    break;
                default:
                    break;
            }
            RoomStateList = new ObservableCollection<RoomStateModel>();
            IEnumerable<BuildingCategory> build = BuildingCategoryList.Where(b => b._parent_code == "0");
            foreach (BuildingCategory bitem in build)
            {
                if (bitem != null)
                {
                    IEnumerable<BuildingCategory> floors = (BuildingCategoryList.Where(f => f._parent_code == bitem._code));
                    if (floors != null)
                    {
                        foreach (BuildingCategory fitem in floors)
                        {
                            RoomStateModel r = new RoomStateModel
                            {
                                BuildingTitle = bitem._title,
                                FloorTitle = fitem._title,
                                _ColumnCount = ColumnCountNow
                            };
                            List<RoomMinStateModel> rooms = chooseRoomList.Where(rr => rr._building.Equals(bitem._title) && rr._floor.Equals(fitem._title)).ToList();
                            if (rooms.Count() > 0)
                            {
                                foreach (RoomMinStateModel ritem in rooms)
                                {
                                    RecoverRoomItem(ritem);
                                    r.RModelList.Add(ritem);
                                }
                                RoomStateList.Add(r);
                            }
                        }
                    }
                }
            }
            this.RoomStateList = RoomStateList;
            // InitializeCondition rebuilds every condition list with nothing checked and resets
            // the team and union selections, so this filter clears all checkbox filters.
            InitializeCondition();
        }
        #endregion

        /// <summary>
        /// Removes, in place, every group whose Title differs from the argument. It iterates over a
        /// snapshot because removing from the ObservableCollection while enumerating it would
        /// throw.
        /// </summary>
        public void RefreshByBuilding(string title)
        {
            foreach (RoomStateModel rs in RoomStateList.ToList())
            {
                if (rs.Title != title)
                {
                    RoomStateList.Remove(rs);
                }
            }
        }

        #endregion

        /// <summary>
        /// 通知店长助手.
        /// </summary>
        public EventHandler<CustomEventArgs> NotfityStoreManagerEvent;
        protected virtual void OnNotfityStoreManagerEvent(CustomEventArgs args)
        {
            // Copying the delegate first means an unsubscribe between the null check and the call
            // cannot cause a null invocation.
            EventHandler<CustomEventArgs> handle = NotfityStoreManagerEvent;
            if (handle != null)
            {
                handle(this, args);
            }
        }

        private void init()
        {

        }
        private void permissiong()
        {

        }

        #region 自己弹窗的弹窗尺寸

        double _FwPopup_medi_Height;
        public double FwPopup_medi_Height
        {
            get { return _FwPopup_medi_Height; }
            set
            {
                _FwPopup_medi_Height = value;
                this.RaisePropertyChanged("FwPopup_medi_Height");
            }
        }

        #endregion



        #region 优化刷新


        #region 初始化Conditions
        /// <summary>
        /// 初始化Conditions
        /// </summary>
        public void InitializeCondition()
        {
            // Recounts everything from the full grid and replaces every filter list. It also
            // writes status totals and the occupancy ratio. Counts are computed on the calling
            // thread, and each list assignment goes through a synchronous Dispatcher.Invoke so
            // notifications are raised on the UI thread. It makes several service calls: room
            // types, teams and reservations.
            ObservableCollection<RoomMinStateModel> allRoomList = new ObservableCollection<RoomMinStateModel>();
            LatestAllRoomStateList.ToList().ForEach(x => { x.RModelList.ToList().ForEach(y => { allRoomList.Add(y); }); });
            int allCount = allRoomList.Count;
            int occupyCount = allRoomList.Where(x => x._room_state_code == Constants.OC || x._room_state_code == Constants.OD).Count();
            // If no full load has filled the constants yet, they are fetched here, since the
            // labels below need them.
            if (_hSysConstant.Count == 0)
            {
                _hSysConstant = HotelConnect.SearchHSysConstant(new THSysConstant() { _type = "2" });
            }
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                // Position-based labels. For example, with 120 rooms, 40 VC/VD, 30 OC/OD and 5 OO,
                // the first four names get 120, 40, 30 and 5.
                _hSysConstant[0]._name = "全部(" + allCount + ")";
                _hSysConstant[1]._name = "空房(" + (allRoomList.Where(x => x._room_state_code == Constants.VC || x._room_state_code == Constants.VD).Count()) + ")";
                _hSysConstant[2]._name = "住人(" + occupyCount + ")";
                _hSysConstant[3]._name = "维修(" + (allRoomList.Where(x => x._room_state_code == Constants.OO).Count()) + ")";
            }));
            Rents = (float)occupyCount / (float)allCount;

            #region 房间状态
            //房间状态
            int vcRoomCount = 0;
            int vdRoomCount = 0;
            int ocRoomCount = 0;
            int odRoomCount = 0;
            int ooRoomCount = 0;
            int ylRoomCount = 0;
            int cyRoomCount = 0;  //催押
            int qkRoomCount = 0;

            vcRoomCount = allRoomList.Where(x => x._room_state_code == Constants.VC).Count();
            vdRoomCount = allRoomList.Where(x => x._room_state_code == Constants.VD).Count();
            ocRoomCount = allRoomList.Where(x => x._room_state_code == Constants.OC).Count();
            odRoomCount = allRoomList.Where(x => x._room_state_code == Constants.OD).Count();
            ooRoomCount = allRoomList.Where(x => x._room_state_code == Constants.OO).Count();
            ylRoomCount = allRoomList.Where(x => x._due_check_out_time == "1").Count();
            cyRoomCount = allRoomList.Where(x => x._Balance == Constants.YEZT2).Count();
            qkRoomCount = allRoomList.Where(x => x._Balance == Constants.YEZT3).Count();
            // The eight state conditions use the codes SetChooseRes understands: five plain state
            // codes plus "YL", "YEZT2" and "YEZT3".
            ObservableCollection<ConditionsModel> roomStateConds = new ObservableCollection<ConditionsModel>();

            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                roomStateConds.Add(new ConditionsModel { _IsChecked = false, _ConditionCode = "VC", _ConditionTitile = "空净(" + vcRoomCount + ")" });
                roomStateConds.Add(new ConditionsModel { _IsChecked = false, _ConditionCode = "VD", _ConditionTitile = "空脏(" + vdRoomCount + ")" });
                roomStateConds.Add(new ConditionsModel { _IsChecked = false, _ConditionCode = "OC", _ConditionTitile = "住人净(" + ocRoomCount + ")" });
                roomStateConds.Add(new ConditionsModel { _IsChecked = false, _ConditionCode = "OD", _ConditionTitile = "住人脏(" + odRoomCount + ")" });
                roomStateConds.Add(new ConditionsModel { _IsChecked = false, _ConditionCode = "OO", _ConditionTitile = "维修(" + ooRoomCount + ")" });
                roomStateConds.Add(new ConditionsModel { _IsChecked = false, _ConditionCode = "YL", _ConditionTitile = "预离(" + ylRoomCount + ")" });
                roomStateConds.Add(new ConditionsModel { _IsChecked = false, _ConditionCode = "YEZT2", _ConditionTitile = "催押(" + cyRoomCount + ")" });
                roomStateConds.Add(new ConditionsModel { _IsChecked = false, _ConditionCode = "YEZT3", _ConditionTitile = "欠款(" + qkRoomCount + ")" });
            }));
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                _RoomStateConditions = roomStateConds;
            }));
            #endregion

            #region 房型
            TRRoomType searchRt = new TRRoomType();
            TRRoomType[] select_roomtype = RoomConnect.SearchRRoomType(searchRt);
            ObservableCollection<ConditionsModel> roomTypeConds = new ObservableCollection<ConditionsModel>();
            // One condition per room type, titled "title(total/vacant)". A type with 10 rooms, 3
            // of them VC or VD, becomes "title(10/3)".
            foreach (TRRoomType type in select_roomtype)
            {
                int i = allRoomList.Where(x => x._room_type_code == type._room_type_code).Count();
                int j = allRoomList.Where(x => x._room_type_code == type._room_type_code && (x._room_state_code == Constants.VC || x._room_state_code == Constants.VD)).Count();
                roomTypeConds.Add(new ConditionsModel { _IsChecked = false, _ConditionCode = type._room_type_code, _ConditionTitile = type._room_type_title + "(" + i + "/" + j + ")" });
            }

            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                _RoomTypeConditions = roomTypeConds;
            }));
            #endregion

            #region 建筑和楼层
            ObservableCollection<ConditionsModel> buildingConds = new ObservableCollection<ConditionsModel>();
            ObservableCollection<ConditionsModel> floorConds = new ObservableCollection<ConditionsModel>();
            // Buildings and floors are deduplicated by _code. Floor titles are the building title
            // followed by the floor title, which is the form the floor filter in SetChooseRes
            // compares against.
            foreach (var bc in BuildingCategoryList)
            {
                if (bc._parent_code.Equals("0"))
                {
                    bool isRepeat = false;
                    foreach (var item1 in buildingConds)
                    {
                        if (item1._ConditionCode.Equals(bc._code))
                        {
                            isRepeat = true;
                        }
                    }
                    if (!isRepeat)
                    {
                        int targetCount = 0;
                        int checkOutCount = 0;
                        targetCount = allRoomList.Where(x => x._building == bc._title).Count();
                        checkOutCount = allRoomList.Where(x => x._building == bc._title && (x._room_state_code == Constants.VC || x._room_state_code == Constants.VD)).Count();

                        buildingConds.Add(new ConditionsModel
                        {
                            _ConditionCode = bc._code,
                            _ConditionTitile = bc._title + "(" + targetCount + "/" + checkOutCount + ")",
                            _IsChecked = false
                        });

                    }
                }
                else //是楼层
                {
                    bool isRepeat = false;
                    foreach (var item2 in floorConds)
                    {
                        if (item2._ConditionCode.Equals(bc._code))
                        {
                            isRepeat = true;
                        }
                    }
                    if (!isRepeat)
                    {
                        // Each floor's _parent_code must name an entry in the list; otherwise
                        // build is null and the title reads below throw.
                        BuildingCategory build = BuildingCategoryList.Where(x => x._code == bc._parent_code).FirstOrDefault();
                        int targetCount = 0;
                        int checkOutCount = 0;
                        targetCount = allRoomList.Where(x => x._floor == bc._title && x._building == build._title).Count();
                        checkOutCount = allRoomList.Where(x => x._floor == bc._title && x._building == build._title && (x._room_state_code == Constants.VC || x._room_state_code == Constants.VD)).Count();
                        floorConds.Add(new ConditionsModel
                        {
                            _ConditionCode = bc._code,
                            _ConditionTitile = build._title + bc._title + "(" + targetCount + "/" + checkOutCount + ")",
                            _IsChecked = false
                        });
                    }

                }
            }
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                _BuildingConditions = buildingConds;
                _FloorConditions = floorConds;
            }));
            #endregion

            #region 标准类型
            // These texts match what Convert2StdTypeName returns, so each standard count agrees
            // with what its filter selects.
            int ff = 0; int sp = 0; int zd = 0; int mf = 0;
            ff = allRoomList.Where(x => x._standard_type == "正常入住").Count();  //正常入住
            sp = allRoomList.Where(x => x._standard_type == "特殊入住").Count();  //特殊入住
            zd = allRoomList.Where(x => x._standard_type == "钟点房").Count(); //钟点房
            mf = allRoomList.Where(x => x._standard_type == "4").Count();  //免费房

            ObservableCollection<ConditionsModel> standardConds = new ObservableCollection<ConditionsModel>();

            standardConds.Add(new ConditionsModel { _IsChecked = false, _ConditionCode = "1", _ConditionTitile = "全天房(" + ff + ")" });
            standardConds.Add(new ConditionsModel { _IsChecked = false, _ConditionCode = "2", _ConditionTitile = "特殊房(" + sp + ")" });
            standardConds.Add(new ConditionsModel { _IsChecked = false, _ConditionCode = "3", _ConditionTitile = "钟点房(" + zd + ")" });
            standardConds.Add(new ConditionsModel { _IsChecked = false, _ConditionCode = "4", _ConditionTitile = "免费房(" + mf + ")" });

            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                _StandardConditions = standardConds;
            }));
            #endregion

            #region 客人来源(市场来源)
            int sk = 0; int hy = 0; int dw = 0; int zj = 0;
            // Counts compare _market_type with the KY constants, while the guest-source filter
            // compares it with the label text before "(".
            sk = allRoomList.Where(x => x._market_type == Constants.KYSK).Count();//流水
            hy = allRoomList.Where(x => x._market_type == Constants.KYHY).Count();//会员
            dw = allRoomList.Where(x => x._market_type == Constants.KYDW).Count();//单位
            zj = allRoomList.Where(x => x._market_type == Constants.KYZJ).Count();//中介

            ObservableCollection<ConditionsModel> guestSourceConds = new ObservableCollection<ConditionsModel>();
            guestSourceConds.Add(new ConditionsModel { _IsChecked = false, _ConditionCode = "FIT", _ConditionTitile = "散客(" + sk + ")" });
            guestSourceConds.Add(new ConditionsModel { _IsChecked = false, _ConditionCode = "MEMBER", _ConditionTitile = "会员(" + hy + ")" });
            guestSourceConds.Add(new ConditionsModel { _IsChecked = false, _ConditionCode = "UNIT", _ConditionTitile = "单位(" + dw + ")" });
            guestSourceConds.Add(new ConditionsModel { _IsChecked = false, _ConditionCode = "AGENT", _ConditionTitile = "中介(" + zj + ")" });

            Application.Current.Dispatcher.Invoke(new Action(() => { _GuestSourceConditions = guestSourceConds; }));
            #endregion


            #region 渠道
            // Substring counts: a room whose _order_type contains the sixth label is also counted
            // under the fourth, whose label it contains.
            int xyz = 0; int qnr = 0; int mt = 0; int xc = 0; int yl = 0; int sz = 0;
            xyz = allRoomList.Where(x => x._order_type.Contains("信用住")).Count();
            qnr = allRoomList.Where(x => x._order_type.Contains("去哪儿")).Count();
            mt = allRoomList.Where(x => x._order_type.Contains("美团")).Count();
            xc = allRoomList.Where(x => x._order_type.Contains("携程")).Count();
            sz = allRoomList.Where(x => x._order_type.Contains("携程闪住")).Count();
            yl = allRoomList.Where(x => x._order_type.Contains("艺龙")).Count();

            ObservableCollection<ConditionsModel> channelConds = new ObservableCollection<ConditionsModel>();
            channelConds.Add(new ConditionsModel { _IsChecked = false, _ConditionCode = "XYZ", _ConditionTitile = "信用住(" + xyz + ")" });
            channelConds.Add(new ConditionsModel { _IsChecked = false, _ConditionCode = "QNR", _ConditionTitile = "去哪儿(" + qnr + ")" });
            channelConds.Add(new ConditionsModel { _IsChecked = false, _ConditionCode = "MT", _ConditionTitile = "美团(" + mt + ")" });
            channelConds.Add(new ConditionsModel { _IsChecked = false, _ConditionCode = "Cript", _ConditionTitile = "携程(" + xc + ")" });
            channelConds.Add(new ConditionsModel { _IsChecked = false, _ConditionCode = "Elong", _ConditionTitile = "艺龙(" + yl + ")" });
            channelConds.Add(new ConditionsModel { _IsChecked = false, _ConditionCode = "CriptSz", _ConditionTitile = "闪住(" + sz + ")" });

            Application.Current.Dispatcher.Invoke(new Action(() => { _ChannelConditions = channelConds; }));
            #endregion

            #region 团队
            int tuanpei = 0;
            // _group_mark "2" marks team rooms and "1" marks union rooms. Each distinct _rela_code
            // is one group, and the leading entry with an empty code stands for "all".
            List<RoomMinStateModel> teams = allRoomList.Where(x => x._group_mark == "2").ToList();
            List<string> teamRela = teams.Select(y => y._rela_code).Distinct().ToList();
            tuanpei = teamRela.Count();
            ObservableCollection<ConditionsModel> teamObc = new ObservableCollection<ConditionsModel>();
            teamObc.Add(new ConditionsModel { _ConditionCode = "", _ConditionTitile = "全部(" + tuanpei + "个)" });
            foreach (var item in teamRela)
            {
                // One team lookup per relation code. A code with no team record still counts in
                // the "all" label but gets no entry of its own.
                TUTeam team = UserConnect.SearchUTeam(new TUTeam { _rela_code = item }).FirstOrDefault();
                if (team != null)
                {
                    teamObc.Add(new ConditionsModel { _ConditionCode = team._rela_code, _ConditionTitile = team._team_name + "(" + allRoomList.Where(cc => cc._rela_code == item).Count() + "间)" });
                }
            }
            #endregion

            #region 联房

            int union = 0;
            List<RoomMinStateModel> unions = allRoomList.Where(x => x._group_mark == "1").ToList();
            List<string> unionRela = unions.Select(y => y._rela_code).Distinct().ToList();
            union = unionRela.Count;
            ObservableCollection<ConditionsModel> unionObc = new ObservableCollection<ConditionsModel>();
            unionObc.Add(new ConditionsModel { _ConditionCode = "", _ConditionTitile = "全部(" + union + "个)" });
            foreach (var item in unionRela)
            {
                // The first room of each union supplies the name and room number for the label,
                // followed by the union's room count.
                RoomMinStateModel minModel = unions.Where(x => x._rela_code == item).First();
                if (minModel != null)
                {
                    unionObc.Add(new ConditionsModel { _ConditionCode = minModel._rela_code, _ConditionTitile = minModel._name + " " + minModel._room_no + "(" + allRoomList.Where(cc => cc._rela_code == item).Count() + "间)" });
                }
            }

            #region
            // Both selections are reset to the leading "all" entry, which SetTeamOrUnoinRes treats
            // as no filter.
            Application.Current.Dispatcher.Invoke(new Action(() => { _TeamObc = teamObc; _SelectTeam = _TeamObc[0]; _UnionObc = unionObc; _SelectUnion = _UnionObc[0]; }));
            #endregion
            #endregion



            #region 其他
            int today_reserve = 0; int today_reserve_assign = 0; int today_team = 0; int today_union = 0;

            TUReserve tSearch = new TUReserve();
            tSearch._in_time2 = DateTime.Now;
            // Reservations are searched with the current time as _in_time2 and then narrowed to
            // those whose _in_time falls on today's date. A null _in_time makes .Value throw.
            ObservableCollection<TUReserve> selectTuRes = UserConnect.SearchUReserve(tSearch);

            List<TUReserve> todayTUReses = selectTuRes.Where(x => x._in_time.Value.Date == DateTime.Now.Date).ToList();
            foreach (var item in todayTUReses)
            {
                ObservableCollection<ResserveRoomModel> trrooms = UserConnect.SearchUReserveRoom(new TUReserveRoom { _main_order_no = item._order_no });
                foreach (var item1 in trrooms)
                {
                    // Rooms in state "1" are skipped. Other rooms count toward today's total, and
                    // those in state "2" or "3" also count as checked in.
                    if (item1._ReserveRoom._state != "1") //不是已取消的
                    {
                        today_reserve++;
                        if (item1._ReserveRoom._state == "2" || item1._ReserveRoom._state == "3")
                        {
                            today_reserve_assign++;
                        }
                    }
                }
            }
            int isLianFangUnion2 = 0;
            int isLianFangTeam2 = 0;
            // These are room counts, whereas the "all" entries in the team and union dropdowns
            // count groups.
            isLianFangUnion2 = allRoomList.Where(x => x._group_mark == "1").Count();
            isLianFangTeam2 = allRoomList.Where(x => x._group_mark == "2").Count();
            ObservableCollection<ConditionsModel> otherConds = new ObservableCollection<ConditionsModel>();
            otherConds.Add(new ConditionsModel { _IsChecked = false, _ConditionCode = "4", _ConditionTitile = "今日预订房数：" + today_reserve + "间" });
            otherConds.Add(new ConditionsModel { _IsChecked = false, _ConditionCode = "5", _ConditionTitile = "预订已入住：" + today_reserve_assign + "间" });
            otherConds.Add(new ConditionsModel { _IsChecked = false, _ConditionCode = "6", _ConditionTitile = "在住团队：" + isLianFangTeam2 + "间" });
            otherConds.Add(new ConditionsModel { _IsChecked = false, _ConditionCode = "7", _ConditionTitile = "在住联房：" + isLianFangUnion2 + "间" });

            Application.Current.Dispatcher.Invoke(new Action(() => { _OtherConditions = otherConds; }));
            #endregion
        }
        #endregion
        #region 搜索房态--房间查询


        /// <summary>
        /// Keeps rooms whose _name or _room_no starts with the search text; "10" matches rooms 101
        /// and 1002. A blank search shows every room. The result is both set as the bound grid and
        /// returned.
        /// </summary>
        public ObservableCollection<RoomStateModel> SearchRoomResult(string searchStr)
        {
            ObservableCollection<RoomStateModel> RoomStateList = new ObservableCollection<RoomStateModel>();
            ObservableCollection<RoomMinStateModel> allRoomList = new ObservableCollection<RoomMinStateModel>();
            ObservableCollection<RoomMinStateModel> chooseRoomList = new ObservableCollection<RoomMinStateModel>();

            LatestAllRoomStateList.ToList().ForEach(x =>
            {
                x.RModelList.ToList().ForEach(y => { allRoomList.Add(y); });
            });
            if (!string.IsNullOrWhiteSpace(searchStr))
            {
                allRoomList.Where(x => (x._name.StartsWith(searchStr)) || (x._room_no.StartsWith(searchStr))).ToList().ForEach(
                    c => { chooseRoomList.Add(c); });
            }
            else
            {
                chooseRoomList = allRoomList;
            }
            RoomStateList = new ObservableCollection<RoomStateModel>();
            IEnumerable<BuildingCategory> build = BuildingCategoryList.Where(b => b._parent_code == "0");
            foreach (BuildingCategory bitem in build)
            {
                if (bitem != null)
                {
                    IEnumerable<BuildingCategory> floors = (BuildingCategoryList.Where(f => f._parent_code == bitem._code));
                    if (floors != null)
                    {
                        foreach (BuildingCategory fitem in floors)
                        {
                            RoomStateModel r = new RoomStateModel
                            {
                                BuildingTitle = bitem._title,
                                FloorTitle = fitem._title,
                                _ColumnCount = ColumnCountNow
                            };
                            List<RoomMinStateModel> rooms = chooseRoomList.Where(rr => rr._building.Equals(bitem._title) && rr._floor.Equals(fitem._title)).ToList();
                            if (rooms.Count() > 0)
                            {
                                foreach (RoomMinStateModel ritem in rooms)
                                {
                                    RecoverRoomItem(ritem);
                                    r.RModelList.Add(ritem);
                                }
                                RoomStateList.Add(r);
                            }
                        }
                    }
                }
            }
            this.RoomStateList = RoomStateList;
            return RoomStateList;
        }
        #endregion

        #region Condition

        private ObservableCollection<ConditionsModel> _roomstateconditions;
        /// <summary>
        /// Every condition list is created empty on first read and later replaced whole by
        /// InitializeCondition; CheckConditionHandle reads which entries are checked.
        /// </summary>
        public ObservableCollection<ConditionsModel> _RoomStateConditions
        {
            get
            {
                if (_roomstateconditions == null)
                {
                    _roomstateconditions = new ObservableCollection<ConditionsModel>();
                }
                return _roomstateconditions;
            }
            set
            {
                _roomstateconditions = value;
                this.RaisePropertyChanged("_RoomStateConditions");
            }
        }

        private ObservableCollection<ConditionsModel> _roomtypeconditions;
        public ObservableCollection<ConditionsModel> _RoomTypeConditions
        {
            get
            {
                if (_roomtypeconditions == null)
                {
                    _roomtypeconditions = new ObservableCollection<ConditionsModel>();
                }
                return _roomtypeconditions;
            }
            set
            {
                _roomtypeconditions = value;
                this.RaisePropertyChanged("_RoomTypeConditions");
            }
        }
        private ObservableCollection<ConditionsModel> _buildingconditions;
        public ObservableCollection<ConditionsModel> _BuildingConditions
        {
            get
            {
                if (_buildingconditions == null)
                {
                    _buildingconditions = new ObservableCollection<ConditionsModel>();
                }
                return _buildingconditions;
            }
            set
            {
                _buildingconditions = value;
                this.RaisePropertyChanged("_BuildingConditions");
            }
        }
        private ObservableCollection<ConditionsModel> _floorconditions;
        public ObservableCollection<ConditionsModel> _FloorConditions
        {
            get
            {
                if (_floorconditions == null)
                {
                    _floorconditions = new ObservableCollection<ConditionsModel>();
                }
                return _floorconditions;
            }
            set
            {
                _floorconditions = value;
                this.RaisePropertyChanged("_FloorConditions");
            }
        }
        private ObservableCollection<ConditionsModel> _standardconditions;
        public ObservableCollection<ConditionsModel> _StandardConditions
        {
            get
            {
                if (_standardconditions == null)
                {
                    _standardconditions = new ObservableCollection<ConditionsModel>();
                }
                return _standardconditions;
            }
            set
            {
                _standardconditions = value;
                this.RaisePropertyChanged("_StandardConditions");
            }
        }

        private ObservableCollection<ConditionsModel> _guestSourceConditions;
        public ObservableCollection<ConditionsModel> _GuestSourceConditions
        {
            get
            {
                if (_guestSourceConditions == null)
                {
                    _guestSourceConditions = new ObservableCollection<ConditionsModel>();
                }
                return _guestSourceConditions;
            }
            set
            {
                _guestSourceConditions = value;
                this.RaisePropertyChanged("_GuestSourceConditions");
            }
        }
        private ObservableCollection<ConditionsModel> _channelConditions;
        public ObservableCollection<ConditionsModel> _ChannelConditions
        {
            get
            {
                if (_channelConditions == null)
                {
                    _channelConditions = new ObservableCollection<ConditionsModel>();
                }
                return _channelConditions;
            }
            set
            {
                _channelConditions = value;
                this.RaisePropertyChanged("_ChannelConditions");
            }
        }

        private ObservableCollection<ConditionsModel> _teamObc;
        public ObservableCollection<ConditionsModel> _TeamObc
        {
            get
            {
                if (_teamObc == null)
                {
                    _teamObc = new ObservableCollection<ConditionsModel>();
                }
                return _teamObc;
            }
            set
            {
                _teamObc = value;
                this.RaisePropertyChanged("_TeamObc");
            }
        }

        private ConditionsModel _selectTeam;
        /// <summary>
        /// Never null from the getter. A new empty ConditionsModel is returned until
        /// InitializeCondition selects the leading "all" entry.
        /// </summary>
        public ConditionsModel _SelectTeam
        {
            get
            {
                if (_selectTeam == null)
                {
                    _selectTeam = new ConditionsModel();
                }
                return _selectTeam;
            }
            set
            {
                _selectTeam = value;
                this.RaisePropertyChanged("_SelectTeam");
            }
        }

        private ObservableCollection<ConditionsModel> _unionObc;
        public ObservableCollection<ConditionsModel> _UnionObc
        {
            get
            {
                if (_unionObc == null)
                {
                    _unionObc = new ObservableCollection<ConditionsModel>();
                }
                return _unionObc;
            }
            set
            {
                _unionObc = value;
                this.RaisePropertyChanged("_UnionObc");
            }
        }

        private ConditionsModel _selectUnion;
        public ConditionsModel _SelectUnion
        {
            get
            {
                if (_selectUnion == null)
                {
                    _selectUnion = new ConditionsModel();
                }
                return _selectUnion;
            }
            set
            {
                _selectUnion = value;
                this.RaisePropertyChanged("_SelectUnion");
            }
        }

        private ObservableCollection<ConditionsModel> _otherConditions;
        /// <summary>
        /// Summary lines for today's reservations and in-house groups. InitializeCondition builds
        /// them with codes "4" to "7".
        /// </summary>
        public ObservableCollection<ConditionsModel> _OtherConditions
        {
            get
            {
                if (_otherConditions == null)
                {
                    _otherConditions = new ObservableCollection<ConditionsModel>();
                }
                return _otherConditions;
            }
            set
            {
                _otherConditions = value;
                this.RaisePropertyChanged("_OtherConditions");
            }
        }
        #endregion
        #endregion
    }
}
