/*
 * Backs a form for adding one room, editing an existing room, or adding a numbered range of rooms.
 * One constructor loads an existing RoomModel for editing. The other starts an add from a node of
 * the building tree. Both fill the building, floor and room type lists through RoomConnect, and
 * the form binds to their selections. Save validates with CheckAllInputData, then either writes
 * one TRRoom through UpdateorAddRRoom or, in batch mode, splits the start and end room numbers
 * into a shared prefix and a numeric tail and writes one room per number, reporting each outcome
 * through CustomShowMessage.
 */
using Common;
using Common.Event;
using Common.ViewModelBase;
using Microsoft.Practices.Prism.Commands;
using Model;
using Model.RoomService;
using Model.UserModels;
using Model.UserService;
using RoomManager.Bussiness;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Text.RegularExpressions;
using System.Windows;

namespace RoomManager.ViewModel
{
    /// <summary>
    /// View model for the room form. Every property setter raises PropertyChanged with its own name
    /// as a string, so renaming a property means changing that string too.
    /// </summary>
    public class AddRoomViewModel : Common.ViewModelBase.BaseViewModel, INotifyPropertyChanged
    {
        #region =====字段=====
        /// <summary>
        /// Room number as loaded. Save uses it to find the stored record even after RoomNo has been
        /// edited.
        /// </summary>
        private String _oldroomno = String.Empty;

        private long? _id;
        private bool _isaddflag;
        private string _room_code;
        private string _room_no;
        private String _room_no_to;
        private string _building;
        private string _floor;
        private string _room_type_code;
        private string _room_state_code;
        private string _tel_ext;
        private String _tel_ext_to;
        private string _outside_line;
        private String _outside_line_to;
        private string _toward;
        private short? _road;
        private short? _window;
        private short? _quiet;
        private short? _smokeless;
        private string _remark;
        private bool _publish;
        private string _interface_code;
        private ObservableCollection<TRBuilding> _buildinglist;
        private TRBuilding _selectbuildingitem;
        private ObservableCollection<TRBuilding> _floorlist;
        private TRBuilding _selectflooritem;
        private ObservableCollection<TRRoomType> _roomtypelist;
        private TRRoomType _selectroomtypeitem;
        private bool _isbatchadd;
        private bool _iscan;
        private String _header;
        #endregion
        #region =====构造函数=====
        /// <summary>
        /// Order matters here. Building, Floor and RoomTypeCode are set before the lists load
        /// because, with IsAddFlag and Iscan still false, the Initialize methods select the items
        /// matching these codes. Iscan turns true only after InitializeFloorList, so the floor
        /// selection is made here. A record with neither Id nor RoomCode is then treated as a new
        /// room, but its lists keep the selections matched from its codes.
        /// </summary>
        public AddRoomViewModel(RoomModel _room)
        {
            Building = _room.Room._building;
            Floor=_room.Room._floor;
            RoomTypeCode=_room.Room._room_type_code;
            InitializeBuildingList();
            InitializeRoomTypeList();
            InitializeFloorList(Building);
            Id = _room.Room._id;
            RoomCode = _room.Room._room_code;
            _oldroomno = _room.Room._room_no;
            RoomNo = _room.Room._room_no;
            TelExt = _room.Room._tel_ext;
            OutsideLine = _room.Room._outside_line;
            Toward = _room.Room._toward;
            Road = _room.Room._road;
            Window = _room.Room._window;
            Quiet = _room.Room._quiet;
            Smokeless = _room.Room._smokeless;
            Remark = _room.Room._remark;
            Iscan = true;
            // A null or 0 publish flag reads as unpublished; any other value, such as 1, reads as
            // published.
            Publish = _room.Room._publish == null ? false : _room.Room._publish == 0 ? false : true;
            if (Id == null && string.IsNullOrWhiteSpace(RoomCode))
            {
                IsAddFlag = true;
                Publish = true;
            }
        }
        /// <summary>
        /// Starts an add from a tree node. The building and room type lists load with their first
        /// items selected because IsAddFlag is already true. A null node leaves Iscan and Publish
        /// false and loads no floors.
        /// </summary>
        public AddRoomViewModel(BuildingCategory _build)
        {
            //新增
            IsAddFlag = true;
            InitializeBuildingList();
            InitializeRoomTypeList();
            if (_build != null)
            {
                // Code "0" is the tree root. Iscan stays false and no floor list is loaded.
                if (_build._code == "0")
                {
                    Iscan = false;
                    return;
                }

                    // A node whose parent is "0" is a building. Its floors load, and because Iscan
                    // is still false the first floor is selected.
                    if (_build._parent_code == "0")
                    {
                        InitializeFloorList(_build._code);
                        SelectBuildingItem = BuildingList.Where(r => r._code == _build._code).FirstOrDefault();
                    }
                    else
                    {
                        // Otherwise the node is a floor. Its parent building's floors load,
                        // selecting the first, and then the selection moves to the node itself.
                        InitializeFloorList(_build._parent_code);
                        SelectBuildingItem = BuildingList.Where(r => r._code == _build._parent_code).FirstOrDefault();
                        SelectFloorItem = Floorlist.Where(r => r._code == _build._code).FirstOrDefault();
                    }
                    Iscan = true;
                    Publish = true;
                }

        }
        /// <summary>
        /// Each get builds a new DelegateCommand, and its string parameter becomes Toward.
        /// </summary>
        public ICommand RadioButtonClickCommand
        {
            get
            {
                return new DelegateCommand<string>(RadioButtonClickHandle);
            }
        }
        #endregion
        #region =====方法=====
        public void RadioButtonClickHandle(String str)
        {
            Toward = str;
        }
        /// <summary>
        /// Returns false after showing the reason when validation, an occupancy or reservation
        /// check, or a service reply fails. Returns true when everything saved, or in batch mode
        /// when the failures included an already existing room.
        /// </summary>
        public bool Save()
        {
            string res = string.Empty;
            res = CheckAllInputData();
            if (!string.IsNullOrWhiteSpace(res))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = res });
                return false;
            }
            // Single mode. Missing selections become empty codes in the record.
            if (!IsBatchAdd)
            {
                //保存房间
                TRRoom room =
                    new TRRoom()
                    {
                        _building = SelectBuildingItem != null ? SelectBuildingItem._code : string.Empty,
                        _floor = SelectFloorItem != null ? SelectFloorItem._code : string.Empty,
                        _room_type_code = SelectRoomTypeItem != null ? SelectRoomTypeItem._room_type_code : string.Empty,
                        _room_no = RoomNo,
                        _tel_ext = TelExt,
                        _outside_line = OutsideLine,
                        _toward = Toward,
                        _road = Road,
                        _window = Window,
                        _quiet = Quiet,
                        _smokeless = Smokeless,
                        _remark = Remark,
                        _publish = Publish ? (short?)1 : (short?)0
                    };

                //新增状态加上房间状态,修改加上ROOMCODE,ID
                if (Id == null)
                {
                    // A new room starts in state Constants.VC and gets a fresh serial room code
                    // from Constants.RFJ.
                    room._room_state_code = Constants.VC;
                    room._room_code = WareHouseConnect.GetSerialNo(Constants.RFJ);
                }
                else if (Id != null)
                {
                    // The stored record is found by the room number loaded into the form, not the
                    // edited one. First throws if the search result is empty.
                    TRRoom nroom = Model.ServiceConnect.RoomConnect.SearchRRoom(new TRRoom() { _room_no = _oldroomno }).First();//根据老的房间号从数据库中搜索出旧数据（核对入住与房间状态）
                    // While the stored state is OC or OD, the room number must stay the same and
                    // Publish must stay on.
                    if (nroom._room_state_code == "OC" || nroom._room_state_code == "OD")
                    {
                        //入住中，不能修改房号或取消发布
                        if ((RoomNo != nroom._room_no))
                        {
                            CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "该房已住人不能修改房号" });
                            return false;
                        }
                        if (Publish.Equals(false))
                        {
                            CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "该房已住人不能取消发布" });
                            return false;
                        }

                    }
                    room._room_code = RoomCode;
                    room._id = Id;
                    // A type change is detected against RoomTypeCode captured in the constructor.
                    // It is refused if any reservation queried with State 0 points at this room
                    // code, or if SearchUOrder finds any order for it.
                    if (SelectRoomTypeItem._room_type_code != RoomTypeCode) 
                    {
                        //如果修改房间类型,1.该房是否已经有预订,如果有,不能修改.2.该房是否已经住人,如果有,不能修改
                        Dictionary<object, object> paradic = new Dictionary<object, object>() ;
                        paradic.Add("State", 0);
                        List<DestineRoomModel> destineroomlist = Model.ServiceConnect.UserConnect.SelectDestineRoomInfo(paradic, null).List.ToList();
                        List<DestineRoomModel> list = destineroomlist.Where(x => x._ReserveRoom._room_code == RoomCode).ToList();
                        if (list.Count > 0)
                        {
                            CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "该房已有预订不能修改房型" });
                            return false;
                        }
                        var roomOrders=Model.ServiceConnect.UserConnect.SearchUOrder(new TUOrder(){_room_code=RoomCode});
                        if (roomOrders.Count>0)
                        {
                            CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "该房已住人不能修改房型" });
                            return false;
                        }
                      
                    }
                }
                // Only ERROR0, ERROR2 and EROOR30 are treated as failures here; any other reply is
                // reported as a successful save.
                string message = Model.ServiceConnect.RoomConnect.UpdateorAddRRoom(room);
                if (message.Equals(Constants.ERROR0))
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "保存失败" });
                    return false;
                }
                else if (message.Equals(Constants.ERROR2))
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "该房间已存在" });
                    return false;
                }
                else if (message.Equals(Constants.EROOR30))
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "该房已经住人不能对当前房间修改" });
                    return false;
                }


                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "保存成功" });
            }
            else if (IsBatchAdd && !string.IsNullOrWhiteSpace(RoomNoTo))
            {
                //批量保存
                int index = -1;
                string errroom = string.Empty;
                // Finds index, the start of the longest all-digit tail of the end number: the
                // first i whose remainder, after removing i characters, matches ^[0-9]+$. For
                // "A1205", i=0 fails and i=1 leaves "1205", so index is 1; for "1205" it is 0. At
                // i equal to the length the remainder is empty and never matches, so a number
                // ending in a non-digit keeps index -1 and is rejected.
                if (RoomNoTo != null && RoomNoTo.Length >= 1)
                {
                    for (int i = 0; i <= RoomNoTo.Length; i++)
                    {
                        // Keeps only the first match; any later i would give a shorter tail.
                        if (index == -1)
                        {
                            if (Regex.IsMatch(RoomNoTo.Remove(0, i), "^[0-9]+$"))
                            {
                                index = i;
                            }
                        }
                    }
                }
                if (index == -1)
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "批量增加房间格式有误" });
                    return false;
                }
                else if (!RoomNoTo.Substring(0, index).Equals(RoomNo.Substring(0, index)))
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "起始房号格式与结束房号格式不符" });
                    return false;
                }
             
                   
               
               
                int num = 0;
                try
                {
                    // num is the end tail minus the start tail. For "A1201" to "A1205" it is
                    // 1205-1201=4, so five rooms are made. Convert throws when the start's tail is
                    // not a number; for example, "AB01" with index 1 gives "B01", which lands in
                    // the catch.
                    num = Convert.ToInt32(RoomNoTo.Substring(Convert.ToInt32(index), RoomNoTo.Length - Convert.ToInt32(index))) -
                  Convert.ToInt32(RoomNo.Substring(index, RoomNo.Length - Convert.ToInt32(index)));
                }
                catch (Exception)
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "增加房间时房号格式不一致" });
                    return false;
                    
                }
                string saveError = string.Empty;
                if (num < 0)
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "结束房号不能小于起始房号" });
                    return false;
                }
                if (num >= 0)
                {
                    // Writes rooms for i from 0 to num inclusive, one service call each. A failure
                    // does not stop the rest.
                    for (int i = 0; i <= num; i++)
                    {
                        // The room number is the shared prefix plus (start tail + i), left-padded
                        // with zeros to the start tail's length. From "A0101", i=2 gives
                        // 101+2=103, padded to "0103", so the room is "A0103". Each room gets its
                        // own serial code and starts in state VC. A numeric extension or outside
                        // line advances by i; everything else is copied as is.
                        TRRoom room =
                                       new TRRoom()
                                       {
                                           _room_code = WareHouseConnect.GetSerialNo(Constants.RFJ),
                                           _building = SelectBuildingItem._code,
                                           _floor = SelectFloorItem._code,
                                           _room_type_code = SelectRoomTypeItem._room_type_code,
                                           _room_no = RoomNoTo.Substring(0, index) + (Convert.ToInt32(RoomNo.Substring(index, RoomNo.Length - Convert.ToInt32(index))) + i).ToString().PadLeft(RoomNo.Length - index, '0'),
                                           _tel_ext = AddOffset(TelExt, i),
                                           _outside_line = AddOffset(OutsideLine, i),
                                           _room_state_code = Constants.VC,
                                           _toward = Toward,
                                           _road = Road,
                                           _window = Window,
                                           _quiet = Quiet,
                                           _smokeless = Smokeless,
                                           _remark = Remark,
                                           _publish = Publish ? (short?)1 : (short?)0
                                       };
                        string message = Model.ServiceConnect.RoomConnect.UpdateorAddRRoom(room);
                        if (!message.Equals(Constants.SUCCESS))
                        {
                            // Failed room numbers are collected with "、" after each one; the
                            // trailing separator is removed when the list is shown.
                            errroom = errroom + room._room_no + "、";
                            // Once any failure is ERROR2, the whole list is reported as already
                            // existing and Save returns true.
                            if (message.Equals(Constants.ERROR2))
                            {
                                saveError = Constants.ERROR2;
                            }

                        }
                    }
                }
                // The batch success message appears only when no room failed.
                if (!string.IsNullOrWhiteSpace(errroom))
                {
                    if (saveError.Equals(Constants.ERROR2))
                    {
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = errroom.Remove(errroom.Length - 1, 1) + "房间已存在,其他房间保存成功" });
                        return true;
                    }
                    else
                    {
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = errroom.Remove(errroom.Length - 1, 1) + "以上房间保存失败" });
                        return false;
                    }

                }
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "批量保存成功" });



            }
            return true;
        }

        /// <summary>
        /// Adds offset to a value that parses as an int; for example, "8201" with offset 3 gives
        /// "8204". Null, empty or non-numeric values come back unchanged, so every room in a batch
        /// shares them.
        /// </summary>
        private static string AddOffset(string value, int offset)
        {
            int n;
            return int.TryParse(value, out n) ? (n + offset).ToString() : value;
        }

        /// <summary>
        /// Returns the message of the last failing check, or an empty string when all pass. The
        /// checks run in order: room number, building, room type, floor, end number, and each
        /// overwrites res. Selection getters never return null, so a missing selection shows up
        /// here as a blank code.
        /// </summary>
        public string CheckAllInputData()
        {
            string res = String.Empty;
            if (string.IsNullOrWhiteSpace(RoomNo))
            {
                res = "房间号为空！";
            }
            if (string.IsNullOrWhiteSpace(SelectBuildingItem._code))
            {
                res = "楼栋不能为空！";
            }
            if (string.IsNullOrWhiteSpace(SelectRoomTypeItem._room_type_code))
            {
                res = "房型不能为空！";
            }
            if (string.IsNullOrWhiteSpace(SelectFloorItem._code))
            {
                res = "楼层不能为空！";
            }
            // The end number is required only in batch mode.
            if (IsBatchAdd && string.IsNullOrWhiteSpace(RoomNoTo))
            {
                res = "房间号为空！";
            }

            return res;

        }

        /// <summary>
        /// Reloads top-level buildings (parent code "0") into the same collection instance. Add
        /// mode selects the first; edit mode selects the one matching Building. If none matches,
        /// the selection becomes null and the getter then yields an empty TRBuilding.
        /// </summary>
        public void InitializeBuildingList()
        {
            BuildingList.Clear();
            ObservableCollection<BuildingCategory> buildingList = Model.ServiceConnect.RoomConnect.SearchRBuilding(new TRBuilding() { _parent_code = "0" });
            if (buildingList != null && buildingList.Count > 0)
            {
                foreach (BuildingCategory sc in buildingList)
                {
                    BuildingList.Add(sc);
                }
            }
            if (BuildingList.Count > 0)
            {
                if (IsAddFlag)
                {
                    SelectBuildingItem = BuildingList[0];
                }
                else
                {
                    SelectBuildingItem = BuildingList.FirstOrDefault(b => b._code == Building);
                }
            }
        }

        /// <summary>
        /// Reloads the children of buildcode as floors, dropping any whose parent is "0", so
        /// buildcode "0" yields an empty list.
        /// </summary>
        public void InitializeFloorList(String buildcode)
        {
            Floorlist.Clear();
            ObservableCollection<BuildingCategory> buildingList = Model.ServiceConnect.RoomConnect.SearchRBuilding(new TRBuilding() { _parent_code = buildcode });
            if (buildingList != null && buildingList.Count > 0)
            {
                foreach (BuildingCategory sc in buildingList)
                {
                    if (sc._parent_code != "0")
                        Floorlist.Add(sc);
                }
            }
            // A floor is selected only while Iscan is false, which holds during construction
            // before Iscan is set. Once Iscan is true, a reload keeps the current SelectFloorItem
            // even if it is not in the new list.
            if (Floorlist.Count > 0 && !Iscan)
            {
                if (IsAddFlag)
                {
                    SelectFloorItem = Floorlist[0];
                }
                else
                {
                    SelectFloorItem = Floorlist.FirstOrDefault(f => f._code == Floor);
                }

            }
        }

        /// <summary>
        /// Loads every room type through an empty filter. Add mode selects the first; edit mode
        /// selects the one whose code matches RoomTypeCode.
        /// </summary>
        public void InitializeRoomTypeList()
        {
            RoomTypeList.Clear();
            TRRoomType[] roomtypeList = Model.ServiceConnect.RoomConnect.SearchRRoomType(new TRRoomType() { });
            if (roomtypeList != null && roomtypeList.Count() > 0)
            {
                foreach (TRRoomType sc in roomtypeList)
                {
                    RoomTypeList.Add(sc);
                }
            }
            if (RoomTypeList.Count > 0)
            {
                if (IsAddFlag)
                {
                    SelectRoomTypeItem = RoomTypeList[0];
                }
                else
                {
                    SelectRoomTypeItem = RoomTypeList.FirstOrDefault(r => r._room_type_code == RoomTypeCode);
                }

            }
        }
        #endregion

        #region =====属性=====
        public String Header
        {
            get
            {
                return _header;
            }
            set
            {
                _header = value;
                RaisePropertyChanged("Header");
            }
        }
        /// <summary>
        /// Null marks a new room in Save. The edit constructor sets it from the loaded record.
        /// </summary>
        public long? Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
                RaisePropertyChanged("Id");
            }
        }
        /// <summary>
        /// False for the root node and during construction. InitializeFloorList reads it to decide
        /// whether to pick a floor.
        /// </summary>
        public bool Iscan
        {
            get
            {
                return _iscan;
            }
            set
            {
                _iscan = value;
                RaisePropertyChanged("Iscan");
            }
        }
        /// <summary>
        /// Decides whether the Initialize methods select the first item or the item matching the
        /// stored codes. It is true before the lists load only in the tree-node constructor.
        /// </summary>
        public bool IsAddFlag
        {
            get
            {
                return _isaddflag;
            }
            set
            {
                _isaddflag = value;
                RaisePropertyChanged("IsAddFlag");
            }
        }
        public bool IsBatchAdd
        {
            get
            {
                return _isbatchadd;
            }
            set
            {
                _isbatchadd = value;
                RaisePropertyChanged("IsBatchAdd");
            }
        }
        /// <summary>
        /// Created on first read and afterwards only cleared and refilled, so bindings keep the
        /// same instance. The setter replaces the instance and notifies.
        /// </summary>
        public ObservableCollection<TRBuilding> BuildingList
        {
            get
            {
                if (_buildinglist == null)
                {
                    _buildinglist = new ObservableCollection<TRBuilding>();
                }
                return _buildinglist;

            }
            set
            {
                _buildinglist = value;
                RaisePropertyChanged("BuildingList");
            }
        }

        /// <summary>
        /// Never returns null. A missing selection is replaced by an empty TRBuilding, whose blank
        /// code fails validation.
        /// </summary>
        public TRBuilding SelectBuildingItem
        {
            get
            {
                if (_selectbuildingitem == null)
                {
                    _selectbuildingitem = new TRBuilding();
                }
                return _selectbuildingitem;
            }
            set
            {
                _selectbuildingitem = value;
                RaisePropertyChanged("SelectBuildingItem");
            }
        }
        /// <summary>
        /// Same lazy single-instance pattern as BuildingList; filled by InitializeFloorList.
        /// </summary>
        public ObservableCollection<TRBuilding> Floorlist
        {
            get
            {
                if (_floorlist == null)
                {
                    _floorlist = new ObservableCollection<TRBuilding>();
                }
                return _floorlist;

            }
            set
            {
                _floorlist = value;
                RaisePropertyChanged("Floorlist");
            }
        }
        /// <summary>
        /// Never returns null. An empty TRBuilding stands in for no floor, so Save reads a blank
        /// code.
        /// </summary>
        public TRBuilding SelectFloorItem
        {
            get
            {
                if (_selectflooritem == null)
                {
                    _selectflooritem = new TRBuilding();
                }
                return _selectflooritem;
            }
            set
            {
                _selectflooritem = value;
                RaisePropertyChanged("SelectFloorItem");
            }
        }
        public ObservableCollection<TRRoomType> RoomTypeList
        {
            get
            {
                if (_roomtypelist == null)
                {
                    _roomtypelist = new ObservableCollection<TRRoomType>();
                }
                return _roomtypelist;
            }
            set
            {
                _roomtypelist = value;
                RaisePropertyChanged("RoomTypeList");
            }
        }
        /// <summary>
        /// Never returns null. Save compares its code with RoomTypeCode to detect a type change.
        /// </summary>
        public TRRoomType SelectRoomTypeItem
        {
            get
            {
                if (_selectroomtypeitem == null)
                {
                    _selectroomtypeitem = new TRRoomType();
                }
                return _selectroomtypeitem;
            }
            set
            {
                _selectroomtypeitem = value;
                RaisePropertyChanged("SelectRoomTypeItem");
            }
        }
        public string RoomCode
        {
            get
            {
                return _room_code;
            }
            set
            {
                _room_code = value;
                RaisePropertyChanged("RoomCode");
            }
        }
        public string RoomNo
        {
            get
            {
                return _room_no;
            }
            set
            {
                _room_no = value;
                RaisePropertyChanged("RoomNo");
            }
        }

        /// <summary>
        /// End number for batch mode. It needs a digit tail and the same prefix as RoomNo.
        /// </summary>
        public String RoomNoTo
        {
            get
            {
                return _room_no_to;
            }
            set
            {
                _room_no_to = value;
                RaisePropertyChanged("RoomNoTo");
            }
        }

        /// <summary>
        /// Building code as loaded. Edit-mode selection in InitializeBuildingList matches on it.
        /// </summary>
        public string Building
        {
            get
            {
                return _building;
            }
            set
            {
                _building = value;
                RaisePropertyChanged("Building");
            }
        }
        /// <summary>
        /// Floor code as loaded. Floor selection during construction matches on it.
        /// </summary>
        public string Floor
        {
            get
            {
                return _floor;
            }
            set
            {
                _floor = value;
                RaisePropertyChanged("Floor");
            }
        }
        /// <summary>
        /// Type code as loaded. Save compares the selection against it to decide whether the
        /// type-change checks run.
        /// </summary>
        public string RoomTypeCode
        {
            get
            {
                return _room_type_code;
            }
            set
            {
                _room_type_code = value;
                RaisePropertyChanged("RoomTypeCode");
            }
        }
        public string RoomStateCode
        {
            get
            {
                return _room_state_code;
            }
            set
            {
                _room_state_code = value;
                RaisePropertyChanged("RoomStateCode");
            }
        }
        /// <summary>
        /// In batch mode it advances by one per room when it parses as an int.
        /// </summary>
        public string TelExt
        {
            get
            {
                return _tel_ext;
            }
            set
            {
                _tel_ext = value;
                RaisePropertyChanged("TelExt");
            }
        }

        public String TelExtTo
        {
            get
            {
                return _tel_ext_to;
            }
            set
            {
                _tel_ext_to = value;
                RaisePropertyChanged("TelExtTo");
            }
        }

        /// <summary>
        /// Treated like TelExt in batch mode: numeric values advance by one per room.
        /// </summary>
        public string OutsideLine
        {
            get
            {
                return _outside_line;
            }
            set
            {
                _outside_line = value;
                RaisePropertyChanged("OutsideLine");
            }
        }
        public String OutsideLineTo
        {
            get
            {
                return _outside_line_to;
            }
            set
            {
                _outside_line_to = value;
                RaisePropertyChanged("OutsideLineTo");
            }
        }
        /// <summary>
        /// Set by RadioButtonClickCommand from the clicked button's parameter.
        /// </summary>
        public string Toward
        {
            get
            {
                return _toward;
            }
            set
            {
                _toward = value;
                RaisePropertyChanged("Toward");
            }
        }
        /// <summary>
        /// Copied unchanged into every saved room, including each room of a batch, as are Window,
        /// Quiet and Smokeless.
        /// </summary>
        public short? Road
        {
            get
            {
                return _road;
            }
            set
            {
                _road = value;
                RaisePropertyChanged("Road");
            }
        }
        public short? Window
        {
            get
            {
                return _window;
            }
            set
            {
                _window = value;
                RaisePropertyChanged("Window");
            }
        }
        public short? Quiet
        {
            get
            {
                return _quiet;
            }
            set
            {
                _quiet = value;
                RaisePropertyChanged("Quiet");
            }
        }
        public short? Smokeless
        {
            get
            {
                return _smokeless;
            }
            set
            {
                _smokeless = value;
                RaisePropertyChanged("Smokeless");
            }
        }
        /// <summary>
        /// Written to the record as 1 when true and 0 when false.
        /// </summary>
        public bool Publish
        {
            get
            {
                return _publish;
            }
            set
            {
                _publish = value;
                RaisePropertyChanged("Publish");
            }
        }
        public string Remark
        {
            get
            {
                return _remark;
            }
            set
            {
                _remark = value;
                RaisePropertyChanged("Remark");
            }
        }
        public string InterfaceCode
        {
            get
            {
                return _interface_code;
            }
            set
            {
                _interface_code = value;
                RaisePropertyChanged("InterfaceCode");
            }
        }
        #endregion
    }
}
