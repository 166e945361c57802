/*
 * Runs the room-change log query screen. Every query goes through a single path: a command sets
 * _currentPageIndex and calls AsyncLoadData. Setting IsBusyThis to true then starts a
 * BackgroundWorker whose DoWork runs GetRoomLog. GetRoomLog turns SelectedChangeDateItem and
 * RoomNoCondition into a TRRoomStateLog condition, fetches one page from
 * RoomConnect.SearchRRoomStateLogPage and assigns it to RoomLogList. The completion handler clears
 * the busy flag and shows any error message.
 */
using Common.ViewModelBase;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Unity;
using Model.RoomModels;
using Model.RoomService;
using Model.ServiceConnect;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Common;
using Model.UserModels;
using PageUtil = Model.HotelService.PageUtil;

namespace RoomManager.ViewModel
{
    /// <summary>
    /// 换房日志视图模型
    /// </summary>
    public class RoomLogViewModel : BaseViewModel
    {

        //换房日期选项
        private ObservableCollection<string> _ChangeDateList = new ObservableCollection<string>() { "全部", "昨日", "今日", "上周", "本周", "上月", "本月" };
        public ObservableCollection<string> ChangeDateList
        {
            get { return _ChangeDateList; }
            set
            {
                _ChangeDateList = value;
                RaisePropertyChanged("ChangeDateList");
            }
        }

        //换房日期
        private string _SelectedChangeDateItem;
        /// <summary>
        /// SelectChangeDateCommand takes no parameter, so the selected label must already be bound
        /// here before that command runs; GetRoomLog reads it on the worker thread.
        /// </summary>
        public string SelectedChangeDateItem
        {
            get { return _SelectedChangeDateItem; }
            set
            {
                _SelectedChangeDateItem = value;
                RaisePropertyChanged("SelectedChangeDateItem");
            }
        }

        //换房日志记录
        private DataPage<TRRoomStateLog> _roomLogList;
        public DataPage<TRRoomStateLog> RoomLogList
        {
            get { return _roomLogList; }
            set
            {
                _roomLogList = value;
                RaisePropertyChanged("RoomLogList");
            }
        }

        //房间号查询条件
        private string _roomNoCondition;
        public string RoomNoCondition
        {
            get { return _roomNoCondition; }
            set
            {
                _roomNoCondition = value;
                RaisePropertyChanged("RoomNoCondition");
            }
        }

        //当前页
        private int _currentPageIndex = 1;

        /// <summary>
        /// Init runs here, so building the view model immediately starts the first background load
        /// for "今日".
        /// </summary>
        public RoomLogViewModel()
        {
            Init();
        }


        #region 等待动画提示
        private String _BusyContent = Constants.TOOLTIPSLEEP;
        public String BusyContentThis
        {
            get
            {
                return _BusyContent;
            }
            set
            {
                _BusyContent = value;
                this.RaisePropertyChanged("BusyContentThis");
            }
        }

        /// <summary>
        /// 正忙
        /// </summary>
        private Boolean _IsBusy;
        /// <summary>
        /// Setting this to true is what starts a load. The setter acts only when the value changes,
        /// so while a load is running another true assignment starts no second worker.
        /// </summary>
        public Boolean IsBusyThis
        {
            get
            {
                return _IsBusy;
            }
            set
            {
                if (_IsBusy != value) //如果忙碌状态发生变化
                {
                    _IsBusy = value;
                    this.RaisePropertyChanged("IsBusyThis");
                    if (_IsBusy) //异步通信
                    {
                        // Each load gets a new worker; its handlers are removed again in the
                        // completion handler.
                        BackgroundWorker newWorker = new BackgroundWorker();
                        newWorker.DoWork += this.OnBackgroundWorkerDoWork;
                        newWorker.RunWorkerCompleted += this.OnBackgroundWorkerRunWorkerCompleted;
                        newWorker.RunWorkerAsync();
                    }
                }
            }
        }

        /// <summary>
        /// Runs when GetRoomLog finishes or throws; the exception arrives here as e.Error instead
        /// of being thrown.
        /// </summary>
        private void OnBackgroundWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            BackgroundWorker newWorker = sender as BackgroundWorker;
            newWorker.DoWork -= this.OnBackgroundWorkerDoWork;
            newWorker.RunWorkerCompleted -= this.OnBackgroundWorkerRunWorkerCompleted;
            // Resetting the flag to false lets the next AsyncLoadData call start a new worker.
            this.IsBusyThis = false;
            if (e.Error != null)
            {
                Common.Event.CustomShowMessage.ShowMessage(null, new Common.Event.EventHandlerArgs { Message = e.Error.Message });
            }
        }

        /// <summary>
        /// 异步请求数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnBackgroundWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            this.GetRoomLog();
        }
        #endregion


        #region Commands

        #region 查询换房日志
        public DelegateCommand QueryCommand
        {
            get
            {
                return new DelegateCommand(ExecQuery, CanExecQuery);
            }
        }

        /// <summary>
        /// A new query always returns to page 1 before loading.
        /// </summary>
        private void ExecQuery()
        {
            _currentPageIndex = 1;
            this.AsyncLoadData();
        }

        private bool CanExecQuery()
        {
            return true;
        }
        #endregion

        #region 查询日期
        public DelegateCommand SelectChangeDateCommand
        {
            get
            {
                return new DelegateCommand(ExecSelectChangeDate, CanExecSelectChangeDate);
            }
        }

        /// <summary>
        /// Same as ExecQuery: only the page is reset, because the date choice itself is read from
        /// SelectedChangeDateItem during the load.
        /// </summary>
        private void ExecSelectChangeDate()
        {
            _currentPageIndex = 1;
            this.AsyncLoadData();
        }

        private bool CanExecSelectChangeDate()
        {

            return true;
        }
        #endregion

        #region 翻页
        public DelegateCommand<object> PageChangedCommand
        {
            get
            {

                return new DelegateCommand<object>(ExecPageChanged, CanExecPageChanged);
            }
        }
        private void ExecPageChanged(object o)
        {

            // The pager must pass a boxed Int32; any other type makes this cast throw.
            _currentPageIndex = (Int32)o;
            this.AsyncLoadData();
        }

        private bool CanExecPageChanged(object o)
        {
            return true;
        }
        #endregion


        #endregion

        #region 公共方法

        public void Init()
        {
            // Defaults the date filter to "今日"; FirstOrDefault yields null if that label is not in
            // ChangeDateList.
            this.SelectedChangeDateItem = ChangeDateList.FirstOrDefault(x => { return x == "今日"; });
            this._currentPageIndex = 1;


            this.AsyncLoadData();
        }

        #endregion


        #region 业务函数

        /// <summary>
        /// 异步加载数据
        /// </summary>
        private void AsyncLoadData()
        {
            // Loading happens only as a side effect of the IsBusyThis setter; if a load is already
            // running, nothing new starts.
            this.IsBusyThis = true;
        }

        /// <summary>
        /// Runs on the worker thread. Unlike the cleaning query, the condition carries only the
        /// date range and the room number, with no state filters.
        /// </summary>
        private void GetRoomLog()
        {
            //换房日期
            PageUtil pageUtil = new PageUtil() { _pageIndex = this._currentPageIndex, _pagesize = Constants.Pagesize };
            TRRoomStateLog rs = new TRRoomStateLog();
            // An empty selection becomes null, and null matches no case below, so no date filter
            // is applied.
            this.SelectedChangeDateItem = String.IsNullOrEmpty(this.SelectedChangeDateItem) ? null : this.SelectedChangeDateItem;
            DateTime? dateBegin = null;
            DateTime? dateEnd = null;
            switch (this.SelectedChangeDateItem)
            {
                case "全部":
                    break;
                case "昨日":
                    int day1 = -1;
                    dateBegin = DateTime.Now.Date.AddDays(day1);
                    dateEnd = DateTime.Now.Date;
                    break;
                case "今日":
                    dateBegin = DateTime.Now.Date;
                    int day2 = 1;
                    dateEnd = DateTime.Now.Date.AddDays(day2);
                    break;
                // Weeks start on Sunday; on a Wednesday (DayOfWeek 3) the begin is today minus 10
                // days and the end is today minus 3 days, this Sunday.
                case "上周":
                    int day5 = -7;
                    dateBegin = DateTime.Now.Date.AddDays(day5 - (int)DateTime.Now.DayOfWeek);
                    int day6 = 0;
                    dateEnd = DateTime.Now.Date.AddDays(day6 - (int)DateTime.Now.DayOfWeek);
                    break;
                case "本周":
                    int day7 = 0;
                    dateBegin = DateTime.Now.Date.AddDays(day7 - (int)DateTime.Now.DayOfWeek);
                    int day8 = 7;
                    dateEnd = DateTime.Now.Date.AddDays(day8 - (int)DateTime.Now.DayOfWeek);
                    break;
                // Example: on March 15 with a 28-day February the begin is February 1 and the end
                // is March 1; in January the prior year's December is used.
                case "上月":
                    int day9 = -1;
                    if (DateTime.Now.Month == 1)
                    {
                        day9 = DateTime.DaysInMonth(DateTime.Now.Year - 1, 12);
                    }
                    else
                    {
                        day9 = DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month - 1);
                    }
                    dateBegin = DateTime.Now.Date.AddDays(1 - day9 - DateTime.Now.Day);
                    dateEnd = DateTime.Now.Date.AddDays(1 - DateTime.Now.Day);
                    break;
                case "本月":
                    dateBegin = DateTime.Now.Date.AddDays(1 - DateTime.Now.Day);
                    dateEnd = DateTime.Now.Date.AddDays(DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month) + 1 - DateTime.Now.Day);
                    break;
                default:
                    break;
            }

            // Both bounds are cut to midnight before they are sent; the end is the first day after
            // the chosen period.
            rs._change_time_begin = (dateBegin != null ? dateBegin.Value.Date : (DateTime?)null);
            rs._change_time_end = (dateEnd != null ? dateEnd.Value.Date : (DateTime?)null);

            //房间号
            rs._room_num = this.RoomNoCondition == null ? null : this.RoomNoCondition;

            // The page index read here is whatever _currentPageIndex holds when the worker reaches
            // this line.
            this.RoomLogList = RoomConnect.SearchRRoomStateLogPage(rs, pageUtil);

        }
        #endregion
    }
}
