/*
 * Queries the receivables recorded against intermediary accounts one page at a time and exports
 * them to Excel. The constructor fills the filter option lists, loads the intermediaries and runs
 * a first query. Each command then calls GetReceivablesModel again, mostly from the first page.
 * That method builds a THUnitAccount condition from the date, receivables type, payment type and
 * intermediary filters, then replaces ReceivablesModel on a background load. The condition it
 * builds stays in _thUnitAccount, so export reuses the filters of the most recent query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model.ServiceConnect;
using System.Collections.ObjectModel;
using Model.HotelService;
using Microsoft.Practices.Prism.Commands;
using Model.UserModels;
using Common.Utils;
using Model.UserService;
using Common;
namespace CustomerManagement.ViewModel
{
    /// <summary>
    /// 中介账户currentViewModel
    /// </summary>
    public class IntermediarReceivablesQueryViewModel : Common.ViewModelBase.BaseViewModel
    {
        #region 全局变量
        /// <summary>
        /// Condition object for the latest query, rebuilt from scratch on every GetReceivablesModel
        /// call; CreateExportDataSoure sends it again, so export follows whatever filters that call
        /// produced.
        /// </summary>
        THUnitAccount _thUnitAccount;

        private string _selectedCostDate;
        public string SelectedCostDate
        {
            get { return _selectedCostDate; }
            set { _selectedCostDate = value; RaisePropertyChanged("SelectedCostDate"); }
        }
        private ObservableCollection<string> _costDateList = new ObservableCollection<string>();
        public ObservableCollection<string> CostDateList
        {
            get { return _costDateList; }
            set { _costDateList = value; RaisePropertyChanged("CostDateList"); }
        }

        private string _selectedReceivablesType;
        public string SelectedReceivablesType
        {
            get { return _selectedReceivablesType; }
            // Setting the receivables type rebuilds PaymentTypeList and resets SelectedPaymentType
            // to "全部" before the new value is stored, so a payment type left over from the old
            // list cannot survive the switch.
            set
            {
                switch (value)
                {
                    case "全部":
                        PaymentTypeList = new ObservableCollection<string> { "全部", "现金", "银行卡", "会员卡", "支票", "预收款", "佣金", "支付宝", "微信", "自定义" };
                        SelectedPaymentType = "全部";
                        break;
                    case "结算":
                        PaymentTypeList = new ObservableCollection<string> { "全部", "现金", "银行卡", "会员卡", "支票", "预收款", "佣金", "支付宝", "微信", "自定义" };
                        SelectedPaymentType = "全部";
                        break;
                    // The advance-payment list offers only four entries; these are the same four
                    // payment types the "预收款" branch of GetReceivablesModel handles.
                    case "预收款":
                        PaymentTypeList = new ObservableCollection<string> { "全部", "现金", "银行卡", "支票" };
                        SelectedPaymentType = "全部";
                        break;
                }
                // A value matching none of the three cases is still stored, but PaymentTypeList
                // and SelectedPaymentType keep their previous contents.
                _selectedReceivablesType = value;
                RaisePropertyChanged("SelectedReceivablesType");
            }
        }
        private ObservableCollection<string> _receivablesTypeList = new ObservableCollection<string>();
        public ObservableCollection<string> ReceivablesTypeList
        {
            get { return _receivablesTypeList; }
            set { _receivablesTypeList = value; RaisePropertyChanged("ReceivablesTypeList"); }
        }

        private string _SelectedPaymentType;
        public string SelectedPaymentType
        {
            get { return _SelectedPaymentType; }
            set { _SelectedPaymentType = value; RaisePropertyChanged("SelectedPaymentType"); }
        }
        private ObservableCollection<string> _PaymentTypeList;
        public ObservableCollection<string> PaymentTypeList
        {
            get { return _PaymentTypeList; }
            set { _PaymentTypeList = value; RaisePropertyChanged("PaymentTypeList"); }
        }

        private string _selectedPaymentType_Settlement;
        public string SelectedPaymentType_Settlement
        {
            get { return _selectedPaymentType_Settlement; }
            set { _selectedPaymentType_Settlement = value; RaisePropertyChanged("SelectedPaymentType_Settlement"); }
        }
        private ObservableCollection<string> _paymentType_SettlementList;
        public ObservableCollection<string> PaymentType_SettlementList
        {
            get { return _paymentType_SettlementList; }
            set { _paymentType_SettlementList = value; RaisePropertyChanged("PaymentType_SettlementList"); }
        }

        private string _selectedPaymentType_BeforeHand;
        public string SelectedPaymentType_BeforeHand
        {
            get { return _selectedPaymentType_BeforeHand; }
            set { _selectedPaymentType_BeforeHand = value; RaisePropertyChanged("SelectedPaymentType_BeforeHand"); }
        }
        private ObservableCollection<string> _PaymentType_BeforeHand = new ObservableCollection<string>();
        public ObservableCollection<string> PaymentType_BeforeHandList
        {
            get { return _PaymentType_BeforeHand; }
            set { _PaymentType_BeforeHand = value; RaisePropertyChanged("PaymentType_BeforeHandList"); }
        }
        /// <summary>
        /// BeginDate and EndDate both start null, which lets the SelectedCostDate preset decide the
        /// time range; if either is set, the preset is ignored.
        /// </summary>
        private DateTime? _beginDate = null;
        public DateTime? BeginDate
        {
            get { return _beginDate; }
            set { _beginDate = value; RaisePropertyChanged("BeginDate"); }
        }
        private DateTime? _endDate = null;
        public DateTime? EndDate
        {
            get { return _endDate; }
            set { _endDate = value; RaisePropertyChanged("EndDate"); }
        }
     
        /// <summary>
        /// Filled once during Init from the intermediary search; it is the lookup source for
        /// CustomCode2Name.
        /// </summary>
        private ObservableCollection<TUMedi> _billIntermediaryList = new ObservableCollection<TUMedi>();
        public ObservableCollection<TUMedi> BillIntermediaryList
        {
            get { return _billIntermediaryList; }
            set { _billIntermediaryList = value; RaisePropertyChanged("BillIntermediaryList"); }
        }
        /// <summary>
        /// Only its _medi_code is used, copied into _custom_acc; null leaves _custom_acc null.
        /// </summary>
        private TUMedi _billIntermediaryCondition;
        public TUMedi BillIntermediaryCondition
        {
            get { return _billIntermediaryCondition; }
            set { _billIntermediaryCondition = value; RaisePropertyChanged("BillIntermediaryCondition"); }
        }

        /// <summary>
        /// 分页数据
        /// </summary>
        private DataPage<THUnitAccount> _receivablesModel = new DataPage<THUnitAccount>();
        /// <summary>
        /// Replaced as a whole after each query (and again by export), not updated in place, so
        /// bindings are notified by the property setter.
        /// </summary>
        public DataPage<THUnitAccount> ReceivablesModel
        {
            get { return _receivablesModel; }
            set { _receivablesModel = value; RaisePropertyChanged("ReceivablesModel"); }
        }


        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public IntermediarReceivablesQueryViewModel()
        {
            // Init runs the first query from the constructor, so loading starts as soon as the
            // view model is created.
            Init();
        }

        #region 初始化界面信息
        /// <summary>
        /// 初始化界面信息
        /// </summary>
        private void Init()
        {
            //过滤时间类型
            CostDateList = new ObservableCollection<string> { "全部", "今日", "昨天", "上周", "本周", "上月", "本月" };
            // "全部" applies no time range in GetReceivablesModel, so the first query is not limited
            // by date.
            SelectedCostDate = "全部";
            //收款类型
            ReceivablesTypeList = new ObservableCollection<string> { "全部", "结算", "预收款" };
            // Going through the property runs its setter, which already fills PaymentTypeList and
            // selects "全部"; the next two assignments repeat that same state.
            SelectedReceivablesType = "全部";
            //支付方式
            PaymentTypeList = new ObservableCollection<string> { "全部", "现金", "银行卡", "会员卡", "支票", "预收款", "佣金", "支付宝", "微信", "自定义" };
            // After the option lists, the intermediaries are appended to BillIntermediaryList with
            // duplicates removed via Distinct. The first page is then requested using the default
            // page index and size from Common.Constants.
            SelectedPaymentType = "全部";
            //获得中介公司
            UserConnect.SearchUMedi(new TUMedi()).Distinct().ToList().ForEach(item => { BillIntermediaryList.Add(item); });

            //查询
            GetReceivablesModel(new PageUtil { _pageIndex = Common.Constants.PageIndex, _pagesize = Common.Constants.Pagesize });
        }
        #endregion

        #region 获取收款记录
        /// <summary>
        /// 获取收款记录
        /// </summary>
        /// <param name="pageUtil">分页信息</param>
        private void GetReceivablesModel(PageUtil pageUtil)
        {
            // IsBusy is raised before the background work starts and cleared only in the
            // completion callback passed as the second argument.
            IsBusy = true;
            AsyncLoadData async = new AsyncLoadData();
            async.LoadData(() =>
            {
                // A new condition object is created on every call, so any field the branches below
                // leave unset stays at its default rather than carrying over from an earlier
                // query.
                _thUnitAccount = new THUnitAccount();
                _thUnitAccount._custom_type = 1;
                // The hotel code is copied only when the current user's code is non-empty;
                // otherwise the condition has no hotel filter.
                if (!string.IsNullOrEmpty(Common.User.GetUser()._hotel_code))
                    _thUnitAccount._hotel_code = Common.User.GetUser()._hotel_code;
                // The dates are read into locals once, so the checks and the assignments below all
                // use the same values.
                DateTime? beginDate = BeginDate == null ? default(DateTime?) : BeginDate;
                DateTime? endDate = EndDate == null ? default(DateTime?) : EndDate;
                if (beginDate != null && endDate != null)
                {
                    // An end that is equal to or earlier than the start is rejected. For example,
                    // begin and end both on the same day compare as 0 and show the message.
                    if (endDate.Value.CompareTo(beginDate) <= 0)
                    {
                        Common.Event.CustomShowMessage.ShowMessage.Invoke(this, new Common.Event.EventHandlerArgs() { Message = "消费结束时间不能小于开始时间" });
                        // This return leaves only the load delegate, so ReceivablesModel keeps its
                        // previous page and no service call is made.
                        return;
                    }
                }

                #region 查询条件处理
                // The preset applies only when both explicit dates are empty; if just one is set,
                // the else branch still runs and passes the other side as null.
                if (beginDate == null && endDate == null)
                {
                    switch (SelectedCostDate)
                    {
                        case "全部":
                            break;
                        // Ranges run from midnight to midnight. Yesterday runs from yesterday
                        // 00:00 to today 00:00, and today runs to tomorrow 00:00.
                        case "昨天":
                            _thUnitAccount._time_begin = DateTime.Now.Date.AddDays(-1);
                            _thUnitAccount._time_end = DateTime.Now.Date;
                            break;
                        case "今日":
                            _thUnitAccount._time_begin = DateTime.Now.Date;
                            _thUnitAccount._time_end = DateTime.Now.Date.AddDays(1);
                            break;
                        // Weeks start on Sunday because DayOfWeek.Sunday is 0. On a Wednesday (3),
                        // last week runs from 10 days ago to 3 days ago, both Sundays; on a Sunday
                        // it runs from 7 days ago to today.
                        case "上周":
                            _thUnitAccount._time_begin = DateTime.Now.Date.AddDays(-7 - (int)DateTime.Now.DayOfWeek);
                            _thUnitAccount._time_end = DateTime.Now.Date.AddDays(-(int)DateTime.Now.DayOfWeek);
                            break;
                        // On a Wednesday (3), this week runs from 3 days ago (Sunday) to 4 days
                        // ahead (next Sunday).
                        case "本周":
                            _thUnitAccount._time_begin = DateTime.Now.Date.AddDays(-(int)DateTime.Now.DayOfWeek);
                            _thUnitAccount._time_end = DateTime.Now.Date.AddDays(7 - (int)DateTime.Now.DayOfWeek);
                            break;
                        // The length of the previous month is needed to step back from the 1st of
                        // this month to the 1st of last month. In January that month is December
                        // of the year before.
                        case "上月":
                            int lastMonthDay = -1;
                            if (DateTime.Now.Month == 1)
                                lastMonthDay = DateTime.DaysInMonth(DateTime.Now.Year - 1, 12);
                            else
                                lastMonthDay = DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month - 1);
                            // On March 15 with a 28-day February: begin = today − 28 − 15 + 1 = 42
                            // days back = Feb 1, and end = today − 14 = Mar 1.
                            _thUnitAccount._time_begin = DateTime.Now.Date.AddDays(-lastMonthDay - DateTime.Now.Day + 1);
                            _thUnitAccount._time_end = DateTime.Now.Date.AddDays(-DateTime.Now.Day + 1);
                            break;
                        // On April 10: begin = today − 9 = Apr 1, and end = today + 30 − 10 + 1 =
                        // 21 days ahead = May 1.
                        case "本月":
                            _thUnitAccount._time_begin = DateTime.Now.Date.AddDays(-DateTime.Now.Day + 1);
                            _thUnitAccount._time_end = DateTime.Now.Date.AddDays(DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month) - DateTime.Now.Day + 1);
                            break;
                    }
                }
                else
                {
                    // Explicit dates are passed through as they are, including a null on one side.
                    _thUnitAccount._time_begin = beginDate;
                    _thUnitAccount._time_end = endDate;
                }

                // The receivables type and the payment type together set two condition fields. A
                // pair that matches no case leaves both fields null.
                switch (SelectedReceivablesType)
                {
                    case "全部":
                        // With "全部", cash, bank card and cheque set both fields to the payment
                        // name, while the other methods set only _payment_type and leave
                        // _receivables_type null.
                        switch (SelectedPaymentType)
                        {
                            case "全部":
                                _thUnitAccount._receivables_type = "全部";
                                _thUnitAccount._payment_type = "全部";
                                break;
                            case "现金":
                                _thUnitAccount._receivables_type = "现金";
                                _thUnitAccount._payment_type = "现金";
                                break;
                            case "银行卡":
                                _thUnitAccount._receivables_type = "银行卡";
                                _thUnitAccount._payment_type = "银行卡";
                                break;
                            case "会员卡":
                                _thUnitAccount._payment_type = "会员卡";
                                break;
                            case "支票":
                                _thUnitAccount._receivables_type = "支票";
                                _thUnitAccount._payment_type = "支票";
                                break;
                            case "预收款":
                                _thUnitAccount._payment_type = "预收款";
                                break;
                            case "佣金":
                                _thUnitAccount._payment_type = "佣金";
                                break;
                            case "微信":
                                _thUnitAccount._payment_type = "微信";
                                break;
                            case "支付宝":
                                _thUnitAccount._payment_type = "支付宝";
                                break;
                            case "自定义":
                                _thUnitAccount._payment_type = "自定义";
                                break;
                        }
                        break;
                    case "结算":
                        // For settlement, "全部", cash, bank card and cheque are sent with the
                        // settlement word in front of _payment_type; the remaining methods are
                        // sent under their plain names, the same as under "全部".
                        switch (SelectedPaymentType)
                        {
                            case "全部":
                                _thUnitAccount._payment_type = "结算全部";
                                break;
                            case "现金":
                                _thUnitAccount._payment_type = "结算现金";
                                break;
                            case "银行卡":
                                _thUnitAccount._payment_type = "结算银行卡";
                                break;
                            case "支票":
                                _thUnitAccount._payment_type = "结算支票";
                                break;
                            case "会员卡":
                                _thUnitAccount._payment_type = "会员卡";
                                break;
                            case "预收款":
                                _thUnitAccount._payment_type = "预收款";
                                break;
                            case "佣金":
                                _thUnitAccount._payment_type = "佣金";
                                break;
                            case "微信":
                                _thUnitAccount._payment_type = "微信";
                                break;
                            case "支付宝":
                                _thUnitAccount._payment_type = "支付宝";
                                break;
                            case "自定义":
                                _thUnitAccount._payment_type = "自定义";
                                break;
                        }
                        break;
                    case "预收款":
                        // For advance payment, _payment_type is always "预收款全部" and the chosen
                        // method goes into _receivables_type instead. Only the four entries in
                        // that type's PaymentTypeList are handled.
                        switch (SelectedPaymentType)
                        {
                            case "全部":
                                _thUnitAccount._receivables_type = "全部";
                                _thUnitAccount._payment_type = "预收款全部";
                                break;
                            case "现金":
                                _thUnitAccount._receivables_type = "现金";
                                _thUnitAccount._payment_type = "预收款全部";
                                break;
                            case "银行卡":
                                _thUnitAccount._receivables_type = "银行卡";
                                _thUnitAccount._payment_type = "预收款全部";
                                break;
                            case "支票":
                                _thUnitAccount._receivables_type = "支票";
                                _thUnitAccount._payment_type = "预收款全部";
                                break;
                        }
                        break;
                }
                // A null intermediary selection sends no account code, so the service is not asked
                // to narrow by intermediary.
                _thUnitAccount._custom_acc = BillIntermediaryCondition == null ? null : BillIntermediaryCondition._medi_code;
                //查询收款信息
                ReceivablesModel = HotelConnect.SearchMediAccountByMediNamePage(_thUnitAccount, pageUtil);
                #endregion

            }, () =>
            {
                // Completion callback: clears the busy flag set at the start of the call.
                IsBusy = false;
            });
        }
        #endregion

        #region 中介code转name
        /// <summary>
        /// 中介CUST_CODE转成CUST_NAME
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        private string CustomCode2Name(string p)
        {
            // Linear search by intermediary code over the list loaded in Init; the first match
            // wins.
            var bill = BillIntermediaryList.FirstOrDefault(bi => bi._medi_code.Equals(p));
            if (bill != null)
                return bill._medi_name;
            // An unknown code gives an empty string, not null.
            return string.Empty;
        }

        #endregion

        #endregion

        #region Command

        #region 选中时间类型
        /// <summary>
        /// The getter creates a new DelegateCommand on every access, and CanExecute always returns
        /// true, so the command never disables itself. The same applies to every command below.
        /// </summary>
        public DelegateCommand<object> SelectedCostDateCommand
        {
            get { return new DelegateCommand<object>(ExecSelectedCostDate, CanExecSelectedCostDate); }
        }

        private void ExecSelectedCostDate(object o)
        {
            // Explicit dates would otherwise override the preset in GetReceivablesModel, so they
            // are cleared before re-querying from the first page.
            BeginDate = null;
            EndDate = null;
            GetReceivablesModel(new PageUtil { _pageIndex = Common.Constants.PageIndex, _pagesize = Common.Constants.Pagesize });
        }

        private bool CanExecSelectedCostDate(object o)
        {
            return true;
        }
        #endregion

        #region 选中收款类型
        public DelegateCommand<object> SelectedReceivablesTypeCommand
        {
            get { return new DelegateCommand<object>(ExecSelectedReceivablesType, CanExecSelectedReceivablesType); }
        }

        private void ExecSelectedReceivablesType(object o)
        {
            // The receivables type setter has already reset the payment type to "全部", so this
            // query runs with that combination.
            GetReceivablesModel(new PageUtil { _pageIndex = Common.Constants.PageIndex, _pagesize = Common.Constants.Pagesize });
        }

        private bool CanExecSelectedReceivablesType(object o)
        {
            return true;
        }
        #endregion

        #region 选中结算方式
        public DelegateCommand<object> SelectedPaymentType_SettlementCommand
        {
            get { return new DelegateCommand<object>(ExecSelectedPaymentType_Settlement, CanExecSelectedPaymentType_Settlement); }
        }

        private void ExecSelectedPaymentType_Settlement(object o)
        {
            GetReceivablesModel(new PageUtil { _pageIndex = Common.Constants.PageIndex, _pagesize = Common.Constants.Pagesize });
        }

        private bool CanExecSelectedPaymentType_Settlement(object o)
        {
            return true;
        }
        #endregion

        #region 选中预收款方式
        public DelegateCommand<object> SelectedPaymentType_BeforeHandCommand
        {
            get { return new DelegateCommand<object>(ExecSelectedPaymentType_BeforeHand, CanExecSelectedPaymentType_BeforeHand); }
        }

        private void ExecSelectedPaymentType_BeforeHand(object o)
        {
            GetReceivablesModel(new PageUtil { _pageIndex = Common.Constants.PageIndex, _pagesize = Common.Constants.Pagesize });
        }

        private bool CanExecSelectedPaymentType_BeforeHand(object o)
        {
            return true;
        }
        #endregion
        #region 选中支付方式
        /// <summary>
        /// Re-queries from the first page with the selected payment type, under the receivables
        /// type chosen at that time.
        /// </summary>
        public DelegateCommand<object> SelectedPaymentTypeCommand
        {
            get { return new DelegateCommand<object>(ExecSelectedPaymentType, CanExecSelectedPaymentType); }
        }

        private void ExecSelectedPaymentType(object o)
        {
            GetReceivablesModel(new PageUtil { _pageIndex = Common.Constants.PageIndex, _pagesize = Common.Constants.Pagesize });

        }

        private bool CanExecSelectedPaymentType(object o)
        {
            return true;
        }
        #endregion

        #region 查询命令
        /// <summary>
        /// Runs the current filters from the first page; this is the path that uses BeginDate and
        /// EndDate when the user has set them.
        /// </summary>
        public DelegateCommand QueryCommand
        {
            get { return new DelegateCommand(ExecQuery, CanExecQuery); }
        }

        private void ExecQuery()
        {
            GetReceivablesModel(new PageUtil { _pageIndex = Common.Constants.PageIndex, _pagesize = Common.Constants.Pagesize });
        }

        private bool CanExecQuery()
        {
            return true;
        }
        #endregion

        #region 分页查询
        /// <summary>
        /// The command parameter is the requested page index, and it must be a boxed int: the cast
        /// throws InvalidCastException for any other type or for null.
        /// </summary>
        public DelegateCommand<object> PageChangedCommand
        {
            get { return new DelegateCommand<object>(ExecPageChanged, CanExecPageChanged); }
        }

        private void ExecPageChanged(object o)
        {
            int pageIndex = (int)o;
            GetReceivablesModel(new PageUtil { _pageIndex = pageIndex, _pagesize = Common.Constants.Pagesize });
        }

        private bool CanExecPageChanged(object o)
        {
            return true;
        }
        #endregion

        #region 导出
        /// <summary>
        /// 导出
        /// </summary>
        public DelegateCommand<object> ExportCommand
        {
            // Export re-queries with the current condition instead of taking rows from the page on
            // screen.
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
        /// 导出execl
        /// </summary>
        private void ExportData()
        {
            // The helper is typed to THUnitAccount rows held in a List, matching what
            // CreateExportDataSoure returns.
            ExportToExcelByNPOI<THUnitAccount, List<THUnitAccount>> excelHelper = new ExportToExcelByNPOI<THUnitAccount, List<THUnitAccount>>();
            // If SetSavePath returns false, nothing is queried or written.
            if (excelHelper.SetSavePath("中介账务查询"))
            {
                // The data, the header map and the value converter must all be set before
                // GenerateExcel is called.
                excelHelper.dataToExport = CreateExportDataSoure();
                excelHelper.customExportData = CreateDic();
                excelHelper.GenerateExcel(DataTransformFunc);            
            }
        }

        /// <summary>
        /// Called by the Excel helper with a field path and its value. Only the settle flag is
        /// changed; all other values pass through as they are.
        /// </summary>
        private object DataTransformFunc(string name, object value)
        {
            object result = null;
            switch (name)
            {
                case "_uMedRakeBack._is_settle":
                    // The value is unboxed as short, so a null or any other boxed type throws
                    // here. 1 becomes "已审核" and every other number becomes "未审核".
                    if ((short)value == 1)
                    {
                        result = "已审核";
                    }
                    else
                    {
                        result = "未审核";
                    }
                    break;
                default:
                    result = value;
                    break;
            }
            return result;
        }

        /// <summary>
        /// 创建导出用的标题行
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, string> CreateDic()
        {
            // Maps field paths of THUnitAccount to column headers. A dictionary cannot hold the
            // same key twice, so the second column built from _business_detail uses the
            // "@"-prefixed key; how that prefix is read is up to the helper.
            return new Dictionary<string, string>
            {
                
                {"_time","收款时间"},
            {"_source","中介名称"},
            {"_business_detail","收款类型"},
            {"@_business_detail","支付方式"},
            {"_money","金额"},
            {"_creater","操作员"}
            };
        }

        /// <summary>
        /// 创建导出的数据集
        /// </summary>
        /// <returns></returns>
        private List<THUnitAccount> CreateExportDataSoure()
        {
            // The stored condition from the last query is sent with a null page instead of a
            // PageUtil. The result also replaces ReceivablesModel, so the bound page changes to
            // match what was exported.
            ReceivablesModel = HotelConnect.SearchMediAccountByMediNamePage(_thUnitAccount, null);
            // The rows are copied into a new List because the helper's data type is
            // List<THUnitAccount>.
            return ReceivablesModel.List.ToList();
        }
        #endregion
        #endregion

    }
}
