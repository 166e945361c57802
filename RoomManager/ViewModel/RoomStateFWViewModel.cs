/*
 * Drives a hotel room-status board. It pulls buildings, floors and rooms from the room and hotel
 * services and groups the rooms into one RoomStateModel per floor, giving each room badges, a
 * colour key value and button permissions. Refresh sets IsBusy, and that setter runs
 * Refresh_Implement on a BackgroundWorker; this fills BuildingCategoryList, _hSysConstant and
 * LatestAllRoomStateList, then publishes RoomStateList and rebuilds the filter conditions on the
 * UI thread. LatestAllRoomStateList is the master copy that the filter handlers read, while
 * RoomStateList is what is shown and gets swapped for filtered copies. A "刷新房态" message refreshes
 * single rooms in place, and the other Refresh* and Query* methods fill a room's medium and
 * maximised detail models on demand.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Unity;
using Model;
using Model.HotelModels;
using Model.HotelService;
using Model.RoomService;
using Model.UserModels;
using Model.UserService;
using RoomManager.Bussiness;
using RoomManager.View;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.ComponentModel;
using RoomManager.ChildWindow;
using Telerik.Windows.Controls;
using Common;
using Common.Control;
using Common.ViewModelBase;
using System.Windows.Media.Imaging;
using log4net;
using Common.Event;
using System.Windows.Media;
using System.Windows.Threading;
using TRRoom = Model.RoomService.TRRoom;

using ServiceConnect = Model.ServiceConnect;
namespace RoomManager.ViewModel
{
    /// <summary>
    /// A full load must finish before the filter handlers, InitializeCondition or RefreshRoomList
    /// are used, because those read BuildingCategoryList, _hSysConstant and LatestAllRoomStateList,
    /// which only Refresh_Implement fills.
    /// </summary>
    public class RoomStateFWViewModel : BaseViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Receives the exceptions that SetRoomMinStateModel and RefreshRoomList catch, so a
        /// failure there is logged instead of stopping the caller.
        /// </summary>
        private log4net.ILog log = log4net.LogManager.GetLogger(typeof(RoomStateFWViewModel));
        private IUnityContainer _unity;
        private IRegionManager _region;

        #region 构造函数

        /// <summary>
        /// Sets the small tile size before anything else, because SetRoomMinStateModel and
        /// RecoverRoomItem copy SmallRoomItemWidth and SmallRoomItemHeight into every room they
        /// touch.
        /// </summary>
        public RoomStateFWViewModel(IUnityContainer unity, IRegionManager region)
        {
            this.InitSmallRoomItemSize();
            this.DisPlayName = "房态盘";
            _unity = unity;
            _region = region;
            // Listens for string notifications on the default messenger with this instance as
            // recipient; only the "刷新房态" notification is acted on, and its Content is the room
            // code list that RefreshRoomList parses.
            Messenger.Default.Register<NotificationMessage<string>>(this, (nm) =>
            {
                if (nm.Notification == "刷新房态")
                {
                    // Each matching message gets its own thread, so the service calls in
                    // RefreshRoomList stay off the UI thread; RefreshRoomList marshals its
                    // collection writes back through Application.Current.Dispatcher.
                    System.Threading.Thread t = new System.Threading.Thread(() =>
                          {
                              RefreshRoomList(nm.Content);
                          });
                    t.Start();

                }

            });
        }

        #endregion

        #region 系统资源初始化
        /// <summary>
        /// Tiles are 150 by 50 in whatever units the bound view uses; changing these fields later
        /// affects only rooms that are built or recovered afterwards.
        /// </summary>
        private void InitSmallRoomItemSize()
        {
            SmallRoomItemWidth = 150;
            SmallRoomItemHeight = 50;
        }
        #endregion

        #region 加载房态图


        /// <summary>
        /// Fills _CheckInLogList with at most ten orders, newest check-in first; the list is
        /// cleared before the query, so it stays empty when the service returns null.
        /// </summary>
        public void RefreshCheckInLog()
        {
            TRRoom thRoomQuery = new TRRoom();
            ServiceConnect.RoomConnect.SearchRRoom(thRoomQuery);
            this._CheckInLogList.Clear();
            // The query passes a check-in time 15 days before now; which orders match that time is
            // decided by the user service.
            var CheckInLogResult = ServiceConnect.UserConnect.SearchUOrder(new TUOrder() { _check_in_time = System.DateTime.Now.AddDays(-15) });
            if (CheckInLogResult != null)
            {
                // Sorting happens on the client, so Take(10) keeps the ten latest check-ins among
                // whatever the service returned.
                IEnumerable<TUOrder> checkInLogs = CheckInLogResult.OrderByDescending(o => o._check_in_time).Take(10);
                foreach (var item in checkInLogs)
                {
                    this._CheckInLogList.Add(item);
                }
            }

        }


        /// <summary>
        /// 刷新建筑物、楼层、房间（房态图）
        /// </summary>
        public void Refresh()
        {
            // CurrentDispatcher is the dispatcher of the calling thread, so when Refresh is called
            // on the UI thread this assignment is queued and runs after RoomStateList.Clear below;
            // setting IsBusy to true is what starts the background load.
            System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
                    {
                        IsBusy = true;
                    }));
            // Clearing the shown list right away empties the board while the worker reloads; the
            // new collection replaces it once Refresh_Implement finishes.
            RoomStateList.Clear();
        }

        /// <summary>
        /// Runs on the BackgroundWorker thread started by IsBusy. It builds a fresh collection of
        /// floor groups, hands it to LatestAllRoomStateList, and then publishes it to RoomStateList
        /// through the application dispatcher.
        /// </summary>
        public void Refresh_Implement()
        {
            try
            {
                ObservableCollection<RoomStateModel> roomStateList = new ObservableCollection<RoomStateModel>();
               // Type "2" system constants supply the colour key values used by
               // SetRoomMinStateModel and the four status-bar rows whose names InitializeCondition
               // rewrites at indexes 0 to 3.
               _hSysConstant = ServiceConnect.HotelConnect.SearchHSysConstant(new THSysConstant() { _type = "2" });
                // All rooms come back in one call; they are split by building and floor codes
                // below, so a room whose codes match no building and floor pair is left off the
                // board.
                var roomqueryItems = ServiceConnect.RoomConnect.QueryRoomOrder(new TRRoom());
                BuildingCategoryList = ServiceConnect.RoomConnect.SearchRBuilding(new TRBuilding());
                // A parent code of "0" marks a top-level building; its floors are the entries
                // whose parent code equals the building's code, all taken from the same list.
                var buildings = BuildingCategoryList.Where(b => b._parent_code == "0");
                foreach (var bitem in buildings)
                {
                    if (bitem == null) continue;
                    var floors = BuildingCategoryList.Where(f => f._parent_code == bitem._code);
                    if (floors == null) continue;
                    foreach (var fitem in floors)
                    {
                        RoomStateModel roomState = new RoomStateModel
                        {
                            BuildingTitle = bitem._title,
                            FloorTitle = fitem._title,
                            _ColumnCount = ColumnCountNow
                        };
                        // Matching is by codes here because the service rows still hold codes;
                        // rooms are ordered by room number within each floor.
                        var temp = from r in roomqueryItems where r._building.Equals(bitem._code) && r._floor.Equals(fitem._code) orderby r._room_no select r;
                        if (temp.Count() > 0)
                        {
                            foreach (var ritem in temp)
                            {
                                // Besides badges and flags, this overwrites the room's _building
                                // and _floor with titles, which is why every later filter in this
                                // class compares titles, not codes.
                                SetRoomMinStateModel(bitem, fitem, ritem);
                                roomState.RModelList.Add(ritem);
                            }
                            // A floor with no rooms gets no group, so the board shows only floors
                            // that have at least one room.
                            roomStateList.Add(roomState);
                        }
                    }
                }
                // Assigned on the worker thread and before RoomStateList, so both properties point
                // to the same collection until a filter handler replaces RoomStateList.
                LatestAllRoomStateList = roomStateList;
                // BeginInvoke queues the publish on the UI thread; InitializeCondition runs after
                // RoomStateList is set and reads LatestAllRoomStateList, which is already assigned
                // by then.
                System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        RoomStateList = roomStateList;
                        InitializeCondition();
                    }));
            }
            catch (Exception e)
            {
                // The exception goes back to the BackgroundWorker, which passes it to
                // OnBackgroundWorkerRunWorkerCompleted as e.Error; that handler resets IsBusy
                // either way.
                throw e;
            }

        }

        /// <summary>
        /// 设置RoomMedium的默认参数
        /// </summary>
        /// <param name="bitem"></param>
        /// <param name="fitem"></param>
        /// <param name="ritem"></param>
        private void SetRoomMinStateModel(BuildingCategory bitem, BuildingCategory fitem, RoomMinStateModel ritem)
        {
            // Decorates one room for the small tile view: badge images in a fixed order, the
            // colour key in _first_value, and the check-in, housekeeping and permission-driven
            // button flags. If anything throws, for example when no _hSysConstant row has the
            // wanted second value and the lookup dereferences null, the catch logs it and the
            // steps after the throw are skipped.
            try
            {
                // Records whether the room has a reservation, because check-in is disabled for
                // reserved rooms further down.
                bool f = false;
                ObservableCollection<ImageTemplateModel> temp = new ObservableCollection<ImageTemplateModel>();
                // Badges are appended in this order: reservation, due check-out, the YEZT2 and
                // YEZT3 balance codes, lease, lock, room-manage and cleaning; several can show at
                // once, so a room that is leased and locked gets both images.
                if (ritem._yyd != "0")
                {
                    temp.Add(new ImageTemplateModel { ImageSource = "预" });
                    f = true;
                }
                if (ritem._due_check_out_time == "1")
                {
                    temp.Add(new ImageTemplateModel { ImageSource = "预离" });
                }
                if (ritem._Balance == Constants.YEZT2)
                {
                    temp.Add(new ImageTemplateModel { ImageSource = "警告" });
                }
                if (ritem._Balance == Constants.YEZT3)
                {
                    temp.Add(new ImageTemplateModel { ImageSource = "欠费" });
                }
                if (ritem._lease > 0)
                {
                    temp.Add(new ImageTemplateModel { ImageSource = "租" });
                }
                if (ritem._lock_room == "1")
                {
                    temp.Add(new ImageTemplateModel { ImageSource = "锁房" });
                }
                if (ritem._room_manage_state == "1")
                {
                    temp.Add(new ImageTemplateModel { ImageSource = "房管" });
                }
                // The cleaning badge shows for both OD and VD, whether the room is occupied or
                // vacant.
                if (ritem._room_state_code == Constants.OD || ritem._room_state_code == Constants.VD)
                {
                    temp.Add(new ImageTemplateModel { ImageSource = "打扫" });
                }

                // Callers look up bitem and fitem by code; here titles are written back, so after
                // this call the room holds titles, not codes.
                ritem._building = bitem._title;
                ritem._floor = fitem._title;
                // Resets the tile to its small, collapsed look so a room that was open in another
                // view comes back as a plain tile.
                ritem.RestoredWidth = SmallRoomItemWidth;
                ritem.RestoredHeight = SmallRoomItemHeight;
                ritem.Not_Lived_Visibility = false;
                ritem.Lived_Visibility = false;
                ritem.MinState_Visibility = true;
                ritem.ImageList = temp;
                // Colour key mapping: OC and OD use the "OC" constant, OO uses "OO", and every
                // other state, including VC, VD or an unknown code, falls back to "VC".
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

                ////无预约时才可以进行入住操作
                if (f)
                {
                    // This and the following checks only ever set flags to false; a room that
                    // passes every check keeps whatever defaults RoomMinStateModel gives it.
                    ritem.CheckInEnable = false;
                }
                /////锁定房背景色
                if (ritem._lock_room == "1")
                {
                    ritem.CheckInEnable = false;
                }
                // Housekeeping buttons: waiting or checking states enable only the confirm button,
                // ROOM_CHK_OK enables neither, and any other service state enables only the
                // start-inspection button.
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

                // Each missing permission code turns off one action: TSQX0006 check-in, TSQX0011
                // status change, TSQX0009 the Lf action, TSQX0007 continue stay, TSQX0008 room
                // change and TSQX0012 set room manager.
                if (!User.VerifyRolePerm(Constants.TSQX0006))
                {
                    ritem.CheckInEnable = false;
                }
                if (!User.VerifyRolePerm(Constants.TSQX0011))
                {
                    ritem.ChangeRoomStausEnable = false;
                }
                if (!User.VerifyRolePerm(Constants.TSQX0009))
                {
                    ritem.LfEnable = false;
                }
                if (!User.VerifyRolePerm(Constants.TSQX0007))
                {
                    ritem.ContinueLiveEnable = false;
                }
                if (!User.VerifyRolePerm(Constants.TSQX0008))
                {
                    ritem.ChangRoomEnable = false;
                }
                if (!User.VerifyRolePerm(Constants.TSQX0012))
                {
                    ritem.SetRoomManagerEnable = false;
                }
            }
            catch (Exception e)
            {
                // Logging keeps one bad room from aborting the whole board load in
                // Refresh_Implement.
                log.Error(e.Message, e);
            }

        }

        /// <summary>
        /// 刷新房态
        /// </summary>
        /// <param name="roomCodeListStr"></param>
        public void RefreshRoomList(string roomCodeListStr)
        {
            // Swaps fresh copies of the named rooms into the master list and the shown list,
            // leaving every other tile alone. Blank input returns at once, a room code not in
            // LatestAllRoomStateList is skipped, and any exception is logged. It runs on the
            // thread started by the messenger handler and posts its collection writes to the UI
            // thread.
            try
            {
                if (string.IsNullOrWhiteSpace(roomCodeListStr))
                {
                    return;
                }
                else
                {
                    List<RoomMinStateModel> roomqueryItems = new List<RoomMinStateModel>();
                    // More than one element means a list: "'101','102'" is sent as-is in
                    // _in_room_code; a single element such as "'101'" has its quotes stripped to
                    // "101" and is sent as _room_code.
                    string[] roomCodeList = roomCodeListStr.Split(',');
                    if (roomCodeList.Count() > 1)
                    {
                        roomqueryItems = ServiceConnect.RoomConnect.QueryRoomOrder(new TRRoom() { _in_room_code = roomCodeListStr }).ToList();
                    }
                    else if (roomCodeList.Count() == 1)
                    {
                        roomCodeListStr = roomCodeListStr.Replace("'", "");
                        roomqueryItems = ServiceConnect.RoomConnect.QueryRoomOrder(new TRRoom() { _room_code = roomCodeListStr }).ToList();
                    }
                    else
                    {
                        return;
                    }
                    // The building list is reloaded so rooms can be mapped from their codes to
                    // building and floor entries even if the hierarchy changed since the last full
                    // load.
                    var buildingList = ServiceConnect.RoomConnect.SearchRBuilding(new TRBuilding());
                    BuildingCategoryList = buildingList;

                    foreach (var roomNew in roomqueryItems)
                    {
                        if (roomNew == null)
                        {
                            continue;
                        }
                        //建筑物、楼层、房间（房态图）
                        var bitem = BuildingCategoryList.FirstOrDefault(x => x._code == roomNew._building);
                        // Lookups use codes because these rooms come straight from the service;
                        // SetRoomMinStateModel then swaps in titles, matching the rooms already on
                        // the board.
                        var fitem = BuildingCategoryList.FirstOrDefault(x => x._code == roomNew._floor);
                        SetRoomMinStateModel(bitem, fitem, roomNew);
                        bool isAlive = false;

                        //存储具体楼层
                        foreach (var item in LatestAllRoomStateList)
                        {
                            // Searches every floor group of the master list for the room code; the
                            // first match is replaced and the outer loop stops through isAlive.
                            for (int i = 0; i < item.RModelList.Count; i++)
                            {
                                if (item.RModelList[i]._room_code == roomNew._room_code)
                                {


                                    // Invoke blocks until the UI thread has run the delegate, so
                                    // the captured index i still points at this room's slot when
                                    // the replacement happens.
                                    Application.Current.Dispatcher.Invoke((new Action(() =>
                                        {
                                            RoomMinStateModel j = roomNew;
                                            item.RModelList[i] = j;
                                            // The shown list is searched for the same room code at
                                            // most three times; a match sets k to -1 so the loop
                                            // ends. When RoomStateList is still the same
                                            // collection as the master list, the slot is simply
                                            // assigned again.
                                            int k = 3;
                                            while (k-- > 0)
                                            {
                                                bool isfind = false;
                                                foreach (RoomStateModel rootItem in RoomStateList)
                                                {
                                                    for (int n = 0; n < rootItem.RModelList.Count; n++)
                                                    {
                                                        if (rootItem.RModelList[n]._room_code == roomNew._room_code)
                                                        {
                                                            rootItem.RModelList[n] = j;
                                                            isfind = true;
                                                            k = -1;
                                                            break;
                                                        }
                                                    }
                                                    if (isfind) break;
                                                }
                                            }


                                        })));
                                    // Marks the room as placed so the building loop stops after
                                    // the first match; a room code that appears on two floors only
                                    // has its first copy replaced.
                                    isAlive = true;
                                    break;
                                }
                            }
                            if (isAlive) break;
                        }
                    }

                    // Rebuilds the counts and filter conditions once after all rooms are swapped,
                    // queued on the UI thread.
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        InitializeCondition();
                    }));



                }
            }
            catch (Exception e)
            {

                log.Error(e.Message, e);
            }
        }

        /// <summary>
        /// ///刷新房态的最小化
        /// </summary>
        /// <param name="_minstatemodel"></param>
        public void RefreshMin(RoomMinStateModel _minstatemodel)
        {
            // Updates the existing tile object in place, not by replacing it, so bindings to this
            // instance see the new values; nothing happens unless the service returns exactly one
            // row.
            ObservableCollection<RoomMinStateModel> roomState = ServiceConnect.RoomConnect.QueryRoomOrder(new TRRoom() { _room_code = _minstatemodel._room_code });
            if (roomState.Count == 1)
            {
                _minstatemodel._room_state_code = roomState.First()._room_state_code;
                _minstatemodel._state = roomState.First()._state;
                _minstatemodel._name = roomState.First()._name;
                _minstatemodel._standard_type = roomState.First()._standard_type;
                _minstatemodel._market_type = roomState.First()._market_type;

                // The colour key here maps VD, VC, OS and YD to "VC", OC and OD to "OC", and OO to
                // "OO"; any other state keeps the old _first_value.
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
                // Badge inputs are copied before the image list is rebuilt from scratch below.
                _minstatemodel._yyd = roomState.First()._yyd;
                _minstatemodel._due_check_out_time = roomState.First()._due_check_out_time;
                _minstatemodel._Balance = roomState.First()._Balance;
                _minstatemodel._lease = roomState.First()._lease;
                _minstatemodel._lock_room = roomState.First()._lock_room;
                _minstatemodel._room_manage_state = roomState.First()._room_manage_state;
                _minstatemodel._group_mark = roomState.First()._group_mark;
                _minstatemodel._name = roomState.First()._name;
                _minstatemodel._sex = roomState.First()._sex;
                _minstatemodel.ImageList = new ObservableCollection<ImageTemplateModel>();
                if (_minstatemodel._yyd != null && !_minstatemodel._yyd.Equals("0"))
                {
                    _minstatemodel.ImageList.Add(new ImageTemplateModel { ImageSource = "预" });
                }
                if (_minstatemodel._due_check_out_time != null && _minstatemodel._due_check_out_time.Equals("1"))
                {
                    _minstatemodel.ImageList.Add(new ImageTemplateModel { ImageSource = "预离" });
                }
                // Unlike SetRoomMinStateModel, balance, lock and room-manage badges form one
                // else-if chain, so at most one of those four shows; for example a locked room
                // with balance code YEZT3 shows only the YEZT3 image. The lease badge is not
                // rebuilt here.
                if (_minstatemodel._Balance != null && _minstatemodel._Balance.Equals(Constants.YEZT2))
                {
                    _minstatemodel.ImageList.Add(new ImageTemplateModel { ImageSource = "警告" });
                }
                else if (_minstatemodel._Balance != null && _minstatemodel._Balance.Equals(Constants.YEZT3))
                {
                    _minstatemodel.ImageList.Add(new ImageTemplateModel { ImageSource = "欠费" });
                }
                else if (_minstatemodel._lock_room != null && _minstatemodel._lock_room.Equals("1"))
                {
                    _minstatemodel.ImageList.Add(new ImageTemplateModel { ImageSource = "锁房" });
                }
                else if (_minstatemodel._room_manage_state != null && _minstatemodel._room_manage_state.Equals("1"))
                {
                    _minstatemodel.ImageList.Add(new ImageTemplateModel { ImageSource = "房管" });
                }

                // Each string is checked for null before Equals, so rooms with missing codes
                // simply get no badge.
                if (_minstatemodel._room_state_code != null && (_minstatemodel._room_state_code.Equals(Constants.OD) || _minstatemodel._room_state_code.Equals(Constants.VD)))
                {
                    _minstatemodel.ImageList.Add(new ImageTemplateModel { ImageSource = "打扫" });
                }

                #region 权限判定


                // Same permission mapping as in SetRoomMinStateModel; flags are only cleared,
                // never set back to true.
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
              
                #endregion

            }
        }


        /// <summary>
        /// 如果_minstatemodel._room_state_code.Equals(Constants.OS)
        /// 那么_minstatemodel.CheckInEnable=false
        /// 切换房间的时候能否进行入住
        /// </summary>
        /// <param name="_minstatemodel"></param>
        public void RefreshMedium(RoomMinStateModel _minstatemodel)
        {
            // Fills the medium detail model for a room tile: reservation info, feature tags and
            // which buttons the current state allows. An OS room has check-in turned off on the
            // small model first.
            if (_minstatemodel._room_state_code.Equals(Constants.OS))
            {
                _minstatemodel.CheckInEnable = false;
            }
            // A new medium model comes from the service on every call, so the feature list below
            // starts empty each time.
            RoomMediumStateModel _medium = ServiceConnect.RoomConnect.QueryRoomReserveInfo(new TRRoom() { _room_code = _minstatemodel._room_code });
            // The reservation block is shown when at least one of name and mobile is non-blank; it
            // is hidden only when both are blank.
            if (!(string.IsNullOrWhiteSpace(_medium._name) && string.IsNullOrWhiteSpace(_medium._mobile)))
            {
                _medium._yvisibility = true;
            }
            else
            {
                _medium._yvisibility = false;
            }
            // The orientation text is always the first tag, even when empty; the others follow for
            // road "0", window "1", quiet "1" and smokeless "1".
            _medium.RoomInfoList.Add(new RoomInfoTemplateModel { RoomInfo = _medium._toward });
            if (_medium._road == "0") _medium.RoomInfoList.Add(new RoomInfoTemplateModel { RoomInfo = "不靠马路" });
            if (_medium._window == "1") _medium.RoomInfoList.Add(new RoomInfoTemplateModel { RoomInfo = "有窗" });
            if (_medium._quiet == "1") _medium.RoomInfoList.Add(new RoomInfoTemplateModel { RoomInfo = "安静" });
            if (_medium._smokeless == "1") _medium.RoomInfoList.Add(new RoomInfoTemplateModel { RoomInfo = "无烟房" });

            _minstatemodel.MediumStateModel = _medium;
            // Without a state code the medium model is attached with the service's default button
            // flags.
            if (_minstatemodel._room_state_code == null) return;
            //空房状态
            switch (_minstatemodel._room_state_code)
            {
                // VC: lock, maintain, remark, dirty, reserve and make-card are enabled; check-in,
                // neat, available and the other buttons are off.
                case "VC":
                    _medium.IsCheckinBtn = false;
                    _medium.IsLockBtn = true;
                    _medium.IsNeatBtn = false;
                    _medium.IsMaintainBtn = true;
                    _medium.IsAvailableBtn = false;
                    _medium.IsRemarkBtn = true;
                    _medium.IsOtherBtn = false;
                    _medium.IsDirtyBtn = true;

                    _medium.IsLockBtn_Other = false;
                    _medium.IsReserveBtn = true;
                    _medium.IsMakeCard = true;
                    _medium.IsMaintainBtn_Other = true;
                    _medium.IsRemarkBtn_Other = true;
                    _medium.IsDirtyBtn_Other = true;
                    _medium.IsAvailableBtn_Other = false;


                    // A locked VC room swaps lock for available and disables both maintain
                    // buttons.
                    if (_minstatemodel._lock_room == "1")
                    {
                        _medium.IsLockBtn = false;
                        _medium.IsAvailableBtn = true;
                        _medium.IsMaintainBtn = false;
                        _medium.IsMaintainBtn_Other = false;
                    }

                    break;
                // VD differs from VC mainly by enabling neat and the alternate lock and available
                // buttons while disabling make-card, the alternate maintain and dirty buttons.
                case "VD":
                    _medium.IsCheckinBtn = false;
                    _medium.IsLockBtn = true;
                    _medium.IsNeatBtn = true;
                    _medium.IsMaintainBtn = true;
                    _medium.IsAvailableBtn = false;
                    _medium.IsRemarkBtn = true;
                    _medium.IsOtherBtn = false;

                    _medium.IsLockBtn_Other = true;
                    _medium.IsReserveBtn = true;
                    _medium.IsMakeCard = false;
                    _medium.IsMaintainBtn_Other = false;
                    _medium.IsRemarkBtn_Other = true;
                    _medium.IsDirtyBtn_Other = false;
                    _medium.IsAvailableBtn_Other = true;

                    // A locked VD room turns off both lock and both maintain buttons and turns on
                    // both available buttons.
                    if (_minstatemodel._lock_room == "1")
                    {
                        _medium.IsLockBtn_Other = false;
                        _medium.IsAvailableBtn_Other = true;
                        _medium.IsMaintainBtn_Other = false;
                        _medium.IsMaintainBtn = false;
                        _medium.IsAvailableBtn = true;
                        _medium.IsLockBtn = false;
                    }
                    break;
                // OO only allows marking the room available and adding a remark; any state not
                // listed keeps the service defaults.
                case "OO":
                    _medium.IsCheckinBtn = false;
                    _medium.IsLockBtn = false;
                    _medium.IsNeatBtn = false;
                    _medium.IsMaintainBtn = false;
                    _medium.IsDirtyBtn = false;
                    _medium.IsAvailableBtn = true;
                    _medium.IsRemarkBtn = true;
                    _medium.IsOtherBtn = false;

                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// ///刷新房态的最大化
        /// </summary>
        /// <param name="_minstatemodel"></param>
        public void RefreshMax(RoomMinStateModel _minstatemodel)
        {
            // Fills the maximised detail model: the room's first order, guest photo, market
            // display text, feature tags, housekeeping button visibility, price-event text and
            // account data.
            var orderList = ServiceConnect.UserConnect.SearchUOrder(new TUOrder { _room_code = _minstatemodel._room_code });
            string _orderno = null;
            // Only the first returned order is used; with no order, _orderno stays null and
            // QueryRoomOrderInfo is asked for the room alone.
            if (orderList.Count > 0)
                _orderno = orderList[0]._order_no;
            RoomMaxStateModel _maxstatemodel = ServiceConnect.RoomConnect.QueryRoomOrderInfo(new TRRoom() { _room_code = _minstatemodel._room_code, _order_no = _orderno });
            if (orderList.Count > 0)
            {
                // The photo is loaded only when an order exists; ShowImage returns early when its
                // archives number is blank.
                ShowImage(orderList[0]._archives_no, _maxstatemodel);
            }
            if (!string.IsNullOrWhiteSpace(_maxstatemodel._market_type))
            {
                // The display text appends a detail in brackets depending on market type: member
                // account for RZSCFL1, _pu_name for RZSCFL2, _medi_name for RZSCFL3 and guest name
                // for RZSCFL4; any other type leaves _display untouched.
                if (_maxstatemodel._market_type == Common.Constants.RZSCFL1)
                {
                    _maxstatemodel._display = _maxstatemodel._market_type + "(" + _maxstatemodel._member_acc_no + ")";
                }
                else if (_maxstatemodel._market_type == Common.Constants.RZSCFL2)
                {
                    _maxstatemodel._display = _maxstatemodel._market_type + "(" + _maxstatemodel._pu_name + ")";
                }
                else if (_maxstatemodel._market_type == Common.Constants.RZSCFL3)
                {
                    _maxstatemodel._display = _maxstatemodel._market_type + "(" + _maxstatemodel._medi_name + ")";
                }
                else if (_maxstatemodel._market_type == Common.Constants.RZSCFL4)
                {
                    _maxstatemodel._display = _maxstatemodel._market_type + "(" + _maxstatemodel._name + ")";
                }
            }

            _maxstatemodel.RoomInfoList.Add(new RoomInfoTemplateModel { RoomInfo = _maxstatemodel._toward });
            if (_maxstatemodel._road == "0") _maxstatemodel.RoomInfoList.Add(new RoomInfoTemplateModel { RoomInfo = "不靠马路" });
            if (_maxstatemodel._window == "1") _maxstatemodel.RoomInfoList.Add(new RoomInfoTemplateModel { RoomInfo = "有窗" });
            if (_maxstatemodel._quiet == "1") _maxstatemodel.RoomInfoList.Add(new RoomInfoTemplateModel { RoomInfo = "安静" });
            if (_maxstatemodel._smokeless == "1") _maxstatemodel.RoomInfoList.Add(new RoomInfoTemplateModel { RoomInfo = "无烟房" });
            #region 客房服务的按钮状态
            // Both housekeeping buttons follow the same switch from HousekeepSetControl, so they
            // are either both visible or both collapsed.
            if (HousekeepSetControl.HousekeepingSet())
            {
                _minstatemodel.ChkOkBtnVisibility = Visibility.Visible;
                _minstatemodel.ChkRoomBtnVisibility = Visibility.Visible;
            }
            else
            {
                _minstatemodel.ChkOkBtnVisibility = Visibility.Collapsed;
                _minstatemodel.ChkRoomBtnVisibility = Visibility.Collapsed;
            }

            #endregion
            // Attached before the price block so that block can write through
            // _minstatemodel.MaxStateModel to the same object.
            _minstatemodel.MaxStateModel = _maxstatemodel;

            #region 房价信息
            // Only a _is_handprice of "2" triggers the event lookup; if no event matches the
            // activity code, the price tip and info keep their service values.
            if (_maxstatemodel._is_handprice == "2")
            {
                THEventMain thEventMain = ServiceConnect.HotelConnect.SearchTHEventMain(new THEventMain() { _event_code = _maxstatemodel.activity_code }).FirstOrDefault();
                if (thEventMain != null)
                {
                    _minstatemodel.MaxStateModel.RoomPriceTip = "房价活动【" + thEventMain._event_name + "】";
                    _minstatemodel.MaxStateModel.RoomPriceInfo = "(" + thEventMain._event_name + ")";
                }
            }


            #endregion
            // Loads the order's accounts into this view model's AccountsOrdersList and
            // AccountsOrders, not into the max model.
            QueryAccountOrder(_maxstatemodel);
            // OC enables marking dirty and OD enables marking neat; other states keep the button
            // flags from the service.
            if (_minstatemodel._room_state_code.Equals(Constants.OC))
            {
                _minstatemodel.MaxStateModel.IsDirtyBtn = true;
                _minstatemodel.MaxStateModel.IsNeatBtn = false;
            }
            else if (_minstatemodel._room_state_code.Equals(Constants.OD))
            {
                _minstatemodel.MaxStateModel.IsDirtyBtn = false;
                _minstatemodel.MaxStateModel.IsNeatBtn = true;
            }
        }


        /// <summary>
        /// 发送刷新房态的消息
        /// </summary>
        /// <param name="_minstatemodel"></param>
        /// <param name="isLianFang"></param>
        public void RefreshRoomState(RoomMinStateModel _minstatemodel, bool isLianFang = false)
        {
            // Grouped rooms with _group_mark "1" refresh every room of the related order when
            // isLianFang is set; all other cases refresh just this room.
            if (isLianFang)
            {
                if (_minstatemodel._group_mark == "1")
                {//如果为联房，刷新联房内所有房间
                    // The related order code _rela_code is used as the order number, so every room
                    // booked under that relation is collected.
                    List<string> _groups = ServiceConnect.RoomConnect.QueryRoomOrder(new TRRoom() { _order_no = _minstatemodel._rela_code }).Select(cc => cc._room_code).ToList();
                    Common.MessageEx.RefreshRoomStateEx(_groups);
                }
                else
                {
                    Common.MessageEx.RefreshRoomStateEx(_minstatemodel._room_code);
                }
            }
            else
            {
                Common.MessageEx.RefreshRoomStateEx(_minstatemodel._room_code);
            }
        }

        /// <summary>
        /// Loads the guest's stored photo for the given archives number into maxItem.ImageSource; a
        /// blank number, no matching guest or no photo leaves the image unchanged.
        /// </summary>
        private void ShowImage(string archivesNo, RoomMaxStateModel maxItem)
        {
            if (!string.IsNullOrWhiteSpace(archivesNo))
            {
                var guestInfo = ServiceConnect.UserConnect.SearchUGuest(new TUGuest { _archives_no = archivesNo });
                if (guestInfo.Count > 0)
                {
                    // Only the first matching guest is used; its _id must have a value, since
                    // .Value is read directly.
                    var photo = ServiceConnect.HotelConnect.SearchBlobFile("t_u_guest", guestInfo.First()._id.Value, "宾客相片");
                    if (photo != null)
                    {
                        System.IO.MemoryStream memStream = new System.IO.MemoryStream(photo);
                        // The stream is rewound to the start so BitmapImage reads the whole byte
                        // array.
                        memStream.Seek(0, System.IO.SeekOrigin.Begin);
                        // BitmapImage is created on the UI thread because the image is bound
                        // there; Invoke waits until it is assigned.
                        System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                           {
                               BitmapImage bi3 = new BitmapImage();
                               bi3.BeginInit();
                               bi3.StreamSource = memStream;
                               bi3.EndInit();
                               maxItem.ImageSource = bi3;
                           }));

                    }
                }
            }
        }
        /// <summary>
        /// 刷新房态的中化
        /// </summary>
        /// <param name="_minstatemodel"></param>
        public void RefreshMediumFWardRoomState(RoomMinStateModel _minstatemodel)
        {
            // Clears the medium model's forward-booking rows and rebuilds them from the service; a
            // null or empty result leaves the list empty.
            _minstatemodel.MediumStateModel._WardRoomStates.Clear();
            // The start date passed is 14 days from now; how many days come back is decided by the
            // service.
            DateTime start = DateTime.Now.AddDays(14); //展示14天的信息
            ObservableCollection<FWardRoomState> FwardRoomStates = ServiceConnect.UserConnect.SelectFwardRoomStateByRoomCode(start, new Model.RoomService.TRRoom() { _room_code = _minstatemodel._room_code });
            //移除第一行预订数据信息
            if (FwardRoomStates == null || FwardRoomStates.Count == 0)
            {
                return;
            }
            // The first returned row is dropped before the rest are turned into display rows.
            FwardRoomStates.RemoveAt(0);
            ForWardRoomsModel fItem;
            foreach (var item in FwardRoomStates)
            {
                fItem = new ForWardRoomsModel();
                // Each string in a row's Content becomes one cell, so a row with 14 entries yields
                // 14 FWRoomModel cells.
                foreach (var fr in item.Content)
                {
                    fItem._FwrRooms.Add(new FWRoomModel { _Content = fr });
                }
                _minstatemodel.MediumStateModel._WardRoomStates.Add(fItem);
            }
        }
        /// <summary>
        /// 刷新房态的最大化
        /// </summary>
        /// <param name="_minstatemodel"></param>
        public void RefreshMaxFWardRoomState(RoomMinStateModel _minstatemodel)
        {
            // Same steps as RefreshMediumFWardRoomState, writing into the maximised model instead.
            _minstatemodel.MaxStateModel._WardRoomStates.Clear();
            DateTime start = DateTime.Now.AddDays(14); //展示14天的信息
            ObservableCollection<FWardRoomState> FwardRoomStates = ServiceConnect.UserConnect.SelectFwardRoomStateByRoomCode(start, new Model.RoomService.TRRoom() { _room_code = _minstatemodel._room_code });
            //移除第一行预订数据信息
            if (FwardRoomStates == null || FwardRoomStates.Count == 0)
            {
                return;
            }
            FwardRoomStates.RemoveAt(0);
            ForWardRoomsModel fItem;
            foreach (var item in FwardRoomStates)
            {
                fItem = new ForWardRoomsModel();
                foreach (var fr in item.Content)
                {
                    fItem._FwrRooms.Add(new FWRoomModel { _Content = fr });
                }
                _minstatemodel.MaxStateModel._WardRoomStates.Add(fItem);
            }
        }


        /// <summary>
        /// 加载账务数据
        /// </summary>
        /// <param name="_maxmodel"></param>
        public void QueryAccountOrder(RoomMaxStateModel _maxmodel)
        {
            try
            {
                // Clears the old collection first, so views bound to it empty out before the new
                // one arrives.
                AccountsOrdersList.Clear();
                AccountsOrdersList = new ObservableCollection<AccountsOrder>();
                // If the service returns null, the getter later hands back a new empty collection,
                // so the checks below and FirstOrDefault still work.
                this.AccountsOrdersList = ServiceConnect.UserConnect.QueryUOrder(new TUOrder { _order_no = _maxmodel._order_no });
                if (AccountsOrdersList != null && AccountsOrdersList.Count > 0)
                {
                    try
                    {
                        // The deposit balance is looked up by the first order's number and copied
                        // onto that order only.
                        THAccounts queryUser = new THAccounts { _no = AccountsOrdersList[0]._order_no };
                        ThAccountsList = ServiceConnect.HotelConnect.SelectHAccountsYuee(queryUser);
                        if (ThAccountsList != null && ThAccountsList.Count > 0)
                        {
                            AccountsOrdersList[0].ExistDeposit = ThAccountsList[0].ExistDeposit;
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                    }
                }


                // When no order matches, null is assigned and the getter then returns a new empty
                // AccountsOrder, so bindings never see null.
                this.AccountsOrders = AccountsOrdersList.FirstOrDefault(x => x._order_no == _maxmodel._order_no);


            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// 加载房态日志(最大化)
        /// </summary>
        public void QueryRoomLog_Max(RoomMinStateModel _minstatemodel)
        {
            // Fetches up to ten status-log entries by room number; the medium version below does
            // the same for the medium model.
            _minstatemodel.MaxStateModel.RoomLogList = (ServiceConnect.RoomConnect.SearchRRoomStateLog(new TRRoomStateLog { _room_num = _minstatemodel._room_no, _top_count = 10 }));
        }
        /// <summary>
        /// 加载房态日志(中化)
        /// </summary>
        public void QueryRoomLog_Medium(RoomMinStateModel _minstatemodel)
        {
            _minstatemodel.MediumStateModel.RoomLogList = (ServiceConnect.RoomConnect.SearchRRoomStateLog(new TRRoomStateLog { _room_num = _minstatemodel._room_no, _top_count = 10 }));

        }

        public void QueryOrderLog(RoomMinStateModel _minstatemodel)
        {
            // The old list is cleared before being replaced by the check-in log page for the
            // room's order.
            _minstatemodel.MaxStateModel.OrderLogList.Clear();
            _minstatemodel.MaxStateModel.OrderLogList = ServiceConnect.UserConnect.SearchUCheckInLog(new TUCheckInLog { _order_no = _minstatemodel._order_no }, null).List;

        }


        #region 客房操作
        /// <summary>
        /// 锁定客房
        /// </summary>
        public void LockRoom(RoomMinStateModel rm)
        {
            // The refresh message goes out only when the service reports Constants.SUCCESS;
            // otherwise the board keeps the old state.
            var res = ServiceConnect.RoomConnect.UpdateRRoom(new TRRoom() { _id = rm._id, _lock_room = 1 });
            if (res.Equals(Constants.SUCCESS))
            {
                Common.MessageEx.RefreshRoomStateEx(rm._room_code);                 ////向客户端发送消息改变客房状态 刷新客房状态
            }
        }
        /// <summary>
        /// 客房可用
        /// </summary>
        public void AvailableRoom(RoomMinStateModel rm)
        {
            //1。将维修状态改变成无需维修状态。
            if (rm._room_state_code == Common.Constants.OO)
            {
                // For an OO room, the first repair plan matched by room code and _not_state 3 is
                // closed; with no plan found nothing changes.
                TRRepairPlan tr = ServiceConnect.RoomConnect.SearchRRepairPlan(new TRRepairPlan { _room_code = rm._room_code, _not_state = 3 }).FirstOrDefault();
                if (tr == null)
                {
                    return;
                }
                // The plan is stamped with state 1, the current user and the current time before
                // the dialog opens, so RepairResultWnd receives a completed plan to confirm.
                tr._state = 1; //改变维修计划状态
                tr._end_op = User.GetUser()._user_id; //维修人
                tr._end_time = System.DateTime.Now;
                // Owned by the main window and shown modally, so the call blocks until the dialog
                // closes.
                RepairResultWnd windows = new RepairResultWnd(tr, false)
                {
                    Owner = Application.Current.MainWindow
                };//尾随窗口
                windows.ShowDialog();
            }
            else
            {
                // For any other state, only a locked room is changed, by clearing _lock_room; no
                // refresh message is sent here.
                if (rm._lock_room == "1")
                {
                    ////该房为锁房状态，应将锁房状态解除
                    ServiceConnect.RoomConnect.UpdateRRoom(new TRRoom() { _id = rm._id, _lock_room = 0 });
                }
            }
        }

        /// <summary>
        /// 改变房间状态
        /// </summary>
        public void ChangedRoomState(RoomMinStateModel rm, string roomstate)
        {
            // Sends id, state code and room code together; a refresh for the room is broadcast
            // only after Constants.SUCCESS.
            TRRoom tr = new TRRoom() { _id = rm._id, _room_state_code = roomstate, _room_code = rm._room_code };

            var res = ServiceConnect.RoomConnect.UpdateorAddRRoom(tr);
            if (res.Equals(Constants.SUCCESS))
            {
                Common.MessageEx.RefreshRoomStateEx(rm._room_code);                 ////向客户端发送消息改变客房状态 刷新客房状态
            }
        }

        /// <summary>
        /// 解除联房关系
        /// </summary>
        public void CancelAllianceRoom(RoomMinStateModel rm)
        {
            // Splits a room out of its group: the first relation row for its order gets a new
            // serial as relation code and loses its group mark, then only this tile is refreshed
            // locally through RefreshMin.
            var tempdata = ServiceConnect.UserConnect.SearchUOrderRela(new TUOrderRela { _order_no = rm._order_no });
            TUOrderRela data = tempdata != null && tempdata.Count > 0 ? tempdata.First() : null;
            if (data == null) return;
            // A fresh serial of type DDGX gives the order a relation code of its own, so it no
            // longer shares one with the other rooms.
            data._rela_code = WareHouseConnect.GetSerialNo(Constants.DDGX);
            data._group_mark = null;
            ServiceConnect.UserConnect.UpdateUOrderRela(data);//解除联房关系
            //直接刷新该房的状态
            RefreshMin(rm);
        }

        #endregion


        #endregion

        #region 公有成员

        #region 进度条

        #region 字段
        private double _loadwidth;
        private bool _IsBusy; // Backing store, for IsBusy property

        /// <summary>
        /// Default busy text taken from Constants.TOOLTIPSLEEP; BusyContent can replace it.
        /// </summary>
        private string _BusyContent = Constants.TOOLTIPSLEEP; // Backing store, for BusyContent property

        private bool isoneload = true;

        /// <summary>
        /// 状态未返回时进度条不变
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return _IsBusy;
            }
            set
            {

                // Only a real change does anything; while a load is running IsBusy stays true, so
                // a second Refresh does not start another worker.
                if (this._IsBusy != value)
                {
                    this._IsBusy = value;

                    this.RaisePropertyChanged("IsBusy");

                    // Turning IsBusy on starts a new BackgroundWorker that runs Refresh_Implement;
                    // turning it off only raises the change.
                    if (_IsBusy)
                    {
                        BackgroundWorker worker = new BackgroundWorker();
                        worker.DoWork += OnBackgroundWorkerDoWork;
                        worker.RunWorkerCompleted += OnBackgroundWorkerRunWorkerCompleted;

                        // Execution starts here.
                        worker.RunWorkerAsync();

                    }
                }
            }
        }




        /// <summary>
        /// Unhooks both handlers from the finished worker and clears IsBusy, which also hides the
        /// busy indicator; it runs whether the load succeeded or threw.
        /// </summary>
        private void OnBackgroundWorkerRunWorkerCompleted(object sender,
    RunWorkerCompletedEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            worker.DoWork -= OnBackgroundWorkerDoWork;
            worker.RunWorkerCompleted -= OnBackgroundWorkerRunWorkerCompleted;
            IsBusy = false;
        }

        private void OnBackgroundWorkerDoWork(object sender, DoWorkEventArgs e)
        {

            // The whole board load happens on the worker thread.
            Refresh_Implement();
        }
        /// <summary>
        /// 状态未返回时进度条
        /// </summary>
        public string BusyContent
        {
            get
            {
                return _BusyContent;
            }
            set
            {
                _BusyContent = value;
                this.RaisePropertyChanged("BusyContent");
            }
        }
        /// <summary>
        /// 进度条的长度
        /// </summary>
        public double _LoadWidth
        {
            get { return _loadwidth; }
            set
            {
                _loadwidth = value;
                this.RaisePropertyChanged("_LoadWidth");
            }
        }

        /// <summary>
        /// 查询房间入住情况  是否为第一次加载
        /// </summary>
        public bool _IsOneLoad
        {
            get { return isoneload; }
            set
            {
                isoneload = value;
                this.RaisePropertyChanged("_IsOneLoad");
            }
        }
        #endregion
        #endregion
        #region 状态栏字段
        /// <summary>
        /// Backing list of type "2" system constants; InitializeCondition expects at least four
        /// rows, ordered all, vacant, occupied and maintenance.
        /// </summary>
        ObservableCollection<THSysConstant> hsysconstant = new ObservableCollection<THSysConstant>();
        /// <summary>
        /// 系统常量表
        /// 房间以及楼层当前入住情况
        /// </summary>
        public ObservableCollection<THSysConstant> _hSysConstant
        {
            get
            {
                return hsysconstant;
            }
            set
            {
                hsysconstant = value;
                this.RaisePropertyChanged("_hSysConstant");
            }
        }


        /// <summary>
        /// Backing list for RefreshCheckInLog, which clears and refills the same instance.
        /// </summary>
        ObservableCollection<TUOrder> _checkinloglist = new ObservableCollection<TUOrder>();
        /// <summary>
        /// 入住记录（流的展示）
        /// </summary>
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
        #region 房态图列表字段
        /// <summary>
        /// Holds buildings and floors together; entries with parent code "0" are buildings, the
        /// rest are floors pointing to their building by code.
        /// </summary>
        ObservableCollection<BuildingCategory> _buildingcategorylist = new ObservableCollection<BuildingCategory>();
        /// <summary>
        /// 表示房态图的行
        /// </summary>
        public ObservableCollection<BuildingCategory> BuildingCategoryList
        {
            get
            {
                return _buildingcategorylist;
            }
            set
            {
                _buildingcategorylist = value;
                this.RaisePropertyChanged("BuildingCategoryList");
            }
        }

        /// <summary>
        /// The collection the board shows; filter handlers replace it with new collections, leaving
        /// LatestAllRoomStateList unchanged.
        /// </summary>
        ObservableCollection<RoomStateModel> _roomstatelist = new ObservableCollection<RoomStateModel>();
        /// <summary>
        /// 表示房态图
        /// </summary>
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
        /// The unfiltered board from the last full load; RefreshRoomList patches rooms in it, and
        /// every count and filter starts from it.
        /// </summary>
        ObservableCollection<RoomStateModel> _LatestAllRoomStateList = new ObservableCollection<RoomStateModel>();
        /// <summary>
        /// 保存最新的房态图的字段
        /// </summary>
        public ObservableCollection<RoomStateModel> LatestAllRoomStateList
        {
            get
            {
                return _LatestAllRoomStateList;
            }
            set
            {
                _LatestAllRoomStateList = value;
                this.RaisePropertyChanged("OldRoomStateList");
            }
        }
        #endregion





        #region 房态图列表大小控制字段

        /// <summary>
        /// Tile size applied by SetRoomMinStateModel and RecoverRoomItem; set to 150 by 50 in the
        /// constructor.
        /// </summary>
        public double SmallRoomItemWidth;
        public double SmallRoomItemHeight;
        /// <summary>
        /// Six columns per floor group by default; the value is copied into each group when it is
        /// built, so a change shows only after the board is rebuilt.
        /// </summary>
        private int _ColumnCountNow = 6;
        public int ColumnCountNow
        {
            get { return _ColumnCountNow; }
            set
            {
                _ColumnCountNow = value;
                RaisePropertyChanged("ColumnCountNow");
            }
        }
        private double _RoomStateGridWidth = 0;
        /// <summary>
        /// 房态图列表外边框的长和高
        /// </summary>
        public double RoomStateGridWidth
        {
            get { return _RoomStateGridWidth; }
            set
            {
                _RoomStateGridWidth = value;
                this.RaisePropertyChanged("RoomStateGridWidth");
            }
        }
        private float _Rents;
        /// <summary>
        /// 房间出租率
        /// </summary>
        public float Rents
        {
            // Occupied rooms divided by all rooms, set by InitializeCondition: 12 occupied out of
            // 48 gives 0.25; with no rooms the float division yields NaN.
            get { return _Rents; }
            set
            {
                _Rents = value;
                this.RaisePropertyChanged("Rents");
            }
        }



        #endregion

        /// <summary>
        /// 状态栏前四个 房间统计
        /// </summary>
        private RoomModel _room;
        /// <summary>
        /// Created on first read, so bindings never receive null even before anything is assigned.
        /// </summary>
        public RoomModel Room
        {
            get
            {
                if (this._room == null)
                {
                    this._room = new RoomModel();
                }

                return this._room;
            }
            set
            {
                this._room = value;
                this.RaisePropertyChanged("Room");
            }
        }



        #region 当前入住详细信息

        #region 字段
        private ObservableCollection<AccountsOrder> _accountsOrdersList;
        private AccountsOrder _accountsOrders;
        private ObservableCollection<Accounts> _thAccounts;
        private object _Condition;
        #endregion

        /// <summary>
        /// Lazily creates an empty collection, so QueryAccountOrder can read it right after the
        /// service returned null.
        /// </summary>
        public ObservableCollection<AccountsOrder> AccountsOrdersList
        {
            get
            {
                if (this._accountsOrdersList == null)
                {
                    this._accountsOrdersList = new ObservableCollection<AccountsOrder>();
                }

                return this._accountsOrdersList;
            }
            set
            {
                this._accountsOrdersList = value;
                this.RaisePropertyChanged("AccountsOrdersList");
            }
        }

        /// <summary>
        /// Returns a new empty order when none is set, keeping bound fields non-null.
        /// </summary>
        public AccountsOrder AccountsOrders
        {
            get
            {
                if (this._accountsOrders == null)
                {
                    this._accountsOrders = new AccountsOrder();
                }

                return this._accountsOrders;
            }
            set
            {
                this._accountsOrders = value;
                this.RaisePropertyChanged("AccountsOrders");
            }
        }

        public ObservableCollection<Accounts> ThAccountsList
        {
            get
            {
                if (this._thAccounts == null)
                {
                    this._thAccounts = new ObservableCollection<Accounts>();
                }

                return this._thAccounts;
            }
            set
            {
                this._thAccounts = value;
                this.RaisePropertyChanged("ThAccountsList");
            }
        }


        #endregion


        #region 刷新条件
        /// <summary>
        /// 勾选条件时，对条件进行校验
        /// </summary>
        public ICommand CheckConditionCommand
        {
            get
            {
                // Each read returns a new command wrapping CheckConditionHandle.
                return new DelegateCommand<object>(CheckConditionHandle);
            }
        }
        /// <summary>
        /// Filters the board by the ticked conditions: within one group the ticked options are
        /// combined as a union, and the six groups are intersected. A group with nothing ticked, or
        /// with every option ticked, does not restrict anything. Ticking building B1 and states VC
        /// and VD shows only B1 rooms that are VC or VD.
        /// </summary>
        public void CheckConditionHandle(object Condition)
        {
            //1. 将RoomStateList转换成临时roomMinStateList
            ObservableCollection<RoomMinStateModel> allRoomList = new ObservableCollection<RoomMinStateModel>();
            // Flattens every floor group of the master list into one room list, so filtering
            // always starts from the unfiltered board.
            this.LatestAllRoomStateList.ToList().ForEach(x => { x.RModelList.ToList().ForEach(y => { allRoomList.Add(y); }); });
            //2. 点击条件，刷新RoomStateList 
            ObservableCollection<RoomMinStateModel> BuildingRoomList = new ObservableCollection<RoomMinStateModel>();
            ObservableCollection<RoomMinStateModel> FloorRoomList = new ObservableCollection<RoomMinStateModel>();
            ObservableCollection<RoomMinStateModel> RoomStateRoomList = new ObservableCollection<RoomMinStateModel>();
            ObservableCollection<RoomMinStateModel> RoomTypeRoomList = new ObservableCollection<RoomMinStateModel>();
            ObservableCollection<RoomMinStateModel> StandardRoomList = new ObservableCollection<RoomMinStateModel>();
            ObservableCollection<RoomMinStateModel> GuestResRoomList = new ObservableCollection<RoomMinStateModel>();

            // Only checked options count; SetChooseRes compares this selection with the whole
            // group to spot the none-or-all case.
            var visibleBuildingCondition = _BuildingConditions.Where(x => x._IsChecked == true).ToList();
            var visibleFloorCondition = _FloorConditions.Where(x => x._IsChecked == true).ToList();
            var visibleRoomStateCondition = _RoomStateConditions.Where(x => x._IsChecked == true).ToList();
            var visibleRoomTypeCondition = _RoomTypeConditions.Where(x => x._IsChecked == true).ToList();
            var visibleStandardCondition = _StandardConditions.Where(x => x._IsChecked == true).ToList();
            var visibleGuestConditions = _GuestSourceConditions.Where(x => x._IsChecked == true).ToList();

            SetChooseRes("building", BuildingRoomList, allRoomList, visibleBuildingCondition, _BuildingConditions);
            SetChooseRes("floor", FloorRoomList, allRoomList, visibleFloorCondition, _FloorConditions);
            SetChooseRes("roomState", RoomStateRoomList, allRoomList, visibleRoomStateCondition, _RoomStateConditions);
            SetChooseRes("roomType", RoomTypeRoomList, allRoomList, visibleRoomTypeCondition, _RoomTypeConditions);
            SetChooseRes("standard", StandardRoomList, allRoomList, visibleStandardCondition, _StandardConditions);
            SetChooseRes("guestSource", GuestResRoomList, allRoomList, visibleGuestConditions, _GuestSourceConditions);

            //3. 求交集合
            ObservableCollection<RoomMinStateModel> chooseRoomList = new ObservableCollection<RoomMinStateModel>();
            // Intersect uses the room type's default equality; all six lists hold references taken
            // from the same allRoomList, so a room passes only if it is in every one.
            BuildingRoomList.Intersect(FloorRoomList).Intersect(RoomStateRoomList).Intersect(RoomTypeRoomList).Intersect(StandardRoomList).Intersect(GuestResRoomList).ToList().ForEach(x => { chooseRoomList.Add(x); });

            //4.根据datacontainer刷新房态图
            ObservableCollection<RoomStateModel> roomState = new ObservableCollection<RoomStateModel>();
            // Regroups the chosen rooms under the same building-then-floor order as
            // Refresh_Implement, again dropping empty floors.
            var buildings = this.BuildingCategoryList.Where(b => b._parent_code == "0");
            foreach (var bitem in buildings)
            {
                if (bitem == null) continue;
                var floors = this.BuildingCategoryList.Where(f => f._parent_code == bitem._code);
                if (floors == null) continue;
                foreach (var fitem in floors)
                {
                    RoomStateModel roomItem = new RoomStateModel
                    {
                        BuildingTitle = bitem._title,
                        FloorTitle = fitem._title,
                        _ColumnCount = this.ColumnCountNow
                    };
                    // Matches on titles because SetRoomMinStateModel stored titles in _building
                    // and _floor.
                    var temp = from r in chooseRoomList where r._building.Equals(bitem._title) && r._floor.Equals(fitem._title) select r;
                    temp = temp.ToList();
                    if (temp.Count() > 0)
                    {
                        foreach (var ritem in temp)
                        {
                            // Resets each chosen tile to the small view and closes any open popup
                            // before it reappears.
                            RecoverRoomItem(ritem);
                            roomItem.RModelList.Add(ritem);
                        }
                        roomState.Add(roomItem);
                    }
                }
            }
            // Only the shown list is replaced, and the conditions are not rebuilt, so the tick
            // marks stay as the user set them.
            this.RoomStateList = roomState;
        }
        /// <summary>
        /// Puts a tile back to its small state: tile size from the class fields, both detail panels
        /// hidden, the small view visible and its popup closed.
        /// </summary>
        private void RecoverRoomItem(RoomMinStateModel ritem)
        {
            double w = this.SmallRoomItemWidth;
            double h = this.SmallRoomItemHeight;
            ritem.RestoredWidth = w;
            ritem.RestoredHeight = h;
            ritem.Lived_Visibility = false;
            ritem.Not_Lived_Visibility = false;
            ritem.MinState_Visibility = true;
            ritem._IsOpen = false;
        }
        /// <summary>
        /// Maps a standard condition code to the text stored in _standard_type: "1", "2" and "3" to
        /// their Chinese labels, "4" to "4", and any other code to null.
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
        private void SetChooseRes(string conditionType, ObservableCollection<RoomMinStateModel> chooseRes, ObservableCollection<RoomMinStateModel> allRoomList, List<ConditionsModel> selectedConditions, ObservableCollection<ConditionsModel> allConditions)
        {
            // No ticked option or every option ticked means this group allows all rooms, so the
            // whole list is copied and the per-condition work is skipped.
            if (selectedConditions.Count() == 0 || selectedConditions.Count() == allConditions.Count())
            {
                allRoomList.ToList().ForEach(x => { if (!chooseRes.Contains(x)) { chooseRes.Add(x); } });
                return;
            }
            foreach (var item in selectedConditions)
            {
                List<RoomMinStateModel> buildingRooms = new List<RoomMinStateModel>();
                switch (conditionType)
                {
                    case "building":
                        // Condition titles carry counts in brackets, such as "B1(10/3)", so the
                        // text before the first '(' is compared with the room's building title.
                        buildingRooms = allRoomList.ToList().Where(x => x._building == item._ConditionTitile.Split('(')[0]).ToList();
                        break;
                    case "floor":
                        // Floor titles are built as building title plus floor title, so
                        // "B1F3(12/4)" matches rooms whose _building plus _floor is "B1F3".
                        buildingRooms = allRoomList.ToList().Where(x => (x._building + x._floor) == item._ConditionTitile.Split('(')[0]).ToList();
                        break;
                    case "roomState":
                        // YL, YEZT2 and YEZT3 are pseudo-states matched on due check-out and
                        // balance codes; every other code is compared with the room state code
                        // directly.
                        if (item._ConditionCode == "YL")
                        {//预离
                            buildingRooms = allRoomList.ToList().Where(x => x._due_check_out_time == "1").ToList();
                        }
                        else if (item._ConditionCode == "YEZT2")
                        {//催款
                            buildingRooms = allRoomList.ToList().Where(x => x._Balance == Constants.YEZT2).ToList();
                        }
                        else if (item._ConditionCode == "YEZT3")
                        {//欠款
                            buildingRooms = allRoomList.ToList().Where(x => x._Balance == Constants.YEZT3).ToList();
                        }
                        else
                        {//状态
                            buildingRooms = allRoomList.ToList().Where(x => x._room_state_code == item._ConditionCode).ToList();
                        }
                        break;
                    case "roomType":
                        buildingRooms = allRoomList.ToList().Where(x => x._room_type_code == item._ConditionCode).ToList();
                        break;
                    case "standard":
                        // The condition code is turned into the stored text first, so code "1"
                        // selects rooms whose _standard_type is the label that Convert2StdTypeName
                        // returns for "1".
                        buildingRooms = allRoomList.ToList().Where(x => x._standard_type == Convert2StdTypeName(item._ConditionCode)).ToList();
                        break;
                    case "guestSource":
                        // Guest source is matched by the title text before '(', not by the FIT,
                        // MEMBER, UNIT or AGENT codes.
                        buildingRooms = allRoomList.ToList().Where(x => x._market_type == item._ConditionTitile.Split('(')[0]).ToList();
                        break;
                    default:
                        break;
                }
                // Contains avoids adding a room twice when it meets two ticked options in the same
                // group.
                buildingRooms.ForEach(x => { if (!chooseRes.Contains(x)) { chooseRes.Add(x); } });
            }
        }

        /// <summary>
        /// 勾选状态查看时，状态查询结合条件查询
        /// </summary>
        public ICommand CheckRoomStateCommand
        {
            get
            {
                // Each read returns a new command wrapping CheckRoomStateHandle.
                return new DelegateCommand<THSysConstant>(CheckRoomStateHandle);
            }
        }
        /// <summary>
        /// Filters the board by one status-bar entry, chosen by its _second_value, then rebuilds
        /// all conditions, which clears every tick.
        /// </summary>
        public void CheckRoomStateHandle(THSysConstant sys)
        {
            ObservableCollection<RoomMinStateModel> allRoomList = new ObservableCollection<RoomMinStateModel>();
            this.LatestAllRoomStateList.ToList().ForEach(x => { x.RModelList.ToList().ForEach(y => { allRoomList.Add(y); }); });

            ObservableCollection<RoomMinStateModel> chooseRoomList = new ObservableCollection<RoomMinStateModel>();
            switch (sys._second_value)
            {
                case "ALL":
                    // "ALL" reuses the flattened list itself rather than copying it.
                    chooseRoomList = allRoomList;
                    break;
                case "VC":
                    // "VC" covers vacant clean and vacant dirty, "OC" covers occupied clean and
                    // dirty, and "OO" only maintenance rooms.
                    allRoomList.ToList().Where(x => x._room_state_code == Constants.VC || x._room_state_code == Constants.VD).ToList().ForEach(y => { chooseRoomList.Add(y); });
                    break;
                case "OC":
                    allRoomList.ToList().Where(x => x._room_state_code == Constants.OC || x._room_state_code == Constants.OD).ToList().ForEach(y => { chooseRoomList.Add(y); });
                    break;
                case "OO":
                    allRoomList.ToList().Where(x => x._room_state_code == Constants.OO).ToList().ForEach(y => { chooseRoomList.Add(y); });
                    break;
                // Any other value leaves chooseRoomList empty, so the board shows no floors.
                default:
                    break;
            }
            ObservableCollection<RoomStateModel> roomState = new ObservableCollection<RoomStateModel>();
            var buildings = this.BuildingCategoryList.Where(b => b._parent_code == "0");
            foreach (var bitem in buildings)
            {
                if (bitem == null) continue;
                var floors = this.BuildingCategoryList.Where(f => f._parent_code == bitem._code);
                if (floors == null) continue;
                foreach (var fitem in floors)
                {
                    RoomStateModel roomItem = new RoomStateModel
                    {
                        BuildingTitle = bitem._title,
                        FloorTitle = fitem._title,
                        _ColumnCount = this.ColumnCountNow
                    };
                    var temp = from r in chooseRoomList where r._building.Equals(bitem._title) && r._floor.Equals(fitem._title) select r;
                    temp = temp.ToList();
                    if (temp.Count() > 0)
                    {
                        foreach (var ritem in temp)
                        {
                            RecoverRoomItem(ritem);
                            roomItem.RModelList.Add(ritem);
                        }
                        roomState.Add(roomItem);
                    }
                }
            }
            this.RoomStateList = roomState;


            // Rebuilding the conditions resets every check box, since InitializeCondition creates
            // all options unchecked.
            InitializeCondition();
        }
        /// <summary>
        /// 按建筑分离出来
        /// </summary>
        public void RefreshByBuilding(string title)
        {
            // Walks backwards so removing a group does not shift the index of groups still to be
            // checked. It edits RoomStateList in place, so while that is still the same collection
            // as LatestAllRoomStateList, the master list shrinks too.
            for (int i = RoomStateList.Count - 1; i >= 0; i--)
            {
                if (RoomStateList[i].Title != title)
                {
                    RoomStateList.Remove(RoomStateList[i]);
                }
            }
        }

        /// <summary>
        /// Recomputes the status-bar counts, occupancy rate and all seven condition groups from the
        /// master list, creating every option unchecked. UI-bound values are assigned through
        /// Application.Current.Dispatcher.Invoke, while the service lookups for room types and
        /// reservations run on the calling thread.
        /// </summary>
        public void InitializeCondition()
        {
            //初始化全部的条件

            //1. 将RoomStateList转换成临时roomMinStateList
            ObservableCollection<RoomMinStateModel> allRoomList = new ObservableCollection<RoomMinStateModel>();
            // Counts come from the unfiltered master list, so they stay the same whatever filter
            // is shown.
            this.LatestAllRoomStateList.ToList().ForEach(x => { x.RModelList.ToList().ForEach(y => { allRoomList.Add(y); }); });

            //  根据新的数据集合刷新房间字段
            var roomCounts = allRoomList;
            int allCount = roomCounts.Count;//全部
            int occupyCount = allRoomList.Where(x => x._room_state_code == Constants.OC || x._room_state_code == Constants.OD).Count();

            Application.Current.Dispatcher.Invoke(new Action(() =>
                 {
                     // Assumes the first four constants are, in order, all, vacant, occupied and
                     // maintenance; fewer than four rows makes the indexing throw.
                     _hSysConstant[0]._name = "全部(" + allCount + ")";
                     _hSysConstant[1]._name = "空房(" + allRoomList.Where(x => x._room_state_code == Constants.VC || x._room_state_code == Constants.VD).Count() + ")";
                     _hSysConstant[2]._name = "住人(" + occupyCount + ")";
                     _hSysConstant[3]._name = "维修(" + allRoomList.Where(x => x._room_state_code == Constants.OO).Count() + ")";
                 }));
            // The cast makes the division floating point, so 12 occupied out of 48 rooms gives
            // 0.25 instead of integer 0.
            Rents = (float)occupyCount / allCount;
            int vcRoomCount = 0;
            int vdRoomCount = 0;
            int ocRoomCount = 0;
            int odRoomCount = 0;
            int ooRoomCount = 0;
            int ylRoomCount = 0;
            int cyRoomCount = 0;
            int qkRoomCount = 0;

            vcRoomCount = allRoomList.Where(x => x._room_state_code == Constants.VC).Count();
            vdRoomCount = allRoomList.Where(x => x._room_state_code == Constants.VD).Count();
            ocRoomCount = allRoomList.Where(x => x._room_state_code == Constants.OC).Count();
            odRoomCount = allRoomList.Where(x => x._room_state_code == Constants.OD).Count();
            ooRoomCount = allRoomList.Where(x => x._room_state_code == Constants.OO).Count();
            ylRoomCount = allRoomList.Where(x => x._due_check_out_time == "1").Count();
            cyRoomCount = allRoomList.Where(x => x._Balance == Constants.YEZT2).Count();
            qkRoomCount = allRoomList.Where(x => x._Balance == Constants.YEZT3).Count();

          
            // => _RoomStateConditions
            ObservableCollection<ConditionsModel> roomStateConds = new ObservableCollection<ConditionsModel>();
            // The state options are built on the UI thread; titles show the count in brackets,
            // which SetChooseRes strips off again by splitting on '('.
            Application.Current.Dispatcher.Invoke(new Action(() => {           
            roomStateConds.Add(new ConditionsModel { _IsChecked = false, _ConditionCode = "VC", _ConditionTitile = "空净(" + vcRoomCount + ")" });
            roomStateConds.Add(new ConditionsModel { _IsChecked = false, _ConditionCode = "VD", _ConditionTitile = "空脏(" + vdRoomCount + ")" });
            roomStateConds.Add(new ConditionsModel { _IsChecked = false, _ConditionCode = "OC", _ConditionTitile = "住人净(" + ocRoomCount + ")" });
            roomStateConds.Add(new ConditionsModel { _IsChecked = false, _ConditionCode = "OD", _ConditionTitile = "住人脏(" + odRoomCount + ")" });
            roomStateConds.Add(new ConditionsModel { _IsChecked = false, _ConditionCode = "OO", _ConditionTitile = "维修(" + ooRoomCount + ")" });
            roomStateConds.Add(new ConditionsModel { _IsChecked = false, _ConditionCode = "YL", _ConditionTitile = "预离(" + ylRoomCount + ")" });
            roomStateConds.Add(new ConditionsModel { _IsChecked = false, _ConditionCode = "YEZT2", _ConditionTitile = "催押(" + cyRoomCount + ")" });
            roomStateConds.Add(new ConditionsModel { _IsChecked = false, _ConditionCode = "YEZT3", _ConditionTitile = "欠款(" + qkRoomCount + ")" });      
            }));

            Application.Current.Dispatcher.Invoke(new Action(() => {  
            _RoomStateConditions = roomStateConds;
            }));
            // => _RoomTypeConditions

            TRRoomType[] roomTypes = ServiceConnect.RoomConnect.SearchRRoomType(new TRRoomType() { });
            // Room type titles show total and available rooms, available meaning VC or VD; 10
            // rooms of a type with 4 vacant gives "(10/4)".
            ObservableCollection<ConditionsModel> roomTypeConds = new ObservableCollection<ConditionsModel>();
            foreach (var type in roomTypes)
            {
                int totalCount = 0;
                int availableCount = 0;
                totalCount = allRoomList.Where(x => x._room_type_code == type._room_type_code).Count();
                availableCount = allRoomList.Where(x => x._room_type_code == type._room_type_code && (x._room_state_code == Constants.VC || x._room_state_code == Constants.VD)).Count();
                roomTypeConds.Add(new ConditionsModel { _IsChecked = false, _ConditionCode = type._room_type_code, _ConditionTitile = type._room_type_title + "(" + totalCount + "/" + availableCount + ")" });
            }
            Application.Current.Dispatcher.Invoke(new Action(() => {  
            _RoomTypeConditions = roomTypeConds;
            }));
            // => _FloorConditions && _BuildingConditions
            ObservableCollection<ConditionsModel> buildingConds = new ObservableCollection<ConditionsModel>();
            ObservableCollection<ConditionsModel> floorConds = new ObservableCollection<ConditionsModel>();
            // Walks the combined building and floor list once: parent code "0" gives a building
            // option, anything else a floor option, and duplicate codes are skipped.
            foreach (var bc in BuildingCategoryList)
            {
                if (bc._parent_code.Equals("0"))
                {
                    bool existFlag = false;
                    foreach (var item in buildingConds)
                    {
                        if (item._ConditionCode.Equals(bc._code))
                        {
                            existFlag = true;
                        }
                    }
                    if (!existFlag)
                    {
                        int totalCount = 0;
                        int availableCount = 0;
                        totalCount = allRoomList.Where(x => x._building == bc._title).Count();
                        availableCount = allRoomList.Where(x => x._building == bc._title && (x._room_state_code == Constants.VC || x._room_state_code == Constants.VD)).Count();
                        buildingConds.Add(new ConditionsModel { _ConditionCode = bc._code, _ConditionTitile = bc._title + "(" + totalCount + "/" + availableCount + ")", _IsChecked = false });
                    }
                }
                else
                {
                    bool existFlag = false;
                    foreach (var item in floorConds)
                    {
                        if (item._ConditionCode.Equals(bc._code))
                        {
                            existFlag = true;
                        }
                    }
                    if (!existFlag)
                    {
                        // The floor's building is found by parent code so the floor title can be
                        // prefixed with the building title, matching how SetChooseRes joins
                        // _building and _floor.
                        var build = BuildingCategoryList.Where(x => x._code == bc._parent_code).FirstOrDefault();
                        int totalCount = 0;
                        int availableCount = 0;
                        totalCount = allRoomList.Where(x => x._floor == bc._title && x._building == build._title).Count();
                        availableCount = allRoomList.Where(x => x._floor == bc._title && x._building == build._title && (x._room_state_code == Constants.VC || x._room_state_code == Constants.VD)).Count();
                        floorConds.Add(new ConditionsModel { _ConditionCode = bc._code, _ConditionTitile = build._title + bc._title + "(" + totalCount + "/" + availableCount + ")", _IsChecked = false });
                    }
                }
            }

            Application.Current.Dispatcher.Invoke(new Action(() =>
                 {
            _BuildingConditions = buildingConds;
            _FloorConditions = floorConds;              
                 }));

            // =>_StandardConditions
            var fitFang = allRoomList.Where(x => x._standard_type == "正常入住").Count();
            var tstFang = allRoomList.Where(x => x._standard_type == "特殊入住").Count();
            var hourFang = allRoomList.Where(x => x._standard_type == "钟点房").Count();
            var free = allRoomList.Where(x => x._standard_type == "4").Count();
            // Standard codes "1" to "4" pair with the texts Convert2StdTypeName returns, so each
            // count here lines up with what the filter later selects.
            ObservableCollection<ConditionsModel> standardConds = new ObservableCollection<ConditionsModel>();
            standardConds.Add(new ConditionsModel { _IsChecked = false, _ConditionCode = "1", _ConditionTitile = "全天房(" + fitFang + ")" });
            standardConds.Add(new ConditionsModel { _IsChecked = false, _ConditionCode = "2", _ConditionTitile = "特殊房(" + tstFang + ")" });
            standardConds.Add(new ConditionsModel { _IsChecked = false, _ConditionCode = "3", _ConditionTitile = "钟点房(" + hourFang + ")" });
            standardConds.Add(new ConditionsModel { _IsChecked = false, _ConditionCode = "4", _ConditionTitile = "免费房(" + free + ")" });
            Application.Current.Dispatcher.Invoke(new Action(() => {  
            _StandardConditions = standardConds;
            }));
            // => _GuestSourceConditions
            var sk = allRoomList.Where(x => x._market_type == Constants.KYSK).Count();
            var hy = allRoomList.Where(x => x._market_type == Constants.KYHY).Count();
            var dw = allRoomList.Where(x => x._market_type == Constants.KYDW).Count();
            var zj = allRoomList.Where(x => x._market_type == Constants.KYZJ).Count();
            // Counts use the KY* market-type constants, while the filter matches the title text
            // before '(' against _market_type.
            ObservableCollection<ConditionsModel> guestSourceConds = new ObservableCollection<ConditionsModel>();
            guestSourceConds.Add(new ConditionsModel { _IsChecked = false, _ConditionCode = "FIT", _ConditionTitile = "散客(" + sk + ")" });
            guestSourceConds.Add(new ConditionsModel { _IsChecked = false, _ConditionCode = "MEMBER", _ConditionTitile = "会员(" + hy + ")" });
            guestSourceConds.Add(new ConditionsModel { _IsChecked = false, _ConditionCode = "UNIT", _ConditionTitile = "单位(" + dw + ")" });
            guestSourceConds.Add(new ConditionsModel { _IsChecked = false, _ConditionCode = "AGENT", _ConditionTitile = "中介(" + zj + ")" });
            Application.Current.Dispatcher.Invoke(new Action(() => {  
            _GuestSourceConditions = guestSourceConds;
            }));


            // =>_OtherConditions
            //1、刷新【今日预订房数】
            int todayOrder = 0;
            //2、刷新【预订已入住】
            int todayArrived = 0;
            //3、刷新【团预订在住】
            int teamLive = 0;
            //4、刷新【联房在住】
            int allianceLive = 0;

            TUReserve reserve = new TUReserve();
            reserve._in_time2 = DateTime.Now;
            // Reservations are requested with _in_time2 set to now and then kept only if their
            // arrival date is today on the client side.
            var queryReserves = ServiceConnect.UserConnect.SearchUReserve(reserve).ToList().Where(x => x._in_time.Value.Date == DateTime.Now.Date).ToList();
            foreach (var item in queryReserves)
            {
                // Each reserved room not in state "1" counts as expected today; states "2" and "3"
                // also count as already arrived.
                var reserveRooms = ServiceConnect.UserConnect.SearchUReserveRoom(new TUReserveRoom { _main_order_no = item._order_no });
                foreach (var ritem in reserveRooms)
                {
                    //预抵（除了checkIn, checkOut外都是预抵,以订单为单位统计）
                    if (ritem._ReserveRoom._state != "1")
                    {
                        todayOrder = todayOrder + 1;
                        //预抵且已经入住
                        if (ritem._ReserveRoom._state == "2" || ritem._ReserveRoom._state == "3")
                        {
                            todayArrived = todayArrived + 1;
                        }
                    }
                }
            }
            // Group mark "1" counts rooms in linked stays and "2" rooms in team stays.
            allianceLive = allRoomList.Where(x => x._group_mark == "1").Count();
            teamLive = allRoomList.Where(x => x._group_mark == "2").Count();
            ObservableCollection<ConditionsModel> otherConds = new ObservableCollection<ConditionsModel>();
            otherConds.Add(new ConditionsModel { _IsChecked = false, _ConditionCode = "4", _ConditionTitile = "今日预订房数：" + todayOrder + "间" });
            otherConds.Add(new ConditionsModel { _IsChecked = false, _ConditionCode = "5", _ConditionTitile = "预订已入住：" + todayArrived + "间" });
            otherConds.Add(new ConditionsModel { _IsChecked = false, _ConditionCode = "6", _ConditionTitile = "在住团队：" + teamLive + "间" });
            otherConds.Add(new ConditionsModel { _IsChecked = false, _ConditionCode = "7", _ConditionTitile = "在住联房：" + allianceLive + "间" });
            Application.Current.Dispatcher.Invoke(new Action(() => {  
            _OtherConditions = otherConds;
            }));
        }

        #region condition

        #region 状态条件
        ObservableCollection<ConditionsModel> _roomstateconditions;
        public ObservableCollection<ConditionsModel> _RoomStateConditions
        {
            get
            {
                if (this._roomstateconditions == null)
                {
                    this._roomstateconditions = new ObservableCollection<ConditionsModel>();
                }
                return _roomstateconditions;
            }
            set
            {
                _roomstateconditions = value;
                RaisePropertyChanged("_RoomStateConditions");
            }
        }
        #endregion

        #region 房型条件
        ObservableCollection<ConditionsModel> _roomtypeconditions;
        public ObservableCollection<ConditionsModel> _RoomTypeConditions
        {
            get
            {
                if (this._roomtypeconditions == null)
                {
                    this._roomtypeconditions = new ObservableCollection<ConditionsModel>();
                }

                return _roomtypeconditions;
            }
            set
            {
                _roomtypeconditions = value;
                RaisePropertyChanged("_RoomTypeConditions");
            }
        }
        #endregion

        #region 楼宇条件
        ObservableCollection<ConditionsModel> _buildingconditions;
        public ObservableCollection<ConditionsModel> _BuildingConditions
        {
            get
            {
                if (this._buildingconditions == null)
                {
                    this._buildingconditions = new ObservableCollection<ConditionsModel>();
                }

                return _buildingconditions;
            }
            set
            {
                _buildingconditions = value;
                RaisePropertyChanged("_BuildingConditions");
            }
        }
        #endregion

        #region 楼层条件
        ObservableCollection<ConditionsModel> _floorconditions;
        public ObservableCollection<ConditionsModel> _FloorConditions
        {
            get
            {
                if (this._floorconditions == null)
                {
                    this._floorconditions = new ObservableCollection<ConditionsModel>();
                }
                return _floorconditions;
            }
            set
            {
                _floorconditions = value;
                RaisePropertyChanged("_FloorConditions");
            }
        }
        #endregion

        #region 房价条件
        ObservableCollection<ConditionsModel> _standardconditions;
        public ObservableCollection<ConditionsModel> _StandardConditions
        {
            get
            {
                if (this._standardconditions == null)
                {
                    this._standardconditions = new ObservableCollection<ConditionsModel>();
                }

                return _standardconditions;
            }
            set
            {
                _standardconditions = value;
                RaisePropertyChanged("_StandardConditions");
            }
        }
        #endregion

        #region 客源条件

        ObservableCollection<ConditionsModel> _guestSourceConditions;
        public ObservableCollection<ConditionsModel> _GuestSourceConditions
        {
            get
            {
                if (this._guestSourceConditions == null)
                {
                    this._guestSourceConditions = new ObservableCollection<ConditionsModel>();
                }

                return _guestSourceConditions;
            }
            set
            {
                _guestSourceConditions = value;
                RaisePropertyChanged("_GuestSourceConditions");
            }
        }
        #endregion

        #region 其它条件
        ObservableCollection<ConditionsModel> _otherConditions;
        public ObservableCollection<ConditionsModel> _OtherConditions
        {
            get
            {
                if (this._otherConditions == null)
                {
                    this._otherConditions = new ObservableCollection<ConditionsModel>();
                }

                return _otherConditions;
            }
            set
            {
                _otherConditions = value;
                RaisePropertyChanged("_OtherConditions");
            }
        }
        #endregion
        #endregion


        /// <summary>
        /// Raised only through OnNotfityStoreManagerEvent.
        /// </summary>
        public event EventHandler<CustomEventArgs> NotfityStoreManagerEvent;
        protected virtual void OnNotfityStoreManagerEvent(CustomEventArgs args)
        {
            // Copying the delegate first means an unsubscribe between the null check and the call
            // cannot leave a null handler being invoked.
            var handler = NotfityStoreManagerEvent;
            if (handler != null)
            {
                handler(this, args);
            }
        }
        #endregion

        private void init()
        {
        }

        private void permissiong()
        {
        }

        private double _FwPopup_medi_Height;
        /// <summary>
        /// 房态中RoomMediumStateModel
        /// Fwpopup的父容器的Height
        /// </summary>
        public double FwPopup_medi_Height
        {
            get { return _FwPopup_medi_Height; }
            set {
                _FwPopup_medi_Height = value;
                RaisePropertyChanged("FwPopup_medi_Height");
            }
        }
        #endregion
    }
}
