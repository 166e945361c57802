/*
 * Drives a shift accounts query screen. Refresh fills three option lists with THShift items whose
 * _creator text is both the display label and the branch key, then picks the defaults. A query
 * runs through AsyncLoadData with IsBusy raised while it works. It builds a THAccounts filter in
 * the shared field uo from the selections and text filters, then calls one of three HotelConnect
 * paged searches chosen by the grouping label. Results go to ThAccountsList, BusinessSummaryList
 * or OrderSummaryList, along with TotalRows. The two detail methods reuse the filter that the last
 * query left in uo, so a query must run before them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Common.Command;
using Common.Event;
using Common.ViewModelBase;
using GalaSoft.MvvmLight;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using Model;
using Model.HotelModels;
using Model.HotelService;
using Model.MemberService;
using Model.ServiceConnect;
using Model.UserModels;
using Common;
using System.Windows.Input;
using System.Windows;
using PageUtil = Model.HotelService.PageUtil;
using TUMember = Model.UserService.TUMember;

namespace Reception.ViewModel
{
    /// <summary>
    /// 班次查询ViewModel
    /// </summary>
    public class ShiftAccountsQueryVm : BaseViewModel
    {

        /// <summary>
        /// Unity容器
        /// </summary>
        private IUnityContainer _unity;

        /// <summary>
        /// 区域管理器
        /// </summary>
        private IRegionManager _region;

        #region 交班账务查询
        /// <summary>
        /// 列出流水查询条件
        /// </summary>
        private THAccounts uo;

        /// <summary>
        /// 列出班次流水数
        /// </summary>
        private int u_count;

        /// <summary>
        /// 查询命令
        /// </summary>
        private RelayCommand _queryCommand;

        /// <summary>
        /// 清除命令
        /// </summary>
        private RelayCommand _cleanCommand;
        #endregion
        /// <summary>
        /// Stores the container and region manager and calls Refresh straight away, so the option
        /// lists and default selections exist once the view model is built. Refresh makes
        /// synchronous HotelConnect calls, so construction waits on them.
        /// </summary>
        public ShiftAccountsQueryVm(IUnityContainer unity, IRegionManager region)
        {
            DisPlayName = "交班账务查询";
            _unity = unity;
            _region = region;
            Refresh();
        }

        /// <summary>
        /// 初始化交班账务查询条件
        /// </summary>
        public void Refresh()
        {
            try
            {
                // Clearing first stops repeated calls from adding duplicate options; the
                // selections set below then point at the new items.
                ShiftList.Clear();
                TypeList.Clear();
                ByList.Clear();
                // Number of the current shift, used as the _no of the "本班" option.
                var no = HotelConnect.SearchHShiftNo();
                // Searches shifts filtered by _whether = 1. The first match gives the number for
                // the "上班" option; with no match it uses "0", so that option still has a number to
                // query by.
                var theShift = new THShift()
                {
                    _whether=1
                };
                var theShifts = HotelConnect.SearchHShift(theShift);
                string shiftNo = "0";
                if (theShifts.Count > 0)
                {
                    shiftNo = theShifts[0]._no;
                }
                // Only _creator and _no are filled: _creator is the label the queries compare
                // against, and _no is the shift number they put into _class_no.
                ShiftList.Add(new THShift() { _creator = "上班",_no = shiftNo});
                ShiftList.Add(new THShift() { _creator = "本班", _no = no });
                // The defaults are the current shift, the "权责" report type and grouping by "营业项目".
                // The queries compare labels with Equals, so these literals must match the ones
                // used there exactly.
                this.SelectShift = ShiftList.FirstOrDefault(x => x._creator == "本班");
                // Report types are label-only items; only "收付" changes the filter, by setting
                // _received to "1".
                TypeList.Add(new THShift() { _creator = "权责"});
                TypeList.Add(new THShift() { _creator = "收付" });
                this.SelectType = TypeList.FirstOrDefault(x => x._creator == "权责");
                // Grouping choices; each label selects one of the three query branches, and a
                // label that matches none of them sends no query.
                ByList.Add(new THShift() { _creator = "消费时间"});
                ByList.Add(new THShift() { _creator = "营业项目" });
                ByList.Add(new THShift() { _creator = "订单" });
                this.SelectBy = ByList.FirstOrDefault(x => x._creator == "营业项目");
            }
            catch (Exception ex)
            {
                // Failures are only written to the console, so the lists may be left partly filled
                // and the defaults unset; the Select getters then return empty THShift items.
                Console.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// 根据营业点查询收款账务
        /// </summary>
        /// <param name="no">班次</param>
        /// <param name="type">报表类型</param>
        /// <param name="by">方式</param>
        /// <param name="shift">交班</param>
        /// <param name="pagesize">每页显示记录数</param>
        /// <param name="pageindex">当前页码</param>

        public void QueryBybusiness(THShift no,THShift type,THShift by,THShift shift,int pagesize,int pageindex)
        {
            // Works like QueryCom, but the caller passes the shift, type and grouping items and
            // the page position directly instead of using the bound selections. Unlike QueryCom,
            // it applies the date range, name and room filters to every grouping.
            try
            {
                // IsBusy stays true until the completion delegate, passed second to LoadData,
                // resets it.
                IsBusy = true;
                AsyncLoadData load = new AsyncLoadData();
                load.LoadData(() =>
                {
                   
                    // A fresh filter replaces uo, so later detail calls see these filters; both
                    // date bounds are copied even when they are null.
                    uo = new THAccounts();
                    uo._consume_time = this.BeginDateTime;
                    uo._consume_time2 = this.EndDateTime;
                    if (!string.IsNullOrWhiteSpace(this.Name))
                    {
                        uo._name = this.Name;
                    }
                    if (!string.IsNullOrWhiteSpace(this.Roomn))
                    {
                        uo._room_no = this.Roomn;
                    }

                    // Whichever grouping branch runs below overwrites this _class_no with its own
                    // shift or range.
                    if (!string.IsNullOrEmpty(this.ClassName))
                    {
                        uo._class_no = this.ClassName;
                    }
                    // type._creator must be non-null. "收付" marks the filter with _received = "1";
                    // any other label leaves _received unset.
                    if (type._creator.Equals("收付"))
                    {
                        uo._received = "1";
                    }
                    // Time grouping sets _by_time = "1" and uses a single shift: ClassName if it
                    // is not blank, else the shift passed in. For example, a ClassName of "  "
                    // falls back to no._no.
                    if (by._creator.Equals("消费时间"))
                    {
                        uo._by_time = "1";
                        if (!string.IsNullOrWhiteSpace(ClassName))
                        {
                            uo._class_no = ClassName;
                        }
                        else
                        {
                            uo._class_no = no._no;
                        }
                        
                        // Each branch returns right after storing its page, so a query changes at
                        // most one of the three result lists.
                        Page = HotelConnect.QueryHAccountsPage(uo, new PageUtil()
                        {
                            _pageIndex = pageindex,
                            _pagesize = pagesize

                        });
                        // Replacing the collection rather than refilling it raises a property
                        // change, so bound grids pick up the new rows.
                        ThAccountsList = Page.List;
                        TotalRows = Page.PageUtilAcc._totalCount;
                        return;
                    }

                    // Business grouping queries a shift range, with _class_no as the start and
                    // _no_for_team as the end. The typed range is used only when both ends are
                    // non-blank. With Begin "A" and End empty, both ends become no._no, a
                    // one-shift range.
                    if (by._creator.Equals("营业项目"))
                    {
                        if (!string.IsNullOrWhiteSpace(ClassNameBegin)
                            && !string.IsNullOrWhiteSpace(ClassNameEnd))
                        {
                            uo._class_no = ClassNameBegin;
                            uo._no_for_team = ClassNameEnd;
                        }
                        else
                        {
                            uo._class_no = no._no;
                            uo._no_for_team = no._no;
                        }
                        PageByBusiness = HotelConnect.QueryHAccountsByBusinessTypePage(uo,
                            new PageUtil()
                            {
                                _pageIndex = pageindex,
                                _pagesize = pagesize
                            });
                        // TotalRows reflects whichever grouping ran last, for the pager.
                        BusinessSummaryList = PageByBusiness.List;
                        TotalRows = PageByBusiness.PageUtilAcc._totalCount;  
                        return;
                    }
                    // Order grouping uses the same range rule as business grouping, with a
                    // different service call and result list.
                    if (by._creator.Equals("订单"))  
                    {
                        if (!string.IsNullOrWhiteSpace(ClassNameBegin)
                            && !string.IsNullOrWhiteSpace(ClassNameEnd))
                        {
                            uo._class_no = ClassNameBegin;
                            uo._no_for_team = ClassNameEnd;
                        }
                        else
                        {
                            uo._class_no = no._no;
                            uo._no_for_team = no._no;
                        }
                        PageByOrder = HotelConnect.QueryHAccountsByOrderPage(uo,
                            new PageUtil()
                            {
                                _pageIndex = pageindex,
                                _pagesize = pagesize
                            });
                        OrderSummaryList = PageByOrder.List;
                        TotalRows = PageByOrder.PageUtilAcc._totalCount;  
                    }
                }, () =>
                {
                    // Runs when loading ends and clears the busy state.
                    IsBusy = false;
                });
            }
            catch (Exception ex)
            {
                // The user sees the generic Constants.EXCEPTION message; the exception text goes
                // only to the console.
                Console.WriteLine(ex.Message);
                CustomShowMessage.ShowMessage(null,
                    new EventHandlerArgs { Message = Constants.EXCEPTION });
            }
        }

        /// <summary>
        /// 业务点账务明细
        /// </summary>
        /// <param name="businessType">营业项目</param>
        /// <param name="shiftNo">班次</param>
        public void QueryHAccountsDetailByBusiness(string businessType, string shiftNo)
        {
            // Reuses uo from the last query, which is null until QueryCom or QueryBybusiness has
            // run. The business type and shift passed in narrow the filter to one business type
            // within one shift.
            uo._business_type = businessType;
            uo._class_no = shiftNo;
            // Clearing the range end turns the filter from a shift range into the single shift in
            // _class_no. Other filters left by the query, such as dates or _received, stay in
            // force.
            if (uo._no_for_team != null)
            {
                uo._no_for_team = null;
            }
            // Types containing the "YW-CZ-SR" marker are read as member-card consumption from
            // MemberConnect, keyed by project name and shift rather than by uo. Other types come
            // from HotelConnect using uo, with a null PageUtil.
            if (businessType.Contains("YW-CZ-SR"))
            {
                var thUser = new TUMember();
                thUser._project_name = businessType;
                thUser._classNo = shiftNo;

                // The hotel code is added only when the current user has a non-blank one.
                if (!string.IsNullOrWhiteSpace(User.GetUser()._hotel_code))
                {
                    thUser._hotel_code = User.GetUser()._hotel_code;
                }
                TMemberCardConsumes = MemberConnect.QueryTuMembeCardConsume(thUser, null).List;
            }
            else
            {
                Page = HotelConnect.QueryHAccountsPage(uo, null);
            }
            // Results attach to the currently selected summary row, found with IndexOf. If
            // BusinessSummary is not in the list (index -1), the rows stay in TMemberCardConsumes
            // or Page and no row shows them.
            var index = BusinessSummaryList.IndexOf(BusinessSummary);
            if (index > -1)
            {
                // The Select and Show flags are set as opposite pairs, so the row shows either the
                // member-card detail or the ordinary account detail, never both.
                if (businessType.Contains("YW-CZ-SR"))
                {
                    BusinessSummaryList[index].TMemberCardConsumes = TMemberCardConsumes;
                    BusinessSummaryList[index].SelectHyk = true;
                    BusinessSummaryList[index].ShowHyk = Visibility.Visible;
                    BusinessSummaryList[index].SelectNotHyk = false;
                    BusinessSummaryList[index].ShowNotHyk = Visibility.Collapsed;
                }
                else
                {
                    BusinessSummaryList[index].AccountDetailList = Page.List;
                    BusinessSummaryList[index].SelectHyk = false;
                    BusinessSummaryList[index].ShowHyk = Visibility.Collapsed;
                    BusinessSummaryList[index].SelectNotHyk = true;
                    BusinessSummaryList[index].ShowNotHyk = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// 订单账务明细
        /// </summary>
        /// <param name="orderNo">订单号</param>
        public void QueryHAccountsDetailByOrder(string orderNo)
        {
            // Needs uo from an earlier query, like the business detail. The order number stays in
            // uo until the next query replaces it, so a later business detail call also carries
            // it.
            uo._no = orderNo;
            if (uo._no_for_team != null)
            {
                uo._no_for_team = null;
            }
            // Unlike the business detail, this request is paged with Constants.PageIndex and
            // Constants.Pagesize, so only that page of the order's accounts is attached.
            Page = HotelConnect.QueryHAccountsPage(uo, new PageUtil()
            {
                _pageIndex = Constants.PageIndex,
                _pagesize = Constants.Pagesize

            });
            // Rows are attached to the selected OrderSummary only when it is found in
            // OrderSummaryList.
            var index = OrderSummaryList.IndexOf(OrderSummary);
            if (index > -1)
            {
                OrderSummaryList[index].AccountDetailList = Page.List;
            }
        }


        /// <summary>
        /// 查询命令
        /// </summary>
        public ICommand QueryCommand
        {
            // The command is created on first access and then cached; its parameter is ignored.
            get { return _queryCommand ?? (_queryCommand = new RelayCommand(p => QueryCom())); }
        }

        /// <summary>
        /// 查询
        /// </summary>
        private void QueryCom()
        {
            // Same busy handling as QueryBybusiness, but there is no try/catch around the load
            // here.
            IsBusy = true;
            AsyncLoadData load = new AsyncLoadData();
            load.LoadData(() =>
            {
                // An empty name or room becomes null, which raises a property change.
                // Whitespace-only text is kept. Only the time and order branches copy these values
                // into the filter.
                if (string.IsNullOrEmpty(this.Name))
                {
                    this.Name = null;
                }
                if (string.IsNullOrEmpty(this.Roomn))
                {
                    this.Roomn = null;
                }
                // thAccount and uo are the same object, so every field set below is what the
                // detail methods later reuse.
                var thAccount = uo = new THAccounts();
                // _class_no starts as the selected shift's number, and ClassName replaces it when
                // not empty; only the time branch keeps that value. Selections are compared with
                // _creator.Equals, so each one must carry a label, as the items from Refresh do.
                thAccount._class_no = SelectShift._no;
                if (!string.IsNullOrEmpty(this.ClassName))
                {
                    thAccount._class_no = this.ClassName;
                }
                if (SelectType._creator.Equals("收付"))
                {
                    thAccount._received = "1";
                }

                // The time branch is the only one that applies the date range, and it passes null
                // for paging.
                if (SelectBy._creator.Equals("消费时间"))
                {
                    thAccount._consume_time = this.BeginDateTime;
                    thAccount._consume_time2 = this.EndDateTime;
                    thAccount._name = this.Name;
                    thAccount._room_no = this.Roomn;
                    thAccount._by_time = "1";
                    Page = HotelConnect.QueryHAccountsPage(thAccount, null);
                    ThAccountsList = Page.List;
                    TotalRows = Page.PageUtilAcc._totalCount;
                    return;
                }

                // Range rule: when ClassNameBegin and ClassNameEnd are both non-blank, they give a
                // start-to-end range in _class_no and _no_for_team. Otherwise both ends are the
                // selected shift, so a SelectShift._no of "12" gives the range 12 to 12.
                if (SelectBy._creator.Equals("营业项目"))
                {
                    if (!string.IsNullOrWhiteSpace(ClassNameBegin)
                        && !string.IsNullOrWhiteSpace(ClassNameEnd))
                    {
                        thAccount._class_no = ClassNameBegin;
                        thAccount._no_for_team = ClassNameEnd;
                    }
                    else
                    {
                        thAccount._class_no = SelectShift._no;
                        thAccount._no_for_team = SelectShift._no;
                    }
                    // Only this branch of QueryCom asks for a specific page, the default Constants
                    // page.
                    PageByBusiness = HotelConnect.QueryHAccountsByBusinessTypePage(thAccount,
                        new PageUtil()
                        {
                            _pageIndex = Constants.PageIndex,
                            _pagesize = Constants.Pagesize
                        });
                    BusinessSummaryList = PageByBusiness.List;
                    TotalRows = PageByBusiness.PageUtilAcc._totalCount;  
                    return;
                }
                // Order grouping adds name and room but not the date range, and passes null for
                // paging.
                if (SelectBy._creator.Equals("订单"))
                {
                    thAccount._name = this.Name;
                    thAccount._room_no = this.Roomn;
                    if (!string.IsNullOrWhiteSpace(ClassNameBegin)
                        && !string.IsNullOrWhiteSpace(ClassNameEnd))
                    {
                        thAccount._class_no = ClassNameBegin;
                        thAccount._no_for_team = ClassNameEnd;
                    }
                    else
                    {
                        thAccount._class_no = SelectShift._no;
                        thAccount._no_for_team = SelectShift._no;
                    }
                    PageByOrder = HotelConnect.QueryHAccountsByOrderPage(thAccount, null);
                    OrderSummaryList = PageByOrder.List;
                    TotalRows = PageByOrder.PageUtilAcc._totalCount;  
                }
            }, () =>
            {
                IsBusy = false;
            });
        }

        /// <summary>
        /// 清空或重置命令
        /// </summary>
        public ICommand CleanCommand
        {
            // Created on first access and cached, like QueryCommand.
            get { return _cleanCommand ?? (_cleanCommand = new RelayCommand(p => CleanCom())); }
        }

        /// <summary>
        /// 清空
        /// </summary>
        private void CleanCom()
        {
            // Clears only the free-text and date filters; the shift, type and grouping selections
            // and the current results are kept.
            this.BeginDateTime = null;
            this.EndDateTime = null;
            this.Name = null;
            this.Roomn = null;
            ClassName = null;
            ClassNameBegin = null;
            ClassNameEnd = null;
        }

        /// <summary>
        /// 高级查询 缩放小区域 事件
        /// </summary>
        public void ButtonCollapsed()
        {
            // Same reset as CleanCom. Once the advanced area is collapsed, the filters it hid no
            // longer affect the next query.
            BeginDateTime = null;
            EndDateTime = null;
            Name = null;
            Roomn = null;
            ClassName = null;
            ClassNameBegin = null;
            ClassNameEnd = null;
        }

        private bool _isInquiry;

        /// <summary>
        /// 是否显示查询内容
        /// </summary>
        public bool IsInquiry
        {
            get { return _isInquiry; }

            set
            {
                _isInquiry = value;
                RaisePropertyChanged("IsInquiry");
            }
        }

        /// <summary>
        /// Starting text for IsRemark; changes go through the setter, which raises the
        /// notification.
        /// </summary>
        private string _isremark = "高级查询>>";

        /// <summary>
        /// 高级查询显示
        /// </summary>
        public string IsRemark
        {
            get { return _isremark; }
            set
            {
                _isremark = value;
                RaisePropertyChanged("IsRemark");
            }
        }

        /// <summary>
        /// Null means no bound. The queries copy both bounds into the filter as they are, so either
        /// may be null.
        /// </summary>
        private DateTime? _begindatetime;

        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime? BeginDateTime
        {
            get { return _begindatetime; }
            set
            {
                _begindatetime = value;
                RaisePropertyChanged("BeginDateTime");
            }
        }

        private DateTime? _enddatetime;

        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime? EndDateTime
        {
            get { return _enddatetime; }
            set
            {
                _enddatetime = value;
                RaisePropertyChanged("EndDateTime");
            }
        }

        private String _name;

        /// <summary>
        /// 姓名
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                RaisePropertyChanged("Name");
            }
        }

        private String _roomn;

        /// <summary>
        /// 房间
        /// </summary>
        public string Roomn
        {
            get { return _roomn; }
            set
            {
                _roomn = value;
                RaisePropertyChanged("Roomn");
            }
        }

        /// <summary>
        /// 班次编号
        /// </summary>
        private string _classname;

        /// <summary>
        /// 班次编码
        /// </summary>
        public string ClassName
        {
            get { return _classname; }
            set
            {
                _classname = value;
                RaisePropertyChanged("ClassName");
            }
        }
        /// <summary>
        /// 班次编号起始
        /// </summary>
        private string _classnameBegin;

        /// <summary>
        /// 班次编码起始
        /// </summary>
        public string ClassNameBegin
        {
            get { return _classnameBegin; }
            set
            {
                _classnameBegin = value;
                RaisePropertyChanged("ClassNameBegin");
            }
        }
        /// <summary>
        /// 班次编号结束
        /// </summary>
        private string _classnameEnd;

        /// <summary>
        /// 班次编码结束
        /// </summary>
        public string ClassNameEnd
        {
            get { return _classnameEnd; }
            set
            {
                _classnameEnd = value;
                RaisePropertyChanged("ClassNameEnd");
            }
        }


        /// <summary>
        /// Filled by time-grouped queries. The getter creates an empty collection on first read, so
        /// bindings never see null.
        /// </summary>
        private ObservableCollection<Accounts> _thAccounts;

        /// <summary>
        /// 流水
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
        /// Filled by member-card detail lookups; the same collection is also assigned to the
        /// selected business row.
        /// </summary>
        private ObservableCollection<TMemberCardConsume> _tMemberCardConsumeObc;

        /// <summary>
        /// 会员卡消费
        /// </summary>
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
        /// <summary>
        /// 班次列表
        /// </summary>
        private ObservableCollection<THShift> _shiftList;

        /// <summary>
        /// 班次列表
        /// </summary>
        public ObservableCollection<THShift> ShiftList
        {
            get { return _shiftList ?? (_shiftList = new ObservableCollection<THShift>()); }
            set
            {
                _shiftList = value;
                RaisePropertyChanged("ShiftList");
            }
        }
        /// <summary>
        /// 选中的班次
        /// </summary>
        private THShift _selectShift;

        /// <summary>
        /// 选中的班次
        /// </summary>
        public THShift SelectShift
        {
            // Returns a new empty THShift when nothing is selected, so reading the property
            // doesn't throw. The queries still need its _creator and _no to be set.
            get { return _selectShift ?? (_selectShift = new THShift()); }
            set
            {
                _selectShift = value;
                RaisePropertyChanged("SelectShift");
            }
        }

        /// <summary>
        /// 报表类型列表
        /// </summary>
        private ObservableCollection<THShift> _typeList;

        /// <summary>
        /// 报表类型列表
        /// </summary>
        public ObservableCollection<THShift> TypeList
        {
            // Holds the label-only report type items that Refresh adds.
            get { return _typeList ?? (_typeList = new ObservableCollection<THShift>()); }
            set
            {
                _typeList = value;
                RaisePropertyChanged("TypeList");
            }
        }

        /// <summary>
        /// 选中的报表类型
        /// </summary>
        private THShift _selectType;

        /// <summary>
        /// 选中的报表类型
        /// </summary>
        public THShift SelectType
        {
            get { return _selectType ?? (_selectType = new THShift()); }
            set
            {
                _selectType = value;
                RaisePropertyChanged("SelectType");
            }
        }

        /// <summary>
        /// 查询方式列表
        /// </summary>
        private ObservableCollection<THShift> _byList;

        /// <summary>
        /// 查询方式列表
        /// </summary>
        public ObservableCollection<THShift> ByList
        {
            // Holds the grouping items; SelectBy's label decides which query branch runs.
            get { return _byList ?? (_byList = new ObservableCollection<THShift>()); }
            set
            {
                _byList = value;
                RaisePropertyChanged("ByList");
            }
        }

        /// <summary>
        /// 选中的查询方式
        /// </summary>
        private THShift _selectBy;

        /// <summary>
        /// 选中的查询方式
        /// </summary>
        public THShift SelectBy
        {
            get { return _selectBy ?? (_selectBy = new THShift()); }
            set
            {
                _selectBy = value;
                RaisePropertyChanged("SelectBy");
            }
        }

        /// <summary>
        /// 交班账务查询结果
        /// </summary>
        private DataPage<Accounts> _page;

        /// <summary>
        /// 交班账务查询结果
        /// </summary>
        public DataPage<Accounts> Page
        {
            // Shared by the time-grouped query and both detail lookups, so each of those calls
            // replaces the others' result.
            get { return _page ?? (_page = new DataPage<Accounts>()); }
            set
            {
                _page = value;
                RaisePropertyChanged("Page");
            }
        }

        /// <summary>
        /// 营业点汇总列表
        /// </summary>
        private ObservableCollection<QueryShiftByBusinessModel> _businessSummaryList =
            new ObservableCollection<QueryShiftByBusinessModel>();

        /// <summary>
        /// 营业点汇总列表
        /// </summary>
        public ObservableCollection<QueryShiftByBusinessModel> BusinessSummaryList
        {
            // Created eagerly rather than in the getter. A query replaces the whole collection,
            // which drops any detail rows attached to the old items.
            get { return _businessSummaryList; }
            set
            {
                _businessSummaryList = value;
                RaisePropertyChanged("BusinessSummaryList");
            }
        }
        /// <summary>
        /// 具体营业点汇总
        /// </summary>
        private QueryShiftByBusinessModel _businessSummary =
            new QueryShiftByBusinessModel();

        /// <summary>
        /// 具体营业点汇总
        /// </summary>
        public QueryShiftByBusinessModel BusinessSummary
        {
            // The selected summary row; QueryHAccountsDetailByBusiness looks it up in
            // BusinessSummaryList to attach details.
            get { return _businessSummary; }
            set
            {
                _businessSummary = value;
                RaisePropertyChanged("BusinessSummary");
            }
        }

        /// <summary>
        /// 营业点结果分页
        /// </summary>
        private DataPage<QueryShiftByBusinessModel> _pageByBusiness = new DataPage<QueryShiftByBusinessModel>();

        /// <summary>
        /// 营业点结果分页
        /// </summary>
        public DataPage<QueryShiftByBusinessModel> PageByBusiness
        {
            // Last business-grouped page; its PageUtilAcc supplies TotalRows.
            get { return _pageByBusiness; }
            set
            {
                _pageByBusiness = value;
                RaisePropertyChanged("PageByBusiness");
            }
        }
        /// <summary>
        /// 订单结果分页
        /// </summary>
        private DataPage<QueryShiftByOrderModel> _pageByOrder = new DataPage<QueryShiftByOrderModel>();

        /// <summary>
        /// 订单结果分页
        /// </summary>
        public DataPage<QueryShiftByOrderModel> PageByOrder
        {
            // Last order-grouped page; its PageUtilAcc supplies TotalRows.
            get { return _pageByOrder; }
            set
            {
                _pageByOrder = value;
                RaisePropertyChanged("PageByOrder");
            }
        }
        /// <summary>
        /// 订单汇总列表
        /// </summary>
        private ObservableCollection<QueryShiftByOrderModel> _orderSummaryList =
            new ObservableCollection<QueryShiftByOrderModel>();
        /// <summary>
        /// 订单汇总列表
        /// </summary>
        public ObservableCollection<QueryShiftByOrderModel> OrderSummaryList
        {
            // Replaced as a whole by each order-grouped query, like BusinessSummaryList.
            get { return _orderSummaryList; }
            set
            {
                _orderSummaryList = value;
                RaisePropertyChanged("OrderSummaryList");
            }
        }

        /// <summary>
        /// 订单汇总
        /// </summary>
        private QueryShiftByOrderModel _orderSummary =
            new QueryShiftByOrderModel();
        /// <summary>
        /// 订单汇总
        /// </summary>
        public QueryShiftByOrderModel OrderSummary
        {
            // The selected order row that QueryHAccountsDetailByOrder fills with account details.
            get { return _orderSummary; }
            set
            {
                _orderSummary = value;
                RaisePropertyChanged("OrderSummary");
            }
        }

        private int _totalRows;

        /// <summary>
        /// 总行数
        /// </summary>
        public int TotalRows
        {
            // Count from the last query's PageUtilAcc._totalCount, whichever grouping produced it;
            // detail lookups leave it unchanged.
            get { return _totalRows; }
            set
            {
                _totalRows = value;
                RaisePropertyChanged("TotalRows");
            }
        }
    }
}
