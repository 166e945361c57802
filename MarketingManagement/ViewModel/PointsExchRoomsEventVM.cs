/*
 * Backs a paged list of points-exchange events for a WPF screen, filtered by state, enable flag,
 * date range and name. One shared THEventMain, eventQuery, holds every filter. Each query command
 * writes only its own fields into it and then calls GetEventList, so settings from one command
 * stay in force for later ones until overwritten. GetEventList tags the query with event type "1",
 * fetches one page from HotelConnect, stores the returned PageUtil in Page and rebuilds EventList.
 * Edit, add and enable-toggle actions open a dialog or save through HotelConnect, then reload
 * using the current Page.
 */
using Common;
using Common.Command;
using Common.ViewModelBase;
using MarketingManagement.ChildWindow;
using MarketingManagement.MarketingModel;
using Microsoft.Practices.Prism.Commands;
using Model.HotelService;
using Model.ServiceConnect;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace MarketingManagement.ViewModel
{
    public class PointsExchRoomsEventVM : BaseViewModel
    {
        /// <summary>
        /// Shared filter object reused by every query and never replaced, so fields such as
        /// _event_name or _is_enable keep their last value across commands.
        /// </summary>
        THEventMain eventQuery = new THEventMain();

        #region
        /// <summary>
        /// 状态初始化
        /// </summary>
        public void Init()
        {
            // Option lists are filled from enum member names in the order Enum.GetNames returns
            // them, which is by underlying value. Defaults are picked by matching a member name,
            // so FirstOrDefault finds a match. Calling Init again would append duplicate options.
            // No query runs here, so EventList stays empty and Page stays null until a command
            // executes.
            Enum.GetNames(typeof(EventStateEnum)).ToList().ForEach(x => { EventState.Add(x); });
            SelectedEventState = EventState.FirstOrDefault(x => x == EventStateEnum.当前生效.ToString());
            Enum.GetNames(typeof(EventEnableEnum)).ToList().ForEach(x => { EventEnable.Add(x); });
            SelectedEventEnable = EventEnable.FirstOrDefault(x => x == EventEnableEnum.全部.ToString());
        }
        #endregion
        #region 查询状态
        /// <summary>
        /// Holds enum member names; ExecSelectedEventState compares SelectedEventState against
        /// these names as literal strings, so renaming an enum member changes which switch case
        /// applies.
        /// </summary>
        private ObservableCollection<string> _EventState = new ObservableCollection<string>();
        /// <summary>
        /// 查询状态选项
        /// </summary>
        public ObservableCollection<string> EventState
        {
            get { return _EventState; }
            set
            {
                _EventState = value;
                // Every assignment raises PropertyChanged with no equality check; the same pattern
                // holds for each property in this class.
                RaisePropertyChanged("EventState");
            }
        }
        private string _SelectedEventState;
        /// <summary>
        /// 查询状态值
        /// </summary>
        public string SelectedEventState
        {
            get { return _SelectedEventState; }
            set
            {
                _SelectedEventState = value;
                RaisePropertyChanged("SelectedEventState");
            }
        }
        /// <summary>
        /// A new DelegateCommand is built on each get, and CanExecSelectedEventState always returns
        /// true.
        /// </summary>
        public DelegateCommand SelectedEventStateCommand
        {
            get
            {
                return new DelegateCommand(ExecSelectedEventState, CanExecSelectedEventState);
            }
        }
        /// <summary>
        /// 查询事件状态
        /// </summary>
        private void ExecSelectedEventState()
        {
            // Only the date part is kept: a time of 15:30 becomes 00:00 of the same day, so the
            // query works in whole days.
            DateTime start_date = DateTime.Now;
            start_date = start_date.Date;

            switch (SelectedEventState)
            {
                // Each recognised state sets its own negative _id alongside the dates, and these
                // values go to the service unchanged. Here both bounds are today's midnight.
                case "当前生效":
                    eventQuery._id = -4;
                    eventQuery._start_date = start_date;
                    eventQuery._end_date = start_date;
                    break;
                // Only _start_date is written; _end_date keeps whatever an earlier command left in
                // eventQuery.
                case "未过期":
                    eventQuery._id = -2;
                    eventQuery._start_date = start_date;
                    break;
                // Only _end_date is written; _start_date keeps its previous value.
                case "已过期":
                    eventQuery._id = -3;
                    eventQuery._end_date = start_date;
                    break;
                // Any other name, including null, clears _id and both dates, so the state filter
                // no longer restricts the query.
                default:
                    eventQuery._id = null;
                    eventQuery._start_date = null;
                    eventQuery._end_date = null;
                    break;
            }
            // Changing a filter restarts at the default page index and size from Constants rather
            // than staying on Page.
            GetEventList(eventQuery, new PageUtil { _pageIndex = Constants.PageIndex, _pagesize = Constants.Pagesize });
        }
        /// <summary>
        /// 判断是否可以执行
        /// </summary>
        /// <returns></returns>
        private bool CanExecSelectedEventState()
        {
            return true;
        }

        #endregion
        #region 是否禁用
        /// <summary>
        /// 查询事件是否禁用List
        /// </summary>
        private ObservableCollection<string> _EventEnable = new ObservableCollection<string>();
        public ObservableCollection<string> EventEnable
        {
            get { return _EventEnable; }
            set
            {
                _EventEnable = value;
                RaisePropertyChanged("EventEnable");
            }
        }
        private string _SelectedEventEnable;
        public string SelectedEventEnable
        {
            get { return _SelectedEventEnable; }
            set
            {
                _SelectedEventEnable = value;
                RaisePropertyChanged("SelectedEventEnable");
            }
        }
        public DelegateCommand SelectedEventEnableCommand
        {
            get
            {
                return new DelegateCommand(ExecSelectedEventEnable, CanExecSelectedEventEnable);
            }
        }
        private void ExecSelectedEventEnable()
        {
            // Maps the option to a nullable flag: "启用" gives 1, "禁用" gives 0, and any other name,
            // such as "全部" or null, gives null. The state fields of eventQuery are left as they
            // are, so both filters combine.
            switch (SelectedEventEnable)
            {
                case "启用":
                    eventQuery._is_enable = 1;
                    break;
                case "禁用":
                    eventQuery._is_enable = 0;
                    break;
                default:
                    eventQuery._is_enable = null;
                    break;
            }
            GetEventList(eventQuery, new PageUtil { _pageIndex = Constants.PageIndex, _pagesize = Constants.Pagesize });
        }
        private bool CanExecSelectedEventEnable()
        {
            return true;
        }
        #endregion
        #region 列表
        /// <summary>
        /// GetEventList clears and refills this same instance, so bindings see the updates without
        /// the setter being used.
        /// </summary>
        private ObservableCollection<CTHEventMain> _EventList = new ObservableCollection<CTHEventMain>();
        /// <summary>
        /// 查询结果
        /// </summary>
        public ObservableCollection<CTHEventMain> EventList
        {
            get { return _EventList; }
            set
            {
                _EventList = value;
                RaisePropertyChanged("EventList");
            }
        }
        private void GetEventList(THEventMain _THEventMain, PageUtil _PageUtil)
        {
            // The list is cleared before the service call, so if the call throws, the list is left
            // empty.
            EventList.Clear();
            // Writes the event type onto the caller's object; since callers pass eventQuery, it
            // carries type "1" from the first load onward.
            _THEventMain._event_type = "1";
            // The PageUtil is passed by ref, so whatever the service assigns to it is what Page
            // then holds.
            var templist = HotelConnect.SearchTHEventMainByEventPointPage(_THEventMain, ref _PageUtil);
            Page = _PageUtil;
            // ToList materialises the result before each record is wrapped in a new CTHEventMain.
            templist.ToList().ForEach(x =>
            {
                EventList.Add(new CTHEventMain(x));
            });
        }

        #endregion
        #region==分页==
        /// <summary>
        /// Paging state from the last load; edit, add and toggle reload with it so the user stays
        /// on the current page.
        /// </summary>
        private PageUtil _Page;
        public PageUtil Page
        {
            get { return _Page; }
            set
            {
                _Page = value;
                RaisePropertyChanged("Page");
            }
        }
        /// <summary>
        /// 页码跳转
        /// </summary>
        public DelegateCommand<object> PageChangedCommand
        {
            get
            {
                return new DelegateCommand<object>(ExecPageChanged, CanExecPageChanged);
            }
        }
        private void ExecPageChanged(object o)
        {
            // The parameter is unboxed directly: a non-int throws InvalidCastException and null
            // throws NullReferenceException. Only the index comes from the view; the page size
            // stays Constants.Pagesize.
            var index = (int)o;
            GetEventList(eventQuery, new PageUtil { _pageIndex = index, _pagesize = Constants.Pagesize });
        }
        private bool CanExecPageChanged(object o)
        {
            return true;
        }
        #endregion
        #region 编辑命令
        public DelegateCommand<object> EditCommand
        {
            get
            {
                return new DelegateCommand<object>(ExecEditCommand, CanExecEditCommand);
            }
        }
        private void ExecEditCommand(object obj)
        {
            // If the parameter is not a CTHEventMain, model is null, and that null is what the
            // dialog receives.
            var model = obj as CTHEventMain;
            AddPointExchRoomActivity addPointExchRoomActivity = new AddPointExchRoomActivity(model);
            addPointExchRoomActivity.Owner = Application.Current.MainWindow;
            // ShowDialog blocks until the dialog closes, so the reload below runs only after it is
            // dismissed.
            addPointExchRoomActivity.ShowDialog();
            GetEventList(eventQuery, Page);
        }
        private bool CanExecEditCommand(object obj)
        {
            return true;
        }
        #endregion
        #region 禁用命令

        public ICommand StopCommand
        {
            get
            {
                // Built without a can-execute delegate and rebuilt on each get; the parameter is
                // typed as CTHEventMain.
                return new DelegateCommand<CTHEventMain>(ExcuteStopCommand);
            }
        }

        private void ExcuteStopCommand(CTHEventMain obj)
        {
            // Toggles the flag: 0 becomes 1, and any other value, including 1 or null, becomes 0.
            // The change is made on the row's own EventMain, which is saved, and then the current
            // page is reloaded.
            if (obj.EventMain._is_enable == 0)
            {
                obj.EventMain._is_enable = 1;
            }
            else
            {
                obj.EventMain._is_enable = 0;
            }
            HotelConnect.SaveTHEventMainByEventPoint(obj.EventMain);
            GetEventList(eventQuery, Page);
        }
        #endregion
        #region 添加命令
        private RelayCommand _addEventCommand;
        public ICommand AddEventCommand
        {
            get
            {
                // Unlike the DelegateCommand properties, this command is created once and cached
                // in _addEventCommand; the parameter is ignored.
                return _addEventCommand ?? (_addEventCommand = new RelayCommand(param => this.AddEventCom()));
            }
        }

        private void AddEventCom()
        {
            // Opens the same window as edit but with no model, for a new event.
            AddPointExchRoomActivity addPointExchRoomActivity = new AddPointExchRoomActivity();
            addPointExchRoomActivity.Owner = Application.Current.MainWindow;
            addPointExchRoomActivity.ShowDialog();
            GetEventList(eventQuery, Page);
        }
        #endregion
        #region 查询命令
        private RelayCommand _searchCommand;
        public ICommand SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new RelayCommand(param => this.SearchCom()));
            }
        }
        private void SearchCom()
        {
            // A free search sets _id to -1 and replaces both dates, overriding what the state
            // command set; _is_enable is left alone.
            eventQuery._id = -1;
            // A null bound is replaced by a fixed far-past or far-future literal, so an empty
            // field leaves that end of the range open.
            eventQuery._start_date = BeginTime == null ? Convert.ToDateTime("1753-01-01") : BeginTime;
            eventQuery._end_date = EndTime == null ? Convert.ToDateTime("9999-12-31") : EndTime;
            // The name is stored even when null, which clears any earlier name filter.
            eventQuery._event_name = EventName;
            GetEventList(eventQuery, new PageUtil { _pageIndex = Constants.PageIndex, _pagesize = Constants.Pagesize });
        }
        #endregion

        #region ==开始时间==

        private DateTime? _BeginTime;
        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime? BeginTime
        {
            get { return _BeginTime; }

            set
            {
                _BeginTime = value;
                RaisePropertyChanged("BeginTime");
            }
        }
        #endregion
        #region ==结束时间==
        private DateTime? _EndTime;
        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime? EndTime
        {
            get { return _EndTime; }

            set
            {
                _EndTime = value;
                RaisePropertyChanged("EndTime");
            }
        }
        #endregion
        #region ==活动名称==
        private string _EventName;
        /// <summary>
        /// 活动名称
        /// </summary>
        public string EventName
        {
            get { return _EventName; }

            set
            {
                _EventName = value;
                RaisePropertyChanged("EventName");
            }
        }
        #endregion
        #region ==更多==
        private bool _isQueryEvent;
        public bool IsQueryEvent
        {
            get { return _isQueryEvent; }

            set
            {
                _isQueryEvent = value;
                RaisePropertyChanged("IsQueryEvent");
            }
        }

        /// <summary>
        /// Starts as the literal label "更多&gt;&gt;" and raises PropertyChanged when set.
        /// </summary>
        private string _isremark = "更多>>";
        public string IsRemark
        {
            get { return _isremark; }
            set
            {
                _isremark = value;
                RaisePropertyChanged("IsRemark");
            }
        }

        #endregion

        public PointsExchRoomsEventVM()
        {
            // Runs Init once per instance, so each view model gets its own option lists.
            Init();
        }
    }
}
