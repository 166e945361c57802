/*
 * Edits the door-lock settings of one room. The constructor copies the lock fields of the given
 * RoomModel's Room into bindable properties and loads the top-level buildings. save packs the
 * current property values into a TRRoom for RoomConnect.UpdateorAddRRoom, shows the outcome in a
 * message and returns it as a bool. Building and floor lists both come from
 * RoomConnect.SearchRBuilding keyed by parent code, and floors load only when InitializeFloorList
 * is called with a building code.
 */
using Model;
using Model.RoomService;
using Model.ServiceConnect;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Common.Event;
using RoomManager.Bussiness;
namespace RoomManager.ViewModel
{
    internal class AlterRoomLockViewModel : Common.ViewModelBase.BaseViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="_room"></param>
        public AlterRoomLockViewModel(RoomModel _room)
        {
            // Every value is read from _room.Room, so both _room and its Room must be non-null.
            // The building list is loaded as part of construction, but the floor list is not, and
            // Iscan starts true.
            DoorLockBuild = _room.Room._door_lock_build;
            DoorLockFloor = _room.Room._door_lock_floor;
            InitializeBuildingList();
            Id=_room.Room._id;
            RoomNo = _room.Room._room_no;
            DoorLockNum = _room.Room._door_lock_num;
            ReverseOpen = _room.Room._reverse_open;
            LockParameterf = _room.Room._lock_parameterf;
            LockParametero = _room.Room._lock_parametero;
            LockParameters = _room.Room._lock_parameters;
            LockParametert = _room.Room._lock_parametert;
            LockParameterv = _room.Room._lock_parameterv;
            InterfaceCode = _room.Room._interface_code;
            LockInfo=_room.Room._lock_info;
            Iscan = true;
        }

        /// <summary>
        /// Backing fields for the bindable properties below; each property setter stores the value
        /// and raises a change notification for the view.
        /// </summary>
        private long? _id;


        private string _door_lock_num;

        private string _room_no_to;

        
        private string _door_lock_build;
      
        private string _door_lock_floor;


        private short? _reverse_open;
     

        private string _lock_info;

        private string _lock_parametert;

        private string _lock_parameters;

        private string _lock_parameterf;

        private string _lock_parameterv;

        private string _lock_parametero;

        private string _interface_code;

        private string _room_no;

        /// <summary>
        /// 楼栋下拉列表
        /// </summary>
        private ObservableCollection<TRBuilding> _buildinglist;
      
        /// <summary>
        /// 楼栋选择对象
        /// </summary>
        private TRBuilding _selectbuildingitem;
        
        /// <summary>
        /// 楼层下拉列表
        /// </summary>
        private ObservableCollection<TRBuilding> _floorlist;
       
        /// <summary>
        /// 楼层选择对象
        /// </summary>
        private TRBuilding _selectflooritem;

        /// <summary>
        /// 是否可修改
        /// </summary>
        private bool _iscan;

        public string DoorLockNum { get { return _door_lock_num; } set { _door_lock_num = value; RaisePropertyChanged("DoorLockNo"); } }

        public string RoomNo { get { return _room_no; } set { _room_no = value; RaisePropertyChanged("RoomNo"); } }

        public long? Id { get { return _id; } set { _id = value; RaisePropertyChanged("Id"); } }

        public string LockParameterf { get { return _lock_parameterf; } set { _lock_parameterf = value; RaisePropertyChanged("LockParameterf"); } }

        public string LockParameterv { get { return _lock_parameterv; } set { _lock_parameterv = value; RaisePropertyChanged("LockParameterv"); } }
        
        public string LockParametero { get { return _lock_parametero; } set { _lock_parametero = value; RaisePropertyChanged("LockParametero"); } }
        
        public string LockParametert { get { return _lock_parametert; } set { _lock_parametert = value; RaisePropertyChanged("LockParametert"); } }

        public string LockParameters { get { return _lock_parameters; } set { _lock_parameters = value; RaisePropertyChanged("LockParameters"); } }

        /// <summary>
        /// Nullable, and passed to TRRoom unchanged by save, so an unset value is sent as null.
        /// </summary>
        public short? ReverseOpen { get { return _reverse_open; } set { _reverse_open = value; RaisePropertyChanged("ReversOpen"); } }

        public string LockInfo { get { return _lock_info; } set { _lock_info = value; RaisePropertyChanged("LockInfo"); } }

        /// <summary>
        /// RoomNoTo and Iscan are only bindable; save sends neither of them.
        /// </summary>
        public string RoomNoTo { get { return _room_no_to; } set { _room_no_to = value; RaisePropertyChanged("RoomNoTo"); } }

        public string DoorLockBuild { get { return _door_lock_build; } set { _door_lock_build = value; RaisePropertyChanged("DoorLockBuild"); } }

        public bool Iscan { get { return _iscan; } set { _iscan = value; RaisePropertyChanged("Iscan"); } }

        public string DoorLockFloor { get { return _door_lock_floor; } set { _door_lock_floor = value; RaisePropertyChanged("DoorLockFloor"); } }
        /// <summary>
        /// 接口类型
        /// </summary>
        public string InterfaceCode { get { return _interface_code; } set { _interface_code = value; RaisePropertyChanged("InterfaceCode"); } }

        /// <summary>
        /// 楼栋下拉列表
        /// </summary>
        public ObservableCollection<TRBuilding> BuildingList
        {
            get
            {
                // Created on first read, which lets InitializeBuildingList call Clear without a
                // null check; replacing it through the setter notifies the view.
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
        /// 楼层下拉列表
        /// </summary>
        public ObservableCollection<TRBuilding> Floorlist
        {
            get
            {
                // Uses the same lazy creation as BuildingList, which InitializeFloorList relies on
                // when it clears the list.
                if (_floorlist == null)
                { 
                    _floorlist=new ObservableCollection<TRBuilding>();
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
        /// 楼栋选择对象
        /// </summary>
        public TRBuilding SelectBuildingItem
        {
            get
            {
                // When nothing is selected, a blank TRBuilding is created and kept, so bindings
                // that read the selection see an empty object instead of null.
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
        /// 楼层选择对象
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

       /// <summary>
       /// 初始化楼栋列表
       /// </summary>
        public void InitializeBuildingList()
        {
            // Clears the list, then asks for entries whose parent code is "0". Each result is cast
            // to TRBuilding, so a result of any other BuildingCategory type throws
            // InvalidCastException; a null or empty reply leaves the list empty.
            BuildingList.Clear();
            ObservableCollection<BuildingCategory> obslit = RoomConnect.SearchRBuilding(new TRBuilding { _parent_code = "0"});
            if (obslit != null && obslit.Count > 0)
            {
                foreach (var item in obslit)
                {
                    BuildingList.Add((TRBuilding)item);
                }
            }

        }
        /// <summary>
        /// 初始化楼层列表
        /// </summary>
        public void InitializeFloorList(string buildcode)
        {
                Floorlist.Clear();
            
            // Asks for children of buildcode and also drops any returned item whose own parent
            // code is "0", so top-level entries never show as floors even if the service returns
            // them.
            ObservableCollection<BuildingCategory> obslit = RoomConnect.SearchRBuilding(new TRBuilding { _parent_code = buildcode });
            if (obslit != null && obslit.Count > 0)
            {
                foreach (var item in obslit)
                {
                    if(((TRBuilding)item)._parent_code!="0")
                    Floorlist.Add((TRBuilding)item);
                }
            }

        }
        /// <summary>
        /// 保存、新增
        /// </summary>
        /// <returns></returns>
        public bool save() { 
            // Packs the current property values into one TRRoom. SelectBuildingItem and
            // SelectFloorItem are not read, so only the DoorLockBuild and DoorLockFloor strings
            // decide the building and floor that are sent.
            TRRoom _r= new TRRoom{
            _door_lock_build = DoorLockBuild,//楼栋
            _door_lock_floor = DoorLockFloor,//楼层
            _room_no = RoomNo,
            _door_lock_num = DoorLockNum,
            _id = Id,
            _interface_code = InterfaceCode,//接口类型
            _lock_info = LockInfo,
            _lock_parameterf = LockParameterf,//端口
            _lock_parametero = LockParametero,//参数二
            _lock_parameters = LockParameters,
            _lock_parametert = LockParametert,
            _lock_parameterv = LockParameterv,
            _reverse_open = ReverseOpen//反开
            };
            string ins = RoomConnect.UpdateorAddRRoom(_r);
            // Any reply other than Constants.ERROR0 is treated as success, shown to the user and
            // returned as true.
            if (ins.Equals(Common.Constants.ERROR0))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "保存失败" });
                return false;
            }
            else
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "保存成功" });
                return true;
            }
        
        }
    }
}
