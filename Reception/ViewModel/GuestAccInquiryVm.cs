/*
 * Drives a guest-account inquiry screen. It fills cascading filter lists (business items, their
 * child items, payment methods and preset date ranges), builds a THAccounts filter from the user's
 * choices, and fetches one page of matching account rows plus per-payment-type totals from
 * HotelConnect. It can also export those rows to Excel. Construction runs Refresh, which loads the
 * business list, then the date presets, then the child items and payment methods; each of these
 * lists starts with a "全部" entry that has no code. Every query method replaces the shared field uo
 * with a new filter, lets CalcBuydate write the date range into that same object, and passes it to
 * an AsyncLoadData job that sets Page, ThAccountsList and the Sum totals and clears IsBusy.
 */
using Common.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Unity;
using Model;
using Model.HotelModels;
using Model.ServiceConnect;
using System.Windows;
using System.Windows.Input;
using Microsoft.Practices.Prism.Regions;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Model.UserModels;
using Common;
using Common.ViewModelBase;
using System.Collections.ObjectModel;
using Microsoft.Practices.Prism.Commands;
using Common.Utils;
using Model.UserService;
using Model.HotelService;
using Common.Event;

namespace Reception.ViewModel
{
    public class GuestAccInquiryVm : BaseViewModel
    {
        IUnityContainer _unity;
        IRegionManager _region;
        /// <summary>
        /// The current query filter. Each query method replaces it, CalcBuydate writes the date
        /// range into it, and ExportData reloads from it, so an export run before any query uses
        /// this empty filter.
        /// </summary>
        THAccounts uo = new THAccounts();
        private RelayCommand _cleanCommand;
        private bool _isInquiry;
        private bool _isBussiness;
        private string _isremark = "更多>>";
        private DateTime? _begindatetime;
        private DateTime? _enddatetime;
        private string _name;
        private string _roomn;
        private string _classname;
        private ObservableCollection<Accounts> _thAccounts;
        private ObservableCollection<THSettlement> _businessList;
        private THSettlement _selectBusiness;
        private ObservableCollection<THSettlement> _childitemList;
        private THSettlement _selectChilditem;
        private ObservableCollection<TUPayMethod> _payitemList;
        private TUPayMethod _selectPayitem;
        private ObservableCollection<OrderInquiryDate> _orderdateList;
        private OrderInquiryDate _selectOrderDate;

        /// <summary>
        /// Refresh runs here, so the filter lists are already filled when the view binds to this
        /// instance.
        /// </summary>
        public GuestAccInquiryVm(IUnityContainer unity, IRegionManager region)
        {
            DisPlayName = "客账查询";
            this._unity = unity;
            this._region = region;
            Refresh();
        }

        /// <summary>
        /// InitBusiness catches and reports its own exceptions, so this outer catch only sees
        /// failures that escape that handler.
        /// </summary>
        public void Refresh()
        {
            try
            {
                // 初始化营业项目
                InitBusiness();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// 初始化营业项目
        /// </summary>
        private void InitBusiness()
        {
            try
            {
                // The list is cleared and then replaced with a new collection from the search; the
                // setter raises the change notice for the replacement.
                BusinessList.Clear();
                // The parent code is passed as a pre-quoted, comma-separated pair of codes, in the
                // same quoted form that InitChildbusiness builds for a single code.
                THSettlement us = new THSettlement
                {
                    _parent_code = "'YW-SR','YW-JS'"
                };
                BusinessList = HotelConnect.SearchHSettlement(us);
                // The "全部" entry has no _code. Downstream this blank code means "no business
                // filter": InitChildbusiness skips the child lookup and InitPaymethod loads every
                // payment method.
                BusinessList.Insert(0, new THSettlement
                {
                    _name = "全部"
                });
                SelectBusiness = BusinessList.FirstOrDefault(x => x._name == "全部");
                // Runs before the child lists are built, so SelectOrderDate already holds the
                // default preset when InitChildbusiness is called.
                InitBuydate();
                InitChildbusiness(SelectBusiness, SelectOrderDate);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs
                {
                    Message = Constants.EXCEPTION
                });
            }
        }

        /// <summary>
        /// 初始化营业子项目
        /// </summary>
        public void InitChildbusiness(THSettlement itemtype, OrderInquiryDate itemdate)
        {
            try
            {
                // Rebuilds the second-level list for the given business item and resets its
                // selection to "全部", then cascades to the payment list.
                ChilditemList.Clear();
                // With a blank code (the "全部" business entry) there is nothing to look up, so the
                // list holds only the "全部" entry inserted below.
                if (!string.IsNullOrWhiteSpace(itemtype._code))
                {
                    THSettlement us = new THSettlement
                    {
                        _parent_code = "'" + itemtype._code + "'"
                    };
                    ChilditemList = HotelConnect.SearchHSettlement(us);
                }
                ChilditemList.Insert(0, new THSettlement
                {
                    _name = "全部"
                });
                SelectChilditem = ChilditemList.FirstOrDefault(x => x._name == "全部");
                // Always rebuilds the payment list from the same business item, so the two lower
                // lists stay consistent with the first-level choice.
                InitPaymethod(itemtype);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs
                {
                    Message = Constants.EXCEPTION
                });
            }
        }

        /// <summary>
        /// 初始化支付子项目
        /// </summary>
        private void InitPaymethod(THSettlement itemtype)
        {
            try
            {
                PayitemList.Clear();
                // Payment methods load only when no specific business item is chosen. For a
                // business item with a code, the list holds just the "全部" entry, whose null
                // _pay_code adds no payment filter to queries.
                if (string.IsNullOrWhiteSpace(itemtype._code))
                {
                    TUPayMethod us = new TUPayMethod();
                    PayitemList = UserConnect.SearchUPayMethod(us);
                }
                
                // Inserted at index 0, ahead of any loaded methods, so FirstOrDefault on the next
                // line finds it and it appears first in the list.
                PayitemList.Insert(0, new TUPayMethod
                {
                    _pay_name = "全部"
                });
                SelectPayitem = PayitemList.FirstOrDefault(x => x._pay_name == "全部");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs
                {
                    Message = Constants.EXCEPTION
                });
            }
        }

        /// <summary>
        /// 初始化下单日期
        /// </summary>
        private void InitBuydate()
        {
            // Seven presets in a fixed display order. CalcBuydate gives a date range only to
            // Orderdate1 through Orderdate6; for Orderdate7 it leaves the filter's consume times
            // as they were.
            OrderDateList.Clear();
            OrderDateList.Add(new OrderInquiryDate { OrderDate = Constants.Orderdate7 });
            OrderDateList.Add(new OrderInquiryDate { OrderDate = Constants.Orderdate1 });
            OrderDateList.Add(new OrderInquiryDate { OrderDate = Constants.Orderdate2 });
            OrderDateList.Add(new OrderInquiryDate { OrderDate = Constants.Orderdate3 });
            OrderDateList.Add(new OrderInquiryDate { OrderDate = Constants.Orderdate4 });
            OrderDateList.Add(new OrderInquiryDate { OrderDate = Constants.Orderdate5 });
            OrderDateList.Add(new OrderInquiryDate { OrderDate = Constants.Orderdate6 });
            // The default preset is Orderdate1, which CalcBuydate turns into today from 00:00:00
            // to 23:59:59.
            SelectOrderDate = OrderDateList.FirstOrDefault(x => x.OrderDate == Constants.Orderdate1);
        }

        /// <summary>
        /// 按账项查询订单
        /// </summary>
        public void QueryBybusiness(THSettlement itemtype, OrderInquiryDate itemdate, int pageindex, int pagesize)
        {
            try
            {
                IsBusy = true;
                // IsBussiness is true while the child and payment lists are rebuilt. It is set
                // back to false after LoadData returns or the catch block runs.
                IsBussiness = true;
                // Resets the child-item and payment selections to "全部" for the chosen business
                // item, so this query filters by business type and date only.
                InitChildbusiness(itemtype, itemdate);
                ThAccountsList.Clear();
                // A new filter is created before CalcBuydate runs, because CalcBuydate writes into
                // this field rather than into a fresh object.
                uo = new THAccounts
                {
                    _business_type = itemtype._code
                };
                // ui is the same object as uo, so the two assignments below keep the values
                // CalcBuydate already stored.
                var ui = CalcBuydate(itemdate);
                uo._consume_time = ui._consume_time;
                uo._consume_time2 = ui._consume_time2;
                // The range actually used is copied into the advanced-search fields, so the view
                // shows it. If IsInquiry is true, CalcBuydate reads these fields back on the next
                // query.
                BeginDateTime = uo._consume_time;
                EndDateTime = uo._consume_time2;
                // The first delegate fetches the page and its totals, then sets Page, the row list
                // and the Sum properties. The second delegate clears IsBusy.
                var task = new AsyncLoadData();
                task.LoadData(() =>
                {
                    HotelGuestAccounts total = null;
                    Page = HotelConnect.QueryHAccountsPage(ref total, uo, new PageUtil
                    {
                        _pageIndex = pageindex,
                        _pagesize = pagesize
                    });
                    ThAccountsList = Page.List;
                    Gettotal(total);
                }, () =>
                {
                    IsBusy = false;
                });
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs
                {
                    Message = Constants.EXCEPTION
                });
            }
            // Sits outside the try, so the flag is reset whether or not the query setup threw.
            IsBussiness = false;
        }

        /// <summary>
        /// 取出total
        /// </summary>
        private void Gettotal(HotelGuestAccounts total)
        {
            //查询金额统计
            SumFF = Convert.ToDecimal(total.SumFF);
            // These totals come from the paged query's output object and are copied without
            // rounding, unlike in GetHAccountsAggregated. SumDjj is set here too.
            SumXF = Convert.ToDecimal(total.SumXF);
            SumXJ = Convert.ToDecimal(total.SumXJ);
            SumYHK = Convert.ToDecimal(total.SumYHK);
            SumHYK = Convert.ToDecimal(total.SumHYK);
            SumYSQ = Convert.ToDecimal(total.SumYSQ);
            SumQT = Convert.ToDecimal(total.SumQT);
            SumAliPay = Convert.ToDecimal(total.SumAliPay);
            SumWXinPay = Convert.ToDecimal(total.SumWXinPay);
            SumAliCreditIn = Convert.ToDecimal(total.SumAliCreditIn);
            SumDjj = Convert.ToDecimal(total.SumDjj);
        }

        /// <summary>
        /// 按子项目查询订单
        /// </summary>
        public void QueryByChildbusiness(THSettlement itemtype, THSettlement itemctype, OrderInquiryDate itemdate, int pageindex, int pagesize)
        {
            try
            {
                IsBusy = true;
                ThAccountsList.Clear();
                // A non-blank child-item code replaces the business code on the next lines, so the
                // narrower item wins. With the "全部" child entry, the first-level code stays in
                // force.
                uo = new THAccounts
                {
                    _business_type = itemtype._code
                };
                if (!string.IsNullOrWhiteSpace(itemctype._code))
                {
                    uo._business_type = itemctype._code;
                }
                var ui = CalcBuydate(itemdate);
                uo._consume_time = ui._consume_time;
                uo._consume_time2 = ui._consume_time2;
                BeginDateTime = uo._consume_time;
                EndDateTime = uo._consume_time2;
                var task = new AsyncLoadData();
                task.LoadData(() =>
                {
                    HotelGuestAccounts total = null;
                    Page = HotelConnect.QueryHAccountsPage(ref total, uo, new PageUtil
                    {
                        _pageIndex = pageindex,
                        _pagesize = pagesize
                    });
                    ThAccountsList = Page.List;
                    Gettotal(total);
                }, () =>
                {
                    IsBusy = false;
                });
            }
            catch (Exception e)
            {
                // This handler shows the exception's own message, whereas the other query methods
                // show Constants.EXCEPTION and log to the console.
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs
                {
                    Message = e.Message
                });
            }
        }

        /// <summary>
        /// 统计
        /// </summary>
        public void GetHAccountsAggregated(THAccounts hAccounts)
        {
            // Fills the Sum properties from a dictionary of aggregated totals. Each known string
            // key is mapped to one property, and keys with no match are ignored.
            Dictionary<object, object> hAccountGly = HotelConnect.GetHAccountsAggregated(hAccounts);
            // Sums whose key is missing from the dictionary keep their previous values. SumDjj has
            // no key in this chain, so this method never changes it.
            foreach (KeyValuePair<object, object> item in hAccountGly)
            {
                // Equals is called on the string literal, so only string keys with the exact same
                // text match; keys of any other type fall through every branch.
                if ("SumFF".Equals(item.Key))
                {
                    // A null value becomes 0 before the conversion.
                    SumFF = Convert.ToDecimal(item.Value ?? (decimal)0);
                    // decimal.Round with no mode rounds a midpoint to the even neighbour, for
                    // example 2.345 becomes 2.34 and 2.355 becomes 2.36.
                    SumFF = decimal.Round((decimal)SumFF, 2);
                }
                else if ("SumXF".Equals(item.Key))
                {
                    SumXF = Convert.ToDecimal(item.Value ?? (decimal)0);
                    SumXF = decimal.Round((decimal)SumXF, 2);
                }
                else if ("ZFFS-XJ".Equals(item.Key))
                {
                    SumXJ = Convert.ToDecimal(item.Value ?? (decimal)0);
                    SumXJ = decimal.Round((decimal)SumXJ, 2);
                }
                else if ("ZFFS-YHK".Equals(item.Key))
                {
                    SumYHK = Convert.ToDecimal(item.Value ?? (decimal)0);
                    SumYHK = decimal.Round((decimal)SumYHK, 2);
                }
                else if ("ZFFS-HYK".Equals(item.Key))
                {
                    SumHYK = Convert.ToDecimal(item.Value ?? (decimal)0);
                    SumHYK = decimal.Round((decimal)SumHYK, 2);
                }
                else if ("ZFFS-YSQ".Equals(item.Key))
                {
                    SumYSQ = Convert.ToDecimal(item.Value ?? (decimal)0);
                    SumYSQ = decimal.Round((decimal)SumYSQ, 2);
                }
                else if ("ZFFS-QT".Equals(item.Key))
                {
                    SumQT = Convert.ToDecimal(item.Value ?? (decimal)0);
                    SumQT = decimal.Round((decimal)SumQT, 2);
                }
                else if ("ZFFS-AliPay".Equals(item.Key))
                {
                    SumAliPay = Convert.ToDecimal(item.Value ?? (decimal)0);
                    SumAliPay = decimal.Round((decimal)SumAliPay, 2);
                }
                
                else if ("ZFFS-WXinPay".Equals(item.Key))
                {
                    SumWXinPay = Convert.ToDecimal(item.Value ?? (decimal)0);
                    SumWXinPay = decimal.Round((decimal)SumWXinPay, 2);
                }
                else if ("ZFFS-AliCreditIn".Equals(item.Key))
                {
                    SumAliCreditIn = Convert.ToDecimal(item.Value ?? (decimal)0);
                    SumAliCreditIn = decimal.Round((decimal)SumAliCreditIn, 2);
                }
            }

        }

        /// <summary>
        /// 按支付方式查询订单
        /// </summary>
        public void QueryByPayMethod(TUPayMethod itempay, OrderInquiryDate itemdate, int pageindex, int pagesize)
        {
            try
            {
                IsBusy = true;
                ThAccountsList.Clear();
                // This filter sets only the payment method and the date range. The business type
                // is not set, so the query is not narrowed by business item.
                uo = new THAccounts
                {
                    _payment_method = itempay._pay_code
                };
                var ui = CalcBuydate(itemdate);
                uo._consume_time = ui._consume_time;
                uo._consume_time2 = ui._consume_time2;
                BeginDateTime = uo._consume_time;
                EndDateTime = uo._consume_time2;
                var task = new AsyncLoadData();
                task.LoadData(() =>
                {
                    HotelGuestAccounts total = null;
                    Page = HotelConnect.QueryHAccountsPage(ref total, uo, new PageUtil
                    {
                        _pageIndex = pageindex,
                        _pagesize = pagesize
                    });
                    ThAccountsList = Page.List;
                    Gettotal(total);
                }, () =>
                {
                    IsBusy = false;
                });
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs
                {
                    Message = Constants.EXCEPTION
                });
            }
        }

        /// <summary>
        /// 按下单日期查询订单
        /// </summary>
        public void QueryByOrderDate(THSettlement itemtype, THSettlement itemctype, TUPayMethod itempay, OrderInquiryDate itemdate, int pageindex, int pagesize, bool isAdvanceSearch = false)
        {
            try
            {
                IsBusy = true;
                ThAccountsList.Clear();
                // This query combines every filter: business type (narrowed to the child item when
                // one is chosen), payment method, date range, name, room number and class.
                uo = new THAccounts
                {
                    _business_type = itemtype._code
                };
                if (!string.IsNullOrWhiteSpace(itemctype._code))
                {
                    uo._business_type = itemctype._code;
                }
                // Set even when the "全部" payment entry is selected; that entry has no _pay_code,
                // so the value passed is empty.
                uo._payment_method = itempay._pay_code;
                var ui = CalcBuydate(itemdate);
                uo._consume_time = ui._consume_time;
                uo._consume_time2 = ui._consume_time2;
                // Advanced search replaces the preset range with BeginDateTime and EndDateTime as
                // they stand, nulls included, whatever IsInquiry holds.
                if (isAdvanceSearch)
                {
                    uo._consume_time = BeginDateTime;
                    uo._consume_time2 = EndDateTime;
                }
                // Empty text becomes null, so a cleared text box is sent as "no filter" rather
                // than as an empty-string match. ClassName is passed as it is.
                if(string.IsNullOrEmpty(Name))
                {
                    Name = null;
                }
                if (string.IsNullOrEmpty(Roomn))
                {
                    Roomn = null;
                }
                uo._name = Name;
                uo._room_no = Roomn;
                uo._class_no = ClassName;
                var task = new AsyncLoadData();
                task.LoadData(() =>
                {
                    HotelGuestAccounts total = null;
                    Page = HotelConnect.QueryHAccountsPage(ref total, uo, new PageUtil
                    {
                        _pageIndex = pageindex,
                        _pagesize = pagesize
                    });
                    ThAccountsList = Page.List;
                    Gettotal(total);
                }, () =>
                {
                    IsBusy = false;
                });
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs
                {
                    Message = Constants.EXCEPTION
                });
            }
        }

        /// <summary>
        /// 计算下单时间
        /// </summary>
        private THAccounts CalcBuydate(OrderInquiryDate itemdate)
        {
            // Writes the range for the chosen preset into the shared uo and returns that same
            // object, so callers must assign a fresh uo before calling. Each range runs from
            // 00:00:00 on the first day to 23:59:59 on the last.
            DateTime dt = DateTime.Now;
            if (itemdate.OrderDate == Constants.Orderdate1)
            {
                // The date text is built with ToShortDateString and parsed back, both under the
                // current culture, to get midnight and end of day.
                uo._consume_time = DateTime.Parse(dt.ToShortDateString() + " 00:00:00");
                uo._consume_time2 = DateTime.Parse(dt.ToShortDateString() + " 23:59:59");
            }
            else if (itemdate.OrderDate == Constants.Orderdate2)
            {
                uo._consume_time = DateTime.Parse(dt.AddDays(-1).ToShortDateString() + " 00:00:00");
                uo._consume_time2 = DateTime.Parse(dt.AddDays(-1).ToShortDateString() + " 23:59:59");
            }
            else if (itemdate.OrderDate == Constants.Orderdate3) //最近三天
            {
                // Starts three days back, so the range covers four calendar days; on the 10th it
                // runs from the 7th 00:00:00 to the 10th 23:59:59.
                uo._consume_time = DateTime.Parse(dt.AddDays(-3).ToShortDateString() + " 00:00:00");
                uo._consume_time2 = DateTime.Parse(dt.ToShortDateString() + " 23:59:59");
            }
            else if (itemdate.OrderDate == Constants.Orderdate4) //最近一周
            {
                // Starts seven days back, so on the 10th the range is the 3rd 00:00:00 to the 10th
                // 23:59:59, eight calendar days.
                uo._consume_time = DateTime.Parse(dt.AddDays(-7).ToShortDateString() + " 00:00:00");
                uo._consume_time2 = DateTime.Parse(dt.ToShortDateString() + " 23:59:59");
            }
            else if (itemdate.OrderDate == Constants.Orderdate5) //本月
            {
                // AddDays(1 - Day) gives the first of the month; on the 15th that is 14 days back,
                // to the 1st.
                uo._consume_time = DateTime.Parse(dt.AddDays(-dt.Day + 1).ToShortDateString() + " 00:00:00");
                uo._consume_time2 = DateTime.Parse(dt.ToShortDateString() + " 23:59:59");
            }
            else if (itemdate.OrderDate == Constants.Orderdate6) //上月
            {
                // First of this month minus one month gives the start of last month. Day zero of
                // this month is the last day of last month; on 15 March that gives 1 February
                // 00:00:00 to 28 or 29 February 23:59:59.
                uo._consume_time = DateTime.Parse(dt.AddDays(-dt.Day + 1).AddMonths(-1).ToShortDateString() + " 00:00:00");
                uo._consume_time2 = DateTime.Parse(dt.AddDays(-dt.Day).ToShortDateString() + " 23:59:59");
            }

            // With IsInquiry on, any non-null advanced-search bound overrides the preset's bound.
            // A null bound leaves the preset value in place.
            if (IsInquiry)
            {
                // A non-null DateTime? always has non-blank text, so this test passes exactly when
                // a value is present.
                if (BeginDateTime != null && !string.IsNullOrWhiteSpace(BeginDateTime.ToString()))
                {
                    uo._consume_time = BeginDateTime;
                }
                if (EndDateTime != null && !string.IsNullOrWhiteSpace(EndDateTime.ToString()))
                {
                    uo._consume_time2 = EndDateTime;
                }
            }
            // The returned object is uo itself, not a copy.
            return uo;
        }

        /// <summary>
        /// 高级查询的清空
        /// </summary>
        public System.Windows.Input.ICommand CleanCommand
        {
            get
            {
                // The command is created once and reused on later reads.
                return _cleanCommand ?? (_cleanCommand = new RelayCommand(param =>
                {
                    CleanCom();
                }));
            }
        }

        /// <summary>
        /// Clears the five advanced-search fields. With IsInquiry on, the next query then falls
        /// back to the preset date range.
        /// </summary>
        private void CleanCom()
        {
            BeginDateTime = null;
            EndDateTime = null;
            Name = null;
            Roomn = null;
            ClassName = null;
        }

        /// <summary>
        /// 判断高级查询时间
        /// </summary>
        public bool IsInquiry
        {
            set
            {
                _isInquiry = value;
                RaisePropertyChanged("IsInquiry");
            }
            get
            {
                return _isInquiry;
            }
        }

        /// <summary>
        /// 判断加载
        /// </summary>
        public bool IsBussiness
        {
            get
            {
                return _isBussiness;
            }
            set
            {
                _isBussiness = value;
                RaisePropertyChanged("IsBussiness");
            }
        }

        /// <summary>
        /// 判断查询
        /// </summary>
        public string IsRemark
        {
            get
            {
                return _isremark;
            }
            set
            {
                _isremark = value;
                RaisePropertyChanged("IsRemark");
            }
        }

        /// <summary>
        /// 高级查询的开始时间
        /// </summary>
        public DateTime? BeginDateTime
        {
            set
            {
                _begindatetime = value;
                RaisePropertyChanged("BeginDateTime");
            }
            get
            {
                return _begindatetime;
            }
        }

        /// <summary>
        /// 高级查询的结束时间
        /// </summary>
        public DateTime? EndDateTime
        {
            set
            {
                _enddatetime = value;
                RaisePropertyChanged("EndDateTime");
            }
            get
            {
                return _enddatetime;
            }
        }

        /// <summary>
        /// 高级查询的名字
        /// </summary>
        public string Name
        {
            set
            {
                _name = value;
                RaisePropertyChanged("Name");
            }
            get
            {
                return _name;
            }
        }

        /// <summary>
        /// 高级查询的房号
        /// </summary>
        public string Roomn
        {
            set
            {
                _roomn = value;
                RaisePropertyChanged("Roomn");
            }
            get
            {
                return _roomn;
            }
        }

        /// <summary>
        /// 高级查询的班次
        /// </summary>
        public string ClassName
        {
            set
            {
                _classname = value;
                RaisePropertyChanged("ClassName");
            }
            get
            {
                return _classname;
            }
        }

        /// <summary>
        /// 结果集
        /// </summary>
        public ObservableCollection<Accounts> ThAccountsList
        {
            get
            {
                // The collection getters here create an empty collection on first read, so callers
                // can Clear or Insert without a null check.
                return _thAccounts ?? (_thAccounts = new ObservableCollection<Accounts>());
            }
            set
            {
                _thAccounts = value;
                RaisePropertyChanged("ThAccountsList");
            }
        }

        /// <summary>
        /// 一级列表
        /// </summary>
        public ObservableCollection<THSettlement> BusinessList
        {
            get { return _businessList ?? (_businessList = new ObservableCollection<THSettlement>()); }
            set
            {
                _businessList = value;
                RaisePropertyChanged("BusinessList");
            }
        }

        /// <summary>
        /// 选择的一级列表
        /// </summary>
        public THSettlement SelectBusiness
        {
            // The selection getters return a new empty item when nothing is selected, so reads of
            // _code or _pay_code in the query methods do not throw before a selection exists.
            get { return _selectBusiness ?? (_selectBusiness = new THSettlement()); }
            set
            {
                _selectBusiness = value;
                RaisePropertyChanged("SelectBusiness");
            }
        }

        /// <summary>
        /// 二级列表
        /// </summary>
        public ObservableCollection<THSettlement> ChilditemList
        {
            get { return _childitemList ?? (_childitemList = new ObservableCollection<THSettlement>()); }
            set
            {
                _childitemList = value;
                RaisePropertyChanged("ChilditemList");
            }
        }

        /// <summary>
        /// 选择的二级列表
        /// </summary>
        public THSettlement SelectChilditem
        {
            get { return _selectChilditem ?? (_selectChilditem = new THSettlement()); }
            set
            {
                _selectChilditem = value;
                RaisePropertyChanged("SelectChilditem");
            }
        }

        /// <summary>
        /// 支付方式列表
        /// </summary>
        public ObservableCollection<TUPayMethod> PayitemList
        {
            get { return _payitemList ?? (_payitemList = new ObservableCollection<TUPayMethod>()); }
            set
            {
                _payitemList = value;
                RaisePropertyChanged("PayitemList");
            }
        }

        /// <summary>
        /// 选择的支付方式
        /// </summary>
        public TUPayMethod SelectPayitem
        {
            get { return _selectPayitem ?? (_selectPayitem = new TUPayMethod()); }
            set
            {
                _selectPayitem = value;
                RaisePropertyChanged("SelectPayitem");
            }
        }

        /// <summary>
        /// 下单日期
        /// </summary>
        public ObservableCollection<OrderInquiryDate> OrderDateList
        {
            get { return _orderdateList ?? (_orderdateList = new ObservableCollection<OrderInquiryDate>()); }
            set
            {
                _orderdateList = value;
                RaisePropertyChanged("OrderDateList");
            }
        }

        /// <summary>
        /// 下单日期
        /// </summary>
        public OrderInquiryDate SelectOrderDate
        {
            get { return _selectOrderDate ?? (_selectOrderDate = new OrderInquiryDate()); }
            set
            {
                _selectOrderDate = value;
                RaisePropertyChanged("SelectOrderDate");
            }
        }

        /// <summary>
        /// 列表数据分页
        /// </summary>
        public DataPage<Accounts> Page
        {
            // The page is replaced by each query's result, and ThAccountsList is set from its
            // List.
            get { return _page ?? (_page = new DataPage<Accounts>()); }
            set
            {
                _page = value;
                RaisePropertyChanged("Page");
            }
        }

        /// <summary>
        /// 房费
        /// </summary>
        public decimal? SumFF
        {
            set
            {
                _sumFF = value;
                RaisePropertyChanged("SumFF");
            }
            get
            {
                // The Sum getters read 0 when no value is stored, so bindings never see null.
                return _sumFF ?? 0;
            }
        }

        /// <summary>
        /// 消费
        /// </summary>
        public decimal? SumXF
        {
            set
            {
                _sumXF = value;
                RaisePropertyChanged("SumXF");
            }
            get
            {
                return _sumXF ?? 0;
            }
        }

        /// <summary>
        /// 现金
        /// </summary>
        public decimal? SumXJ
        {
            set
            {
                _sumXJ = value;
                RaisePropertyChanged("SumXJ");
            }
            get
            {
                return _sumXJ ?? 0;
            }
        }

        /// <summary>
        /// 银行卡
        /// </summary>
        public decimal? SumYHK
        {
            set
            {
                _sumYHK = value;
                RaisePropertyChanged("SumYHK");
            }
            get
            {
                return _sumYHK ?? 0;
            }
        }

        /// <summary>
        /// 会员卡
        /// </summary>
        public decimal? SumHYK
        {
            set
            {
                _sumHYK = value;
                RaisePropertyChanged("SumHYK");
            }
            get
            {
                return _sumHYK ?? 0;
            }
        }

        /// <summary>
        /// 协议单位
        /// </summary>
        public decimal? SumYSQ
        {
            set
            {
                _sumYSQ = value;
                RaisePropertyChanged("SumYSQ");
            }
            get
            {
                return _sumYSQ??0;
            }
        }

        /// <summary>
        /// 其它
        /// </summary>
        public decimal? SumQT
        {
            set
            {
                _sumQT = value;
                RaisePropertyChanged("SumQT");
            }
            get
            {
                return _sumQT??0;
            }
        }

        /// <summary>
        /// 支付宝付款
        /// </summary>
        public decimal? SumAliPay
        {
            set
            {
                _sumAliPay = value;
                RaisePropertyChanged("SumAliPay");
            }
            get
            {
                return _sumAliPay??0;
            }
        }

        /// <summary>
        /// 微信付款
        /// </summary>
        public decimal? SumWXinPay
        {
            set
            {
                _sumWXinPay = value;
                RaisePropertyChanged("SumWXinPay");
            }
            get
            {
                return _sumWXinPay??0;
            }
        }

        /// <summary>
        /// 支付宝信用付款
        /// </summary>
        public decimal? SumAliCreditIn
        {
            set
            {
                _sumAliCreditIn = value;
                RaisePropertyChanged("SumAliCreditIn");
            }
            get
            {
                return _sumAliCreditIn ?? 0;
            }
        }

        /// <summary>
        /// 电子券
        /// </summary>
        public decimal? SumDjj
        {
            set
            {
                _sumDjj = value;
                RaisePropertyChanged("SumDjj");
            }
            get
            {
                return _sumDjj ?? 0;
            }
        }

        /// <summary>
        /// Backing fields for the totals; Gettotal and GetHAccountsAggregated write them through
        /// the properties so change notices fire.
        /// </summary>
        private decimal? _sumFF;
        private decimal? _sumXF;
        private decimal? _sumXJ;
        private decimal? _sumYHK;
        private decimal? _sumHYK;
        private decimal? _sumYSQ;
        private decimal? _sumQT;
        private decimal? _sumAliPay;
        private decimal? _sumWXinPay;
        private decimal? _sumAliCreditIn;
        private decimal? _sumDjj;
        private DataPage<Accounts> _page;


        #region 导出
        public DelegateCommand<object> ExportCommand
        {
            get
            {
                // A new command object is built on every read; CanExecExport always returns true,
                // so the command is always enabled.
                return new DelegateCommand<object>(ExecExport, CanExecExport);
            }
        }
        private bool CanExecExport(object o)
        {
            return true;
        }

        private void ExecExport(object o)
        {
            ExportData();
        }

        private void ExportData()
        {
            // The export writes rows of Accounts to an Excel file, with columns named by CreateDic
            // and values passed through DataTransformFunc.
            ExportToExcelByNPOI<Model.HotelModels.Accounts, List<Model.HotelModels.Accounts>> export = new ExportToExcelByNPOI<Model.HotelModels.Accounts, List<Model.HotelModels.Accounts>>();
            // Data is fetched and the file written only if SetSavePath returns true; otherwise
            // nothing more happens.
            bool can = export.SetSavePath("订单查询");
            if (can)
            {
                export.dataToExport = CreateExportDataSoure();
                export.customExportData = CreateDic();
                // Called after dataToExport and customExportData are set, so the rows and the
                // column map are ready when the file is generated.
                export.GenerateExcel(DataTransformFunc);
            }
        }

        /// <summary>
        /// Passes each value through unchanged, whatever the column name.
        /// </summary>
        private object DataTransformFunc(string name, object value)
        {
            object result = null;

            result = value;
            return result;
        }

        private Dictionary<string, string> CreateDic()
        {
            // Keys are Accounts member names and values are the column headers, in the order the
            // columns are listed here.
            return new Dictionary<string, string>()
            {
                {"_consume_time", "消费时间"},
                {"BusinessName", "营业项目"},
                {"_business_detail", "业务详情"},
                {"PayName", "类别"},
                {"_num", "数量"},
                {"_money", "金额"},
                {"AccattrName", "属性"},
                {"_class_no", "班次"},
                {"_name", "姓名"},
                {"_room_no", "房号"},
                {"UserName", "操作员"},
                {"_remark", "备注"},
                {"_serial_no", "流水号"},
                {"_voucher_no", "手工单据号"}
            };
        }

        /// <summary>
        /// Reruns the last query filter held in uo with no PageUtil, rather than exporting the rows
        /// on screen.
        /// </summary>
        private List<Model.HotelModels.Accounts> CreateExportDataSoure()
        {
            //查询全部数据
            return (HotelConnect.QueryHAccountsPage(uo, null).List).ToList();
        }
        #endregion
    }
}
