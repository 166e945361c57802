/*
 * Backs a room and door-lock maintenance screen. It loads buildings, floors, room types and rooms
 * through RoomConnect, builds a building/floor tree under a root node for the current hotel, and
 * fills two room lists for the room grid and the lock grid. View-bound commands open modal
 * dialogs, save or delete rooms, tree nodes and lock data, report each outcome through
 * CustomShowMessage, then reload either everything (Refresh) or the rooms under the selected tree
 * node. Tree editing is tracked on BuildingCategory flags: IsVisibility marks the node being
 * edited and IsAddFlag marks an unsaved new one; FindDownward and FindDownwardEdit walk outputList
 * to find parents and the edited node. ImportExcelToRoom turns spreadsheet rows into rooms,
 * creating any building, floor or room type it cannot find.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Common;
using Common.Command;
using Common.ViewModelBase;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using System.Collections.ObjectModel;
using RoomManager.View;
using Common.Event;
using System.Windows.Input;
using Common.Utils;
using Microsoft.Practices.Prism.Commands;
using Telerik.Windows.Controls;
using System.Windows;
using Common.ShowWindow;
using RoomManager.Bussiness;
using Model.RoomService;
using Model.HotelService;
using Model;
using Model.ServiceConnect;
using System.Data;
namespace RoomManager.ViewModel
{
    /// <summary>
    /// Holds the collections and selections the view binds to. Handlers usually report results by
    /// raising a message event instead of returning a value, so callers learn little beyond what
    /// the user sees.
    /// </summary>
    public class RoomAndLockViewModel : BaseViewModel, INotifyPropertyChanged
    {
        #region 构造函数
        /// <summary>
        /// Used only in the constructor, to resolve AddRoomViewModel for the region registration.
        /// </summary>
        private IUnityContainer _unity;
        /// <summary>
        /// Kept for the single AddRoomView region registration made in the constructor.
        /// </summary>
        private IRegionManager _region;

        //调用次数
        private static int count;

        /// <summary>
        /// count is static and shared by every instance, so only the first RoomAndLockViewModel in
        /// the process registers the AddRoomView region. Later instances skip it. Refresh then
        /// loads all data synchronously before the constructor returns.
        /// </summary>
        public RoomAndLockViewModel(IUnityContainer unity, IRegionManager region)
        {

            DisPlayName = "房间|门锁维护";
            _unity = unity;
            _region = region;

            // Trace: 1st instance sets count to 1 and registers; 2nd sets 2, 3rd sets 3, 4th sets
            // 4 and is reset to 2, so later values cycle 3, 4→2 and never return to 1.
            count++;
            if (count == 1)
            {
                // Prism calls this factory when the AddRoomView region needs its view; the view
                // model is resolved from the container under the name AddRoomViewModel with no
                // overrides.
                _region.RegisterViewWithRegion("AddRoomView", () => _unity.Resolve<AddRoomViewModel>("AddRoomViewModel", new ResolverOverride[] { }));

            }
            else if (count > 3)
            {
                // Keeps count in a small range after the first construction while keeping it above
                // 1, so the registration above is never repeated.
                count = 2;
            }

            // Only the building query inside Refresh is wrapped in a try, so an exception from the
            // room, room type or hotel queries propagates out of this constructor.
            Refresh();
        }

        #endregion

        #region 导入
        /// <summary>
        /// Adds one room per spreadsheet row. Buildings and floors are looked up by title under the
        /// current user's hotel and created when missing, and a missing room type is created with
        /// fixed prices. The method returns false (and IsImportOk becomes false) only when an
        /// exception escapes the row loop; earlier rows stay saved. A row whose save throws or
        /// returns anything but SUCCESS is skipped without notice, so a true result does not mean
        /// every row was stored.
        /// </summary>
        public bool ImportExcelToRoom(string excelFilePath)
        {
            bool flag = true;

            string path = excelFilePath;
            // The sheet is read before the try block, so a failure here throws out of the method
            // instead of returning false.
            DataTable dt = GetDataFromExcelToDataTableByCOM.ExcelToDateTable(path);

            try
            {
                // An empty sheet skips the loop and still sets IsImportOk to true.
                if (dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // New objects for every row. roomType is filled and saved only when the
                        // row's 房型 title matches no existing type.
                        TRRoom room = new TRRoom();
                        TRRoomType roomType = new TRRoomType();

                        //房间类型和楼栋参照  新增楼栋数据

                        var buildings = RoomConnect.SearchRBuilding(new TRBuilding { _title=dt.Rows[i]["楼栋"].ToString(),
                                                                                _parent_code="0",
                                                                                _hotel_code=Common.User.GetUser()._hotel_code});
                        // Buildings are TRBuilding records with _parent_code "0". Floors are
                        // TRBuilding records whose _parent_code is their building's _code. Each
                        // row searches again by title and hotel, so a building created for an
                        // earlier row can be matched here.
                        if (buildings.Count <= 0)
                        {
                            // The code is drawn from the RLD serial before saving, so the floor
                            // search and the room can use it without reading the building back.
                            TRBuilding building = new TRBuilding
                            {
                                _code = WareHouseConnect.GetSerialNo(Common.Constants.RLD),
                                _title = dt.Rows[i]["楼栋"].ToString(),
                                _hotel_code = Common.User.GetUser()._hotel_code,
                                _isChanged = false,
                                _isDeleted = false,
                                _parent_code = "0"
                            };
                            RoomConnect.UpdateorAddRBuilding(building);
                            room._building = building._code;
                            var floor = RoomConnect.SearchRBuilding(new TRBuilding {
                                _title = dt.Rows[i]["楼层"].ToString(),
                                _hotel_code = Common.User.GetUser()._hotel_code,
                                _parent_code = building._code
                            });

                            // Floors are matched by title within one parent building, so floor "3"
                            // under building A and floor "3" under building B are separate
                            // records.
                            if (floor.Count <= 0)
                            {
                                TRBuilding floo= new TRBuilding
                                {
                                    _code = WareHouseConnect.GetSerialNo(Common.Constants.RLD),
                                    _title = dt.Rows[i]["楼层"].ToString(),
                                    _hotel_code = Common.User.GetUser()._hotel_code,
                                    _isChanged = false,
                                    _isDeleted = false,
                                    _parent_code = building._code
                                };
                                RoomConnect.UpdateorAddRBuilding(floo);
                                room._floor = floo._code;
                            }
                            else
                            {
                                // When several floors share the title, the first one returned is
                                // used.
                                room._floor = floor.First()._code;
                            }
                        }
                        else
                        {
                           
                            // Existing building: the first match supplies the code, and the floor
                            // is then resolved under it exactly as in the branch above.
                            room._building = buildings.First()._code;

                            var flo = RoomConnect.SearchRBuilding(new TRBuilding
                            {
                                _title = dt.Rows[i]["楼层"].ToString(),
                                _hotel_code = Common.User.GetUser()._hotel_code,
                                _parent_code = buildings.First()._code
                            });
                            if (flo.Count <= 0)
                            {
                                TRBuilding floo = new TRBuilding
                                {
                                    _code = WareHouseConnect.GetSerialNo(Common.Constants.RLD),
                                    _title = dt.Rows[i]["楼层"].ToString(),
                                    _hotel_code = Common.User.GetUser()._hotel_code,
                                    _isChanged = false,
                                    _isDeleted = false,
                                    _parent_code = buildings.First()._code
                                };
                                RoomConnect.UpdateorAddRBuilding(floo);
                                room._floor = floo._code;
                            }
                            else
                            {
                                room._floor = flo.First()._code;
                            }

                        }



                        // For an empty cell the DataRow indexer returns DBNull, not null, so the
                        // null test does not fire. DBNull.ToString() gives an empty string, so the
                        // result is the same. A sheet without one of the named columns makes the
                        // indexer throw, which ends the import through the outer catch.
                        room._room_no = dt.Rows[i]["房号"]==null?"":dt.Rows[i]["房号"].ToString(); //房号

                        // Room types are matched by title within the current hotel. An empty 房型
                        // cell searches for an empty title.
                        var room_t = RoomConnect.SearchRRoomType(new TRRoomType
                        {
                            _room_type_title = dt.Rows[i]["房型"]==null?"":dt.Rows[i]["房型"].ToString(),
                            _hotel_code = Common.User.GetUser()._hotel_code
                        });

                        if (room_t.Count() > 0)
                        {
                            room._room_type_code = room_t.First()._room_type_code;
                        }
                        else
                        { //新增房型
                            roomType._room_type_title = dt.Rows[i]["房型"] == null ? "" : dt.Rows[i]["房型"].ToString(); //房型
                            // A new type gets a code from the RFX serial plus fixed values: 100
                            // for each price and for the first deposit, and 2 for the check-in
                            // count.
                            roomType._room_type_code = WareHouseConnect.GetSerialNo(Common.Constants.RFX);
                            roomType._agreement_price = 100;
                            roomType._check_in_num = 2;
                            roomType._first_deposit = 100;
                            roomType._hotel_code = Common.User.GetUser()._hotel_code;
                            roomType._hours_price = 100;
                            roomType._individual_price = 100;
                            roomType._market_price = 100;
                            roomType._mediation_price = 100;
                            roomType._members_price = 100;
                            room._room_type_code = roomType._room_type_code;
                            // The type is saved after the room already holds its code, so the next
                            // row with the same 房型 title can find it by search.
                            RoomConnect.UpdateorAddRRoomType(roomType);
                        }
                        
                        room._tel_ext =dt.Rows[i]["电话分机"]==null?"":dt.Rows[i]["电话分机"].ToString(); //分机
                        room._outside_line =dt.Rows[i]["电话外线"]==null?"":dt.Rows[i]["电话外线"].ToString(); //外线
                        room._toward = dt.Rows[i]["朝向"]==null?"":dt.Rows[i]["朝向"].ToString(); //朝向
                        
                        // Each of the four flags is set only when its cell text is non-empty.
                        // Convert.ToInt16 turns "1" into 1 but throws on non-numeric text, and
                        // that exception escapes to the outer catch and ends the import.
                        if (!string.IsNullOrEmpty(dt.Rows[i]["是否无烟房"].ToString()))
                        {
                            room._smokeless =Convert.ToInt16( dt.Rows[i]["是否无烟房"]); //是否无烟
                        }
                        if (!string.IsNullOrEmpty(dt.Rows[i]["是否靠马路"].ToString()))
                        {
                            room._road = Convert.ToInt16(dt.Rows[i]["是否靠马路"]); //靠马路
                        }
                        if (!string.IsNullOrEmpty(dt.Rows[i]["是否有窗"].ToString()))
                        {
                            room._window = Convert.ToInt16(dt.Rows[i]["是否有窗"]); //有窗
                        }
                        if (!string.IsNullOrEmpty(dt.Rows[i]["是否发布"].ToString()))
                        {
                            room._publish = Convert.ToInt16(dt.Rows[i]["是否发布"]); //发布
                        }
                        

                        // Every row draws a new RFJ serial for the room code, and the room state
                        // is set to the VC constant.
                        room._room_code = WareHouseConnect.GetSerialNo(Common.Constants.RFJ);
                        room._room_state_code = Common.Constants.VC;
                        // The per-row try means an exception from this save skips only the current
                        // row. The continue on a non-SUCCESS result has the same effect, since
                        // nothing follows it in the loop body.
                        try
                        {
                            string ret = RoomConnect.UpdateorAddRRoom(room);

                            if (ret != Common.Constants.SUCCESS)
                            {
                                continue;
                            }
                        }
                        catch
                        {

                        }
                    }
                }
                // Reached even when every row's save failed, because those failures are handled
                // inside the loop.
                IsImportOk = true;
            }
            catch(Exception)
            {
                IsImportOk = false;
                flag = false;
            }
            return flag;
        }  //导入

        /// <summary>
        /// 导入标记
        /// </summary>
        private bool isImportOk;
        /// <summary>
        /// Set by ImportExcelToRoom after each import; raising the change lets the view react to
        /// the outcome.
        /// </summary>
        public bool IsImportOk
        {
            get
            {
                return isImportOk; 
            }
            set
            {
                isImportOk = value;
                this.RaisePropertyChanged("IsImportOk");
            }
        }


        #endregion

        #region 房间维护

        #region 房间维护命令
        //房态控制
        public ICommand CheckedPublishCommand {
            // Each read builds a new DelegateCommand. The command parameter is the RoomModel to be
            // saved with its current publish state.
            get {
                return new DelegateCommand<RoomModel>(CheckedPublishHandle);
            }
        }

        //新增房间
        private RelayCommand _addCommand;
        /// <summary>
        /// Created once and cached on first read, unlike the DelegateCommand properties, which
        /// build a new instance each time. The command parameter is ignored.
        /// </summary>
        public ICommand AddRoomCommand
        {
            get
            {
                if (_addCommand == null)
                {
                    _addCommand = new RelayCommand((param) => this.AddHandle());
                }
                return _addCommand;
            }

        }

        //修改房间信息
        private RelayCommand _updateCommand;
        public ICommand UpdateCommand
        {
            get
            {
                if (_updateCommand == null)
                {
                    _updateCommand = new RelayCommand((param) => this.UpdateItemHandle());
                }
                return _updateCommand;
            }
        }

        //删除房间
        private RelayCommand _delCommand;
        public ICommand DelCommand
        {
            get
            {
                if (_delCommand == null)
                {
                    _delCommand = new RelayCommand((param) => this.DelItemHandle());
                }
                return _delCommand;
            }
        }


        #endregion

        #region 房间维护处理事件

        /// <summary>
        /// Opens AddRoomView modally, seeded with the selected tree node. After the dialog closes,
        /// the room grid is requeried for that node; with no node selected, the grid is left
        /// unchanged.
        /// </summary>
        public void AddHandle()
        {
            AddRoomView view = new AddRoomView(_SelectRoomTVItem);
            view.Header = "新增房间";
            view.ShowDialog();
            
            if (_SelectRoomTVItem != null)
            {
                QueryRoomDataByChangedItem(_SelectRoomTVItem);
            }

        }//新增

        /// <summary>
        /// Has the signature of a ShowEventArgs handler. It reloads all data, then raises the
        /// close-window notification with a null argument.
        /// </summary>
        void ExcuteRefresh(object sender, ShowEventArgs e)
        {
            Refresh();
            this.OnNotfityCloseWindowEvent(null);
        }

        //修改房间
        public void UpdateItemHandle()
        {
            // The dialog edits the selected RoomModel. Afterwards the grid is rebuilt from the
            // selected tree node, not from the edited object.
            AddRoomView view = new AddRoomView(this.SelectRoomItem);
            view.Header = "维护房间信息";
            view.ShowDialog();

            if (_SelectRoomTVItem != null)
            {
                QueryRoomDataByChangedItem(_SelectRoomTVItem);
            }
        }//修改

        //删除房间
        public void DelItemHandle()
        {
            // Deletes only after the user confirms. The grid is changed locally, not requeried:
            // the row is removed on SUCCESS. ERROR2 is shown as the room being occupied, and any
            // other result shows ERROR0.
            if (UMessageBox.Show(Constants.TOOLTIPTITLE, Constants.TOOLTIPDEL) == true)
            {
                // Requires a selected row: SelectRoomItem.Room is read without a null check.
                string ret = RoomConnect.DeleteRRoom(SelectRoomItem.Room);
                if (ret.Equals(Constants.SUCCESS))
                {
                    // Removes the same RoomModel instance that the grid selection points to.
                    TrRoomList.Remove(SelectRoomItem);
                    CustomShowMessage.ShowMessageEventHandler ShowMessageHandler = CustomShowMessage.ShowMessage;
                    EventHandlerArgs showMsg = new EventHandlerArgs()
                    {
                        Message = Constants.SUCCESS
                    };
                    ShowMessageHandler(null, showMsg);
                }
                else if (ret.Equals(Constants.ERROR2))
                {
                    CustomShowMessage.ShowMessageEventHandler ShowMessageHandler = CustomShowMessage.ShowMessage;
                    EventHandlerArgs showMsg = new EventHandlerArgs()
                    {
                        Message = "该房间已住人不能删除"
                    };
                    ShowMessageHandler(null, showMsg);
                }
                else
                {
                    CustomShowMessage.ShowMessageEventHandler ShowMessageHandler = CustomShowMessage.ShowMessage;
                    EventHandlerArgs showMsg = new EventHandlerArgs()
                    {
                        Message =Constants.ERROR0
                    };
                    ShowMessageHandler(null, showMsg);
                }
            }
        }

        //发布切换
        public void CheckedPublishHandle(RoomModel _model)
        {
            // Rooms in state OD or OC are refused. Refresh reloads every list from the server with
            // new RoomModel objects, so the unsaved change on _model is dropped from the view.
            if (_model.Room._room_state_code == "OD" || _model.Room._room_state_code == "OC")
            {
                CustomShowMessage.ShowMessageEventHandler ShowMessageHandler = CustomShowMessage.ShowMessage;
                EventHandlerArgs showMsg = new EventHandlerArgs()
                {
                    Message = "该房已经住人不能修改发布"
                };
                ShowMessageHandler(null, showMsg);
                Refresh();
            }
            else
            {
                // Saves the whole bound room as it now stands. A result other than SUCCESS shows
                // no message.
                string ret = RoomConnect.UpdateorAddRRoom(_model.Room);
                if (ret.Equals(Constants.SUCCESS))
                {
                    CustomShowMessage.ShowMessageEventHandler ShowMessageHandler = CustomShowMessage.ShowMessage;
                    EventHandlerArgs showMsg = new EventHandlerArgs()
                    {
                        Message = Constants.SUCCESS
                    };
                    ShowMessageHandler(null, showMsg);
                }
            }

        }
        #endregion

        #endregion

        #region 门禁设置

        #region 门禁设置命令

        /// <summary>
        /// The parameter is the lock grid's RoomModel. Validation through CheckAllInputData is not
        /// called on this path.
        /// </summary>
        public ICommand SaveLockCommand
        {
            get
            {
                return new DelegateCommand<RoomModel>(SaveLockHandle);
            }
        } //保存门锁

        public ICommand DelLockItemCommand
        {
            get
            {
                return new DelegateCommand<RoomModel>(DelLockItemHandle);
            }
        }//重置门锁

        public ICommand UpdateLockCommand
        {

            get
            {
                return new DelegateCommand<RoomModel>(UpdateLockroomHandle);
            }
        }//修改门锁

        public ICommand AlterRLockByColCommand
        {

            get
            {
                return new DelegateCommand<RoomModel>(AlterRLockByColHandle);
            }
        }//修改列
        #endregion

        #region 门禁设置处理事件

        /// <summary>
        /// Opens the column edit dialog, then requeries the lock grid for the selected lock node.
        /// That node starts as an empty BuildingCategory rather than null, so this works before any
        /// selection.
        /// </summary>
        public void AlterRLockByColHandle(RoomModel rm)
        {
            AlterRoomLockByColView alterR = new AlterRoomLockByColView();
            alterR.ShowDialog();
            QueryLockRoomDataByChangedItem(this._SelectLockTVItem);
        }//修改列

        /// <summary>
        /// Edits one room's lock data in a modal dialog, then reloads the lock grid the same way as
        /// the column edit.
        /// </summary>
        public void UpdateLockroomHandle(RoomModel rm)
        {
            AlterRoomLockView alterR = new AlterRoomLockView(rm);
            alterR.ShowDialog();
            QueryLockRoomDataByChangedItem(this._SelectLockTVItem);
        } //修改

        /// <summary>
        /// Copies the room's identity, location and lock fields into a new TRRoom and saves it.
        /// Fields not listed, such as room state and the publish and window flags, are left at
        /// their defaults on the copy. A null _reverse_open is sent as 0.
        /// </summary>
        public void SaveLockHandle(RoomModel rm)
        {
            TRRoom room = new TRRoom
            {
                _id = rm.Room._id,
                _building = rm.Room._building,
                _floor = rm.Room._floor,
                _room_type_code = rm.Room._room_type_code,
                _room_no = rm.Room._room_no,
                _lock_info = rm.Room._lock_info,
                _interface_code = rm.Room._interface_code,

                _door_lock_build = rm.Room._door_lock_build,
                _door_lock_floor = rm.Room._door_lock_floor,
                _door_lock_num = rm.Room._door_lock_num,
                _guest_num = rm.Room._guest_num,
                _card_num = rm.Room._card_num,
                _reverse_open = rm.Room._reverse_open ?? (short)0,
                _lock_parameterf = rm.Room._lock_parameterf,
                _lock_parametero = rm.Room._lock_parametero,
                _lock_parameters = rm.Room._lock_parameters,
                _lock_parametert = rm.Room._lock_parametert,
                _lock_parameterv = rm.Room._lock_parameterv
            };

            // Result handling: ERROR0 shows a save failure, and ERROR2 shows that the lock already
            // exists. Any other string, including unexpected ones, is treated as success and
            // raises the view notification.
            string ret = RoomConnect.UpdateorAddRRoom(room);
            if (ret.Equals(Constants.ERROR0))
            {
                CustomShowMessage.ShowMessageEventHandler ShowMessageHandler = CustomShowMessage.ShowMessage;
                EventHandlerArgs showMsg = new EventHandlerArgs()
                {
                    Message = "保存失败"
                };
                ShowMessageHandler(null, showMsg);
            }
            else if (ret.Equals(Constants.ERROR2))
            {
                CustomShowMessage.ShowMessageEventHandler ShowMessageHandler = CustomShowMessage.ShowMessage;
                EventHandlerArgs showMsg = new EventHandlerArgs()
                {
                    Message = "该门锁已存在"
                };
                ShowMessageHandler(null, showMsg);
            }
            else
            {
                CustomShowMessage.ShowMessageEventHandler ShowMessageHandler = CustomShowMessage.ShowMessage;
                EventHandlerArgs showMsg = new EventHandlerArgs()
                {
                    Message = "保存成功"
                };
                ShowMessageHandler(null, showMsg);
                this.OnNotfityViewEvent(null);
            }

        } //保存

        /// <summary>
        /// After a Yes answer, sends the room with every lock field null through UpdateRoomLock.
        /// The same fields are nulled on the bound RoomModel only on success, so after a failure
        /// the grid still shows the old lock data.
        /// </summary>
        public void DelLockItemHandle(RoomModel rm)
        {
            if (MessageBox.Show("确定清除门锁？", "系统提示", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {

                // Only the room's identity and location fields carry values; every lock field is
                // explicitly null.
                TRRoom room = new TRRoom()
                {
                    _id = rm.Room._id,
                    _building = rm.Room._building,
                    _floor = rm.Room._floor,
                    _room_type_code = rm.Room._room_type_code,
                    _room_no = rm.Room._room_no,
                    _lock_info = null,
                    _interface_code = null,

                    _door_lock_build = null,
                    _door_lock_floor = null,
                    _door_lock_num = null,
                    _guest_num = null,
                    _card_num = null,
                    _reverse_open = null,
                    _lock_parameterf = null,
                    _lock_parametero = null,
                    _lock_parameters = null,
                    _lock_parametert = null,
                    _lock_parameterv = null
                };

                string ret = RoomConnect.UpdateRoomLock(room);

                if (ret.Equals(Constants.ERROR0))
                {
                    CustomShowMessage.ShowMessageEventHandler ShowMessageHandler = CustomShowMessage.ShowMessage;
                    EventHandlerArgs showMsg = new EventHandlerArgs()
                    {
                        Message = "清除失败"
                    };
                    ShowMessageHandler(null, showMsg);

                }
                else if (ret.Equals(Constants.ERROR2))
                {
                    CustomShowMessage.ShowMessageEventHandler ShowMessageHandler = CustomShowMessage.ShowMessage;
                    EventHandlerArgs showMsg = new EventHandlerArgs()
                    {
                        Message = "该门锁已存在关联"
                    };
                    ShowMessageHandler(null, showMsg);

                }
                else
                {
                    CustomShowMessage.ShowMessageEventHandler ShowMessageHandler = CustomShowMessage.ShowMessage;
                    EventHandlerArgs showMsg = new EventHandlerArgs()
                    {
                        Message = "清除成功"
                    };
                    ShowMessageHandler(null, showMsg);
                    // Clears the fields on the shared RoomModel so both grids drop the lock data
                    // without a requery.
                    rm.Room._lock_info = null;
                    rm.Room._interface_code = null;

                    rm.Room._door_lock_build = null;
                    rm.Room._door_lock_floor = null;
                    rm.Room._door_lock_num = null;
                    rm.Room._guest_num = null;
                    rm.Room._card_num = null;
                    rm.Room._reverse_open = null;
                    rm.Room._lock_parameterf = null;
                    rm.Room._lock_parametero = null;
                    rm.Room._lock_parameters = null;
                    rm.Room._lock_parametert = null;
                    rm.Room._lock_parameterv = null;
                    this.OnNotfityViewEvent(null);
                }
            }
        }//重置

        /// <summary>
        /// Returns the message for the first rule that fails, or an empty string when all pass.
        /// Rules are checked in this order: lock number present, guest count, card count, first
        /// lock parameter present. A null count passes; 0 or a negative count fails, so _guest_num
        /// 0 returns the guest count message.
        /// </summary>
        public string CheckAllInputData(RoomModel rm)
        {
            string ret = string.Empty;
            if (string.IsNullOrWhiteSpace(rm.Room._door_lock_num))
            {
                ret = "锁号不能为空";
            }
            else if (rm.Room._guest_num != null && rm.Room._guest_num <= 0)
            {
                ret = "客人计数不能小于0";
            }
            else if (rm.Room._card_num != null && rm.Room._card_num <= 0)
            {
                ret = "制卡数不能小于0";
            }
            else if (string.IsNullOrWhiteSpace(rm.Room._lock_parameterf))
            {
                ret = "门锁参数不能为空";
            }

            return ret;
        }// 验证门锁输入数据
        #endregion

        #endregion

        #region 楼栋设置

        #region treeView编辑处理信息

        #region 命令
        /// <summary>
        /// Node selected in the room maintenance tree. AddHandle and UpdateItemHandle requery the
        /// room grid with it, and a null value skips that requery.
        /// </summary>
        public BuildingCategory _SelectRoomTVItem
        {
            get
            {
                return selectroomtvitem;
            }
            set
            {
                selectroomtvitem = value;
                this.RaisePropertyChanged("_SelectRoomTVItem");
            }
        }
        #endregion


        #region 命令
        /// <summary>
        /// All tree commands receive the BuildingCategory node as their parameter and build a new
        /// DelegateCommand on each read.
        /// </summary>
        public ICommand AddTreeViewItemCommand
        {
            get
            {
                return new DelegateCommand<BuildingCategory>(AddTreeViewItemHandle);
            }
        }

        public ICommand DeleteTreeViewItemCommand
        {
            get
            {
                return new DelegateCommand<BuildingCategory>(DeleteTreeViewItemHandle);
            }
        }

        public ICommand UpdateTreeViewItemCommand
        {
            get
            {
                return new DelegateCommand<BuildingCategory>(UpdateTreeViewItemHandle);
            }
        }

        public ICommand SaveTreeViewItemCommand
        {
            get
            {
                return new DelegateCommand<BuildingCategory>(SaveTreeViewItemHandle);
            }
        }

        public ICommand CancelTreeViewItemCommand
        {
            get
            {
                return new DelegateCommand<BuildingCategory>(CancelTreeViewItemHandle);
            }
        }
        #endregion

        #region 处理 

        /// <summary>
        /// Inserts an unsaved child at the top of the given node, with its parent code set to that
        /// node's code, and puts it into edit mode. The child exists only in the tree until
        /// SaveTreeViewItemHandle stores it, or until CancelTreeViewItemHandle or
        /// ChangedSelectedTreeView removes it.
        /// </summary>
        public void AddTreeViewItemHandle(BuildingCategory buildings)
        {
            if (buildings == null)
            {
                return;
            }
            BuildingCategory bg = new BuildingCategory
            {
                _parent_code = buildings._code
            };
            buildings.TrBuildingCategorys.Insert(0, bg);

            // IsAddFlag tells Save to create a new record and tells Cancel to remove the node
            // instead of restoring its title.
            bg.IsAddFlag = true;
            bg.IsVisibility = true;
            bg.IsSelected = true;
        }

        /// <summary>
        /// After confirmation, refuses to run while any node is in edit mode. It then locates the
        /// node's parent and asks the server to delete the record. The node leaves the tree only on
        /// SUCCESS; ERROR2 means rooms still sit under it, and any other result shows a save
        /// failure.
        /// </summary>
        public void DeleteTreeViewItemHandle(BuildingCategory buildings)
        {
            if (UMessageBox.Show(Constants.TOOLTIPTITLE, Constants.TOOLTIPDEL) == true)
            {
                if (buildings == null)
                {
                    return;
                }

                // FindDownwardEdit searches the whole tree, so an open edit anywhere blocks the
                // delete, not only one on this node.
                if (FindDownwardEdit(outputList) != null)
                {
                    CustomShowMessage.ShowMessageEventHandler ShowMessageHandler = CustomShowMessage.ShowMessage;
                    EventHandlerArgs showMsg = new EventHandlerArgs()
                    {
                        Message = "存在正在编辑或新增的" + ((buildings._parent_code.Equals("0"))
                        ? "楼栋" : "楼层")
                    };
                    ShowMessageHandler(null, showMsg);
                    return;
                }
                if (buildings._id == null)
                {
                    CustomShowMessage.ShowMessageEventHandler ShowMessageHandler = CustomShowMessage.ShowMessage;
                    EventHandlerArgs showMsg = new EventHandlerArgs()
                    {
                        Message = "该" + ((buildings._parent_code.Equals("0")) ? "楼栋" : "楼层") + "不存在"
                    };
                    ShowMessageHandler(null, showMsg);
                }


                // The parent is found by code from the tree root. Buildings have parent code "0",
                // which is the code of the hotel root node added in Bind.
                BuildingCategory TreeNode = FindDownward(outputList, buildings._parent_code);
                // The delete goes ahead when the parent has a code or a title; the hotel root has
                // code "0", so buildings pass.
                if (!string.IsNullOrEmpty(TreeNode._code) || !string.IsNullOrEmpty(TreeNode._title))
                {
                    TRBuilding build = new TRBuilding
                    {
                        _title = buildings._title,
                        _code = buildings._code,
                        _id = buildings._id,
                        _parent_code = buildings._parent_code,
                        _isChanged = true,
                        _isDeleted = false
                    };
                    string ret = RoomConnect.DeleteRBuilding(build);

                    if (ret.Equals(Constants.SUCCESS))
                    {
                        TreeNode.TrBuildingCategorys.Remove(buildings);

                    }
                    else if (ret.Equals(Constants.ERROR2))
                    {
                        CustomShowMessage.ShowMessageEventHandler ShowMessageHandler = CustomShowMessage.ShowMessage;
                        EventHandlerArgs showMsg = new EventHandlerArgs()
                        {
                            Message = "该" + ((buildings._parent_code.Equals("0")) ? "楼栋" : "楼层") + "下有房间存在"
                        };
                        ShowMessageHandler(null, showMsg);
                    }
                    else
                    {
                        CustomShowMessage.ShowMessageEventHandler ShowMessageHandler = CustomShowMessage.ShowMessage;
                        EventHandlerArgs showMsg = new EventHandlerArgs()
                        {
                            Message = "保存失败"
                        };
                        ShowMessageHandler(null, showMsg);
                    }
                }
            }

        }

        /// <summary>
        /// Puts an existing node into edit mode. IsAddFlag false makes Save send a rename and makes
        /// Cancel restore the stored title.
        /// </summary>
        public void UpdateTreeViewItemHandle(BuildingCategory build)
        {
            if (build == null)
            {
                return;
            }
            build.IsAddFlag = false;
            build.IsVisibility = true;
            build.IsSelected = true;
        }

        /// <summary>
        /// Checks that the title is not blank, leaves edit mode, then saves one of two records: a
        /// new record with an RLD serial code (add) or a rename that keeps the existing code. For a
        /// saved new node, the record is read back by code to fill _id and _code. Refresh then
        /// rebuilds the whole tree with new node objects.
        /// </summary>
        public void SaveTreeViewItemHandle(BuildingCategory build)
        {
            if (build == null)
            {
                return;
            }
            if (string.IsNullOrWhiteSpace(build._title))
            {
                CustomShowMessage.ShowMessageEventHandler ShowMessageHandler = CustomShowMessage.ShowMessage;
                EventHandlerArgs showMsg = new EventHandlerArgs()
                {
                    Message = "请输入" + ((build._parent_code.Equals("0")) ? "楼栋" : "楼层") + "名称"
                };
                ShowMessageHandler(null, showMsg);
                return;
            }
            // Edit mode ends before the save, so after an ERROR0 failure the node shows the typed
            // title but is no longer editable.
            build.IsVisibility = false;

            BuildingCategory TreeNode = FindDownward(outputList, build._parent_code);
            TRBuilding ret;
            if (build.IsAddFlag)
            {
                // The add branch sends build._hotel_code; the rename branch does not set a hotel
                // code.
                ret = new TRBuilding
                {
                    _code = WareHouseConnect.GetSerialNo(Constants.RLD),
                    _title = build._title,
                    _hotel_code = build._hotel_code,
                    _id = build._id,
                    _isChanged = false,
                    _isDeleted = false,
                    _parent_code = build._parent_code
                };
            }
            else
            {
                ret = new TRBuilding
                {
                    _title = build._title,
                    _id = build._id,
                    _isChanged = true,
                    _isDeleted = false,
                    _code = build._code,
                    _parent_code = build._parent_code
                };
            }

            string s = RoomConnect.UpdateorAddRBuilding(ret);

            //保存结果处理
            if (s.Equals(Constants.ERROR0))
            {
                CustomShowMessage.ShowMessageEventHandler ShowMessageHandler = CustomShowMessage.ShowMessage;
                EventHandlerArgs showMsg = new EventHandlerArgs()
                {
                    Message = "保存失败"
                };
                ShowMessageHandler(null, showMsg);
                return;
            }
            else if (s.Equals(Constants.ERROR2))
            {
                CustomShowMessage.ShowMessageEventHandler ShowMessageHandler = CustomShowMessage.ShowMessage;
                EventHandlerArgs showMsg = new EventHandlerArgs()
                {
                    Message = "该"+((build._parent_code.Equals("0"))
                        ? "楼栋" : "楼层")+"已存在"
                };
                ShowMessageHandler(null, showMsg);
               // On a duplicate, the full reload removes a rejected new node and restores the
               // stored title of a rejected rename.
               Refresh();
                return;
            }
            else
            {
                CustomShowMessage.ShowMessageEventHandler ShowMessageHandler = CustomShowMessage.ShowMessage;
                EventHandlerArgs showMsg = new EventHandlerArgs()
                {
                    Message = Constants.SUCCESS
                };
                ShowMessageHandler(null, showMsg);
                if (build.IsAddFlag)
                {
                    // Looks up the record by the generated code. First() throws if the search
                    // returns nothing.
                    var areatm = new TRBuilding { _code = ret._code };
                    var temparea = RoomConnect.SearchRBuilding(areatm);
                    build._id = temparea.First()._id;
                    build._code = temparea.First()._code;
                }
                Refresh();
            }
        }

        /// <summary>
        /// A new node is removed from its parent. An existing node gets its title read back from
        /// the server by code, so typed text is discarded; if several records match, the last one's
        /// title remains.
        /// </summary>
        public void CancelTreeViewItemHandle(BuildingCategory build)
        {
            if (build == null)
            {
                return;
            }
            if (build.IsAddFlag)
            {
                BuildingCategory TreeNode = FindDownward(outputList, build._parent_code);
                if (TreeNode != null)
                {
                    TreeNode.TrBuildingCategorys.Remove(build);
                }
            }
            else
            {

                var areatm = new TRBuilding { _code = build._code};
                var temparea = RoomConnect.SearchRBuilding(areatm);
                foreach (var oo in temparea)
                {
                    build._title = oo._title;
                }
                build.IsVisibility = false;
            }
        }

        #endregion

        #endregion

        #region treeView与datagrid同步

        #region 属性
        /// <summary>
        /// Root collection built by Bind: the hotel node (parent code "-1") with buildings and
        /// floors nested under it. The tree handlers search from here, while Bind searches its flat
        /// input list.
        /// </summary>
        public ObservableCollection<BuildingCategory> outputList { get; set; }

        #endregion
        #region 方法

        /// <summary>
        /// 查找正在编辑的节点
        /// </summary>
        private BuildingCategory FindDownwardEdit(ObservableCollection<BuildingCategory> nodes)
        {
            // Depth-first search in list order that checks a node before its children. It returns
            // the first node with IsVisibility true, or null when nothing is being edited.
            if (nodes == null)
            {
                return null;
            }
            for (int i = 0; i < nodes.Count; i++)
            {
                if (nodes[i].IsVisibility)
                {
                    return nodes[i];
                }
                BuildingCategory t = FindDownwardEdit(nodes[i].TrBuildingCategorys);
                if (t != null) { return t; }
            }
            return null;
        }

        /// <summary>
        /// Runs the same rollback as CancelTreeViewItemHandle, but on whichever node is in edit
        /// mode, found by a tree search. It does nothing when no node is being edited.
        /// </summary>
        public void ChangedSelectedTreeView()
        {
            BuildingCategory t = FindDownwardEdit(outputList);
            if (t == null)
            {
                return;
            }
            if (t.IsAddFlag)
            {
                BuildingCategory TreeNode = FindDownward(outputList, t._parent_code);
                if (TreeNode != null)
                {
                    TreeNode.TrBuildingCategorys.Remove(t);
                }
            }
            else
            {

                var areatm = new TRBuilding { _code = t._code };
                var temparea = RoomConnect.SearchRBuilding(areatm);
                foreach (var oo in temparea)
                {
                    t._title = oo._title;
                }
                t.IsVisibility = false;
            }
        }//treeView项丢失焦点

        #endregion

        #endregion

        #endregion

        #region 公共属性
        //所有楼栋
        private ObservableCollection<BuildingCategory> _buildcategorylist;
        /// <summary>
        /// Flat list of every building and floor record. Bind inserts the hotel root into it and
        /// links children into TrBuildingCategorys. The room loaders search it by code to fill the
        /// building and floor names.
        /// </summary>
        public ObservableCollection<BuildingCategory> BuildingCategoryList
        {
            get
            {
                if (_buildcategorylist == null)
                {
                    _buildcategorylist = new ObservableCollection<BuildingCategory>();
                }
                return this._buildcategorylist;
            }
            set
            {
                this._buildcategorylist = value;
                this.RaisePropertyChanged("BuildingCategoryList");
            }
        }

        //treeview 节点
        private ObservableCollection<BuildingCategory> _treeviewnodes;
        /// <summary>
        /// After Refresh this is the same collection object as outputList, because Bind returns
        /// outputList.
        /// </summary>
        public ObservableCollection<BuildingCategory> TreeViewNodes
        {
            get
            {
                if (_treeviewnodes == null)
                {
                    _treeviewnodes = new ObservableCollection<BuildingCategory>();
                }
                return this._treeviewnodes;
            }
            set
            {
                this._treeviewnodes = value;
                this.RaisePropertyChanged("TreeViewNodes");
            }
        }

        //选中的treenode

        private BuildingCategory selectroomtvitem;
        /// <summary>
        /// Node selected in the lock tree. Its initial value is an empty BuildingCategory, so the
        /// lock requeries never receive null from here.
        /// </summary>
        public BuildingCategory _SelectLockTVItem
        {
            get
            {
                return selectlocktvitem;
            }
            set
            {
                selectlocktvitem = value;
                this.RaisePropertyChanged("_SelectLockTVItem");
            }
        }
        //选中的treenode

        private BuildingCategory selectlocktvitem = new BuildingCategory();

        //房间列表
        private ObservableCollection<RoomModel> _trroomlist;

        /// <summary>
        /// Room grid source. The per-node query fills it with new RoomModel objects, so after that
        /// its rows are no longer shared with LockRoomList.
        /// </summary>
        public ObservableCollection<RoomModel> TrRoomList
        {
            get
            {
                if (_trroomlist == null)
                {
                    _trroomlist = new ObservableCollection<RoomModel>();
                }
                return this._trroomlist;
            }
            set
            {
                this._trroomlist = value;
                this.RaisePropertyChanged("TrRoomList");
            }
        }

        //门锁列表
        private ObservableCollection<RoomModel> _lockroomlist;

        /// <summary>
        /// Lock grid source. Refresh puts the same RoomModel instances here as in TrRoomList, so an
        /// edit made in one grid appears in the other until either list is requeried.
        /// </summary>
        public ObservableCollection<RoomModel> LockRoomList
        {

            get
            {
                if (_lockroomlist == null)
                {
                    _lockroomlist = new ObservableCollection<RoomModel>();
                }
                return this._lockroomlist;
            }
            set
            {
                this._lockroomlist = value;
                this.RaisePropertyChanged("LockRoomList");
            }
        }


        //选中的房间数据
        private RoomModel _selectroomitem;
        public RoomModel SelectRoomItem
        {
            get
            {
                return this._selectroomitem;
            }
            set
            {
                this._selectroomitem = value;
                this.RaisePropertyChanged("SelectRoomItem");
            }
        }


        #endregion

        #region 公共方法

        /// <summary>
        /// The list is emptied before the query, so a failure is written to the console and leaves
        /// an empty list. The tree then holds only the hotel root.
        /// </summary>
        public void RefrshBuild()
        {
            BuildingCategoryList = new ObservableCollection<BuildingCategory>();
            try
            {
                BuildingCategoryList = RoomConnect.SearchRBuilding(new TRBuilding());
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
            }
        }//初始化楼栋

        /// <summary>
        /// Must load buildings first, because Bind and the name lookups below read
        /// BuildingCategoryList. Replacing both room collections raises property changes, so the
        /// grids rebind to the new lists.
        /// </summary>
        public void Refresh()
        {
            //获取所有楼栋
            RefrshBuild();
            //楼栋
            TreeViewNodes = Bind(BuildingCategoryList);
            //房间
            TrRoomList = new ObservableCollection<RoomModel>();
            LockRoomList = new ObservableCollection<RoomModel>();
            // Sorted by _room_no as strings, so "101" comes before "11".
            var trrooms = RoomConnect.SearchRRoom(new TRRoom()).OrderBy(p=>p._room_no);
            TRRoomType[] trroomttpe = RoomConnect.SearchRRoomType(new TRRoomType());
            if (trrooms != null)
            {
                if (trrooms.Count() > 0)
                {
                    foreach (var item in trrooms)
                    {
                        // A room whose type, building or floor code matches nothing gets an empty
                        // name rather than an error.
                        var typename = trroomttpe.FirstOrDefault(t => t._room_type_code == item._room_type_code);
                        var buildname = BuildingCategoryList.FirstOrDefault(o => o._code == item._building);
                        var floorname = BuildingCategoryList.FirstOrDefault(o => o._code == item._floor);

                        RoomModel rm = new RoomModel
                        {
                            Room = item,
                            BuildName = buildname != null ? buildname._title : string.Empty,
                            FloorName = floorname != null ? floorname._title : string.Empty,
                            RoomTypeName = typename != null ? typename._room_type_title : string.Empty,
                        };
                        TrRoomList.Add(rm);
                        LockRoomList.Add(rm);
                    }
                }
                // Re-sorts TrRoomList by room number through a temporary list and Clear plus Add,
                // which keeps the bound collection object. LockRoomList keeps the order of
                // trrooms, which uses the same key.
                List<RoomModel> tt = TrRoomList.OrderBy(x => x.Room._room_no).ToList();
                TrRoomList.Clear();
                tt.ForEach(x => TrRoomList.Add(x));

            }
        }//初始化房间/门锁列表

        /// <summary>
        /// Adds a root for the current hotel at index 0, then walks the flat list. Nodes with
        /// parent "-1" go into outputList; every other node is attached to the node whose code
        /// equals its parent code. Trace: building B (parent "0") attaches to the root, then floor
        /// F (parent B's code) attaches to B. A node whose parent is not found is left out of the
        /// tree.
        /// </summary>
        private ObservableCollection<BuildingCategory> Bind(ObservableCollection<BuildingCategory> nodes)
        {
            outputList = new ObservableCollection<BuildingCategory>();
            // The root's code "0" is the parent code given to buildings, which links them under
            // it. First() throws if the hotel search returns nothing.
            nodes.Insert(0, new BuildingCategory
            {
                _code = "0",
                _title = HotelConnect.SearchHHotel(new THHotel {
                    _hotel_code = Common.User.GetUser()._hotel_code
                }).First()._name,
                _parent_code = "-1"
            });
            for (int i = 0; i < nodes.Count(); i++)
            {
                if (nodes[i]._parent_code == "-1")
                {
                    outputList.Add(nodes[i]);
                }
                else
                {
                    // FindDownward also descends into children already attached, but any match it
                    // finds is the same object from the flat list.
                    BuildingCategory TreeNode =
                        FindDownward(nodes, nodes[i]._parent_code);
                    if (TreeNode != null)
                    {
                        TreeNode.TrBuildingCategorys.Add(nodes[i]);
                    }
                }
            }
            return outputList;
        }//treeview地域绑定

        /// <summary>
        /// 遍历
        /// </summary>
        private BuildingCategory FindDownward(ObservableCollection<BuildingCategory> nodes, string id)
        {
            // Depth-first search by _code that checks a node before its children. It returns the
            // first match, or null for a null list or when no node matches.
            if (nodes == null)
            {
                return null;
            }
            for (int i = 0; i < nodes.Count; i++)
            {
                if (nodes[i]._code == id)
                {
                    return nodes[i];
                }
                BuildingCategory t = FindDownward(nodes[i].TrBuildingCategorys, id);
                if (t != null) { return t; }
            }
            return null;
        }

        /// <summary>
        /// Rebuilds the room grid for one tree node; build must not be null. Any node other than
        /// the hotel root sends its code as both the floor and the building filter, plus its hotel
        /// code, and QueryRRoom decides how they combine. The root sends empty filters.
        /// </summary>
        public void QueryRoomDataByChangedItem(BuildingCategory build)
        {
            TrRoomList.Clear();

            TRRoom trRoom;
            if (build._code != "0")
            {
                trRoom = new TRRoom { _floor = build._code, _building = build._code,_hotel_code=build._hotel_code };
            }
            else
            {
                trRoom = new TRRoom { _floor = string.Empty, _building = string.Empty };
            }

            // The type list is fetched again on each call, so types created since the last Refresh
            // still get names.
            TRRoom[] trrooms = RoomConnect.QueryRRoom(trRoom);
            TRRoomType[] trroomttpe = RoomConnect.SearchRRoomType(new TRRoomType());
            if (trrooms != null)
            {
                if (trrooms.Count() > 0)
                {
                    foreach (var item in trrooms)
                    {
                        var typename = trroomttpe.FirstOrDefault(t => t._room_type_code == item._room_type_code);
                        var buildname = BuildingCategoryList.FirstOrDefault(o => o._code == item._building);
                        var floorname = BuildingCategoryList.FirstOrDefault(o => o._code == item._floor);

                        RoomModel rm = new RoomModel
                        {
                            Room = item,
                            BuildName = buildname != null ? buildname._title : string.Empty,
                            FloorName = floorname != null ? floorname._title : string.Empty,
                            RoomTypeName = typename != null ? typename._room_type_title : string.Empty,
                        };
                        TrRoomList.Add(rm);
                    }
                }
                // Sorted after filling, with the same Clear plus Add pattern as Refresh, so the
                // bound collection object is kept.
                List<RoomModel> tt = TrRoomList.OrderBy(x => x.Room._room_no).ToList();
                TrRoomList.Clear();
                tt.ForEach(x => TrRoomList.Add(x));
            }
        }//房间维护房间信息

        /// <summary>
        /// Same node query as the room grid, but for the lock grid. Here the results are sorted
        /// before the list is filled, so no re-sort is needed, and the new RoomModel objects are
        /// not shared with TrRoomList.
        /// </summary>
        public void QueryLockRoomDataByChangedItem(BuildingCategory build)
        {
            LockRoomList.Clear();
            TRRoom trRoom;
            if (build._code != "0")
            {
                trRoom = new TRRoom { _floor = build._code, _building = build._code, _hotel_code = build._hotel_code };
            }
            else
            {
                trRoom = new TRRoom { _floor = string.Empty, _building = string.Empty };
            }

            var trrooms = RoomConnect.QueryRRoom(trRoom).OrderBy(p => p._room_no);
            TRRoomType[] trroomttpe = RoomConnect.SearchRRoomType(new TRRoomType());
            if (trrooms != null)
            {
                if (trrooms.Count() > 0)
                {
                    foreach (var item in trrooms)
                    {
                        var typename = trroomttpe.FirstOrDefault(t => t._room_type_code == item._room_type_code);
                        var buildname = BuildingCategoryList.FirstOrDefault(o => o._code == item._building);
                        var floorname = BuildingCategoryList.FirstOrDefault(o => o._code == item._floor);

                        RoomModel rm = new RoomModel
                        {
                            Room = item,
                            BuildName = buildname != null ? buildname._title : string.Empty,
                            FloorName = floorname != null ? floorname._title : string.Empty,
                            RoomTypeName = typename != null ? typename._room_type_title : string.Empty,
                        };

                        LockRoomList.Add(rm);
                    }
                }
            }
        }//门禁设置房间信息
        #endregion
    }
}
