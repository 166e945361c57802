/*
 * Shows repair plans a page at a time, filtered by room number and a start-date range. The
 * constructor runs the first query; QueryCommand restarts at page 1 and PageChangedCommand takes
 * the page number from the pager's parameter, both through Query, which asks the room service for
 * one page and then filters that page by start date on the client.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Common;
using Common.ViewModelBase;
using Microsoft.Practices.Prism.Commands;
using Model;
using Model.RoomService;
using Model.ServiceConnect;
using Model.UserModels;
using Model.HotelService;

namespace RoomManager.ViewModel
{
    /// <summary>
    /// 维修记录：按房间号、开始日期区间分页查询客房维修计划
    /// </summary>
    public class RepairRecordViewModel : BaseViewModel
    {
        private int _currentPageIndex = 1;

        public RepairRecordViewModel()
        {
            Query();
        }

        private DateTime? _beginDate;
        public DateTime? BeginDate
        {
            get { return _beginDate; }
            set { _beginDate = value; RaisePropertyChanged("BeginDate"); }
        }

        private DateTime? _endDate;
        public DateTime? EndDate
        {
            get { return _endDate; }
            set { _endDate = value; RaisePropertyChanged("EndDate"); }
        }

        private string _roomNoContion;
        /// <summary>房间号条件</summary>
        public string RoomNoContion
        {
            get { return _roomNoContion; }
            set { _roomNoContion = value; RaisePropertyChanged("RoomNoContion"); }
        }

        private DataPage<TRRepairPlan> _repairList = new DataPage<TRRepairPlan>();
        public DataPage<TRRepairPlan> RepairList
        {
            get { return _repairList; }
            set { _repairList = value; RaisePropertyChanged("RepairList"); }
        }

        public DelegateCommand QueryCommand
        {
            get { return new DelegateCommand(() => { _currentPageIndex = 1; Query(); }); }
        }

        public DelegateCommand<object> PageChangedCommand
        {
            get { return new DelegateCommand<object>(o => { _currentPageIndex = Convert.ToInt32(o); Query(); }); }
        }

        public void Query()
        {
            // The end date goes out as midnight after it so that whole day counts; e.g. EndDate 5
            // March 14:00 sends 6 March 00:00.
            var plan = new TRRepairPlan { _start_time = BeginDate?.Date, _end_time = EndDate?.Date.AddDays(1) };
            if (!string.IsNullOrWhiteSpace(RoomNoContion))
            {
                var room = RoomConnect.SearchRRoom(new TRRoom { _room_no = RoomNoContion.Trim() }).FirstOrDefault();
                // A room number with no matching room is sent as the room code itself.
                plan._room_code = room == null ? RoomNoContion.Trim() : room._room_code;
            }
            var page = RoomConnect.QueryRepairRecordPage(plan, new PageUtil { _pageIndex = _currentPageIndex, _pagesize = Constants.Pagesize });
            // Rows outside the date range are dropped after paging, so a page can show fewer rows
            // than the page size.
            page.List = new ObservableCollection<TRRepairPlan>(page.List.Where(p => InDateRange(p._start_time, BeginDate, EndDate)));
            RepairList = page;
        }

        /// <summary>
        /// 维修开始时间是否在所选日期区间内（结束日期含当天；未选则不限）
        /// </summary>
        public static bool InDateRange(DateTime? startTime, DateTime? begin, DateTime? end)
        {
            // With no bounds everything passes; with any bound a plan without a start time fails.
            // Example: 1 to 3 March accepts a start of 3 March 23:00, since it is before 4 March
            // 00:00.
            if (!begin.HasValue && !end.HasValue)
            {
                return true;
            }
            if (!startTime.HasValue)
            {
                return false;
            }
            return (!begin.HasValue || startTime.Value >= begin.Value.Date) && (!end.HasValue || startTime.Value < end.Value.Date.AddDays(1));
        }
    }
}
