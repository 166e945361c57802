/*
 * View model for a window that lists bookings page by page and loads the full details of one
 * booking. The constructors only preselect a date filter; QueryCheckBook builds a TUReserve query
 * from the selected date option plus Name and BatchNo, fetches a page through UserConnect, and
 * sets each row's displayed state and Rzbtn flag. GetReserveRoomList fills a single booking with
 * its customer, pricing standard and rooms, looking names up through UserConnect, HotelConnect and
 * RoomConnect. It also shares its room collection with _ReserveRoomList. Every bindable property
 * raises a change notification under its own name, and CleanCommand resets the two text filters.
 */
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Common;
using Common.Command;
using Common.ViewModelBase;
using Model;
using Common.Event;
using Model.UserModels;
using System.Windows.Controls;
using Reception.ViewModel;
using Model.ServiceConnect;
using Model.HotelModels;
using Model.HotelService;
using Telerik.Windows.Controls;
using Model.RoomService;
using GalaSoft.MvvmLight.Messaging;

namespace DestineManagement.ViewModel
{
    /// <summary>
    /// Bound to the booking lookup window; holds the filter inputs, the current result page and the
    /// rooms of the last booking passed to GetReserveRoomList.
    /// </summary>
    public class CheckBookWindowViewModel : BaseViewModel
    {
        #region 属性绑定

        public CheckBookWindowViewModel(DestineManagementBusModel Destine)
        {
            // Both constructors only preselect the date option through Refresh; no bookings are
            // fetched until QueryCheckBook is called.
            Refresh(Common.Constants.PageIndex, Common.Constants.Pagesize);

        }
        public CheckBookWindowViewModel()
        {
            Refresh(Common.Constants.PageIndex, Common.Constants.Pagesize);

        }

        public void Refresh(int pageindex, int pagesize)
        {
            // Picks the entry of OrderDateList whose OrderDate equals Bookdate1; if none matches,
            // null is stored and the SelectOrderDate getter then creates an empty OrderInquiryDate
            // instead.
            SelectOrderDate = OrderDateList.FirstOrDefault(x => x.OrderDate == Common.Constants.Bookdate1);
        }

        /// <summary>
        /// 关键条件查询预定信息
        /// </summary>
        public void QueryCheckBook(OrderInquiryDate itemdate, int pageindex, int pagesize)
        {
            // Stores the chosen option first, so the binding shows it even while the query below
            // runs.
            SelectOrderDate = itemdate;
            ReserveList.Clear();
            // All ranges are based on the time returned by HotelConnect.GetDateTime, not on the
            // local machine clock.
            DateTime endtime = HotelConnect.GetDateTime();
            TUReserve uReserve = new TUReserve();
            // Queries with state "0", the value GetSateByrerseve in this class displays as 预订;
            // Name and BatchNo are passed as entered, null after CleanCom.
            uReserve._state = "0";
            uReserve._name = Name;
            uReserve._batch_no = BatchNo;

            // With base day D: Bookdate1 gives D to D, Bookdate2 gives D-1 to D-1, Bookdate3 gives
            // D+1 to D plus two months, Bookdate4 gives D-1 to D plus two months. Any other option
            // leaves both in-time fields unset.
            if (itemdate.OrderDate == Common.Constants.Bookdate1)//今日入住
            {
                uReserve._in_time = endtime;
                uReserve._in_time1 = endtime;
            }
            else if (itemdate.OrderDate == Common.Constants.Bookdate2)//昨日入住
            {
                uReserve._in_time = endtime.AddDays(-1);
                uReserve._in_time1 = endtime.AddDays(-1);
            }
            else if (itemdate.OrderDate == Common.Constants.Bookdate3)//未来入住
            {
                uReserve._in_time = endtime.AddDays(1);
                uReserve._in_time1 = endtime.AddMonths(2);
            }
            else if (itemdate.OrderDate == Common.Constants.Bookdate4)//全部入住
            {
                uReserve._in_time = endtime.AddDays(-1);
                uReserve._in_time1 = endtime.AddMonths(2);
            }
            // Page index and size are passed straight through, so the server decides what a page
            // contains.
            PageUtil page = new PageUtil { _pageIndex = pageindex, _pagesize = pagesize };

            Page = UserConnect.QueryUReserveAndRoom(uReserve, page, "0");
            // ReserveList is replaced by the returned list; the Clear above empties the old bound
            // collection before the call.
            ReserveList = Page.List;
            // The room-assignment text drives both the shown state and whether Rzbtn is enabled: 是
            // and 部分排房 enable it, 否 disables it. Other values leave the row unchanged, and a null
            // _IsTownHouse throws on Equals.
            foreach (DestineManagementBusModel obj in ReserveList)
            {
                if (obj._IsTownHouse.Equals("是"))
                {
                    obj._Reserve._state = "已排房";
                    obj.Rzbtn = true;
                }
                else if (obj._IsTownHouse.Equals("否"))
                {
                    obj._Reserve._state = "未排房";
                    obj.Rzbtn = false;
                }
                else if (obj._IsTownHouse.Equals("部分排房"))
                {
                    obj._Reserve._state = "部分排房";
                    obj.Rzbtn = true;
                }
            }
            // Writes the requested index onto the returned page so the pager shows the page the
            // user asked for.
            Page.PageUtil._pageIndex = pageindex;
        }

        /// <summary>
        /// Loads details into the passed item in place and also exposes its rooms through
        /// _ReserveRoomList.
        /// </summary>
        public void GetReserveRoomList(DestineManagementBusModel item)
        {
            #region 客户类型，客户名称
            // Only the first non-blank of member number, protocol unit and medi code is used, in
            // that order; if all are blank the customer fields are left as they were.
            if (!String.IsNullOrWhiteSpace(item._Reserve._menber_no)) //散客
            {
                item._SelectCustomer.CustomerType = "1";
                item._SelectCustomer.CustomerCode = item._Reserve._menber_no;

                // Looks only for a member with _member_state 1; if none is found, type and code
                // are still set but the name is left unchanged.
                MemberClient client = UserConnect.QueryUMember(new TUMember { _acc_no = item._Reserve._menber_no, _member_state = 1 }).FirstOrDefault();
                if (client != null)
                {
                // First throws if no member type matches the member's _member_type.
                TUMemberType tmt = UserConnect.SearchUMemberType(new TUMemberType() { _type_code = client._member_type }).First();

                //20151126优化会员档案选择界面（将会员类型应用到静态综合查询中）
                string TypeName = string.Empty;
                // For name A, type T and card 123 this gives A(T123); without a type name it gives
                // A(123). The type name and card number are joined with no separator.
                if (!string.IsNullOrWhiteSpace(tmt._type_name))
                {
                    TypeName = "(" + tmt._type_name + client._card_no + ")";
                }
                else
                {
                    TypeName = "(" + client._card_no + ")";
                }

                item._SelectCustomer.CustormerName = client._name + TypeName;
                }
            }
            else if (!String.IsNullOrWhiteSpace(item._Reserve._unit_acc_no))//协议单位
            {
                item._SelectCustomer.CustomerType = "2";
                item._SelectCustomer.CustomerCode = item._Reserve._unit_acc_no;
                // First throws if no protocol unit matches the archive number; the same holds for
                // the medi lookup below.
                item._SelectCustomer.CustormerName = UserConnect.SearchUProtocolUnit(new TUProtocolUnit { _archives_no = item._Reserve._unit_acc_no }).First()._name;
            }
            else if (!String.IsNullOrWhiteSpace(item._Reserve._medi_code))//中介单位
            {
                item._SelectCustomer.CustomerType = "3";
                item._SelectCustomer.CustomerCode = item._Reserve._medi_code;
                item._SelectCustomer.CustormerName = UserConnect.SearchUMedi(new TUMedi { _medi_code = item._Reserve._medi_code }).First()._medi_name;
            }
            #endregion

            #region 标准代码，标准名称
            // Each branch sets one standard flag, queries by _standard, takes the first match as
            // the selected standard and copies every match into CheckInStandardObc with its out
            // time. A null _standard_type throws on Equals, and a value other than 1, 2 or 3
            // changes nothing. The flags are only ever set to true here.
            if (item._Reserve._standard_type.Equals("1"))////按正常标准
            {
                item.NormalStandard = true;
                ObservableCollection<THStandard> standardList = HotelConnect.SearchHStandard(new THStandard { _standard_code = item._Reserve._standard });

                // With no match the selected standard keeps its previous code and name, while the
                // list below is still emptied.
                if (standardList.Any())
                {
                    item._SelectStandard.StandardCode = standardList.First()._standard_code;
                    item._SelectStandard.StandardName = standardList.First()._standard_name;
                }
                // Cleared before refilling so that loading the same item again does not duplicate
                // entries.
                item.CheckInStandardObc.Clear();
                foreach (THStandard standard in standardList)
                {
                    CheckInStandard cistandard = new CheckInStandard { StandardCode = standard._standard_code, StandardName = standard._standard_name, OutTime = standard._out_time };
                    item.CheckInStandardObc.Add(cistandard);
                }
            }
            else if (item._Reserve._standard_type.Equals("3"))//按钟点特价标准
            {
                item.PreferentialStandard = true;
                ObservableCollection<TRSpecialRoom> specialList = RoomConnect.SearchRSpecialRoom(new TRSpecialRoom { _plan_code = item._Reserve._standard });
                if (specialList.Any())
                {
                    item._SelectStandard.StandardCode = specialList.First()._plan_code;
                    item._SelectStandard.StandardName = specialList.First()._planname;
                }

                item.CheckInStandardObc.Clear();
                foreach (TRSpecialRoom special in specialList)
                {
                    CheckInStandard cistandard = new CheckInStandard { StandardCode = special._plan_code, StandardName = special._planname, OutTime = special._out_time };
                    item.CheckInStandardObc.Add(cistandard);
                }
            }
            else if (item._Reserve._standard_type.Equals("2"))//按优惠标准
            {
                item.HourStandard = true;
                ObservableCollection<TRHourRoom> hourList = RoomConnect.SearchRHourRoom(new TRHourRoom { _z_code = item._Reserve._standard });
                if (hourList.Any())
                {
                    item._SelectStandard.StandardCode = hourList.First()._z_code;
                    item._SelectStandard.StandardName = hourList.First()._z_name;
                }

                item.CheckInStandardObc.Clear();
                foreach (TRHourRoom hour in hourList)
                {
                    // Hour rooms supply _end_time as the out time, where the other two kinds use
                    // _out_time.
                    CheckInStandard cistandard = new CheckInStandard { StandardCode = hour._z_code, StandardName = hour._z_name, OutTime = hour._end_time };
                    item.CheckInStandardObc.Add(cistandard);
                }

            }
            #endregion

            // Rooms are fetched by the booking's order number alone.
            item._ReserveRoomList = UserConnect.SelectDestineRoom(new TUReserve { _order_no = item._Reserve._order_no }); //获取预订房间集合
            #region 获取房间的价格方案
            // Same collection instance as the item's, so the plan changes in the loop below appear
            // through both.
            _ReserveRoomList = item._ReserveRoomList;
            foreach (ResserveRoomModel obj in item._ReserveRoomList)
            {
                #region //价格方案
                // A _is_handprice of 1 selects FJFASGFJ with no event, and 2 selects FJFAHDFJ and
                // looks up the event by activity code. Any other value, null included, selects
                // FJFASK.
                if (obj._ReserveRoom._is_handprice == 1 && obj._ReserveRoom._is_handprice != null)
                {
                    obj._SelectHousePlan = Constants.FJFASGFJ;
                    obj.SelectActivitytype.Event_name = "无";

                }
                else if (obj._ReserveRoom._is_handprice == 2 && obj._ReserveRoom._is_handprice != null)
                {
                    obj._SelectHousePlan = Constants.FJFAHDFJ;
                    THEventMain eventMain = HotelConnect.SearchTHEventMain(new THEventMain { _event_code = obj._ReserveRoom._activity_code }).FirstOrDefault();
                    // If no event matches, the existing event name is kept rather than reset to 无.
                    if (eventMain != null)
                    {
                        obj.SelectActivitytype.Event_name = eventMain._event_name;
                    }
                }
                else
                {
                    obj._SelectHousePlan = Constants.FJFASK;
                    obj.SelectActivitytype.Event_name = "无";
                }
                #endregion
            }

            #endregion
        }

        #endregion

        #region 命令

        /// <summary>
        /// 清除命令
        /// </summary>
        private RelayCommand _cleanCommand;

        public ICommand CleanCommand
        {
            // Created on first access and reused afterwards.
            get { return _cleanCommand ?? (_cleanCommand = new RelayCommand(param => CleanCom())); }
        }

        private void CleanCom()
        {
            // Only the two text filters are cleared; the selected date option stays and no query
            // is re-run.
            Name = null;
            BatchNo = null;
        }
        #endregion

        #region 页面属性绑定
        private ObservableCollection<OrderInquiryDate> _orderdateList;

        /// <summary>
        /// 日期列表
        /// </summary>
        public ObservableCollection<OrderInquiryDate> OrderDateList
        {
            get
            {
                if (_orderdateList == null)
                {
                    // Built once on first read, in the order all, today, yesterday, future.
                    _orderdateList = new ObservableCollection<OrderInquiryDate> 
                    {
                        new OrderInquiryDate{ OrderDate = Common.Constants.Bookdate4},
                        new OrderInquiryDate{ OrderDate = Common.Constants.Bookdate1},
                        new OrderInquiryDate{ OrderDate = Common.Constants.Bookdate2},
                        new OrderInquiryDate{ OrderDate = Common.Constants.Bookdate3}
                    };
                }
                return _orderdateList;
            }
            set
            {
                _orderdateList = value;
                RaisePropertyChanged("OrderDateList");
            }
        }

        private OrderInquiryDate _selectOrderDate;
        /// <summary>
        ///  选择列表
        /// </summary>
        public OrderInquiryDate SelectOrderDate
        {
            // Never returns null; an empty option is created on first read if nothing was
            // assigned.
            get { return _selectOrderDate ?? (_selectOrderDate = new OrderInquiryDate()); }
            set { _selectOrderDate = value; RaisePropertyChanged("SelectOrderDate"); }
        }

        private bool _isInquiry;

        /// <summary>
        /// 查询中
        /// </summary>
        public bool IsInquiry
        {
            get { return _isInquiry; }
            set { _isInquiry = value; RaisePropertyChanged("IsInquiry"); }
        }

        /// <summary>
        /// Holds the button text for the remarks toggle, not a flag; it starts as 更多&gt;&gt;.
        /// </summary>
        private string _isremark = "更多>>";
        /// <summary>
        /// 备注栏是否展开
        /// </summary>
        public string IsRemark
        {
            get { return _isremark; }
            set { _isremark = value; RaisePropertyChanged("IsRemark"); }
        }

        private String _name;
        /// <summary>
        /// 客户名
        /// </summary>
        public String Name
        {
            get { return _name; }
            set { _name = value; RaisePropertyChanged("Name"); }
        }

        private String _batchNo;
        /// <summary>
        /// 单号
        /// </summary>
        public String BatchNo
        {
            get { return _batchNo; }
            set { _batchNo = value; RaisePropertyChanged("BatchNo"); }
        }


        private DataPage<DestineManagementBusModel> _page;

        /// <summary>
        /// 分页显示预订单
        /// </summary>
        public DataPage<DestineManagementBusModel> Page
        {
            // Lazily created so bindings never see a null page before the first query.
            get { return _page ?? (_page = new DataPage<DestineManagementBusModel>()); }
            set { _page = value; RaisePropertyChanged("Page"); }
        }

        private ObservableCollection<DestineManagementBusModel> _reservelist;
        /// <summary>
        /// 预订集合
        /// </summary>
        public ObservableCollection<DestineManagementBusModel> ReserveList
        {
            // Lazily created; QueryCheckBook replaces it with the list from each returned page.
            get { return _reservelist ?? (_reservelist = new ObservableCollection<DestineManagementBusModel>()); }
            set { _reservelist = value; RaisePropertyChanged("ReserveList"); }
        }

        private DestineManagementBusModel _reserveitem;
        /// <summary>
        /// 预订信息
        /// </summary>
        public DestineManagementBusModel ReserveItem
        {
            // No default is created, so this stays null until the view assigns a booking.
            get { return _reserveitem; }
            set { _reserveitem = value; RaisePropertyChanged("ReserveItem"); }
        }

        /// <summary>
        /// 预订单状态
        /// </summary>
        /// <param name="states"></param>
        /// <returns></returns>
        private string GetSateByrerseve(string states)
        {
            // 0 maps to 预订 and 1 to 取消; any other value, null included, falls to 入住.
            string Stateval = String.Empty;
            switch (states)
            {
                case "0":
                    Stateval = "预订";
                    break;
                case "1":
                    Stateval = "取消";
                    break;
                default:
                    Stateval = "入住";
                    break;
            }
            return Stateval;
        }

        #endregion

        #region 预订房间集合
        ObservableCollection<ResserveRoomModel> _reserveroomlist;
        /// <summary>
        /// 预订房间集合
        /// </summary>
        public ObservableCollection<ResserveRoomModel> _ReserveRoomList
        {
            get
            {
                // Created on first read so bindings get an empty list instead of null.
                if (_reserveroomlist == null)
                {
                    _reserveroomlist = new ObservableCollection<ResserveRoomModel>();
                }
                return _reserveroomlist;
            }
            set
            {
                _reserveroomlist = value;
                // Notifies under the literal name _ReserveRoomList, which must match the property
                // name for bindings to update.
                this.RaisePropertyChanged("_ReserveRoomList");
            }
        }
        #endregion
    }
}
