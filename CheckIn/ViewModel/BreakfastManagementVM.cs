/*
 * Runs the breakfast voucher screen: it builds two dropdowns (voucher state and a time range),
 * turns the chosen range into a start and end date, queries vouchers one page at a time through
 * UserConnect.SearchBreakfastVoucherPage, and totals the issued and recycled counts for the page
 * shown. The constructor calls Refresh, which fills both dropdowns and runs the first search; the
 * dropdown, search and recycle commands all go back through BreakfastSearch. Each search stores
 * its filter in tubreakfast, and export later reuses it to fetch all matching rows when no date or
 * room filter is set. Export writes rows to Excel with ExportToExcelByNPOI, using a
 * property-to-header map.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Common.ViewModelBase;
using Model.UserModels;
using System.Collections.ObjectModel;
using Common.Command;
using Model.ServiceConnect;
using Common;
using System.Windows;
using System.Windows.Input;
using Telerik.Windows.Controls;
using System.Windows.Controls;
using CheckIn.ViewModel;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.Prism.Commands;
using Model.UserService;
using Common.Utils;
using PageUtil = Model.HotelService.PageUtil;

namespace CheckIn.ViewModel
{
    /// <summary>
    /// 早餐发放管理
    /// </summary>
    public class BreakfastManagementVM : BaseViewModel
    {

        /// <summary>
        /// Refresh both fills the dropdowns and runs the first search, so the list is already
        /// loaded when the view opens.
        /// </summary>
        public BreakfastManagementVM()
        {
            this.Refresh();
        }
        #region Command

        private RelayCommand _BreakfastTypeCommand;

        /// <summary>
        /// 列表下拉菜单
        /// </summary>
        public ICommand BreakfastTypeCommand
        {
            get
            {
                // The command is created on first read and cached, so every binding gets the same
                // instance.
                return _BreakfastTypeCommand ?? (_BreakfastTypeCommand = new RelayCommand(param => this._BreakfastTypeCom()));
            }
        }

        private void _BreakfastTypeCom()
        {
            // The assignment sets _searchType to false and also passes false, so a dropdown change
            // ignores BeginTime and EndTime and searches only the range the time option gives.
            BreakfastSearch(Constants.PageIndex, Constants.Pagesize, _searchType = false);
        }

        private RelayCommand _SelectedTimeCommand;

        /// <summary>
        /// 时间下拉菜单
        /// </summary>
        public ICommand SelectedTimeCommand
        {
            get
            {
                return _SelectedTimeCommand ?? (_SelectedTimeCommand = new RelayCommand(param => this._SelectedTimeCom()));
            }
        }

        private void _SelectedTimeCom()
        {
            // Like the type dropdown, this passes false, so the date pickers are ignored and the
            // time option alone sets the range.
            BreakfastSearch(Constants.PageIndex, Constants.Pagesize, _searchType = false);
        }

        private RelayCommand _SearchCommand;

        /// <summary>
        /// 查询
        /// </summary>
        public ICommand SearchCommand
        {
            get
            {
                return _SearchCommand ?? (_SearchCommand = new RelayCommand(param => this._SearchCom()));
            }
        }

        private void _SearchCom()
        {
            // Passing true makes BreakfastSearch use the BeginTime and EndTime pickers instead of
            // the range worked out from the time option.
            BreakfastSearch(Constants.PageIndex, Constants.Pagesize, _searchType = true);
            
        }

        private RelayCommand _RecycleCommand;

        /// <summary>
        /// 回收
        /// </summary>
        public ICommand RecycleCommand
        {
            get
            {
                return _RecycleCommand ?? (_RecycleCommand = new RelayCommand(param => this._RecycleCom()));
            }
        }

        private void _RecycleCom()
        {
            CheckIn.ChildWindow.BreakfastRecycle breakfastRecycle = new CheckIn.ChildWindow.BreakfastRecycle();
            //接收刷新
            Messenger.Default.Unregister<NotificationMessage>(this);
            // The Unregister just before this removes any handler left from an earlier opening, so
            // each "刷新" notice starts one search instead of one per past click.
            Messenger.Default.Register<NotificationMessage>(this, (pm) =>
                {
                    if (pm.Notification == "刷新")
                    {
                        BreakfastSearch(Constants.PageIndex, Constants.Pagesize, _searchType = false);
                    }
                });
            // The dialog is modal, and the handler stays registered after it closes until the next
            // Unregister.
            breakfastRecycle.ShowDialog();
        }
        #endregion

        #region Mothod

        private Visibility _recycleVisibility = Visibility.Collapsed;

        /// <summary>
        /// 是否显示回收按钮
        /// </summary>
        public Visibility RecycleVisibility
        {
            // The getter reads the local setting again on every read, so a value set through the
            // setter is replaced by the setting on the next read.
            get
            {
                //取本地
                string IsBreakfastActived = LocalConfigProperties.GetLocalSettingBreakfastIsActived();
                if (IsBreakfastActived == "1")
                {
                    _recycleVisibility = Visibility.Visible;
                }
                else
                {
                    _recycleVisibility = Visibility.Collapsed;
                }
                return _recycleVisibility;
            }
            set
            {
                _recycleVisibility = value;
                this.RaisePropertyChanged("RecycleVisibility");
            }
        }

        /// <summary>
        /// 容错代码
        /// </summary>
        BreakfastType breakfastType = null;
        /// <summary>
        /// These hold the selections from the last search; the SelectedBreakfastType and
        /// SelectedTime getters fall back to them when their own field is null.
        /// </summary>
        BreakfastDate breakfastDate = null;
        TUBreakfastVoucher tubreakfast = null;
        /// <summary>
        /// Runs the query in AsyncLoadData's work delegate and clears IsBusy in the completion
        /// delegate; pageindex and pagesize go to the service as-is, and type picks between picker
        /// dates and the computed range.
        /// </summary>
        public void BreakfastSearch(int pageindex, int pagesize, bool type)
        {
            this.IsBusy = true;
            AsyncLoadData atad = new AsyncLoadData();
            atad.LoadData(() =>
                {
                    //初始化查询框
                    breakfastType = SelectedBreakfastType;
                    breakfastDate = SelectedTime;
                    //处理时间
                    DateTime dt = System.DateTime.Now;
                    // Default range is today 00:00:00, which Orderdate1 and any unmatched option
                    // keep.
                    DateTime? dtbeginTime = dt.Date;
                    // Adding 24 hours and taking away one second gives 23:59:59 of the same day,
                    // so the whole day is included.
                    DateTime? dtendTime = dtbeginTime.Value.AddHours(24).AddSeconds(-1);
                    this.BreakfastList.Clear();
                    //时间段处理
                    if (SelectedTime.Date == Constants.Orderdate7)
                    {
                        // Orderdate7 sends no date bounds, so the query is not limited by date.
                        dtbeginTime = null;
                        dtendTime = null;
                    }
                    else if (SelectedTime.Date == Constants.Orderdate2)
                    {
                        // Both bounds move back one day, giving yesterday 00:00:00 to 23:59:59.
                        dtbeginTime = dtbeginTime.Value.AddDays(-1);
                        dtendTime = dtendTime.Value.AddDays(-1);

                    }
                    else if (SelectedTime.Date == Constants.Orderdate13)
                    {
                        //取当前周日，并加一天，获得周一
                        dtbeginTime = dtbeginTime.Value.AddDays(-((Convert.ToInt32(dtbeginTime.Value.DayOfWeek) + 6) % 7));
                        // (DayOfWeek + 6) % 7 counts days since Monday (Sunday 0 becomes 6). On a
                        // Wednesday this is 2, so the range runs from Monday 00:00:00 to today +
                        // 4, Sunday 23:59:59.
                        dtendTime = dtendTime.Value.AddDays(6 - (Convert.ToInt32(dtendTime.Value.DayOfWeek) + 6) % 7);
                    }
                    else if (SelectedTime.Date == Constants.Orderdate15)
                    {
                        //通过取出本周周日，并加一天往前推7天，获得上周一做开始时间
                        dtbeginTime = dtbeginTime.Value.AddDays(-((Convert.ToInt32(dtbeginTime.Value.DayOfWeek) + 6) % 7) - 7);
                        // On a Wednesday the start moves back 2 + 7 = 9 days to last Monday, and
                        // the end moves back 2 + 1 = 3 days to last Sunday 23:59:59.
                        dtendTime = dtendTime.Value.AddDays(-((Convert.ToInt32(dtendTime.Value.DayOfWeek) + 6) % 7) - 1);
                    }


                    // Room number and the computed range go in first; the state and picker dates
                    // below may change them.
                    Model.UserService.TUBreakfastVoucher breakfast = new Model.UserService.TUBreakfastVoucher()
                    {
                        _roomNo = this.Roomno,
                        _valid_date1 = dtbeginTime,
                        _valid_date = dtendTime
                    };
                    // QBU puts no state in the filter, so it lists every state.
                    if (SelectedBreakfastType.BreakType != Constants.QBU)
                    {
                        breakfast._state = SelectedBreakfastType.BreakType;
                    }
                    if (type)
                    {
                        // If both pickers are empty they are filled with the computed range, which
                        // also shows it in the view; if only one is set, the other is passed as
                        // null.
                        if (!(this.BeginTime.HasValue) && !(this.EndTime.HasValue))
                        {
                            this.BeginTime = dtbeginTime;
                            this.EndTime = dtendTime;
                        }
                        breakfast._valid_date1 = this.BeginTime;
                        breakfast._valid_date = this.EndTime;
                    }
                    // The filter is kept so that CreateExportDataSoure can query it again with no
                    // paging.
                    tubreakfast = breakfast;
                    Page = Model.ServiceConnect.UserConnect.SearchBreakfastVoucherPage(breakfast, new PageUtil() { _pageIndex = pageindex, _pagesize = pagesize });
                    // The returned page list replaces the collection, so the Clear above only
                    // empties the old one.
                    BreakfastList = Page.List;
                    //计算
                    int? grantCount = 0;
                    int? recycleCount = 0;
                    var _vouchercount = BreakfastList.ToList();
                    // Sums _num over FFANG rows of this page only. For example, rows with 2 and 3
                    // give GrantCount 5; rows on other pages are not counted.
                    _vouchercount.ToList().Where(p => p._state == Constants.FFANG).ToList().ForEach(x => grantCount += x._num);
                    this.GrantCount = (int)grantCount;
                    // Recycled rows (HSHOU) are summed the same way into RecycleCount.
                    _vouchercount.ToList().Where(p => p._state == Constants.HSHOU).ToList().ForEach(x => recycleCount += x._num);
                    this.RecycleCount = (int)recycleCount;
                }, () =>
                {
                    // Runs after the load finishes, to clear the busy flag set at the start.
                    this.IsBusy = false;

                });
        }

        private string _isremark = "更多>>";
        /// <summary> 备注情况 </summary>
        public string IsRemark
        {
            get { return _isremark; }
            set { _isremark = value; RaisePropertyChanged("IsRemark"); }
        }

        private BreakfastType _selectedBreakfastType;

        /// <summary> 列表下拉菜单 </summary>
        public BreakfastType SelectedBreakfastType
        {
            get
            {
                // If the view clears the selection, the getter returns the selection from the last
                // search, so BreakfastSearch still has a BreakType to read.
                if (_selectedBreakfastType == null)
                {
                    _selectedBreakfastType = breakfastType;
                }
                return _selectedBreakfastType;
            }
            set
            {
                _selectedBreakfastType = value;
                this.RaisePropertyChanged("SelectedBreakfastType");
            }
        }
        private ObservableCollection<BreakfastType> _breakfastTypeList;

        /// <summary> 列表下拉菜单 </summary>
        public ObservableCollection<BreakfastType> BreakfastTypeList
        {
            get { return _breakfastTypeList ?? (_breakfastTypeList = new ObservableCollection<BreakfastType>()); }
            set { _breakfastTypeList = value; RaisePropertyChanged("BreakfastTypeList"); }
        }

        private BreakfastDate _selectedTime;

        /// <summary> 时间下拉菜单 </summary>
        public BreakfastDate SelectedTime
        {
            get
            {
                // Same fallback as SelectedBreakfastType, using the last searched time option,
                // since BreakfastSearch reads SelectedTime.Date.
                if (_selectedTime == null)
                {
                    _selectedTime = breakfastDate;
                }
                return _selectedTime;
            }
            set
            {
                _selectedTime = value;
                this.RaisePropertyChanged("SelectedTime");
            }
        }
        private ObservableCollection<BreakfastDate> _time;

        /// <summary> 时间下拉菜单 </summary>
        public ObservableCollection<BreakfastDate> Time
        {
            get { return _time ?? (_time = new ObservableCollection<BreakfastDate>()); }
            set { _time = value; RaisePropertyChanged("Time"); }
        }

        public void Refresh()
        {
            // Lists and selections must be set before the search at the end, because
            // BreakfastSearch reads SelectedBreakfastType.BreakType and SelectedTime.Date.
            BreakfastTypeList.Clear();
            BreakfastTypeList.Add(new BreakfastType() { BreakType = Constants.QBU });
            BreakfastTypeList.Add(new BreakfastType() { BreakType = Constants.FFANG });
            BreakfastTypeList.Add(new BreakfastType() { BreakType = Constants.HSHOU });
            // QBU is selected first, so the first search shows all states.
            SelectedBreakfastType = BreakfastTypeList.FirstOrDefault(x => x.BreakType == Constants.QBU);
            Time.Clear();
            Time.Add(new BreakfastDate() { Date = Constants.Orderdate7 });
            Time.Add(new BreakfastDate() { Date = Constants.Orderdate1 });
            Time.Add(new BreakfastDate() { Date = Constants.Orderdate2 });
            Time.Add(new BreakfastDate() { Date = Constants.Orderdate13 });
            Time.Add(new BreakfastDate() { Date = Constants.Orderdate15 });
            // Orderdate7 is selected first, so the first search has no date bounds.
            SelectedTime = Time.FirstOrDefault(x => x.Date == Constants.Orderdate7);
            // Passing false makes the first load ignore the pickers, which are still empty then.
            BreakfastSearch(Constants.PageIndex, Constants.Pagesize, false);
        }

        private bool _isBreakfast;
        /// <summary> 是否发放 </summary>
        public bool IsBreakfast
        {
            get { return _isBreakfast; }
            set { _isBreakfast = value; RaisePropertyChanged("IsBreakfast"); }
        }

        private DateTime? _beginTime;

        /// <summary>
        /// 开始日期
        /// </summary>
        public DateTime? BeginTime
        {
            get
            {
                return _beginTime;
            }
            set
            {
                _beginTime = value;
                this.RaisePropertyChanged("BeginTime");
            }
        }

        private DateTime? _endTime;

        /// <summary>
        /// 结束日期
        /// </summary>
        public DateTime? EndTime
        {
            get
            {
                return _endTime;
            }
            set
            {
                _endTime = value;
                this.RaisePropertyChanged("EndTime");
            }
        }

        private string _roomno;
        /// <summary> 房间号 </summary>
        public string Roomno
        {
            get { return _roomno; }
            set { _roomno = value; RaisePropertyChanged("Roomno"); }
        }

        private ObservableCollection<TUBreakfastVoucher> _breakfastList;

        /// <summary>
        /// 列表数据
        /// </summary>
        public ObservableCollection<TUBreakfastVoucher> BreakfastList
        {
            get
            {
                if (_breakfastList == null)
                {
                    _breakfastList = new ObservableCollection<TUBreakfastVoucher>();

                }
                return _breakfastList;
            }
            set
            {
                _breakfastList = value;
                this.RaisePropertyChanged("BreakfastList");
            }
        }

        private int _grantCount;
        /// <summary>
        /// 发放数量
        /// </summary>
        public int GrantCount
        {
            get { return _grantCount; }
            set { _grantCount = value; RaisePropertyChanged("GrantCount"); }
        }

        private int _recycleCount;
        /// <summary>
        /// 回收数量
        /// </summary>
        public int RecycleCount
        {
            get { return _recycleCount; }
            set { _recycleCount = value; RaisePropertyChanged("RecycleCount"); }
        }

        /// <summary>
        /// 搜索按钮判断
        /// </summary>
        private bool _searchType;

        // <summary> 搜索按钮判断 </summary>
        public bool _SearchType
        {
            get { return _searchType; }
            // The commands assign the _searchType field directly, so those changes raise no notice
            // for this property.
            set { _searchType = value; RaisePropertyChanged("_SearchType"); }
        }

        /// <summary>
        /// 分页id value值
        /// </summary>
        DataPage<TUBreakfastVoucher> _page;

        // <summary> 分页id value值 </summary>
        public DataPage<TUBreakfastVoucher> Page
        {
            // An empty page is created on first read, so bindings and export never see a null Page
            // before the first search returns.
            get { return _page ?? (_page = new DataPage<TUBreakfastVoucher>()); }
            set { _page = value; RaisePropertyChanged("Page"); }
        }
        #endregion

        #region 导出
        /// <summary>
        /// 导出函数
        /// </summary>
        public DelegateCommand<object> ExportCommand
        {
            get
            {
                // A new command with the same handlers is made on each read; CanExecExport always
                // allows it.
                return new DelegateCommand<object>(ExecExport, CanExecExport);
            }
        }
        /// <summary>
        /// 命令绑定
        /// 
        /// </summary>
        /// <param name="o">
        /// 导出
        /// </param>
        private void ExecExport(object o)
        {
            this.ExportData();
        }

        /// <summary>
        /// 对这个数据进行导出
        /// </summary>
        private void ExportData()
        {
            //获取数据
            ExportToExcelByNPOI<TUBreakfastVoucher, List<TUBreakfastVoucher>> excelManager = new ExportToExcelByNPOI<TUBreakfastVoucher, List<TUBreakfastVoucher>>();

            //设置导出路径
            var isSave = excelManager.SetSavePath("早餐券查询");
            //设置数据源
            if (isSave)
            {
                // The rows, the column header map and the transform function are all set only
                // after a save path is chosen; if SetSavePath returns false, nothing is written.
                excelManager.dataToExport = this.CreateExportDataSoure();
                excelManager.customExportData = this.CreateDic();
                //执行导出，你也可以对excel单元格进行修改，然后对修改中的excel进行保存
                excelManager.GenerateExcel(this.DataTransformFunc);
            }

        }
        /// <summary>
        /// 数据传换函数，在数据导出excel之前会经过这个函数，在这个函数里你可以进行个性化数据输出调整
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        private object DataTransformFunc(string name, object value)
        {
            object rValue = null;
            // Only the default branch exists, so every value is passed through as-is; case labels
            // for property names can change single columns.
            switch (name)
            {
                default:
                    rValue = value;
                    break;
            }

            return rValue;
        }
        /// <summary>
        /// 生成导出时的属性
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, string> CreateDic()
        {
            // Keys are TUBreakfastVoucher member names and values are the Chinese column headers
            // used in the sheet.
            Dictionary<string, string> dic = new Dictionary<string, string>()
            {
                {"_valid_date","有效日期"},
                {"_roomNo","房号"},
                {"_standardName","入住标准"},
                {"_state","类型"},
                {"_num","数量"},
                {"_createTime","发放时间"},
                {"_remark","备注"}
            };

            return dic;
        }
        /// <summary>
        /// 生成导出的数据源
        /// </summary>
        /// <returns></returns>
        private List<TUBreakfastVoucher> CreateExportDataSoure()
        {
            List<TUBreakfastVoucher> tus = new List<TUBreakfastVoucher>();

            // Calling ToString on an empty Nullable<DateTime> gives an empty string, so this
            // checks whether either picker date or a room number is set.
            if (!string.IsNullOrEmpty(this.BeginTime.ToString()) || !string.IsNullOrEmpty(this.EndTime.ToString()) || !string.IsNullOrEmpty(this.Roomno))
            {
                // With a filter set, only rows of the page now shown are exported.
                for (int i = 0; i < this.Page.List.Count(); i++)
                {
                    TUBreakfastVoucher tu = new TUBreakfastVoucher();
                    tu = this.Page.List[i];
                    tus.Add(tu);
                }
            }
            else
            {
                // With no picker dates or room number, the filter from the last search is sent
                // again with null paging to get the rows to export, instead of one page.
                var d = Model.ServiceConnect.UserConnect.SearchBreakfastVoucherPage(tubreakfast, null);
                for (int i = 0; i < d.List.Count(); i++)
                {
                    TUBreakfastVoucher u = new TUBreakfastVoucher();
                    u = d.List[i];
                    tus.Add(u);
                }
            }
            return tus;
        }

        /// <summary>
        /// 决定该命令是否可用
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        private bool CanExecExport(object o)
        {
            // Always true, so export is never disabled.
            return true;
        }
        #endregion
    }
}
