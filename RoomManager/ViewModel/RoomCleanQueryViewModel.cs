/*
 * Runs the room-cleaning record query screen. The view model holds the filter values bound from
 * the view: room number, room type, date range, cleaner and cleaning way. Each command builds a
 * TRRoomStateLog condition from those values and sends it through GetRoomCleanModelListNew to
 * RoomConnect.SearchRRoomStateLogPage, and the returned page replaces RoomCleanModelList. The date
 * and cleaning-way commands first set their filter and then query from the first page. The export
 * command queries again and writes the rows of RoomCleanModelList into a spreadsheet through
 * ExportToExcelByNPOI.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.ViewModelBase;
using System.Collections.ObjectModel;
using Model.RoomService;
using Microsoft.Practices.Prism.Commands;
using Model.ServiceConnect;
using Common;
using Common.Utils;
using Model.RoomModels;
using Model.UserModels;
using PageUtil = Model.HotelService.PageUtil;

namespace RoomManager.ViewModel
{
    /// <summary>
    /// Filter properties raise change notifications but never trigger a query on their own; a
    /// search only runs when one of the commands executes.
    /// </summary>
    public class RoomCleanQueryViewModel : BaseViewModel
    {

        //清扫日期列表
        private ObservableCollection<string> _cleanDateList = new ObservableCollection<string>(); //房扫日期列表        
        public ObservableCollection<string> CleanDateList
        {
            get { return _cleanDateList; }
            set
            {
                _cleanDateList = value;
                this.RaisePropertyChanged("CleanDateList");
            }
        }

        //清扫方式列表
        private ObservableCollection<string> _cleanWayList = new ObservableCollection<string>(); //房扫方式列表
        public ObservableCollection<string> CleanWayList
        {
            get { return _cleanWayList; }
            set
            {
                _cleanWayList = value;
                this.RaisePropertyChanged("CleanWayList");
            }
        }

        private DateTime? _beginDate = null;
        public DateTime? BeginDate
        {
            get { return _beginDate; }
            set
            {
                _beginDate = value;
                this.RaisePropertyChanged("BeginDate");
            }
        }

        private DateTime? _endDate = null;
        public DateTime? EndDate
        {
            get { return _endDate; }
            set
            {
                _endDate = value;
                this.RaisePropertyChanged("EndDate");
            }
        }

        private String _roomNoContion; //房间号
        public String RoomNoContion
        {
            get { return _roomNoContion; }
            set
            {
                _roomNoContion = value;
                this.RaisePropertyChanged("RoomNoContion");
            }
        }

        private ObservableCollection<TRRoomType> _roomTypeList = new ObservableCollection<TRRoomType>(); //房间类型列表
        public ObservableCollection<TRRoomType> RoomTypeList
        {
            get { return _roomTypeList; }
            set
            {
                _roomTypeList = value;
                this.RaisePropertyChanged("RoomTypeList");
            }
        }

        private TRRoomType _roomTypeConditon; //房间类型
        public TRRoomType RoomTypeConditon
        {
            get { return _roomTypeConditon; }
            set
            {
                _roomTypeConditon = value;
                this.RaisePropertyChanged("RoomTypeConditon");
            }
        }

        /// <summary>
        /// Holds the page currently shown; it is replaced as a whole, never edited in place, each
        /// time GetRoomCleanModelListNew runs.
        /// </summary>
        private DataPage<TRRoomStateLog> _roomCleanModelList = new DataPage<TRRoomStateLog>(); //房扫项列表
        public DataPage<TRRoomStateLog> RoomCleanModelList
        {
            get { return _roomCleanModelList; }
            set
            {
                _roomCleanModelList = value;
                this.RaisePropertyChanged("RoomCleanModelList");
            }
        }

        private String _CleanPerson = null;  //清扫人
        /// <summary>
        /// Cleaning-way filter with no public property: only ExecSelectCleanWay sets it, to "1",
        /// "0" or null, and it goes into _is_continue_live of each new query condition.
        /// </summary>
        private String _cleanWay = null;
        public String CleanPerson
        {
            get
            {
                return _CleanPerson;
            }
            set
            {
                this._CleanPerson = value;
                this.RaisePropertyChanged("CleanPerson");
            }
        }

        #region Commands

        /// <summary>
        /// Each read of a command property builds a new DelegateCommand; every can-execute method
        /// here returns true, so the commands are never disabled.
        /// </summary>
        public DelegateCommand<object> PageChangedCommand
        {
            get
            {
                return new DelegateCommand<object>(ExecPageChanged, CanExecPageChanged);
            }
        }
        /// <summary>
        /// Rebuilds the same condition as GetRoomCleanListNew, including the cleaning-way filter,
        /// but uses the page index supplied by the pager.
        /// </summary>
        private void ExecPageChanged(object o)
        {
            // The command parameter must be a boxed Int32; a null or any other type makes this
            // cast throw.
            Int32 index = (Int32)o;
            // An empty room number is sent as null, so an empty text box does not filter by room.
            string roomNo = String.IsNullOrEmpty(this.RoomNoContion) ? null : this.RoomNoContion;
            string roomType = this.RoomTypeConditon == null ? null : this.RoomTypeConditon._room_type_code;
            var beginDate = this.BeginDate == null ? null : this.BeginDate;
            var endDate = this.EndDate == null ? null : this.EndDate;

            var conditon = new TRRoomStateLog()
            {
                _room_num = roomNo,
                _room_type = roomType,
                _change_time_begin = beginDate,
                _change_time_end = endDate,
                _clean_person = this.CleanPerson,
                _is_continue_live = this._cleanWay
            };

            GetRoomCleanModelListNew(conditon, new PageUtil() { _pageIndex = index, _pagesize = Constants.Pagesize });
            
        }
        private Boolean CanExecPageChanged(object o)
        {
            return true;
        }
        public DelegateCommand QueryCommand
        {
            get
            {
                return new DelegateCommand(ExecQuery, CanExecQuery);
            }
        }
        /// <summary>
        /// A new query always starts at Constants.PageIndex, whatever page was shown before.
        /// </summary>
        private void ExecQuery()
        {
            GetRoomCleanListNew(new PageUtil { _pageIndex = Constants.PageIndex, _pagesize = Constants.Pagesize });
        }
        private DataPage<TRRoomStateLog> GetRoomCleanList(PageUtil pUtil)
        {
            string roomNo = String.IsNullOrEmpty(this.RoomNoContion) ? null : this.RoomNoContion;
            string roomType = this.RoomTypeConditon == null ? null : this.RoomTypeConditon._room_type_code;
            var beginDate = this.BeginDate == null ? null : this.BeginDate;
            var endDate = this.EndDate == null ? null : this.EndDate;

            return GetRoomCleanModelList(new TRRoomStateLog()
            {
                _room_num = roomNo,
                _room_type = roomType,
                _change_time_begin = beginDate,
                _change_time_end = endDate,
                _clean_person = this.CleanPerson
            }, pUtil);
        }

        /// <summary>
        /// Reads every current filter property at call time, so callers must set BeginDate, EndDate
        /// or _cleanWay before calling it.
        /// </summary>
        private void GetRoomCleanListNew(PageUtil pUtil)
        {
            string roomNo = String.IsNullOrEmpty(this.RoomNoContion) ? null : this.RoomNoContion;
            string roomType = this.RoomTypeConditon == null ? null : this.RoomTypeConditon._room_type_code;
            var beginDate = this.BeginDate == null ? null : this.BeginDate;
            var endDate = this.EndDate == null ? null : this.EndDate;

            GetRoomCleanModelListNew(new TRRoomStateLog()
            {
                _room_num = roomNo,
                _room_type = roomType,
                _change_time_begin = beginDate,
                _change_time_end = endDate,
                _clean_person = this.CleanPerson,
                _is_continue_live = this._cleanWay
            }, pUtil);
        }
        private Boolean CanExecQuery()
        {
            return true;
        }


        public DelegateCommand<object> SelectCleanDateCommand
        {
            get
            {
                return new DelegateCommand<object>(ExecSelectCleanDate, CanExecSelectCleanDate);
            }
        }
        /// <summary>
        /// Turns the chosen label into a BeginDate/EndDate pair, where the end is the first day
        /// after the period, then re-runs the query; weeks start on Sunday because DayOfWeek counts
        /// Sunday as 0.
        /// </summary>
        private void ExecSelectCleanDate(object o)
        {
            string cleanDate = o as string;
            DateTime? dateBegin = null;
            DateTime? dateEnd = null;

            switch (cleanDate)
            {
                // "全部" and any unknown label leave both dates null, which removes the date filter.
                case "全部":
                    break;
                case "昨天":
                    int day1 = -1;
                    dateBegin = DateTime.Now.Date.AddDays(day1);
                    dateEnd = DateTime.Now.Date;
                    break;
                case "今日":
                    dateBegin = DateTime.Now.Date;
                    int day2 = 1;
                    dateEnd = DateTime.Now.Date.AddDays(day2);
                    break;
                // Example: on a Wednesday (DayOfWeek 3) the begin is today minus 10 days, the
                // Sunday before last, and the end is today minus 3 days, this week's Sunday.
                case "上周":
                    int day5 = -7;
                    dateBegin = DateTime.Now.Date.AddDays(day5 - (int)DateTime.Now.DayOfWeek);
                    int day6 = 0;
                    dateEnd = DateTime.Now.Date.AddDays(day6 - (int)DateTime.Now.DayOfWeek);
                    break;
                // Example: on a Wednesday the begin is today minus 3 days, this Sunday, and the
                // end is today plus 4 days, next Sunday.
                case "本周":
                    int day7 = 0;
                    dateBegin = DateTime.Now.Date.AddDays(day7 - (int)DateTime.Now.DayOfWeek);
                    int day8 = 7;
                    dateEnd = DateTime.Now.Date.AddDays(day8 - (int)DateTime.Now.DayOfWeek);
                    break;
                case "上月":
                    int day9 = -1;
                    // In January the previous month is December of the prior year, so the month
                    // number cannot simply be decreased.
                    if (DateTime.Now.Month == 1)
                    {
                        day9 = DateTime.DaysInMonth(DateTime.Now.Year - 1, 12);
                    }
                    else
                    {
                        day9 = DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month - 1);
                    }
                    // Example: on March 15 with a 28-day February, the begin is today plus (1 - 28
                    // - 15), which is minus 42 days, giving February 1, and the end is today minus
                    // 14 days, giving March 1.
                    dateBegin = DateTime.Now.Date.AddDays(1 - day9 - DateTime.Now.Day);
                    dateEnd = DateTime.Now.Date.AddDays(1 - DateTime.Now.Day);
                    break;
                // Example: on March 15 the begin is today minus 14 days, giving March 1, and the
                // end is today plus (31 - 15 + 1), which is plus 17 days, giving April 1.
                case "本月":
                    dateBegin = DateTime.Now.Date.AddDays(1 - DateTime.Now.Day);
                    dateEnd = DateTime.Now.Date.AddDays(DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month) - DateTime.Now.Day + 1);
                    break;
                default:
                    break;
            }
            // Both dates are written before the query because GetRoomCleanListNew reads them from
            // the properties.
            this.BeginDate = dateBegin;
            this.EndDate = dateEnd;
            this.GetRoomCleanListNew(new PageUtil() { _pageIndex = Constants.PageIndex, _pagesize = Constants.Pagesize });
        }
        private Boolean CanExecSelectCleanDate(object o)
        {
            return true;
        }

        public DelegateCommand<object> SelectCleanWayCommand
        {
            get
            {
                return new DelegateCommand<object>(ExecSelectCleanWay, CanExecSelectCleanWay);
            }
        }
        /// <summary>
        /// Maps the chosen label to the _is_continue_live code: "续住房扫" becomes "1" and "退房房扫"
        /// becomes "0"; "全部" or any other label means no filter.
        /// </summary>
        private void ExecSelectCleanWay(object o)
        {
            string wayName = o as string;
            string cleanWay = String.Empty;
            switch (wayName)
            {
                case "全部":
                    break;
                case "续住房扫":
                    cleanWay = "1";
                    break;
                case "退房房扫":
                    cleanWay = "0";
                    break;
                default:
                    break;
            }

            // An empty code becomes null, so the "全部" choice drops the cleaning-way condition
            // instead of matching an empty value.
            this._cleanWay = String.IsNullOrEmpty(cleanWay) ? null : cleanWay;
            this.GetRoomCleanListNew(new PageUtil() { _pageIndex = Constants.PageIndex, _pagesize = Constants.Pagesize });

        }
        private Boolean CanExecSelectCleanWay(object o)
        {
            return true;
        }

        public DelegateCommand<object> ExportCommand
        {
            get
            {
                return new DelegateCommand<object>(ExecExport, CanExecExport);
            }
        }
        private void ExecExport(object o)
        {
            this.ExportData();
        }
        /// <summary>
        /// Nothing is queried or written unless SetSavePath returns true; only after that are the
        /// rows and the header map set, and then GenerateExcel runs.
        /// </summary>
        private void ExportData()
        {
            ExportToExcelByNPOI<TRRoomStateLog, List<TRRoomStateLog>> exportExcel = new ExportToExcelByNPOI<TRRoomStateLog, List<TRRoomStateLog>>();
            var flag = exportExcel.SetSavePath("房扫查询");
            if (flag == true)
            {
                exportExcel.dataToExport = this.CreateExportDataSoure();
                exportExcel.customExportData = this.CreateDic();
                exportExcel.GenerateExcel(this.DataTransformFunc);
            }
        }

        /// <summary>
        /// Called by the exporter for each field value. Only _is_continue_live is translated, "1"
        /// to "是" and every other value, null included, to "否"; all other fields pass through
        /// unchanged.
        /// </summary>
        private Object DataTransformFunc(String name, Object value)
        {
            object resultValue = null;
            switch (name)
            {
                case "_is_continue_live":
                    // The value is cast to string, so a non-string value in this field would throw
                    // here.
                    if ((string)value == "1")
                        resultValue = "是";
                    else
                        resultValue = "否";
                    break;
                default:
                    resultValue = value;
                    break;
            }
            return resultValue;
        }


        /// <summary>
        /// Re-runs the current filtered query and takes its rows, so the displayed
        /// RoomCleanModelList is replaced as a side effect of exporting.
        /// </summary>
        private List<TRRoomStateLog> CreateExportDataSoure()
        {
            // Passes null instead of a page setting; the rows exported are whatever the search
            // returns for that argument.
            this.GetRoomCleanListNew(null);
            ObservableCollection<TRRoomStateLog> allRoomStateLog = this.RoomCleanModelList.List;
            return allRoomStateLog.ToList<TRRoomStateLog>();
        }
        /// <summary>
        /// Keys are TRRoomStateLog field names and values are the column headers; fields without a
        /// key here are given no header.
        /// </summary>
        private Dictionary<string, string> CreateDic()
        {
            Dictionary<string, string> header = new Dictionary<string, string>();

            header.Add("_change_time", "房扫时间");
            header.Add("_clean_person", "房扫人员");
            header.Add("_room_num", "房号");
            header.Add("_room_type_title", "房型");
            header.Add("_is_continue_live", "是否续住");
            header.Add("_creater", "操作员");

            return header;
        }
        private Boolean CanExecExport(object o)
        {
            return true;
        }

        #endregion

        #region 私有函数

        /// <summary>
        /// 房扫项列表
        /// </summary>
        /// <returns></returns>
        private DataPage<TRRoomStateLog> GetRoomCleanModelList(TRRoomStateLog rRoomStateLog, PageUtil pageUtil)
        {
            // Overwrites four state fields on the caller's condition object with fixed Constants
            // values, so every cleaning query carries these state filters whatever the caller set.
            rRoomStateLog._new_state = Constants.VC;
            rRoomStateLog._new_state2 = Constants.OC;
            rRoomStateLog._old_state1 = Constants.VD;
            rRoomStateLog._old_state2 = Constants.OD;

            DataPage<TRRoomStateLog> allRoomStateLog = new DataPage<TRRoomStateLog>();
            allRoomStateLog = RoomConnect.SearchRRoomStateLogPage(rRoomStateLog, pageUtil);

            return allRoomStateLog;
        }

        /// <summary>
        /// Same search as GetRoomCleanModelList, but it assigns the result to RoomCleanModelList,
        /// raising its change notification, instead of returning it.
        /// </summary>
        private void GetRoomCleanModelListNew(TRRoomStateLog rRoomStateLog, PageUtil pageUtil)
        {
            rRoomStateLog._new_state = Constants.VC;
            rRoomStateLog._new_state2 = Constants.OC;
            rRoomStateLog._old_state1 = Constants.VD;
            rRoomStateLog._old_state2 = Constants.OD;

            DataPage<TRRoomStateLog> allRoomStateLog = new DataPage<TRRoomStateLog>();
            allRoomStateLog = RoomConnect.SearchRRoomStateLogPage(rRoomStateLog, pageUtil);

            this.RoomCleanModelList = allRoomStateLog;
        }

        /// <summary>
        /// 房间类型编码转为房间名称
        /// </summary>
        /// <param name="p"></param>
        private string RoomType2Name(string p)
        {
            string roomTypeName = string.Empty;
            // A null code yields null; otherwise the code is matched against RoomTypeList, which
            // Init fills.
            if (p == null)
            {
                return null;
            }
            roomTypeName = this.RoomTypeList.FirstOrDefault(rt => rt._room_type_code.Equals(p))._room_type_title;
            return roomTypeName;
        }
        #endregion

        #region 构造函数
        /// <summary>
        /// Loading starts inside the constructor, so creating the view model calls RoomConnect
        /// synchronously twice.
        /// </summary>
        public RoomCleanQueryViewModel()
        {
            Init();
        }

        public void Init()
        {
            this.CleanDateList = new ObservableCollection<string>() { "全部", "昨天", "今日", "上周", "本周", "上月", "本月" };
            this.CleanWayList = new ObservableCollection<string>() { "全部", "续住房扫", "退房房扫" };

            // Clearing first keeps a repeated Init call from adding each room type twice.
            this.RoomTypeList.Clear();
            foreach (var roomType in RoomConnect.SearchRRoomType(new TRRoomType()))
            {
                this.RoomTypeList.Add(roomType);
            }

            // The first load uses an empty condition, so only the fixed state filters apply: no
            // room, type, date, cleaner or way filter.
            GetRoomCleanModelListNew(new TRRoomStateLog(), new PageUtil() { _pageIndex = Constants.PageIndex, _pagesize = Constants.Pagesize });
        }

        #endregion

    }
}
