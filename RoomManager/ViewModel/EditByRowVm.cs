/*
 * Backs a grid for saving lock settings on many rooms at once. The constructor loads buildings,
 * then every room sorted by room number and every room type. It wraps each room in a RoomModel
 * with resolved building, floor and type names and starts with all of them selected. The
 * select-all and select-row commands keep each row's IsCheck and SelectedLockRoomList in step, and
 * BatchSaveByRow sends each selected room to UpdateRoomLock. The is_show_* flags are bindable
 * switches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;
using Model.RoomService;
using System.ComponentModel;
using System.Collections.ObjectModel;
using Microsoft.Practices.Prism.Commands;
using RoomManager.Bussiness;
using Model.HotelService;
using Common.Event;
using Common.ViewModelBase;
using Microsoft.Practices.Unity;

namespace RoomManager.ViewModel
{
    public class EditByRowVm : BaseViewModel,INotifyPropertyChanged
    {
        public EditByRowVm()
        {
            // Buildings must be loaded first, because the room loop below resolves building and
            // floor names from BuildingCategoryList.
            RefrshBuild();

            LockRoomList = new ObservableCollection<RoomModel>();
            // Sorting by _room_no fixes the grid order. Empty TRRoom and TRRoomType objects are
            // passed as the search criteria.
            TRRoom[] roomLst = Model.ServiceConnect.RoomConnect.SearchRRoom(new TRRoom()).OrderBy(p => p._room_no).ToArray();
            TRRoomType[] roomTypeList = Model.ServiceConnect.RoomConnect.SearchRRoomType(new TRRoomType());

            if (roomLst != null && roomLst.Count() > 0)
            {
                foreach (var item in roomLst)
                {
                    // Names that cannot be matched become empty strings instead of failing; for
                    // example, a room whose _floor code has no building entry shows a blank
                    // FloorName.
                    TRRoomType roomtype = roomTypeList.FirstOrDefault(t => t._room_type_code == item._room_type_code);

                    // Buildings and floors are both looked up by _code in the same building list.
                    // The cast assumes every entry there is a TRBuilding, so any other subtype
                    // would throw InvalidCastException.
                    Model.BuildingCategory buildType = BuildingCategoryList.FirstOrDefault(o => ((TRBuilding)o)._code == item._building);
                    Model.BuildingCategory floorType = BuildingCategoryList.FirstOrDefault(o => ((TRBuilding)o)._code == item._floor);
                    RoomModel rmodel = new RoomModel() { Room = item, BuildName = buildType == null ? string.Empty : ((TRBuilding)buildType)._title, FloorName = floorType == null ? string.Empty : ((TRBuilding)floorType)._title, RoomTypeName = roomtype == null ? string.Empty : roomtype._room_type_title };
                    LockRoomList.Add(rmodel);
                }
            }

            // Every row starts selected, matching IsAllChecked's default of true, so a save
            // without touching the grid covers all rooms.
            foreach (var item in LockRoomList)
            {
            SelectedLockRoomList.Add(item);
            }
        }

        #region   中控加锁批量设置属性
        private ObservableCollection<Model.BuildingCategory> _buildcategorylist;
        private ObservableCollection<RoomModel> _lockroomlist;
        private ObservableCollection<RoomModel> _selectedLockRoomlist;

        /// <summary>
        /// The building, floor and number switches start on, and the rest start off.
        /// </summary>
        private bool _is_show_lock_build = true;
        private bool _is_show_lock_floor = true;
        private bool _is_show_lock_num = true;
        private bool _is_show_interface_code;
        private bool _is_show_lock_info;
        private bool _is_show_reverse_open;
        private bool _is_show_lock_parameterf;
        private bool _is_show_lock_parametero;
        private bool _is_show_lock_parameters;
        private bool _is_show_lock_parametert;
        private bool _is_show_lock_parameterv;

        /// <summary>
        /// Saves rooms one by one in selection order and stops at the first result that is not the
        /// success constant, returning false; rooms saved before it stay saved. An empty selection
        /// also returns false. Example: with three selected rooms where the second fails, one is
        /// saved, one fails and one is never sent.
        /// </summary>
        public bool BatchSaveByRow()
        {
            bool isSucc = false;

            if (SelectedLockRoomList.Count > 0)
            {
                foreach (var item in SelectedLockRoomList)
                {
                    string ret = Model.ServiceConnect.RoomConnect.UpdateRoomLock(item.Room);

                    if (ret.Equals(Common.Constants.SUCCESS))
                    {
                        isSucc = true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }

            return isSucc;
        }

        private bool _IsAllChecked = true;
        public bool IsAllChecked
        {
            get { return _IsAllChecked; }
            set
            {
                _IsAllChecked = value;
                RaisePropertyChanged("IsAllChecked");
            }
        }

        #region  下拉绑定
        /// <summary>
        /// Any exception from the search is written to the console and swallowed. That leaves the
        /// empty list assigned just before, so the constructor still runs, with blank building and
        /// floor names.
        /// </summary>
        public  void RefrshBuild()
        {
            this.BuildingCategoryList = new ObservableCollection<Model.BuildingCategory>();

            try
            {
                this.BuildingCategoryList = Model.ServiceConnect.RoomConnect.SearchRBuilding(new TRBuilding());
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        public ObservableCollection<Model.BuildingCategory> BuildingCategoryList
        {
            get
            {
                // The getter creates an empty collection on demand, so callers never see null,
                // even after null is assigned through the setter.
                if (_buildcategorylist == null) { _buildcategorylist = new ObservableCollection<Model.BuildingCategory>(); }
                return _buildcategorylist;
            }
            set
            {
                _buildcategorylist = value;
                RaisePropertyChanged("BuildingCategoryList");
            }
        }
        #endregion

        #region

        /// <summary>
        /// 全选命令
        /// </summary>
        public DelegateCommand<object> SelectAllCommand
        {
            get
            {
                // A new command object is built on every read, so it carries no state between
                // uses.
                return new DelegateCommand<object>(ExecSelectAll, CanExecSelectAll);
            }
        }
        private void ExecSelectAll(object o)
        {
            // The command parameter must be a boxed bool; null or any other type makes this cast
            // throw.
            bool issel = (bool)o;
            SelectAll(issel);
        }

        /// <summary>
        /// Sets IsCheck on every row, then either rebuilds SelectedLockRoomList from all rows or
        /// empties it, so the selection always matches the checkboxes afterwards.
        /// </summary>
        private void SelectAll(bool isSelected)
        {
            foreach (RoomModel model in LockRoomList)
            {
                model.IsCheck = isSelected;
            }
            if (isSelected)
            {
                IsAllChecked = true;
                // Clearing before re-adding keeps rows from appearing twice when select-all runs
                // while some rows are already selected.
                SelectedLockRoomList.Clear();
                foreach (RoomModel model in LockRoomList)
                {
                    SelectedLockRoomList.Add(model);
                }
            }
            else
            {
                IsAllChecked = false;
                SelectedLockRoomList.Clear();
            }
        }

        private bool CanExecSelectAll(object o)
        {
            return true;
        }



        /// <summary>
        /// 选择行命令
        /// </summary>
        public DelegateCommand<object> SelectItemCommand
        {
            get
            {
                return new DelegateCommand<object>(ExecSelectItem, CanExecSelectItem);
            }
        }
        private void ExecSelectItem(object o)
        {
            // The parameter must be a RoomModel; anything else gives null, and the IsCheck read
            // then throws NullReferenceException.
            RoomModel rm = o as RoomModel;
            // The row's IsCheck must already hold its new value when this runs. Add does not look
            // for an existing entry, so a row already in the list would be added twice.
            if (rm.IsCheck)
            {
                SelectedLockRoomList.Add(rm);
            }
            else
            {
                SelectedLockRoomList.Remove(rm);
            }
        }
        private bool CanExecSelectItem(object o)
        {
            return true;
        }
        #endregion

        public ObservableCollection<RoomModel> LockRoomList
        {
            get
            {
                if (_lockroomlist == null) { _lockroomlist = new ObservableCollection<RoomModel>(); }
                return _lockroomlist;
            }
            set
            {
                _lockroomlist = value;
                RaisePropertyChanged("LockRoomList");
            }
        }

        public ObservableCollection<RoomModel> SelectedLockRoomList
        {
            get
            {
                // The constructor relies on this on-demand creation when it first adds rows to
                // SelectedLockRoomList.
                if (_selectedLockRoomlist == null) { _selectedLockRoomlist = new ObservableCollection<RoomModel>(); }
                return _selectedLockRoomlist;
            }
            set
            {
                _selectedLockRoomlist = value;
                RaisePropertyChanged("SelectedLockRoomList");
            }
        }

        public bool is_show_lock_build
        {
            get
            {
                return _is_show_lock_build;
            }
            set
            {
                _is_show_lock_build = value;
                RaisePropertyChanged("is_show_lock_build");
            }
        }

        public bool is_show_lock_floor
        {
            get
            {
                return _is_show_lock_floor;
            }
            set
            {
                _is_show_lock_floor = value;
                RaisePropertyChanged("is_show_lock_floor");
            }
        }

        public bool is_show_lock_num
        {
            get
            {
                return _is_show_lock_num;
            }
            set
            {
                _is_show_lock_num = value;
                RaisePropertyChanged("is_show_lock_num");
            }
        }

        public bool is_show_interface_code
        {
            get
            {
                return _is_show_interface_code;
            }
            set
            {
                _is_show_interface_code = value;
                RaisePropertyChanged("is_show_interface_code");
            }
        }

        public bool is_show_lock_info
        {
            get
            {
                return _is_show_lock_info;
            }
            set
            {
                _is_show_lock_info = value;
                RaisePropertyChanged("is_show_lock_info");
            }
        }

        public bool is_show_reverse_open
        {
            get
            {
                return _is_show_reverse_open;
            }
            set
            {
                _is_show_reverse_open = value;
                RaisePropertyChanged("is_show_reverse_open");
            }
        }

        public bool is_show_lock_parameterf
        {
            get
            {
                return _is_show_lock_parameterf;
            }
            set
            {
                _is_show_lock_parameterf = value;
                RaisePropertyChanged("is_show_lock_parameterf");
            }
        }

        public bool is_show_lock_parametero
        {
            get
            {
                return _is_show_lock_parametero;
            }
            set
            {
                _is_show_lock_parametero = value;
                RaisePropertyChanged("is_show_lock_parametero");
            }
        }

        public bool is_show_lock_parameters
        {
            get
            {
                return _is_show_lock_parameters;
            }
            set
            {
                _is_show_lock_parameters = value;
                RaisePropertyChanged("is_show_lock_parameters");
            }
        }

        public bool is_show_lock_parametert
        {
            get
            {
                return _is_show_lock_parametert;
            }
            set
            {
                _is_show_lock_parametert = value;
                RaisePropertyChanged("is_show_lock_parametert");
            }
        }

        public bool is_show_lock_parameterv
        {
            get
            {
                return _is_show_lock_parameterv;
            }
            set
            {
                _is_show_lock_parameterv = value;
                RaisePropertyChanged("is_show_lock_parameterv");
            }
        }
        #endregion
    }
}
