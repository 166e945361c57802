/*
 * Builds and saves a bulk change of door-lock columns. The user picks columns, and each pick adds
 * or removes a named entry in CheckList, either one at a time through ExecSelect or all at once
 * from the is_true_* flags through init. SaveInfo then copies whatever value each entry holds into
 * a single TRRoom and sends it to RoomConnect.UpdateAllRoomLockCol. Entries are identified only by
 * their Chinese display name, so the labels in init, the checkbox contents and the names tested in
 * SaveInfo must agree. RefrshBuild fills BuildingCategoryList separately.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Microsoft.Practices.Prism.Commands;
using RoomManager.Bussiness;
using Model;
using Model.RoomService;
using Model.ServiceConnect;
using Common;
using Common.ViewModelBase;
using System.Windows.Controls;
using Common.Event;
namespace RoomManager.ViewModel
{
    class AlterRoomLockByColViewModel : BaseViewModel, INotifyPropertyChanged
    {
        //楼栋对象
        private ObservableCollection<BuildingCategory> _buildcategorylist;

        /// <summary>
        /// Each is_true_* flag marks one lock column as chosen for the bulk change; the setters
        /// only notify the view, and CheckList follows the flags only when init is called.
        /// </summary>
        private bool _is_true_floor;
        public bool is_true_floor { get { return _is_true_floor; } set { _is_true_floor = value; RaisePropertyChanged("is_true_floor"); } }
        private bool _is_true_open;
        public bool is_true_open { get { return _is_true_open; } set { _is_true_open = value; RaisePropertyChanged("is_true_open"); } }
        private bool _is_true_build;
        public bool is_true_build { get { return _is_true_build; } set { _is_true_build = value; RaisePropertyChanged("is_true_build"); } }
        private bool _is_true_port;
        public bool is_true_port { get { return _is_true_port; } set { _is_true_port = value; RaisePropertyChanged("is_true_port"); } }
        private bool _is_true_par2;
        public bool is_true_par2 { get { return _is_true_par2; } set { _is_true_par2 = value; RaisePropertyChanged("is_true_par2"); } }
        private bool _is_true_par3;
        public bool is_true_par3 { get { return _is_true_par3; } set { _is_true_par3 = value; RaisePropertyChanged("is_true_par3"); } }
        private bool _is_true_par4;
        public bool is_true_par4 { get { return _is_true_par4; } set { _is_true_par4 = value; RaisePropertyChanged("is_true_par4"); } }
        private bool _is_true_par5;
        public bool is_true_par5 { get { return _is_true_par5; } set { _is_true_par5 = value; RaisePropertyChanged("is_true_par5"); } }
        private bool _is_true_locknum;
        public bool is_true_locknum { get { return _is_true_locknum; } set { _is_true_locknum = value; RaisePropertyChanged("is_true_locknum"); } }
        private bool _is_true_code;
        public bool is_true_code { get { return _is_true_code; } set { _is_true_code = value; RaisePropertyChanged("is_true_code"); } }
        private bool _is_true_info;
        public bool is_true_info { get { return _is_true_info; } set { _is_true_info = value; RaisePropertyChanged("is_true_info"); } }
        private ObservableCollection<CheckInfoList> _check_list;
        //已选信息列表
        public ObservableCollection<CheckInfoList> CheckList
        {
            // Created on first read so ExecSelect and SaveInfo can enumerate or add without a null
            // check; the setter swaps in a whole new collection and notifies the view.
            get
            {
                if (_check_list == null)
                {
                    _check_list = new ObservableCollection<CheckInfoList>();
                }
                return _check_list;
            }
            set
            {
                _check_list = value;
                RaisePropertyChanged("CheckList");   
            }
        }
        /// <summary>
        /// Writes the backing fields directly, so no change notifications fire during construction;
        /// every flag starts false, so init returns an empty list until some flag is set.
        /// </summary>
        public AlterRoomLockByColViewModel()
        {
            _is_true_floor = false;
            _is_true_open = false;
            _is_true_build = false;
            _is_true_port = false;
            _is_true_par2 = false;
            _is_true_par3 = false;
            _is_true_par4 = false;
            _is_true_par5 = false;
            _is_true_code = false;
            _is_true_info = false;
            _is_true_locknum = false;
        }
        //初始化显示信息列表
        public ObservableCollection<CheckInfoList> init()
        {
            // A fresh collection replaces the old one, so any entries added earlier through
            // ExecSelect are dropped. Entries are appended in a fixed order (floor, building,
            // interface type, config info, lock number, reverse open, parameters 2 to 5, port),
            // whatever order the flags were set in.
            CheckList = new ObservableCollection<CheckInfoList>();
            if (_is_true_floor)
            {
                CheckInfoList info = new CheckInfoList();
                info.name = "楼层";
                CheckList.Add(info);
            }
            if (_is_true_build)
            {
                CheckInfoList info = new CheckInfoList();
                info.name = "楼栋";
                CheckList.Add(info);
            }
            if (_is_true_code)
            {
                CheckInfoList info = new CheckInfoList();
                info.name = "接口类型";
                CheckList.Add(info);
            }
            if (_is_true_info)
            {
                CheckInfoList info = new CheckInfoList();
                info.name = "配置信息";
                CheckList.Add(info);
            }
            if (_is_true_locknum)
            {
                CheckInfoList info = new CheckInfoList();
                info.name = "锁号";
                CheckList.Add(info);
            }
            if (_is_true_open)
            {
                CheckInfoList info = new CheckInfoList();
                info.name = "反开";
                // Reverse open is the only entry given a starting value, and "0" becomes 0 in
                // SaveInfo. Example: with only is_true_open and is_true_par2 set, init returns two
                // entries: reverse open holding "0" and parameter 2 with no value.
                info.value = "0";
                CheckList.Add(info);
            }
            if (_is_true_par2)
            {
                CheckInfoList info = new CheckInfoList();
                info.name = "参数2";
                CheckList.Add(info);
            }
            if (_is_true_par3)
            {
                CheckInfoList info = new CheckInfoList();
                info.name = "参数3";
                CheckList.Add(info);
            }
            if (_is_true_par4)
            {
                CheckInfoList info = new CheckInfoList();
                info.name = "参数4";
                CheckList.Add(info);
            }
            if (_is_true_par5)
            {
                CheckInfoList info = new CheckInfoList();
                info.name = "参数5";
                CheckList.Add(info);
            }
            if (_is_true_port)
            {
                CheckInfoList info = new CheckInfoList();
                info.name = "端口";
                CheckList.Add(info);
            }
            return CheckList;
        }

        //保存信息
        public bool SaveInfo()
        {

            // Each CheckList entry is matched by its display name to one TRRoom field; columns
            // with no entry keep whatever a new TRRoom holds. If two entries share a name, the
            // later one wins because it is assigned last.
            TRRoom t = new TRRoom();
            foreach (var item in CheckList)
            {
                if (item.name.Equals("参数5"))
                {
                    t._lock_parameterv = item.value;
                }
                if (item.name.Equals("参数4"))
                {
                    t._lock_parametert = item.value;
                }
                if (item.name.Equals("参数3"))
                {
                    t._lock_parameters = item.value;
                }
                if (item.name.Equals("参数2"))
                {
                    t._lock_parametero = item.value;
                }
                if (item.name.Equals("端口"))
                {
                    t._lock_parameterf = item.value;
                }
                if (item.name.Equals("反开"))
                {
                    // Only the exact string "0" gives 0; anything else, including null or an empty
                    // value, gives 1, converted to the short field. Example: "0" gives 0 and "2"
                    // gives 1.
                    t._reverse_open = Convert.ToInt16(item.value=="0"?0:1);
                }
                if (item.name.Equals("锁号"))
                {
                    t._door_lock_num = item.value;
                }
                // Both the longer label and the short label that init produces fill the same lock
                // info field.
                if (item.name.Equals("门锁配置信息") || item.name.Equals("配置信息"))
                {
                    t._lock_info = item.value;
                }
                if (item.name.Equals("接口类型"))
                {
                    t._interface_code = item.value;
                }
                if (item.name.Equals("楼栋"))
                {
                    t._door_lock_build = item.value;
                }
                if (item.name.Equals("楼层"))
                {
                    t._door_lock_floor = item.value;
                }

            }
            string ins = RoomConnect.UpdateAllRoomLockCol(t);
            // Only a reply equal to Constants.ERROR0 counts as failure; any other reply is shown
            // as a successful save and returns true.
            if (ins.Equals(Constants.ERROR0))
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
       /// <summary>
       /// 列表显示楼栋
       /// </summary>
        public ObservableCollection<BuildingCategory> BuildingCategoryList
        {
            get
            {
                if (_buildcategorylist == null)
                {
                    _buildcategorylist = new ObservableCollection<BuildingCategory>();
                }
                return _buildcategorylist;
            }
            set
            {
                _buildcategorylist = value;
                 RaisePropertyChanged("BuildingCategoryList");
            }
        }
       /// <summary>
       /// 刷新楼栋
       /// </summary>
        public void RefrshBuild()
        {
            // The list is emptied first so the view clears even if the query fails, and an empty
            // TRBuilding is passed as the filter. On an exception only the message is written to
            // the console, and the empty list stays.
            BuildingCategoryList = new ObservableCollection<BuildingCategory>();
            try
            {
                BuildingCategoryList = (ObservableCollection<BuildingCategory>)RoomConnect.SearchRBuilding(new TRBuilding());
            }
            catch (System.Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
       
        public DelegateCommand<object> SelectCommand
        {
            get
            {
                // A new command object is built on every read, and it can always execute.
                return new DelegateCommand<object>(ExecSelect, CanExecSelect);
            }
        }

        private void ExecSelect(object o)
        {
            // The parameter is expected to be the CheckBox itself, and its Content text becomes
            // the entry name, so checkbox labels must match the names SaveInfo tests.
            CheckBox cb = o as CheckBox;
            if (cb.IsChecked.Value)
            {
                // Ticked entries are appended at the end, so their order follows the clicks rather
                // than the fixed order init uses.
                CheckList.Add(new CheckInfoList { name = cb.Content.ToString() });
            }
            else
            {
                for (int i = 0; i < CheckList.Count(); i++)
                {
                    // Equals here compares against the Content object, so it matches only when
                    // Content is a string with the same text.
                    if (CheckList[i].name.Equals(cb.Content))
                    {
                        CheckList.RemoveAt(i);
                    }
                }
            }
        }

        private bool CanExecSelect(object o)
        {
            return true;
        }
    }
}
