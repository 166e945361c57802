/*
 * Loads a paged list of order relations whose invoice state is Constants.JZZT0, optionally
 * narrowed by guest name and room number, together with a set of account totals, and exports the
 * same filtered rows to Excel. The constructor and the search command both call QueryUOrderRela
 * with the default page index and size. Inside the work passed to LoadData, it builds the
 * uOrderRela filter, fetches the page from UserConnect, and then fetches the totals with that same
 * filter object. The export reuses the stored filter, so it follows the most recent query rather
 * than whatever Name or RoomNo hold now.
 */
using Common;
using Common.Command;
using Common.Event;
using Common.Utils;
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
using PageUtil = Model.HotelService.PageUtil;

namespace Reception.ViewModel
{
    public class GoNodesGuestFolioVm : BaseViewModel
    {
        #region 字段
        private IUnityContainer _unity;
        private IRegionManager _region;

        /// <summary>
        /// Filter built by the latest QueryUOrderRela and read again by CreateExportDataSoure, so
        /// an export repeats the last search's criteria.
        /// </summary>
        TUOrderRela uOrderRela;
        private ICommand _searchCommand;
        private DataPage<OrderRelaModel> _page;
        private ObservableCollection<OrderRelaModel> _ordersList;
        private ObservableCollection<Accounts> _thAccounts;
        /// <summary>
        /// _sumDeposit starts at 0 while the other totals stay null until GetOrderAccountAggregated
        /// assigns them; a total whose key is absent from the service result keeps its previous
        /// value.
        /// </summary>
        private Nullable<float> _sumDeposit = 0;
        private Nullable<float> _sumYsq;
        private Nullable<float> _sumZsk;
        private Nullable<float> _sumZxf;
        private Nullable<float> _sumYe;
        private Nullable<float> _sumQtys;
        private Nullable<float> _sumHydb;
        /// <summary>
        /// Backing fields for the Name and RoomNo search inputs; they are read only when a query
        /// builds its filter.
        /// </summary>
        string name;
        string roomNo;
        #endregion
        #region 构造函数
        public GoNodesGuestFolioVm(IUnityContainer unity, IRegionManager region)
        {
            DisPlayName = "走账客人账务";

            _unity = unity;
            _region = region;

            // Runs the first query from the constructor, so the list and totals start loading
            // without any user action.
            Refresh();
        }
        #endregion

        #region 方法

        #region 初始化加载工作
        public void Refresh()
        {
            // Uses the shared default page index and size, so a refresh does not keep whatever
            // page was shown before.
            QueryUOrderRela(Constants.PageIndex, Constants.Pagesize);
        }

        #endregion

        #region 查询
        /// <summary>
        /// The filter build, page fetch and totals fetch run together as the work passed to
        /// LoadData; pageindex and pagesize go only to the page query, while the totals call
        /// receives the filter alone.
        /// </summary>
        public void QueryUOrderRela(int pageindex, int pagesize)
        {
            try
            {
                // Set before the work is handed to LoadData; only the completion callback clears
                // it.
                IsBusy = true;
                AsyncLoadData loadData = new AsyncLoadData();
                loadData.LoadData(() =>
                {
                    // Replaces the list with an empty one first, so the previous results disappear
                    // while the new page is fetched.
                    OrdersList = new ObservableCollection<OrderRelaModel>();                   
                        
                        // A fresh filter per query keeps criteria from an earlier search from
                        // carrying over; the invoice state is fixed to Constants.JZZT0 on every
                        // search.
                        uOrderRela = new TUOrderRela { _invoic_state = Constants.JZZT0 };

                        // Blank or whitespace-only input leaves the field unset so it does not
                        // narrow the search; for example, Name "  " with RoomNo "305" filters by
                        // room only.
                        if (!string.IsNullOrWhiteSpace(Name))
                        {
                            uOrderRela._name = Name;
                        }

                        if (!string.IsNullOrWhiteSpace(RoomNo))
                        {
                            uOrderRela._roomn = RoomNo;
                        }
                        PageUtil pageUtil = new PageUtil { _pageIndex = pageindex, _pagesize = pagesize };

                        Page = UserConnect.QueryUOrderRelaAccPage(uOrderRela, pageUtil);

                        OrdersList = Page.List;

                        // Totals are fetched with the same filter object as the page, so they
                        // describe the same set of orders as the rows shown.
                        GetOrderAccountAggregated(uOrderRela);   
                }, () =>
                 {
                     // Second callback given to LoadData; this is the only place IsBusy is
                     // cleared.
                     IsBusy = false;
                 });
            }
            catch (Exception ex)
            {
                // Writes the message to the console and shows the generic Constants.EXCEPTION text
                // to the user instead of the exception details.
                Console.WriteLine(ex.Message);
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
                // Created once on first read and then cached; its can-execute check is IsSearch,
                // which always returns true, so searching is never disabled.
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
            // A search always restarts at the default page with the current Name and RoomNo.
            QueryUOrderRela(Constants.PageIndex, Constants.Pagesize);
        }



        #endregion
        #region 往来账统计
        /// <summary>
        /// "SumDeposit".Equals(key) is true only for a string key with exactly that text, and keys
        /// matching none of the seven names are ignored. A null value becomes 0; any other value
        /// goes through Convert.ToSingle. For example, {"SumYe": null, "SumZsk": 120.5} gives SumYe
        /// = 0 and SumZsk = 120.5.
        /// </summary>
        public void GetOrderAccountAggregated(TUOrderRela uorderRela)
        {
            Dictionary<object, object> dict = UserConnect.GetOrderAccountAggregated(uorderRela);
            foreach (KeyValuePair<object, object> item in dict)
            {
                if ("SumDeposit".Equals(item.Key))
                {
                    SumDeposit = Convert.ToSingle(item.Value == null ? 0 : item.Value);
                }
                else if ("SumHydb".Equals(item.Key))
                {
                    SumHydb = Convert.ToSingle(item.Value == null ? 0 : item.Value);
                }
                else if ("SumYsq".Equals(item.Key))
                {
                    SumYsq = Convert.ToSingle(item.Value == null ? 0 : item.Value);
                }
                else if ("SumQtys".Equals(item.Key))
                {
                    SumQtys = Convert.ToSingle(item.Value==null?0:item.Value);
                }
                else if ("SumZsk".Equals(item.Key))
                {
                    SumZsk = Convert.ToSingle(item.Value == null ? 0 : item.Value);
                }
                else if ("SumZxf".Equals(item.Key))
                {
                    SumZxf = Convert.ToSingle(item.Value == null ? 0 : item.Value);
                }
                else if ("SumYe".Equals(item.Key))
                {
                    SumYe = Convert.ToSingle(item.Value == null ? 0 : item.Value);
                }
            }
        }

        #endregion
        #endregion

        #region 属性
        /// <summary>
        /// 分页类
        /// </summary>
        public DataPage<OrderRelaModel> Page
        {
            // Never returns null, because an empty DataPage is created on first read before any
            // query has assigned one.
            get { return _page ?? (_page = new DataPage<OrderRelaModel>()); }
            set
            {
                _page = value;
                RaisePropertyChanged("Page");
            }
        }
        /// <summary>
        /// 订单信息列表
        /// </summary>
        public ObservableCollection<OrderRelaModel> OrdersList
        {
            get
            {
                if (_ordersList == null)
                {
                    _ordersList = new ObservableCollection<OrderRelaModel>();
                }
                return _ordersList;
            }
            set
            {
                _ordersList = value;
                RaisePropertyChanged("OrdersList");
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
        /// 往来账统计(月结金额)
        /// </summary>
        public Nullable<float> SumDeposit
        {
            get
            {
                return _sumDeposit;
            }
            set
            {
                _sumDeposit = value;
                RaisePropertyChanged("SumDeposit");
            }
        }
        /// <summary>
        /// 往来账统计(预授权)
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
        /// 往来账统计(总收款)
        /// </summary>
        public Nullable<float> SumZsk
        {
            get
            {
                return _sumZsk;
            }
            set
            {
                _sumZsk = value;
                RaisePropertyChanged("SumZsk");
            }
        }
        /// <summary>
        /// 往来账统计(总消费)
        /// </summary>
        public Nullable<float> SumZxf
        {
            get
            {
                return _sumZxf;
            }
            set
            {
                _sumZxf = value;
                RaisePropertyChanged("SumZxf");
            }
        }
        /// <summary>
        /// 往来账统计(余额)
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
        /// 往来账统计(其他应收合计)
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
        /// 往来账统计(会员担保)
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
        /// Search criterion for the guest name; changing it does not re-query until SearchCommand
        /// runs.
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
            // Builds a new DelegateCommand on every read, unlike SearchCommand, which is cached;
            // CanExecExport always returns true.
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
            ExportToExcelByNPOI<OrderRelaModel, List<OrderRelaModel>> toExcelByNPOI = new ExportToExcelByNPOI<OrderRelaModel, List<OrderRelaModel>>();
            // If SetSavePath reports failure, the method ends before any data is queried or any
            // file is written.
            bool isGetFilePathSuccess = toExcelByNPOI.SetSavePath("走结客人账务");

            if (isGetFilePathSuccess)
            {
                // Rows are fetched only after the save path is set, through a separate query that
                // passes no PageUtil, unlike the on-screen query.
                toExcelByNPOI.dataToExport = CreateExportDataSoure();
                toExcelByNPOI.customExportData = CreateDic();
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
            // Identity transform: the name argument is ignored and the value is returned
            // unchanged, so every column is written with its raw member value.
            object returnObj = null;

            returnObj = value;

            return returnObj;
        }

        //列定制
        private Dictionary<string, string> CreateDic()
        {
            // Pairs each exported member path with its column header. Keys with the UOrder. prefix
            // are dotted paths below each OrderRelaModel, and the others name its own members.
            return new Dictionary<string, string>
                    {
                        {"_order_no", "订单号"},
                        {"UOrder._room_no", "房号" },
                        {"UOrder._name","姓名" },                    
                        {"UOrder._check_in_time", "抵店"},           
                        {"OutTime","离店"},
                        {"UOrder.StandardName", "入住标准"},
                        {"UOrder._price", "房价"},
                        {"UOrder.ExistDeposit","押金" },
                        {"UOrder.Hydb","会员担保" },
                        {"UOrder.Ysq","预授权" },
                        {"UOrder.Totalys","其他应收合计" },
                        {"UOrder.Zsk","总收款" },
                        {"UOrder.Zxf","总消费" },
                        {"UOrder.Ye","余额" },
                        {"UOrder.GuestSource","客户" },
                {"_go_why", "走结原因"}
                    };
        }

        //数据源
        private List<OrderRelaModel> CreateExportDataSoure()
        {
            // Reuses uOrderRela from the last QueryUOrderRela, so editing Name without searching
            // again does not change what is exported; ToList copies the rows into the List type
            // the exporter expects.
            return UserConnect.QueryUOrderRelaAccPage(uOrderRela, null).List.ToList<OrderRelaModel>();
        }
        #endregion
    }

}
