/*
 * Drives a reservation search screen: it builds a dictionary of filter conditions from bound
 * properties, passes it with a page index and size to UserConnect.SelectDestineRoomInfo, and
 * exposes the returned page and its rows for binding. The constructor runs Refresh, which fills
 * the arrival-period, state and room-type choices, picks a default for each, and then runs the
 * first search. Later searches come from the search command or from the two selection commands,
 * which share one counter. Each search saves its conditions in DIC, and the Excel export reuses
 * that dictionary to query again and write the rows through an NPOI-based exporter.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using Common;
using Common.Command;
using static Common.Constants;
using Common.ViewModelBase;
using Microsoft.Practices.Prism.Commands;
using System;
using System.Linq;
using Model.RoomService;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;
using Common.Utils;
using PageUtil = Model.HotelService.PageUtil;

namespace DestineManagement.ViewModel
{
    public class DestineRoomVM : BaseViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Snapshots of the selections, taken at the start of each search; the
        /// SelectedReserveIntime and SelectedCheckState getters fall back to them when the
        /// selection has been set to null.
        /// </summary>
        private ReserveIntime reserveIntime;
        private ReserveCheckState reserveCheckState;
        /// <summary>
        /// Shared by both selection commands and never reset. The first two calls, counted across
        /// the two commands together, only raise it from 0 to 2 and return, so a search starts only
        /// from the third selection call onward.
        /// </summary>
        private int searchTimes;
        private RelayCommand _EmptyCommand;
        private RelayCommand _SelectReserveIntimeCommand;
        private RelayCommand _SelectedCheckStateCommand;
        private RelayCommand _SearchCommand;

        /// <summary>
        /// Holds the condition dictionary of the most recent search. Export queries with it, so it
        /// reflects the filters as they were at the last search, not edits made since. It stays
        /// empty until a search assigns it.
        /// </summary>
        public Dictionary<object,object> DIC = new Dictionary<object, object>();
        /// <summary>
        /// Captured once when the instance is created, so the preset ranges stay anchored to that
        /// day for as long as this instance lives.
        /// </summary>
        private DateTime nowDate = DateTime.Now.Date;//当天零时的时间
        public DestineRoomVM()
        {
            Refresh();
        }
        public System.Windows.Input.ICommand EmptyCommand
        {
            get
            {
                return _EmptyCommand ?? (_EmptyCommand = new RelayCommand(param => this.EmptyCom()));
            }
        }

        /// <summary>
        /// Clears the typed filters only; the period, state and room-type selections keep their
        /// values, and no search runs until one is triggered.
        /// </summary>
        private void EmptyCom()
        {
            InTime = null;
            InEndTime = null;
            DestinePerson = null;
            Mobile = null;
            Roomno = null;
            GroupName = null;
            BatchNo = null;
        }

        public ICommand SelectReserveIntimeCommand
        {
            get
            {
                return _SelectReserveIntimeCommand ?? (_SelectReserveIntimeCommand = new RelayCommand(param => this.SelectReserveIntimeCom()));
            }
        }

        /// <summary>
        /// Clears any typed date range because ReserveRoomSearch uses the selected preset period
        /// only when both InTime and InEndTime are null.
        /// </summary>
        private void SelectReserveIntimeCom()
        {
            if (searchTimes < 2)
            {
                searchTimes += 1;
                return;
            }
            InTime = null;
            InEndTime = null;
            this.ReserveRoomSearch(Constants.PageIndex, Constants.Pagesize);
        }

        public ICommand SelectedCheckStateCommand
        {
            get
            {
                return _SelectedCheckStateCommand ?? (_SelectedCheckStateCommand = new RelayCommand(param => this.SelectedCheckStateCom()));
            }
        }

        /// <summary>
        /// Unlike the period command, this keeps InTime and InEndTime, so a typed date range still
        /// overrides the preset period.
        /// </summary>
        private void SelectedCheckStateCom()
        {
            if (searchTimes < 2)
            {
                searchTimes += 1;
                return;
            }
            this.ReserveRoomSearch(Constants.PageIndex, Constants.Pagesize);
        }
        public ICommand SearchCommand
        {
            get
            {
                return _SearchCommand ?? (_SearchCommand = new RelayCommand(param => this._SearchCom()));
            }
        }

        /// <summary>
        /// Searches with the constant page index and size, not the page currently shown.
        /// </summary>
        private void _SearchCom()
        {
            this.ReserveRoomSearch(Constants.PageIndex, Constants.Pagesize);
        }
        /// <summary>
        /// 查询入口
        /// </summary>
        public void ReserveRoomSearch(int pageindex, int pagesize)
        {

            // IsBusy stays true until the second delegate passed to LoadData runs after the query
            // delegate; that is the only place here that clears it.
            this.IsBusy = true;
            //开启新线程加载数据
            AsyncLoadData loadData = new AsyncLoadData();

            loadData.LoadData(() =>
            {
                // Saved so the selection getters can return these if the bound selection later
                // becomes null.
                this.reserveIntime = SelectedReserveIntime;
                this.reserveCheckState = SelectedCheckState;
                DateTime inTime1 = this.nowDate;
                DateTime inTime2 = this.nowDate.AddDays(1);
                Dictionary<object, object> termlist = new Dictionary<object, object>();

                // The bound list is emptied before the query, then replaced below by the page's
                // list rather than refilled.
                this.ReserveRoomList.Clear();
                //查询数据库
                if ((InTime == null) && (InEndTime == null))
                {
                    // Remaps Sunday from 0 to 7 so Monday is 1 and Sunday is 7; 1 - dayOfWeek is
                    // then the offset back to this week's Monday, for example -2 on a Wednesday
                    // and -6 on a Sunday.
                    int dayOfWeek = Convert.ToInt32(this.nowDate.DayOfWeek);
                    if (dayOfWeek == 0)
                    {
                        dayOfWeek = 7;
                    }
                    // The Orderdate1 option gives today to tomorrow at midnight; a selection
                    // matching none of the three options keeps those same defaults set above.
                    if (SelectedReserveIntime.ReserveDate == Constants.Orderdate1)
                    {
                        inTime1 = this.nowDate;
                        inTime2 = this.nowDate.AddDays(1);
                    }
                    else if (SelectedReserveIntime.ReserveDate == Constants.Orderdate13)
                    {
                        // Monday of the current week to the following Monday: on a Wednesday this
                        // is the Monday two days back to the Monday five days ahead.
                        inTime1 = this.nowDate.AddDays(1 - dayOfWeek);
                        inTime2 = this.nowDate.AddDays(1 - dayOfWeek).AddDays(7);
                    }
                    else if (SelectedReserveIntime.ReserveDate == Constants.Orderdate14)
                    {
                        // The same seven-day span shifted one week later: next Monday to the
                        // Monday after it.
                        inTime1 = this.nowDate.AddDays(1 - dayOfWeek + 7);
                        inTime2 = this.nowDate.AddDays(1 - dayOfWeek + 7).AddDays(7);
                    }
                }
                else
                {
                    // Once at least one bound is typed, the period selection is ignored. A missing
                    // start falls back to the fixed literal and a missing end to ten years after
                    // today. The end uses DateTime.Now, not the captured nowDate.
                    inTime1 = InTime == null ? Convert.ToDateTime("2003-01-01 00:00:00") : (DateTime)InTime;
                    inTime2 = InEndTime == null ? DateTime.Now.Date.AddYears(10) : (DateTime)InEndTime;
                }

                termlist.Add("InTime1", inTime1);
                termlist.Add("InTime2", inTime2);
                // Each state option maps to a code string from 0 to 4, the same codes
                // DataTransformFunc turns back into labels for export. The Orderdate7 option,
                // which Refresh selects by default, matches none of them and adds no State key, so
                // no state condition is sent.
                if (SelectedCheckState.State == Constants.YDWRZ)
                {
                    termlist.Add("State", "0");
                }
                else if (SelectedCheckState.State == Constants.YDYQX)
                {
                    termlist.Add("State", "1");
                }
                else if (SelectedCheckState.State == Constants.YDYRZ)
                {
                    termlist.Add("State", "2");
                }
                else if (SelectedCheckState.State == Constants.YDYTF)
                {
                    termlist.Add("State", "3");
                }
                else if(SelectedCheckState.State == Constants.ZSXN6)
                {
                    termlist.Add("State", "4");
                }
                // Text filters are added whenever they are non-null, so an empty string still adds
                // its key. EmptyCom sets them back to null to drop them.
                if (DestinePerson != null)
                {
                    termlist.Add("Name", DestinePerson);
                }
                if (Mobile != null)
                {
                    termlist.Add("Mobile", Mobile);
                }
                if (Roomno != null)
                {
                    termlist.Add("RoomNo", Roomno);
                }
                if (GroupName != null)
                {
                    termlist.Add("Groupname", GroupName);
                }
                if (BatchNo != null)
                {
                    termlist.Add("BatchNo", BatchNo);
                }
                // The room-type check uses IsNullOrEmpty, so the prepended all-types entry, whose
                // code is null, sends no room-type key.
                if (!string.IsNullOrEmpty( RoomTypeConditon._room_type_code))
                {
                    termlist.Add("RoomTypeCode", RoomTypeConditon._room_type_code);
                }


                // Stored for the export, which re-runs the query with these same keys.
                this.DIC = termlist;
               // Unlike the export, this query passes a PageUtil with the requested index and
               // size. The result replaces Page, and its List becomes the bound row list.
               PageUtil page = new PageUtil{_pageIndex = pageindex,_pagesize =pagesize};
               this.Page = UserConnect.SelectDestineRoomInfo(termlist, page);
                this.ReserveRoomList = this.Page.List;

            }, () =>
            {
                this.IsBusy = false;
            });


        }

        /// <summary>
        /// 初始化ui资源
        /// </summary>
        public void Refresh()
        {
            // Clearing first means a repeated Refresh does not duplicate the period options.
            this.ReserveIntime.Clear();
            this.ReserveIntime.Add(new ReserveIntime { ReserveDate = Constants.Orderdate1 });
            this.ReserveIntime.Add(new ReserveIntime { ReserveDate = Constants.Orderdate13 });
            this.ReserveIntime.Add(new ReserveIntime { ReserveDate = Constants.Orderdate14 });
            // Defaulting to the Orderdate1 option gives the first search a today-to-tomorrow
            // range.
            this.SelectedReserveIntime = this.ReserveIntime.FirstOrDefault(x => x.ReserveDate == Constants.Orderdate1);

            // As with the periods, clearing first keeps a repeated Refresh from duplicating the
            // state options.
            this.CheckState.Clear();
            this.CheckState.Add(new ReserveCheckState { State = Constants.Orderdate7 });
            this.CheckState.Add(new ReserveCheckState { State = Constants.YDWRZ });
            this.CheckState.Add(new ReserveCheckState { State = Constants.YDYRZ });
            this.CheckState.Add(new ReserveCheckState { State = Constants.YDYTF });
            this.CheckState.Add(new ReserveCheckState { State = Constants.YDYQX });
            this.CheckState.Add(new ReserveCheckState { State = Constants.ZSXN6 });
            this.SelectedCheckState = this.CheckState.FirstOrDefault(x => x.State == Constants.Orderdate7);

            TRRoomType[] typeList = RoomConnect.SearchRRoomType(new TRRoomType());
            // The first entry has a null code, so selecting it adds no room-type condition; it is
            // selected by default below.
            this.RoomTypeList.Add(new TRRoomType { _room_type_code = null, _room_type_title = "全部" });
            foreach (var item in typeList)
            {
                this.RoomTypeList.Add(item);
            }
            this.RoomTypeConditon = this.RoomTypeList.First();

            // Runs only after all three selections are set, since the search reads
            // SelectedReserveIntime, SelectedCheckState and RoomTypeConditon.
            this.ReserveRoomSearch(Constants.PageIndex, Constants.Pagesize);
        }
        /// <summary>
        /// 预抵时间集合
        /// </summary>
        private ObservableCollection<ReserveIntime> _reserveIntime;
        public ObservableCollection<ReserveIntime> ReserveIntime
        {
            get { return _reserveIntime ?? (_reserveIntime = new ObservableCollection<ReserveIntime>()); }
            set
            {
                _reserveIntime = value;
                this.RaisePropertyChanged("ReserveIntime");
            }
        }
        /// <summary>
        /// 选中的预抵时间
        /// </summary>
        private ReserveIntime _selectedReserveIntime;
        public ReserveIntime SelectedReserveIntime
        {
            get
            {
                // Falls back to the snapshot from the last search when nothing is selected, and
                // keeps that value from then on.
                if (_selectedReserveIntime == null)
                { _selectedReserveIntime = reserveIntime; }
                return _selectedReserveIntime;
            }
            set
            {
                _selectedReserveIntime = value;
                this.RaisePropertyChanged("SelectedReserveIntime");
            }

        }
        /// <summary>
        /// 状态集合
        /// </summary>
        private ObservableCollection<ReserveCheckState> _checkState;
        public ObservableCollection<ReserveCheckState> CheckState
        {
            get { return _checkState ?? (_checkState = new ObservableCollection<ReserveCheckState>()); }
            set
            {
                _checkState = value;
                this.RaisePropertyChanged("CheckState");
            }
        }
        /// <summary>
        /// 选中的状态
        /// </summary>
        private ReserveCheckState _selectedCheckState;
        public ReserveCheckState SelectedCheckState
        {
            get
            {
                // Same fallback as the period selection: a null selection is replaced by the state
                // snapshot taken at the last search.
                if (_selectedCheckState == null)
                { _selectedCheckState = reserveCheckState; }
                return _selectedCheckState;
            }
            set
            {
                _selectedCheckState = value;
                this.RaisePropertyChanged("SelectedCheckState");
            }

        }
        /// <summary>
        /// 高级查询数据绑定
        /// </summary>
        private string _isremark = "更多>>";
        public string IsRemark { get { return _isremark; } set { _isremark = value; RaisePropertyChanged("IsRemark"); } }
        /// <summary>
        /// 预订房情况
        /// </summary>
        private bool _isDestineRoom;

        public bool IsDestineRoom
        {
            get { return this._isDestineRoom; }
            set { this._isDestineRoom = value; RaisePropertyChanged("IsDestineRoom"); }
        }
        /// <summary>
        /// 预抵时间
        /// </summary>
        private DateTime? _intime;
        public DateTime? InTime
        {
            get { return this._intime; }
            set { this._intime = value; RaisePropertyChanged("InTime"); }
        }
        /// <summary>
        /// 预抵时间
        /// </summary>
        private DateTime? _inEndTime;
        public DateTime? InEndTime
        {
            get { return this._inEndTime; }
            set { this._inEndTime = value; RaisePropertyChanged("InEndTime"); }
        }
        /// <summary>
        /// 预订人
        /// </summary>
        private string _destinePerson;
        public string DestinePerson
        {
            get { return _destinePerson; }
            set { _destinePerson = value; RaisePropertyChanged("DestinePerson"); }
        }
        /// <summary>
        /// 手机号
        /// </summary>
        private string _mobile;
        public string Mobile
        {
            get { return _mobile; }
            set { _mobile = value; RaisePropertyChanged("Mobile"); }
        }
        /// <summary>
        /// 房间号
        /// </summary>
        private string _roomno;
        public string Roomno
        {
            get { return _roomno; }
            set { _roomno = value; RaisePropertyChanged("Roomno"); }
        }
        /// <summary>
        /// 团体名称
        /// </summary>
        private string _groupName;
        public string GroupName
        {
            get { return _groupName; }
            set { _groupName = value; RaisePropertyChanged("GroupName"); }
        }
        /// <summary>
        /// 批号
        /// </summary>
        private string _batchNo;
        public string BatchNo
        {
            get { return _batchNo; }
            set { _batchNo = value; RaisePropertyChanged("BatchNo"); }
        }
        /// <summary>
        /// 房间类型集合
        /// </summary>
        private ObservableCollection<TRRoomType> _roomTypeList = new ObservableCollection<TRRoomType>();
        public ObservableCollection<TRRoomType> RoomTypeList
        {
            get { return _roomTypeList; }
            set { _roomTypeList = value; RaisePropertyChanged("RoomTypeList"); }
        }
        /// <summary>
        /// 选中的房间类型
        /// </summary>
        private TRRoomType _roomTypeConditon = new TRRoomType();
        /// <summary>
        /// Starts as a new TRRoomType, so it is not null before Refresh assigns the first list
        /// entry.
        /// </summary>
        public TRRoomType RoomTypeConditon
        {
            get { return _roomTypeConditon; }
            set { _roomTypeConditon = value; RaisePropertyChanged("RoomTypeConditon"); }
        }

        /// <summary>
        /// 预订列表记录
        /// </summary>
        private ObservableCollection<DestineRoomModel> _reserveRoomList;
        public ObservableCollection<DestineRoomModel> ReserveRoomList
        {
            get
            {
                if (_reserveRoomList == null)
                { _reserveRoomList = new ObservableCollection<DestineRoomModel>(); }
                return _reserveRoomList;
            }
            set { _reserveRoomList = value; RaisePropertyChanged("ReserveRoomList"); }
        }
        /// <summary>
        /// 预订列表记录 分页
        /// </summary>
        private DataPage<DestineRoomModel> _page;
        public DataPage<DestineRoomModel> Page
        {
            // Created lazily so bindings see an empty page before the first search returns.
            get { return _page ?? (_page = new DataPage<DestineRoomModel>()); }
            set { _page = value; RaisePropertyChanged("Page"); }
        }
        /// <summary>
        /// 查询记录的类型 true表示直接显示查询到的记录 false表示通过预订单打开相应的记录
        /// </summary>
        private bool _searchType;
        public bool _SearchType
        {
            get { return _searchType; }
            set { _searchType = value; RaisePropertyChanged("_SearchType"); }
        }
        #region 导出Excel
        public DelegateCommand<object> ExportCommand
        {
            // A new command object is built on each read; CanExecExport always allows it.
            get { return new DelegateCommand<object>(this.ExecExport, this.CanExecExport); }
        }

        private void ExecExport(object o)
        {
            ExportData();
        }


        private void ExportData()
        {
            var defaultExport = new ExportToExcelByNPOI<DestineRoomModel, List<DestineRoomModel>>();

            // Nothing is exported unless SetSavePath returns true.
            var valid = defaultExport.SetSavePath("预定查询");
            if (valid)
            {
                defaultExport.dataToExport = CreateExportDataSoure();
                // The dictionary from CreateDic pairs model property paths with their column
                // headers.
                defaultExport.customExportData = CreateDic();
                // DataTransformFunc is passed in so the exporter can convert each value before it
                // is written.
                defaultExport.GenerateExcel(DataTransformFunc);
            }
        }
        /// <summary>
        /// Only the _ReserveRoom._state column is converted: codes 0 to 4 become the state labels,
        /// any other code in that column becomes null, and every other column passes through
        /// unchanged.
        /// </summary>
        private object DataTransformFunc(string name, object value)
        {
            object returnvalue = null;
            switch (name)
            {
                case "_ReserveRoom._state":
                    if ((string)value == "0")
                    {
                        returnvalue = "未入住";
                    }
                    else if ((string)value == "1")
                    {
                        returnvalue = "已取消";
                    }
                    else if ((string)value == "2")
                    {
                        returnvalue = "已入住";
                    }
                    else if ((string)value == "3")
                    {
                        returnvalue = "已退房";
                    }
                    else if ((string)value == "4")
                    {
                        returnvalue = "NoShow";
                    }
                    break;
                default:
                    returnvalue = value;
                    break;
            }
            return returnvalue;

        }

        /// <summary>
        /// Keys are dotted property paths into DestineRoomModel, and values are the header text
        /// shown for each.
        /// </summary>
        private Dictionary<string, string> CreateDic()
        {

            return new Dictionary<string, string>
            {
                {"_ReserveRoom._order_no","预订单号"},
                {"_Reserve._batch_no","批次号"},
                {"_Reserve._name","预订人"},
                {"_ReserveType","预订方式"},
                {"_Reserve._mobile","手机号码"},
                {"_Reserve._in_time","预抵时间"},
                {"_Reserve._out_time","预离时间"},
                {"_Reserve._daynum","天数"},
                {"_Room_type_title","房型"},
                {"_RoomNo","房号"},
                {"_ReserveRoom._state","状态"},
                {"_Reserve._cred_no","证件号"},
                {"_Reserve._groupname","团队"},

            };
        }

        /// <summary>
        /// Queries with the conditions saved in DIC from the last search, passing null instead of a
        /// PageUtil, then copies the returned rows into a new list.
        /// </summary>
        private List<DestineRoomModel> CreateExportDataSoure()
        {
            var returndata = new List<DestineRoomModel>();

            if (string.IsNullOrEmpty(BatchNo) && string.IsNullOrEmpty(GroupName) && string.IsNullOrEmpty(Roomno) && string.IsNullOrEmpty(Mobile) && string.IsNullOrEmpty(DestinePerson))
            {
                // A null DateTime? gives an empty string from ToString, so this checks that
                // neither date bound is set.
                if (string.IsNullOrEmpty(InTime.ToString()) && string.IsNullOrEmpty(InEndTime.ToString()))
                {
                    var page = UserConnect.SelectDestineRoomInfo(DIC, null);
                    for (int i = 0; i < page.List.Count(); i++)
                    {
                        var temp = new DestineRoomModel();
                        temp = page.List[i];
                        returndata.Add(temp);
                    }
                    return returndata;
                }

            }


            // Reached whenever a typed filter or date bound is set; the call and the copy match
            // the branch above.
            var allPage = UserConnect.SelectDestineRoomInfo(DIC, null);
            for (int i = 0; i < allPage.List.Count(); i++)
            {
                var temp = new DestineRoomModel();
                temp = allPage.List[i];
                returndata.Add(temp);
            }
            return returndata;
        }
        private bool CanExecExport(object o)
        {
            return true;
        }

        #endregion
    }
}
