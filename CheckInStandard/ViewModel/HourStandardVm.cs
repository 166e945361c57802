/*
 * Lists hour-room standards (TRHourRoom) and opens the windows that add, edit and delete them and
 * that edit their prices per room type. Each child, AddHourVm or HourSettingVm, is resolved by
 * name from Unity, configured and subscribed to through NotfityViewEvent. An open-window event
 * keyed "hour" or "hourSetting" is then raised. When a child raises its event,
 * ExcuteNotfityViewEvent closes the window and reloads HourRoomsColl. A static counter shared by
 * every instance makes sure both region views are registered only on the first construction.
 */
using Common;
using Common.Command;
using Common.Event;
using Common.ShowWindow;
using Common.ViewModelBase;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using Model.RoomService;
using Model.ServiceConnect;
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace CheckInStandard.ViewModel
{
    public class HourStandardVm : BaseViewModel
    {
        #region 字段
        private IRegionManager _region;
        private IUnityContainer _unity;
        /// <summary>
        /// Shared by every instance. It is 1 only on the first construction, then reaches 2 and 3,
        /// and a fourth construction resets it to 2, so the value never returns to 1 and
        /// registration never repeats.
        /// </summary>
        private static int count;
        private ObservableCollection<TRHourRoom> _hourRoomColl;
        private TRHourRoom _hourThStandard;
        private Common.Command.RelayCommand _addHourCommand;

        #endregion

        #region 构造函数
        public HourStandardVm(IUnityContainer unity,
            IRegionManager region)
        {
            _region = region;
            _unity = unity;
            DisPlayName = "钟点房标准";
            // The list is loaded before the counter check, so every construction queries the
            // server.
            Refresh();
            count++;

            if (count == 1)                                                   //如果是第一次打开窗口  注册一次 防止重复打开
            {
                // Both the AddHour and HourSetting regions are registered together, and only once.
                _region.RegisterViewWithRegion("AddHour", () => _unity.Resolve<AddHourVm>("AddHourVm"));
                _region.RegisterViewWithRegion("HourSetting", () => _unity.Resolve<HourSettingVm>("HourSettingVm"));
            }
            else if (count > 3)
            {
                count = 2;
            }
        }

        #endregion

        #region 方法

        public void Refresh()
        {
            HourRoomsColl = RoomConnect.SearchRHourRoom(new TRHourRoom());
        }
        #endregion

        #region 属性

        public ObservableCollection<TRHourRoom> HourRoomsColl
        {
            // Created lazily. If a search assigns null, the next read returns a new empty
            // collection, so readers never get null.
            get { return _hourRoomColl ?? (_hourRoomColl = new ObservableCollection<TRHourRoom>()); }
            set { _hourRoomColl = value; RaisePropertyChanged("HourRoomsColl"); }
        }
        public TRHourRoom HourThStandard
        {
            get { return _hourThStandard; }
            set { _hourThStandard = value; RaisePropertyChanged("HourThStandard"); }
        }

        #endregion

        #region 命令
        /// <summary>
        /// 新增按钮命令
        /// </summary>
        public Common.Command.RelayCommand AddHourCommand
        {
            get
            {
                return _addHourCommand ?? (_addHourCommand = new Common.Command.RelayCommand(param => this.AddHour(), param => this.CanAddHour));
            }
        }

        /// <summary>
        /// 新增
        /// </summary>
        private void AddHour()
        {
            try
            {
                AddHourVm vm = _unity.Resolve<AddHourVm>("AddHourVm");
                // The add path sets IsAdd to true and passes a new record whose breakfast count
                // and time and overage fields start at 0. The update path sets IsAdd to false and
                // passes the selection.
                vm.IsAdd = true;
                vm.TrHourRoom = new TRHourRoom()
                {
                    _breakfast_num = 0,
                    _half_price_time = 0,
                    _full_price_time = 0,
                    _more_than = 0,
                    _more_than_normal = 0
                };
                vm.Refresh();
                vm.OnDispose();
                vm.NotfityViewEvent += ExcuteNotfityViewEvent;
                OnNotfityOpenWindowEvent(new ShowEventArgs("hour"));
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = Constants.EXCEPTION });
            }
        }

        /// <summary>
        /// 新增按钮权限判断
        /// </summary>
        public bool CanAddHour
        {
            get { return true; }
        }

        /// <summary>
        /// 修改
        /// </summary>
        public ICommand HourUpdateCommand
        {
            get { return new DelegateCommand(ExcuteHourUpdateCommand); }
        }

        private void ExcuteHourUpdateCommand()
        {
            try
            {
                AddHourVm vm = _unity.Resolve<AddHourVm>("AddHourVm");
                vm.IsAdd = false;
                // HourThStandard is dereferenced on the next line. If nothing is selected, the
                // resulting exception is caught and its raw message is shown.
                vm.TrHourRoom = HourThStandard;
                vm.SelectZCode = HourThStandard._z_code;
                vm.Refresh();
                vm.OnDispose();
                vm.NotfityViewEvent += ExcuteNotfityViewEvent;
                OnNotfityOpenWindowEvent(new ShowEventArgs("hour"));
            }
            catch (Exception e)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = e.Message});
            }
        }

        /// <summary>
        /// 删除按钮命令
        /// </summary>
        public ICommand HourDelCommand
        {
            get { return new DelegateCommand(ExcuteHourDelCommand); }
        }

        /// <summary>
        /// 删除按钮方法
        /// </summary>
        private void ExcuteHourDelCommand()
        {
            string ret;
            // Deletion continues only when the confirmation returns true.
            if (UMessageBox.Show(Constants.TOOLTIPTITLE, Constants.TOOLTIPDEL) != true)
                return;
            try
            {
                ret = RoomConnect.DeleteRHourRoom(HourThStandard);
                if (ret.Equals(Constants.ERROR0))     //服务器操作数据库出现异常
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = Constants.ERROR0 });
                }
                else if (ret.Equals(Constants.ERROR2))   //标准已使用 无法删除
                {
                    // ERROR2 is shown with the ERROR8 text. Any code other than ERROR0 and ERROR2
                    // counts as success and reloads the list.
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = Constants.ERROR8 });
                }
                else
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = Constants.SUCCESS });
                    HourRoomsColl = RoomConnect.SearchRHourRoom(new TRHourRoom());
                }
            }
            catch (Exception)
            {
                // The exception details are dropped, and only the generic EXCEPTION message
                // appears.
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = Constants.EXCEPTION });
            }
        }

        public ICommand HourRoomSetCommand
        {
            get { return new DelegateCommand(ExcuteHourRoomSetCommand); }
        }

        private void ExcuteHourRoomSetCommand()
        {
            try
            {
                HourSettingVm vm = _unity.Resolve<HourSettingVm>("HourSettingVm");
                // A handler is attached only when none is attached yet, so opening this window
                // again does not stack handlers on that instance.
                if (vm.NotfityViewEvent == null)
                {
                    vm.NotfityViewEvent += ExcuteNotfityViewEvent;
                }
                // Must come before Refresh, because Refresh filters the stored prices by this
                // code. A missing selection throws here and is reported through the catch.
                vm.SelectZCode = HourThStandard._z_code;
                vm.Refresh();
                OnNotfityOpenWindowEvent(new ShowEventArgs("hourSetting"));
            }
            catch (Exception e)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = e.Message });
            }
        }
        #endregion

        #region 事件命令
        /// <summary>
        /// 添加  编辑  钱借房默认时长设置窗体  关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExcuteNotfityViewEvent(object sender, ShowEventArgs e)
        {
            // The child's window is closed first, and the list is reloaded afterwards.
            OnNotfityCloseWindowEvent(e);
            ExcuteSearchCommand(e);
        }
        /// <summary>
        /// 查询按钮事件
        /// </summary>
        /// <param name="e"></param>
        private void ExcuteSearchCommand(ShowEventArgs e)
        {
            // The event argument is not used. This reload is the same query that Refresh runs.
            HourRoomsColl = RoomConnect.SearchRHourRoom(new TRHourRoom());
        }
        #endregion
    }
}
