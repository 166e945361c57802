/*
 * Lists member-card consumption records with filters, and lets the user reprint a recharge slip,
 * reverse a recharge, or export the results to Excel. Changing the project or date-range selection
 * calls ExcuteSearchCommand right away, while the card-number, name and member-type filters only
 * take effect on the next search. Each query runs on a background loader: IsBusy is set before it
 * starts and cleared in the completion callback, and the result replaces Page and
 * TMemberCardConsumes. The tuMember field keeps the criteria of the latest query, and the export
 * repeats that query without paging.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using Common;
using Common.Command;
using Common.ViewModelBase;
using Microsoft.Practices.Prism.Commands;
using Model;

using Model.Member;
using Model.MemberService;
using Model.UserModels;
using Model.HotelService;
using Model.UserService;
using Model.ServiceConnect;
using Common.Event;
using Common.Utils;
using Common.ShowWindow;
using PrintDocument;
using PrintDocument.PrintModel;

namespace MemberManagement.ViewModel
{
    /// <summary>
    /// 刷卡消费查询
    /// </summary>
    public class MemberCardConsumeVm : BaseViewModel
    {
        #region  属性定义

        /// <summary>
        /// Filled on first read of ProjectList, and the selected entry's ProjectType is passed into
        /// every query as the project filter.
        /// </summary>
        private ObservableCollection<ProjectModel> _projectList;
        private bool _isRef;
        private ProjectModel _selectProject;

        private ObservableCollection<OrderInquiryDate> orderdateList;
        private OrderInquiryDate _selectOrderDate;

        private DateTime? _beginDate;
        private DateTime? _endDate;

        private string _name;
        private string _cardNo;

        /// <summary>
        /// The selected member type; its _type_code becomes the query's _member_type.
        /// </summary>
        private TUMemberType _tuMemberType;

        private ObservableCollection<TUMemberType> _tuMemberTypeObc;

        /// <summary>
        /// Holds the latest paged result; TMemberCardConsumes is set from its List after each
        /// query.
        /// </summary>
        private DataPage<TMemberCardConsume> _page;
        private ObservableCollection<TMemberCardConsume> _tMemberCardConsumeObc;
        #endregion

        #region 公共方法

        /// <summary>
        /// 构造方法
        /// </summary>
        public MemberCardConsumeVm()
        {
            DisPlayName = "会员卡消费查询";
            // Only loads the member-type list; the first records query is started by the project
            // and date selections.
            Refresh();
        }

        /// <summary>
        /// 数据初始化
        /// </summary>
        public void Refresh()
        {
            // IsBusy stays true until the completion callback runs, whether or not the member-type
            // lookup returns rows.
            this.IsBusy = true;
            AsyncLoadData asyncData = new AsyncLoadData();
            asyncData.LoadData(() =>
            {
                //会员类型
                TuMemberTypeObc = UserConnect.SearchUMemberType(new TUMemberType());
                // The added entry at index 0 uses Constants.Ordertype7 as its name and becomes the
                // default selection.
                TuMemberTypeObc.Insert(0, new TUMemberType { _type_code = "", _type_name = Constants.Ordertype7 });

                if (TuMemberTypeObc.Any())
                {
                    // Always true after the insert above, so the added entry is always selected.
                    TuMemberType = TuMemberTypeObc[0];
                }
            }, () =>
            {
                this.IsBusy = false;
            });
        }

        /// <summary>
        /// 查找条件为 ‘营业项目’变化时
        /// </summary>
        public void FifterProjectName()
        {
            // Runs the same query as a project change, using the current filter properties.
            ExcuteSearchCommand();
        }
        #region 重印
        /// <summary>
        /// Rebuilds and prints a recharge slip for a consumption row whose project name contains
        /// "充值"; any other row is ignored with no message.
        /// </summary>
        public void RePrintRechargeList(TMemberCardConsume obj) {
            if (obj._project_name.Contains("充值")) {
                HUser user = Common.User.GetUser();
                THHotel hotel = Common.User.GetHotel();
                string dateTime = DateTime.Now.ToString();
                string orderno = obj._order_no;
                List<long> idList=new List<long>();
                // All unit-account rows for the order supply the amounts, the record ids and the
                // payment mode.
                ObservableCollection<THUnitAccount> unitAccounts = HotelConnect.SearchHUnitAccount(new THUnitAccount() { _order_no = orderno });
                string rechargeMoney="0";
                string giftMoney="0";
                string overage = "0";
                long rechargeId=0;
                long SendId=0;
                string paymode=null;
                if (unitAccounts.Count>0) {
                    // The first row with either recharge business type supplies the recharge
                    // amount, and 0 is used when there is none.
                    float? start=unitAccounts.Where(x=>x._business_type=="YW-CZ-SR-XJ"||
                    x._business_type=="YW-CZ-SR-YHK"
                    ).Select(x=>x._money).FirstOrDefault() ?? 0;
                    rechargeMoney = start.ToString();//充值金额
                    // The first gift-type row supplies the gift amount, otherwise "0". For
                    // example, rows [YW-CZ-SR-XJ 500 id 11, YW-CZ-SR-ZS 50 id 12] give "500" and
                    // "50".
                    giftMoney = unitAccounts.Where(x => x._business_type == "YW-CZ-SR-ZS").Count() > 0 ? unitAccounts.Where(x => x._business_type == "YW-CZ-SR-ZS").FirstOrDefault()._money.ToString() : "0";//赠送金额
                    // When a record type is absent its id becomes -1. The ids are always added in
                    // recharge-then-gift order, so the example above gives [11, 12] and a recharge
                    // with no gift gives [11, -1].
                    rechargeId = unitAccounts.Where(x => x._business_type == "YW-CZ-SR-XJ" || x._business_type == "YW-CZ-SR-YHK").Select(x => x._id).FirstOrDefault() ?? -1;
                    SendId = unitAccounts.Where(x => x._business_type == "YW-CZ-SR-ZS").Count() > 0 ? unitAccounts.Where(x => x._business_type == "YW-CZ-SR-ZS").FirstOrDefault()._id.Value : -1;//赠送id
                    idList.Add(rechargeId);
                    idList.Add(SendId);
                    // The payment mode is read from the first account row only. When that row has
                    // any other business type, paymode stays null.
                    if (unitAccounts[0]._business_type == "YW-CZ-SR-XJ") {
                        paymode = "现金充值";
                    }
                   
                    else if (unitAccounts[0]._business_type == "YW-CZ-SR-YHK") {
                        paymode = "银行卡充值";
                    }
                }
                // The balance comes from the member's current record, not from the time of the
                // recharge, so a reprint shows today's balance.
                ObservableCollection<TUMember> memberResult = UserConnect.SearchUMember(new TUMember() { _card_no = obj._card_no });
                if (memberResult.Count>0) {
                    overage = memberResult.FirstOrDefault()._overage.ToString();
                }
                VipRechargePrintModel vipRechargePrint = new VipRechargePrintModel
                {
                    InvoiceName = "会员卡充值单",
                    HotelName = hotel._name,
                    PrintTime = dateTime,
                    InvoiceNo = SerialNoConnect.GetBillNo("HYCZD"),
                    LogoSourceA4 = CommonFun.GetHotelLogo(),
                    SoftOpeningSourceA4 = "/ResoureAndStyle;component/Image/softOpening.png",
                    LogoSource76 = CommonFun.GetHotelLogo(),
                    QRSource76 = CommonFun.GetHotelQR(),
                    CardID=obj._card_no,//卡号
                    Name=obj._member_name,//姓名
                    RechargeAmount=rechargeMoney,//充值金额
                    GiveAmount=giftMoney,//赠送金额
                    Balance=overage,//账户余额
                    Cashier=user._name,//收银员
                    RechargeTime=obj._consume_time.ToString(),//充值时间
                    PayName=paymode//支付方式
                };
                List<string> relatedNoList = new List<string>();
                // idList holds two entries when the order has account rows and none otherwise. The
                // ids, including any -1, are passed as strings so the print can look up related
                // records.
                if (idList.Count > 0)//根据充值ID找出关联信息
                {
                    idList.ForEach(r => { relatedNoList.Add(r.ToString()); });
                }


                // The "HYCZD" code is used both for the bill number above and as the print
                // template key here.
                CommonPrint.Print("HYCZD", relatedNoList, false, vipRechargePrint, "0", 0);
            }
        
        }
        #endregion
        /// <summary>
        /// Reverses the recharge behind a row after a balance check and a confirmation. Nothing
        /// happens when no member matches the card number.
        /// </summary>
        public void UndoCharge(TMemberCardConsume obj) {
            ObservableCollection<TUMember> members = UserConnect.SearchUMember(new TUMember() { _card_no = obj._card_no });
            if (members.Count>0) {
                float? consumeMoney = members.First()._consume_money;
                double currentCharge = 0;
                // Only positive amounts are added. For example, rows of 500, 50 and -20 give
                // currentCharge 550.
                List<THUnitAccount> unitAccounts = HotelConnect.SearchHUnitAccount(new THUnitAccount() { _order_no = obj._order_no }).ToList();
                if (unitAccounts.Count > 0)
                {
                    unitAccounts.ForEach(x =>
                    {
                        currentCharge += (double)(x._money > 0 ? x._money : 0);
                    });

                }
                // If the member's _consume_money is below the total, for example 300 against 550,
                // the reversal is refused. A null value skips the check.
                if (consumeMoney < currentCharge&&consumeMoney!=null) {
                    CustomShowMessage.ShowMessage(null, new Common.Event.EventHandlerArgs { Message = "会员卡可用余额不足,不允许撤销操作" });
                    return;
                }

                // A closed dialog returns null and is treated the same as No.
                bool? result = UMessageBox.Show(Common.Constants.TOOLTIPTITLE, "本次充值及赠送合计:" + currentCharge + ",确认要撤销吗?");
                if (result == null || result == false)
                {
                    return;
                }
                // The server returns a status string, and only an exact match with
                // Constants.SUCCESS counts as success.
                string r = HotelConnect.SaveUndoCharge(obj._order_no);
                if (r != Common.Constants.SUCCESS)
                {
                    CustomShowMessage.ShowMessage(null, new Common.Event.EventHandlerArgs { Message = "撤销充值失败" });
                }
                else {
                    CustomShowMessage.ShowMessage(null, new Common.Event.EventHandlerArgs { Message = "撤销充值成功" });
                }
                // The list is requeried after both success and failure, so it matches the server
                // state.
                ExcuteSearchCommand();
            }
        }
        #endregion

        #region 属性

        /// <summary>
        /// 营业项目列表
        /// </summary>
        public ObservableCollection<ProjectModel> ProjectList
        {
            get
            {
                // The first entry has a null ProjectType and is the default selection.
                if (_projectList == null)
                {
                    _projectList = new ObservableCollection<ProjectModel>();
                    _projectList.Add(new ProjectModel() { ProjectName = Constants.Orderdate7 ,ProjectType=null });
                    _projectList.Add(new ProjectModel() {ProjectName=Constants.PROJECTKZF,ProjectType= Constants.YYXM_JS_SK_HYK });
                    _projectList.Add(new ProjectModel() {ProjectName=Constants.PROJECTHYCZ,ProjectType= Constants.CZCODE });
                    _projectList.Add(new ProjectModel() {ProjectName=Constants.PROJECTHYXJCZ,ProjectType= Constants.YWCZCODE });
                    _projectList.Add(new ProjectModel() {ProjectName=Constants.PROJECTHYYHKCZ,ProjectType= Constants.YWCZSRYHK });
                    // Setting SelectProject here starts a search, so the first binding of
                    // ProjectList also loads the first page of records.
                    SelectProject = _projectList[0];
                }
                return _projectList;
            }
            set
            {
                _projectList = value;
                RaisePropertyChanged("ProjectList");
            }
        }

        /// <summary>
        /// 当前选中营业项目
        /// </summary>
        public ProjectModel SelectProject
        {
            get
            {
                return _selectProject;
            }
            set
            {
                _selectProject = value;
                RaisePropertyChanged("SelectProject");
                // Every assignment, including the one made while ProjectList is being built,
                // starts a query. ExcuteSearchCommand reads SelectProject.ProjectType, so a
                // selection must exist before any search.
                ExcuteSearchCommand();
            }
        }

        /// <summary>
        /// 日期列表
        /// </summary>
        public ObservableCollection<OrderInquiryDate> _OrderDateList
        {
            get
            {
                if (orderdateList == null)
                {
                    orderdateList = new ObservableCollection<OrderInquiryDate>();
                    orderdateList.Add(new OrderInquiryDate { OrderDate = Constants.Orderdate1 });
                    orderdateList.Add(new OrderInquiryDate { OrderDate = Constants.Orderdate2 });
                    orderdateList.Add(new OrderInquiryDate { OrderDate = Constants.Orderdate3 });
                    orderdateList.Add(new OrderInquiryDate { OrderDate = Constants.Orderdate4 });
                    orderdateList.Add(new OrderInquiryDate { OrderDate = Constants.Orderdate5 });
                    orderdateList.Add(new OrderInquiryDate { OrderDate = Constants.Orderdate6 });
                    orderdateList.Add(new OrderInquiryDate { OrderDate = Constants.Orderdate7 });

                    // Selecting the first option sets the date range and starts a search when the
                    // list is first read.
                    SelectOrderDate = orderdateList[0];
                }
                return orderdateList;
            }
            set
            {
                orderdateList = value;
                RaisePropertyChanged("_OrderDateList");
            }
        }

        /// <summary>
        /// 当前选中日期
        /// </summary>
        public OrderInquiryDate SelectOrderDate
        {
            get
            {
                // Never returns null: an empty OrderInquiryDate is created on demand.
                return _selectOrderDate ?? (_selectOrderDate = new OrderInquiryDate());
            }
            set
            {
                _selectOrderDate = value;
                RaisePropertyChanged("SelectOrderDate");
                DateTime now = DateTime.Now;
                // Each option sets both ends of the range from the current time and keeps the time
                // of day. Orderdate1 to Orderdate4 go back 0, 1, 3 or 7 days and end now.
                if (SelectOrderDate.OrderDate.Equals(Constants.Orderdate1))
                {
                    BeginDate = now;
                    EndDate = now;
                }
                else if (SelectOrderDate.OrderDate.Equals(Constants.Orderdate2))
                {
                    BeginDate = now.AddDays(-1);
                    EndDate = now;
                }
                else if (SelectOrderDate.OrderDate.Equals(Constants.Orderdate3))
                {
                    BeginDate = now.AddDays(-3);
                    EndDate = now;
                }
                else if (SelectOrderDate.OrderDate.Equals(Constants.Orderdate4))
                {
                    BeginDate = now.AddDays(-7);
                    EndDate = now;
                }
                else if (SelectOrderDate.OrderDate.Equals(Constants.Orderdate5))
                {
                    // now.AddDays(-now.Day + 1) lands on the first of the current month. For
                    // example, on the 15th it subtracts 14 days.
                    BeginDate = now.AddDays(-now.Day + 1);
                    EndDate = now;
                }
                else if (SelectOrderDate.OrderDate.Equals(Constants.Orderdate6))
                {
                    // On the 15th, the start becomes the first of the current month moved back one
                    // month, and the end is now minus 15 days, the last day of the previous month.
                    BeginDate = now.AddDays(-now.Day + 1).AddMonths(-1);
                    EndDate = now.AddDays(-now.Day);
                }
                else if (SelectOrderDate.OrderDate.Equals(Constants.Orderdate7))
                {
                    // Both ends are set to null, so the query gets no begin or end time. An option
                    // matching none of the seven leaves the previous range in place.
                    BeginDate = null;
                    EndDate = null;
                }
                // Runs after the range is updated, so the query sees the new BeginDate and
                // EndDate.
                ExcuteSearchCommand();
            }
        }

        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime? BeginDate
        {
            get
            {
                return _beginDate;
            }
            set
            {
                _beginDate = value;
                RaisePropertyChanged("BeginDate");
            }
        }

        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime? EndDate
        {
            get
            {
                return _endDate;
            }
            set
            {
                _endDate = value;
                RaisePropertyChanged("EndDate");
            }
        }

        /// <summary>
        /// 姓名
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
                RaisePropertyChanged("Name");
            }
        }

        /// <summary>
        /// 会员卡号
        /// </summary>
        public string CardNo
        {
            get
            {
                return _cardNo;
            }
            set
            {
                _cardNo = value;
                RaisePropertyChanged("CardNo");
            }
        }

        /// <summary>
        /// 会员类型
        /// </summary>
        public TUMemberType TuMemberType
        {
            get
            {
                // A blank TUMemberType is returned until one is selected, so reading _type_code in
                // a query does not hit a null.
                if (_tuMemberType == null)
                {
                    _tuMemberType = new TUMemberType();
                }
                return _tuMemberType;
            }
            set
            {
                _tuMemberType = value;
                RaisePropertyChanged("TuMemberType");
            }
        }

        /// <summary>
        /// 会员类型列表
        /// </summary>
        public ObservableCollection<TUMemberType> TuMemberTypeObc
        {
            get
            {
                // Created on first read, so bindings and Refresh can use it before any data has
                // loaded.
                return _tuMemberTypeObc ??
                       (_tuMemberTypeObc = new ObservableCollection<TUMemberType>());
            }
            set
            {
                _tuMemberTypeObc = value;
                RaisePropertyChanged("TuMemberTypeObc");
            }
        }

        /// <summary>
        /// 绑定信息
        /// </summary>
        public DataPage<TMemberCardConsume> Page
        {
            get
            {
                if (_page == null)
                {
                    _page = new DataPage<TMemberCardConsume>();
                }
                return _page;
            }
            set
            {
                _page = value;
                RaisePropertyChanged("Page");
            }
        }
        public ObservableCollection<TMemberCardConsume> TMemberCardConsumes
        {
            get
            {
                if (_tMemberCardConsumeObc == null)
                {
                    _tMemberCardConsumeObc = new ObservableCollection<TMemberCardConsume>();
                }
                return _tMemberCardConsumeObc;
            }
            set
            {
                _tMemberCardConsumeObc = value;
                RaisePropertyChanged("TMemberCardConsumes");
            }
        }
        #endregion

        #region 命令

        /// <summary>
        /// 查找命令
        /// </summary>
        ICommand _searchCommand = null; public ICommand SearchCommand { get { if (_searchCommand == null) _searchCommand = new RelayCommand((object param) => { ExcuteSearchCommand(); }, (object param) => IsSearch); return _searchCommand; } }
        /// <summary>
        /// Always true, so SearchCommand is always enabled.
        /// </summary>
        public bool IsSearch { get { return true; } }
        #endregion
        /// <summary>
        /// Written by each query and read by the export, which repeats the latest criteria. Before
        /// any search it is null.
        /// </summary>
        private TUMember tuMember;
        /// <summary>
        /// 执行查询
        /// </summary>
        private void ExcuteSearchCommand()
        {
            try
            {
                IsBusy = true;
                AsyncLoadData asyncload = new AsyncLoadData();
                // The first delegate does the query; the second one clears IsBusy.
                asyncload.LoadData(() =>
                {
                    // A new criteria object is built on each run from the current filter
                    // properties. Card number and name are passed exactly as entered.
                    tuMember = new TUMember
                    {
                        _card_no = CardNo,
                        _member_type = TuMemberType._type_code,
                        _name = Name,
                        _where_begintime = BeginDate,
                        _where_endtime = EndDate,
                        _project_name = SelectProject.ProjectType
                    };
                    // The hotel code is added only when the user's code is not blank; otherwise
                    // the query has no hotel filter.
                    if (!string.IsNullOrWhiteSpace(User.GetUser()._hotel_code))
                    {
                        tuMember._hotel_code = User.GetUser()._hotel_code;
                    }
                    // Uses the default page index and size from Constants, so a new search starts
                    // from those instead of the current page.
                    Page = MemberConnect.QueryTuMembeCardConsume(tuMember, new PageUtil { _pageIndex = Constants.PageIndex, _pagesize = Constants.Pagesize });
                    TMemberCardConsumes = Page.List;
                    _isRef = true;//切换到其他页面,再次切换回来.刷新
                }, () =>
                {
                    IsBusy = false;
                });
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Builds the same criteria as ExcuteSearchCommand but takes its paging from the caller.
        /// </summary>
        public void SearchPage(int pageIndex, int pageSize)
        {
            try
            {
                IsBusy = true;
                AsyncLoadData asyncload = new AsyncLoadData();
                asyncload.LoadData(() =>
                {
                    tuMember = new TUMember
                    {
                        _card_no = CardNo,
                        _member_type = TuMemberType._type_code,
                        _name = Name,
                        _where_begintime = BeginDate,
                        _where_endtime = EndDate,
                        _project_name=SelectProject.ProjectType
                    };
                    if (!string.IsNullOrWhiteSpace(User.GetUser()._hotel_code))
                    {
                        tuMember._hotel_code = User.GetUser()._hotel_code;
                    }
                    //传入外调接口查询
                    Page = MemberConnect.QueryTuMembeCardConsume(tuMember, new PageUtil { _pageIndex = pageIndex, _pagesize = pageSize });
                    TMemberCardConsumes = Page.List;
                    _isRef = true;//切换到其他页面,再次切换回来.刷新
                }, () =>
                {
                    IsBusy = false;
                });
            }
            catch (Exception)
            {
                throw;
            }
        }


        #region 导出

        /// <summary>
        /// 导出
        /// </summary>
        public DelegateCommand<object> ExportCommand
        {
            get
            {
                // A new command object is created each time the property is read; CanExecExport
                // always allows execution.
                return new DelegateCommand<object>(ExecExport, CanExecExport);
            }
        }

        bool CanExecExport(object o)
        {
            return true;
        }

        void ExecExport(object o)
        {
            ExportData();
        }
        void ExportData()
        {
            var exporter = new ExportToExcelByNPOI<TMemberCardConsume, List<TMemberCardConsume>>();
            // Nothing is exported when this returns false.
            bool result = exporter.SetSavePath("卡消费查询");
            if (result)
            {
                exporter.dataToExport = CreateExportDataSoure();
                exporter.customExportData = CreateDic();
                // Data rows come from CreateExportDataSoure, column headers from CreateDic, and
                // each cell value passes through DataTransformFunc.
                exporter.GenerateExcel(DataTransformFunc);
            }
        }

        private object DataTransformFunc(string name, object value)
        {
            object result = null;
            switch (name)
            {

                default:
                    // No names are matched, so every value is exported unchanged.
                    result = value;
                    break;
            }
            return result;
        }

        Dictionary<string, string> CreateDic()
        {
            // Maps property names to column headers; the set and order of entries decide which
            // fields become columns.
            return new Dictionary<string, string>()
            {
                {"_consume_time","消费时间"},
                {"_card_no","会员卡号"},
                {"_member_type_code","会员类型"},
                {"_member_name","会员姓名"},
                {"_order_no","订单号"},
                {"_consume_name","客人姓名"},
                {"_project_name","营业项目"},
                {"_money","金额"}
            };
        }


        private List<TMemberCardConsume> CreateExportDataSoure()
        {
            // Passing null paging requests every row that matches the latest query's criteria, not
            // just the page on screen.
            return MemberConnect.QueryTuMembeCardConsume(tuMember, null).List.ToList();
        }
        #endregion
    }
}
