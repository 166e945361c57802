/*
 * Backs the dialog that moves a stay from its current room to another room. The constructor takes
 * the occupied room's state model, loads remark codes, builds the price-plan choices from the
 * order's standard type and guest source, and picks the current plan from the room's hand-price
 * flag. The view then binds the target room, new plan, new price and remark. RefreshSelectRoom
 * fills feature tags for the chosen room, and SaveChangeRoom validates the input before asking
 * RoomConnect.ChangeRoom to move the order. After a successful move it updates door locks and an
 * external service, refreshes room states, writes a movement record, prints a slip and resets the
 * new room's card count, while the standard-price helpers supply the floor for the manual-price
 * check.
 */
using Common;
using Common.Control;
using Common.Event;
using Common.ViewModelBase;
using Model;
using Model.HotelService;
using Model.RoomModels;
using Model.RoomService;
using Model.ServiceConnect;
using Model.UserService;
using PrintDocument;
using PrintDocument.PrintModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace RoomManager.ViewModel
{
    /// <summary>
    /// 更换房间
    /// </summary>
    public class ChangeRoomViewModel : BaseViewModel
    {
        private string _NewRoomTypeCode;
        /// <summary>
        /// Room type of the target room. GetStandPrice uses it to look up the standard price for
        /// the discount floor, so it has to be set before SaveChangeRoom runs with the manual plan.
        /// No code in this class assigns it.
        /// </summary>
        public string NewRoomTypeCode
        {
            get { return this._NewRoomTypeCode; }
            set
            {
                this._NewRoomTypeCode = value;
                this.RaisePropertyChanged("NewRoomTypeCode");
            }
        }

        private string _ActivityCode;
        /// <summary>
        /// Passed through to RoomConnect.ChangeRoom. SaveChangeRoom first replaces a null or blank
        /// value with an empty string.
        /// </summary>
        public string ActivityCode
        {
            get { return this._ActivityCode; }
            set
            {
                this._ActivityCode = value;
                this.RaisePropertyChanged("ActivityCode");
            }
        }

        private decimal _price;
        /// <summary>
        /// Price of the current stay, copied from the state model in the constructor. It is written
        /// as the old price in the movement record.
        /// </summary>
        public decimal Price
        {
            get { return this._price; }
            set
            {
                this._price = value;
                this.RaisePropertyChanged("Price");
            }
        }


        private decimal _new_price;
        /// <summary>
        /// Price for the new room. It starts at 0, is checked against the discount floor when the
        /// manual plan is chosen, is converted to float for ChangeRoom, and is printed with two
        /// decimals on the slip.
        /// </summary>
        public decimal _NewPrice
        {
            get { return this._new_price; }
            set
            {
                this._new_price = value;
                this.RaisePropertyChanged("_NewPrice");
            }
        }

        private string eventTitle;
        public string EventTitle
        {
            get { return eventTitle; }
            set
            {
                this.eventTitle = value;
                this.RaisePropertyChanged("EventTitle");
            }
        }

        private RoomMaxStateModel _maxstatemodel;
        /// <summary>
        /// State of the room being left. Its order number, room code, type title, price and
        /// hand-price flag feed the plan setup, the price lookup, the save and the slip.
        /// </summary>
        public RoomMaxStateModel _MaxStateModel
        {
            get { return _maxstatemodel; }
            set
            {
                _maxstatemodel = value;
                this.RaisePropertyChanged("_MaxStateModel");
            }
        }

        private ObservableCollection<RoomInfoTemplateModel> _roominfolist;
        /// <summary>
        /// Feature tags of the selected target room, rebuilt by RefreshSelectRoom. The getter
        /// creates an empty collection on first access, so callers can Clear and Add without a null
        /// check.
        /// </summary>
        public ObservableCollection<RoomInfoTemplateModel> _RoomInfoList
        {
            get 
            {
                if(this._roominfolist == null)
                {
                    this._roominfolist = new ObservableCollection<RoomInfoTemplateModel>();
                }
                return this._roominfolist; 
            }
            set
            {
                this._roominfolist = value;
                this.RaisePropertyChanged("RoomInfoList");
            }
        }

        private string _roomno;
        /// <summary>
        /// Number of the room being left. It is written as the old room in the movement record and
        /// on the printed slip.
        /// </summary>
        public string _RoomNo
        {
            get { return this._roomno; }
            set
            {
                this._roomno = value;
                this.RaisePropertyChanged("_RoomNo");
            }
        }

        private ObservableCollection<THBusinessRemark> _businessremarklist;
        /// <summary>
        /// Remark codes for business type YD_HF, loaded once in the constructor. The text the user
        /// picks goes to _SelectRemark.
        /// </summary>
        public ObservableCollection<THBusinessRemark> _BusinessRemarkList
        {
            get
            {
                if (this._businessremarklist == null)
                {
                    this._businessremarklist = new ObservableCollection<THBusinessRemark>();
                }
                return _businessremarklist;
            }
            set
            {
                this._businessremarklist = value;
                this.RaisePropertyChanged("_BusinessRemarkList");
            }
        }

        private string _selectremark;
        /// <summary>
        /// Remark chosen by the user. It starts empty, is saved as the movement remark and is
        /// printed as the reason.
        /// </summary>
        public string _SelectRemark
        {
            get { return this._selectremark; }
            set
            {
                this._selectremark = value;
                this.RaisePropertyChanged("_SelectRemark");
            }
        }

        private string _selectroomno;
        /// <summary>
        /// Number of the target room. SaveChangeRoom refuses to run while it is blank, and
        /// RefreshSelectRoom looks it up to build the tags.
        /// </summary>
        public string _SelectRoomNo
        {
            get { return this._selectroomno; }
            set
            {
                this._selectroomno = value;
                this.RaisePropertyChanged("_SelectRoomNo");
            }
        }

        private string _headertext;
        /// <summary>
        /// Dialog header, built in the constructor from the room number, room type title and name,
        /// separated by two spaces.
        /// </summary>
        public string _HeaderText
        {
            get { return this._headertext; }
            set
            {
                this._headertext = value;
                this.RaisePropertyChanged("_HeaderText");
            }
        }

        private PlanModel _newpriceplan;
        /// <summary>
        /// Plan chosen for the new room. It must be set before SaveChangeRoom, which reads its
        /// _Plan and _Id directly. _Plan decides whether the manual-price check runs, and _Id is
        /// converted to the int plan code passed to ChangeRoom.
        /// </summary>
        public PlanModel _NewPricePlan
        {
            get { return this._newpriceplan; }
            set
            {
                this._newpriceplan = value;
                this.RaisePropertyChanged("_NewPricePlan");
            }
        }

        private PlanModel _oldpriceplan;
        /// <summary>
        /// Plan of the current stay, picked in the constructor by matching the hand-price flag to a
        /// plan _Id. It stays null when no entry matches.
        /// </summary>
        public PlanModel _OldPricePlan
        {
            get { return this._oldpriceplan; }
            set
            {
                this._oldpriceplan = value;
                this.RaisePropertyChanged("_OldPricePlan");
            }
        }

        private ObservableCollection<PlanModel> _planlist;
        /// <summary>
        /// Plan choices built by the constructor. Entries carry _Id "0" and "1", plus "2" when the
        /// room's hand-price flag is "2".
        /// </summary>
        public ObservableCollection<PlanModel> _PlanList
        {
            get
            {
                if(this._planlist == null)
                {
                    this._planlist = new ObservableCollection<PlanModel>();
                }
                return this._planlist;
            }
            set
            {
                this._planlist = value;
                this.RaisePropertyChanged("_PlanList");
            }
        }

        private ObservableCollection<PlanModel> _newplanlist;
        public ObservableCollection<PlanModel> _NewPlanList
        {
            get
            {
                if(this._newplanlist == null)
                {
                    this._newplanlist = new ObservableCollection<PlanModel>();
                }
                return this._newplanlist;
            }
            set
            {
                this._newplanlist = value;
                this.RaisePropertyChanged("_NewPlanList");
            }
        }

        /// <summary>
        /// 更换房间构造函数
        /// </summary>
        public ChangeRoomViewModel(RoomMaxStateModel _maxmodel)
        {
            // The room number and model are stored first, because the header, the price and the
            // plan selection below all read from them.
            _RoomNo = _maxmodel._room_no;
            _MaxStateModel = _maxmodel;
            _HeaderText = _maxmodel._room_no + "  " + _maxmodel._room_type_title + "  " + _maxmodel._name;
            // The new price stays zero until the user enters one.
            _NewPrice = 0;
            Price = _maxmodel._price;

            ///获取备注码表信息
            _BusinessRemarkList = HotelConnect.SearchHBusinessRemark(new THBusinessRemark { _busi_type = "YD_HF" });
            _SelectRemark = string.Empty;

            // The standard type comes from the order record. A missing order yields type one,
            // while an order whose type is null falls to the default branch and adds no base
            // plans.
            short? standardType = GetStandardType(_maxmodel._order_no);
            #region 价格计划到处数据
            // Each known standard type adds its own plan with _Id "0", followed by the shared
            // Constants.FJFASGFJ plan with _Id "1". The guest source only matters for type one.
            switch (standardType)
            {
                case (short)OrderStandardType.OrderStandardTypeOne:

                    // The guest source comes from a second order lookup and is the int value of a
                    // GuestSourceType member as text. It is matched against these literal codes,
                    // and any other text takes the same branch as "4".
                    string guestType = GetGuestSourceType(_maxmodel._order_no);
                    switch (guestType)
                    {
                        case "1":
                            _PlanList.Add(new PlanModel { _Id = "0", _Plan = Constants.FJFAHY });
                            _PlanList.Add(new PlanModel { _Id = "1", _Plan = Constants.FJFASGFJ });
                            break;
                        case "2":
                            _PlanList.Add(new PlanModel { _Id = "0", _Plan = Constants.FJFADW });
                            _PlanList.Add(new PlanModel { _Id = "1", _Plan = Constants.FJFASGFJ });
                            break;
                        case "3":
                            _PlanList.Add(new PlanModel { _Id = "0", _Plan = Constants.FJFAZJ });
                            _PlanList.Add(new PlanModel { _Id = "1", _Plan = Constants.FJFASGFJ });
                            break;
                        case "4":
                        default:
                            _PlanList.Add(new PlanModel { _Id = "0", _Plan = Constants.FJFASK });
                            _PlanList.Add(new PlanModel { _Id = "1", _Plan = Constants.FJFASGFJ });
                            break;
                    }
                    break;
                case (short)OrderStandardType.OrderStandardTypeTwo:
                    _PlanList.Add(new PlanModel { _Id = "0", _Plan = Constants.FJFAZD });
                    _PlanList.Add(new PlanModel { _Id = "1", _Plan = Constants.FJFASGFJ });
                    break;
                case (short)OrderStandardType.OrderStandardTypeThree:
                    _PlanList.Add(new PlanModel { _Id = "0", _Plan = Constants.FJFATS });
                    _PlanList.Add(new PlanModel { _Id = "1", _Plan = Constants.FJFASGFJ });
                    break;
                case (short)OrderStandardType.OrderStandardTypeFour:
                    _PlanList.Add(new PlanModel{_Id = "0", _Plan= Constants.FJFAMF }); 
                    _PlanList.Add(new PlanModel { _Id = "1", _Plan = Constants.FJFASGFJ }); ;
                    break;
                default:
                    break;
            } 
            #endregion

            // Flag "2" adds a third choice with _Id "2", so that the lookup below can find the
            // current plan when the room carries that flag.
            if(_maxmodel._is_handprice == "2")
            {
                _PlanList.Add(new PlanModel { _Id = "2", _Plan = Constants.FJFAHDFJ });
            }
            // The plan is matched by _Id equal to the hand-price flag. For example, flag "1"
            // selects the Constants.FJFASGFJ entry. A flag with no matching _Id leaves
            // _OldPricePlan null.
            _OldPricePlan = _PlanList.FirstOrDefault(p => p._Id == _MaxStateModel._is_handprice);
        }

        /// <summary>
        /// 获取消费标准类型
        /// </summary>
        /// <returns></returns>
        private short? GetStandardType(string orderNo)
        {
            // This default applies only when no order row exists. With rows, the first row's value
            // wins even if it is null.
            short? standardType = (short)OrderStandardType.OrderStandardTypeOne;
            var orders = UserConnect.SearchUOrder(new TUOrder { _order_no = orderNo });
            if (orders.Count > 0)
            {
                standardType = orders.First()._standard_type;
            }
            return standardType;
        }

        /// <summary>
        /// 获取宾客来源类型
        /// </summary>
        private string GetGuestSourceType(string orderNo)
        {
            // Checks run in fixed priority: member account, then unit account, then _medi_code,
            // else type four. For example, an order with both a member and a unit account counts
            // as type one.
            string guestSourceType = ((int)GuestSourceType.GuestSourceTypeFour).ToString();
            var orders = UserConnect.SearchUOrder(new TUOrder { _order_no = orderNo });
            if (orders.Count > 0)
            {
                if (!string.IsNullOrWhiteSpace(orders.First()._member_acc_no))
                {
                    guestSourceType = ((int)GuestSourceType.GuestSourceTypeOne).ToString();
                }
                else if (!string.IsNullOrWhiteSpace(orders.First()._unit_acc_no))
                {
                    guestSourceType = ((int)GuestSourceType.GuestSourceTypeTwo).ToString();
                }
                else if (!string.IsNullOrWhiteSpace(orders.First()._medi_code))
                {
                    guestSourceType = ((int)GuestSourceType.GuestSourceTypeThree).ToString();
                }
            }
            return guestSourceType;
        }

        /// <summary>
        /// 改价权限验证
        /// </summary>
        /// <param name="ord"></param>
        /// <returns></returns>
        private bool ChangePriceVerify(RoomMaxStateModel ord)
        {
            // Three gates run in order: role permission Constants.TSQX0023, the user's
            // _allow_manual_price flag equal to 1, then the discount floor. Each failure shows a
            // message and returns false.
            THUser user = Common.User.GetUser();

            var flag = Common.User.VerifyRolePerm(Constants.TSQX0023);
            if (flag == false)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "当前用户没有手工房价权限" });
                return false;
            }

            // A null flag, or any value other than 1, is refused.
            if (user._allow_manual_price == null || user._allow_manual_price != 1)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "当前用户有手工房价权限,但未设置打折下限" });
                return false;
            }

            // Standard price of the target room type, chosen by the order's market label and
            // standard type.
            float? standPrice = GetStandPrice(ord);

            // Floor = standard price × limit / 10. For example, a standard price of 300 and a
            // limit of 8 give 300 × 0.8 = 240, so 239.99 is refused and 240 passes. A null
            // standard price counts as 0, so any non-negative price passes.
            decimal lowerlimit = Convert.ToDecimal((standPrice ?? 0) *
                (user._discount_lower_limit / 10f));
            if (_NewPrice < lowerlimit)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = _SelectRoomNo + "房间价格不能低于" + lowerlimit });
                return false;
            }

            return true;
        }

        /// <summary>
        /// 获取标准价;手工房价不处理
        /// </summary>
        /// <param name="ord"></param>
        /// <returns></returns>
        private float? GetStandPrice(RoomMaxStateModel ord)
        {
            // The order is looked up again by the state model's order number. With no order, the
            // standard price is 0.
            TUOrder ordinfo = UserConnect.SearchUOrder(new TUOrder { _order_no = _MaxStateModel._order_no }).FirstOrDefault();
            if (ordinfo == null) return 0;
            // A null standard type is treated as type one.
            var ordStandardTyp = ordinfo._standard_type ?? (short)OrderStandardType.OrderStandardTypeOne;

            string newRoomTypeCode = NewRoomTypeCode;
            string ordStandardCode = ordinfo._standard;
            // Stays 0 unless a branch below assigns it. The outer switch on the market label picks
            // the type-one source: individual, unit protocol, _medi_code rebate or member price.
            // Types two and three use the hourly and special tables keyed by the order's
            // _standard, type four gives 0, and other types use the individual price. Unknown
            // labels act like the first branch.
            float? rprice = 0;
            #region 获取标准价

            ///散客房价
            switch (ordinfo._market_type)
            {
                case "散客":
                    switch (ordStandardTyp)
                    {
                        case (short)OrderStandardType.OrderStandardTypeOne:
                            rprice = GetSkRoomPrice(newRoomTypeCode);
                            break;
                        case (short)OrderStandardType.OrderStandardTypeThree:
                            rprice = GetSpecilRoomPrice(ordStandardCode, newRoomTypeCode);
                            break;
                        case (short)OrderStandardType.OrderStandardTypeTwo:
                            rprice = GetHourRoomPrice(ordStandardCode, newRoomTypeCode);
                            break;
                        case (short)OrderStandardType.OrderStandardTypeFour:
                            rprice = 0;
                            break;
                        default:
                            rprice = GetSkRoomPrice(newRoomTypeCode);
                            break;
                    }
                    break;
                case "单位":
                    // The unit account number keys the protocol price lookup.
                    string unitAccNo = ordinfo._unit_acc_no;
                    switch (ordStandardTyp)
                    {
                        case (short)OrderStandardType.OrderStandardTypeOne:
                            rprice = GetUnitRoomPrice(unitAccNo, newRoomTypeCode);
                            break;
                        case (short)OrderStandardType.OrderStandardTypeThree:
                            rprice = GetSpecilRoomPrice(ordStandardCode, newRoomTypeCode);
                            break;
                        case (short)OrderStandardType.OrderStandardTypeTwo:
                            rprice = GetHourRoomPrice(ordStandardCode, newRoomTypeCode);
                            break;
                        case (short)OrderStandardType.OrderStandardTypeFour:
                            rprice = 0;
                            break;
                        default:
                            rprice = GetSkRoomPrice(newRoomTypeCode);
                            break;
                    }
                    break;
                case "中介":
                    // _medi_code keys the rebate table lookup.
                    string mediCode = ordinfo._medi_code;
                    switch (ordStandardTyp)
                    {
                        case (short)OrderStandardType.OrderStandardTypeOne:
                            rprice = GetMediRoomPrice(mediCode, newRoomTypeCode);
                            break;
                        case (short)OrderStandardType.OrderStandardTypeThree:
                            rprice = GetSpecilRoomPrice(ordStandardCode, newRoomTypeCode);
                            break;
                        case (short)OrderStandardType.OrderStandardTypeTwo:
                            rprice = GetHourRoomPrice(ordStandardCode, newRoomTypeCode);
                            break;
                        case (short)OrderStandardType.OrderStandardTypeFour:
                            rprice = 0;
                            break;
                        default:
                            rprice = GetSkRoomPrice(newRoomTypeCode);
                            break;
                    }
                    break;
                case "会员":
                    // The member account number is passed as GetVipRoomPrice's first argument. For
                    // example, this market with type two ends in GetHourRoomPrice with the order's
                    // standard code and the new room type.
                    string memberAccNo = ordinfo._member_acc_no;
                    switch (ordStandardTyp)
                    {
                        case (short)OrderStandardType.OrderStandardTypeOne:
                            rprice = GetVipRoomPrice(memberAccNo, newRoomTypeCode);
                            break;
                        case (short)OrderStandardType.OrderStandardTypeThree:
                            rprice = GetSpecilRoomPrice(ordStandardCode, newRoomTypeCode);
                            break;
                        case (short)OrderStandardType.OrderStandardTypeTwo:
                            rprice = GetHourRoomPrice(ordStandardCode, newRoomTypeCode);
                            break;
                        case (short)OrderStandardType.OrderStandardTypeFour:
                            rprice = 0;
                            break;
                        default:
                            rprice = GetSkRoomPrice(newRoomTypeCode);
                            break;
                    }
                    break;
                default:
                    switch (ordStandardTyp)
                    {
                        case (short)OrderStandardType.OrderStandardTypeOne:
                            rprice = GetSkRoomPrice(newRoomTypeCode);
                            break;
                        case (short)OrderStandardType.OrderStandardTypeThree:
                            rprice = GetSpecilRoomPrice(ordStandardCode, newRoomTypeCode);
                            break;
                        case (short)OrderStandardType.OrderStandardTypeTwo:
                            rprice = GetHourRoomPrice(ordStandardCode, newRoomTypeCode);
                            break;
                        case (short)OrderStandardType.OrderStandardTypeFour:
                            rprice = 0;
                            break;
                        default:
                            rprice = GetSkRoomPrice(newRoomTypeCode);
                            break;
                    }
                    break;
            }

            #endregion
            return rprice;
        }

        /// <summary>
        /// 获取散客房间价格
        /// </summary>
        private float? GetSkRoomPrice(string roomTypeCode)
        {
            // Stays 0 when no member type or price is found.
            float? rprice = 0;
            // Uses the first member type whose _system_default is "0". Without one, the room types
            // are never consulted.
            TUMemberType member = UserConnect.SearchUMemberType(new TUMemberType { _system_default = "0" }).FirstOrDefault();
            if (member != null)
            {
                TURoomPrice roomprice = UserConnect.QueryURoomPrice(new TURoomPrice
                {
                    _type_code = member._type_code,
                    _roomtype_code = roomTypeCode
                }).FirstOrDefault();
                // A price row for that member type and room type wins. Otherwise the room type's
                // _individual_price is used, or 0 if the room type is unknown too.
                if (roomprice != null)
                {
                    rprice = roomprice._discount_price;
                }
                else
                {
                    var roomtypeinfo = RoomConnect.SearchRRoomType(new TRRoomType() { _room_type_code = roomTypeCode }).FirstOrDefault();
                    if (roomtypeinfo != null)
                    {
                        rprice = roomtypeinfo._individual_price;
                    }
                }
            }
            return rprice;
        }

        /// <summary>
        /// 获取特殊房间价格
        /// </summary>
        private float? GetSpecilRoomPrice(string standardCode, string roomTypeCode)
        {
            float? rprice = 0;
            // Special table keyed by plan code and room type. With no row, the room type's
            // _market_price is used.
            var specialPrice = RoomConnect.SearchRSpecialRoomPrice(
                new TRSpecialRoomPrice { _plan_code = standardCode, _room_code = roomTypeCode }).FirstOrDefault();
            if (specialPrice != null)
            {
                rprice = specialPrice._full_price;
            }
            else
            {
                var roomtypeinfo = RoomConnect.SearchRRoomType(new TRRoomType() { _room_type_code = roomTypeCode }).FirstOrDefault();
                if (roomtypeinfo != null)
                {
                    rprice = roomtypeinfo._market_price;
                }
            }
            return rprice;
        }

        /// <summary>
        /// 获取钟点房价格
        /// </summary>
        private float? GetHourRoomPrice(string standardCode, string roomTypeCode)
        {
            float? rprice = 0;
            // Hourly table keyed by the order's standard code in _z_code and by room type. With no
            // row, the room type's _hours_price is used.
            var hourPrice = RoomConnect.SearchRHourRoomPrice(new TRHourRoomPrice { _z_code = standardCode, _room_code = roomTypeCode }).FirstOrDefault();
            if (hourPrice != null)
            {
                rprice = hourPrice._price;
            }
            else
            {
                var roomtypeinfo = RoomConnect.SearchRRoomType(new TRRoomType() { _room_type_code = roomTypeCode }).FirstOrDefault();
                if (roomtypeinfo != null)
                {
                    rprice = roomtypeinfo._hours_price;
                }
            }
            return rprice;
        }

        /// <summary>
        /// 获取单位房间价格
        /// </summary>
        private float? GetUnitRoomPrice(string archivesNo, string roomTypeCode)
        {
            float? rprice = 0;
            // Protocol price keyed by archive number and room type. With no row, the room type's
            // _agreement_price is used.
            var protocolPrice = UserConnect.SearchUProtocolPrice(new TUProtocolPrice
            {
                _archives_no = archivesNo,
                _room_type_code = roomTypeCode
            }).FirstOrDefault();
            if (protocolPrice != null)
            {
                rprice = protocolPrice._price;
            }
            else
            {
                var roomtypeinfo = RoomConnect.SearchRRoomType(new TRRoomType() { _room_type_code = roomTypeCode }).FirstOrDefault();
                if (roomtypeinfo != null)
                {
                    rprice = roomtypeinfo._agreement_price;
                }
            }
            return rprice;
        }

        /// <summary>
        /// 获取中介房间价格
        /// </summary>
        private float? GetMediRoomPrice(string mediCode, string roomTypeCode)
        {
            float? rprice = 0;
            // A rebate row gives _room_price. Otherwise the room type's _mediation_price is used.
            var urmb = UserConnect.SearchUMedRakeBack(new TUMedRakeBack
            {
                _medi_code = mediCode,
                _room_type_code = roomTypeCode
            }).FirstOrDefault();
            if (urmb != null)
            {
                rprice = urmb._room_price;
            }
            else
            {
                var roomtypeinfo = RoomConnect.SearchRRoomType(new TRRoomType() { _room_type_code = roomTypeCode }).FirstOrDefault();
                if (roomtypeinfo != null)
                {
                    rprice = roomtypeinfo._mediation_price;
                }
            }
            return rprice;
        }

        /// <summary>
        /// 获取会员房间价格
        /// </summary>
        private float? GetVipRoomPrice(string memberTypeCode, string roomTypeCode)
        {
            float? rprice = 0;
            // Queries the same room price table as the individual lookup, but keyed directly by
            // the first argument. With no row, it falls back to _members_price.
            TURoomPrice roomprice = UserConnect.QueryURoomPrice(new TURoomPrice
            {
                _type_code = memberTypeCode,
                _roomtype_code = roomTypeCode
            }).FirstOrDefault();
            if (roomprice != null)
            {
                rprice = roomprice._discount_price;
            }
            else
            {
                var roomtypeinfo = RoomConnect.SearchRRoomType(new TRRoomType() { _room_type_code = roomTypeCode }).FirstOrDefault();
                if (roomtypeinfo != null)
                {
                    rprice = roomtypeinfo._members_price;
                }
            }
            return rprice;
        }

        /// <summary>
        /// 保存换房
        /// </summary>
        /// <returns></returns>
        public bool SaveChangeRoom()
        {

            // Checks run before anything is written: target room, manual-price rights, dirty room,
            // then housekeeping state. Any failure shows a message and returns false.
            if (string.IsNullOrWhiteSpace(_SelectRoomNo))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "请选择房间" });
                return false;
            }

            ///手工房价权限
            if ("手工房价".Equals(_NewPricePlan._Plan))
            {
                // Only a plan whose text equals "手工房价" triggers the permission and floor check.
                // Other plans skip it.
                var flag = ChangePriceVerify(_MaxStateModel);
                if (flag == false)
                {
                    return false;
                }
            }

            // Everything below, including the lookups, runs under one catch that shows the
            // exception text and returns false. Inner try blocks keep failures that happen after
            // the committed move from reaching it.
            try
            {
                TRRoom selectRoom = RoomConnect.SearchRRoom(new TRRoom { _room_no = _SelectRoomNo }).FirstOrDefault();
                // The move is refused when the target room's state is "VD" and the system constant
                // "脏房是否允许入住" parses to 0. A missing constant or a non-numeric value throws into
                // the outer catch.
                if (selectRoom._room_state_code.Equals("VD") && int.Parse(HotelConnect.SearchHSysConstant(new THSysConstant
                {
                    _name = "脏房是否允许入住"
                }).First()._first_value) == 0)
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "脏房不允许入住，需要脏房允许入住请改相关全局参数" });
                    return false;
                }

                // The source room is looked up by room code, while the target is looked up by room
                // number.
                TRRoom roomSource = RoomConnect.SearchRRoom(new TRRoom() { _room_code = _MaxStateModel._room_code }).FirstOrDefault();
                #region 是否" 卫生查房 "菜单的房态自动更改为OK
                // When the housekeeping setting is on, the room being left must be in service
                // state ROOM_CHK_OK.
                if (HousekeepSetControl.SearchHouseSet())
                {
                    if (roomSource._room_service_state_code != "ROOM_CHK_OK")
                    {
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "该房间非OK状态,不允许换房!" });
                        return false;
                    }
                } 
                #endregion

                // Ensures ChangeRoom receives an empty string rather than null.
                if (string.IsNullOrWhiteSpace(ActivityCode))
                {
                    ActivityCode = "";
                }
                ///调用换房算法
                string result = RoomConnect.ChangeRoom(_MaxStateModel._order_no, roomSource, selectRoom, Convert.ToSingle(_NewPrice),
                    Convert.ToInt32(_NewPricePlan._Id), ActivityCode);

                // Only the Constants.SUCCESS result counts. Any other text shows a generic failure
                // and returns false.
                if (result.Equals(Constants.SUCCESS))
                {
                    // Rooms whose lock interface is LockIoT800 are also moved on the lock side. A
                    // reply other than "Success" is shown but does not stop the remaining steps.
                    if (selectRoom._interface_code == "LockIoT800")
                    {
                        string res = DoorLockProcess.LockIoT800ChangeRoom(roomSource._room_no, selectRoom._room_no);
                        if (res != "Success")
                        {
                            CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = res });
                        }
                    }
                    string qly_hotel_code = Common.User.GetUser()._qly_hotel_code;
                    // Notifies the external service with the current user's hotel code, the new
                    // and old room numbers, and the order number.
                    UserConnect.QuhuhuChangeRoom(qly_hotel_code, selectRoom._room_no, roomSource._room_no, _MaxStateModel._order_no, "去呼呼换房操作");

                    // Both room codes are passed as one quoted, comma-separated list, for example
                    // 'A101','B203', so both rooms are refreshed.
                    MessageEx.RefreshRoomStateEx("'" + roomSource._room_code + "','" + selectRoom._room_code + "'");

                    // The success message appears before the movement record and slip are written.
                    // From here on the move is already made, so a false return further down does
                    // not undo it.
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "换房成功!" });

                    #region 保存房间异动记录
                    // Stays 0 if saving the record throws, in which case the slip is printed with
                    // id 0.
                    long anomalyID = default(int);
                    try
                    {
                        TRAnomaly model = new TRAnomaly
                        {
                            _anomalytypecode = "YD-HF",
                            _roomcode = _MaxStateModel._room_code,
                            _oldroom = _RoomNo,
                            _newroom = _SelectRoomNo,
                            _newpriceplan = _NewPricePlan._Plan,
                            _oldpriceplan = _OldPricePlan._Plan,
                            _oldprice = Convert.ToString(Price),
                            _newprice = Convert.ToString(_NewPrice),
                            _employee = Common.User.GetUser()._name,
                            _remark = _SelectRemark,
                            _createtime = DateTime.Now
                        };

                        // A result of -1 or less means the record was not saved. The method then
                        // returns false and skips printing, the card reset and the lock dialog.
                        anomalyID = RoomConnect.SaveRAnomaly(model);

                        if (anomalyID <= -1)
                        {
                            CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "房间异动更新失败" });
                            return false;
                        }
                    }
                    catch (Exception ex)
                    {
                        // A thrown error here only shows a message, and the printing block still
                        // runs.
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "房间异动更新异常" });
                    }

                    #endregion

                    #region 打印
                    try
                    {
                        // The order and guest are looked up to fill the slip. A missing order or
                        // guest throws into the catch below.
                        TUOrder ordinfo = UserConnect.SearchUOrder(new TUOrder { _order_no = _MaxStateModel._order_no }).FirstOrDefault();
                        TUGuest guest = UserConnect.SearchUGuest(new TUGuest { _archives_no = ordinfo._archives_no }).FirstOrDefault();

                        RoomChangePrintModel printModel = new RoomChangePrintModel()
                        {
                            InvoiceName = "换房单",
                            HotelName = Common.User.GetHotel()._name,
                            PrintTime = DateTime.Now.ToString(),
                            InvoiceNo = SerialNoConnect.GetBillNo("HFD"),
                            LogoSourceA4 = Common.CommonFun.GetHotelLogo(),
                            SoftOpeningSourceA4 = "/ResoureAndStyle;component/Image/softOpening.png",
                            LogoSource76 = Common.CommonFun.GetHotelLogo(),
                            QRSource76 = Common.CommonFun.GetHotelQR(),

                            Name = guest._name,
                            Address = guest._address,
                            FrontTel = Common.User.GetHotel()._tel,
                            HotelAddress = Common.User.GetHotel()._address,
                            OriginalRoomNo = _RoomNo,
                            OriginalRoomType = _MaxStateModel._room_type_title,
                            OriginalPrice = _MaxStateModel._price.ToString("#0.00"),
                            CurrentRoomNo = _SelectRoomNo,
                            CurrentRoomType = RoomConnect.SearchRRoomType(new TRRoomType()
                            {
                                _room_type_code = RoomConnect.SearchRRoom(new TRRoom() { _room_no = _SelectRoomNo }).First()._room_type_code
                            }).FirstOrDefault()._room_type_title,
                            CurrentPrice = _NewPrice.ToString("#0.00"),
                            OperationDate = DateTime.Now.ToString(),
                            Operator = Common.User.GetUser()._name,
                            Reason = _SelectRemark
                        };
                        // Prints template HFD, keyed by the movement record id.
                        PrintDocument.CommonPrint.Print("HFD", new List<string>() { anomalyID.ToString() }, false, printModel);

                        // Read before the card reset. A value of "1" opens the door-lock dialog
                        // for the new room.
                        string LockerIsLine4 = Common.LocalConfigProperties.GetLocalSettingLockerIsActived();
                        //给房间卡余额清0
                        TRRoom trRoom = new TRRoom()
                        {
                            _room_code = selectRoom._room_code,
                            _id = selectRoom._id,
                            _room_no = selectRoom._room_no,
                            _card_num = 0
                        };
                        // Only the key fields and the zero count are set on the object sent here.
                        RoomConnect.UpdateorAddRRoom(trRoom);

                        // The lock dialog gets the new room and the stay's check-in and due
                        // check-out times from the order.
                        DoorLockModel model = new DoorLockModel();
                        model.TrRoom = selectRoom;
                        model.DueCheckOutTime = ordinfo._due_check_out_time;
                        model.CheckInTime = ordinfo._check_in_time;
                        if (LockerIsLine4.Equals("1"))
                        {
                            DoorLockProcess.ShowDoorLockUI(model, 0);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Printing, the card reset and the lock dialog share this try, so an
                        // exception while printing skips the last two. The method still returns
                        // true.
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "打印换房单异常" });
                    }
                    #endregion

                }
                else
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "换房失败" });
                    return false;
                }
            }
            catch (Exception ex)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = ex.Message });
                return false;
            }
            return true;
        }

        /// <summary>
        /// 房间刷新房间信息
        /// </summary>
        public void RefreshSelectRoom()
        {
            // Cleared first, so a null or unmatched selection leaves no stale tags.
            _RoomInfoList.Clear();

            // Only null returns early. An empty string still runs the query.
            if (_SelectRoomNo == null)
            {
                return;
            }
            TRRoom[] rooms = RoomConnect.SearchRRoom(new TRRoom { _room_no = _SelectRoomNo });
            // Tags are built only when the number matches exactly one room.
            if (rooms != null && rooms.Count() == 1)
            {
                TRRoom room = rooms[0];
                // The _toward text always comes first, followed by one label per flag in fixed
                // order. For example, _road 0, _window 1, _quiet 0 and _smokeless 1 give _toward
                // plus three labels.
                _RoomInfoList.Add(new RoomInfoTemplateModel { RoomInfo = room._toward });
                // _road adds its label when it is 0, while the other flags add theirs when they
                // equal 1.
                if (room._road == (short)0)
                {
                    _RoomInfoList.Add(new RoomInfoTemplateModel { RoomInfo = "不靠马路" });
                }
                if (room._window == 1)
                {
                    _RoomInfoList.Add(new RoomInfoTemplateModel { RoomInfo = "有窗" });
                }
                if (room._quiet == 1)
                {
                    _RoomInfoList.Add(new RoomInfoTemplateModel { RoomInfo = "安静" });
                }
                if (room._smokeless == 1)
                {
                    _RoomInfoList.Add(new RoomInfoTemplateModel { RoomInfo = "无烟房" });
                }
            }
        }
    }
}
