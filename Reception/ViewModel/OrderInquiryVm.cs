/*
 * Drives the reception order inquiry screen: it fills fixed filter lists, turns the chosen order
 * type, date range, room standard and optional advanced fields into a TUOrderRela filter, and
 * loads one page of matching orders from the user service. The filter built by the latest query
 * stays in uo and is reused for spreadsheet export. For a picked order it loads related stay
 * segments, the account ledger or the check-in log on demand. It can also undo a check-out after
 * several guard checks and log it. It prints a detailed bill or a deposit slip built from service
 * lookups.
 */
using System;
using System.Collections.ObjectModel;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using Model.UserModels;
using Model.UserService;
using ServiceConnect = Model.ServiceConnect;

namespace Reception.ViewModel
{
    using Common;
    using Common.Utils;

    using PrintDocument;
    using PrintDocument.PrintModel;

    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Input;

    using Common.Command;
    using Common.Event;
    using Common.ShowWindow;

    using Model;
    using Model.HotelModels;
    using Model.HotelService;
    using Model.RoomService;
    using Common.ViewModelBase;

    using CheckInPrintModel = PrintDocument.PrintModel.CheckInPrintModel;
    using TUOrder = Model.UserService.TUOrder;
using OrderAccountsModel = Model.UserModels.AccountsOrder;

    /// <summary>
    /// The order inquiry vm.
    /// </summary>
    public class OrderInquiryVm : BaseViewModel
    {
        /// <summary>
        /// The _unity.
        /// </summary>
        private readonly IUnityContainer _unity;

        /// <summary>
        /// The _region.
        /// </summary>
        private readonly IRegionManager _region;

        /// <summary>
        /// The uo.
        /// </summary>
        TUOrderRela uo;

        #region 私有变量

        /// <summary>
        /// The _whereBeginTime.
        /// </summary>
        private DateTime _wherebegintime = DateTime.Now;

        /// <summary>
        /// The _whereEndTime.
        /// </summary>
        private DateTime _whereendtime = DateTime.Now;

        /// <summary>
        /// The _whereOutTime.
        /// </summary>
        private DateTime _whereouttime = DateTime.Now;

        /// <summary>
        /// The _clean command.
        /// </summary>
        private RelayCommand _cleanCommand;

        /// <summary>
        /// The _isenabled.
        /// </summary>
        private bool _isenabled;

        /// <summary>
        /// The _is inquiry.
        /// </summary>
        private bool _isInquiry;

        /// <summary>
        /// The _isremark.
        /// </summary>
        private string _isremark = "更多>>";

        /// <summary>
        /// The _begindatetime.
        /// </summary>
        private DateTime? _begindatetime;

        /// <summary>
        /// The _enddatetime.
        /// </summary>
        private DateTime? _enddatetime;

        /// <summary>
        /// The _name.
        /// </summary>
        private string _name;

        /// <summary>
        /// The _roomn.
        /// </summary>
        private string _roomn;

        /// <summary>
        /// The _select channel.
        /// </summary>
        private string _selectChannel;

        /// <summary>
        /// The _channel obc.
        /// </summary>
        private ObservableCollection<string> _channelObc;

        /// <summary>
        /// The _select market type.
        /// </summary>
        private string _selectMarketType;

        /// <summary>
        /// The _market type.
        /// </summary>
        private ObservableCollection<string> _marketType;
        
        /// <summary>
        /// The _ standard type list.
        /// </summary>
        private ObservableCollection<OrderInquiryStandardType> _StandardTypeList;

        /// <summary>
        /// The _selectstandardtype.
        /// </summary>
        private OrderInquiryStandardType _selectstandardtype;

        /// <summary>
        ///  The _check in standard obc.
        /// </summary>
        private ObservableCollection<CheckInStandard> _checkInStandardObc;

        /// <summary>
        /// The _select check in standard.
        /// </summary>
        private CheckInStandard _selectCheckInStandard;

        /// <summary>
        /// The _page.
        /// </summary>
        private DataPage<OrderQueryModel> _page;

        /// <summary>
        /// The _orders list.
        /// </summary>
        private ObservableCollection<OrderQueryModel> _ordersList;

        /// <summary>
        /// The _select orders.
        /// </summary>
        private OrderQueryModel _selectOrders;

        /// <summary>
        /// The _ordertype list.
        /// </summary>
        private ObservableCollection<OrderInquiryType> _ordertypeList;

        /// <summary>
        /// The _select order type.
        /// </summary>
        private OrderInquiryType _selectOrderType;

        /// <summary>
        /// The _orderdate list.
        /// </summary>
        private ObservableCollection<OrderInquiryDate> _orderdateList;

        /// <summary>
        /// The _select order date.
        /// </summary>
        private OrderInquiryDate _selectOrderDate;

        /// <summary>
        /// Backing field for PrintBillEnabled; only the bill branch of QueryInfo (index 1) sets it,
        /// from the selected order's invoice state.
        /// </summary>
        private bool _PrintBillEnabled;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="OrderInquiryVm"/> class.
        /// </summary>
        /// <param name="unity">
        /// The unity.
        /// </param>
        /// <param name="region">
        /// The region.
        /// </param>
        public OrderInquiryVm(IUnityContainer unity, IRegionManager region)
        {
            // Sets the view title and keeps the injected container and region manager. Refresh
            // then fills the filter lists, but no query runs here, so OrdersList stays empty until
            // QueryBySelectOrderList is called.
            this.DisPlayName = "订单查询";
            this._unity = unity;
            this._region = region;
            this.Refresh();

        }

        #region 方法

        /// <summary>
        /// The refresh.
        /// </summary>
        public void Refresh()
        {
            // Any exception while filling the lists is written to the console and reported with
            // the generic Constants.EXCEPTION message, so it does not propagate out of the
            // constructor.
            try
            {
                // Each list is cleared before it is filled, so calling Refresh again rebuilds the
                // options instead of appending duplicates. The add order is the display order:
                // Ordertype7 comes last, and OrdertypeFJ sits between Ordertype6 and Ordertype8.
                this.OrderTypeList.Clear();
                this.OrderTypeList.Add(new OrderInquiryType { OrderType = Constants.Ordertype1 });
                this.OrderTypeList.Add(new OrderInquiryType { OrderType = Constants.Ordertype2 });
                this.OrderTypeList.Add(new OrderInquiryType { OrderType = Constants.Ordertype3 });
                this.OrderTypeList.Add(new OrderInquiryType { OrderType = Constants.Ordertype4 });
                this.OrderTypeList.Add(new OrderInquiryType { OrderType = Constants.Ordertype5 });
                this.OrderTypeList.Add(new OrderInquiryType { OrderType = Constants.Ordertype6 });
                this.OrderTypeList.Add(new OrderInquiryType { OrderType = Constants.OrdertypeFJ });
                this.OrderTypeList.Add(new OrderInquiryType { OrderType = Constants.Ordertype8 });
                this.OrderTypeList.Add(new OrderInquiryType { OrderType = Constants.Ordertype9 });
                this.OrderTypeList.Add(new OrderInquiryType { OrderType = Constants.Ordertype7 });
                // Preselects Ordertype1 by matching the constant just added; without a selection,
                // the SelectOrderType getter would fall back to an empty OrderInquiryType.
                this.SelectOrderType = this.OrderTypeList.FirstOrDefault(x => x.OrderType == Constants.Ordertype1);

                // Seven date options are offered, but only Orderdate1 to Orderdate6 have a branch
                // in QueryBySelectOrderList. Picking Orderdate7 therefore adds no out-time bound
                // even when the date filter is enabled.
                this.OrderDateList.Clear();
                this.OrderDateList.Add(new OrderInquiryDate { OrderDate = Constants.Orderdate1 });
                this.OrderDateList.Add(new OrderInquiryDate { OrderDate = Constants.Orderdate2 });
                this.OrderDateList.Add(new OrderInquiryDate { OrderDate = Constants.Orderdate3 });
                this.OrderDateList.Add(new OrderInquiryDate { OrderDate = Constants.Orderdate4 });
                this.OrderDateList.Add(new OrderInquiryDate { OrderDate = Constants.Orderdate5 });
                this.OrderDateList.Add(new OrderInquiryDate { OrderDate = Constants.Orderdate6 });
                this.OrderDateList.Add(new OrderInquiryDate { OrderDate = Constants.Orderdate7 });
                // Orderdate1 is the default date choice and matches the first branch of the date
                // block in QueryBySelectOrderList.
                this.SelectOrderDate = this.OrderDateList.FirstOrDefault(x => x.OrderDate == Constants.Orderdate1);

                this.StandardTypeList.Clear();
                // Codes 1 to 4 are passed unchanged as _standard_type when one of these entries is
                // chosen for a query.
                this.StandardTypeList.Add(new OrderInquiryStandardType { StandardCode = "1", StandardName = "全天房" });
                this.StandardTypeList.Add(new OrderInquiryStandardType { StandardCode = "2", StandardName = "钟点房" });
                this.StandardTypeList.Add(new OrderInquiryStandardType { StandardCode = "3", StandardName = "特殊房" });
                this.StandardTypeList.Add(new OrderInquiryStandardType { StandardCode = "4", StandardName = "免费房" });
                // The catch-all entry has an empty code. QueryBySelectOrderList skips
                // _standard_type for an empty code, so choosing this entry applies no
                // standard-type filter.
                this.StandardTypeList.Add(new OrderInquiryStandardType { StandardCode = "", StandardName = "全部" });
                // Defaults to the catch-all entry, found by its display name, so the first query
                // is not narrowed by room standard.
                this.SelectStandardType = this.StandardTypeList.FirstOrDefault(cc => cc.StandardName == "全部");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.EXCEPTION });
            }
        }

        /// <summary>
        /// The query by select order list.
        /// </summary>
        /// <param name="itemtype">
        /// The itemtype.
        /// </param>
        /// <param name="itemdate">
        /// The itemdate.
        /// </param>
        /// <param name="itemStandardType">
        /// The item standard type.
        /// </param>
        /// <param name="pageindex">
        /// The pageindex.
        /// </param>
        /// <param name="pagesize">
        /// The pagesize.
        /// </param>
        /// <param name="isAdvanceSearch">
        /// The is advance search.
        /// </param>
        public void QueryBySelectOrderList(OrderInquiryType itemtype, OrderInquiryDate itemdate, OrderInquiryStandardType itemStandardType, int pageindex, int pagesize, bool isAdvanceSearch=false)
        {
            // Marks the view busy; the second delegate handed to LoadData below is what sets the
            // flag back to false.
            this.IsBusy = true;
            // The filter building and the service call are not run directly in this method. They
            // are passed to AsyncLoadData as the first of two delegates, and the busy reset is the
            // second.
            var asy = new AsyncLoadData();
            asy.LoadData(
                () =>
                {
                    // A fresh filter object is created on every call, so conditions from the
                    // previous query, such as advanced fields or an invoice state, do not carry
                    // over into this one.
                    this.uo = new TUOrderRela();
                    // DateTime.Now is read once and copied into all three timestamps, so every
                    // begin, end and out bound set in this call refers to the same instant.
                    this._wherebegintime = this._whereendtime = this._whereouttime = DateTime.Now;

                    // Writes the passed choices back to the selection properties. If a caller
                    // passes items other than the current selection, for example while paging, the
                    // UI still shows what was actually queried.
                    this.SelectOrderType = itemtype;
                    this.SelectOrderDate = itemdate;
                    this.SelectStandardType = itemStandardType;
                    // Failures while building the filter or calling the service are caught here
                    // and shown as the generic message. In that case Page and OrdersList keep
                    // their previous values.
                    try
                    {

                        // The order type decides both the state filter sent to the service and
                        // IsEnabled. IsEnabled in turn gates the date-range block below, so types
                        // that set it false rely on their own fixed conditions, or on none.
                        if (itemtype.OrderType == Constants.Ordertype1)
                        {
                            // Ordertype1 filters on in-state RZZT3 only and switches the date
                            // range off.
                            this.IsEnabled = false;

                            this.uo._in_state = Constants.RZZT3;
                        }
                        else if (itemtype.OrderType == Constants.Ordertype2)
                        {
                            // Ordertype2 uses the same in-state as Ordertype1 and adds an end-time
                            // bound equal to the current moment.
                            this.IsEnabled = false;
                            this.uo._in_state = Constants.RZZT3;

                            this.uo._where_endtime = this._whereendtime;
                        }
                        else if (itemtype.OrderType == Constants.Ordertype3)
                        {
                            // Ordertype3 filters on in-state RZZT4 and pins the begin time and
                            // both out-time bounds to the same current instant. Because IsEnabled
                            // is false, the date choice cannot widen this window.
                            this.IsEnabled = false;
                            this.uo._in_state = Constants.RZZT4;
                            this.uo._where_begintime = this._wherebegintime;
                            this.uo._where_outtime = this._whereouttime;
                            this.uo._where_outtime2 = this._whereouttime;
                        }
                        else if (itemtype.OrderType == Constants.Ordertype4)
                        {
                            // Ordertype4 uses in-state RZZT4 like Ordertype3, but leaves the
                            // out-time window to the chosen date option.
                            this.IsEnabled = true;

                            this.uo._in_state = Constants.RZZT4;
                        }
                        else if (itemtype.OrderType == Constants.Ordertype5)
                        {
                            this.IsEnabled = true;

                            // Ordertype5 combines in-state RZZT5 with the chosen date window.
                            this.uo._in_state = Constants.RZZT5;
                        }
                        else if (itemtype.OrderType == Constants.Ordertype6)
                        {
                            this.IsEnabled = true;
                            // Ordertype6 filters by invoice state JZZT0 instead of in-state, with
                            // the date window enabled.
                            this.uo._invoic_state = Constants.JZZT0;
                        }
                        else if (itemtype.OrderType == Constants.OrdertypeFJ)
                        {
                            this.IsEnabled = false;
                            // OrdertypeFJ filters by invoice state JZZT2 and switches the date
                            // window off.
                            this.uo._invoic_state = Constants.JZZT2;
                        }
                        else if (itemtype.OrderType == Constants.Ordertype7)
                        {
                            // Ordertype7 sets no state field, so only the date window, the
                            // standard type and the advanced fields narrow the result.
                            this.IsEnabled = true;
                        }
                        else if (itemtype.OrderType == Constants.Ordertype8)
                        {
                            this.IsEnabled = true;
                            // Ordertype8 and Ordertype9 both require _order_type "6". They differ
                            // in which of _third_order_no and _where_condition carries "1"; the
                            // other field is set to null explicitly.
                            this.uo._order_type = "6";
                            this.uo._third_order_no = "1";
                            this.uo._where_condition = null;
                        }
                        else if (itemtype.OrderType == Constants.Ordertype9)
                        {
                            this.IsEnabled = true;
                            this.uo._order_type = "6";
                            this.uo._where_condition = "1";
                            this.uo._third_order_no = null;
                        }

                        // The date window applies only when the chosen order type enabled it. Each
                        // branch sets _where_outtime as the lower bound and _where_outtime2 as the
                        // upper bound.
                        if (this.IsEnabled)
                        {
                            if (itemdate.OrderDate == Constants.Orderdate1)
                            {
                                //今天
                                this.uo._where_outtime = this._whereouttime.AddHours(-this._whereouttime.Hour).AddMinutes(-this._whereouttime.Minute);
                                // The lower bound is the current time with its hours and minutes
                                // subtracted. The upper bound adds 24 hours minus 0.1 second to
                                // that same value, so the window spans one day starting at the
                                // lower bound.
                                this.uo._where_outtime2 = this._whereouttime.AddHours(-this._whereouttime.Hour).AddMinutes(-this._whereouttime.Minute).AddHours(24).AddSeconds(-0.1);
                            }
                            else if (itemdate.OrderDate == Constants.Orderdate2)
                            {
                                //昨天
                                this.uo._where_outtime = this._whereouttime.Date.AddDays(-1);
                                // Date.AddDays(-1) gives midnight at the start of yesterday.
                                // Today's midnight minus 0.1 second gives 23:59:59.9 yesterday,
                                // which closes the window before today begins.
                                this.uo._where_outtime2 = this._whereouttime.Date.AddSeconds(-0.1);
                            }
                            else if (itemdate.OrderDate == Constants.Orderdate3)
                            {
                                //最近3天
                                this.uo._where_outtime = this._whereouttime.AddDays(-3);
                                // Rolling three-day window from now minus 3 days up to now. The
                                // time of day is kept, so it covers exactly 72 hours.
                                this.uo._where_outtime2 = this._whereouttime;
                            }
                            else if (itemdate.OrderDate == Constants.Orderdate4)
                            {
                                //最近1周
                                this.uo._where_outtime = this._whereouttime.AddDays(-7);
                                // Same rolling form for seven days: from now minus 7 days up to
                                // now.
                                this.uo._where_outtime2 = this._whereouttime;
                            }
                            else if (itemdate.OrderDate == Constants.Orderdate5)
                            {
                                //本月
                                this.uo._where_outtime = this._whereouttime.AddDays(-this._whereouttime.Day + 1);
                                // AddDays(-Day + 1) moves to the 1st of this month at the current
                                // time of day; on the 15th it subtracts 14 days. The upper bound
                                // is now.
                                this.uo._where_outtime2 = this._whereouttime;
                            }
                            else if (itemdate.OrderDate == Constants.Orderdate6)
                            {
                                //上月
                                this.uo._where_outtime = this._whereouttime.AddDays(-this._whereouttime.Day + 1).AddMonths(-1);
                                // Moving the 1st of this month back one month gives the 1st of
                                // last month. Subtracting Day days from now gives the last day of
                                // last month; on the 15th it subtracts 15. Both bounds keep the
                                // current time of day.
                                this.uo._where_outtime2 = this._whereouttime.AddDays(-this._whereouttime.Day);
                            }
                        }
                        // 标准房型
                        if (!string.IsNullOrEmpty(itemStandardType.StandardCode))
                        {
                            // Only a non-empty code narrows by standard type; the catch-all entry,
                            // whose code is empty, leaves _standard_type unset.
                            this.uo._standard_type = itemStandardType.StandardCode;
                        }
                        //高级查询
                        if (isAdvanceSearch)
                        {
                            // Advanced fields are copied only when isAdvanceSearch is true, so
                            // values left in the form are ignored by ordinary queries.
                            this.uo._where_checkIntime = BeginDateTime;
                            this.uo._where_checkIntime2 = EndDateTime;
                            this.uo._name = Name;
                            this.uo._roomn = Roomn;
                            // The literal 全部 is the catch-all first entry of each list. It is
                            // turned into null, so no market-type, channel or check-in standard
                            // filter is sent for it.
                            this.uo._markettype = "全部".Equals(SelectMarketType) ? null : SelectMarketType;
                            this.uo._guestsource = "全部".Equals(SelectChannel) ? null : SelectChannel;
                            // The SelectCheckInStandard getter never returns null, but the
                            // StandardName of a freshly created instance can be null; such a null
                            // is passed through as it is.
                            this.uo._standard = "全部".Equals(SelectCheckInStandard.StandardName) ? null : SelectCheckInStandard.StandardName;
                        }

                        // Requests one page with the given index and size. The returned DataPage
                        // is kept for the paging controls, and its List becomes the bound order
                        // list.
                        this.Page = ServiceConnect.UserConnect.QueryAllTUOrderRelaPage(this.uo, new PageUtil { _pageIndex = pageindex, _pagesize = pagesize });

                        this.OrdersList = this.Page.List;
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.EXCEPTION });
                    }
                },

                () =>
                {
                    // The second delegate given to LoadData; it clears the busy flag set at the
                    // start of the method.
                    this.IsBusy = false;
                });

        }

        /// <summary>
        /// The query info.
        /// </summary>
        /// <param name="index">
        /// The index.
        /// </param>
        /// <param name="itemOrderRela">
        /// The item order rela.
        /// </param>
        public void QueryInfo(int index, OrderQueryModel itemOrderRela)
        {
            // The index picks which detail section to load for the clicked order. The order is
            // stored in SelectOrders first, so every branch, and the print commands later on, work
            // on it.
            this.SelectOrders = itemOrderRela;
            switch (index)
            {
                    //多段入住
                case 0:
                    // Empties the current collection, then replaces it with every relation row
                    // that shares this order's _rela_code. Paging is null, so all rows are loaded.
                    // The row whose _order_no matches is then selected.
                    this.SelectOrders.RelaOrdersList.Clear();
                    this.SelectOrders.RelaOrdersList = ServiceConnect.UserConnect.QueryAllTUOrderRelaPage(new TUOrderRela { _rela_code = this.SelectOrders._rela_code }, null).List;

                    this.SelectOrders.SelectRelaOrders =
                        this.SelectOrders.RelaOrdersList.FirstOrDefault(
                            x => x._order_no == this.SelectOrders._order_no);

                    break;

                    //账单
                case 1:
                    // Bill printing is disabled when the order's invoice state is "2" and enabled
                    // for any other value, including null.
                    if (this.SelectOrders._invoic_state=="2")
                    {
                        this.PrintBillEnabled = false;
                    }
                    else
                    {
                        this.PrintBillEnabled = true;
                    }
                    
                    // The ledger comes from GetAccounts, which chooses the account scope from the
                    // order's group marks.
                    this.SelectOrders.ThAccountsList.Clear();
                    this.SelectOrders.ThAccountsList = this.GetAccounts(this.SelectOrders);

                    break;

                    //入住日志
                case 2:
                    // Each service row is copied into a new TUCheckInLog.
                    // GetBusinesstypeByChinesse turns its business type code into a display name,
                    // and the operator (_creater) is placed in _name for display.
                    this.SelectOrders.TuCheckInLogList.Clear();
                    var tucheckinlog = new TUCheckInLog { _order_no = this.SelectOrders._order_no };
                    // The log query passes null paging, so every entry for this order number is
                    // loaded.
                    foreach (var tempitem in ServiceConnect.UserConnect.SearchUCheckInLog(tucheckinlog, null).List)
                    {
                        var itemcheckinlog = new TUCheckInLog();
                        itemcheckinlog._business_type = this.GetBusinesstypeByChinesse(tempitem._business_type);
                        itemcheckinlog._business_detail = tempitem._business_detail;
                        itemcheckinlog._create_time = tempitem._create_time;
                        itemcheckinlog._name = tempitem._creater;
                        itemcheckinlog._id = tempitem._id;
                        itemcheckinlog._ip = tempitem._ip;
                        itemcheckinlog._isChanged = tempitem._isChanged;
                        itemcheckinlog._isDeleted = tempitem._isDeleted;
                        itemcheckinlog._price = tempitem._price;
                        this.SelectOrders.TuCheckInLogList.Add(itemcheckinlog);
                    }

                    break;
            }
        }

        /// <summary>
        /// The get accounts.
        /// </summary>
        /// <param name="SelectOrders">
        /// The order query.
        /// </param>
        /// <returns>
        /// The System.Collections.ObjectModel.ObservableCollection`1[T -&gt; Model.HotelModels.Accounts].
        /// </returns>
        private ObservableCollection<Accounts> GetAccounts(OrderQueryModel SelectOrders)
        {
            // Returns the order's ledger, scoped either to the whole relation or to this order's
            // own accounts, depending on the group marks.
            ObservableCollection<Accounts> oba = new ObservableCollection<Accounts>();
            switch (SelectOrders._group_mark)
            {
                // _group_mark "1" returns all accounts under the relation code.
                case "1":
                    oba = ServiceConnect.HotelConnect.SearchHAccountsAndBalance(new THAccounts { _rela_code = SelectOrders._rela_code }, "#").List;
                    break;

                case "2":
                    // For _group_mark "2", the row with _main_mark "1" sees the whole relation.
                    // Any other member sees only accounts whose _no is its own order number within
                    // that relation.
                    if (SelectOrders._main_mark == "1")
                    {
                        oba = ServiceConnect.HotelConnect.SearchHAccountsAndBalance(new THAccounts { _rela_code = SelectOrders._rela_code }, "#").List;
                    }
                    else
                    {
                        oba = ServiceConnect.HotelConnect.SearchHAccountsAndBalance(new THAccounts { _no = SelectOrders.UOrder._order_no, _rela_code = SelectOrders._rela_code }, "#").List;
                    }
                    break;

                default:
                    // Any other mark, null included, narrows to the order's own accounts with the
                    // same query used for a non-main group member.
                    oba = ServiceConnect.HotelConnect.SearchHAccountsAndBalance(new THAccounts { _no = SelectOrders.UOrder._order_no, _rela_code = SelectOrders._rela_code }, "#").List;
                    break;
            }

            return oba;
        }

        /// <summary>
        /// 转换业务编码 
        /// </summary>
        /// <param name="smallbusinesstype">业务编码</param>
        public string GetBusinesstypeByChinesse(string smallbusinesstype)
        {
            // Maps a log business-type code to an enum member name via ToString, so the display
            // text is the member's identifier. The prefix Y1 to Y9 picks the enum and the suffix
            // picks the member.
            string str = string.Empty;
            switch (smallbusinesstype)
            {
                // Y1 codes map to YdddLog members.
                case "Y1-1":
                    str = Constants.YdddLog.新增预定.ToString();
                    break;
                case "Y1-2":
                    str = Constants.YdddLog.取消预定.ToString();
                    break;
                case "Y1-3":
                    str = Constants.YdddLog.预定修改.ToString();
                    break;
                case "Y1-4":
                    str = Constants.YdddLog.改房.ToString();
                    break;
                case "Y1-5":
                    str = Constants.YdddLog.转团队.ToString();
                    break;
                case "Y1-6":
                    str = Constants.YdddLog.转散客.ToString();
                    break;
                case "Y1-7":
                    str = Constants.YdddLog.预定续住.ToString();
                    break;
                // Y2 codes map to Rzddlog members.
                case "Y2-0":
                    str = Constants.Rzddlog.散客开房.ToString();
                    break;
                case "Y2-1":
                    str = Constants.Rzddlog.团队开房.ToString();
                    break;
                case "Y2-2":
                    str = Constants.Rzddlog.挂账开房.ToString();
                    break;
                // Y3 codes 0 to 10 map to OrderYdLog. Y3-10 is matched as a whole string, so it
                // never collides with Y3-1.
                case "Y3-0":
                    str = Constants.OrderYdLog.散客预定.ToString();
                    break;
                case "Y3-1":
                    str = Constants.OrderYdLog.出租预台.ToString();
                    break;
                case "Y3-2":
                    str = Constants.OrderYdLog.房间预留.ToString();
                    break;
                case "Y3-3":
                    str = Constants.OrderYdLog.增加预定明细.ToString();
                    break;
                case "Y3-4":
                    str = Constants.OrderYdLog.改变数量.ToString();
                    break;
                case "Y3-5":
                    str = Constants.OrderYdLog.改变标准.ToString();
                    break;
                case "Y3-6":
                    str = Constants.OrderYdLog.改变期间.ToString();
                    break;
                case "Y3-7":
                    str = Constants.OrderYdLog.修改承诺房价.ToString();
                    break;
                case "Y3-8":
                    str = Constants.OrderYdLog.编辑预定换折.ToString();
                    break;
                case "Y3-9":
                    str = Constants.OrderYdLog.挂账开房.ToString();
                    break;
                case "Y3-10":
                    str = Constants.OrderYdLog.修改贵宾.ToString();
                    break;
                // Y4 codes map to ZwLog.
                case "Y4-0":
                    str = Constants.ZwLog.转换.ToString();
                    break;
                case "Y4-1":
                    str = Constants.ZwLog.修改转入房.ToString();
                    break;
                // Y5 codes map to TfLog.
                case "Y5-0":
                    str = Constants.TfLog.退房.ToString();
                    break;
                case "Y5-1":
                    str = Constants.TfLog.快速退房.ToString();
                    break;
                // Y6 codes map to Other.
                case "Y6-0":
                    str = Constants.Other.普通收款.ToString();
                    break;
                case "Y6-1":
                    str = Constants.Other.结账补单.ToString();
                    break;
                case "Y6-2":
                    str = Constants.Other.押金往来.ToString();
                    break;
                case "Y6-3":
                    str = Constants.Other.库存调整.ToString();
                    break;
                // Y7 codes map to MemberLog.
                case "Y7-0":
                    str = Constants.MemberLog.新建会员.ToString();
                    break;
                case "Y7-1":
                    str = Constants.MemberLog.积分兑换.ToString();
                    break;
                case "Y7-2":
                    str = Constants.MemberLog.积分清理.ToString();
                    break;
                case "Y8-0":
                    str = Constants.LdLog.续住.ToString();
                    break;
                case "Y8-1":
                    str = Constants.LdLog.离店.ToString();
                    break;
                // Y8-2 is the type that RoolBackCheckOut writes after undoing a check-out, so
                // those log entries show this member's name.
                case "Y8-2":
                    str = Constants.LdLog.撤销离店.ToString();
                    break;
                // Y9 codes map to LockLog. Case order does not matter in a switch, so listing Y9-1
                // before Y9-0 changes nothing.
                case "Y9-1":
                    str = Constants.LockLog.点击保存.ToString();
                    break;
                case "Y9-0":
                    str = Constants.LockLog.预定明细保存.ToString();
                    break;
                case "Y9-2":
                    str = Constants.LockLog.打开并点击保存.ToString();
                    break;
                case "Y9-3":
                    str = Constants.LockLog.改变预定明细保存.ToString();
                    break;
                default:
                    // Any unlisted code, null included, shows as the unknown member of YdddLog
                    // instead of failing.
                    str = Constants.YdddLog.未知.ToString();
                    break;
            }
            return str;
        }

        #endregion
        #region 命令
        /// <summary>
        /// The clean command.
        /// </summary>
        public ICommand CleanCommand
        {
            get
            {
                // Created on first access and cached, so bindings always receive the same command
                // instance.
                return this._cleanCommand ?? (this._cleanCommand = new RelayCommand(param => this.CleanCom()));
            }
        }

        /// <summary>
        /// The clean com.
        /// </summary>
        private void CleanCom()
        {
            // Resets every advanced-search field. In the lists built by this class, index 0 of the
            // channel, market-type and check-in standard lists is the 全部 entry, which the query
            // turns into no filter.
            this.BeginDateTime = null;
            this.EndDateTime = null;
            this.Name = null;
            this.Roomn = null;
            this.SelectChannel = Channel[0];
            this.SelectMarketType = MarketType[0];
            // If CheckInStandardObc was never read before, reading it here builds it through
            // GetCheckInStandardObc, which calls three services.
            this.SelectCheckInStandard = this.CheckInStandardObc[0];
        }

        /// <summary>
        /// A new DelegateCommand is returned on each read. It is always executable and prints the
        /// detailed bill for SelectOrders.
        /// </summary>
        public DelegateCommand BillPrintCommand
        {
            get { return new DelegateCommand(ExecBillPrint, CanExecBillPrint); }
        }

        private void ExecBillPrint()
        {
            // Works on whatever SelectOrders holds: the order last passed to QueryInfo, or an
            // empty model created by the getter.
            PrintMXZD(SelectOrders);
        }

        private bool CanExecBillPrint()
        {
            return true;
        }
        #endregion

        #region 撤销退房
        /// <summary>
        /// The roll back check out.
        /// </summary>
        /// <param name="obj">
        /// The obj.
        /// </param>
        public void RoolBackCheckOut(OrderRelaModel obj)
        {
            // Guards run in order, and each one shows a message and returns: missing room number,
            // room already occupied, room under maintenance or locked, order from another shift,
            // group already checked out. Only after all of them pass is the user asked to confirm.
            if (string.IsNullOrWhiteSpace(obj.RoomNumber))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "该房间号为空,不能撤销退房" });
                return;
            }

            // Any current order on the same room number means the room is occupied again, so the
            // checked-out stay cannot be restored.
            ObservableCollection<TUOrder> _otuu = ServiceConnect.UserConnect.SearchUOrder(
                    new TUOrder { _room_no = obj.RoomNumber });
            if (_otuu.Count > 0)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "该房间已住人" });
                return;
            }

            // Only the first room record is checked. State code "OO" and _lock_room 1 each block
            // the undo; when no room record exists, both checks are skipped.
            List<TRRoom> tRRooms = ServiceConnect.RoomConnect.SearchRRoom(new TRRoom { _room_no = obj.RoomNumber }).ToList();

            if (tRRooms.Count > 0)
            {
                if (tRRooms.First()._room_state_code == "OO")
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "该房是维修房" });
                    return;
                }
                if (tRRooms.First()._lock_room == 1)
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "该房是锁房" });
                    return;
                }
            }

            // Looks up shift rows with _whether 0. If at least one exists, the first row's _no
            // must equal the order's Outorder, otherwise the undo is refused as crossing shifts.
            // With no such row, the shift check is skipped.
            ObservableCollection<THShift> thifts = ServiceConnect.HotelConnect.SearchHShift(new THShift { _whether = 0 });
            if (thifts.Count > 0)
            {
                string tnu = thifts.First()._no;
                if (obj.Outorder != tnu)
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "该订单已跨班次" });
                    return;
                }
            }

            // For a group order, looks up the relation row whose order number equals the relation
            // code; in-state "4" on that row blocks the undo.
            if (obj._group_mark == "2")
            {
                ObservableCollection<TUOrderRela> tr =
                 ServiceConnect.UserConnect.SearchUOrderRela(new TUOrderRela { _rela_code = obj._rela_code, _order_no = obj._rela_code });
                if (tr.Count > 0)
                {
                    if (tr.First()._in_state == "4")
                    {
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "该订单所在团队已退团" });
                        return;
                    }
                }
            }

            // Any dialog result other than true cancels the undo.
            var message = UMessageBox.Show(Constants.TOOLTIPTITLE, "确认要撤销退房吗?");
            if (message != true)
            {
                return;
            }

            // Casts the row's UOrder to TUOrder and copies its fields into a new TUOrder that
            // takes the hotel code from the relation row. This copy is what the service receives.
            TUOrder orderOP = (TUOrder)obj.UOrder;

            Model.UserService.TUOrder _op = new Model.UserService.TUOrder
                              {
                                  _id = orderOP._id,
                                  _order_no = orderOP._order_no,
                                  _hotelcode = obj._hotelcode,
                                  _name = orderOP._name,
                                  _spell = orderOP._spell,
                                  _cred_type_code = orderOP._cred_type_code,
                                  _cred_no = orderOP._cred_no,
                                  _email = orderOP._email,
                                  _room_no = orderOP._room_no,
                                  _room_type_code = orderOP._room_type_code,
                                  _standard_type = orderOP._standard_type,
                                  _standard = orderOP._standard,
                                  _is_handprice = orderOP._is_handprice,
                                  _price = orderOP._price,
                                  _market_type = orderOP._market_type,
                                  _channel = orderOP._channel,
                                  _check_in_time = orderOP._check_in_time,
                                  _due_check_out_time = orderOP._due_check_out_time,
                                  _days = orderOP._days,
                                  _secrecy = orderOP._secrecy,
                                  _address = orderOP._address,
                                  _others = orderOP._others,
                                  _call_level = orderOP._call_level,
                                  _account_to = orderOP._account_to,
                                  _free_talk = orderOP._free_talk,
                                  _create_time = orderOP._create_time,
                                  _member_acc_no = orderOP._member_acc_no,
                                  _unit_acc_no = orderOP._unit_acc_no,
                                  _in_class_no = orderOP._in_class_no,
                                  _in_creater = orderOP._in_creater,
                                  _salesman = orderOP._salesman,
                                  _invoice_no = orderOP._invoice_no,
                                  _park_no = orderOP._park_no,
                                  _need_breakfast = orderOP._need_breakfast,
                                  _breakfast = orderOP._breakfast,
                                  _remark = orderOP._remark,
                                  _activity_code = orderOP._activity_code,
                                  _guarantee_no = orderOP._guarantee_no,
                                  _archives_no = orderOP._archives_no,
                                  _medi_code = orderOP._medi_code,
                                  _room_manage_state = orderOP._room_manage_state,
                                  _room_manage_remark = orderOP._room_manage_remark,
                                  _room_code = orderOP._room_code,
                                  _order_type = orderOP._order_type,
                                  _order_source = orderOP._order_source,
                                  _third_order_no = orderOP._third_order_no,
                                  _credit_limit = orderOP._credit_limit,
                                  _room_credit_limit = orderOP._room_credit_limit
                              };
            // The service receives the relation code, the order copy and the group mark, and
            // reports success as a bool. A false result stops before any room refresh or log
            // entry.
            var bolresult = ServiceConnect.HotelConnect.RoolBackCheckOutService(obj._rela_code, _op, obj._group_mark);

            if (!bolresult)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "撤销退房失败" });
                return;
            }
            // The room state refresh is keyed by the order's _room_code, not by the room number.
            MessageEx.RefreshRoomStateEx(_op._room_code);
            //日志
            var checklog = new TUCheckInLog();
            // The log entry records the current user's hotel code, IP and name, plus the order's
            // room, number and guest. It uses type Y8-2 under big type Y8, and its detail text
            // holds the room number and time.
            checklog._hotel_code = User.GetUser()._hotel_code;
            checklog._ip = User.GetUser()._ip;
            checklog._room_no = obj.UOrder._room_no;
            checklog._order_no = obj.UOrder._order_no;
            checklog._creater = User.GetUser()._name;
            checklog._name = obj.UOrder._name;
            checklog._business_type = "Y8-2";
            checklog._business_detail = "离店日志(撤销退房成功:/房间号:" + checklog._room_no + "/操作时间：" + DateTime.Now + ")";
            checklog._bigbusiness_type = "Y8";
            checklog._create_time = DateTime.Now;
            // Saving the log is the last step, and it runs only after a successful undo.
            ServiceConnect.UserConnect.SaveUCheckInLog(checklog);
        }

        #endregion

        #region Property

        /// <summary>
        /// 日期条件是否可用
        /// </summary>
        public bool IsEnabled
        {
            // Enables the date-range selector. QueryBySelectOrderList sets it per order type, and
            // the same flag decides whether a date window is sent.
            get
            {
                return this._isenabled;
            }
            set
            {
                this._isenabled = value;
                this.RaisePropertyChanged("IsEnabled");
            }

        }

        /// <summary>
        /// 是否查询
        /// </summary>
        public bool IsInquiry
        {
            get
            {
                return this._isInquiry;
            }
            set
            {
                this._isInquiry = value;
                this.RaisePropertyChanged("IsInquiry");
            }

        }


        /// <summary>
        /// 备注
        /// </summary>
        public string IsRemark
        {
            get
            {
                return this._isremark;
            }
            set
            {
                this._isremark = value;
                this.RaisePropertyChanged("IsRemark");
            }
        }

        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime? BeginDateTime
        {
            // Lower check-in bound, copied to _where_checkIntime only for advanced queries;
            // CleanCom resets it to null.
            get
            {
                return this._begindatetime;
            }
            set
            {
                this._begindatetime = value;
                this.RaisePropertyChanged("BeginDateTime");
            }
        }

        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime? EndDateTime
        {
            // Upper check-in bound, sent as _where_checkIntime2 together with BeginDateTime.
            get
            {
                return this._enddatetime;
            }
            set
            {
                this._enddatetime = value;
                this.RaisePropertyChanged("EndDateTime");
            }
        }

        /// <summary>
        /// 姓名
        /// </summary>
        public string Name
        {
            // Guest name, sent as _name only for advanced queries.
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
                this.RaisePropertyChanged("Name");
            }
        }

        /// <summary>
        /// 房号
        /// </summary>
        public string Roomn
        {
            // Room number, sent as _roomn only for advanced queries.
            get
            {
                return this._roomn;
            }
            set
            {
                this._roomn = value;
                this.RaisePropertyChanged("Roomn");
            }
        }

        /// <summary>
        /// 所选客源
        /// </summary>
        public string SelectChannel
        {
            // The selected channel; the 全部 entry maps to no channel filter.
            get
            {
                return this._selectChannel;
            }
            set
            {
                this._selectChannel = value;
                this.RaisePropertyChanged("SelectChannel");
            }
        }

        /// <summary>
        /// 	客源(渠道)列表
        /// </summary>
        public ObservableCollection<string> Channel
        {
            get
            {
                // Built once on first read and cached. The catch-all 全部 comes first, followed by
                // BRSK and the MarkType channel names.
                if (this._channelObc != null)
                {
                    return this._channelObc;
                }

                this._channelObc = new ObservableCollection<string>
                                       {
                                           "全部",
                                           Constants.BRSK,
                                           MarkType.华住.ToString(),
                                           MarkType.途牛.ToString(),
                                           MarkType.携程.ToString(),
                                           MarkType.艺龙.ToString(),
                                           MarkType.美团.ToString(),
                                           MarkType.华巽.ToString(),
                                           MarkType.会链.ToString()
                                       };

                // The default selection is written to the backing field, so it takes effect
                // without a change notification. Reading Channel before SelectChannel is what
                // gives SelectChannel a non-null value.
                this._selectChannel = this._channelObc[0];
                return this._channelObc;
            }
            // Assigning a new list does not reset SelectChannel; after that, Channel[0] in
            // CleanCom refers to the first item of the new list.
            set
            {
                this._channelObc = value;
                this.RaisePropertyChanged("Channel");
            }
        }

        /// <summary>
        /// 所选市场类型
        /// </summary>
        public string SelectMarketType
        {
            get
            {
                return this._selectMarketType;
            }
            set
            {
                this._selectMarketType = value;
                this.RaisePropertyChanged("SelectMarketType");
            }
        }

        /// <summary>
        /// 市场类型列表
        /// </summary>
        public ObservableCollection<string> MarketType
        {
            get
            {
                // Returns the cached list once it exists; building happens only on the first read.
                if (this._marketType != null)
                {
                    return this._marketType;
                }

                // Catch-all first, then the four market-type constants. The print methods use the
                // same constants to decide which customer field to fill.
                this._marketType = new ObservableCollection<string>
                                       {
                                           "全部",
                                           Constants.KYSK,
                                           Constants.KYHY,
                                           Constants.KYDW,
                                           Constants.KYZJ
                                       };
                // The default selection is set through the field, the same way as for Channel.
                this._selectMarketType = this._marketType[0];
                return this._marketType;
            }
            set
            {
                this._marketType = value;
                this.RaisePropertyChanged("MarketType");
            }
        }

        /// <summary>
        /// 标准房型列表
        /// </summary>
        public ObservableCollection<OrderInquiryStandardType> StandardTypeList
        {
            get
            {
                // Created empty on first access; Refresh fills it.
                return this._StandardTypeList ?? (this._StandardTypeList = new ObservableCollection<OrderInquiryStandardType>());
            }
            set
            {
                this._StandardTypeList = value;
                this.RaisePropertyChanged("StandardTypeList");
            }
        }

        /// <summary>
        /// 所选标准房型
        /// </summary>
        public OrderInquiryStandardType SelectStandardType
        {
            get
            {
                // Never returns null: an empty OrderInquiryType is created on demand, and its null
                // StandardCode means no standard-type filter.
                return this._selectstandardtype ?? (this._selectstandardtype = new OrderInquiryStandardType());
            }
            set
            {
                this._selectstandardtype = value;
                this.RaisePropertyChanged("SelectStandardType");
            }
        }

        /// <summary>
        /// 入住标准列表
        /// </summary>
        public ObservableCollection<CheckInStandard> CheckInStandardObc
        {
            get
            {
                // Built lazily on first read by GetCheckInStandardObc, which makes three service
                // calls; later reads reuse the cached list.
                return this._checkInStandardObc ?? (this._checkInStandardObc = this.GetCheckInStandardObc());
            }
            set
            {
                this._checkInStandardObc = value;
                this.RaisePropertyChanged("CheckInStandardObc");
            }
        }

        /// <summary>
        /// The get check in standard obc.
        /// </summary>
        /// <returns>
        /// The System.Collections.ObjectModel.ObservableCollection`1[T -&gt; Model.UserModels.CheckInStandard].
        /// </returns>
        private ObservableCollection<CheckInStandard> GetCheckInStandardObc()
        {
            // The catch-all 全部 entry has no code and goes first, so index 0 and the default
            // selection both mean no filter.
            var ret = new ObservableCollection<CheckInStandard>();
            ret.Add(new CheckInStandard { StandardName ="全部"});
            // Normal standards, special-room plans and hourly-room plans are fetched separately
            // and appended in that order, each mapped to a code and a name. Equal names from
            // different sources stay as separate entries.
            var standar = ServiceConnect.HotelConnect.SearchHStandard(new THStandard()).ToList();
            var special = ServiceConnect.RoomConnect.SearchRSpecialRoom(new TRSpecialRoom()).ToList();
            var hour = ServiceConnect.RoomConnect.SearchRHourRoom(new TRHourRoom()).ToList();

            standar.ForEach(
                x =>
                    {
                        ret.Add(new CheckInStandard { StandardCode = x._standard_code, StandardName = x._standard_name });
                    });
            special.ForEach(
                x =>
                    {
                        ret.Add(new CheckInStandard { StandardCode = x._plan_code, StandardName = x._planname });
                    });
            hour.ForEach(
                x =>
                    {
                        ret.Add(new CheckInStandard { StandardCode = x._z_code, StandardName = x._z_name });
                    });

            // The default selection is set through the field, so no notification is raised while
            // the list itself is still being built.
            this._selectCheckInStandard = ret[0];

            return ret;
        }

        /// <summary>
        /// 所选入住标准
        /// </summary>
        public CheckInStandard SelectCheckInStandard
        {
            get
            {
                // Falls back to an empty CheckInStandard when nothing is selected, so callers that
                // read StandardName get an object rather than null.
                return this._selectCheckInStandard ?? (this._selectCheckInStandard = new CheckInStandard());
            }
            set
            {
                this._selectCheckInStandard = value;
                this.RaisePropertyChanged("SelectCheckInStandard");
            }
        }

        /// <summary>
        /// 分页
        /// </summary>
        public DataPage<OrderQueryModel> Page
        {
            get
            {
                // Starts as an empty page so bindings have an object before the first query; each
                // query replaces it.
                return this._page ?? (this._page = new DataPage<OrderQueryModel>());
            }
            set
            {
                this._page = value;
                this.RaisePropertyChanged("Page");
            }
        }

        /// <summary>
        /// 订单列表
        /// </summary>
        public ObservableCollection<OrderQueryModel> OrdersList
        {
            get
            {
                // Each query replaces this collection with the page's list as a whole instead of
                // filling it in place.
                return this._ordersList ?? (this._ordersList = new ObservableCollection<OrderQueryModel>());
            }
            set
            {
                this._ordersList = value;
                this.RaisePropertyChanged("OrdersList");
            }
        }

        /// <summary>
        /// 所选订单
        /// </summary>
        public OrderQueryModel SelectOrders
        {
            get
            {
                // Creates an empty OrderQueryModel when nothing is selected, so reads return an
                // object rather than null.
                return this._selectOrders ?? (this._selectOrders = new OrderQueryModel());
            }
            set
            {
                this._selectOrders = value;
                this.RaisePropertyChanged("SelectOrders");
            }
        }

        /// <summary>
        /// 订单类型列表
        /// </summary>
        public ObservableCollection<OrderInquiryType> OrderTypeList
        {
            get
            {
                // Created empty on first access; Refresh fills it with the order types.
                return this._ordertypeList ?? (this._ordertypeList = new ObservableCollection<OrderInquiryType>());
            }
            set
            {
                this._ordertypeList = value;
                this.RaisePropertyChanged("OrderTypeList");
            }
        }

        /// <summary>
        /// 所选订单类型
        /// </summary>
        public OrderInquiryType SelectOrderType
        {
            get
            {
                // Falls back to an empty OrderInquiryType until Refresh or a query sets a real
                // choice.
                return this._selectOrderType ?? (this._selectOrderType = new OrderInquiryType());
            }
            set
            {
                this._selectOrderType = value;
                this.RaisePropertyChanged("SelectOrderType");
            }
        }

        /// <summary>
        /// 日期类型列表
        /// </summary>
        public ObservableCollection<OrderInquiryDate> OrderDateList
        {
            get
            {
                // Created empty on first access; Refresh fills it with the date options.
                return this._orderdateList ?? (this._orderdateList = new ObservableCollection<OrderInquiryDate>());
            }
            set
            {
                this._orderdateList = value;
                this.RaisePropertyChanged("OrderDateList");
            }
        }

        /// <summary>
        /// 所选日期类型
        /// </summary>
        public OrderInquiryDate SelectOrderDate
        {
            get
            {
                // Falls back to an empty OrderInquiryDate until Refresh or a query sets a real
                // choice.
                return this._selectOrderDate ?? (this._selectOrderDate = new OrderInquiryDate());
            }
            set
            {
                this._selectOrderDate = value;
                this.RaisePropertyChanged("SelectOrderDate");
            }
        }

        #endregion
        #region ExecPrintBill
        /// <summary>
        /// Prints the detailed bill for one order. It resolves the order's relation row and fixes
        /// the departure time by stay state. It then picks the account scope and room list from the
        /// group marks, totals the ledger rows that belong to this guest, and sends a
        /// DetailBillPrintModel to CommonPrint.
        /// </summary>
        private static void PrintMXZD(OrderQueryModel selectOrders)
        {
            // The order is typed as the account-order model. Its departure, arrival and balance
            // fields are overwritten further down before printing.
            OrderAccountsModel ao = selectOrders.UOrder;

            // th is the first relation row for this order number; htls holds every row that shares
            // its relation code.
            var th =
                        ServiceConnect.UserConnect.SearchUOrderRela(new TUOrderRela { _order_no = ao._order_no }).FirstOrDefault();
            var htls = ServiceConnect.UserConnect.SearchUOrderRela(new TUOrderRela { _rela_code = th._rela_code });
            // zd counts the rows in the relation with invoice state "2". A positive count widens
            // the account query and pulls in the accounts of orders linked to this one.
            var zd = htls.Where(x => x._invoic_state == "2").ToList().Count;
            var billTitle = "明细账单";
            string str = null;
            string publicPay = null;
            // In-state "5" is printed through TemporaryVM.PrintMXZD_Temporary, and nothing below
            // runs.
            if (th._in_state == "5")
            {
                TemporaryVM.PrintMXZD_Temporary(ao._order_no);
                return;
            }
            // The main row of a group, or any order in state "2", takes the relation row's
            // _invoic_time, or now if no row is found. Other states except "3" and "5" take
            // _out_time from the history order. State "3" keeps the planned check-out.
            if (th._group_mark == "2" && th._main_mark == "1")
            {
                TUOrderRela id = ServiceConnect.UserConnect.SearchUOrderRela(new TUOrderRela { _order_no = ao._order_no }).FirstOrDefault();
                ao._due_check_out_time = id != null ? id._invoic_time : DateTime.Now;
            }
            else if (th._in_state != "3")
            {
                if (th._in_state == "2")
                {
                    TUOrderRela id = ServiceConnect.UserConnect.SearchUOrderRela(new TUOrderRela { _order_no = ao._order_no }).FirstOrDefault();
                    ao._due_check_out_time = id != null ? id._invoic_time : DateTime.Now;
                }
                else
                {
                    TUHistoryOrder id = ServiceConnect.UserConnect.SearchUHistoryOrder(new TUHistoryOrder { _checkinno = ao._order_no }).FirstOrDefault();
                    ao._due_check_out_time = id._out_time;
                }
            }

            THHotel hh = User.GetHotel();

            HUser hu = User.GetUser();

            // Without a member account an empty TUMember is used, so the member fields further
            // down read nulls instead of running a query.
            TUMember ui;
            if (string.IsNullOrWhiteSpace(ao._member_acc_no))
            {
                ui = new TUMember();
            }
            else
            {
                ui = ServiceConnect.UserConnect.SearchUMember(new TUMember { _acc_no = ao._member_acc_no }).FirstOrDefault();
            }

            List<BillInfo> billInfoList = new List<BillInfo>();
            List<string> relatedNoList = new List<string>();

            // THA is the account query. _rela_code alone selects the whole relation, and adding
            // _no narrows it to one order.
            THAccounts THA = new THAccounts();
            string roomlist = null;
            switch (selectOrders._group_mark)
            {
                // Joint rooms use the whole relation's ledger and are labeled with the relation
                // code.
                case "1":
                    THA._rela_code = selectOrders._rela_code;
                    roomlist = "联房:" + THA._rela_code;
                    break;
                case "2":
                    // The group main row gets the team title and the relation-wide ledger. Its
                    // room list comes from the other members: state "3" rows from live orders,
                    // others from history unless invoiced. Arrival and departure come from the
                    // team record.
                    if (selectOrders._main_mark == "1")
                    {
                        billTitle = "团队明细账单";
                        THA._rela_code = selectOrders._rela_code;
                        TUTeam tt = ServiceConnect.UserConnect.SearchUTeam(new TUTeam { _rela_code = selectOrders._rela_code }).FirstOrDefault();
                        List<TUOrderRela> tup = ServiceConnect.UserConnect.SearchUOrderRela(new TUOrderRela { _rela_code = tt._rela_code }).ToList();
                        foreach (TUOrderRela iss in tup)
                        {
                            if (iss._main_mark != "1")
                            {
                                if (iss._in_state == "3")
                                {
                                    var id = ServiceConnect.UserConnect.SearchUOrder(new TUOrder { _order_no = iss._order_no }).First()._room_no;
                                    str += " " + id;
                                }
                                else if (iss._invoic_state != "2")
                                {
                                    var id = ServiceConnect.UserConnect.SearchUHistoryOrder(new TUHistoryOrder { _checkinno = iss._order_no }).First()._roomno;
                                    str += " " + id;
                                }
                            }
                        }
                        ao._check_in_time = tt._in_time;
                        ao._due_check_out_time = tt._out_time;
                    }
                    else
                    {
                        // Other group members print only their own room and their own ledger
                        // within the relation.
                        str = ao._room_no;
                        THA._no = ao._order_no;
                        THA._rela_code = selectOrders._rela_code;
                    }
                    // Both group cases are labeled with the relation code. The public payer is the
                    // name found through the team's _male_code.
                    roomlist = "团队:" + THA._rela_code;
                    publicPay = (th._group_mark == "2")
                               ? ServiceConnect.UserConnect.SearchUMaleModel(
                                   new TUMaleModel
                                   {
                                       _code =
                                           ServiceConnect.UserConnect.SearchUTeam(
                                               new TUTeam { _rela_code = th._rela_code }).First()._male_code
                                   }).First()._name
                               : null;
                    break;
                default:
                    // Individual orders print their own room and their own ledger.
                    str = ao._room_no;
                    THA._no = ao._order_no;
                    THA._rela_code = selectOrders._rela_code;
                    break;
            }

            // When any order in the relation is invoiced, _no is cleared so the whole relation's
            // ledger is fetched; the per-row checks below then decide which rows are printed.
            if (zd > 0)
            {
                THA._no = null;
            }

            Model.HotelModels.BalanceMode<Accounts> ba =
               ServiceConnect.HotelConnect.SearchHAccountsAndBalance(THA, "#");

            // The balance totals from the service are copied onto the order before the print model
            // is built.
            ao.Zxf = ba.OrderAccount.Zxf;
            ao.Zsk = ba.OrderAccount.Zsk;

            // Rows of the three DJ business types are dropped from every later step, totals
            // included.
            List<Accounts> htt = ba.List.Where(
                    y =>
                    y._business_type != "YW-JS-DJ-YSQ" && y._business_type != "YW-JS-DJ-YHK" && y._business_type != "YW-JS-DJ-XJ").
                    ToList();
            float sk = 0;
            float xf = 0;
            float othertotal = 0;
            // othertotal sums the GFR, GRC and THIRD rows. It is computed before the PCTDY step,
            // so _red rows still count here even when that setting hides them from the list.
            htt.Where(
                    x =>
                    x._business_type == "YW-JS-GZ-GFR" || x._business_type == "YW-JS-GZ-GRC" || x._business_type == "YW-JS-GZ-THIRD")
                    .ToList().ForEach(x =>
                        {
                            othertotal += x._money.Value;
                        });

            // When the system constant PCTDY exists and its first value is "0", rows with _red 1
            // are left off the bill.
            var jtpcsettings =
               ServiceConnect.HotelConnect.SearchHSysConstant(new THSysConstant { _code = Constants.PCTDY }).
                   FirstOrDefault();
            if (jtpcsettings != null)
            {
                if (jtpcsettings._first_value == "0")
                {
                    htt = htt.Where(a => a._red != 1).ToList();
                }
            }

            // addAccount adds a row's money to consumption (xf) when its type contains YW-SR, and
            // to receipts (sk) for YW-JS types except four excluded ones. It then records the row
            // and its id for the print call.
            Action<Accounts> addAccount = x =>
                {
                    //消费
                    if (x._business_type.Contains("YW-SR"))
                    {
                        xf += x._money.Value;
                    }
                    if (x._business_type.Contains("YW-JS") && !"YW-JS-YJ-HYDB".Equals(x._business_type) && !"YW-JS-YJ-YSQ".Equals(x._business_type)
                        && !"YW-JS-GZ-THIRD".Equals(x._business_type) && !"YW-JS-GZ-GRC".Equals(x._business_type))
                    {
                        sk += x._money.Value;
                    }
                    // A YW-JS-TK row has already been counted once as YW-JS, then is subtracted
                    // twice, so its net effect is negative. A refund of 100 gives +100, then −200,
                    // leaving −100 in sk.
                    if (x._business_type.Contains("YW-JS-TK"))
                    {
                        sk -= x._money.Value * 2;
                    }
                    // _consume_time.Value requires the consume time to be set on every printed
                    // row.
                    BillInfo BI = new BillInfo
                    {
                        BusinessDetails = x._business_detail,
                        BusinessItem = x.BusinessName,
                        Count = x._num.ToString(),
                        Money = x._money.ToString(),
                        Operator = x._creater,
                        RoomNo = x._room_no,
                        Time = x._consume_time.Value.ToString()
                    };
                    billInfoList.Add(BI);
                    // The row ids collected here are passed to CommonPrint together with the
                    // template name.
                    relatedNoList.Add(x._id.ToString());
                };

            // GFC and GFR rows are never listed, and each if is evaluated on its own. Group
            // members get their own rows not charged to the relation code, and ungrouped orders
            // get their own rows. The member whose name equals GroupName gets rows charged to its
            // order number, and joint rooms get every row.
            htt.Where(x => x._business_type != "YW-JS-GZ-GFC").Where(y => y._business_type != "YW-JS-GZ-GFR").ToList().ForEach(
                x =>
                {
                    if (th._group_mark == "2" && x._no == ao._order_no && !x._custom_acc_no.Equals(th._rela_code))
                    {
                        addAccount(x);
                    }
                    if (x._no == ao._order_no && string.IsNullOrEmpty(th._group_mark))
                    {
                        addAccount(x);
                    }
                    if (th._group_mark == "2" && ao._name == ao.GroupName && x._custom_acc_no == ao._order_no)
                    {
                        addAccount(x);
                    }
                    if (th._group_mark == "1")
                    {
                        addAccount(x);
                    }
                });

            // Outside joint rooms, when the relation is invoiced, each invoiced order whose
            // _related_order_no is this order has its full ledger appended, without the checks
            // above. THA is reused, with _no set for each such order.
            if (zd > 0 && selectOrders._group_mark != "1")
            {
                var otheruorders =
                    htls.Where(x => x._related_order_no == ao._order_no && x._invoic_state == "2").ToList();
                foreach (var x in otheruorders)
                {
                    THA._no = x._order_no;
                    Model.HotelModels.BalanceMode<Accounts> tempba =
                        ServiceConnect.HotelConnect.SearchHAccountsAndBalance(THA, "#");

                    var temphtt = tempba.List.ToList();

                    temphtt.ForEach(addAccount);
                }
            }

            // A bill number is requested for MXZD on every print. Customer, mediation, company and
            // card fields are filled only for the matching market type, and the card type is
            // looked up by the member's type code.
            DetailBillPrintModel bpm = new DetailBillPrintModel()
            {
                InvoiceName = billTitle,
                HotelName = hh._name,
                PrintTime = DateTime.Now.ToString(),
                InvoiceNo = ServiceConnect.SerialNoConnect.GetBillNo("MXZD"),
                LogoSourceA4 = CommonFun.GetHotelLogo(),
                SoftOpeningSourceA4 = "/ResoureAndStyle;component/Image/softOpening.png",
                LogoSource76 = CommonFun.GetHotelLogo(),
                QRSource76 = CommonFun.GetHotelQR(),
                OrderProperty = roomlist,
                ClientName = ao._name,
                TeamName = ao._name,
                PublicPay = publicPay,
                RoomNo = str,
                Price = ao._price == null ? "" : ao._price.Value.ToString(),
                Arrival = ao._check_in_time.ToString(),
                Departure = ao._due_check_out_time.ToString(),
                Customer = (ao._market_type == Constants.KYSK) ? ao._name : null,
                Mediation = (ao._market_type == Constants.KYZJ) ? ao.MediName : null,
                Company = (ao._market_type == Constants.KYDW) ? ao.UnitName : null,
                CardID = (ao._market_type == Constants.KYHY) ? ao.CardNo : null,
                CardType = (ao._market_type == Constants.KYHY) ? ServiceConnect.UserConnect.SearchUMemberType(new TUMemberType { _type_code = ui._member_type }).FirstOrDefault()._type_name : null,

                OtherTotal = othertotal.ToString(),
                BillInfoList = billInfoList,
                BillNo = ao._order_no,
                TotalConsumption = xf.ToString(),
                TotalReceipts = sk.ToString(),
                VipCardBalance = (ao._market_type == Constants.KYHY) ? ui._consume_money == null ? "0" : ui._consume_money.Value.ToString() : null,
                AvailablePoints = (ao._market_type == Constants.KYHY) ? ui._remain_point == null ? "0" : ui._remain_point.Value.ToString() : null,
                Cashier = hu._name,
                BookTel = hh._reserve_tel,
                Address = hh._address
            };

            // The team main row uses template TEAMMXZD and every other order uses MXZD; both
            // receive the ids of the listed rows.
            if (selectOrders._main_mark == "1")
            {
                CommonPrint.Print("TEAMMXZD", relatedNoList, false, bpm, "0", 0);
            }
            else
            {
                CommonPrint.Print("MXZD", relatedNoList, false, bpm, "0", 0);
            }
        }
        #endregion

        #region 打印押金
        /// <summary>
        /// A new command is returned on each read and is always executable; its parameter is the
        /// clicked ledger row.
        /// </summary>
        public DelegateCommand<object> PrintBillCommand
        {
            get { return new DelegateCommand<object>(ExecPrintBill, CanExecPrintBill); }
        }

        private void ExecPrintBill(object o)
        {
            // Only ledger rows whose business type starts with YW-JS-YJ print a deposit slip;
            // other rows do nothing.
            Accounts model = o as Accounts;
            if (model._business_type.StartsWith("YW-JS-YJ"))
            {
                // The slip starts from the hotel, a YJD serial number and the row's amount.
                // ServiceGuides is the first value of the PRINTKNOW constant, split on CR and LF
                // with blank lines removed.
                DepositPrintModel DPM = new DepositPrintModel()
                {
                    InvoiceName = "押金单",
                    HotelName = Common.User.GetHotel()._name,
                    PrintTime = DateTime.Now.ToString("yyyy-MM-d HH:mm"),
                    InvoiceNo = ServiceConnect.SerialNoConnect.GetBillNo("YJD"),
                    RoomNo = null,//房号
                    LogoSourceA4 = CommonFun.GetHotelLogo(),
                    SoftOpeningSourceA4 = "/ResoureAndStyle;component/Image/softOpening.png",
                    LogoSource76 = CommonFun.GetHotelLogo(),
                    QRSource76 = CommonFun.GetHotelQR(),
                    Deposit = Convert.ToString(model._money), //押金
                    ServiceGuides = ServiceConnect.HotelConnect.SearchHSysConstant(new THSysConstant { _code = Constants.PRINTKNOW }).
                    FirstOrDefault()._first_value.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).ToList(),
                    Address = SelectOrders.UOrder._address
                };

                // A row with no room number is treated as a team deposit. model._no serves as the
                // team's relation code, and the customer, client, room list and dates come from
                // the team record.
                if (string.IsNullOrWhiteSpace(model._room_no))
                {
                    string str = null;
                    TUTeam tut = ServiceConnect.UserConnect.SearchUTeam(new TUTeam { _rela_code = model._no }).FirstOrDefault();
                    DPM.Customer = tut._name;
                    DPM.ClientName = tut._team_name;

                    // Mediation, company or member details are fetched according to the team's
                    // market type; only one of the three can match.
                    if (tut._market_type == Constants.KYZJ)
                    {
                        DPM.Mediation = ServiceConnect.UserConnect.SearchUMedi(new TUMedi { _medi_code = tut._unit_acc_no }).FirstOrDefault()._medi_name;
                    }

                    if (tut._market_type == Constants.KYDW)
                    {
                        DPM.Company = ServiceConnect.UserConnect.SearchUProtocolUnit(new TUProtocolUnit { _archives_no = tut._unit_acc_no }).FirstOrDefault()._name;
                    }

                    if (tut._market_type == Constants.KYHY)
                    {
                        var tum = ServiceConnect.UserConnect.SearchUMember(new TUMember { _acc_no = tut._menber_no }).FirstOrDefault();
                        DPM.CardID = tum._card_no;
                        DPM.CardType = ServiceConnect.UserConnect.SearchUMemberType(new TUMemberType { _type_code = tum._member_type }).FirstOrDefault()._type_name;
                        DPM.AvailablePoints = tum._remain_point == null ? null : tum._remain_point.Value.ToString();
                    }

                    List<TUOrderRela> tuyy = ServiceConnect.UserConnect.SearchUOrderRela(
                           new TUOrderRela { _rela_code = tut._rela_code }).ToList();

                    // The room list skips the main row. Members in state "3" read the live order,
                    // and all others read the history order.
                    foreach (TUOrderRela item in tuyy)
                    {
                        if (item._main_mark != "1")
                        {
                            if (item._in_state == "3")
                            {
                                var id = ServiceConnect.UserConnect.SearchUOrder(new TUOrder { _order_no = item._order_no }).First()._room_no;
                                str += " " + id;
                            }
                            else
                            {
                                var id = ServiceConnect.UserConnect.SearchUHistoryOrder(new TUHistoryOrder { _checkinno = item._order_no }).First()._roomno;
                                str += " " + id;
                            }
                        }
                    }
                    DPM.Arrival = tut._in_time.Value.ToString("yyyy-MM-d HH:mm");
                    DPM.Departure = tut._out_time.Value.ToString("yyyy-MM-d HH:mm");
                    DPM.RoomNo = str;
                }
                else
                {
                    // Room deposits take the guest, mediation, company, dates, room type and room
                    // number from the selected order.
                    DPM.Customer = SelectOrders.UOrder._name;
                    DPM.Mediation = SelectOrders.UOrder.MediName;
                    DPM.Company = SelectOrders.UOrder.UnitName;
                    if (SelectOrders.UOrder._market_type == Constants.KYHY)
                    {
                        TUMember tum = ServiceConnect.UserConnect.SearchUMember(new TUMember { _acc_no = SelectOrders.UOrder._member_acc_no }).FirstOrDefault();
                        DPM.CardID = tum._card_no;
                        DPM.CardType = ServiceConnect.UserConnect.SearchUMemberType(new TUMemberType { _type_code = tum._member_type }).FirstOrDefault()._type_name;
                        DPM.AvailablePoints = tum._remain_point == null ? null : tum._remain_point.Value.ToString();

                    }
                    DPM.Arrival = SelectOrders.UOrder._check_in_time.Value.ToString("yyyy-MM-d HH:mm");
                    DPM.Departure = SelectOrders.UOrder._due_check_out_time.Value.ToString("yyyy-MM-d HH:mm");
                    DPM.RoomType = SelectOrders.RoomTypeTitle;
                    DPM.RoomNo = SelectOrders.UOrder._room_no;//房号
                }

                // ClientName keeps the team name when the order has no number and otherwise
                // becomes the customer. OrderNo falls back to the relation code.
                DPM.ClientName = SelectOrders.UOrder._order_no == null ? DPM.ClientName : DPM.Customer;
                DPM.IdNo = SelectOrders.UOrder._cred_no;
                DPM.InStandard = SelectOrders.UOrder.StandardName;
                DPM.OrderNo = SelectOrders.UOrder._order_no ?? SelectOrders._rela_code;
                DPM.Price = SelectOrders.UOrder._price.ToString();
                DPM.Cashier = User.GetUser()._name;
                // The phone is looked up by customer name and certificate number only when the
                // selected relation row has an order number.
                DPM.ClientTel = SelectOrders._order_no == null ? null : ServiceConnect.UserConnect.SearchUGuest(new TUGuest { _name = DPM.Customer, _cert_no = SelectOrders.UOrder._cred_no }).FirstOrDefault()._mobile;
                DPM.DepositType = model._business_detail;//押金类型

                // When both name and certificate are present, the guest record's address replaces
                // the order address set when the slip was created.
                if (!string.IsNullOrWhiteSpace(SelectOrders.UOrder._name) && !string.IsNullOrWhiteSpace(SelectOrders.UOrder._cred_no))
                {
                    var searchall = ServiceConnect.UserConnect.SearchUGuest(new TUGuest
                    {
                        _name = SelectOrders.UOrder._name,
                        _cert_no = SelectOrders.UOrder._cred_no
                    });
                    DPM.Address = searchall.FirstOrDefault()._address;
                }

                string roomList = null;
                // Rooms of the relation are listed only when it has more than one row, and each
                // number is followed by a space.
                var orderList = ServiceConnect.UserConnect.SearchAllOrderRela(new TUOrder { _order_no = SelectOrders.UOrder._order_no });
                if (orderList.Count > 1)
                {
                    orderList.ToList().ForEach(x =>
                        {
                            roomList = roomList + x.RoomNumber + " ";
                        });
                }

                DPM.RoomTogether = roomList;
                DPM.Remark = model._remark;

                // The deposit's serial number is passed as the related id for template YJD.
                CommonPrint.Print("YJD", new List<string> { model._serial_no }, false, DPM, "0", 0);
            }
        }

        private bool CanExecPrintBill(object o)
        {
            return true;
        }
        #endregion
        #region 账单可打印
        /// <summary>
        /// 是否可打印账单
        /// </summary>
        public bool PrintBillEnabled
        {
            // Bound enable state for bill printing; QueryInfo sets it false for orders with
            // invoice state "2".
            get
            {
                return this._PrintBillEnabled;
            }
            set
            {
                this._PrintBillEnabled = value;
                this.RaisePropertyChanged("PrintBillEnabled");
            }
        }
        #endregion
        #region Export
        /// <summary>
        /// The export command.
        /// </summary>
        public DelegateCommand<object> ExportCommand
        {
            // A new command is returned on each read; it is always executable and runs ExportData.
            get { return new DelegateCommand<object>(ExecExport, CanExecExport); }
        }
        private bool CanExecExport(object o)
        {
            return true;
        }

        /// <summary>
        /// The exec export.
        /// </summary>
        /// <param name="o">
        /// The o.
        /// </param>
        private void ExecExport(object o)
        {
            this.ExportData();

        }

        /// <summary>
        /// The export data.
        /// </summary>
        private void ExportData()
        {
            // Exports through an NPOI-based helper typed for OrderQueryModel rows.
            ExportToExcelByNPOI<OrderQueryModel, List<OrderQueryModel>> toExcel = new ExportToExcelByNPOI<Model.UserModels.OrderQueryModel, List<Model.UserModels.OrderQueryModel>>();

            // 订单查询 is the base file name passed to SetSavePath; a false result ends the export
            // without writing anything.
            bool result = toExcel.SetSavePath(@"订单查询");

            if (result)
            {
                // Rows, the column map and a value converter are all assigned before
                // GenerateExcel, which hands each property name and value to the converter.
                toExcel.dataToExport = this.CreateExportDataSoure();
                toExcel.customExportData = this.CreateDic();
                toExcel.GenerateExcel((name, value) => this.DataTransformFunc(name, value));
            }
        }

        /// <summary>
        /// Returns every value unchanged; the name argument is not consulted.
        /// </summary>
        private object DataTransformFunc(string name, object value)
        {
            object tarValue = null;

            tarValue = value;

            return tarValue;
        }

        private Dictionary<string, string> CreateDic()
        {
            // Keys are property paths on OrderQueryModel, including nested UOrder members; values
            // are the column headers.
            return new Dictionary<string, string>
                              {
                                  { "UOrder._check_in_time", "入住" },
                                  { "ShowOutTime", "离店" },
                                  { "UOrder._room_no", "房号" },
                                  { "UOrder._name", "姓名" },
                                  { "UOrder._cred_no", "证件号" },
                                  { "Tele", "电话" },
                                  { "UOrder._address", "地址" },
                                  { "UOrder.GuestSource", "客户" },
                                  { "UOrder.StandardName", "入住标准" },
                                  { "UOrder._price", "房价" },
                                  { "UOrder._third_order_no", "OTA订单号" },
                                  { "Invoicname", "结账状态" }
                              };
        }

        /// <summary>
        /// Re-runs the filter kept in uo with no paging, so the export holds all matching rows
        /// rather than only the visible page. It reflects the latest QueryBySelectOrderList call,
        /// even if the on-screen selections changed since.
        /// </summary>
        private List<OrderQueryModel> CreateExportDataSoure()
        {
            //- 根据选项重新获得查询信息
           var dataPageAll = ServiceConnect.UserConnect.QueryAllTUOrderRelaPage(this.uo, null);
           return dataPageAll.List.ToList();

        }
        #endregion
    }
}
