/*
 * Shows a paged list of AccountsOrder rows with ten totals and exports the same data to Excel.
 * Each query builds a TUOrder filter from Name, RoomNo and the IsChecked flag, then asks
 * UserConnect.QueryUGuestBalanceInquiry for a page. The last row the service returns is treated as
 * a totals row: its Sum values go into the total properties, and the row is removed before the
 * list is shown. The export repeats the query with the stored filter and no paging, dropping the
 * last row the same way. The constructor, SearchCommand and every IsChecked change all start a
 * query at the default page.
 */
using Common;
using Common.Command;
using Common.Event;
using Common.ViewModelBase;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using Model;
using Model.HotelModels;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Common.Utils;
using PageUtil = Model.HotelService.PageUtil;

namespace Reception.ViewModel
{
    public class GuestBalanceInquiryVm : BaseViewModel
    {
        #region 字段
        private IUnityContainer _unity;
        private IRegionManager _region;

        /// <summary>
        /// Filter from the most recent QueryAccoutsOrder; the export reads it again, so exported
        /// rows follow the last search rather than the current inputs.
        /// </summary>
        TUOrder tuOrder;
        private ICommand _searchCommand;
        private DataPage<AccountsOrder> _page;
        private ObservableCollection<AccountsOrder> _accountsOrdersList;
        private ObservableCollection<Accounts> _thAccounts;
        /// <summary>
        /// Backing flag for IsChecked; when it is true, each query sets the filter's _channel to
        /// "1", and otherwise _channel is left unset.
        /// </summary>
        private bool _isChecked;
        /// <summary>
        /// _sumYj starts at 0 while the other nine totals stay null until the first query assigns
        /// them.
        /// </summary>
        private Nullable<float> _sumYj=0;
        private Nullable<float> _sumYsq;
        private Nullable<float> _sumSk;
        private Nullable<float> _sumXf;
        private Nullable<float> _sumYe;
        private Nullable<float> _sumHydb;
        private Nullable<float> _sumQtys;
        private Nullable<float> _sumXj;
        private Nullable<float> _sumYhk;
        private Nullable<float> _sumQtsk;
        /// <summary>
        /// Backing fields for the Name and RoomNo search inputs; they are read only when a query
        /// builds its filter.
        /// </summary>
        string name;
        string roomNo;
        #endregion
        #region 构造函数
        public GuestBalanceInquiryVm(IUnityContainer unity, IRegionManager region)
        {
            DisPlayName = "在住客人余额";
            _unity = unity;
            _region = region;

            // Queries on construction, so totals and rows start loading without user action.
            Refresh();
        }
        #endregion

        #region 方法

        #region 初始化加载工作
        public void Refresh()
        {         
            // Always uses the default page index and size, so any earlier page position is
            // dropped.
            QueryAccoutsOrder(Constants.PageIndex, Constants.Pagesize);
        }
            
        #endregion

        #region 查询
        /// <summary>
        /// Rebuilds the filter, fetches one page and splits off the totals row, all inside the work
        /// passed to LoadData; the second callback clears IsBusy.
        /// </summary>
        public void QueryAccoutsOrder(int pageindex, int pagesize)
        {
            try
            {
                IsBusy = true;
                AsyncLoadData loadData = new AsyncLoadData();
                loadData.LoadData(() =>
                {
                    // A new filter each time, so no criterion from a previous search carries over.
                    tuOrder = new TUOrder();
                        if (IsChecked)
                        {
                            tuOrder._channel = "1";
                        }

                        // Clears the visible list before fetching, so old rows vanish while the
                        // new page loads.
                        AccountsOrdersList = new ObservableCollection<AccountsOrder>();

                        // Blank or whitespace-only text leaves the field unset; with Name "" and
                        // RoomNo "8201", only the room number narrows the search.
                        if (!string.IsNullOrWhiteSpace(Name))
                        {
                            tuOrder._name = Name;
                        }

                        if (!string.IsNullOrWhiteSpace(RoomNo))
                        {
                            tuOrder._room_no = RoomNo;
                        }

                        PageUtil pageUtil = new PageUtil { _pageIndex = pageindex, _pagesize = pagesize };

                        // The page size and index go to the service, but the list that comes back
                        // still carries the extra totals row at its end.
                        Page = UserConnect.QueryUGuestBalanceInquiry(tuOrder, pageUtil);
                        ObservableCollection<AccountsOrder> accountsOrders = Page.List;
                        // The last row of the result is read as the totals row. For a page holding
                        // rows A, B and T, all ten totals come from T and only A and B reach
                        // AccountsOrdersList. On an empty list, order is null, every total becomes
                        // 0, and Remove(null) removes nothing.
                        AccountsOrder order = accountsOrders.LastOrDefault();
                        SumYj = order == null ? 0 : order.SumYj;
                        SumYsq = order == null ? 0 : order.SumYsq;
                        SumSk = order == null ? 0 : order.SumSk;
                        SumXf = order == null ? 0 : order.SumXf;
                        SumYe = order == null ? 0 : order.SumYe;
                        SumHydb = order == null ? 0 : order.SumHydb;
                        SumQtys = order == null ? 0 : order.SumQtys;
                        SumXj = order == null ? 0 : order.SumXj;
                        SumYhk = order == null ? 0 : order.SumYhk;
                        SumQtsk = order == null ? 0 : order.SumQtsk;
                        accountsOrders.Remove(order);
                        
                        // Assigning the trimmed collection raises the AccountsOrdersList change,
                        // so the view sees the rows without the totals row.
                        AccountsOrdersList = accountsOrders;
                }, () =>
                {
                    IsBusy = false;
                });
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                // Logs the message to the console and shows the generic Constants.EXCEPTION text
                // rather than the exception details.
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.EXCEPTION });
            }
        }

        /// <summary>
        /// 查询命令
        /// </summary>
        public ICommand SearchCommand
        {
            get
            {
                // Created once on first read and cached; IsSearch always returns true, so the
                // command is always enabled.
                return _searchCommand ??
                    (_searchCommand = new RelayCommand(param => ExcuteSearchCommand(), param => IsSearch));
            }
        }

        /// <summary>
        /// 判断是否可以查询
        /// </summary>
        public bool IsSearch
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// 执行查询命令
        /// </summary>
        public void ExcuteSearchCommand()
        {
            // Restarts at the default page with the current Name, RoomNo and IsChecked values.
            QueryAccoutsOrder(Constants.PageIndex, Constants.Pagesize);
        }
        #endregion

        #endregion

        #region 属性
        /// <summary>
        /// 分页类
        /// </summary>
        public DataPage<AccountsOrder> Page
        {
            // Returns an empty DataPage before the first query assigns one, so readers never see
            // null.
            get { return _page ?? (_page = new DataPage<AccountsOrder>()); }
            set
            {
                _page = value;
                RaisePropertyChanged("Page");
            }
        }
        /// <summary>
        /// 订单信息列表
        /// </summary>
        public ObservableCollection<AccountsOrder> AccountsOrdersList
        {
            get { return _accountsOrdersList ?? (_accountsOrdersList = new ObservableCollection<AccountsOrder>()); }
            set
            {
                _accountsOrdersList = value;
                RaisePropertyChanged("AccountsOrdersList");
            }
        }
        /// <summary>
        /// 会员列表
        /// </summary>
        public ObservableCollection<Accounts> ThAccountsList
        {
            get { return _thAccounts ?? (_thAccounts = new ObservableCollection<Accounts>()); }
            set
            {
                _thAccounts = value;
                RaisePropertyChanged("ThAccountsList");
            }
        }
        /// <summary>
        /// 是否已结账方式
        /// </summary>
        public bool IsChecked
        {
            get { return _isChecked; }
            // Every assignment, even of the same value, raises the change and then calls Refresh,
            // so toggling the flag re-queries at the default page without going through
            // SearchCommand.
            set
            {
                _isChecked = value;
                RaisePropertyChanged("IsChecked");
                Refresh();
            }
        }
        /// <summary>
        /// 押金之和
        /// </summary>
        public Nullable<float> SumYj
        {
            get
            {
                return _sumYj;
            }
            set
            {
                _sumYj = value;
                RaisePropertyChanged("SumYj");
            }
        }
        /// <summary>
        /// 预授权之和
        /// </summary>
        public Nullable<float> SumYsq
        {
            get
            {
                return _sumYsq;
            }
            set
            {
                _sumYsq = value;
                RaisePropertyChanged("SumYsq");
            }
        }
        /// <summary>
        /// 收款之和
        /// </summary>
        public Nullable<float> SumSk
        {
            get
            {
                return _sumSk;
            }
            set
            {
                _sumSk = value;
                RaisePropertyChanged("SumSk");
            }
        }
        /// <summary>
        /// 消费之和
        /// </summary>
        public Nullable<float> SumXf
        {
            get
            {
                return _sumXf;
            }
            set
            {
                _sumXf = value;
                RaisePropertyChanged("SumXf");
            }
        }
        /// <summary>
        /// 余额之和
        /// </summary>
        public Nullable<float> SumYe
        {
            get
            {
                return _sumYe;
            }
            set
            {
                _sumYe = value;
                RaisePropertyChanged("SumYe");
            }
        }
        /// <summary>
        /// 会员担保之和
        /// </summary>
        public Nullable<float> SumHydb
        {
            get
            {
                return _sumHydb;
            }
            set
            {
                _sumHydb = value;
                RaisePropertyChanged("SumHydb");
            }
        }
        /// <summary>
        /// 其他应收之和
        /// </summary>
        public Nullable<float> SumQtys
        {
            get
            {
                return _sumQtys;
            }
            set
            {
                _sumQtys = value;
                RaisePropertyChanged("SumQtys");
            }
        }
        /// <summary>
        /// 现金消费之和
        /// </summary>
        public Nullable<float> SumXj
        {
            get
            {
                return _sumXj;
            }
            set
            {
                _sumXj = value;
                RaisePropertyChanged("SumXj");
            }
        }
        /// <summary>
        /// 银行卡消费之和
        /// </summary>
        public Nullable<float> SumYhk
        {
            get
            {
                return _sumYhk;
            }
            set
            {
                _sumYhk = value;
                RaisePropertyChanged("SumYhk");
            }
        }
        /// <summary>
        /// 其他消费之和
        /// </summary>
        public Nullable<float> SumQtsk
        {
            get
            {
                return _sumQtsk;
            }
            set
            {
                _sumQtsk = value;
                RaisePropertyChanged("SumQtsk");
            }
        }

        /// <summary>
        /// Search text for the guest name; changing it alone does not reload, since only a query
        /// reads it.
        /// </summary>
        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                RaisePropertyChanged("Name");
            }
        }

        public string RoomNo
        {
            get { return roomNo; }
            set
            {
                roomNo = value;
                RaisePropertyChanged("RoomNo");
            }
        }

        #endregion

        #region 报表的字段

        /// <summary>
        /// 数据导出命令
        /// </summary>
        public DelegateCommand<object> ExportCommand
        {
            // A new DelegateCommand is built on each read; CanExecExport always allows the export.
            get { return new DelegateCommand<object>(ExecExport, CanExecExport); }
        }
        private bool CanExecExport(object o)
        {
            return true;
        }
        private void ExecExport(object o)
        {
            ExportData();
        }
        /// <summary>
        /// 数据导出
        /// </summary>
        private void ExportData()
        {
            ExportToExcelByNPOI<AccountsOrder, List<AccountsOrder>> toExcelByNPOI = new ExportToExcelByNPOI<AccountsOrder, List<AccountsOrder>>();
            // If SetSavePath reports failure, the method returns without querying or writing
            // anything.
            bool isGetFilePathSuccess = toExcelByNPOI.SetSavePath("在住客人余额");

            if (isGetFilePathSuccess)
            {
                // Export rows come from a separate query, run only after the save path is set.
                toExcelByNPOI.dataToExport = CreateExportDataSoure();
                toExcelByNPOI.customExportData = CreateDic();
                // DataTransformFunc is passed as the per-value hook and returns each value
                // unchanged.
                toExcelByNPOI.GenerateExcel(this.DataTransformFunc);

            }

        }

        /// <summary>
        /// 导出其他复杂列的扩展函数
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private object DataTransformFunc(string name, object value)
        {
            // The name argument is ignored and the value passes through as is.
            object returnObj = null;

            returnObj = value;

            return returnObj;
        }

        //列定制
        private Dictionary<string, string> CreateDic()
        {
            // Maps AccountsOrder member names to column headers. Unlike the folio export, every
            // key here is a flat member name, and the list adds the Type, Xj, Yhk, Qtsk and
            // _remark columns.
            return new Dictionary<string, string>
                    {
                        {"_order_no", "订单号"},
                        {"_room_no", "房号" },
                        {"_name","姓名" },
                        {"Type", "类型"},                     
                        {"_check_in_time", "抵店"},                    
                        {"_due_check_out_time","离店"},
                        {"StandardName", "入住标准"},
                        {"_price", "房价"},
                        {"ExistDeposit","押金" },
                        {"Hydb","会员担保" },
                        {"Ysq","预授权" },
                        {"Totalys","其他应收合计" },
                        {"Xj", "现金小计"},
                        {"Yhk","银行卡小计" },
                        {"Qtsk","其他小计" },
                        {"Zsk","总收款" },
                        {"Zxf","总消费" },
                        {"Ye","余额" },
                        {"GuestSource","客户" },
                        {"_remark","备注" }
                    };
        }

        //导出数据源
        private List<AccountsOrder> CreateExportDataSoure()
        {
            // Repeats the query with the stored tuOrder and null in place of a PageUtil, copying
            // the rows into a List.
            List<AccountsOrder> list = UserConnect.QueryUGuestBalanceInquiry(tuOrder, null).List.ToList<AccountsOrder>();
            // Drops the last row, the same totals row the on-screen query strips; on an empty
            // list, LastOrDefault gives null and Remove(null) removes nothing.
            list.Remove(list.LastOrDefault());
            return list;
        }

        #endregion


    }
}
