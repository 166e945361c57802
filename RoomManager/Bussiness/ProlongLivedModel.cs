/*
 * Row model for extending a guest's stay. It wraps an order relation (_UOrderRela) and adds the
 * extra stay count and date, the chosen pricing plan, an activity choice, a new price and
 * remark-popup state. The first read of HousePlanObc builds the plan choices from the order's
 * standard type and guest source. Setting _NewAgreement reacts to the chosen plan: it resets the
 * activity list and, for most plans, recomputes _NewPrice through GetPrice. GetPrice re-reads the
 * order by number and sends it to one private price lookup. Each lookup tries a specific price
 * table, then a room-type column. _UOrderRela must be set before HousePlanObc or _NewAgreement is
 * used.
 */
using System.Collections.ObjectModel;
using Common;
using Model;
using Model.ServiceConnect;
using Model.HotelService;
using Model.RoomService;
using Model.UserModels;
using Model.UserService;
using System;
using System.Linq;

namespace RoomManager.Bussiness
{
    public class ProlongLivedModel : ModelsBase
    {
        private bool _ischecked;
        private OrderRelaModel _uorderrela;
        private int _plivecount;
        private DateTime? _plivedate;
        /// <summary>
        /// Backs SelectActivitytype. _NewAgreement sets it to the first entry of the rebuilt
        /// activity list.
        /// </summary>
        private EventRoomPriceType selectactivitytype;
        private ObservableCollection<EventRoomPriceType> _EventRoomPriceTypeList;
        private ObservableCollection<string> _housePlanObc;
        private string _newAgreement;
        private string _oldEvent;
        private string _oldAgreement;
        private Model.HUser _user;
        private decimal _newprice;
        private ObservableCollection<Model.HotelService.THBusinessRemark> _businessremarklist;
        private bool _isopenpop;
        private string _selectremark;
        private bool _isAlter;

        public bool _IsChecked
        {
            get { return _ischecked; }
            set
            {
                _ischecked = value;
                RaisePropertyChanged("_IsChecked");
            }
        }

        /// <summary>
        /// The order relation this row extends. HousePlanObc and GetPrice read its UOrder and
        /// _order_no. AvailabilityStyle reads its _in_state to style the row.
        /// </summary>
        public OrderRelaModel _UOrderRela
        {
            get { return _uorderrela; }
            set
            {
                _uorderrela = value;
                RaisePropertyChanged("_UOrderRela");
            }
        }

        /// <summary>
        /// Number of extra stay units being requested.
        /// </summary>
        public int _PLiveCount
        {
            get { return _plivecount; }
            set
            {
                _plivecount = value;
                RaisePropertyChanged("_PLiveCount");
                // A zero is replaced by 1 by re-entering this setter, so the count read back after
                // a set is never 0; that second pass raises the notice a second time. Negative
                // values are kept as given.
                if (_PLiveCount == 0)
                {
                    _PLiveCount = 1;
                }
            }
        }

        public DateTime? _PLiveDate
        {
            get { return _plivedate; }
            set
            {
                _plivedate = value;
                RaisePropertyChanged("_PLiveDate");
            }
        }

        public EventRoomPriceType SelectActivitytype
        {
            get
            {
                return selectactivitytype;
            }
            set
            {
                selectactivitytype = value;
                RaisePropertyChanged("SelectActivitytype");
            }
        }

        public ObservableCollection<Model.UserModels.EventRoomPriceType> EventRoomPriceTypeList
        {
            get
            {
                // Created on first read, so callers and _NewAgreement can Clear and Add without a
                // null check. Creating it raises no change notice.
                return _EventRoomPriceTypeList ?? (_EventRoomPriceTypeList = new ObservableCollection<EventRoomPriceType>());
            }
            set
            {
                _EventRoomPriceTypeList = value;
                RaisePropertyChanged("EventRoomPriceTypeList");
            }
        }

        /// <summary>
        /// Pricing-plan choices offered for the extension. The first entry depends on the order,
        /// and the other two entries are always FJFASGFJ and FJFAHDFJ.
        /// </summary>
        public ObservableCollection<string> HousePlanObc
        {
            get
            {
                // The list is built only once, while the field is null. Later changes to
                // _UOrderRela do not rebuild it unless a new list, or null, is assigned through
                // the setter. The lazy build raises no change notice.
                if (_housePlanObc == null)
                {
                    _housePlanObc = new ObservableCollection<string>();
                    // Standard types other than 1 to 4 leave the list empty. For example, type 2
                    // gives FJFAZD, FJFASGFJ, FJFAHDFJ; type 4 gives FJFAMF, FJFASGFJ, FJFAHDFJ.
                    switch (_UOrderRela.UOrder._standard_type)
                    {
                        case 1:
                            // For standard type 1 the first entry follows the guest source. A
                            // member account wins over a unit account, which wins over a medi
                            // code, the same priority GetPrice uses. An order with member account
                            // "M001" gives FJFAHY, FJFASGFJ, FJFAHDFJ.
                            if (!string.IsNullOrWhiteSpace(_UOrderRela.UOrder._member_acc_no))
                            {
                                _housePlanObc.Clear();
                                _housePlanObc.Add(Constants.FJFAHY);
                                _housePlanObc.Add(Constants.FJFASGFJ);
                                _housePlanObc.Add(Constants.FJFAHDFJ);
                                break;
                            }
                            if (!string.IsNullOrWhiteSpace(_UOrderRela.UOrder._unit_acc_no))
                            {
                                _housePlanObc.Clear();
                                _housePlanObc.Add(Constants.FJFADW);
                                _housePlanObc.Add(Constants.FJFASGFJ);
                                _housePlanObc.Add(Constants.FJFAHDFJ);
                                break;
                            }
                            if (!string.IsNullOrWhiteSpace(_UOrderRela.UOrder._medi_code))
                            {
                                _housePlanObc.Clear();
                                _housePlanObc.Add(Constants.FJFAZJ);
                                _housePlanObc.Add(Constants.FJFASGFJ);
                                _housePlanObc.Add(Constants.FJFAHDFJ);
                                break;
                            }
                            // None of the three source fields is filled, so the first entry is
                            // FJFASK.
                            _housePlanObc.Clear();
                            _housePlanObc.Add(Constants.FJFASK);
                            _housePlanObc.Add(Constants.FJFASGFJ);
                            _housePlanObc.Add(Constants.FJFAHDFJ);
                            break;
                        case 2:
                            _housePlanObc.Clear();
                            _housePlanObc.Add(Constants.FJFAZD);
                            _housePlanObc.Add(Constants.FJFASGFJ);
                            _housePlanObc.Add(Constants.FJFAHDFJ);
                            break;
                        case 3:
                            _housePlanObc.Clear();
                            _housePlanObc.Add(Constants.FJFATS);
                            _housePlanObc.Add(Constants.FJFASGFJ);
                            _housePlanObc.Add(Constants.FJFAHDFJ);
                            break;
                        case 4:
                            _housePlanObc.Clear();
                            _housePlanObc.Add(Constants.FJFAMF);
                            _housePlanObc.Add(Constants.FJFASGFJ);
                            _housePlanObc.Add(Constants.FJFAHDFJ);
                            break;
                    }
                }
                return _housePlanObc;
            }
            set
            {
                _housePlanObc = value;
                RaisePropertyChanged("HousePlanObc");
            }
        }

        /// <summary>
        /// Selected pricing plan. Assigning it drives _IsAlter, the activity list,
        /// SelectActivitytype and, for most plans, _NewPrice.
        /// </summary>
        public string _NewAgreement
        {
            get { return _newAgreement; }
            set
            {
                _newAgreement = value;
                // Assigning null stores null but raises no notice and leaves price, _IsAlter and
                // the activity list untouched.
                if(_newAgreement!=null)
                    RaisePropertyChanged("_NewAgreement");
                if (_newAgreement != null)
                {
                    // FJFASGFJ sets _IsAlter to true and keeps the current _NewPrice instead of
                    // loading one.
                    if (_newAgreement.Equals(Constants.FJFASGFJ))
                    {
                        _IsAlter = true;
                        EventRoomPriceTypeList.Clear();
                        // The activity list is reset to one entry, with Event_pattern_id 5 and
                        // name "无", and that entry is selected. Any earlier activity choices are
                        // discarded.
                        EventRoomPriceTypeList.Add( new EventRoomPriceType() {Event_pattern_id = 5, Event_name = "无"});
                        SelectActivitytype = EventRoomPriceTypeList[0];
                    }
                    else if(!_newAgreement.Equals(Constants.FJFAHDFJ))
                    {
                        // Any plan other than FJFASGFJ and FJFAHDFJ takes this branch. FJFAHDFJ
                        // itself only stores and notifies, leaving price, _IsAlter and the
                        // activity list as they were.
                        _IsAlter = false;
                        // Each assignment of such a plan runs GetPrice again, which issues several
                        // remote queries. A null float? is boxed as null, and Convert.ToDecimal
                        // turns that into 0.
                        _NewPrice = Convert.ToDecimal(GetPrice());
                        EventRoomPriceTypeList.Clear();
                        EventRoomPriceTypeList.Add(new EventRoomPriceType() { Event_pattern_id = 5, Event_name = "无" });
                        SelectActivitytype = EventRoomPriceTypeList[0];
                    }
                }
            }
        }

        public string _OldEvent
        {
            get { return _oldEvent; }
            set
            {
                _oldEvent = value;
                RaisePropertyChanged("_OldEvent");
            }
        }

        public string _OldAgreement
        {
            get { return _oldAgreement; }
            set
            {
                _oldAgreement = value;
                RaisePropertyChanged("_OldAgreement");
            }
        }

        /// <summary>
        /// Stores the user under the property name GetUser, which is also the name used in its
        /// change notice.
        /// </summary>
        public Model.HUser GetUser
        {
            get { return _user; }
            set
            {
                _user = value;
                RaisePropertyChanged("GetUser");
            }
        }

        public decimal _NewPrice
        {
            get { return _newprice; }
            set
            {
                _newprice = value;
                RaisePropertyChanged("_NewPrice");
            }
        }

        public ObservableCollection<Model.HotelService.THBusinessRemark> _BusinessRemarkList
        {
            get
            {
                // Created on first read, so the remark list is never null to callers. Creating it
                // raises no notice.
                if (_businessremarklist == null)
                {
                    _businessremarklist = new ObservableCollection<THBusinessRemark>();
                }
                return _businessremarklist;
            }
            set
            {
                _businessremarklist = value;
                RaisePropertyChanged("_BusinessRemarkList");
            }
        }

        public bool _IsOpenPop
        {
            get { return _isopenpop; }
            set
            {
                _isopenpop = value;
                RaisePropertyChanged("_IsOpenPop");
            }
        }

        public string _SelectRemark
        {
            get { return _selectremark; }
            set
            {
                _selectremark = value;
                RaisePropertyChanged("_SelectRemark");
            }
        }

        /// <summary>
        /// Set by _NewAgreement: true for FJFASGFJ and false for the plans whose price is
        /// recomputed.
        /// </summary>
        public bool _IsAlter
        {
            get { return _isAlter; }
            set
            {
                _isAlter = value;
                RaisePropertyChanged("_IsAlter");
            }
        }

        #region 房价获取代码

        //获取原价
        private float? GetPrice()
        {
            // Starts at 0, so a missing order, an unknown standard type or an empty lookup all
            // return 0.
            float? result = 0;
            var temp = _UOrderRela._order_no;
            // Re-queries the order by _order_no instead of using _UOrderRela.UOrder. Only the
            // first match is used.
            var temporder = UserConnect.SearchUOrder(new TUOrder() { _order_no = temp });
            if (temporder.Count > 0)
            {
                string guestSource = null;
                // Guest source code: "1" member, "2" unit, "3" medi, "4" none of these. The checks
                // run in that priority order, and guestSource keeps the matching identifier.
                string guestsoucetype = "4";
                if (!string.IsNullOrWhiteSpace(temporder.First()._member_acc_no))
                {
                    guestsoucetype = "1";
                    guestSource = temporder.First()._member_acc_no;
                }
                else if (!string.IsNullOrWhiteSpace(temporder.First()._unit_acc_no))
                {
                    guestsoucetype = "2";
                    guestSource = temporder.First()._unit_acc_no;
                }
                else if (!string.IsNullOrWhiteSpace(temporder.First()._medi_code))
                {
                    guestsoucetype = "3";
                    guestSource = temporder.First()._medi_code;
                }
                switch (temporder.First()._standard_type)
                {
                    case 1:
                        // Standard type 1 uses the guest source. Example: unit account "U01", room
                        // type "RT1" gives source "2", so GetUnitPrice(roomCode, "RT1", "U01") is
                        // called. Source "4" calls GetSkPrice, which ignores guestSource.
                        switch (guestsoucetype)
                        {
                            case "1":
                                result = GetMemberPrice(temporder.First()._room_code, temporder.First()._room_type_code, guestSource);
                                break;
                            case "2":
                                result = GetUnitPrice(temporder.First()._room_code, temporder.First()._room_type_code, guestSource);
                                break;
                            case "3":
                                result = GetMediPrice(temporder.First()._room_code, temporder.First()._room_type_code, guestSource);
                                break;
                            default:
                                result = GetSkPrice(temporder.First()._room_code, temporder.First()._room_type_code);
                                break;
                        }
                        break;
                    //钟点房
                    case 2:
                        // Hour pricing is looked up only if the order's room exists; otherwise the
                        // result stays 0.
                        var rroomex = RoomConnect.SearchRRoom(new TRRoom() {_room_code = temporder.First()._room_code});
                        if (rroomex.Any())
                        {
                            // Filters by _standard as _z_code and the order's room type code as
                            // _room_code. The first row's _price is used; with no row, the room
                            // type's _hours_price is used instead.
                            var hourprice = RoomConnect.SearchRHourRoomPrice(new TRHourRoomPrice() { _z_code = temporder.First()._standard, _room_code = temporder.First()._room_type_code });
                            if (hourprice.Any())
                            {
                                result = hourprice[0]._price;
                            }
                            else
                            {
                                var roomex = RoomConnect.SearchRRoomType(new TRRoomType() { _room_type_code = temporder.First()._room_type_code });
                                if (roomex.Any())
                                {
                                    result = roomex[0]._hours_price;
                                }
                            }
                        }
                        break;
                    //特价房
                    case 3:
                        var rroomlx = RoomConnect.SearchRRoom(new TRRoom() { _room_code = temporder.First()._room_code });
                        if (rroomlx.Any())
                        {
                            // Special pricing uses _standard as _plan_code and takes the first
                            // row's _full_price. With no row, it falls back to the room type's
                            // _market_price.
                            var hourprice = RoomConnect.SearchRSpecialRoomPrice(new TRSpecialRoomPrice() { _plan_code = temporder.First()._standard, _room_code = temporder.First()._room_type_code });
                            if (hourprice.Any())
                            {
                                result = hourprice[0]._full_price;
                            }
                            else
                            {
                                var roomex = RoomConnect.SearchRRoomType(new TRRoomType() { _room_type_code = temporder.First()._room_type_code });
                                if (roomex.Any())
                                {
                                    result = roomex[0]._market_price;
                                }
                            }
                        }
                        break;
                    //免费
                    case 4:
                        // Standard type 4 is priced at 0 without any query.
                        result = 0;
                        break;
                }
            }
            return result;

        }

        /// <summary>
        /// 获取会员价格
        /// </summary>
        private float? GetMemberPrice(string roomCode, string roomType, string guestSourceCode)
        {
            // Member price. If the room exists, it looks for a room price row for this member type
            // code and room type and takes its _discount_price. Otherwise it takes the room type's
            // _members_price. Example: code "M001" with no matching row and a room type with
            // _members_price 280 returns 280.
            float? result = 0;
            //查询房间
            var rroomtypeex = RoomConnect.SearchRRoom(new TRRoom() { _room_code = roomCode });
            // An unknown room code returns 0, even when price rows exist for the type.
            if (rroomtypeex.Any())
            {
                var memberprice = UserConnect.QueryURoomPrice(new TURoomPrice()
                {
                    _type_code = guestSourceCode,
                    _roomtype_code = roomType
                });
                if (memberprice.Any())
                {
                    result = memberprice[0]._discount_price;
                }
                else
                {
                    var roomex = RoomConnect.SearchRRoomType(new TRRoomType() { _room_type_code = roomType });
                    if (roomex.Any())
                    {
                        result = roomex[0]._members_price;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 获取单位协议价格
        /// </summary>
        private float? GetUnitPrice(string roomCode, string roomType, string guestSourceCode)
        {
            // Unit price, keyed by the unit account as _archives_no. It uses the first protocol
            // row's _price, or falls back to the room type's _agreement_price. An unknown room
            // returns 0.
            float? result = 0;
            //查询房间
            var rroomtypeex = RoomConnect.SearchRRoom(new TRRoom() { _room_code = roomCode });
            if (rroomtypeex.Any())
            {
                var unitprice = UserConnect.SearchUProtocolPrice(new TUProtocolPrice()
                {
                    _archives_no = guestSourceCode,
                    _room_type_code = roomType
                });
                if (unitprice.Any())
                {
                    result = unitprice[0]._price;
                }
                else
                {
                    var roomex = RoomConnect.SearchRRoomType(new TRRoomType() { _room_type_code = roomType });
                    if (roomex.Any())
                    {
                        result = roomex[0]._agreement_price;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 获取中介佣金价格
        /// </summary>
        private float? GetMediPrice(string roomCode, string roomType, string guestSourceCode)
        {
            // Medi price, keyed by _medi_code. It uses the first row's _room_price, or falls back
            // to the room type's _mediation_price. An unknown room returns 0.
            float? result = 0;
            //查询房间
            var rroomtypeex = RoomConnect.SearchRRoom(new TRRoom() { _room_code = roomCode });
            if (rroomtypeex.Any())
            {
                var unitprice = UserConnect.SearchUMedRakeBack(new TUMedRakeBack()
                {
                    _medi_code = guestSourceCode,
                    _room_type_code = roomType
                });
                if (unitprice.Any())
                {
                    result = unitprice[0]._room_price;
                }
                else
                {
                    var roomex = RoomConnect.SearchRRoomType(new TRRoomType() { _room_type_code = roomType });
                    if (roomex.Any())
                    {
                        result = roomex[0]._mediation_price;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 获取散客价格
        /// </summary>
        private float? GetSkPrice(string roomCode, string roomType)
        {
            // Walk-in price. Its shape matches GetMemberPrice, but the type code comes from the
            // member type lookup below instead of from the order.
            float? result = 0;
            //查询散客类型
            var typecode = UserConnect.SearchUMemberType(new TUMemberType() { _system_default = "0" });
            // If no such type exists, the room price query below runs with an empty type code.
            var typestr = "";
            if (typecode.Count > 0)
            {
                typestr = (typecode)[0]._type_code;
            }
            var rroomtypeex = RoomConnect.SearchRRoom(new TRRoom() { _room_code = roomCode });
            if (rroomtypeex.Any())
            {
                var skprice = UserConnect.QueryURoomPrice(new TURoomPrice()
                {
                    _type_code = typestr,
                    _roomtype_code = roomType
                });
                if (skprice.Any())
                {
                    // The first matching row's _discount_price is used. With no row, the room
                    // type's _individual_price is the fallback.
                    result = skprice[0]._discount_price;
                }
                else
                {
                    var roomex = RoomConnect.SearchRRoomType(new TRRoomType() { _room_type_code = roomType });
                    if (roomex.Any())
                    {
                        result = roomex[0]._individual_price;
                    }
                }
            }
            return result;
        }

        #endregion
    }
}
