/*
 * Loads one page of business-log rows from the user service and turns them into display rows for a
 * reception view. Inint sets a default three-day time window and the "all" category, then calls
 * QuerySelect. QuerySelect turns the chosen category and subtype into a type code with
 * GetBusinesstype and puts it into a TUCheckInLog filter. It then runs the service search through
 * AsyncLoadData and maps each returned row into BusinessLogModels. GetBusinesstypeByChinesse works
 * the other way, turning a stored subtype code back into a Constants enum member name. Both
 * methods share BusinessList, Page and the IsBusy flag with the bound view.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Common;
using Common.ViewModelBase;
using log4net;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using Model;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;
using Application = System.Windows.Application;
using MessageBox = System.Windows.MessageBox;
using PageUtil = Model.HotelService.PageUtil;

namespace Reception.ViewModel
{
    /// <summary>
    /// View model behind the business-log screen. It keeps filter state (category, time range), the
    /// current service page, and the rows shown in BusinessList.
    /// </summary>
    public class BusinessLogVm : BaseViewModel
    {
        /// <summary>
        /// Container and region manager are only stored, by the injecting constructor; nothing else
        /// in this class reads them.
        /// </summary>
        private IUnityContainer _unity;
        private readonly IRegionManager _regionManager;
        /// <summary>
        /// Last page returned by UserConnect.SearchUCheckInLog; created lazily by the Page getter
        /// until a query replaces it.
        /// </summary>
        private DataPage<TUCheckInLog> _page;
        private string _selectbussinesstype;
        /// <summary>
        /// Category choices for the view, filled by Inint; its first entry 全部 means no type filter.
        /// </summary>
        private ObservableCollection<string> _bussniestypeList;
        /// <summary>
        /// Rows shown in the view. QuerySelect clears it through this field and adds to it through
        /// the BusinessList property, so the field must exist before any query runs.
        /// </summary>
        private ObservableCollection<BusinessLogModels> _businessList;
        private DateTime _starttime;
        private DateTime _endtime;
        /// <summary>
        /// Injecting constructor: it only stores the two services and does not call Inint, so the
        /// collections and default dates stay unset on this path.
        /// </summary>
        public BusinessLogVm(IUnityContainer unity,IRegionManager region)
        {
            this._unity = unity;
            this._regionManager = region;
        }

        /// <summary>
        /// Parameterless constructor: it runs Inint, so building the view model this way also
        /// starts the first query.
        /// </summary>
        public BusinessLogVm()
        {
            Inint();
        }

        /// <summary>
        /// Sets the default filters and collections in a fixed order, then starts an unfiltered
        /// first query. _businessList must be created before QuerySelect, which clears it at once.
        /// </summary>
        public void Inint()
        {
             // Start of the window is midnight two days ago. Formatting the date with
             // ToShortDateString and parsing it back with a time drops the clock part; for
             // example, at day D 15:30 this gives day D-2 00:00.
             Starttime = DateTime.Parse(DateTime.Now.AddDays(-2).ToShortDateString() + " 00:00:00");
            // End of the window is midnight tomorrow, so with the start above the window covers
            // the two previous days and all of today (D-2 00:00 up to D+1 00:00).
            Endtime = DateTime.Parse(DateTime.Now.AddDays(1).ToShortDateString() + " 00:00:00");
            // Preselects the all-types entry so the view's selector matches the unfiltered first
            // query.
            Selectbussniestype = "全部";
            _businessList = new ObservableCollection<BusinessLogModels>();
            // Each entry except 全部 has a matching outer case in GetBusinesstype; 全部 falls to that
            // method's default, which returns "0", so QuerySelect applies no type filter.
            _bussniestypeList = new ObservableCollection<string>() { "全部", "预订日志", "入住日志", "退房日志", "订单异动日志", "账务日志", "离店日志", "会员日志", "门锁日志", "其他" };
            // First query: all types, no subtype, no room number and no guest name, using the
            // default page index and size from Constants.
            QuerySelect("全部", "", Starttime, Endtime, null, null,Constants.PageIndex,Constants.Pagesize);
        }

        public void Refresh()
        {
            
        }

        #region 公共属性

        /// <summary>
        /// 分页实体模型
        /// </summary>
        public DataPage<TUCheckInLog> Page
        {
            // Lazy creation means bindings read an empty page, not null, before the first search
            // finishes.
            get { return _page ?? (_page = new DataPage<TUCheckInLog>()); }
            set { _page = value;RaisePropertyChanged("Page"); }
        }

        /// <summary>
        /// Category chosen in the view. Inint sets it, but QuerySelect gets its category as a
        /// parameter and does not read this property.
        /// </summary>
        public string Selectbussniestype
        {
            get { return _selectbussinesstype; }
            set { _selectbussinesstype = value;
                RaisePropertyChanged("Selectbussniestype");
            }
        }

        public ObservableCollection<string> BussniestypeList
        {
            get { return _bussniestypeList; }
            set { _bussniestypeList = value;RaisePropertyChanged("BussniestypeList"); }
        }
        /// <summary>
        /// Display rows for the current page. Only rows whose big type starts with Y end up here.
        /// </summary>
        public ObservableCollection<BusinessLogModels> BusinessList
        {
            get { return _businessList; }
            set { _businessList = value; RaisePropertyChanged("BusinessList"); }
        }

        /// <summary>
        /// Lower bound of the query window. Inint sets it and passes it to QuerySelect, which
        /// copies it into both the filter and each display row.
        /// </summary>
        public DateTime Starttime
        {
            get { return _starttime; }
            set { _starttime = value;RaisePropertyChanged("Starttime"); }
        }

        /// <summary>
        /// Upper bound of the query window, set the same way as Starttime.
        /// </summary>
        public DateTime Endtime
        {
            get { return _endtime; }
            set { _endtime = value;RaisePropertyChanged("Endtime"); }
        }

        #endregion

        /// <summary>
        /// 查询业务日志
        /// </summary>
        /// <param name="bigbusinestype">日志大类</param>
        /// <param name="businestype">日志小类</param>
        public void QuerySelect(string bigbusinestype, string businestype, DateTime? sarttime, DateTime? endTime, string romno, string name,int pageindex, int pagesize)
        {
            // Empties the visible list at once, before the search starts, so old rows are gone
            // while the new page loads.
            _businessList.Clear();
            // Marks the view busy; only the completion delegate passed to LoadData sets it back to
            // false.
            IsBusy = true;
            AsyncLoadData asy = new AsyncLoadData();
            // Gives AsyncLoadData two delegates: the search-and-map work first, then the
            // completion step that clears IsBusy.
            asy.LoadData(() =>
                {
                    // Turns the category and subtype names into a type code; an unknown or
                    // all-types category gives "0".
                    string businesss = GetBusinesstype(bigbusinestype, businestype);
                    // The filter model carries the time range, room number and guest name as
                    // given; null values are passed on unchanged.
                    TUCheckInLog wheremodel = new TUCheckInLog();
                    wheremodel._starttime = sarttime;
                    wheremodel._endtime = endTime;
                    wheremodel._room_no = romno;
                    wheremodel._name = name;
                    // "0" means no category matched, so both type fields stay unset and every type
                    // is searched.
                    if (!businesss.Equals("0"))
                    {
                        wheremodel._bigbusiness_type = businesss;
                        // Subtype filtering only happens when a subtype name is given. The code
                        // stored here is the same full string just put in _bigbusiness_type, which
                        // already holds the subtype part when GetBusinesstype matched one.
                        if (!string.IsNullOrEmpty(businestype))
                        {
                            wheremodel._business_type = businesss;
                        }
                    }
                    // The search result replaces Page, which raises a Page change for bindings;
                    // the page index and size go in a PageUtil built here.
                    Page = UserConnect.SearchUCheckInLog(wheremodel, new PageUtil() { _pageIndex = pageindex, _pagesize = pagesize });
                    // Keeps only rows whose big type code begins with Y. Each row must have a
                    // non-empty _bigbusiness_type, because Substring(0,1) throws on an empty
                    // string and a null value fails before it.
                    foreach (var item in Page.List.Where(p => p._bigbusiness_type.Substring(0,1).Equals("Y")))
                    {
                        BusinessLogModels model = new BusinessLogModels();
                        // The time fields of each display row hold the query window that was asked
                        // for, not times read from the log row.
                        model.StarTime = sarttime;
                        model.EndTime = endTime;
                        model.Orderno = item._order_no;
                        model.UserName = item._name;
                        // The row's creation time is kept as its own field, separate from the
                        // query window above.
                        model.CreatDate = item._create_time;
                        model.Creater = item._creater;
                        // Shows the enum member name decoded from the row's subtype code; codes
                        // not listed in GetBusinesstypeByChinesse show the YdddLog.Book name.
                        model.BusinessType = GetBusinesstypeByChinesse(item._business_type);
                        model.BusinessDail = item._business_detail;
                        model.RoomNo = item._room_no;
                        // Rows are added in the order the service returned them, so the display
                        // order follows the service.
                        BusinessList.Add(model);
                    }
                },
                   () =>
                   {
                       // Completion step: it clears the busy flag once the load is done.
                       IsBusy = false;
                   });
        }

        /// <summary>
        /// 业务类型
        /// </summary>
        public string GetBusinesstype(string Businestype,string smallbusinestype)
        {
            // Outer switch on the category name. A null category goes to the default case, which
            // returns "0", so no exception is raised.
            switch (Businestype)
            {
                case "预订日志":
                    switch (smallbusinestype)
                    {
                        case "取消预订":
                            // The booking branch joins enum text and an int by string
                            // concatenation. This gives the same shape as the Convert.ToString
                            // form used in the other branches.
                            return Constants.LogType.Y.ToString() + (int)Constants.LogType.Yd + "-" + (int)Constants.YdddLog.CancelBook;
                        case "修改预订":
                            return Constants.LogType.Y.ToString() + (int)Constants.LogType.Yd + "-" + (int)Constants.YdddLog.EditBusiness;
                        case "预订排房":
                            return Constants.LogType.Y.ToString() + (int)Constants.LogType.Yd + "-" + (int)Constants.YdddLog.SchedBook;
                        case "预订账务":
                            return Constants.LogType.Y.ToString() + (int)Constants.LogType.Yd + "-" + (int)Constants.YdddLog.EditAccounting;
                        case "预订":
                            return Constants.LogType.Y.ToString() + (int)Constants.LogType.Yd + "-" + (int)Constants.YdddLog.Book;
                        case "确认预定":
                            return Constants.LogType.Y.ToString() + (int)Constants.LogType.Yd + "-" + (int) Constants.YdddLog.ConfirmBook;
                        case "拒绝预定":
                            return Constants.LogType.Y.ToString() + (int)Constants.LogType.Yd + "-" + (int) Constants.YdddLog.RefusedBook;
                        case "NoShow":
                            return Constants.LogType.Y.ToString() + (int)Constants.LogType.Yd + "-" + (int) Constants.YdddLog.NoShow;
                        // A subtype that is unmatched, empty or null gives the code for the whole
                        // category with no "-" part. For booking this is the text of LogType.Y
                        // followed by the integer of LogType.Yd.
                        default:
                            return Constants.LogType.Y + Convert.ToString((int)Constants.LogType.Yd);
                    }
                case "入住日志":
                    switch (smallbusinestype)
                    {
                        case "团队入住":
                            // From here on, each branch builds its code the same way: the
                            // category's LogType integer, then "-" and the subtype member's
                            // integer.
                            return Constants.LogType.Y + Convert.ToString((int) Constants.LogType.Rz) + "-" +
                                   Convert.ToString((int) Constants.Rzddlog.GroupCheckin);
                        case "预订入住":
                            return Constants.LogType.Y + Convert.ToString((int) Constants.LogType.Rz) + "-" + Convert.ToString((int) Constants.Rzddlog.CheckIn);
                        case "直接入住":
                            return Constants.LogType.Y + Convert.ToString((int) Constants.LogType.Rz) + "-" + Convert.ToString((int) Constants.Rzddlog.DirectCheckIn);
                        case "OTA去哪儿入住":
                            return Constants.LogType.Y + Convert.ToString((int)Constants.LogType.Rz) + "-" +
                                   Convert.ToString((int)Constants.Rzddlog.QunarChenkIn);
                        case "艺龙入住":
                            return Constants.LogType.Y + Convert.ToString((int)Constants.LogType.Rz) + "-" +
                                   Convert.ToString((int)Constants.Rzddlog.IlongChenkIn);
                        case "携程入住":
                            return Constants.LogType.Y + Convert.ToString((int)Constants.LogType.Rz) + "-" +
                                   Convert.ToString((int)Constants.Rzddlog.CtripCheckIn);
                        case "携程闪住":
                            return Constants.LogType.Y + Convert.ToString((int)Constants.LogType.Rz) + "-" +
                                   Convert.ToString((int)Constants.Rzddlog.CtripMinuteRoom);
                        default:
                            return Constants.LogType.Y + Convert.ToString((int) Constants.LogType.Rz);
                    }
                case "退房日志":
                    switch (smallbusinestype)
                    {
                        case "走结":
                            return Constants.LogType.Y + Convert.ToString((int) Constants.LogType.Tf) + "-" +
                                   Convert.ToString((int) Constants.TfLog.Leave);
                        case "结账退房":
                            return Constants.LogType.Y + Convert.ToString((int) Constants.LogType.Tf) + "-" +
                                   Convert.ToString((int) Constants.TfLog.ChenkOut);
                        case "OTA去哪儿退房":
                            return Constants.LogType.Y + Convert.ToString((int)Constants.LogType.Tf) + "-" +
                                   Convert.ToString((int)Constants.TfLog.QunarCheckOut);
                        case "艺龙退房":
                            return Constants.LogType.Y + Convert.ToString((int)Constants.LogType.Tf) + "-" +
                                   Convert.ToString((int)Constants.TfLog.IlongCheckOut);
                        case "携程退房":
                            return Constants.LogType.Y + Convert.ToString((int)Constants.LogType.Tf) + "-" +
                                   Convert.ToString((int)Constants.TfLog.CtripCheckOut);
                        default:
                            return Constants.LogType.Y + Convert.ToString((int) Constants.LogType.Tf);
                    }
                case "账务日志":
                    switch (smallbusinestype)
                    {
                        case "押金":
                            return Constants.LogType.Y + Convert.ToString((int) Constants.LogType.Zw) + "-" +
                                   Convert.ToString((int) Constants.ZwLog.YJLog);
                        case "收款结算":
                            return Constants.LogType.Y + Convert.ToString((int) Constants.LogType.Zw) + "-" +
                                   Convert.ToString((int) Constants.ZwLog.Sklog);
                        default:
                            return Constants.LogType.Y + Convert.ToString((int) Constants.LogType.Zw);
                    }
                case "订单异动日志":
                    switch (smallbusinestype)
                    {
                        case "续住":
                            return Constants.LogType.Y + Convert.ToString((int) Constants.LogType.Dd) + "-" +
                                   Convert.ToString((int) Constants.OrderYdLog.PostPones);
                        case "换房":
                            return Constants.LogType.Y + Convert.ToString((int) Constants.LogType.Dd) + "-" +
                                   Convert.ToString((int) Constants.OrderYdLog.RoomChange);
                        case "更改入住标准":
                            return Constants.LogType.Y + Convert.ToString((int) Constants.LogType.Dd) + "-" +
                                   Convert.ToString((int) Constants.OrderYdLog.ModifyingTheStandard);
                        case "团队":
                            return Constants.LogType.Y + Convert.ToString((int) Constants.LogType.Dd) + "-" +
                                   Convert.ToString((int) Constants.OrderYdLog.Team);
                        case "更改客人信息":
                            return Constants.LogType.Y + Convert.ToString((int) Constants.LogType.Dd) + "-" +
                                   Convert.ToString((int) Constants.OrderYdLog.ChangeStaying);
                        case "更改房价":
                            return Constants.LogType.Y + Convert.ToString((int) Constants.LogType.Dd) + "-" +
                                   Convert.ToString((int) Constants.OrderYdLog.ModifyTheroomRate);
                        case "更改订单所属":
                            return Constants.LogType.Y + Convert.ToString((int) Constants.LogType.Dd) + "-" +
                                   Convert.ToString((int) Constants.OrderYdLog.ChangeBooking);
                        case "联房":
                            return Constants.LogType.Y + Convert.ToString((int) Constants.LogType.Dd) + "-" +
                                   Convert.ToString((int) Constants.OrderYdLog.LinkRoom);
                        case "退出联房":
                            return Constants.LogType.Y + Convert.ToString((int) Constants.LogType.Dd) + "-" +
                                   Convert.ToString((int) Constants.OrderYdLog.QuitTeaming);
                        case "退出团队":
                            return Constants.LogType.Y + Convert.ToString((int) Constants.LogType.Dd) + "-" +
                                   Convert.ToString((int) Constants.OrderYdLog.QuitTheTeam);
                        case "零消费退房":
                            return Constants.LogType.Y + Convert.ToString((int) Constants.LogType.Dd) + "-" +
                                   Convert.ToString((int) Constants.OrderYdLog.NoExpensesLog);
                        case "取消自动计费":
                            return Constants.LogType.Y + Convert.ToString((int) Constants.LogType.Dd) + "-" +
                                   Convert.ToString((int) Constants.OrderYdLog.CancelAutoChrge);
                        case "更改订单备注":
                            return Constants.LogType.Y + Convert.ToString((int)Constants.LogType.Dd) + "-" + Convert.ToString((int)Constants.OrderYdLog.OrderRemark);
                        default:
                            return Constants.LogType.Y + Convert.ToString((int) Constants.LogType.Dd);
                    }
                case "其他":
                    switch (smallbusinestype)
                    {
                        case "中介":
                            return Constants.LogType.Y + Convert.ToString((int) Constants.LogType.Qt) + "-" +
                                   Convert.ToString((int) Constants.Other.Agent);
                        case "会员":
                            return Constants.LogType.Y + Convert.ToString((int) Constants.LogType.Qt) + "-" +
                                   Convert.ToString((int) Constants.Other.Member);
                        case "单位":
                            return Constants.LogType.Y + Convert.ToString((int) Constants.LogType.Qt) + "-" +
                                   Convert.ToString((int) Constants.Other.Unit);
                        case "交班":
                            return Constants.LogType.Y + Convert.ToString((int) Constants.LogType.Qt) + "-" +
                                   Convert.ToString((int) Constants.Other.ClassHandOver);
                        case "账套撤销结账":
                            return Constants.LogType.Y + Convert.ToString((int) Constants.LogType.Qt) + "-" +
                                   Convert.ToString((int) Constants.Other.CheckOut);
                        default:
                            return Constants.LogType.Y + Convert.ToString((int) Constants.LogType.Qt);
                    }
                case "会员日志":
                    switch (smallbusinestype)
                    {
                        case "制会员卡":
                            return Constants.LogType.Y + Convert.ToString((int) Constants.LogType.Hy) + "-" +
                                   Convert.ToString((int) Constants.MemberLog.MemberMake);
                        case "补会员卡":
                            return Constants.LogType.Y + Convert.ToString((int) Constants.LogType.Hy) + "-" +
                                   Convert.ToString((int) Constants.MemberLog.MemberBookcard);
                        case "会员充值":
                            return Constants.LogType.Y + Convert.ToString((int) Constants.LogType.Hy) + "-" +
                                   Convert.ToString((int) Constants.MemberLog.MemberReCharge);
                        default:
                            return Constants.LogType.Y + Convert.ToString((int) Constants.LogType.Hy);
                    }
                case "离店日志":
                    switch (smallbusinestype)
                    {
                        case "走结结算":
                            return Constants.LogType.Y + Convert.ToString((int) Constants.LogType.Ld) + "-" +
                                   Convert.ToString((int) Constants.LdLog.LeaveBalack);
                        case "反结账":
                            return Constants.LogType.Y + Convert.ToString((int) Constants.LogType.Ld) + "-" +
                                   Convert.ToString((int) Constants.LdLog.ReCheckOut);
                        default:
                            return Constants.LogType.Y + Convert.ToString((int) Constants.LogType.Ld);
                    }
                // The door-lock category uses LogType.Sj as its category number.
                case "门锁日志":
                    switch (smallbusinestype)
                    {
                        case "续住制卡":
                            return Constants.LogType.Y + Convert.ToString((int) Constants.LogType.Sj) + "-" +
                                   Convert.ToString((int) Constants.LockLog.XzLog);
                        case "门锁清卡":
                            return Constants.LogType.Y + Convert.ToString((int) Constants.LogType.Sj) + "-" +
                                   Convert.ToString((int) Constants.LockLog.CrLog);
                        case "新发卡":
                            return Constants.LogType.Y + Convert.ToString((int) Constants.LogType.Sj) + "-" +
                                   Convert.ToString((int) Constants.LockLog.XfkLog);
                        default:
                            return Constants.LogType.Y + Convert.ToString((int) Constants.LogType.Sj);
                    }
                // Any category not listed, including the all-types entry, gives the "0" sentinel
                // that QuerySelect treats as no type filter.
                default:
                    return Convert.ToString(0);
            }
        }

         /// <summary>
        /// 业务类型
        /// </summary>
        public string GetBusinesstypeByChinesse(string smallbusinesstype)
        {
            // Starts empty, but every path through the switch below sets it, so the method never
            // returns an empty string.
            var result = string.Empty;
            // A null code matches no case and goes to the default, so no exception is raised.
            switch (smallbusinesstype)
            {
                case "Y1-1":
                    result = Constants.YdddLog.CancelBook.ToString();
                    break;
                case "Y1-2":
                    result = Constants.YdddLog.EditBusiness.ToString();
                    break;

                case "Y1-3":
                    result = Constants.YdddLog.SchedBook.ToString();
                    break;

                case "Y1-4":
                    result = Constants.YdddLog.EditAccounting.ToString();
                    break;

                case "Y1-5":
                    result = Constants.YdddLog.ConfirmBook.ToString();
                    break;

                case "Y1-6":
                    result = Constants.YdddLog.RefusedBook.ToString();
                    break;

                case "Y1-7":
                    result = Constants.YdddLog.NoShow.ToString();
                    break;

                // Check-in codes start at 0 here, while booking codes start at 1; each key is
                // matched as it stands, without arithmetic.
                case "Y2-0":
                    result = Constants.Rzddlog.CheckIn.ToString();
                    break;

                case "Y2-1":
                    result = Constants.Rzddlog.GroupCheckin.ToString();
                    break;

                case "Y2-2":
                    result = Constants.Rzddlog.DirectCheckIn.ToString();
                    break;

                case "Y2-4":
                    result = Constants.Rzddlog.QunarChenkIn.ToString();
                    break;

                case "Y2-5":
                    result = Constants.Rzddlog.IlongChenkIn.ToString();
                    break;

                case "Y2-6":
                    result = Constants.Rzddlog.CtripCheckIn.ToString();
                    break;

                case "Y2-7":
                    result = Constants.Rzddlog.CtripMinuteRoom.ToString();
                    break;

                case "Y3-0":
                    result = Constants.OrderYdLog.PostPones.ToString();
                    break;

                case "Y3-1":
                    result = Constants.OrderYdLog.RoomChange.ToString();
                    break;

                case "Y3-2":
                    result = Constants.OrderYdLog.ModifyTheroomRate.ToString();
                    break;

                case "Y3-3":
                    result = Constants.OrderYdLog.ChangeBooking.ToString();
                    break;

                case "Y3-4":
                    result = Constants.OrderYdLog.ChangeStaying.ToString();
                    break;

                case "Y3-5":
                    result = Constants.OrderYdLog.ModifyingTheStandard.ToString();
                    break;

                case "Y3-6":
                    result = Constants.OrderYdLog.LinkRoom.ToString();
                    break;

                case "Y3-7":
                    result = Constants.OrderYdLog.Team.ToString();
                    break;


                case "Y3-8":
                    result = Constants.OrderYdLog.QuitTeaming.ToString();
                    break;


                case "Y3-9":
                    result = Constants.OrderYdLog.QuitTheTeam.ToString();
                    break;


                case "Y3-10":
                    result = Constants.OrderYdLog.NoExpensesLog.ToString();
                    break;


                case "Y3-11":
                    result = Constants.OrderYdLog.CancelAutoChrge.ToString();
                    break;


                case "Y3-12":
                    result = Constants.OrderYdLog.OrderRemark.ToString();
                    break;


                case "Y4-0":
                    result = Constants.ZwLog.YJLog.ToString();
                    break;

                case "Y4-1":
                    result = Constants.ZwLog.Sklog.ToString();
                    break;


                case "Y5-0":
                    result = Constants.TfLog.ChenkOut.ToString();
                    break;

                case "Y5-1":
                    result = Constants.TfLog.Leave.ToString();
                    break;

                case "Y5-2":
                    result = Constants.TfLog.QunarCheckOut.ToString();
                    break;
                case "Y5-3":
                    result = Constants.TfLog.IlongCheckOut.ToString();
                    break;
                case "Y5-4":
                    result = Constants.TfLog.CtripCheckOut.ToString();
                    break;
                    
                case "Y6-0":
                    result = Constants.Other.ClassHandOver.ToString();
                    break;

                case "Y6-1":
                    result = Constants.Other.Member.ToString();
                    break;

                case "Y6-2":
                    result = Constants.Other.Unit.ToString();
                    break;

                case "Y6-3":
                    result = Constants.Other.Agent.ToString();
                    break;
                case "Y6-4":
                    result = Constants.Other.CheckOut.ToString();
                    break;
                case "Y7-0":
                    result = Constants.MemberLog.MemberMake.ToString();
                    break;                
                case "Y7-1":
                    result = Constants.MemberLog.MemberBookcard.ToString();
                    break;
                
                case "Y7-2":
                    result = Constants.MemberLog.MemberReCharge.ToString();
                    break;

                case "Y8-0":
                    result = Constants.LdLog.LeaveBalack.ToString();
                    break;

                case "Y8-1":
                    result = Constants.LdLog.ReCheckOut.ToString();
                    break;
                case "Y8-2":
                    result = Constants.LdLog.OtherLeave.ToString();
                    break;

                case "Y9-0":
                    result = Constants.LockLog.XzLog.ToString();
                    break;

                case "Y9-1":
                    result = Constants.LockLog.CrLog.ToString();
                    break;

                case "Y9-2":
                    result = Constants.LockLog.XfkLog.ToString();
                    break;

                case "Y9-3":
                    result = Constants.LockLog.BfkLog.ToString();
                    break;

                // Any code not listed, including a category-only code with no "-" part, gives the
                // name of YdddLog.Book.
                default:
                    result = Constants.YdddLog.Book.ToString();
                    break;
            }
            return result;
        }

        #region 查询

        /// <summary>
        /// Command handler for the category selector. The command parameter is expected to be a
        /// category name.
        /// </summary>
        private void QuerySelects(object o)
        {
            // Clears the visible rows at once, whatever the parameter is.
            _businessList.Clear();
            // A parameter that is not a string becomes null through the "as" cast, matches no case
            // and leaves the list empty.
            string type = o as string;
            string sm = string.Empty;
            switch (type)
            {
                case "全部":
                    break;
                case "预订日志":

                    break;

                case "入住日志":

                    break;

                case "退房日志":

                    break;

                case "订单异动日志":

                    break;

                case "账务日志":

                    break;


                case "会员日志":

                    break;

                case "离店日志":

                    break;

                case "门锁日志":

                    break;
                case "其他":

                    break;


            }
        }

        //查询命名
        public DelegateCommand<object> SelectCleanWayCommand
        {
            // Every read of this property builds a new DelegateCommand. Bindings that cache it
            // keep the instance they first got.
            get
            {
                // Links the selector to QuerySelects, with CanExecBusinestype as the can-execute
                // check.
                return new DelegateCommand<object>(QuerySelects, CanExecBusinestype);
            }
        }

        /// <summary>
        /// Can-execute check for the selector command. It returns true for every parameter, so the
        /// command is always enabled.
        /// </summary>
        public bool CanExecBusinestype(object o)
        {
            return true;
        }

        #endregion
    }
}
