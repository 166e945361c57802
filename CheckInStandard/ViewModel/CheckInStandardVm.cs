/*
 * Keeps the list of check-in standards (THStandard) and opens the windows that add, edit and
 * delete them. The constructor fills StandardColl from HotelConnect. Add and edit each resolve an
 * AddOrdinaryVm by name from Unity, configure it, subscribe to its NotfityViewEvent and raise an
 * open-window event keyed "ordinary". When the child raises its event, ExcuteNotfityViewEvent
 * closes the window and reloads the list. A static counter shared by every instance makes sure the
 * AddOrdinary region view is registered only on the first construction.
 */
using Common;
using Common.Event;
using Common.ShowWindow;
using Common.ViewModelBase;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using Model;
using Model.HotelService;
using Model.ServiceConnect;
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace CheckInStandard.ViewModel
{
    public class CheckInStandardVm : BaseViewModel
    {
        #region 字段
        private IRegionManager _region;
        private IUnityContainer _unity;
        /// <summary>
        /// Static, so all instances share it. Each construction increments it, and registration
        /// happens only when it reaches 1. Trace: the first construction gives 1 and registers; the
        /// second gives 2; the third gives 3; the fourth gives 4, which is reset to 2. The value
        /// stays between 2 and 3 from then on and can never return to 1.
        /// </summary>
        private static int count;
        private THStandard _thStandard;
        private Common.Command.RelayCommand _addOrdinaryCommand;

        #endregion

        #region 构造函数
        public CheckInStandardVm(IUnityContainer unity,
            IRegionManager region)
        {
            DisPlayName = "入住标准";
            _region = region;
            _unity = unity;
            count++;

            if (count == 1)                                                   //如果是第一次打开窗口  注册一次 防止重复打开
            {
                _region.RegisterViewWithRegion("AddOrdinary", () => _unity.Resolve<AddOrdinaryVm>("AddOrdinaryVm"));
            }
            else if (count > 3)
            {
                count = 2;
            }
            // Runs at the end of construction, so StandardColl already holds the server list once
            // the view model exists.
            Refresh();
        }

        #endregion
        #region 方法
        public void Refresh()
        {
            // An empty THStandard is the search argument. The result replaces the whole collection
            // through the setter, so RaisePropertyChanged fires for StandardColl.
            StandardColl = HotelConnect.SearchHStandard(new THStandard());
        }
        #endregion

        #region 属性

        private ObservableCollection<THStandard> _standardColl = new ObservableCollection<THStandard>();
        public ObservableCollection<THStandard> StandardColl
        {
            get { return _standardColl; }
            set { _standardColl = value; RaisePropertyChanged("StandardColl"); }
        }

        public THStandard ThStandard
        {
            get { return _thStandard; }
            set { _thStandard = value; RaisePropertyChanged("ThStandard"); }
        }

        #endregion

        #region 命令
        /// <summary>
        /// 新增按钮命令
        /// </summary>
        public Common.Command.RelayCommand AddOrdinaryCommand
        {
            get
            {
                // Built once and cached in _addOrdinaryCommand. CanAddOrdinary always returns
                // true, so the command is always enabled.
                return _addOrdinaryCommand ?? (_addOrdinaryCommand = new Common.Command.RelayCommand(param => this.AddOrdinary(), param => this.CanAddOrdinary));
            }
        }

        /// <summary>
        /// 新增
        /// </summary>
        private void AddOrdinary()
        {
            AddOrdinaryVm vm = _unity.Resolve<AddOrdinaryVm>("AddOrdinaryVm");
            // The add path sets IsEdit to true and clears ThStandard. The update path sets IsEdit
            // to false and passes the selected record.
            vm.IsEdit = true;
            vm.ThStandard = null;
            vm.OnDispose();
            vm.Refresh();
            // This handler lets the child close its window and trigger a list reload through
            // ExcuteNotfityViewEvent.
            vm.NotfityViewEvent += ExcuteNotfityViewEvent;
            OnNotfityOpenWindowEvent(new ShowEventArgs("ordinary"));
        }

        /// <summary>
        /// 新增按钮权限判断
        /// </summary>
        public bool CanAddOrdinary
        {
            get { return true; }
        }

        /// <summary>
        /// 修改
        /// </summary>
        public ICommand OrdinaryUpdateCommand
        {
            // A new DelegateCommand is created on every read of this property.
            get { return new DelegateCommand(ExcuteOrdinaryUpdateCommand); }
        }

        private void ExcuteOrdinaryUpdateCommand()
        {
            try
            {
                AddOrdinaryVm vm = _unity.Resolve<AddOrdinaryVm>("AddOrdinaryVm");
                vm.IsEdit = false;
                // Passes the current selection as is, so it is null when nothing is selected. Any
                // exception from resolving or refreshing the child is written to the console and
                // shown as the generic EXCEPTION message.
                vm.ThStandard = ThStandard;
                vm.Refresh();
                vm.OnDispose();
                vm.NotfityViewEvent += ExcuteNotfityViewEvent;
                OnNotfityOpenWindowEvent(new ShowEventArgs("ordinary"));
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = Constants.EXCEPTION });
            }
        }

        /// <summary>
        /// 删除按钮命令
        /// </summary>
        public ICommand OrdinaryDelCommand
        {
            get { return new DelegateCommand(ExcuteOrdinaryDelCommand); }
        }

        /// <summary>
        /// 删除按钮方法
        /// </summary>
        private void ExcuteOrdinaryDelCommand()
        {
            string ret;
            // Deletion continues only when the confirmation returns true. False or null cancels
            // it.
            if (UMessageBox.Show(Constants.TOOLTIPTITLE, Constants.TOOLTIPDEL) != true)
                return;
            try
            {
                ret = HotelConnect.DeleteHStandard(ThStandard);
                if (ret.Equals(Constants.ERROR0))     //服务器操作数据库出现异常
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = Constants.ERROR0 });
                }
                else if (ret.Equals(Constants.ERROR2))   //标准已使用 无法删除
                {
                    // ERROR2 is reported to the user with the ERROR8 text, not its own.
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = Constants.ERROR8 });
                }
                else if (ret.Equals(Constants.ERROR3))   //标准不存在 无法删除
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = Constants.ERROR3 });
                }
                else if (ret.Equals(Constants.ERROR20))   //标准已使用 无法删除
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = Constants.ERROR20 });
                }
                else
                {
                    // Any result code not matched above counts as success, and the list is then
                    // reloaded from the server.
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = Constants.SUCCESS });
                    StandardColl = HotelConnect.SearchHStandard(new THStandard());
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = Constants.EXCEPTION });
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
            // The window is closed first, and the list is reloaded afterwards.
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
            StandardColl = HotelConnect.SearchHStandard(new THStandard());
        }
        #endregion
    }
}
