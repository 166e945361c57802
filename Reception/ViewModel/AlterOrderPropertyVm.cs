/*
 * Backs the form for changing which customer an occupied room's order belongs to and how that
 * order is priced. Init must run first, because it stores the room state and its due check-out
 * time, which every later method reads. It fills the customer, house-plan, check-in standard and
 * activity selections from the stored order and the member, unit and intermediary tables. After
 * that, ChangedCust, or clearing the customer name, rebuilds the plan list, the standard, the
 * event list and the price for the new customer kind. Confirm re-reads the order, applies these
 * selections and saves them. After a successful save it refreshes the room state and writes a
 * change log and a room anomaly record.
 */
using Common;
using Common.Event;
using Common.ViewModelBase;
using Model;
using Model.HotelService;
using Model.RoomService;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace Reception.ViewModel
{
    public class AlterOrderPropertyVm : BaseViewModel
    {
        #region 参数

        /// <summary>
        /// Due check-out time worked out by the Get*Standard methods: the date of the order's due
        /// check-out plus the chosen standard's out time. It stays null until one of them succeeds.
        /// Confirm uses it only for orders whose stored standard type is 1, and otherwise falls
        /// back to the stored due time.
        /// </summary>
        DateTime? newDueCheckOutTime = null;

        /// <summary>
        /// Set by Init from the room state. Its date part is the day used for every new due
        /// check-out time. The Get*Standard methods read .Value without a check, so it must be
        /// non-null before they run.
        /// </summary>
        DateTime? orderCheckOutTime;

        /// <summary>
        /// Room code copied in Init. The price lookups use it to find the room and, through the
        /// room, its room type.
        /// </summary>
        string roomCode;
        /// <summary>
        /// Written only by GetEventList and read only by ChangeEventPrice, so a price change from
        /// an event is correct only after GetEventList has run for the current room.
        /// </summary>
        string roomTypeCode;

        /// <summary>
        /// Customer code passed as the archive number in GetEventList's event query. ChangedCust
        /// sets it for the member, unit and intermediary cases only.
        /// </summary>
        public string guestCode;
        /// <summary>
        /// Target kind sent with the event query: 4 for member, 5 for unit and 6 for intermediary,
        /// as set in ChangedCust.
        /// </summary>
        public short targetType;

        /// <summary>
        /// Room state handed to Init. Every later method reads its hand-price flag, room and order
        /// fields from here.
        /// </summary>
        RoomMaxStateModel roomMaxModel;

        /// <summary>
        /// Together with the next three flags, this marks which standard kind (1 to 4) the order
        /// uses. Init sets exactly one of them from _standard_type, and Confirm turns them back
        /// into the type code.
        /// </summary>
        private bool _normalStandard;

        private bool _preferentialStandard;

        private bool _hourStandard;

        private bool _freeStandard;

        /// <summary>
        /// Base price from GetSkRoomPrice that ChangeEventPrice discounts, raises or lowers.
        /// </summary>
        private float? StandardPrice = 0;

        /// <summary>
        /// Starts as an empty instance so bindings and Init can write its fields before any
        /// customer is chosen.
        /// </summary>
        private CheckInCustomer _selectCustomer = new CheckInCustomer();

        private ObservableCollection<CheckInStandard> _checkInStandardObc = new ObservableCollection<CheckInStandard>();

        /// <summary>
        /// Starts empty. Confirm treats a selection with no StandardCode as "no standard set" and
        /// refuses to save.
        /// </summary>
        private CheckInStandard _selectCheckInStandard = new CheckInStandard();

        private float? _price;

        /// <summary>
        /// Customer kinds, built lazily by the CustomerType getter. Code reads them by position: 0
        /// walk-in, 1 member, 2 unit, 3 intermediary.
        /// </summary>
        private ObservableCollection<CustomerType> _customerTypeObc;
        private CustomerType _selecCustomerType;

        /// <summary>
        /// House plan names. The list holds five entries until ChangedCust or the name-clear
        /// handler rebuilds it with three, so the positions mean different plans before and after.
        /// </summary>
        private ObservableCollection<string> _housePlanObc;
        private string _selectHousePlan;

        /// <summary>
        /// Selected activity price entry. The getter never returns null, so Confirm can read
        /// Event_code directly.
        /// </summary>
        private EventRoomPriceType selectactivitytype;
        private ObservableCollection<EventRoomPriceType> _EventRoomPriceTypeList;
        #endregion

        public AlterOrderPropertyVm()
        {

        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="_maxmodel"></param>
        public void Init(RoomMaxStateModel _maxmodel)
        {
            // Kept for the whole life of the view model; ChangedCust, the handlers and Confirm all
            // read it later.
            roomMaxModel = _maxmodel;

            orderCheckOutTime = _maxmodel._due_check_out_time;

            roomCode = _maxmodel._room_code;

            // Resets the selection to walk-in and blanks the customer codes first. If none of the
            // account lookups below finds a record, the form stays on walk-in.
            SelectCustomerType = CustomerType[0];
            SelectCustomer.CustomerCode = null;
            SelectCustomer.CustomerType = null;
            SelectCustomer.CustormerOther = null;
            SelectCustomer.MemberType = null;
            // The first access to HousePlanObc builds its five-entry list, so indexes up to 4 are
            // valid here.
            SelectHousePlan = HousePlanObc[0];
            #region 改名--会员
            // Member branch: looks up the member by account number and then finds the member's
            // type name. The display name is "name/(" + type name + card number + ")", with no
            // space between type and card. For example, name A, type Gold and card 007 give
            // "A/(Gold007)". Without a matching type it becomes "A/(007)".
            if (!string.IsNullOrWhiteSpace(_maxmodel._member_acc_no))
            {
                var memberList = UserConnect.QueryUMember(new TUMember() { _acc_no = _maxmodel._member_acc_no });
                var Mebertypelist = UserConnect.SearchUMemberType(new TUMemberType());
                if (memberList.Any())
                {

                    var MebertypeObc = Mebertypelist.Where(x => x._type_code == memberList[0]._member_type).ToList();
                    var cardname = string.Empty;
                    if (MebertypeObc.Any())
                    {
                        cardname = "(" + MebertypeObc[0]._type_name + memberList[0]._card_no + ")";
                    }
                    else
                    {
                        cardname = "(" + memberList[0]._card_no + ")";
                    }
                    CheckInCustomer _itemabc = new CheckInCustomer();
                    _itemabc.CustomerType = CustomerType[1].CustType;
                    _itemabc.MemberType = memberList[0]._member_type;
                    _itemabc.CustomerCode = memberList[0]._acc_no;
                    _itemabc.CustormerName = memberList[0]._name + "/" + cardname;
                    _itemabc.CustormerOther = memberList[0]._card_no;
                    
                    // Replaces the selected customer object. The name-clear handler is attached at
                    // the end of Init, so it watches this new object rather than the initial one.
                    SelectCustomer = _itemabc;
                    SelectCustomerType = CustomerType[1];
                }
            }
            #endregion
            #region 改名--单位
            // Unit branch, checked after the member branch. If an order carries both accounts and
            // both records are found, the unit becomes the selection.
            if (!string.IsNullOrEmpty(_maxmodel._unit_acc_no))
            {
                var unitList = UserConnect.SearchUProtocolUnit(new TUProtocolUnit() { _archives_no = _maxmodel._unit_acc_no });
                if (unitList.Any())
                {
                    CheckInCustomer _itemabc = new CheckInCustomer();
                    _itemabc.CustomerType = CustomerType[2].CustType;
                    _itemabc.CustomerCode = unitList[0]._archives_no;
                    _itemabc.CustormerName = unitList[0]._name;
                    // The unit's standard code is kept on the customer; GetUnitStandard reads it
                    // later.
                    _itemabc.StandardCode = unitList[0]._standard;
                    SelectCustomer = _itemabc;
                    SelectCustomerType = CustomerType[2];
                }
            }
            #endregion
            #region 改名--中介
            // Intermediary branch, checked last, so a found intermediary wins over a member or
            // unit found above.
            if (!string.IsNullOrEmpty(_maxmodel._medi_code))
            {
                var mediList = UserConnect.SearchUMedi(new TUMedi() { _medi_code = _maxmodel._medi_code });
                if (mediList.Any())
                {
                    CheckInCustomer _itemabc = new CheckInCustomer();
                    _itemabc.CustomerType = CustomerType[3].CustType;
                    _itemabc.CustomerCode = mediList[0]._medi_code;
                    _itemabc.CustormerName = mediList[0]._medi_name;
                    _itemabc.StandardCode = mediList[0]._standard;
                    SelectCustomer = _itemabc;
                    SelectCustomerType = CustomerType[3];
                }
            }
            #endregion
            #region 协议价渠道--活动房价
            //协议价渠道--活动房价
            if (_maxmodel._is_handprice == "1" || _maxmodel._is_handprice == "0")
            {
                if (_maxmodel._is_handprice == "1")
                {
                    SelectHousePlan = HousePlanObc[1];
                }
                else
                {
                    SelectHousePlan = HousePlanObc[0];
                }
                EventRoomPriceTypeList.Clear();
                EventRoomPriceTypeList.Add(new EventRoomPriceType()
                {
                    Event_pattern_id = 5,
                    Event_name = "无",
                });
                SelectActivitytype = EventRoomPriceTypeList[0];
            }
            else if (_maxmodel._is_handprice == "2")
            {
                // Value "2" is activity pricing. The plan at index 2 is selected, and the events
                // for the order's activity code are loaded into the list.
                SelectHousePlan = HousePlanObc[2];
                //加载房间,活动信息
                var roomItem = RoomConnect.SearchRRooms(new TRRoom() { _room_code = _maxmodel._room_code }).ToList().FirstOrDefault();

                PageUtil _pageutil = new PageUtil() { _pageIndex = Constants.PageIndex, _pagesize = Constants.Pagesize };
                var THEventMainByRoomPrice = HotelConnect.SearchTHEventMainByRoomPricePage(new THEventMain() { _event_code = _maxmodel.activity_code }, ref _pageutil).ToList();
                THEventMainByRoomPrice.ForEach(x =>
                {
                    EventRoomPriceTypeList.Add(new EventRoomPriceType(x, roomItem._room_type_code));
                });
                // Takes the first loaded event, so the activity query must return at least one row
                // here.
                SelectActivitytype = EventRoomPriceTypeList[0];
            }
           
            #endregion

            // The form starts from the price already stored on the room state.
            Price = (float)_maxmodel._price;
            #region 原先的代码

            // The standard code comes from the stored order, not the room state. It stays null
            // when no order is found.
            string standardCode = null;
            var orderItem = UserConnect.SearchUOrder(new Model.UserService.TUOrder() { _order_no = _maxmodel._order_no });
            if (orderItem.Count > 0)
            {
                standardCode = orderItem.FirstOrDefault()._standard;
            }

            // Exactly one standard flag is set, and the current standard is looked up in the table
            // that matches the kind. Normal and free use the standard table, hourly uses the
            // hour-room table and preferential uses the special-room table. Each case also selects
            // its own plan, overwriting the choice made above from the hand-price flag.
            switch (_maxmodel._standard_type)
            {
                case "1":
                    {
                        #region
                        NormalStandard = true;
                        var stdItem = HotelConnect.SearchHStandard(new THStandard()
                        {
                            _standard_code = standardCode
                        });
                        if (stdItem.Count > 0)
                        {
                            // This writes into the existing SelectCheckInStandard object instead
                            // of assigning a new one, so no change notification is raised for the
                            // property itself.
                            SelectCheckInStandard.StandardCode = stdItem.First()._standard_code;
                            SelectCheckInStandard.StandardName = stdItem.First()._standard_name;
                            SelectCheckInStandard.OutTime = stdItem.First()._out_time;
                        }

                        SelectHousePlan = HousePlanObc[0];
                    }
                    break;
                #endregion
                case "2":
                    {
                        #region

                        HourStandard = true;
                        var stdItem = RoomConnect.SearchRHourRoom(new TRHourRoom()
                        {
                            _z_code = standardCode,
                            _limit_logo = "1"
                        });
                        if (stdItem.Count > 0)
                        {
                            SelectCheckInStandard.StandardCode = stdItem.First()._z_code;
                            SelectCheckInStandard.StandardName = stdItem.First()._z_name;
                            SelectCheckInStandard.TimeLength = stdItem.First()._time_length;
                        }

                        SelectHousePlan = HousePlanObc[2];
                        #endregion
                    }
                    break;
                case "3":
                    {
                        #region
                        PreferentialStandard = true;
                        var stdItem = RoomConnect.SearchRSpecialRoom(new TRSpecialRoom()
                        {
                            _plan_code = standardCode,
                            _limit_logo = "1"
                        });
                        if (stdItem.Count > 0)
                        {
                            SelectCheckInStandard.StandardCode = stdItem.First()._plan_code;
                            SelectCheckInStandard.StandardName = stdItem.First()._planname;
                            SelectCheckInStandard.OutTime = stdItem.First()._out_time;
                        }
                        SelectHousePlan = HousePlanObc[3];
                        #endregion
                    }
                    break;
                case "4":
                    {
                        #region
                        FreeStandard = true;
                        var stdItem = HotelConnect.SearchHStandard(new THStandard()
                        {
                            _standard_code = standardCode
                        });
                        if (stdItem.Count > 0)
                        {
                            SelectCheckInStandard.StandardCode = stdItem.First()._standard_code;
                            SelectCheckInStandard.StandardName = stdItem.First()._standard_name;
                            SelectCheckInStandard.OutTime = stdItem.First()._out_time;
                        }
                        SelectHousePlan = HousePlanObc[4];
                        #endregion
                    }
                    break;
            }

            // Re-applied last so that a hand-priced order shows the hand-price plan no matter
            // which standard case ran.
            if (_maxmodel._is_handprice == "1")
            {
                SelectHousePlan = HousePlanObc[1];
            }
            #endregion
            // Watches the customer name so that blanking it turns the order back into a walk-in
            // (see SelectCustomer_PropertyChanged).
            SelectCustomer.PropertyChanged += SelectCustomer_PropertyChanged;
        }

        /// <summary>
        /// 获取事件列表
        /// </summary>
        /// <param name="model"></param>
        void GetEventList(RoomMaxStateModel model)
        {
            //活动房价 
            EventRoomPriceTypeList.Clear();
            // Limits events to today. The start is today at 00:00:00 and the end is tomorrow at
            // midnight minus one second, which is today at 23:59:59. Enabled events of type "2"
            // are the only ones matched.
            var mainQueryEntity = new THEventMain() { _id = -4, _start_date = DateTime.Now.Date, _end_date = DateTime.Now.AddDays(1).Date.AddSeconds(-1), _event_type = "2", _is_enable = 1 };

            TRRoom roomItem = RoomConnect.SearchRRooms(new TRRoom() { _room_code = model._room_code }).ToList().FirstOrDefault();
            // Also records the room type for ChangeEventPrice. The room must exist, or reading its
            // type code throws.
            roomTypeCode = roomItem._room_type_code;

            // Matches events by market type, customer, target kind, room type and standard type.
            // Convert.ToInt16 turns a null standard type into 0 and throws on non-numeric text.
            var query = new THEventMainByRoomType()
            {
                _market_type = model._market_type,
                _archives_no = guestCode,
                _target_type = targetType,
                _room_type_code = roomItem._room_type_code,
                _standard_type = Convert.ToInt16(model._standard_type),
                _thEventMain = mainQueryEntity //活动主表查询条件
            };
            // The list was cleared at the top, so after this call it holds only today's matching
            // events, or nothing.
            List<THEventMain> thEventMainList = HotelConnect.SearchTHEventMainList(query).ToList();
            if (thEventMainList.Any())
            {
                thEventMainList.ForEach(x =>
                {
                    EventRoomPriceTypeList.Add(new EventRoomPriceType(x, roomItem._room_type_code));
                });
            }
        }

        #region 异动订单属性代码

        /// <summary>
        /// 客户类型改变
        /// </summary>
        public void ChangedCust()
        {
            // Works through the same room state that Init stored, so the market type and member
            // account written here are what GetEventList queries with.
            RoomMaxStateModel orderModel = roomMaxModel;
            SelectCustomer.PropertyChanged += SelectCustomer_PropertyChanged;
            // Chooses by the customer's type code. "1" is member, "2" unit and "3" intermediary;
            // "4", empty or null all fall to the walk-in branch.
            switch (SelectCustomer.CustomerType)
            {
                case "1":
                    orderModel._market_type = "会员";//会员
                    orderModel._member_acc_no = SelectCustomer.CustomerCode;
                    guestCode = SelectCustomer.CustomerCode;
                    targetType = 4;
                    SelectCustomerType = CustomerType[1];
                    // Rebuilds the plan list with three entries: the kind's own plan, FJFASGFJ and
                    // FJFAHDFJ. From here on index 1 is the hand-price plan and index 2 is the
                    // activity plan that Confirm checks for.
                    HousePlanObc.Clear();
                    HousePlanObc.Add(Constants.FJFAHY);
                    HousePlanObc.Add(Constants.FJFASGFJ);
                    HousePlanObc.Add(Constants.FJFAHDFJ);
                    // A hand-priced order keeps the hand-price plan selected; otherwise the kind's
                    // own plan is selected.
                    if (roomMaxModel._is_handprice == "1")
                    {
                        SelectHousePlan = HousePlanObc[1];
                    }
                    else
                    {
                        SelectHousePlan = HousePlanObc[0];
                    }
                    // Standard and price are reloaded only when the order uses the normal
                    // standard; other standard kinds keep their current selection.
                    if (NormalStandard)
                    {
                        GetMemberStandard();
                    }
                    break;
                case "2":
                    orderModel._market_type = "单位";//单位
                    guestCode = SelectCustomer.CustomerCode;
                    targetType = 5;
                    SelectCustomerType = CustomerType[2];
                    HousePlanObc.Clear();
                    HousePlanObc.Add(Constants.FJFADW);
                    HousePlanObc.Add(Constants.FJFASGFJ);
                    HousePlanObc.Add(Constants.FJFAHDFJ);
                    if (roomMaxModel._is_handprice == "1")
                    {
                        SelectHousePlan = HousePlanObc[1];
                    }
                    else
                    {
                        SelectHousePlan = HousePlanObc[0];
                    }
                    if (NormalStandard)
                    {
                        GetUnitStandard();
                    }
                    break;
                case "3":
                    orderModel._market_type = "中介";//中介
                    guestCode = SelectCustomer.CustomerCode;
                    targetType = 6;
                    SelectCustomerType = CustomerType[3];
                    HousePlanObc.Clear();
                    HousePlanObc.Add(Constants.FJFAZJ);
                    HousePlanObc.Add(Constants.FJFASGFJ);
                    HousePlanObc.Add(Constants.FJFAHDFJ);
                    if (roomMaxModel._is_handprice == "1")
                    {
                        SelectHousePlan = HousePlanObc[1];
                    }
                    else
                    {
                        SelectHousePlan = HousePlanObc[0];
                    }
                    if (NormalStandard)
                    {
                        GetMediStandard();
                    }
                    break;
                default:
                    orderModel._market_type = "散客";//散客
                    HousePlanObc.Clear();
                    HousePlanObc.Add(Constants.FJFASK);
                    HousePlanObc.Add(Constants.FJFASGFJ);
                    HousePlanObc.Add(Constants.FJFAHDFJ);
                    if (roomMaxModel._is_handprice == "1")
                    {
                        SelectHousePlan = HousePlanObc[1];
                    }
                    else
                    {
                        SelectHousePlan = HousePlanObc[0];
                    }
                    if (NormalStandard)
                    {
                        GetSkStandard();
                    }
                    break;
            }
            // For orders that are not hand-priced, events are reloaded after the standard lookup.
            // When an event exists, its price from ChangeEventPrice replaces the price the
            // standard step set. With no event, the pattern-5 placeholder is added and the
            // standard price stays.
            if (roomMaxModel._is_handprice != "1")
            {
                GetEventList(orderModel);

                if (EventRoomPriceTypeList.Count > 0)
                {
                    SelectActivitytype = EventRoomPriceTypeList[0];
                    ChangeEventPrice();
                }
                else
                {
                    EventRoomPriceTypeList.Add(new EventRoomPriceType()
                    {
                        Event_pattern_id = 5,
                        Event_name = "无",
                    });
                    SelectActivitytype = EventRoomPriceTypeList[0];
                }
            }

        }

        #region 活动房价
        /// <summary>
        /// 改变活动房价
        /// </summary>
        void ChangeEventPrice()
        {
            // The base is the walk-in price of the room type recorded by GetEventList. It is
            // recomputed every time because it depends on that room type.
            StandardPrice = GetSkRoomPrice(roomTypeCode);
            if (SelectActivitytype != null)
            {
                // Pattern 1 uses the event value as the price, and pattern 2 multiplies the base
                // by it: a base of 200 with value 0.8 gives 160. Pattern 3 adds the value (200 +
                // 20 = 220) and pattern 4 subtracts it (200 − 20 = 180). Patterns 1 to 4 select
                // the plan at index 2; anything else, including the placeholder 5, selects index 0
                // and keeps the base.
                switch (SelectActivitytype.Event_pattern_id)
                {
                    case 1://全额
                        SelectHousePlan = HousePlanObc[2];
                        Price = Convert.ToSingle(SelectActivitytype.RoomPriceValue);
                        break;
                    case 2://折扣
                        SelectHousePlan = HousePlanObc[2];
                        Price = StandardPrice * Convert.ToSingle(SelectActivitytype.RoomPriceValue);
                        break;
                    case 3://升价减价
                        SelectHousePlan = HousePlanObc[2];
                        Price = StandardPrice + Convert.ToSingle(SelectActivitytype.RoomPriceValue);
                        break;
                    case 4://升价减价
                        SelectHousePlan = HousePlanObc[2];
                        Price = StandardPrice - Convert.ToSingle(SelectActivitytype.RoomPriceValue);
                        break;
                    default:
                        SelectHousePlan = HousePlanObc[0];
                        Price = StandardPrice;
                        break;
                }
            }
        }
        /// <summary>
        /// Walk-in price for a room type. It finds the member type marked as system default and
        /// takes its discount price for the room type. Without such a price row it uses the room
        /// type's individual price. It returns 0 when there is no default member type or no room
        /// type.
        /// </summary>
        private float? GetSkRoomPrice(string roomTypeCode)
        {
            float? price = 0;
            var defaultMemType = UserConnect.SearchUMemberType(new TUMemberType()
            {
                _system_default = "0" //系统默认
            }).FirstOrDefault();
            if (defaultMemType != null)
            {
                var priceItem = UserConnect.QueryURoomPrice(new TURoomPrice()
                {
                    _type_code = defaultMemType._type_code,
                    _roomtype_code = roomTypeCode
                }).FirstOrDefault();
                if (priceItem != null)
                {
                    price = priceItem._discount_price;
                }
                else
                {
                    var roomtypeItem = RoomConnect.SearchRRoomType(new TRRoomType() { _room_type_code = roomTypeCode }).FirstOrDefault();
                    if (roomtypeItem != null)
                    {
                        price = roomtypeItem._individual_price;
                    }
                }
            }
            return price;
        }
        #endregion
        /// <summary>
        /// 客户名称
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectCustomer_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only a change to CustormerName matters, and only when the new name is blank. Any
            // other edit leaves the order unchanged.
            if (e.PropertyName == "CustormerName")
            {
                if (string.IsNullOrWhiteSpace(SelectCustomer.CustormerName))
                {
                    // Switches back to walk-in and reloads today's events for the room under that
                    // market type.
                    SelectCustomerType = CustomerType[0];//散客
                    RoomMaxStateModel orderModel = roomMaxModel;
                    orderModel._market_type = "散客";
                    GetEventList(roomMaxModel);
                    //活动房价 
                    if (EventRoomPriceTypeList.Count > 0)
                    {
                        SelectActivitytype = EventRoomPriceTypeList[0];
                        ChangeEventPrice();
                    }
                    else
                    {
                        EventRoomPriceTypeList.Add(new EventRoomPriceType()
                        {
                            Event_pattern_id = 5,
                            Event_name = "无",
                        });
                        SelectActivitytype = EventRoomPriceTypeList[0];
                    }
                    // Here the standard lookup runs after the event price, so for a normal
                    // standard GetSkStandard's price can replace the event price. ChangedCust uses
                    // the opposite order.
                    if (NormalStandard)
                    {
                        GetSkStandard();
                    }
                    
                    // The placeholder has no event code, so the walk-in plan list is rebuilt. When
                    // a real event is selected, the price goes back to the value stored on the
                    // room state.
                    if (string.IsNullOrWhiteSpace(SelectActivitytype.Event_code))
                    {
                        HousePlanObc.Clear();
                        HousePlanObc.Add(Constants.FJFASK);
                        HousePlanObc.Add(Constants.FJFASGFJ);
                        HousePlanObc.Add(Constants.FJFAHDFJ);
                        if (roomMaxModel._is_handprice == "1")
                        {
                            SelectHousePlan = HousePlanObc[1];
                        }
                        else
                        {
                            SelectHousePlan = HousePlanObc[0];
                        }
                    }
                    else
                    {
                        Price = (float)roomMaxModel._price;
                    }

                    // Blanks the codes so that Confirm's customer switch takes its walk-in branch.
                    // These assignments do not reach this handler's logic again, because only
                    // CustormerName is checked.
                    SelectCustomer.CustomerCode = string.Empty;
                    SelectCustomer.CustomerType = string.Empty;
                    SelectCustomer.CustormerOther = string.Empty;
                    SelectCustomer.MemberType = string.Empty;
                }
            }
        }
        #region 散客默认标准

        /// <summary>
        /// 散客默认标准
        /// </summary>
        private void GetSkStandard()
        {
            string checkIn = null;//预达时间
            // Short date string of the order's due check-out. It is joined with a time and parsed
            // again, which works as long as formatting and parsing use the same culture.
            checkIn = orderCheckOutTime.Value.ToShortDateString();

            var time = " 12:00";
            // Walk-in guests use the member type marked as system default. Its check-in standard
            // code chooses the standard.
            var memberTypeList = UserConnect.SearchUMemberType(new TUMemberType()
            {
                _system_default = "0" //系统默认
            });
            if (memberTypeList.Count > 0)
            {
                //下拉入住标准
                CheckInStandardObc.Clear();
                var stdList = HotelConnect.SearchHStandard(new THStandard() { _standard_code = memberTypeList[0]._checkin_standard });
                foreach (var item in stdList)
                {
                    CheckInStandard _item = new CheckInStandard()
                    {
                        StandardCode = item._standard_code,
                        StandardName = item._standard_name,
                        OutTime = item._out_time
                    };
                    CheckInStandardObc.Add(_item);
                }
                if (CheckInStandardObc.Count > 0)
                {
                    SelectCheckInStandard = CheckInStandardObc[0];

                    // With an out time such as 14:00, the new due check-out is the due day at
                    // 14:00. Without an out time, the current clock time is used instead.
                    var dt = SelectCheckInStandard.OutTime;
                    if (dt != null)
                    {
                        string str = dt.Value.ToShortTimeString();
                        newDueCheckOutTime = DateTime.Parse(checkIn + " " + str);
                    }
                    else
                    {
                        newDueCheckOutTime = DateTime.Parse(checkIn + " " + DateTime.Now.ToString("HH:mm"));
                    }
                }
                else
                {
                    // If no standard is found, or no default member type exists, the due check-out
                    // falls back to noon on the due day.
                    newDueCheckOutTime = DateTime.Parse(checkIn + time);
                }
            }
            else
            {
                newDueCheckOutTime = DateTime.Parse(checkIn + time);
            }
            //房价
            if (roomMaxModel._is_handprice != "1" && memberTypeList.Count > 0)
            {
                var roomItem = RoomConnect.SearchRRoom(new TRRoom()
                {
                    _room_code = roomCode,
                });

                if (roomItem.Any())
                {
                    var priceItem = UserConnect.QueryURoomPrice(new TURoomPrice()
                    {
                        _type_code = memberTypeList[0]._type_code,
                        _roomtype_code = roomItem[0]._room_type_code
                    });

                    if (priceItem.Any())
                    {
                        Price = priceItem[0]._discount_price;
                    }
                    else
                    {
                        var roomtypeItem = RoomConnect.SearchRRoomType(new TRRoomType()
                        {
                            _room_type_code = roomItem[0]._room_type_code,
                        });
                        if (roomtypeItem.Any())
                        {
                            Price = roomtypeItem[0]._individual_price;
                        }
                    }
                }
            }
        }
        #endregion
        #region 会员默认标准
        /// <summary>
        /// 会员changed
        /// </summary>
        private void GetMemberStandard()
        {
            string checkIn = null;//预达时间
            checkIn = orderCheckOutTime.Value.ToShortDateString();

            // Looks up the selected member's own type. If that type is not found, none of the
            // standard, due time or price is changed.
            var customerList = UserConnect.SearchUMemberType(new TUMemberType()
            {
                _type_code = SelectCustomer.MemberType
            });
            if (customerList.Count > 0)
            {
                //下拉入住标准
                SelectCheckInStandard = new CheckInStandard();
                var stdList = new ObservableCollection<THStandard>();
                if (!string.IsNullOrEmpty(customerList[0]._checkin_standard))
                {
                    stdList = HotelConnect.SearchHStandard(new THStandard() { _standard_code = customerList[0]._checkin_standard });
                }
                CheckInStandardObc.Clear();
                foreach (var item in stdList)
                {
                    CheckInStandard _item = new CheckInStandard()
                    {
                        StandardCode = item._standard_code,
                        StandardName = item._standard_name,
                        OutTime = item._out_time
                    };
                    CheckInStandardObc.Add(_item);
                }
                if (CheckInStandardObc.Any())
                {
                    SelectCheckInStandard = CheckInStandardObc[0];

                    var dt = (CheckInStandardObc[0].OutTime);
                    if (dt != null)
                    {
                        string str = dt.Value.ToString("HH:mm");
                        newDueCheckOutTime = DateTime.Parse(checkIn + " " + str);
                    }
                    else
                    {
                        newDueCheckOutTime = DateTime.Parse(checkIn + " " + DateTime.Now.ToString("HH:mm"));
                    }
                }
                else
                {
                    // Without a standard the due check-out falls back to noon on the due day.
                    newDueCheckOutTime = DateTime.Parse(checkIn + " 12:00");
                }
                //房价
                if (roomMaxModel._is_handprice != "1")
                {
                    var roomItem = RoomConnect.SearchRRoom(new TRRoom()
                    {
                        _room_code = roomCode,
                    });

                    if (roomItem.Any())
                    {
                        // The price comes from the member type's discount price for the room's
                        // type. When no row exists, it falls back to the room type's member price.
                        var priceItem = UserConnect.QueryURoomPrice(new TURoomPrice()
                        {
                            _type_code = SelectCustomer.MemberType,
                            _roomtype_code = roomItem[0]._room_type_code
                        });

                        if (priceItem.Any())
                        {
                            Price = priceItem[0]._discount_price;
                        }
                        else
                        {
                            var roomtypeItem = RoomConnect.SearchRRoomType(new TRRoomType()
                            {
                                _room_type_code = roomItem[0]._room_type_code,
                            });
                            if (roomtypeItem.Any())
                            {
                                Price = roomtypeItem[0]._members_price;
                            }
                        }
                    }
                }
            }
        }
        #endregion
        #region 单位

        private void GetUnitStandard()
        {
            // Nothing happens when the room cannot be found: neither the price nor the standard is
            // updated.
            var roomItem = RoomConnect.SearchRRoom(new TRRoom()
            {
                _room_code = roomCode,
            });
            if (roomItem.Any())
            {
                if (roomMaxModel._is_handprice != "1")
                {
                    // The unit's price is its protocol price for this room type, or else the room
                    // type's agreement price. This step is skipped for hand-priced orders.
                    var priceItem = UserConnect.SearchUProtocolPrice(new TUProtocolPrice()
                    {
                        _archives_no = SelectCustomer.CustomerCode,
                        _room_type_code = roomItem[0]._room_type_code
                    });
                    if (priceItem.Any())
                    {
                        Price = priceItem[0]._price;
                    }
                    else
                    {
                        var roomtypeItem = RoomConnect.SearchRRoomType(new TRRoomType()
                        {
                            _room_type_code = roomItem[0]._room_type_code,
                        });
                        if (roomtypeItem.Any())
                        {
                            Price = roomtypeItem[0]._agreement_price;
                        }
                    }
                }
                SelectCheckInStandard = new CheckInStandard();
                var stdList = new ObservableCollection<THStandard>();
                // Uses the standard code stored on the selected customer, which Init fills from
                // the unit record. Without a code the list stays empty and the selection stays
                // blank.
                if (!string.IsNullOrEmpty(SelectCustomer.StandardCode))
                {
                    stdList = HotelConnect.SearchHStandard(new THStandard() { _standard_code = SelectCustomer.StandardCode });
                }
                CheckInStandardObc.Clear();
                foreach (var item in stdList)
                {
                    CheckInStandard _item = new CheckInStandard()
                    {
                        StandardCode = item._standard_code,
                        StandardName = item._standard_name,
                        OutTime = item._out_time
                    };
                    CheckInStandardObc.Add(_item);
                }
                // The due check-out changes only when a standard was found; unlike the walk-in and
                // member methods, there is no noon fallback.
                if (CheckInStandardObc.Count >= 1)
                {
                    SelectCheckInStandard = CheckInStandardObc[0];
                    var checkIn = orderCheckOutTime.Value.ToShortDateString();

                    var dt = (CheckInStandardObc[0].OutTime);
                    if (dt != null)
                    {
                        string str = dt.Value.ToString("HH:mm");
                        newDueCheckOutTime = DateTime.Parse(checkIn + " " + str);
                    }
                    else
                    {
                        newDueCheckOutTime = DateTime.Parse(checkIn + " " + DateTime.Now.ToString("HH:mm"));
                    }
                }
            }
        }
        #endregion
        #region 中介

        private void GetMediStandard()
        {
            // The intermediary's price is its rake-back room price for this room type, or else the
            // room type's mediation price. This is skipped for hand-priced orders or when the room
            // is not found.
            if (roomMaxModel._is_handprice != "1")
            {
                var roomItem = RoomConnect.SearchRRoom(new TRRoom()
                {
                    _room_code = roomCode,
                });

                if (roomItem.Any())
                {
                    var rackBackItem = UserConnect.SearchUMedRakeBack(new TUMedRakeBack()
                    {
                        _medi_code = SelectCustomer.CustomerCode,
                        _room_type_code = roomItem[0]._room_type_code
                    });
                    if (rackBackItem.Any())
                    {
                        Price = rackBackItem[0]._room_price;
                    }
                    else
                    {
                        var roomtypeItem = RoomConnect.SearchRRoomType(new TRRoomType()
                        {
                            _room_type_code = roomItem[0]._room_type_code,
                        });
                        if (roomtypeItem.Any())
                        {
                            Price = roomtypeItem[0]._mediation_price;
                        }
                    }
                }
            }
            // Unlike GetUnitStandard, the standard step runs even when the room lookup found
            // nothing.
            SelectCheckInStandard = new CheckInStandard();
            var stdList = new ObservableCollection<THStandard>();
            if (!string.IsNullOrEmpty(SelectCustomer.StandardCode))
            {
                stdList = HotelConnect.SearchHStandard(new THStandard() { _standard_code = SelectCustomer.StandardCode });
            }
            CheckInStandardObc.Clear();
            foreach (var item in stdList)
            {
                CheckInStandard _item = new CheckInStandard()
                {
                    StandardCode = item._standard_code,
                    StandardName = item._standard_name,
                    OutTime = item._out_time
                };
                CheckInStandardObc.Add(_item);
            }
            if (CheckInStandardObc.Count >= 1)
            {
                SelectCheckInStandard = CheckInStandardObc[0];
                var checkIn = orderCheckOutTime.Value.ToShortDateString();

                var dt = (CheckInStandardObc[0].OutTime);
                if (dt != null)
                {
                    string str = dt.Value.ToString("HH:mm");
                    newDueCheckOutTime = DateTime.Parse(checkIn + " " + str);
                }
                else
                {
                    newDueCheckOutTime = DateTime.Parse(checkIn + " " + DateTime.Now.ToString("HH:mm"));
                }
            }
        }
        #endregion
        /// <summary>
        /// 确认
        /// </summary>
        public void Confirm()
        {
            // Not read later in this method; the IsOk property is what tells listeners the save
            // succeeded.
            bool isOk = false;

            //入住标准类型
            string stdType = "1";
            // The checks run in order and a later true flag overrides an earlier one, so with
            // several flags set the highest kind wins. With none set the code stays "1".
            if (NormalStandard) stdType = "1";
            if (HourStandard) stdType = "2";
            if (PreferentialStandard) stdType = "3";
            if (FreeStandard) stdType = "4";
            // The order is read again by number. If it no longer exists, Confirm does nothing and
            // shows no message.
            var orderItem = UserConnect.SearchUOrder(new Model.UserService.TUOrder() { _order_no = roomMaxModel._order_no });
            if (orderItem.Count > 0)
            {
                #region
                // Builds a separate order object from the stored row. The selections below change
                // only this object, and then it is sent to SaveOrderProperty.
                Model.UserService.TUOrder order = new Model.UserService.TUOrder()
                {
                    _id = orderItem.First()._id,
                    _order_no = orderItem.First()._order_no,
                    _hotelcode = orderItem.First()._hotelcode,
                    _name = orderItem.First()._name,
                    _spell = orderItem.First()._spell,
                    _cred_type_code = orderItem.First()._cred_type_code,
                    _cred_no = orderItem.First()._cred_no,
                    _email = orderItem.First()._email,
                    _room_no = orderItem.First()._room_no,
                    _room_type_code = orderItem.First()._room_type_code,
                    _standard_type = orderItem.First()._standard_type,
                    _standard = orderItem.First()._standard,
                    _is_handprice = orderItem.First()._is_handprice,
                    _price = orderItem.First()._price,
                    _market_type = orderItem.First()._market_type,
                    _channel = orderItem.First()._channel,
                    _check_in_time = orderItem.First()._check_in_time,
                    _due_check_out_time = orderItem.First()._due_check_out_time,
                    _days = orderItem.First()._days,
                    _secrecy = orderItem.First()._secrecy,
                    _address = orderItem.First()._address,
                    _others = orderItem.First()._others,
                    _call_level = orderItem.First()._call_level,
                    _account_to = orderItem.First()._account_to,
                    _free_talk = orderItem.First()._free_talk,
                    _create_time = orderItem.First()._create_time,
                    _member_acc_no = orderItem.First()._member_acc_no,
                    _unit_acc_no = orderItem.First()._unit_acc_no,
                    _in_class_no = orderItem.First()._in_class_no,
                    _in_creater = orderItem.First()._in_creater,
                    _salesman = orderItem.First()._salesman,
                    _invoice_no = orderItem.First()._invoice_no,
                    _park_no = orderItem.First()._park_no,
                    _need_breakfast = orderItem.First()._need_breakfast,
                    _breakfast = orderItem.First()._breakfast,
                    _remark = orderItem.First()._remark,
                    _activity_code = orderItem.First()._activity_code,
                    _guarantee_no = orderItem.First()._guarantee_no,
                    _archives_no = orderItem.First()._archives_no,
                    _medi_code = orderItem.First()._medi_code,
                    _room_manage_state = orderItem.First()._room_manage_state,
                    _room_manage_remark = orderItem.First()._room_manage_remark,
                    _room_code = orderItem.First()._room_code,
                };
                #endregion

                //默认标准
                if (order._standard_type == 1)
                {
                    // Only orders whose stored standard type is 1 take the new standard, the new
                    // price and the computed due time. Their hand-price flag is reset to 0 here,
                    // and the plan checks below can set it again.
                    order._standard = SelectCheckInStandard.StandardCode;
                    order._is_handprice = 0;
                    order._price = Price;
                    order._due_check_out_time = newDueCheckOutTime ?? order._due_check_out_time;
                }
                #region 客户
                // Sets the market type and exactly one account field from the selected customer's
                // type code, blanking the other two. Any unknown or empty code is saved as
                // walk-in.
                switch (SelectCustomer.CustomerType)
                {
                    case "1":
                        order._market_type = "会员";
                        order._member_acc_no = SelectCustomer.CustomerCode;
                        order._unit_acc_no = "";
                        order._medi_code = "";
                        break;
                    case "2":
                        order._market_type = "单位";
                        order._unit_acc_no = SelectCustomer.CustomerCode;
                        order._member_acc_no = "";
                        order._medi_code = "";
                        break;
                    case "3":
                        order._market_type = "中介";
                        order._medi_code = SelectCustomer.CustomerCode;
                        order._unit_acc_no = "";
                        order._member_acc_no = "";
                        break;
                    default:
                        order._market_type = "散客";
                        order._member_acc_no = "";
                        order._unit_acc_no = "";
                        order._medi_code = "";
                        break;
                }

                #endregion
                //房费
                if (SelectHousePlan == Constants.FJFAHDFJ)
                {
                    // The activity plan marks the order as activity-priced (2) and stores the
                    // selected event's code.
                    order._is_handprice = 2;
                    //活动信息 
                    order._activity_code = SelectActivitytype.Event_code;
                }
                else if (SelectHousePlan == Constants.FJFASGFJ)
                {
                    // The hand-price plan marks the order as hand-priced (1); the activity code
                    // stays as copied.
                    order._is_handprice = 1;
                }
                else if (string.IsNullOrWhiteSpace(SelectActivitytype.Event_code))
                {
                    // For any other plan, the order becomes a normal price (0) with no activity
                    // only when no event is selected. Otherwise the copied flag and code stay,
                    // unless the standard-type-1 block above reset the flag.
                    order._is_handprice = 0;
                    order._activity_code = "";
                }
                // A standard code is required. Without one a message is shown and nothing is
                // saved, so a customer whose kind has no configured standard cannot be confirmed.
                if (string.IsNullOrEmpty(SelectCheckInStandard.StandardCode))
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs()
                    {
                        Message = "该客户未设置对应入住标准,请先去后台设置!"
                    });
                    return;
                }
                //退房模式
                var stdItm = HotelConnect.SearchHStandard(new THStandard() { _standard_code = SelectCheckInStandard.StandardCode });
                // When the standard's check-out mode is anything other than "1", the due check-out
                // becomes the check-in time plus the order's days. For example, check-in at 15:00
                // with 2 days gives 15:00 two days later. Both stored values must be present,
                // because .Value is read directly.
                if (stdItm.Count > 0 && stdItm[0]._out_room_model != "1")//非正常
                {
                    order._due_check_out_time = orderItem.First()._check_in_time.Value.AddDays((double)orderItem.First()._days.Value);
                }


                // Saves the order together with the standard kind worked out from the flags. On
                // failure a message is shown and the refresh, log and anomaly steps are skipped.
                isOk = HotelConnect.SaveOrderProperty(order, stdType);
                if (!isOk)
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs()
                    {
                        Message = "更改订单属性失败!",
                    });
                    return;
                }
                //刷新主界面房态
                Common.MessageEx.RefreshRoomStateEx(roomMaxModel._room_code);

                #region  记录异动日志
                // Raised only after a successful save, so listeners can treat it as the signal
                // that the change went through.
                IsOk = true;
                TUCheckInLog checkInLog = new TUCheckInLog();
                checkInLog._hotel_code = orderItem.First()._hotelcode;
                checkInLog._ip = Common.User.GetUser()._ip;
                checkInLog._creater = Common.User.GetUser()._name;
                checkInLog._room_no = orderItem.First()._room_no;
                checkInLog._order_no = orderItem.First()._order_no;
                checkInLog._name = orderItem.First()._name;
                checkInLog._price = Price;
                checkInLog._business_type = "Y3-3";
                checkInLog._bigbusiness_type = "Y3";
                // Name of the previous customer for the log, taken from the stored order. When
                // more than one account is set, the intermediary wins over the member and the
                // member over the unit. First and Single throw if the referenced record is
                // missing, and Single also throws on duplicates.
                string p = string.Empty;
                if (!string.IsNullOrEmpty(orderItem.First()._unit_acc_no))
                {
                    p = UserConnect.SearchUProtocolUnit(new TUProtocolUnit()
                    {
                        _archives_no = orderItem.First()._unit_acc_no
                    }).First()._name;
                }
                if (!string.IsNullOrEmpty(orderItem.First()._member_acc_no))
                {
                    var memberItem = UserConnect.SearchUMember(new TUMember()
                    {
                        _acc_no = orderItem.First()._member_acc_no
                    }).Single();

                    p = UserConnect.SearchUGuest(new TUGuest()
                    {
                        _archives_no = memberItem._archives_no
                    }).Single()._name;
                }
                if (!string.IsNullOrEmpty(orderItem.First()._medi_code))
                {
                    p = UserConnect.SearchUMedi(new TUMedi()
                    {
                        _medi_code = orderItem.First()._medi_code,
                        _hotel_code = orderItem.First()._hotelcode
                    }).First()._medi_name;
                }

                // Detail text made of slash-separated parts: room number, previous customer, new
                // customer name, standard name, then the plan name with the logged price.
                checkInLog._business_detail = "订单异动日志/更改订单所属/"
                    + "房间号:" + orderItem.First()._room_no + "/"
                    + "原客户：" + p + "/"
                    + "新客户：" + SelectCustomer.CustormerName + "/"
                    + "标准:" + SelectCheckInStandard.StandardName + "/"
                    + "房价" + SelectHousePlan + ":" + checkInLog._price + ")";

                checkInLog._create_time = DateTime.Now;
                UserConnect.SaveUCheckInLog(checkInLog);
                #endregion

                #region 保存房态异常表
                // Records the change against the same room, so the old and new room numbers are
                // equal. The old price is the stored order price and the new price is the one
                // written to the log.
                TRAnomaly roomAnomaly = new TRAnomaly()
                {
                    _anomalytypecode = "YD-DDSS",
                    _roomcode = orderItem.First()._room_code,
                    _oldroom = orderItem.First()._room_no,
                    _newroom = orderItem.First()._room_no,
                    _newpriceplan = orderItem.First()._market_type,
                    _oldpriceplan = SelectCustomer.CustormerName,
                    _oldprice = Convert.ToString(orderItem.First()._price),
                    _newprice = Convert.ToString(checkInLog._price),
                    _employee = User.GetUser()._name,
                    _remark = string.Empty,
                    _createtime = DateTime.Now
                };

                RoomConnect.SaveRAnomaly(roomAnomaly);
                #endregion
            }
        }
        #endregion

        #region 绑定参数

        /// <summary>
        /// 客户
        /// </summary>
        public CheckInCustomer SelectCustomer
        {
            get { return _selectCustomer; }
            set
            {
                _selectCustomer = value;
                RaisePropertyChanged("SelectCustomer");
            }
        }

        /// <summary>
        /// 正常预订标准是否选中
        /// </summary>
        public bool NormalStandard
        {
            get { return _normalStandard; }
            set
            {
                _normalStandard = value;
                RaisePropertyChanged("NormalStandard");
            }
        }

        /// <summary>
        /// 优惠预订标准是否选中
        /// </summary>
        public bool PreferentialStandard
        {
            get { return _preferentialStandard; }
            set
            {
                _preferentialStandard = value;
                RaisePropertyChanged("PreferentialStandard");
            }
        }

        /// <summary>
        /// 钟点房标准是否选中
        /// </summary>
        public bool HourStandard
        {
            get { return _hourStandard; }
            set
            {
                _hourStandard = value;
                RaisePropertyChanged("HourStandard");
            }
        }

        /// <summary>
        /// 免费房标准是否选中
        /// </summary>
        public bool FreeStandard
        {
            get { return _freeStandard; }
            set
            {
                _freeStandard = value;
                RaisePropertyChanged("FreeStandard");
            }
        }

        /// <summary>
        /// 入住标准列表
        /// </summary>
        public ObservableCollection<CheckInStandard> CheckInStandardObc
        {
            get { return _checkInStandardObc; }
            set
            {
                _checkInStandardObc = value;
                RaisePropertyChanged("CheckInStandardObc");
            }
        }

        /// <summary>
        /// 入住标准列表选择项
        /// </summary>
        public CheckInStandard SelectCheckInStandard
        {
            get { return _selectCheckInStandard; }
            set
            {
                _selectCheckInStandard = value;
                RaisePropertyChanged("SelectCheckInStandard");
            }
        }

        /// <summary>
        /// Nullable so that a price lookup returning null can pass through. Price lookups, event
        /// pricing and Init write it; Confirm and the log read it.
        /// </summary>
        public float? Price
        {
            get
            {
                return _price;
            }
            set
            {
                _price = value;
                RaisePropertyChanged("Price");
            }
        }

        /// <summary>
        /// Built on first access with four kinds in a fixed order: walk-in "4", member "1", unit
        /// "2", intermediary "3". Init and ChangedCust read these positions, and the codes match
        /// ChangedCust's switch. The getter also sets the backing field of SelectCustomerType to
        /// walk-in without raising a change.
        /// </summary>
        public ObservableCollection<CustomerType> CustomerType
        {
            get
            {
                if (_customerTypeObc == null)
                {
                    _customerTypeObc = new ObservableCollection<CustomerType>();
                    _customerTypeObc.Add(new CustomerType()
                    {
                        CustType = "4",
                        CustName = Constants.KYSK
                    });
                    _customerTypeObc.Add(new CustomerType()
                    {
                        CustType = "1",
                        CustName = Constants.KYHY
                    });
                    _customerTypeObc.Add(new CustomerType()
                    {
                        CustType = "2",
                        CustName = Constants.KYDW
                    });
                    _customerTypeObc.Add(new CustomerType()
                    {
                        CustType = "3",
                        CustName = Constants.KYZJ
                    });
                    _selecCustomerType = _customerTypeObc[0];
                }
                return _customerTypeObc;
            }
            set
            {
                _customerTypeObc = value;
                RaisePropertyChanged("CustomerType");
            }
        }

        public CustomerType SelectCustomerType
        {
            get { return _selecCustomerType; }
            set
            {
                _selecCustomerType = value;
                RaisePropertyChanged("SelectCustomerType");
            }
        }

        /// <summary>
        /// Built on first access with five plans. ChangedCust and the name-clear handler replace
        /// its contents with three, after which Init's indexes 3 and 4 would no longer be valid.
        /// </summary>
        public ObservableCollection<string> HousePlanObc
        {
            get
            {
                if (_housePlanObc == null)
                {
                    _housePlanObc = new ObservableCollection<string>();
                    _housePlanObc.Add(Constants.FJFASK);
                    _housePlanObc.Add(Constants.FJFASGFJ);
                    _housePlanObc.Add(Constants.FJFAZD);
                    _housePlanObc.Add(Constants.FJFATS);
                    _housePlanObc.Add(Constants.FJFAMF);
                }
                return _housePlanObc;
            }
            set
            {
                _housePlanObc = value;
                RaisePropertyChanged("HousePlanObc");
            }
        }

        public string SelectHousePlan
        {
            get { return _selectHousePlan; }
            set
            {
                _selectHousePlan = value;
                RaisePropertyChanged("SelectHousePlan");
            }
        }


        /// <summary>
        /// Creates an empty entry when none is set, so callers never receive null; Confirm relies
        /// on this when it reads Event_code.
        /// </summary>
        public EventRoomPriceType SelectActivitytype
        {
            get
            {
                return selectactivitytype ?? (selectactivitytype = new EventRoomPriceType());
            }
            set
            {
                selectactivitytype = value;
                RaisePropertyChanged("SelectActivitytype");
            }
        }

        /// <summary>
        /// Created on first access, so Clear and Add can be called before any list has been
        /// assigned.
        /// </summary>
        public ObservableCollection<EventRoomPriceType> EventRoomPriceTypeList
        {
            get
            {
                return _EventRoomPriceTypeList ?? (_EventRoomPriceTypeList = new ObservableCollection<EventRoomPriceType>());
            }
            set
            {
                _EventRoomPriceTypeList = value;
                RaisePropertyChanged("EventRoomPriceTypeList");
            }
        }



        private bool _isOk;
        /// <summary>
        /// False until Confirm finishes a successful save. It is never set back to false here.
        /// </summary>
        public bool IsOk
        {
            get { return _isOk; }
            set { _isOk = value; RaisePropertyChanged("IsOk"); }
        }
        #endregion
    }
}
