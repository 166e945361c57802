/*
 * Lets a user change the check-in standard of an occupied room's order to one of four modes:
 * normal, hourly, preferential or free. Selecting a mode through its flag property clears the
 * other flags' backing fields and reloads the candidate standards into CheckInStandardObc. It then
 * selects the first entry and computes an expected check-out time (_checkOutTime) and a Price. In
 * normal mode, the price and standard list depend on the order's customer, checked in the order
 * member, intermediary, protocol unit, then walk-in guest; a matching price event can replace that
 * price through GetEventList. The constructor only stores the room model and header, and Init
 * performs the first load by switching to normal mode. Save validates the choice, writes the new
 * standard, price and check-out time to the order, refreshes the room display and records an
 * anomaly entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting.Contexts;
using System.Collections.ObjectModel;
using Common.ViewModelBase;
using Model.UserModels;
using System.Windows;
using Model.RoomService;
using Common;
using Microsoft.Practices.Prism.Commands;
using System.Windows.Controls;
using Model.UserService;
using Model.ServiceConnect;
using Common.Event;
using Model;
using Model.HotelService;

namespace RoomManager.ViewModel
{
    /// <summary>
    /// 房态图内部功能,功能执行类
    /// </summary>
    public class ChangedStandardViewModel : BaseViewModel
    {
        /// <summary>
        /// Room and order snapshot that every lookup reads from (room code, customer codes,
        /// check-in time, stay days, manual price flag); assigned once in the constructor.
        /// </summary>
        private readonly RoomMaxStateModel _roomMaxStateModel = null;
        /// <summary>
        /// The header joins room number, room type title and name, with two spaces between each
        /// part.
        /// </summary>
        public ChangedStandardViewModel(RoomMaxStateModel maxmodel) {
            _roomMaxStateModel = maxmodel;
            this.HeaderText = maxmodel._room_no + "  " + maxmodel._room_type_title + "  " + maxmodel._name;
        }

        /// <summary>
        /// Setting NormalStandard runs its setter, which clears the other mode flags and loads the
        /// customer's standards and price, so the view shows data only after this call.
        /// </summary>
        public void Init()
        {
            NormalStandard = true;
        }
        #region -- Property --
        
        /// <summary>
        /// Written by every pricing path and read by Save as the order's new price; the last
        /// assignment in a mode switch is the one that sticks.
        /// </summary>
        private float? _price = null;
        /// <summary>
        /// 入住价格
        /// </summary>
        public float? Price
        {
            get { return this._price; }
            set {
                this._price = value;
                this.RaisePropertyChanged("Price");
            }
        }
        /// <summary>
        /// Default check-out time of day used by GetGuestStandard. The leading space lets it be
        /// appended directly to a short date string before parsing.
        /// </summary>
        private string _otherTime = " 12:00";
        /// <summary>
        /// Expected check-out computed by the mode setters and lookup methods and read only by
        /// Save. A path that does not assign it leaves the value from an earlier switch.
        /// </summary>
        private DateTime _checkOutTime;

        /// <summary>
        /// Starts true, but Init's switch to normal mode clears this backing field directly.
        /// </summary>
        private bool _freeStandard = true;
        /// <summary>
        /// 免费房
        /// </summary>
        public bool FreeStandard
        {
            get { return this._freeStandard; }
            set
            {
                // The backing field is stored before the branch, so reading FreeStandard below
                // sees the new value.
                this._freeStandard = value;
                this.RaisePropertyChanged("FreeStandard");
                if (FreeStandard)
                {
                    // Backing fields are cleared instead of properties, so the other setters, with
                    // their loads and change notifications, do not run.
                    _preferentialStandard = false;
                    _hourStandard = false;
                    _normalStandard = false;
                    // Writes the order's existing standard name into the object currently
                    // selected; the lookups below may replace the selection with the first entry
                    // of a reloaded list.
                    this.SelectCheckInStandard.StandardName = _roomMaxStateModel._standard_name;//标准名称处理
                    // Same customer priority as normal mode, but targetType and targetCode are not
                    // updated here.
                    if (!String.IsNullOrEmpty(_roomMaxStateModel._member_acc_no))
                    {
                        // While a lookup selects a standard, the selection setter takes its free
                        // branch and sets Price to 0. The lookup may then set a table or event
                        // price afterwards.
                        GetMemberStandard();
                    }
                    else if (!String.IsNullOrEmpty(_roomMaxStateModel._medi_code))
                    {
                        GetMediStandard();
                    }
                    else if (!String.IsNullOrEmpty(_roomMaxStateModel._unit_acc_no))
                    {
                        GetUnitStandard();
                    }
                    else
                    {
                        GetGuestStandard();
                    }
                    // Forced to 0 after the lookups, so free mode ends at price 0 whatever they
                    // found, and any event title they set is cleared.
                    Price = 0;
                    EventTitle = null;
                }
            }
        }
        private string _headerText;

        /// <summary>
        /// 组件的标题
        /// </summary>
        public string HeaderText
        {
            get { return this._headerText; }
            set
            {
                this._headerText = value;
                this.RaisePropertyChanged("HeaderText");
            }
        }

        /// <summary>
        /// Text shown for a matched price event. GetEventList sets it, and the hourly, preferential
        /// and free switches clear it.
        /// </summary>
        private String eventTitle;

        /// <summary>
        /// 活动标题
        /// </summary>
        public String EventTitle
        {
            get { return this.eventTitle; }
            set
            {
                this.eventTitle = value;
                this.RaisePropertyChanged("EventTitle");
            }
        }

        private ObservableCollection<CheckInStandard> _checkInStandardObc = null;

        /// <summary>
        /// 房间的标准集合 
        /// </summary>
        public ObservableCollection<CheckInStandard> CheckInStandardObc
        {
            // Created lazily so Clear and Add never see null. The lookups change this collection
            // in place instead of replacing it.
            get { return this._checkInStandardObc ?? (this._checkInStandardObc = new ObservableCollection<CheckInStandard>()); }
            set { this._checkInStandardObc = value; this.RaisePropertyChanged("CheckInStandardObc"); }
        }

        private CheckInStandard _selectCheckInStandard = null;

        /// <summary>
        /// 获取或设置房间的标准
        /// </summary>
        public CheckInStandard SelectCheckInStandard
        {
            // Never returns null; before any list entry is chosen, it yields a new empty
            // CheckInStandard that Save's StandardCode check then rejects.
            get { return this._selectCheckInStandard ?? (this._selectCheckInStandard = new CheckInStandard()); }
            // Recomputes check-out and price for the current mode. Normal mode returns at once
            // because its lookup methods compute both themselves right after selecting.
            set {
                this._selectCheckInStandard = value;
                this.RaisePropertyChanged("SelectCheckInStandard");
                if (NormalStandard)
                {
                    return;
                }
                if (HourStandard)
                {
                    // Hourly check-out is the order's check-in time plus the standard's length in
                    // hours; a null or non-positive length falls back to 3 hours. Example:
                    // check-in at 14:00 with TimeLength 4 gives 18:00. This requires the order's
                    // check-in time to have a value.
                    if (SelectCheckInStandard.TimeLength > 0 && SelectCheckInStandard.TimeLength!=null)
                    {
                        _checkOutTime = _roomMaxStateModel._check_in_time.Value.AddHours(Convert.ToDouble(SelectCheckInStandard.TimeLength));
                    }
                    else
                    {
                        _checkOutTime = _roomMaxStateModel._check_in_time.Value.AddHours(3);
                    }
                    // GetHourPrice prices by the code of the standard just selected.
                    GetHourPrice();
                }
                else if (FreeStandard)
                {
                    // Free mode changes only the price here; the check-out time is left as it was.
                    Price = 0;
                    
                }   
                else
                {
                    // Preferential check-out falls on today or tomorrow, at the standard's out
                    // time, measured against the server clock.
                    DateTime? outTime = SelectCheckInStandard.OutTime;
                    DateTime metDateTime = HotelConnect.GetDateTime();
                    //判断入住时间
                    string time = string.Empty;
                    string outToday = string.Empty;
                    if (outTime != null)
                    {
                        time = ((DateTime)outTime).ToShortTimeString();
                        // Convert.ToDateTime on a time-only string gives today's date at that
                        // time. If the server time is past it, check-out moves to the next day.
                        // Example: server time 15:00 with out time 12:00 gives tomorrow 12:00, and
                        // 09:00 gives today 12:00.
                        if (DateTime.Compare(metDateTime, Convert.ToDateTime(time)) == 1)
                        {
                            outToday = metDateTime.AddDays(1).ToShortDateString();
                        }
                        else
                        {
                            outToday = metDateTime.ToShortDateString();
                        }
                    }
                    // With no out time, outToday stays empty, so only the time text " 12:00" is
                    // parsed.
                    if (outTime != null)
                    {
                        _checkOutTime = DateTime.Parse(outToday + " " + outTime.Value.ToString("HH:mm"));
                    }
                    else
                    {
                        _checkOutTime = DateTime.Parse(outToday + " 12:00");
                    }
                    // Prices the preferential plan by the selected standard's code.
                    GetSpecialPrice();
                }
            }
        }

        /// <summary>
        /// Customer category matched against event targets in GetEventList: 4 member, 6
        /// intermediary, 5 unit, 0 guest. Only the normal-mode switch assigns it.
        /// </summary>
        private int targetType;
        /// <summary>
        /// Customer code matched against event target codes. The guest branch does not assign it,
        /// so guests keep the value already held, initially the literal text shown.
        /// </summary>
        private string targetCode = "targetCode";

        /// <summary>
        /// Code of the event matched by GetEventList. In normal mode, Save writes it to the order
        /// together with manual price flag 2 when it is non-empty.
        /// </summary>
        private string eventCode = "";

        private bool _normalStandard = false;

        /// <summary>
        /// 获取或设置常规标准
        /// </summary>
        public bool NormalStandard
        {
            get { return this._normalStandard; }
            set
            {
                // The backing field is stored first, so the branch below reads the new value.
                this._normalStandard = value;
                this.RaisePropertyChanged("NormalStandard");
                // Clearing false does nothing else, because only a switch to true triggers a
                // reload.
                if (this.NormalStandard)
                {
                    _freeStandard = false;
                    _preferentialStandard = false;
                    _hourStandard = false;
                    // The first non-empty customer code on the order wins. A member account beats
                    // an intermediary code, which beats a unit account; with none, the guest
                    // standard is used.
                    if (!String.IsNullOrEmpty(_roomMaxStateModel._member_acc_no))
                    {
                        this.targetType = 4;//会员
                        this.targetCode = _roomMaxStateModel._member_acc_no;
                        // Each lookup falls back to GetGuestStandard on its own when its customer
                        // record is not found.
                        GetMemberStandard();
                    }
                    else if (!String.IsNullOrEmpty(_roomMaxStateModel._medi_code))
                    {
                        this.targetType = 6;//中介
                        this.targetCode = _roomMaxStateModel._medi_code;
                        GetMediStandard();
                    }
                    else if (!String.IsNullOrEmpty(_roomMaxStateModel._unit_acc_no))
                    {
                        this.targetType = 5;//公司
                        this.targetCode = _roomMaxStateModel._unit_acc_no;
                        GetUnitStandard();
                    }
                    else
                    {
                        this.targetType = 0;//散客
                        GetGuestStandard();
                    }            
                }
            }
        }

        private bool _hourStandard = false;

        /// <summary>
        /// 获取或设置小时租标准
        /// </summary>
        public bool HourStandard
        {
            get { return this._hourStandard; }
            set
            {
                // Clearing the flag to false does nothing beyond storing it and notifying.
                this._hourStandard = value;
                this.RaisePropertyChanged("HourStandard");
                if (this.HourStandard)
                {
                    EventTitle = null;
                    _freeStandard = false;
                    _normalStandard = false;
                    _preferentialStandard = false;

                    // Replaces the list with the hourly standards whose _limit_logo is "1",
                    // mapping each to code, name and length in hours.
                    this.CheckInStandardObc.Clear();
                    ObservableCollection<TRHourRoom> rHourRoom = RoomConnect.SearchRHourRoom(new TRHourRoom() { _limit_logo = "1" });//取使用的钟点房标准
                    foreach (var item in rHourRoom)
                    {
                        CheckInStandard inStandard = new CheckInStandard()
                            {
                                StandardCode = item._z_code,
                                StandardName = item._z_name,
                                TimeLength = item._time_length
                            };
                        this.CheckInStandardObc.Add(inStandard);
                    }
                    if (CheckInStandardObc.Count >= 1)
                    {
                        // Selecting here runs the selection setter with HourStandard already true,
                        // which computes check-out and the hourly price; the block below applies
                        // the same length rule to the same entry.
                        SelectCheckInStandard = CheckInStandardObc[0];
                        if (SelectCheckInStandard.TimeLength > 0 && SelectCheckInStandard.TimeLength != null)
                        {
                            _checkOutTime = _roomMaxStateModel._check_in_time.Value.AddHours(Convert.ToDouble(SelectCheckInStandard.TimeLength));
                        }
                        else
                        {
                            _checkOutTime = _roomMaxStateModel._check_in_time.Value.AddHours(3);
                        }
                    }
                    // Runs even when no hourly standard exists. In that case the selection still
                    // holds the object chosen before the list was cleared, and the price is looked
                    // up by its code.
                    GetHourPrice();
                }
            }
        }

        private bool _preferentialStandard = false;

        /// <summary>
        /// 获取或设置优惠房标准
        /// </summary>
        public bool PreferentialStandard
        {
            get { return this._preferentialStandard; }
            set
            {
                // Only a switch to true reloads; setting false just stores and notifies.
                this._preferentialStandard = value;
                this.RaisePropertyChanged("PreferentialStandard");
                if (this.PreferentialStandard)
                {
                    EventTitle = null;
                    _freeStandard = false;
                    _normalStandard = false;
                    _hourStandard = false;
                    this.CheckInStandardObc.Clear();
                    // Replaces the list with the preferential plans whose _limit_logo is "1",
                    // carrying each plan's out time instead of a length.
                    ObservableCollection<TRSpecialRoom> specialRoom = RoomConnect.SearchRSpecialRoom(new TRSpecialRoom() { _limit_logo = "1" });//取使用的优惠房标准
                    foreach (var item in specialRoom)
                    {
                        CheckInStandard inStandard = new CheckInStandard()
                        {
                            StandardCode = item._plan_code,
                            StandardName = item._planname,
                            OutTime = item._out_time
                        };
                        this.CheckInStandardObc.Add(inStandard);
                    }
                    if (CheckInStandardObc.Count >= 1)
                    {
                        // The selection setter has already computed check-out and price for this
                        // entry; the block below recomputes check-out from the same out time with
                        // the same today-or-tomorrow rule.
                        SelectCheckInStandard = CheckInStandardObc[0];

                        DateTime? outTime = CheckInStandardObc[0].OutTime;
                        DateTime metDateTime = HotelConnect.GetDateTime();
                        //判断入住时间
                        string time = string.Empty;
                        string outToday = string.Empty;
                        if (outTime != null)
                        {
                            time = ((DateTime)outTime).ToShortTimeString();
                            // Example: server time 20:00 with plan out time 14:00 gives tomorrow
                            // 14:00.
                            if (DateTime.Compare(metDateTime, Convert.ToDateTime(time)) == 1)
                            {
                                outToday = metDateTime.AddDays(1).ToShortDateString();
                            }
                            else
                            {
                                outToday = metDateTime.ToShortDateString();
                            }
                        }
                        if (outTime != null)
                        {
                            _checkOutTime = DateTime.Parse(outToday + " " + outTime.Value.ToString("HH:mm"));
                        }
                        else
                        {
                            _checkOutTime = DateTime.Parse(outToday + " 12:00");
                        }
                    }
                    // Runs even with an empty list, pricing by whatever selection is still held.
                    GetSpecialPrice();
                }
            }
        }



        #endregion
        #region 获取散客的入住标准
        /// <summary>
        /// 获取散客的入住标准
        /// </summary>
        private void GetGuestStandard()
        {
            // Stay length comes from _days counted from the server's current time. Example: _days
            // 2 gives a check-out date two days ahead.
            DateTime checkInDate = HotelConnect.GetDateTime();//获取当前的服务器时间
            DateTime checkOutDate = checkInDate.AddDays(_roomMaxStateModel._days);
            string outdate = checkOutDate.ToShortDateString();
            //获取散客类型
            ObservableCollection<TUMemberType> memberTypes = UserConnect.SearchUMemberType(new TUMemberType() { _system_default = "0" });
            if (memberTypes.Count > 0)
            {
                //获取此类型的入住标准
                this.CheckInStandardObc.Clear();
                // Loads the standards matching the guest type's check-in standard code.
                ObservableCollection<THStandard> standards = HotelConnect.SearchHStandard(new THStandard() { _standard_code = memberTypes[0]._checkin_standard });
                foreach (var item in standards)
                {
                    CheckInStandard inStandard = new CheckInStandard()
                    {
                        StandardCode = item._standard_code,
                        StandardName = item._standard_name,
                        OutTime = item._out_time
                    };
                    this.CheckInStandardObc.Add(inStandard);
                }
                if (CheckInStandardObc.Count > 0)
                {
                    SelectCheckInStandard = CheckInStandardObc[0];
                    // When the first standard has an out time, its time of day is joined to the
                    // computed check-out date.
                    DateTime? outTime = standards[0]._out_time;
                    if (outTime != null)
                    {
                        string time = ((DateTime)outTime).ToShortTimeString();
                        _checkOutTime = DateTime.Parse(outdate + " " + time);
                    }
                    else
                    {
                        // Without an out time, check-out is the order's check-in time moved
                        // forward by _days, keeping the check-in time of day; a missing check-in
                        // time counts as DateTime's default.
                        _checkOutTime = _roomMaxStateModel._check_in_time.GetValueOrDefault().AddDays(_roomMaxStateModel._days);
                    }
                }
                else
                {
                    // Both fallbacks use the check-out date at 12:00 through _otherTime.
                    _checkOutTime = DateTime.Parse(outdate + _otherTime);
                }
            }
            else
            {
                _checkOutTime = DateTime.Parse(outdate + _otherTime);
            }

            // The room is looked up by code only to learn its room type, which keys every price
            // table below.
            TRRoom[] _rooms = RoomConnect.SearchRRoom(new TRRoom() { _room_code = _roomMaxStateModel._room_code });
            if (_rooms.Any())
            {
                // With no guest type, an empty collection is used so the room type's individual
                // price is taken instead.
                ObservableCollection<TURoomPrice> uRoomPrice = memberTypes.Any() ? UserConnect.QueryURoomPrice(new TURoomPrice() { _type_code = memberTypes[0]._type_code, _roomtype_code = _rooms[0]._room_type_code }) : new ObservableCollection<TURoomPrice>();
                if (uRoomPrice.Any())
                {
                    Price = uRoomPrice[0]._discount_price;
                    // A manual price flag of "1" or "2" keeps the price stored on the order;
                    // otherwise the table price may be replaced by an event price.
                    if (_roomMaxStateModel._is_handprice == "2" || _roomMaxStateModel._is_handprice == "1")
                    {
                        Price = Convert.ToSingle(_roomMaxStateModel._price);
                    }
                    else
                    {
                        GetEventList(Price.Value);
                    }
                }
                else
                {
                    TRRoomType[] rRoomTypes = RoomConnect.SearchRRoomType(new TRRoomType() { _room_type_code = _rooms[0]._room_type_code });
                    if (rRoomTypes.Any())
                    {
                        Price = rRoomTypes[0]._individual_price;
                        if (_roomMaxStateModel._is_handprice == "2" || _roomMaxStateModel._is_handprice == "1")
                        {
                            Price = Convert.ToSingle(_roomMaxStateModel._price);
                        }
                        else
                        {
                            GetEventList(Price.Value);
                        }
                    }
                }
            }
        }
        #endregion

        #region 获取会员入住标准
        /// <summary>
        /// 获取会员入住标准
        /// </summary>
        private void GetMemberStandard()
        {
            string memberTypeCode = string.Empty;
            // An unknown member account falls back entirely to walk-in guest rules.
            ObservableCollection<TUMember> memberCollection = UserConnect.SearchUMember(new TUMember() { _acc_no = _roomMaxStateModel._member_acc_no });
            if (!memberCollection.Any())
            {
                GetGuestStandard();
                return;
            }
            else
            {
                memberTypeCode = memberCollection[0]._member_type;
            }

            // Check-out date is the server date plus _days; the time of day comes from the
            // standard below.
            DateTime metDateTime = HotelConnect.GetDateTime().AddDays(_roomMaxStateModel._days);
            var outdate = metDateTime.ToShortDateString();

            ObservableCollection<TUMemberType> memberTypeCollection = UserConnect.SearchUMemberType(new TUMemberType() { _type_code = memberTypeCode });
            if (memberTypeCollection.Count > 0)
            {
                // Both callers clear the hourly and preferential flags before calling, so these
                // early returns do not fire from them.
                if (PreferentialStandard)
                {
                    return;
                }
                if (HourStandard)
                {
                    return;
                }
                //获取此类型的入住标准
                this.CheckInStandardObc.Clear();
                ObservableCollection<THStandard> standards = HotelConnect.SearchHStandard(new THStandard() { _standard_code = memberTypeCollection[0]._checkin_standard });
                foreach (var item in standards)
                {
                    CheckInStandard inStandard = new CheckInStandard()
                    {
                        StandardCode = item._standard_code,
                        StandardName = item._standard_name,
                        OutTime = item._out_time
                    };
                    this.CheckInStandardObc.Add(inStandard);
                }
                if (CheckInStandardObc.Any())
                {
                    SelectCheckInStandard = CheckInStandardObc[0];
                    var outTime = CheckInStandardObc[0].OutTime;
                    if (outTime != null)
                    {
                        // Formats the out time as 24-hour "HH:mm" before joining it to the date
                        // string.
                        string time = ((DateTime)outTime).ToString("HH:mm");
                        _checkOutTime = DateTime.Parse(outdate + " " + time);
                    }
                    else
                    {
                        _checkOutTime = DateTime.Parse(outdate + " 12:00");
                    }
                }
                else
                {
                    _checkOutTime = DateTime.Parse(outdate + " 12:00");
                }
                TRRoom[] _rooms = RoomConnect.SearchRRoom(new TRRoom() { _room_code = _roomMaxStateModel._room_code });
                if (_rooms.Any())
                {
                    // Looks for a price set for this member type and room type; without one the
                    // room type's member price is used.
                    ObservableCollection<TURoomPrice> uRoomPrice = UserConnect.QueryURoomPrice(new TURoomPrice() { _type_code = memberTypeCode, _roomtype_code = _rooms[0]._room_type_code });
                    if (uRoomPrice.Any())
                    {
                        Price = uRoomPrice[0]._discount_price;
                        if (_roomMaxStateModel._is_handprice == "2" || _roomMaxStateModel._is_handprice == "1")
                        {
                            Price = Convert.ToSingle(_roomMaxStateModel._price);
                        }
                        else
                        {
                            GetEventList(Price.Value);
                        }
                    }
                    else
                    {//此处默认是会员价

                        TRRoomType[] rRoomTypes = RoomConnect.SearchRRoomType(new TRRoomType() { _room_type_code = _rooms[0]._room_type_code });
                        if (rRoomTypes.Any())
                        {
                            Price = rRoomTypes[0]._members_price;

                            if (_roomMaxStateModel._is_handprice == "2" || _roomMaxStateModel._is_handprice == "1")
                            {
                                Price = Convert.ToSingle(_roomMaxStateModel._price);
                            }
                            else
                            {
                                GetEventList(Price.Value);
                            }
                        }
                    }
                }
            }
            else
            {
                // When the member type is missing, only the check-out time changes; the list,
                // selection and price stay as before.
                _checkOutTime = DateTime.Parse(outdate + " 12:00");
            }
               
        }
        #endregion

        #region 获取协议单位的入住标准
        /// <summary>
        /// 获取协议单位的入住标准
        /// </summary>
        private void GetUnitStandard()
        {
            string standardCode = string.Empty;
            // The protocol unit is found by the order's unit account number; its _standard code
            // picks the check-in standards loaded further down.
            ObservableCollection<TUProtocolUnit> unitCollection = UserConnect.SearchUProtocolUnit(new TUProtocolUnit() { _archives_no = _roomMaxStateModel._unit_acc_no });
            if (!unitCollection.Any())
            {
                GetGuestStandard();
                return;
            }
            else
            {
                standardCode = unitCollection[0]._standard;
            }
            // Price is resolved before the standard list here, unlike the guest and member paths.
            TRRoom[] _rooms = RoomConnect.SearchRRoom(new TRRoom() { _room_code = _roomMaxStateModel._room_code });
            if (_rooms.Any())
            {
                // A unit-specific price for this room type wins; otherwise the room type's
                // agreement price is used.
                ObservableCollection<TUProtocolPrice> uProtocolPrice = UserConnect.SearchUProtocolPrice(new TUProtocolPrice() { _archives_no = _roomMaxStateModel._unit_acc_no, _room_type_code = _rooms[0]._room_type_code });
                if (uProtocolPrice.Any())
                {
                    Price = uProtocolPrice[0]._price;
                    if (_roomMaxStateModel._is_handprice == "2" || _roomMaxStateModel._is_handprice == "1")
                    {
                        Price = Convert.ToSingle(_roomMaxStateModel._price);
                    }
                    else
                    {
                        GetEventList(Price.Value);
                    }
                }
                else
                {
                    TRRoomType[] rRoomTypes = RoomConnect.SearchRRoomType(new TRRoomType() { _room_type_code = _rooms[0]._room_type_code });
                    if (rRoomTypes.Any())
                    {
                        Price = rRoomTypes[0]._agreement_price; 
                        if (_roomMaxStateModel._is_handprice == "2" || _roomMaxStateModel._is_handprice == "1")
                        {
                            Price = Convert.ToSingle(_roomMaxStateModel._price);
                        }
                        else
                        {
                            GetEventList(Price.Value);
                        }
                    }
                }

                //协议类型的入住标准
                ObservableCollection<THStandard> _standards = HotelConnect.SearchHStandard(new THStandard() { _standard_code = standardCode });
                // The list is reloaded only when the room was found, and check-out is computed
                // only when at least one standard exists; otherwise both keep earlier values.
                this.CheckInStandardObc.Clear();
                foreach (var item in _standards)
                {
                    CheckInStandard inStandard = new CheckInStandard()
                    {
                        StandardCode = item._standard_code,
                        StandardName = item._standard_name,
                        OutTime = item._out_time
                    };
                    this.CheckInStandardObc.Add(inStandard);
                }
                if (CheckInStandardObc.Count >= 1)
                {
                    SelectCheckInStandard = CheckInStandardObc[0];
                    // Check-out date is the server date plus _days, joined to the first standard's
                    // out time or to 12:00.
                    DateTime metDateTime = HotelConnect.GetDateTime().AddDays(_roomMaxStateModel._days);
                    var outdate = metDateTime.ToShortDateString();
                    var outTime = CheckInStandardObc[0].OutTime;
                    if (outTime != null)
                    {
                        string time = ((DateTime)outTime).ToString("HH:mm");
                        _checkOutTime = DateTime.Parse(outdate + " " + time); 
                    }
                    else
                    {
                        _checkOutTime = DateTime.Parse(outdate + " 12:00");
                    }
                }
            }
        }
        #endregion

        #region 获取中介入住标准
        /// <summary>
        /// 获取中介入住标准
        /// </summary>
        private void GetMediStandard()
        {
            string standardCode = string.Empty;
            //查看订单中介类型
            ObservableCollection<TUMedi> _medis = UserConnect.SearchUMedi(new TUMedi() { _medi_code = _roomMaxStateModel._medi_code });
            if (!_medis.Any())
            {
                GetGuestStandard();
                return;
            }
            else
            {
                standardCode = _medis[0]._standard;
            }
            TRRoom[] _rooms = RoomConnect.SearchRRoom(new TRRoom() { _room_code = _roomMaxStateModel._room_code });
            if (_rooms.Any())
            {
                // A per-intermediary room price for this room type wins; otherwise the room type's
                // mediation price is used.
                ObservableCollection<TUMedRakeBack> medRakeBacks = UserConnect.SearchUMedRakeBack(new TUMedRakeBack() { _medi_code = _roomMaxStateModel._medi_code, _room_type_code = _rooms[0]._room_type_code });
                if (medRakeBacks.Any())
                {
                    Price = medRakeBacks[0]._room_price;
                    if (_roomMaxStateModel._is_handprice == "2" || _roomMaxStateModel._is_handprice == "1")
                    {
                        Price = Convert.ToSingle(_roomMaxStateModel._price);
                    }
                    else
                    {
                        GetEventList(Price.Value);
                    }
                }
                else
                {
                    TRRoomType[] rRoomTypes = RoomConnect.SearchRRoomType(new TRRoomType() { _room_type_code = _rooms[0]._room_type_code });
                    if (rRoomTypes.Any())
                    {
                        Price = rRoomTypes[0]._mediation_price;
                        if (_roomMaxStateModel._is_handprice == "2" || _roomMaxStateModel._is_handprice == "1")
                        {
                            Price = Convert.ToSingle(_roomMaxStateModel._price);
                        }
                        else
                        {
                            GetEventList(Price.Value);
                        }
                    }
                }
            }

            //获取中介入住标准
            ObservableCollection<THStandard> _standards = HotelConnect.SearchHStandard(new THStandard() { _standard_code = standardCode });
            // Unlike the unit path, the intermediary standards are reloaded even when the room
            // lookup finds nothing.
            this.CheckInStandardObc.Clear();
            foreach (var item in _standards)
            {
                CheckInStandard inStandard = new CheckInStandard()
                {
                    StandardCode = item._standard_code,
                    StandardName = item._standard_name,
                    OutTime = item._out_time
                };
                this.CheckInStandardObc.Add(inStandard);
            }

            if (CheckInStandardObc.Count >= 1)
            {
                SelectCheckInStandard = CheckInStandardObc[0];
                // Same check-out rule as the other customer paths: server date plus _days, at the
                // standard's out time or at 12:00.
                DateTime metDateTime = HotelConnect.GetDateTime().AddDays(_roomMaxStateModel._days);
                var outdate = metDateTime.ToShortDateString();
                var outTime = CheckInStandardObc[0].OutTime;
                if (outTime != null)
                {
                    string time = ((DateTime)outTime).ToString("HH:mm");
                    _checkOutTime = DateTime.Parse(outdate + " " + time);
                }
                else
                {
                    _checkOutTime = DateTime.Parse(outdate + " 12:00");
                }
            }
        }
        #endregion
        #region 获取特殊优惠价格
        /// <summary>
        /// Prices preferential plans. Only manual flag "1" keeps the order's price here; flag "2",
        /// which Save writes for event prices, does not, and no event check is made.
        /// </summary>
        private void GetSpecialPrice()
        {
            if (_roomMaxStateModel._is_handprice == "1")//手动修改的价格
            {
                Price = Convert.ToSingle(_roomMaxStateModel._price);
            }
            else
            {
                TRRoom[] _rooms = RoomConnect.SearchRRoom(new TRRoom() { _room_code = _roomMaxStateModel._room_code });
                if (_rooms.Any())
                {
                    // Special prices are matched by plan code and by the room's type code, which
                    // is passed in the _room_code field.
                    TRSpecialRoomPrice[] sRoomPrice = RoomConnect.SearchRSpecialRoomPrice(
                        new TRSpecialRoomPrice() { 
                            _plan_code = SelectCheckInStandard.StandardCode,
                            _room_code = _rooms[0]._room_type_code
                        });
                    if (sRoomPrice.Any())
                    {
                        Price = sRoomPrice[0]._full_price;
                    }
                    else
                    {
                        TRRoomType[] rRoomTypes = RoomConnect.SearchRRoomType(new TRRoomType() { _room_type_code = _rooms[0]._room_type_code });
                        if (rRoomTypes.Any())
                        {
                            // Without a plan price, the room type's individual (walk-in) price
                            // applies.
                            Price = rRoomTypes[0]._individual_price;
                        }
                    }
                }
            }
        }
        #endregion

        #region 获取钟点房的价格
        /// <summary>
        /// Prices hourly standards by the same rules as GetSpecialPrice, using the hourly price
        /// table keyed by the standard code and the room's type code.
        /// </summary>
        private void GetHourPrice()
        {
            if (_roomMaxStateModel._is_handprice == "1")//手动修改的价格
            {
                Price = Convert.ToSingle(_roomMaxStateModel._price);
            }
            else
            {
                TRRoom[] _rooms = RoomConnect.SearchRRoom(new TRRoom() { _room_code = _roomMaxStateModel._room_code });
                if (_rooms.Any())
                {
                    TRHourRoomPrice[] hourPrice = RoomConnect.SearchRHourRoomPrice(new TRHourRoomPrice() { _z_code = SelectCheckInStandard.StandardCode, _room_code = _rooms[0]._room_type_code });
                    if (hourPrice.Any())
                    {
                        Price = hourPrice[0]._price;
                    }
                    else//默认为散客价
                    {
                        TRRoomType[] rRoomTypes = RoomConnect.SearchRRoomType(new TRRoomType() { _room_type_code = _rooms[0]._room_type_code });
                        if (rRoomTypes.Any())
                        {
                            Price = rRoomTypes[0]._individual_price;
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// 保存
        /// </summary>
        public bool Save()
        {
            // An order number is required because both the update and the full-day charge check
            // are keyed by it.
            if (String.IsNullOrEmpty(_roomMaxStateModel._order_no))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "该订单数据异常,无法修改入住标准!" });
                return false;
            }
            // Rejects a selection with no code, such as the empty default returned before any
            // standard was loaded.
            if (this.SelectCheckInStandard.StandardCode == null)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "入住标准不能为空" });
                return false;
            }

            //收拾修改的数据
            TUOrder orders = new TUOrder();
            // Standard type codes written to the order: 1 normal, 2 hourly, 4 free, and 3 for the
            // final branch, which is reached in preferential mode or when no flag is set.
            if (this.NormalStandard==true)
            {
                orders._standard_type = 1;
                // A matched event marks the price with manual flag 2 and stores the event code.
                // Without an event, both fields are left as the new TUOrder holds them.
                if (!string.IsNullOrEmpty(eventCode))
                {
                    orders._is_handprice = 2;
                    orders._activity_code = eventCode;
                }
            }
            else if (HourStandard)//小时标准
            {
                orders._standard_type = 2;
                // Hourly and preferential keep manual flag "1" by leaving the field unset; any
                // other flag is reset to 0.
                if (_roomMaxStateModel._is_handprice != "1")
                {
                    orders._is_handprice = 0;
                }

                orders._activity_code = string.Empty;
            }
            else if (FreeStandard)//免费房
            {
                orders._standard_type = 4;
                orders._is_handprice = 0;
                orders._activity_code = string.Empty;
            }
            else
            {
                orders._standard_type = 3;
                if (_roomMaxStateModel._is_handprice != "1")
                {
                    orders._is_handprice = 0;
                }

                orders._activity_code = string.Empty;
            }
            orders._order_no = _roomMaxStateModel._order_no;
            orders._price = Price;
            orders._due_check_out_time = _checkOutTime;
            orders._standard = SelectCheckInStandard.StandardCode;
            // The current order is read for the charge check below and for the old price and
            // remark logged after saving.
            var uorder = UserConnect.SearchUOrder(new TUOrder() { _order_no = _roomMaxStateModel._order_no });

            if (uorder.Count > 0)
            {
                // Looks for account entries of the given business type posted against this order
                // number.
                var maccouts = HotelConnect.SearchHAccounts(new THAccounts() { _no = _roomMaxStateModel._order_no, _business_type = "YW-SR-FF-QRZ" });
                if (maccouts.Count > 0)
                {
                    // When such entries exist and the current order's standard type is
                    // OrderStandardTypeOne, switching to hourly or preferential is refused; normal
                    // and free are still allowed.
                    if (uorder.First()._standard_type == (short)OrderStandardType.OrderStandardTypeOne)
                    {
                        if (HourStandard || PreferentialStandard)
                        {
                            CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "已产生全日租的正常入住标准不允许转换成当前入住标准" });
                            return false;
                        }
                    }
                }
            }

            //保存修改
            if (UserConnect.ChangeInStandard(orders))
            {
                // After a successful update, the room's state display is refreshed and a "YD-BZ"
                // anomaly records old and new plan and price. Its old price and remark come from
                // the first order found above, so that lookup must have returned a row.
                MessageEx.RefreshRoomStateEx(_roomMaxStateModel._room_code);
                TRAnomaly anm = new TRAnomaly()
                {
                    _anomalytypecode = "YD-BZ",
                    _roomcode = _roomMaxStateModel._room_code,
                    _oldroom = _roomMaxStateModel._room_no,
                    _newroom = _roomMaxStateModel._room_no,
                    _newpriceplan = SelectCheckInStandard.StandardName,
                    _oldpriceplan = _roomMaxStateModel._standard_name,
                    _oldprice = Convert.ToString(uorder.First()._price),
                    _newprice = Convert.ToString(Price),
                    _employee = User.GetUser()._name,
                    _remark = uorder.First()._remark,
                    _createtime = DateTime.Now
                };
                RoomConnect.SaveRAnomaly(anm);
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = Constants.SUCCESS });
                return true;
            }
            else
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "失败" });
                return false;
            }
        }

        /// <summary>
        /// Applies an event rule to a base price: 1 sets the value as the price, 2 multiplies, 3
        /// adds, 4 subtracts. Examples with base 200: pattern 2 with 0.8 gives 160, pattern 4 with
        /// 30 gives 170. Any other pattern gives 0.
        /// </summary>
        private float GetEventPrice(int patternId, float oldprice, float zkl) {
            float price = 0F;
            switch (patternId)
            {
                case 1:
                    price = zkl;
                    break;
                case 2:
                    price = oldprice * zkl;
                    break;
                case 3:
                    price = oldprice + zkl;
                    break;
                case 4:
                    price = oldprice - zkl;
                    break;
            }
            return price;
        }

        private void GetEventList(float price)
        {
            // Matches events by today's date from the local clock, not the server time used
            // elsewhere.
            DateTime nowTime = DateTime.Now.Date;

            // The query asks for events of type "2" covering today, with the _id and paging
            // arguments as shown.
            THEventMain eventMain = new THEventMain();
            eventMain._id = -4;
            eventMain._start_date = nowTime;
            eventMain._end_date = nowTime;
            eventMain._event_type = "2";
            PageUtil pageUtil = null;

            ObservableCollection<THEventMain> mainList = HotelConnect.SearchTHEventMainByRoomPricePage(eventMain, ref pageUtil);

            if (mainList.Count() > 0)
            {
                TRRoom[] getRoomTypeCode = RoomConnect.SearchRRoom(new TRRoom() { _room_code = _roomMaxStateModel._room_code });
                if (getRoomTypeCode.Any())
                {
                    // Keeps events that target the customer, through target type 7, the current
                    // targetType or targetCode, and that also define a price for this room's type.
                    var mainListT = mainList
                        .Where(x => x.htEventTarget.Where(tg => (tg._target_type == 7 || tg._target_type == targetType || tg._target_code == targetCode)).Count() > 0).ToList()
                        .Where(x => x.thEventRoomPrice.Where(rp => rp._room_type_code == getRoomTypeCode[0]._room_type_code).Count() > 0).ToList();
                    if (mainListT.Count() > 0)
                    {
                        // Only the first matching event is applied. Its title and code are stored
                        // for display and for Save, and its price rule is applied to the base
                        // price passed in.
                        THEventRoomPrice mainListRpTemp = mainListT[0].thEventRoomPrice.Where(rp => rp._room_type_code == getRoomTypeCode[0]._room_type_code).FirstOrDefault();
                        EventTitle = "活动名称：" + mainListT[0]._event_name;
                        eventCode = mainListT[0]._event_code;

                        if (mainListRpTemp != null)
                        {
                            // Pattern and value are converted from the event's room price entry;
                            // the result replaces Price, for example base 300 with pattern 2 and
                            // value 0.9 gives 270.
                            Price = GetEventPrice((int)mainListRpTemp._event_pattern, price, (float)mainListRpTemp._value);
                        }
                        else
                        {
                            EventTitle = "";
                        }
                    }
                }
            }
        }
    }
}
