using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Model;
using Model.UserModels;
using Model.UserService;
using Model.RoomService;
using System.ComponentModel;
using Common.ViewModelBase;
using Common.Command;
using System.Windows.Input;
using Common.Event;
using Model.ServiceConnect;
using Model.RoomModels;
using Model.HotelService;
using Common;
namespace DestineManagement.ViewModel
{
    /// <summary>
    /// Many setters in this class start further lookups and recalculations when they are assigned,
    /// so a value set from code has side effects beyond the stored field. The order of assignments
    /// in the constructors therefore matters.
    /// </summary>
    public class DestineViewModel : BaseViewModel, INotifyPropertyChanged
    {
        #region 全局变量

        /// <summary>
        /// Set to true only by the parameterless constructor and the room-based constructor. It
        /// decides whether PreferentialStandard, HourStandard and GetMediStandard overwrite
        /// _uReserve._out_time. It stays false when an existing reservation is loaded through the
        /// bus-model constructor, so in those three places the stored leave time is kept.
        /// </summary>
        bool isAddFlag = false;

        #region 快速房态 变量
        /// <summary>
        /// 制卡按钮
        /// </summary>
        private RelayCommand _makeCommand;

        /// <summary>
        /// 编辑天数时防止二次制卡
        /// </summary>
        private bool _isEditDay;

        // 是否显示快速入住面板
        private bool _isfastvisibility = false;

        //快速预约 实体
        private TUReserve _fastureserve = null;
        #endregion

        #region 入住房态
        //预约房间集合
        private ObservableCollection<ResserveRoomModel> _ureserveroomlist = null;
        // 当前选中的房间
        private ResserveRoomModel _selectreserveroomitem;

            // 要删除的预约房间集合
        private ObservableCollection<ResserveRoomModel> _deleteUReserveRoomList = new ObservableCollection<ResserveRoomModel>();

        #endregion

        #region 房态预约
        /// <summary>
        /// Starts as true, but the NormalStandard setter logic (plans, standards and prices) runs
        /// only when a constructor or the UI assigns the property.
        /// </summary>
        private bool _normalStandard = true;
        /// <summary>
        /// 预约实体类
        /// </summary>
        private TUReserve _ureserve = null;

        /// <summary>
        /// 房间集合
        /// </summary>
        private ObservableCollection<ResserveRoomModel> _standarddestineroomlist=null;

        /// <summary>
        /// 当前选中的房间
        /// </summary>
        private ResserveRoomModel _selectstandarddestineitem;

        //框架没来之前做测试使用
        private ObservableCollection<String> _salesmanlist=null;
        /// <summary>
        /// Holds a user id rather than a display name. ChangedCust copies the salesman of the
        /// chosen member, unit or agent into it, and StandardDestineSave writes it to _salesman.
        /// </summary>
        private String _selectsalesmanitem;

        //标准价
        private bool _isStardand;
        //优惠价
        private bool _preferentialStandard;
        //钟点价
        private bool _hourStandard;

        private CustomerType _selecCustomerType;
        //自然客人选中的对象
        private ObservableCollection<CustomerType> _customerTypeObc;

        /// <summary>
        /// Rebuilt from scratch by PreferentialStandard, HourStandard and the four Get*Standard
        /// helpers. Each rebuild selects the first entry through SelectCheckInStandard, which
        /// recomputes the leave time and the room prices.
        /// </summary>
        private ObservableCollection<CheckInStandard> _checkInStandardObc;

        //市场分类集合
        private ObservableCollection<String> _marketTypelist = null;

        // 选中的市场分类
        private String _selectMarketType = null;


        //选中的查询挂账人项
        private CheckInCustomer _selectCustomer = null;

        // 入住标准
        private CheckInStandard _selectCheckInStandard = new CheckInStandard();

        /// <summary>
        /// Shared list of rate-plan names. It is cleared and refilled in place, then given to every
        /// room, so each room's HousePlanObc[0] and [1] follow the latest customer or standard
        /// choice.
        /// </summary>
        private ObservableCollection<String> _housePlanObc;

        // 要删除的预约房间集合
        private ObservableCollection<ResserveRoomModel> _deleteStandardDestineRoomList = new ObservableCollection<ResserveRoomModel>();

        //select user
        private THUser _thUser = new THUser();

        #endregion

        #region 控制面板显示
        // 贷记入账按钮
        private bool _isCreditCheckIn = true;

        //增加、删除房间显示和隐藏
        private bool _isAddRoom = true;
        #endregion
        #endregion

        #region 构造方法

        /// <summary>
        /// 预约入住
        /// </summary>
        /// <param name="_destinebusmodel"></param>
        public DestineViewModel(DestineManagementBusModel _destinebusmodel)
        {
            // 初始化
            InitializeDestineView();

            // Assigning through the _uReserve setter turns a stored _daynum of 0 into 1 before the
            // change is announced.
            _uReserve = _destinebusmodel._Reserve;
            // Restores the salesman shown for the loaded reservation. ThUser keeps its default
            // empty THUser when _salesman is blank or no user matches.
            if (!String.IsNullOrWhiteSpace(_uReserve._salesman))
            {
                ObservableCollection<THUser> user = WareHouseConnect.SearchHUser(new THUser { _user_id = _uReserve._salesman });
                if (user.Count > 0)
                {
                    ThUser = user[0];
                }
            }

            // The room list from the bus model replaces the collection that InitializeDestineView
            // had just cleared.
            _StandardDestineRoomList = _destinebusmodel._ReserveRoomList;
            // An empty stored market type falls back to the first MarketTypeList entry. A stored
            // value that is not in the list leaves SelectMarketType null because FirstOrDefault
            // finds nothing.
            if (String.IsNullOrWhiteSpace(_uReserve._market_type))
            {
                SelectMarketType = MarketTypeList.First();
            }
            else
            {
                SelectMarketType = MarketTypeList.FirstOrDefault(x => x == _uReserve._market_type);
            }

            // 初始化客户对象
            SelectCustomer = new CheckInCustomer();
            //判断是会员 单位 中介 还是散客
            if (!String.IsNullOrWhiteSpace(_uReserve._menber_no))
            {
                // The customer source is picked by the first filled field, in this order: member
                // number, unit account, agent code, otherwise the default branch. Only one branch
                // runs even if several fields are filled.
                SelectCustomer.CustomerType = "1";
                SelectCustomer.CustomerCode = _uReserve._menber_no;
                // Only members with _member_state 1 count. When none is found, CustomerType is
                // still "1" and the code is kept, but the name, member type and standard stay
                // unset.
                var userMember = UserConnect.QueryUMember(new TUMember { _acc_no = _uReserve._menber_no, _member_state = 1 }).Count()>0?
                   UserConnect.QueryUMember(new TUMember { _acc_no = _uReserve._menber_no, _member_state = 1 }).First():null;
                if (userMember != null)
                {
                    // First() throws when no member type matches the member's _member_type.
                    var userType = UserConnect.SearchUMemberType(new TUMemberType() { _type_code = userMember._member_type }).First();
                    var card = string.Empty;
                    if (!string.IsNullOrWhiteSpace(userType._type_name))
                    {
                        // Builds the name suffix from the type name and card number. For example,
                        // type name "VIP" and card "0008" give "(VIP0008)" after the member's
                        // name, and a blank type name gives "(0008)".
                        card = "(" + userType._type_name + userMember._card_no + ")";
                    }
                    else
                    {
                        card = "(" + userMember._card_no + ")";
                    }
                    SelectCustomer.CustormerName = userMember._name + card;
                    SelectCustomer.MemberType = userMember._member_type;
                    SelectCustomer.StandardCode = userType._checkin_standard;
                }
            }
            else if (!String.IsNullOrWhiteSpace(_uReserve._unit_acc_no))
            {
                // Unit source, with its name and standard read from the first protocol unit whose
                // _archives_no matches. First() throws when none exists.
                SelectCustomer.CustomerType = "2";
                SelectCustomer.CustomerCode = _uReserve._unit_acc_no;
                TUProtocolUnit userUnit = UserConnect.SearchUProtocolUnit(new TUProtocolUnit { _archives_no = _uReserve._unit_acc_no }).First();
                SelectCustomer.CustormerName = userUnit._name;
                SelectCustomer.StandardCode = userUnit._standard;
            }
            else if (!String.IsNullOrWhiteSpace(_uReserve._medi_code))
            {
                // Agent source, with its name and standard read from the matching TUMedi. First()
                // throws when no agent matches the code.
                SelectCustomer.CustomerType = "3";
                SelectCustomer.CustomerCode = _uReserve._medi_code;
                TUMedi userMedi = UserConnect.SearchUMedi(new TUMedi { _medi_code = _uReserve._medi_code }).First();
                SelectCustomer.CustormerName = userMedi._medi_name;
                SelectCustomer.StandardCode = userMedi._standard;
            }
            else
            {
                // Default source: takes the member type and check-in standard from the member type
                // whose _system_default is "0". The customer code stays unset.
                SelectCustomer.CustomerType = "4";
                TUMemberType userMemberType = UserConnect.SearchUMemberType(new TUMemberType() { _system_default = "0" }).First();
                SelectCustomer.MemberType = userMemberType._type_code;
                SelectCustomer.StandardCode = userMemberType._checkin_standard;
            }
            // Assigning a flag runs its setter, which loads that standard's list and prices for
            // the already loaded rooms. Any other _standard_type value leaves every setter unrun.
            switch (_uReserve._standard_type)
            {
                case "1":
                    NormalStandard = true;
                    break;
                case "2":
                    HourStandard = true;
                    break;
                case "3":
                    PreferentialStandard = true;
                    break;
            }

            // Picks the stored standard from the list just loaded by the flag setter, or null if
            // it is not there. A non-null value makes the setter recompute the leave time for hour
            // or preferential pricing and reprice the non-hand-priced rooms.
            SelectCheckInStandard = CheckInStandardObc.FirstOrDefault(ck => ck.StandardCode == _uReserve._standard);

            // For order type "6" the credit check-in and add/remove-room controls are hidden. The
            // room loop below also locks the amount and enables price editing.
            if (_uReserve._order_type == "6")
            {
                IsCreditCheckIn = false;
                IsAddRoom = false;              
            }

            // Each room's standard is looked up by its own _unit_acc_no, because SaveDestine
            // stores the selected standard code in that field.
            foreach (var item in _StandardDestineRoomList)
            {
                item._SelectStandard = CheckInStandardObc.FirstOrDefault(o => o.StandardCode == item._ReserveRoom._unit_acc_no);

                item._SelectrRoomType = item._rRoomTypeList.FirstOrDefault(rt => rt._room_type_code == item._ReserveRoom._roomtype_code);
                // Rooms in state "2" or "3" cannot be removed and cannot have their number
                // changed. SaveDestine also skips every room whose state is not "0" or null.
                if (item._ReserveRoom._state == "2" || item._ReserveRoom._state=="3")
                {
                    item.IsRemove = false;
                    item.IsRoomNoRemove = false;
                }
                if (_uReserve._order_type=="6")
                {
                    item.IsAmount = false;
                    item.IsChangedPrice = true;
                }
                else if (item._SelectHousePlan == Common.Constants.FJFASGFJ)
                {
                    item.IsChangedPrice = true;
                }
                
            }
            // The handlers are attached only after all of the setup above, so the leave-time and
            // standard changes made while loading do not go through _uReserve_PropertyChanged or
            // SelectCustomer_PropertyChanged.
            _uReserve.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_uReserve_PropertyChanged);
            SelectCustomer.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(SelectCustomer_PropertyChanged);
        }

        /// <summary>
        /// 预约
        /// </summary>
        public DestineViewModel()
        {
            // 初始化
            InitializeDestineView();


            //预约
            _FastuReserve._in_time = DateTime.Now.Date;
            // The quick reservation defaults to one day arriving today, with keep time at 23:59 of
            // the arrival date. For an arrival of 00:00 on the 5th, the keep time is 23:59 on the
            // 5th.
            _FastuReserve._daynum = 1;
            _FastuReserve._keep_time = _FastuReserve._in_time.Value.AddHours(23).AddMinutes(59);

            //入住
            TUReserveRoom ureserve = new TUReserveRoom { _amount = 1 };

            // One starter room with amount 1 on the FJFASK plan. The standard list below gets a
            // second wrapper around the same TUReserveRoom instance, so field edits on that
            // reservation room appear in both lists.
            var key =new ResserveRoomModel { _ReserveRoom = ureserve, _SelectHousePlan = Common.Constants.FJFASK };
            _UReserveRoomList.Add(key);
            // Marks this as a new reservation so the standard setters are allowed to overwrite the
            // leave time.
            isAddFlag = true;

            //预约
            _uReserve._in_time = DateTime.Now.Date;
            _uReserve._daynum = 1;
            // The first leave time is the arrival date plus _daynum days at midnight. For example,
            // arrival 00:00 on the 5th with 1 day gives 00:00 on the 6th.
            _uReserve._out_time = _uReserve._in_time.Value.AddDays(Convert.ToDouble(_uReserve._daynum)).Date;
            _uReserve._keep_time = _uReserve._in_time.Value.AddHours(23).AddMinutes(59);
            // 入住房态 房间
            _StandardDestineRoomList.Add(new ResserveRoomModel {  _ReserveRoom = ureserve, _SelectHousePlan = Common.Constants.FJFASK });
            // With no customer chosen yet, the setter takes its default branch into GetSkStandard.
            // That replaces the midnight leave time with the default standard's leave time, or
            // with 12:00, and prices the starter room.
            NormalStandard = true;
            // The handlers are subscribed last so the defaults above do not trigger recalculation.
            _uReserve.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_uReserve_PropertyChanged);
            _FastuReserve.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_FastuReserve_PropertyChanged);
            SelectCustomer.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(SelectCustomer_PropertyChanged);
        }

        /// <summary>
        /// 入住根据房态菜单预约
        /// </summary>
        /// <param name="_minmodel"></param>
        public DestineViewModel(RoomMinStateModel _minmodel)
        {
            //预约
            _FastuReserve._in_time = DateTime.Now.Date;
            _FastuReserve._daynum = 1;
            _FastuReserve._keep_time = _FastuReserve._in_time.Value.AddHours(23).AddMinutes(59);


            //入住
            TUReserveRoom ureserve = new TUReserveRoom { _amount = 1, _roomtype_code = _minmodel._room_type_code, _room_code = _minmodel._room_code };
            // Loads every room type so the row can offer them all. The loop below then preselects
            // the type of the chosen room.
            var rRoomTypeList = RoomConnect.SearchRRoomType(new TRRoomType());
            var trRoomTypes = new ObservableCollection<TRRoomType>();
            trRoomTypes.Clear();
            foreach (var trRoomType in rRoomTypeList)
            {
                trRoomTypes.Add(trRoomType);
            }
           
            // The row already carries the chosen room's number and type title. Because of this,
            // making a card and saving can resolve the room without a further choice.
            ResserveRoomModel roomModel = new ResserveRoomModel { _ReserveRoom = ureserve, _SelectHousePlan = Common.Constants.FJFASK, _RoomNumber = _minmodel._room_no, _RoomTypeTitle = _minmodel._room_type_title,_rRoomTypeList = trRoomTypes };
            _UReserveRoomList.Add(roomModel);

            // The same row object is selected and added to both lists, so edits through either
            // list change one row.
            _SelectReserveRoomItem = roomModel;
            // Marks this as a new reservation so later standard changes may recompute the leave
            // time.
            isAddFlag = true;


            //预约
            _uReserve._in_time = DateTime.Now.Date;
            _uReserve._daynum = 1;
            _uReserve._out_time = _uReserve._in_time.Value.AddDays(Convert.ToDouble(_uReserve._daynum)).Date;
            _uReserve._keep_time = _uReserve._in_time.Value.AddHours(23).AddMinutes(59);

            // 入住房态 房间
            _StandardDestineRoomList.Add(roomModel);
            // Matches each row's room type to its stored _roomtype_code. The row stays without a
            // type when the code is not among the loaded types.
            foreach (var item in _StandardDestineRoomList)
            {
                item._SelectrRoomType = item._rRoomTypeList.Where(rt => rt._room_type_code == item._ReserveRoom._roomtype_code).FirstOrDefault();
            }
            // The setter runs the default pricing path and prices the preselected room for its
            // type.
            NormalStandard = true;
            _uReserve.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_uReserve_PropertyChanged);
            _FastuReserve.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_FastuReserve_PropertyChanged);
            SelectCustomer.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(SelectCustomer_PropertyChanged);
        }
        #endregion

        #region 初始化方法
        /// <summary>
        /// 初始化
        /// </summary>
        public void InitializeDestineView()
        {
            
            // 预约房间
            ResserveRoomModel rrmoel = new ResserveRoomModel();
            // Both room lists are emptied so the calling constructor can fill them from its own
            // source.
            _UReserveRoomList.Clear();
            //入住房态 房间
            _StandardDestineRoomList.Clear();
        }
        #endregion

        #region 预约入住
        /// <summary>
        /// 制卡命令 与UI交互
        /// </summary>
        public ICommand MakeCardCommand
        {
            get
            {
                // Created once and reused. The command parameter is ignored and each execution
                // runs MakeCardHandle.
                if (_makeCommand == null)
                {
                    _makeCommand = new RelayCommand(param =>
                    {
                        this.MakeCardHandle();
                    });
                }

                return _makeCommand;
            }
        }

        /// <summary>
        /// 制卡业务处理
        /// </summary>
        public void MakeCardHandle()
        {           

            //重构制卡代码
            if (_StandardDestineRoomList.Count != 0 && _UReserveRoomList.Count == 0)
            {
                //入住那边的预约
                foreach (var t in _StandardDestineRoomList)
                {
                    // Reached when the quick list is empty and the standard list has rooms. Each
                    // room opens one door-lock dialog in list order. trRooms[0] throws when no
                    // room matches the room code.
                    DoorLockModel model = new DoorLockModel();
                    TRRoom[] trRooms = RoomConnect.SearchRRoom(new TRRoom { _room_code = t._ReserveRoom._room_code });
                    model.TrRoom = trRooms[0];
                    if (t._RoomNumber != null)
                    {
                        // The due check-out uses the quick day count when it is set, and otherwise
                        // the reservation's. For example, a room arriving on the 10th with a count
                        // of 2 is due on the 12th. The quick reservation made by the bus-model
                        // constructor has no day count, so that path uses _uReserve._daynum.
                        if (_FastuReserve._daynum != null)
                        {
                            model.DueCheckOutTime = t._in_time.Value.AddDays(Convert.ToInt32(_FastuReserve._daynum));
                        }
                        else
                        {
                            model.DueCheckOutTime = t._in_time.Value.AddDays(Convert.ToInt32(_uReserve._daynum));
                        }
                        model.CheckInTime = t._in_time;
                        DoorLockProcess.ShowDoorLockUI(model);                      

                    }
                    else
                    {
                        // Stops at the first room without a number. Dialogs for the rooms before
                        // it have already been shown.
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "请选择房间,再制卡！" });
                        break;
                    }
                }
            }
            else
            {
                // Reached when the quick list has rooms, or when both lists are empty, in which
                // case nothing happens.
                foreach (ResserveRoomModel reserveRoom in _UReserveRoomList)
                {
                    DoorLockModel model = new DoorLockModel();
                    TRRoom[] trRooms = RoomConnect.SearchRRoom(new TRRoom { _room_code = reserveRoom._ReserveRoom._room_code });
                    model.TrRoom = trRooms[0];
                    if (reserveRoom._RoomNumber != null)
                    {
                        if (_fastureserve._daynum != null)
                        {
                            // In this branch the due check-out is counted from the reservation
                            // arrival date, while CheckInTime comes from the room's own _in_time.
                            model.DueCheckOutTime = _uReserve._in_time.Value.AddDays(Convert.ToInt32(_FastuReserve._daynum));
                        }
                        else
                        {
                            model.DueCheckOutTime = _uReserve._in_time.Value.AddDays(Convert.ToInt32(_uReserve._daynum));
                        }
                        model.CheckInTime = reserveRoom._in_time;
                        DoorLockProcess.ShowDoorLockUI(model);
                    }
                    else
                    {
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "请选择房间,再制卡！" });
                        break;
                    }
                }
            }
        }       

        /// <summary>
        /// 预约入住 预约时间发生改变 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _uReserve_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "_daynum":
                    // Changing _daynum sets _out_time, which raises _out_time, which would set
                    // _daynum again. The flag set by the first handler is used up by that echoed
                    // event, which then returns without recalculating.
                    if (_isEditDay)
                    {
                        _isEditDay = false;
                        return;
                    }
                    _isEditDay = true;
                    if (_uReserve._out_time != null)
                    {
                        // Keeps the leave time of day and moves only the date to arrival plus the
                        // day count. For example, arrival on the 1st, leave 12:00 on the 3rd and a
                        // new count of 4 give 12:00 on the 5th. The date is converted to text and
                        // parsed back, so it relies on the current culture's short formats.
                        string outtime = _uReserve._out_time.Value.ToShortTimeString();
                        string dateStr = Convert.ToDateTime(_uReserve._in_time).AddDays(Convert.ToDouble(_uReserve._daynum)).ToShortDateString();
                        _uReserve._out_time = DateTime.Parse(dateStr + " " + outtime);
                    }
                    break;
                case "_out_time":
                    if (_isEditDay)
                    {
                        _isEditDay = false;
                        return;
                    }
                    _isEditDay = true;
                    // Counts whole calendar days between the arrival and leave dates. A same-day
                    // stay counts as 1, so arrival on the 1st and leave at 18:00 on the 1st give a
                    // day count of 1.
                    int daynum = Convert.ToDateTime(_uReserve._out_time.Value.Date).Subtract(_uReserve._in_time.Value.Date).Days;
                    if (daynum == 0)
                    {
                        daynum = 1;
                    }
                    // When the count equals the current value, the guard is cleared here instead
                    // of waiting for an echoed _daynum event.
                    if (daynum == _uReserve._daynum)
                    {
                        _isEditDay = false;
                    }
                    _uReserve._daynum = daynum;
                    break;
                case "_in_time":
                    // Moves the keep time to the new arrival date while keeping its clock time.
                    // For example, a keep time of 23:59 and a new arrival on the 5th give 23:59 on
                    // the 5th. ChangedCust then reapplies the customer-based plans and standards
                    // for the new date.
                    _uReserve._keep_time = _uReserve._in_time.GetValueOrDefault().Date.AddHours(_uReserve._keep_time.GetValueOrDefault().Hour).AddMinutes(_uReserve._keep_time.GetValueOrDefault().Minute).AddSeconds(_uReserve._keep_time.GetValueOrDefault().Second);
                    ChangedCust();
                    // An arrival change also uses up a pending guard from a day-count or
                    // leave-time edit.
                    if (_isEditDay)
                    {
                        _isEditDay = false;
                        return;
                    }
                    _isEditDay = true;
                    // Room availability depends on the dates, so any room already assigned is
                    // released, both its code and its shown number. The row and its room type stay
                    // in place.
                    if (_StandardDestineRoomList.Count > 0)
                    {
                        //有临时对象的，预约时间发生改变的时候要清除临时的数据
                        foreach (ResserveRoomModel o in _StandardDestineRoomList)
                        {
                            if (o._ReserveRoom._room_code != null)
                            {
                                o._ReserveRoom._room_code = null;
                                o._RoomNumber = null;
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// 快速预约 保存方法
        /// </summary>      
        /// <returns></returns>
        public bool FastSave()
        {
            //判断域有没有输入
            if (string.IsNullOrWhiteSpace(_FastuReserve._name))
            {
                // Checks run in this order: name, mobile, day count of at least 1, keep time, and
                // an arrival that is not before today. The first failure shows a message and
                // returns false without saving.
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "名称不能为空" });
                return false;
            }
            if (string.IsNullOrWhiteSpace(_FastuReserve._mobile))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "联系电话不能为空" });
                return false;
            }
            if (_FastuReserve._daynum == null || _FastuReserve._daynum < 1)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "天数不能小于零" });
                return false;
            }
            if (_FastuReserve._keep_time == null)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "保留时间不能为空" });
                return false;
            }
            if (_FastuReserve._in_time == null || _FastuReserve._in_time.Value.Date < DateTime.Now.Date)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "预抵时间不能为空或小于当天" });
                return false;
            }

            // The quick reservation takes its check-in standard from the system-default member
            // type, and has no standard when none exists.
            var userMemberType = UserConnect.SearchUMemberType(new TUMemberType() { _system_default = "0" });
            // A new TUReserve is built on each call instead of saving _FastuReserve, and each call
            // draws a new order number. The leave date is the arrival date plus the day count:
            // arrival on the 5th for 2 days leaves on the 7th.
            TUReserve insertRes = new TUReserve { 
                _order_no = WareHouseConnect.GetSerialNo(Common.Constants.YD), 
                _name = _FastuReserve._name, 
                _mobile = _FastuReserve._mobile, 
                _standard_type = "1",
                _standard = userMemberType != null && userMemberType.Count > 0 ? userMemberType.First()._checkin_standard : null, 
                _in_time = _FastuReserve._in_time.Value.Date, _out_time = _FastuReserve._in_time.Value.Date.AddDays(System.Convert.ToInt32(_FastuReserve._daynum)), 
                _state = "0", _daynum = _FastuReserve._daynum, 
                _keep_time = _FastuReserve._keep_time, 
                _remark = _FastuReserve._remark 
            };

            bool success = false;
            // Uses the same save path as the full reservation, but with the quick room list and
            // the quick deletion queue.
            success = SaveDestine(insertRes, _UReserveRoomList, _DeleteUReserveRoomList);
            if (success)
            {
                // After a successful save, a room-state refresh is sent for each row's room code,
                // including rows with no room assigned.
                foreach (var item in _UReserveRoomList)
                {
                    MessageEx.RefreshRoomStateEx(item._ReserveRoom._room_code);
                }
            }


            return success;
        }

        /// <summary>
        /// 删除快速入住的其中一个房间
        /// </summary>
        /// <param name="delObj"></param>
        public void DeleteRoom(ResserveRoomModel delObj)
        {
            // At least one room row is kept. A request to delete the last row is ignored.
            if (_UReserveRoomList.Count == 1)
            {
                return;
            }

            if (delObj._ReserveRoom != null)
            {
                // Rows that already exist in storage (with an _id) are queued so SaveDestine can
                // delete them. Unsaved rows are simply dropped. A row without _ReserveRoom is left
                // in the list.
                if (delObj._ReserveRoom._id!=null)
                {
                    _UReserveRoomList.Remove(delObj);
                    _DeleteUReserveRoomList.Add(delObj);
                }
                else
                {
                    _UReserveRoomList.Remove(delObj);
                }
            }
        }

        #endregion

        #region 房态预约

        /// <summary>
        /// 房态预约保存
        /// </summary>
        /// <returns></returns>
        public bool StandardDestineSave()
        {
            // Same validation as FastSave, but here the arrival date is checked before the keep
            // time.
            if (string.IsNullOrWhiteSpace(_uReserve._name))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "名称不能为空" });
                return false;
            }
            if (string.IsNullOrWhiteSpace(_uReserve._mobile))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "联系电话不能为空" });
                return false;
            }
            if (_uReserve._daynum == null || _uReserve._daynum < 1)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "天数不能小于零" });
                return false;
            }
            //默认我们保存时的状态为预约状态
            if (_uReserve._in_time == null || _uReserve._in_time.Value.Date < DateTime.Now.Date)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "预抵时间不能为空或小于当天" });
                return false;
            }
            if (_uReserve._keep_time == null)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "保留时间不能为空" });
                return false;
            }
            // insertRes is the bound _uReserve itself. The state, standard type, codes and order
            // number set below therefore stay on the screen's object even when SaveDestine later
            // returns false.
            TUReserve insertRes = _uReserve;
            insertRes._state = "0";//默认状态
            // Only the first true flag is recorded. With no flag true, the existing _standard_type
            // is kept.
            if (NormalStandard)
            {
                insertRes._standard_type = "1";
            }
            else if (HourStandard)
            {
                insertRes._standard_type = "2";
            }
            else if (PreferentialStandard)
            {
                insertRes._standard_type = "3";
            }
            // Writes only the chosen source's code and blanks the other two, so at most one of
            // them is stored. An empty CustomerType, as left by clearing the customer name, takes
            // the last branch and blanks all three. A null CustomerType changes none of them.
            if (SelectCustomer.CustomerType != null)
            {

                //1  客源 会员
                if (SelectCustomer.CustomerType.Equals("1"))
                {
                    insertRes._menber_no = SelectCustomer.CustomerCode;//会员档案号
                    insertRes._unit_acc_no = "";//单位档案号
                    insertRes._medi_code = "";//中介代码
                }
                //2  客源 单位
                else if (SelectCustomer.CustomerType.Equals("2"))
                {
                    insertRes._unit_acc_no = SelectCustomer.CustomerCode;//单位档案号
                    insertRes._menber_no = "";//会员档案号
                    insertRes._medi_code = "";//中介代码
                }
                // 客源 中介
                else if (SelectCustomer.CustomerType.Equals("3"))
                {
                    insertRes._medi_code = SelectCustomer.CustomerCode;//中介代码
                    insertRes._menber_no = "";//会员档案号
                    insertRes._unit_acc_no = "";//单位档案号
                }
                // 客源  散客
                else
                {
                    insertRes._menber_no = "";//会员档案号
                    insertRes._unit_acc_no = ""; //单位档案号
                    insertRes._medi_code = "";//中介代码
                }
            }
            insertRes._salesman = _SelectSalesManItem;

            insertRes._market_type = SelectMarketType;//市场分类
            // The reservation counts as a group (1) only when a group name is filled in.
            insertRes._isgroup = !string.IsNullOrWhiteSpace(insertRes._groupname) ? (short)1 : (short)0;//是否团体
            // Falls back to the first loaded standard, and the selected standard replaces it
            // whenever one is set.
            insertRes._standard = CheckInStandardObc.Count > 0 ? CheckInStandardObc[0].StandardCode : insertRes._standard;
            if (SelectCheckInStandard != null)
            {
                insertRes._standard = SelectCheckInStandard.StandardCode; //入住标准
            }
            // 新建时生成订单号，编辑不需要修改订单号
            if (insertRes._id == null)
            {
                // A new order number is drawn only for a reservation that has never been saved, so
                // edits keep their number.
                insertRes._order_no = WareHouseConnect.GetSerialNo(Common.Constants.YD);
            }
            else
            {
                insertRes._order_no = _uReserve._order_no;
            }
            // Saves with the full reservation's room list and deletion queue.
            return SaveDestine(insertRes, _StandardDestineRoomList, _DeleteStandardDestineRoomList);
        }

        /// <summary>
        /// 删除预约的某个房间
        /// </summary>
        /// <param name="standarDelObj"></param>
        public void DeleteStandarRoom(ResserveRoomModel standarDelObj)
        {
            // Mirrors DeleteRoom for the full reservation: the last row is kept, and saved rows
            // are queued for deletion.
            if (_StandardDestineRoomList.Count == 1)
            {
                return;
            }

            if (standarDelObj._ReserveRoom != null)
            {
                if (standarDelObj._ReserveRoom._id!= null)
                {
                    _StandardDestineRoomList.Remove(standarDelObj);
                    _DeleteStandardDestineRoomList.Add(standarDelObj);
             
                }
                else
                {
                    _StandardDestineRoomList.Remove(standarDelObj);
                }
            }
        }

        /// <summary>
        /// 保存预约记录以及之下的房间
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool SaveDestine(TUReserve model,
                                ObservableCollection<ResserveRoomModel> _distineroomlist,
                                ObservableCollection<ResserveRoomModel> _deleteroomlist)
        {
            // Only rows without a room code are compared, and the current row counts itself, so a
            // count above 1 means another unassigned row has the same type. For example, two
            // unassigned rows of type A are rejected, while type A rows with rooms 101 and 102
            // pass.
            if (_distineroomlist.Count > 1)
            {
                //要判断添加的记录中是否存在两种相同的房型
                foreach (ResserveRoomModel item in _distineroomlist)
                {
                    var isSameRoomTypes = _distineroomlist.Where(x => string.IsNullOrWhiteSpace(x._ReserveRoom._room_code)
                                                                        && x._SelectrRoomType._room_type_code == item._SelectrRoomType._room_type_code)
                                                          .ToList();
                    if (isSameRoomTypes.Count>1)
                    {
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "存在相同记录，请检查" });
                        return false;
                    }
                }
            }

            // The overlap check runs before anything is written, so a conflict leaves storage
            // unchanged.
            bool isTimeLaps = CheckReserveExists(model, _distineroomlist);
            if (isTimeLaps)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "该时段预订中的房间已被预订，请检查" });
                return false;
            }
            // The header is written first, before the room checks below. It therefore stays saved
            // even when the room list is empty or a room write fails.
            UserConnect.UpdateorAddUReserve(model);

            string strError = string.Empty;
            // Deletion stops at the first result that is not SUCCESS, which leaves later rows
            // undeleted. That result does not change the value this method returns.
            if (_deleteroomlist.Count > 0)
            {
                foreach (var item in _deleteroomlist)
                {
                    var result = UserConnect.DeleteUReserveRoom(item._ReserveRoom);
                    if (result != Common.Constants.SUCCESS)
                    {
                        break;
                    }
                }
            }

            // Reached after the header and the deletions have been written, when there are no rows
            // at all.
            if (_distineroomlist.Count > 0)
            {
                // All rooms are loaded once so each row's shown room number can be mapped to its
                // room code.
                TRRoom[] room = RoomConnect.SearchRRoom(new TRRoom());
                foreach (ResserveRoomModel reservemodel in _distineroomlist)
                {

                    // Only rows in state "0", or new rows with no state, are written. Rooms loaded
                    // in state "2" or "3" are left as stored.
                    if (reservemodel._ReserveRoom._state != "0" && reservemodel._ReserveRoom._state != null)
                    {
                        continue;
                    }
                    if (reservemodel._ReserveRoom._id == null)
                    {
                        // A new row gets its own serial number, which CheckReserveExists uses to
                        // tell a row apart from its stored copy.
                        reservemodel._ReserveRoom._order_no = WareHouseConnect.GetSerialNo(Common.Constants.YDPF);
                    }
                    // The selected check-in standard code is stored in _unit_acc_no. The bus-model
                    // constructor reads it back from there to restore each row's standard.
                    reservemodel._ReserveRoom._unit_acc_no = _selectCheckInStandard != null ? _selectCheckInStandard.StandardCode : reservemodel._ReserveRoom._unit_acc_no;
                    reservemodel._ReserveRoom._price = (float)reservemodel._ReserveRoom._price;
                    reservemodel._ReserveRoom._roomtype_code = reservemodel._SelectrRoomType._room_type_code;
                    // The hand-price flag comes from comparing the row's plan with the literal
                    // text, not with a Constants value.
                    reservemodel._ReserveRoom._is_handprice = reservemodel._SelectHousePlan.Equals("手工房价") ? 1 : 0;
                    // A blank room number stores an empty code. When a number is given but no room
                    // has it, FirstOrDefault returns null and reading _room_code throws.
                    reservemodel._ReserveRoom._room_code = string.IsNullOrWhiteSpace(reservemodel._RoomNumber) ? string.Empty : room.FirstOrDefault(r => r._room_no == reservemodel._RoomNumber)._room_code;
                    if (!string.IsNullOrWhiteSpace(reservemodel._ReserveRoom._room_code))
                    {
                        // A row bound to one specific room books exactly one. For example, an
                        // amount of 3 with room 101 is saved as 1.
                        if (reservemodel._ReserveRoom._amount > 1 && reservemodel._ReserveRoom._amount != null)
                        {
                            reservemodel._ReserveRoom._amount = 1;
                        }
                    }
                    reservemodel._ReserveRoom._state = "0";
                    // Links the room row to the header through the header's order number.
                    reservemodel._ReserveRoom._main_order_no = model._order_no;

                    var result = UserConnect.UpdateorAddUReserveRoom(reservemodel._ReserveRoom);
                    if (!result.Equals(Common.Constants.SUCCESS))
                    {
                        // Failed room numbers are collected with a "、" after each one. The message
                        // at the end removes the last separator, so "101、102、" becomes "101、102".
                        strError = strError + reservemodel._RoomNumber + "、";
                        continue;
                    }
                }
            }
            else
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "请至少选择一种房型" });
                return false;
            }


            if (!string.IsNullOrWhiteSpace(strError))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = strError.Remove(strError.Length - 1, 1) + "以上房间排房失败！" });
                return false;
            }

            return true;
        }

        /// <summary>
        /// 单机客户端检查当前预约是否已经存在，如果存在弹出提示并返回
        /// </summary>
        /// <param name="model"></param>
        /// <param name="_distineroomlist"></param>
        /// <returns></returns>
        private bool CheckReserveExists(TUReserve model, ObservableCollection<ResserveRoomModel> _distineroomlist)
        {
            // Checks each day of the stay, from the arrival day through arrival plus daynum minus
            // 1. For example, arrival on the 5th for 3 days checks the 5th, 6th and 7th. A day
            // count of 0 checks nothing.
            bool result = false;
            int daynum = Convert.ToInt32(model._daynum);
            DateTime indate = Convert.ToDateTime(model._in_time);

            for (int i = 0; i < daynum; i++)
            {
                // Each query asks for reservations in state "0" with _in_time1 set to that day.
                var intimeReserve = UserConnect.SearchUReserve(new TUReserve { _in_time1 = indate.AddDays(i), _state = "0" });
                if (intimeReserve.Count > 0)
                {
                    //根据单号查询到对应的预约房间数据，并根据每条数据和当前房间数据每条记录比较当前预约房间信息。
                    //如果当前预约的房间信息已经在其他预约中存在，则返回true，否则返回false
                    foreach (var item in intimeReserve)
                    {
                        // Loads the rooms of every matching reservation that are in state "0", and
                        // only rows with a room code take part in the comparison.
                        var otherOrderNo = UserConnect.SearchUReserveRoom(new TUReserveRoom { _main_order_no = item._order_no, _state = "0" });
                        if (otherOrderNo.Count > 0)
                        {
                            foreach (var uroomInfo in otherOrderNo)
                            {
                                //list赋值判断当前预约是否在database中存在
                                if (!string.IsNullOrWhiteSpace(uroomInfo._ReserveRoom._room_code))
                                {
                                    // A conflict is a row in the list with the same room code but
                                    // a different room serial number, so a row compared with its
                                    // own stored copy is not counted.
                                    var reserveRoomLst = _distineroomlist.Where(x => x._ReserveRoom._room_code == uroomInfo._ReserveRoom._room_code && x._ReserveRoom._order_no != uroomInfo._ReserveRoom._order_no).ToList();
                                    if (reserveRoomLst.Count>0)
                                    {
                                        // Once set, the result stays true, and the scan continues
                                        // through every remaining day and reservation.
                                        result = true;
                                    }
                                       
                                }                                                                                         
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// 单价改变的时候
        /// </summary>
        /// <param name="item"></param>
        public void PriceChanged(ResserveRoomModel item)
        {
            // Hand-entered FJFASGFJ rows keep their typed price. Every other row takes the
            // selected standard and the price for its room type under the active pricing flag.
            if (item == null || item._SelectHousePlan == Common.Constants.FJFASGFJ)
            {
                return;
            }
            item._SelectStandard = SelectCheckInStandard;
            if (NormalStandard)
            {
                item._ReserveRoom._price = GetNormalPrice(item._SelectrRoomType._room_type_code);
            }
            else if (HourStandard)
            {
                item._ReserveRoom._price = GetHourPrice(item._SelectrRoomType._room_type_code);
            }
            else if (PreferentialStandard)
            {
                item._ReserveRoom._price = GetSpecialPrice(item._SelectrRoomType._room_type_code);
            }
        }

        /// <summary>
        /// 房间改变时清除上次选中的数据
        /// </summary>
        /// <param name="item"></param>
        public void roomNoChanged(ResserveRoomModel item)
        {
            // When the chosen room type no longer matches the stored one, the room number is
            // dropped and the amount, removal and room-number controls are unlocked again.
            if (item != null && item._ReserveRoom._roomtype_code != item._SelectrRoomType._room_type_code)
            {
                item._RoomNumber = null;
                item.IsAmount = true;
                item.IsRemove = true;
                item.IsRoomNoRemove = true;
            }

        }

        #endregion

        #region 快速入住方法

        // 快速入住单价发生改变
        public void FastPriceChanged(ResserveRoomModel item)
        {
            // Only rows on the FJFASK plan are repriced, and only with the normal price for their
            // room type.
            if (item == null || item._SelectHousePlan != Common.Constants.FJFASK)
            {
                return;
            }

            UserConnect.SearchUMemberType(new TUMemberType() { _system_default="0"});       


            // A row without a room type keeps its current price.
            if (item._SelectrRoomType == null)
            {
                return;
            }

            item._ReserveRoom._price = GetNormalPrice(item._SelectrRoomType._room_type_code);
        }

        /// <summary>
        /// 快速预约 预约时间或天数发生改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _FastuReserve_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // A day count of 0 is turned into 1. That assignment raises another _daynum event,
            // which then sees 1 and stops.
            if (e.PropertyName.Equals("_daynum"))
            {
                if (_FastuReserve._daynum == 0)
                {
                    _FastuReserve._daynum = 1;
                }
            }
            // Changing the quick arrival releases the assigned rooms and moves the keep time to
            // the new date, for example 23:59 on the new day. It then reapplies the customer
            // defaults.
            if (e.PropertyName.Equals("_in_time"))
            {
                if (_UReserveRoomList.Count > 0)
                {
                    //预约时间发生改变的时候要清除已选的房间
                    foreach (ResserveRoomModel o in _UReserveRoomList)
                    {
                        if (o._ReserveRoom._room_code != null)
                        {
                            o._ReserveRoom._room_code = null;
                            o._RoomNumber = null;
                        }
                    }
                }
                _FastuReserve._keep_time = _FastuReserve._in_time.GetValueOrDefault().Date.AddHours(_FastuReserve._keep_time.GetValueOrDefault().Hour).AddMinutes(_FastuReserve._keep_time.GetValueOrDefault().Minute).AddSeconds(_FastuReserve._keep_time.GetValueOrDefault().Second);
                ChangedCust();
            }
        }

        #endregion

        #region 控制面板显示

        /// <summary>
        /// Bound flag for showing the quick panel. It only stores the value and announces the
        /// change.
        /// </summary>
        public bool _IsFastVisibility
        {
            get
            {
                return _isfastvisibility;
            }
            set
            {
                _isfastvisibility = value;
                RaisePropertyChanged("_IsFastVisibility");
            }
        }

        #endregion

        #region get set

        #region 快速租用 get set

        /// <summary>
        /// 快速预约 预约 实体
        /// </summary>
        public TUReserve _FastuReserve
        {
            get
            {
                // Created lazily. Replacing the instance through the setter after construction
                // leaves _FastuReserve_PropertyChanged attached to the old object.
                if (_fastureserve == null)
                {
                    _fastureserve = new TUReserve();
                }
                return _fastureserve;
            }
            set
            {
                _fastureserve = value;
                RaisePropertyChanged("_FastuReserve");
            }
        }

        /// <summary>
        /// 快速预约的房间集合
        /// </summary>
        public ObservableCollection<ResserveRoomModel> _UReserveRoomList
        {
            get
            {
                // Created lazily so the constructors and InitializeDestineView can use it before
                // anything is assigned.
                if (_ureserveroomlist == null)
                {
                    _ureserveroomlist = new ObservableCollection<ResserveRoomModel>();
                }
                return _ureserveroomlist;
            }
            set
            {
                _ureserveroomlist = value;
                RaisePropertyChanged("_UReserveRoomList");
            }
        }

        /// <summary>
        /// 选中的预约房间
        /// </summary>
        public ResserveRoomModel _SelectReserveRoomItem
        {
            get
            {
                return _selectreserveroomitem;
            }
            set
            {
                _selectreserveroomitem = value;
                RaisePropertyChanged("_SelectReserveRoomItem");
            }
        }

        /// <summary>
        /// 要删除的预约房间集合
        /// </summary>
        public ObservableCollection<ResserveRoomModel> _DeleteUReserveRoomList
        {
            // Filled by DeleteRoom and read by SaveDestine when the quick reservation is saved.
            get
            {
                return _deleteUReserveRoomList;
            }
            set
            {
                _deleteUReserveRoomList = value;
                RaisePropertyChanged("_DeleteUReserveRoomList");
            }
        }
        #endregion

        #region 耐心租用 get set
        /// <summary>
        /// 标准价
        /// </summary>
        public bool IsStardand
        {
            // The three standard setters set this to true when their own flag becomes true.
            get
            {
                return _isStardand;
            }
            set
            {
                _isStardand = value;
                RaisePropertyChanged("IsStardand");
            }
        }

        /// <summary>
        /// 正常价
        /// </summary>
        public bool NormalStandard
        {
            get
            {
                return _normalStandard;
            }
            set
            {
                // Only a true value has effects. The other two flags are cleared through their
                // backing fields, so their setters' logic and notifications do not run.
                _normalStandard = value;
                RaisePropertyChanged("NormalStandard");
                if (NormalStandard)
                {
                    IsStardand = true;
                    _preferentialStandard = false;
                    _hourStandard = false;
                   
                    // The index into CustomerType follows its fixed order (0 is "4", then "1",
                    // "2", "3"). Each customer source gets its own plan plus FJFASGFJ, and its
                    // standard loader sets the leave time and prices.
                    switch (SelectCustomer.CustomerType)
                    {
                        case "1":
                            SelectCustomerType = CustomerType[1];
                            // 设置房价类型
                            HousePlanObc.Clear();
                            HousePlanObc.Add(Common.Constants.FJFAHY);
                            HousePlanObc.Add(Common.Constants.FJFASGFJ);

                            GetMemberStandard();
                            break;
                        case "2":
                            SelectCustomerType = CustomerType[2];
                            HousePlanObc.Clear();
                            HousePlanObc.Add(Common.Constants.FJFADW);
                            HousePlanObc.Add(Common.Constants.FJFASGFJ);
                            GetUnitStandard();
                            break;
                        case "3":
                            SelectCustomerType = CustomerType[3];
                            HousePlanObc.Clear();
                            HousePlanObc.Add(Common.Constants.FJFAZJ);
                            HousePlanObc.Add(Common.Constants.FJFASGFJ);
                            GetMediStandard();
                            break;
                        default:
                            HousePlanObc.Clear();

                            HousePlanObc.Add(Common.Constants.FJFASK);
                            HousePlanObc.Add(Common.Constants.FJFASGFJ);
                            GetSkStandard();
                            break;
                    }
                   
                    // Every row gets the refreshed plan list. Hand-priced rows (_is_handprice 1)
                    // select the second entry and all other rows select the first.
                    foreach (var item in _StandardDestineRoomList)
                    {
                        item.HousePlanObc = HousePlanObc;
                        if (item._ReserveRoom._is_handprice != 1)
                        {
                            item._SelectHousePlan = item.HousePlanObc[0];
                        }
                        else
                        {
                            item._SelectHousePlan = item.HousePlanObc[1];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 优惠价
        /// </summary>
        public bool PreferentialStandard
        {
            get
            {
                return _preferentialStandard;
            }
            set
            {
                // Only a true value has effects. It loads the preferential plans whose _limit_logo
                // is "1" as the standard list, in place of the customer's own standards.
                _preferentialStandard = value;
                RaisePropertyChanged("PreferentialStandard");
                if (PreferentialStandard)
                {
                    IsStardand = true;
                    _normalStandard = false;
                    _hourStandard = false;
                    CheckInStandardObc.Clear();

                    var list = RoomConnect.SearchRSpecialRoom(new TRSpecialRoom { _limit_logo = "1" });
                    foreach (var t in list)
                    {
                        CheckInStandard objList = new CheckInStandard {StandardCode = t._plan_code, StandardName = t._planname, OutTime = t._out_time };
                        CheckInStandardObc.Add(objList);
                    }
                    if (CheckInStandardObc.Count >= 1)
                    {
                        // Selecting the first plan runs the SelectCheckInStandard setter, which
                        // already sets a leave time. For a new reservation the block below sets it
                        // again, using one day.
                        SelectCheckInStandard = CheckInStandardObc[0];
                        if (isAddFlag)
                        {
                            #region 计算离开时间
                            var outtime = CheckInStandardObc[0].OutTime;
                            var intime = _uReserve._in_time.Value;
                            var outDateStr = string.Empty;
                            var outDateStr1 = string.Empty;
                            if (outtime != null)
                            {
                                outDateStr = outtime.Value.ToShortTimeString();
                                // Convert.ToDateTime of a time-only string gives today at that
                                // time, so the arrival is compared with today's leave time. For
                                // example, arrival at 00:00 today with leave at 12:00 leaves today
                                // at 12:00, while arrival at 00:00 tomorrow leaves the day after
                                // at 12:00.
                                if (DateTime.Compare(intime, Convert.ToDateTime(outDateStr)) == 1)
                                {
                                    outDateStr1 = intime.AddDays(1).ToShortDateString();
                                }
                                else
                                {
                                    outDateStr1 = intime.ToShortDateString();
                                }
                            }
                            if (outtime != null)
                            {
                                string outtimestr = outtime.Value.ToString("HH:mm");
                                _uReserve._out_time = DateTime.Parse(outDateStr1 + " " + outtimestr);
                            }
                            else
                            {
                                // Without a plan leave time, the same rule is applied with 12:00.
                                _uReserve._out_time = DateTime.Parse((DateTime.Compare(intime, Convert.ToDateTime("12:00")) == 1 ? intime.AddDays(1) : intime).ToShortDateString() + " " + "12:00");
                            }
                            #endregion

                        }
                    }
                    // 设置房价类型供下拉框选择
                    HousePlanObc.Clear();

                    // Preferential pricing offers FJFATS plus FJFASGFJ. Non-hand-priced rows are
                    // repriced from the plan and put on FJFATS.
                    HousePlanObc.Add(Common.Constants.FJFATS);
                    HousePlanObc.Add(Common.Constants.FJFASGFJ);

                    foreach (var item in _StandardDestineRoomList)
                    {
                        item.HousePlanObc = HousePlanObc;

                        if (item._ReserveRoom._is_handprice != 1)
                        {
                            item._ReserveRoom._price = GetSpecialPrice(item._SelectrRoomType._room_type_code);
                            item._SelectHousePlan = item.HousePlanObc[0];
                        }
                        else
                        {
                            item._SelectHousePlan = item.HousePlanObc[1];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 钟点價
        /// </summary>
        public bool HourStandard
        {
            get
            {
                return _hourStandard;
            }
            set
            {
                // Only a true value has effects. It loads the hour plans whose _limit_logo is "1"
                // as the standard list.
                _hourStandard = value;
                RaisePropertyChanged("HourStandard");
                if (HourStandard)
                {
                    IsStardand = true;
                    _normalStandard = false;
                    _preferentialStandard = false;
                    CheckInStandardObc.Clear();

                    var list = RoomConnect.SearchRHourRoom(new TRHourRoom { _limit_logo = "1" });
                    foreach (var t in list)
                    {
                        CheckInStandard objList = new CheckInStandard { StandardCode = t._z_code, StandardName = t._z_name, TimeLength = t._time_length };
                        CheckInStandardObc.Add(objList);
                    }
                    if (CheckInStandardObc.Count >= 1)
                    {
                        SelectCheckInStandard = CheckInStandardObc[0];
                        if (isAddFlag)
                        {
                            // For a new reservation, the leave time is the arrival plus the plan's
                            // length in hours. Arrival at 14:00 with a length of 4 leaves at
                            // 18:00. A missing or non-positive length uses 3 hours, which gives
                            // 17:00.
                            if (SelectCheckInStandard.TimeLength > 0 && SelectCheckInStandard.TimeLength != null)
                            {
                                _uReserve._out_time = _uReserve._in_time.Value.AddHours(Convert.ToDouble(SelectCheckInStandard.TimeLength));
                            }
                            else
                            {
                                _uReserve._out_time = _uReserve._in_time.Value.AddHours(3);
                            }
                        }
                    }
                    // 设置房价类型供下拉框选择
                    HousePlanObc.Clear();
                    // Hour pricing offers FJFAZD plus FJFASGFJ. Non-hand-priced rows take the hour
                    // price for their type.
                    HousePlanObc.Add(Common.Constants.FJFAZD);
                    HousePlanObc.Add(Common.Constants.FJFASGFJ);

                    foreach (var item in _StandardDestineRoomList)
                    {
                        item.HousePlanObc = HousePlanObc;
                        if (item._ReserveRoom._is_handprice != 1)
                        {
                            item._ReserveRoom._price = GetHourPrice(item._SelectrRoomType._room_type_code);
                            item._SelectHousePlan = item.HousePlanObc[0];
                        }
                        else
                        {
                            item._SelectHousePlan = item.HousePlanObc[1];
                        }
                    }
                }
            }
        }
        /// <summary>
        ///  选中的自然客人对象
        /// </summary>
        public CustomerType SelectCustomerType
        {
            get
            {
                return _selecCustomerType;
            }
            set
            {
                _selecCustomerType = value;
                RaisePropertyChanged("SelectCustomerType");
            }
        }

        /// <summary>
        /// 自然客人集合
        /// </summary>
        public ObservableCollection<CustomerType> CustomerType
        {
            get
            {
                // Built once in a fixed order: index 0 is "4", then "1", "2" and "3". Other code
                // selects entries by index, so the order must stay as it is. The default selection
                // is set on the field without notification.
                if (_customerTypeObc == null)
                {
                    _customerTypeObc = new ObservableCollection<CustomerType>();
                    // 添加 自然客人(散客)
                    _customerTypeObc.Add(new CustomerType { CustType = "4", CustName = Common.Constants.KYSK });
                    // 添加 客源（会员）
                    _customerTypeObc.Add(new CustomerType { CustType = "1", CustName = Common.Constants.KYHY });
                    // 添加 客源 （单位）
                    _customerTypeObc.Add(new CustomerType { CustType = "2", CustName = Common.Constants.KYDW });

                    // 添加 客源 （中介）
                    _customerTypeObc.Add(new CustomerType { CustType = "3", CustName = Common.Constants.KYZJ});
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


        /// <summary>
        /// Clearing the customer's name resets the reservation to the default source: plan FJFASK,
        /// blank customer codes and type, no salesman, and standards and prices from GetSkStandard.
        /// Other property changes are ignored.
        /// </summary>
        void SelectCustomer_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            //反选
            if (e.PropertyName == "CustormerName")
            {
                //当前姓名为空时候更改入住标准为散客
                if (string.IsNullOrWhiteSpace(SelectCustomer.CustormerName))
                {
                    SelectCustomerType = CustomerType[0];
                    HousePlanObc.Clear();
                    HousePlanObc.Add(Common.Constants.FJFASK);
                    HousePlanObc.Add(Common.Constants.FJFASGFJ);
                    if (_StandardDestineRoomList.Count > 0)
                    {
                        foreach (var item in _StandardDestineRoomList)
                        {
                            item.HousePlanObc = HousePlanObc;
                            if (item._ReserveRoom._is_handprice != 1)
                            {
                                item._SelectHousePlan = item.HousePlanObc[0];
                            }
                            else
                            {
                                item._SelectHousePlan = item.HousePlanObc[1];
                            }
                        }
                    }
                    // An empty CustomerType makes later switches on it take their default
                    // branches.
                    SelectCustomer.CustomerCode = string.Empty;
                    SelectCustomer.CustomerType = string.Empty;
                    SelectCustomer.CustormerOther = string.Empty;
                    SelectCustomer.MemberType = string.Empty;

                    _SelectSalesManItem = string.Empty;

                    GetSkStandard();
                    //销售员置空
                    ThUser = null;
                }
            }
        }
        /// <summary>
        /// Reapplies the current customer source: customer type entry, market type, and, under
        /// normal pricing only, the plans, standards and prices. It also restores the salesman from
        /// the member, unit or agent record.
        /// </summary>
        public void ChangedCust()
        {
            //监听库对象属性改变
            SelectCustomer.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(SelectCustomer_PropertyChanged);
            /*--------------------------开始状态重置--------------------------*/

            //1  客源 会员
            switch (SelectCustomer.CustomerType)
            {
                case "1":
                    SelectCustomerType = CustomerType[1];
                    // MarketTypeList has a fixed order (SK, BRSK, DW, HY, RZSCFL3), so index 3 is
                    // HY. Index 2 (DW) and index 4 (RZSCFL3) are used in the same way below.
                    SelectMarketType = MarketTypeList[3];//选中市场分类为会员
                    // Under hour or preferential pricing the plan list and standards are left
                    // alone, because those setters supply their own.
                    if (NormalStandard)
                    {
                        // 设置房价类型
                        HousePlanObc.Clear();
                        HousePlanObc.Add(Common.Constants.FJFAHY);
                        HousePlanObc.Add(Common.Constants.FJFASGFJ);
                        GetMemberStandard();
                    }
                    // Looks up the member by its code. When the member has no salesman, ThUser and
                    // the salesman id are cleared. When the salesman id matches no user, both are
                    // left unchanged.
                    var ltUser = UserConnect.SearchUMember(new TUMember { _acc_no = SelectCustomer.CustomerCode });
                    if (ltUser.Count > 0)
                    {
                        if (!string.IsNullOrWhiteSpace(ltUser[0]._salesman))
                        {


                            var user = WareHouseConnect.SearchHUser(new THUser { _user_id = ltUser[0]._salesman });
                            if (user.Count > 0)
                            {
                                ThUser = user[0];
                                _SelectSalesManItem = ThUser._user_id;
                            }
                        }
                        else
                        {
                            ThUser = null;
                            _SelectSalesManItem = string.Empty;
                        }


                    }
                    break;
                //2  客源 单位
                case "2":
                    SelectCustomerType = CustomerType[2];
                    SelectMarketType = MarketTypeList[2]; //选中市场分类为单位
                    if (NormalStandard)
                    {
                        // 设置房价类型
                        HousePlanObc.Clear();
                        HousePlanObc.Add(Common.Constants.FJFADW);
                        HousePlanObc.Add(Common.Constants.FJFASGFJ);
                        GetUnitStandard();
                    }
                    // For units and agents the salesman is replaced only when the record has a
                    // _user_id. A _user_id that matches no user clears ThUser and the salesman id.
                    TUProtocolUnit[] uUnit = UserConnect.SearchUProtocolUnit(new TUProtocolUnit { _archives_no = SelectCustomer.CustomerCode }).ToArray();
                    if (uUnit.Count() > 0 && !string.IsNullOrWhiteSpace(uUnit[0]._user_id))
                    {
                        var user = WareHouseConnect.SearchHUser(new THUser { _user_id = uUnit[0]._user_id });
                        if (user.Count > 0)
                        {
                            ThUser = user[0];
                            _SelectSalesManItem = ThUser._user_id;
                        }
                        else
                        {
                            ThUser = null;
                            _SelectSalesManItem = string.Empty;
                        }
                    }
                    break;
                // 客源 中介
                case "3":
                    SelectCustomerType = CustomerType[3];
                    SelectMarketType = MarketTypeList[4];//选中市场分类为中介
                    if (NormalStandard)
                    {
                        // 设置房价类型
                        HousePlanObc.Clear();
                        HousePlanObc.Add(Common.Constants.FJFAZJ);
                        HousePlanObc.Add(Common.Constants.FJFASGFJ);
                        GetMediStandard();
                    }
                    TUMedi[] medis = UserConnect.SearchUMedi(new TUMedi { _medi_code = SelectCustomer.CustomerCode }).ToArray();
                    if (medis.Count() > 0 && !string.IsNullOrWhiteSpace(medis[0]._user_id))
                    {
                        var user = WareHouseConnect.SearchHUser(new THUser { _user_id = medis[0]._user_id });
                        if (user.Count > 0)
                        {
                            ThUser = user[0];
                            _SelectSalesManItem = ThUser._user_id;
                        }
                        else
                        {
                            ThUser = null;
                            _SelectSalesManItem = string.Empty;
                        }
                    }
                    break;
                // 客源  散客
                default:
                    if (NormalStandard)
                    {
                        // 设置房价类型
                        HousePlanObc.Clear();
                        HousePlanObc.Add(Common.Constants.FJFASK);
                        HousePlanObc.Add(Common.Constants.FJFASGFJ);
                        // 设置正常价格
                        GetSkStandard();
                    }
                    break;
            }
            // Under normal pricing every row gets the new plan list, with hand-priced rows
            // selecting the second entry and all others the first.
            if (NormalStandard)
            {
                foreach (var item in _StandardDestineRoomList)
                {
                    item.HousePlanObc = HousePlanObc;
                    if (item._ReserveRoom._is_handprice != 1)
                    {
                        item._SelectHousePlan = item.HousePlanObc[0];
                    }
                    else
                    {
                        item._SelectHousePlan = item.HousePlanObc[1];
                    }
                }
            }
        }

        /// <summary>
        /// 选中的入住标准
        /// </summary>
        public CheckInStandard SelectCheckInStandard
        {
            get
            {
                return _selectCheckInStandard;
            }
            set
            {
                // A non-null selection recomputes the reservation leave time for hour or
                // preferential pricing. It then gives every row this standard and reprices the
                // rows that are not hand-priced.
                _selectCheckInStandard = value;
                RaisePropertyChanged("SelectCheckInStandard");
                if (SelectCheckInStandard != null)
                {
                    #region 计算预约离开时间
                    //判断标准类型
                    if (HourStandard)
                    {
                        // Leave time is the arrival plus the standard's hours, or plus 3 hours
                        // when the length is missing or not positive.
                        if (SelectCheckInStandard.TimeLength > 0 && SelectCheckInStandard.TimeLength != null)
                        {
                            _uReserve._out_time = _uReserve._in_time.Value.AddHours(Convert.ToDouble(SelectCheckInStandard.TimeLength));
                        }
                        else
                        {
                            _uReserve._out_time = _uReserve._in_time.Value.AddHours(3);
                        }
                    }
                    else if (PreferentialStandard)
                    {
                        // Unlike the preferential setter, this adds the full day count. For
                        // example, arrival at 00:00 tomorrow with 2 days and a leave time of 12:00
                        // is later than today at 12:00, so it leaves at 12:00 two days after
                        // arrival. An arrival before today's leave time leaves on the arrival
                        // date.
                        var intime = _uReserve._in_time.Value;
                        var outtime = SelectCheckInStandard.OutTime;
                        var outDateStr = string.Empty;
                        var outDateStr1 = string.Empty;
                        if (outtime != null)
                        {
                            outDateStr = outtime.Value.ToShortTimeString();
                            if (DateTime.Compare(intime, Convert.ToDateTime(outDateStr)) == 1)
                            {
                                outDateStr1 = intime.AddDays(Convert.ToDouble(_uReserve._daynum)).ToShortDateString();
                            }
                            else
                            {
                                outDateStr1 = intime.ToShortDateString();
                            }
                            string outtimestr = outtime.Value.ToString("HH:mm");
                            _uReserve._out_time = DateTime.Parse(outDateStr1 + " " + outtimestr);
                        }
                        else
                        {
                            _uReserve._out_time = DateTime.Parse((DateTime.Compare(intime, Convert.ToDateTime("12:00")) == 1 ? intime.AddDays(Convert.ToDouble(_uReserve._daynum)) : intime).ToShortDateString() + " " + "12:00");
                        }
                    }
                    #endregion

                    foreach (var item in _StandardDestineRoomList)
                    {
                        item._SelectStandard = SelectCheckInStandard;
                        // 非手工录入的价格根据入住标准进行改变
                        if (NormalStandard)
                        {
                            if (item._ReserveRoom._is_handprice != 1)
                            {
                                // Under normal pricing, a row without a room type shows a message
                                // and stops the loop, leaving the later rows with their old
                                // prices.
                                if (item._SelectrRoomType == null)
                                {
                                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "当前没设置房型请设置房型" });
                                    return;
                                }
                                else
                                {
                                    item._ReserveRoom._price = GetNormalPrice(item._SelectrRoomType._room_type_code);
                                }
                            }
                        }
                        else if (HourStandard)
                        {
                            if (item._ReserveRoom._is_handprice != 1)
                            {
                                item._ReserveRoom._price = GetHourPrice(item._SelectrRoomType._room_type_code);
                            }
                        }
                        else if (PreferentialStandard)
                        {
                            if (item._ReserveRoom._is_handprice != 1)
                            {
                                item._ReserveRoom._price = GetSpecialPrice(item._SelectrRoomType._room_type_code);
                            }
                        }
                    }
                }
            }
        }

        // 获取钟点价
        private float? GetHourPrice(string roomtypecode)
        {
            // Looks for the hour-plan price for this standard and room type, passing the type code
            // in _room_code. Without one it uses the room type's _hours_price, and when the type
            // is unknown it returns 0.
            var list = RoomConnect.SearchRHourRoomPrice(new TRHourRoomPrice { _z_code = SelectCheckInStandard.StandardCode, _room_code = roomtypecode });
            if (list.Any())
            {
                return list.First()._price;
            }
            //没有钟点价方案价格时取房型的钟点价
            var roomTypelist = RoomConnect.SearchRRoomType(new TRRoomType { _room_type_code = roomtypecode });
            if (roomTypelist.Any())
            {
                return roomTypelist[0]._hours_price;
            }
            return 0;
        }

        // 获取优惠价
        private float? GetSpecialPrice(string roomtypecode)
        {
            // Looks for the preferential-plan price (_full_price) first, then the room type's
            // _market_price, and returns 0 when the type is unknown.
            var list = RoomConnect.SearchRSpecialRoomPrice(new TRSpecialRoomPrice { _plan_code = SelectCheckInStandard.StandardCode, _room_code = roomtypecode });
            if (list.Any())
            {
                return list[0]._full_price;
            }

            var roomTypelist = RoomConnect.SearchRRoomType(new TRRoomType { _room_type_code = roomtypecode });
            if (roomTypelist.Any())
            {
                return roomTypelist[0]._market_price;
            }
            return 0;
        }

        /// <summary>
        /// 获取正常价格 抽出来的方法
        /// </summary>
        /// <returns></returns>
        public float? GetNormalPrice(string roomtypecode)
        {
            // Starts from 0 and keeps it when no table yields a price. The customer source chooses
            // a specific price table first and the matching room-type column as fallback: member
            // discount price then _members_price, unit protocol price then _agreement_price, agent
            // rake-back price then _mediation_price, default member type discount then
            // _individual_price.
            float? price = 0;
            //判断入住的客源是会员，单位，还是中介 根据不同的客户来源去读取不同类型的价格
            switch (SelectCustomer.CustomerType)
            {
                //1  客源 会员
                case "1":
                    // 查看会员类型
                    ObservableCollection<TUMemberType> memberType = UserConnect.SearchUMemberType(new TUMemberType { _type_code = SelectCustomer.MemberType });
                    // An unknown member type returns 0 without using the room-type fallback.
                    if (memberType.Count>0)
                    {
                        ObservableCollection<TURoomPrice> roomPrices = UserConnect.QueryURoomPrice(new TURoomPrice { _type_code = SelectCustomer.MemberType, _roomtype_code = roomtypecode });
                        if (roomPrices.Any())
                        {
                            price = roomPrices[0]._discount_price;
                        }
                        //否则按会员价取值
                        else
                        {
                            var rrooms = RoomConnect.SearchRRoomType(new TRRoomType { _room_type_code = roomtypecode });
                            if (rrooms.Any())
                            {
                                price = rrooms[0]._members_price;
                            }
                        }

                    }
                    break;
                //2  客源 单位
                case "2":
                    //查询单位档案的特殊协议        
                    ObservableCollection<TUProtocolPrice> protocolPrice = UserConnect.SearchUProtocolPrice(new TUProtocolPrice { _archives_no = SelectCustomer.CustomerCode, _room_type_code = roomtypecode });
                    // The unit's own protocol price for this room type wins over the type's
                    // general agreement price.
                    if (protocolPrice.Any())
                    {
                        price = protocolPrice[0]._price;
                    }
                    // 如果没有找到就按协议价格
                    else
                    {
                        TRRoomType[] rooms = RoomConnect.SearchRRoomType(new TRRoomType { _room_type_code = roomtypecode });
                        if (rooms.Any())
                        {
                            price = rooms[0]._agreement_price;
                        }
                    }
                    break;
                // 客源 中介
                case "3":
                    //查询返佣价格表
                    ObservableCollection<TUMedRakeBack> medRakeBacks = UserConnect.SearchUMedRakeBack(new TUMedRakeBack { _medi_code = SelectCustomer.CustomerCode, _room_type_code = roomtypecode });
                    // The agent's rake-back price for this room type wins over the type's general
                    // agent price.
                    if (medRakeBacks.Any())
                    {
                        price = medRakeBacks[0]._room_price;
                    }
                    else// 如果没有找到就按房型的中介价格
                    {
                        TRRoomType[] rooms = RoomConnect.SearchRRoomType(new TRRoomType { _room_type_code = roomtypecode });
                        if (rooms.Any())
                        {
                            price = rooms[0]._mediation_price;
                        }
                    }
                    break;
                // 客源  散客
                default:
                    //先查询会员类型
                    var memberTypes = UserConnect.SearchUMemberType(new TUMemberType { _system_default = "0" });
                    //如果查找的到默认会员类型，就按默认会员类型查找价格
                    if (memberTypes.Count > 0)
                    {
                        //在原来的价格表中查询价格
                        var uRoomPrice = UserConnect.QueryURoomPrice(new TURoomPrice { _type_code = memberTypes[0]._type_code, _roomtype_code = roomtypecode });
                        // Without a system-default member type the price stays 0. With one, its
                        // discount table is tried before the type's individual price.
                        if (uRoomPrice.Any())
                        {
                            price = uRoomPrice[0]._discount_price;
                        }
                        //如果没有找到就按照默认的价格来查找
                        else
                        {
                            TRRoomType[] rooms = RoomConnect.SearchRRoomType(new TRRoomType { _room_type_code = roomtypecode });
                            if (rooms.Any())
                            {
                                price = rooms[0]._individual_price;
                            }
                        }

                    }
                    break;
            }
            return price;
        }

        /// <summary>
        /// 入住标准集合
        /// </summary>
        public ObservableCollection<CheckInStandard> CheckInStandardObc
        {
            get
            {
                // Created on first read, so it can be cleared and refilled safely before anything
                // is assigned.
                return _checkInStandardObc ?? (_checkInStandardObc = new ObservableCollection<CheckInStandard>());
            }
            set
            {
                _checkInStandardObc = value;
                RaisePropertyChanged("CheckInStandardObc");
            }
        }

        /// <summary>
        /// 房态预约 预约 实体
        /// </summary>
        public TUReserve _uReserve
        {
            get
            {
                // Created lazily. Replacing the instance leaves _uReserve_PropertyChanged attached
                // to the earlier object, which is why the bus-model constructor assigns it before
                // subscribing.
                if (_ureserve == null)
                {
                    _ureserve = new TUReserve();
                }
                return _ureserve;
            }
            set
            {
                _ureserve = value;
                // A day count of 0 is turned into 1 on every assignment.
                if (_ureserve._daynum == 0)
                {
                    _ureserve._daynum = 1;
                }
                RaisePropertyChanged("_uReserve");
            }
        }

        /// <summary>
        /// 房态预约 房间集合
        /// </summary>
        public ObservableCollection<ResserveRoomModel> _StandardDestineRoomList
        {
            get
            {
                // Created lazily so the constructors and InitializeDestineView can use it before
                // assignment.
                if (_standarddestineroomlist == null)
                {
                    _standarddestineroomlist = new ObservableCollection<ResserveRoomModel>();
                }
                return _standarddestineroomlist;
            }
            set
            {
                _standarddestineroomlist = value;
                RaisePropertyChanged("_StandardDestineRoomList");
            }
        }

        /// <summary>
        ///  要删除的预约房间集合
        /// </summary>
        public ObservableCollection<ResserveRoomModel> _DeleteStandardDestineRoomList
        {
            get
            {
                // Filled by DeleteStandarRoom and handed to SaveDestine by StandardDestineSave.
                return _deleteStandardDestineRoomList;
            }
            set
            {
                _deleteStandardDestineRoomList = value;
                RaisePropertyChanged("_DeleteStandardDestineRoomList");
            }
        }

        /// <summary>
        /// 房态预约 选中的预约房间
        /// </summary>
        public ResserveRoomModel _SelectStandardDestineItem
        {
            get
            {
                return _selectstandarddestineitem;
            }
            set
            {
                _selectstandarddestineitem = value;
                RaisePropertyChanged("_SelectStandardDestineItem");
            }
        }

        /// <summary>
        /// 市场分类集合
        /// </summary>
        public ObservableCollection<String> MarketTypeList
        {
            get
            {
                if (_marketTypelist == null)
                {
                    // Built once in a fixed order. ChangedCust and the bus-model constructor rely
                    // on its indexes and its first entry. The default selection is set on the
                    // field without notification.
                    _marketTypelist = new ObservableCollection<String>();

                    // 添加 市场分类
                    _marketTypelist.Add(Common.Constants.SK);
                    _marketTypelist.Add(Common.Constants.BRSK);
                    _marketTypelist.Add(Common.Constants.DW);
                    _marketTypelist.Add(Common.Constants.HY);
                    _marketTypelist.Add(Common.Constants.RZSCFL3);
                    _selectMarketType = _marketTypelist[0];
                }
                return _marketTypelist;
            }
            set
            {
                _marketTypelist = value;
                RaisePropertyChanged("MarketTypeList");
            }

        }

        /// <summary>
        /// 当前选中的市场分类
        /// </summary>
        public String SelectMarketType
        {
            get
            {
                return _selectMarketType;
            }
            set
            {
                _selectMarketType = value;
                RaisePropertyChanged("SelectMarketType");
            }
        }

        /// <summary>
        /// 选中的查询挂账人项
        /// </summary>
        public CheckInCustomer SelectCustomer
        {
            get
            {
                // Created on first read. Assigning a new customer object leaves
                // SelectCustomer_PropertyChanged on the old one unless ChangedCust runs afterward.
                return _selectCustomer ?? (_selectCustomer = new CheckInCustomer());
                 
            }
            set
            {
                _selectCustomer = value;
                RaisePropertyChanged("SelectCustomer");
            }
        }



        /// <summary>
        /// 业务员集合
        /// </summary>
        public ObservableCollection<String> _SalesManList
        {
            get
            {
                // Built once on first read, and its first entry becomes the selection without a
                // change notification.
                if (_salesmanlist == null)
                {
                    _salesmanlist = new ObservableCollection<String>();
                    _salesmanlist.Add("张三");
                    _salesmanlist.Add("李四");
                    _salesmanlist.Add("王五");
                    _selectsalesmanitem = _salesmanlist[0];
                }
                return _salesmanlist;
            }
            set
            {
                _salesmanlist = value;
                RaisePropertyChanged("_salesmanlist");
            }
        }


        /// <summary>
        /// 选中的业务员
        /// </summary>
        public String _SelectSalesManItem
        {
            get
            {
                return _selectsalesmanitem;
            }
            set
            {
                // StandardDestineSave writes this value to the reservation's _salesman field.
                _selectsalesmanitem = value;
                RaisePropertyChanged("_SelectSalesManItem");
            }
        }

        /// <summary>
        /// 销售员
        /// </summary>
        public THUser ThUser
        {
            // May be null after the customer is cleared or a salesman lookup resets it.
            get { return _thUser; }
            set { _thUser = value; RaisePropertyChanged("ThUser"); }
        }


        /// <summary>
        /// 获取默认会员的标准
        /// </summary>
        private void GetSkStandard()
        {
            var skDateTime = string.Empty;
            // The leading space lets skDateTime + skTime form a date followed by " 12:00".
            var skTime = " 12:00";
            // Under preferential or hour pricing only the rows are repriced. The standard list and
            // the leave time are left to those setters.
            if (PreferentialStandard)
            {
                foreach (var item in _StandardDestineRoomList)
                {
                    if (item._ReserveRoom._is_handprice != 1)
                    {
                        item._ReserveRoom._price = GetSpecialPrice(item._SelectrRoomType._room_type_code);
                    }
                }
            }
            else if (HourStandard)
            {
                foreach (var item in _StandardDestineRoomList)
                {
                    if (item._ReserveRoom._is_handprice != 1)
                    {
                        item._ReserveRoom._price = GetHourPrice(item._SelectrRoomType._room_type_code);
                    }
                }
            }
            else
            {
                // Under normal pricing the market type becomes SK and the leave date is the
                // arrival plus the day count. Arrival on the 5th for 2 days with a standard leave
                // time of 14:00 gives 14:00 on the 7th, and with no leave time it gives 12:00 on
                // the 7th.
                SelectMarketType = Common.Constants.SK;
                skDateTime = _uReserve._in_time.Value.AddDays(Convert.ToDouble(_uReserve._daynum)).ToShortDateString();
                var userMemberTypeList = UserConnect.SearchUMemberType(new TUMemberType() { _system_default = "0" });
                if (userMemberTypeList.Count > 0)
                {
                    CheckInStandardObc.Clear();
                    // The standard list becomes the check-in standard of the system-default member
                    // type.
                    var standardList = HotelConnect.SearchHStandard(new THStandard { _standard_code = userMemberTypeList[0]._checkin_standard });
                    foreach (var t in standardList)
                    {
                        CheckInStandard objList = new CheckInStandard { StandardCode = t._standard_code, StandardName = t._standard_name, OutTime = t._out_time };
                        CheckInStandardObc.Add(objList);
                    }

                    if (CheckInStandardObc.Count > 0)
                    {
                        SelectCheckInStandard = CheckInStandardObc[0];

                        if (_StandardDestineRoomList.Any())
                        {
                            // Only the first row is given the standard here. The
                            // SelectCheckInStandard setter just above has already passed it to
                            // every row.
                            _StandardDestineRoomList[0]._SelectStandard = SelectCheckInStandard;
                        }

                        if (standardList[0]._out_time != null)
                        {
                            var outtimeStr = standardList[0]._out_time.Value.ToShortTimeString();
                            _uReserve._out_time = DateTime.Parse(skDateTime + " " + outtimeStr);
                        }
                        else
                        {
                            _uReserve._out_time = DateTime.Parse(skDateTime + skTime);
                        }
                    }
                }
                else
                {
                    _uReserve._out_time = DateTime.Parse(skDateTime + skTime);
                }

                foreach (var item in _StandardDestineRoomList)
                {
                    if (item._ReserveRoom._is_handprice != 1)
                    {
                        if (item._SelectrRoomType == null)
                        {
                            // A row without a room type ends the method, so later rows keep their
                            // old prices.
                            return;
                        }
                        item._ReserveRoom._price = GetNormalPrice(item._SelectrRoomType._room_type_code);
                    }
                }
            }
        }


        /// <summary>
        /// 获取获取的会员价格
        /// </summary>
        private void GetMemberStandard()
        {
            // Works only when the customer's member type is found. Otherwise only the leave time
            // is set, to 12:00 on arrival plus the day count.
            var skDateTime = _uReserve._in_time.Value.AddDays(Convert.ToDouble(_uReserve._daynum)).ToShortDateString();
            var usermemberTypelist = UserConnect.SearchUMemberType(new TUMemberType() { _type_code = SelectCustomer.MemberType });

            if (usermemberTypelist.Count > 0)
            {
                if (PreferentialStandard)
                {
                    foreach (var item in _StandardDestineRoomList)
                    {
                        if (item._ReserveRoom._is_handprice != 1)
                        {
                            item._ReserveRoom._price = GetSpecialPrice(item._SelectrRoomType._room_type_code);
                        }
                    }
                }
                else if (HourStandard)
                {
                    foreach (var item in _StandardDestineRoomList)
                    {
                        if (item._ReserveRoom._is_handprice != 1)
                        {
                            item._ReserveRoom._price = GetHourPrice(item._SelectrRoomType._room_type_code);
                        }
                    }
                }
                else
                {
                    // Under normal pricing the market type becomes HY and the list becomes the
                    // member type's check-in standard, with the leave time from its out time or
                    // 12:00.
                    CheckInStandardObc.Clear();
                    SelectMarketType = Common.Constants.HY;
                    var hsp = new THStandard { _standard_code = usermemberTypelist[0]._checkin_standard };
                    var hotelStandard = HotelConnect.SearchHStandard(hsp);
                    foreach (var t in hotelStandard)
                    {
                        CheckInStandard objList = new CheckInStandard { StandardCode = t._standard_code, StandardName = t._standard_name, OutTime = t._out_time };
                        CheckInStandardObc.Add(objList);
                    }
                    if (CheckInStandardObc.Any())
                    {
                        SelectCheckInStandard = CheckInStandardObc[0];
                        // Assumes at least one room row exists, because indexing [0] on an empty
                        // list throws.
                        _StandardDestineRoomList[0]._SelectStandard = SelectCheckInStandard;

                        if (CheckInStandardObc[0].OutTime != null)
                        {
                            var outtime = CheckInStandardObc[0].OutTime.Value.ToString("HH:mm");
                            _uReserve._out_time = DateTime.Parse(skDateTime + " " + outtime);
                        }
                        else
                        {
                            _uReserve._out_time = DateTime.Parse(skDateTime + " " + "12:00");
                        }
                    }
                    else
                    {
                        _uReserve._out_time = DateTime.Parse(skDateTime + " " + "12:00");
                    }
                    foreach (var item in _StandardDestineRoomList)
                    {
                        if (item._ReserveRoom._is_handprice != 1)
                        {
                            item._ReserveRoom._price = GetNormalPrice(item._SelectrRoomType._room_type_code);
                        }
                    }
                }

            }
            else
            {
                _uReserve._out_time = DateTime.Parse(skDateTime + " " + "12:00");//无会员
            }
        }

        /// <summary>
        /// 获取获取的单位价格
        /// </summary>
        private void GetUnitStandard()
        {
            // The standard list comes from the customer's StandardCode, and the market type is set
            // to DW whichever pricing flag is active.
            ObservableCollection<TUProtocolPrice> unitc = UserConnect.SearchUProtocolPrice(new TUProtocolPrice { _archives_no = SelectCustomer.CustomerCode });
            ObservableCollection<THStandard> usermemberStandardlist = HotelConnect.SearchHStandard(new THStandard { _standard_code = SelectCustomer.StandardCode });
            CheckInStandardObc.Clear();
            SelectMarketType = Common.Constants.DW;//选中市场分类为单位
            foreach (var t in usermemberStandardlist)
            {
                CheckInStandard objList = new CheckInStandard { StandardCode = t._standard_code, StandardName = t._standard_name, OutTime = t._out_time };
                CheckInStandardObc.Add(objList);
            }
            if (CheckInStandardObc.Count >= 1)
            {
                SelectCheckInStandard = CheckInStandardObc[0];
                // Needs at least one room row. The leave time here is the arrival plus the day
                // count at the standard's out time, or at 12:00.
                _StandardDestineRoomList[0]._SelectStandard = SelectCheckInStandard;
                //预约开始时间默认为默认的预抵时间
                var skDateTime = _uReserve._in_time.Value.AddDays(Convert.ToDouble(_uReserve._daynum)).ToShortDateString();
                if (CheckInStandardObc[0].OutTime != null)
                {
                    var outtime = CheckInStandardObc[0].OutTime.Value.ToString("HH:mm");
                    _uReserve._out_time = DateTime.Parse(skDateTime + " " + outtime);
                }
                else
                {
                    _uReserve._out_time = DateTime.Parse(skDateTime + " " + "12:00");
                }
            }
            // Rows that are not hand-priced are repriced with the lookup of the active flag, with
            // normal pricing as the fallback.
            if (PreferentialStandard)
            {
                foreach (var item in _StandardDestineRoomList)
                {
                    if (item._ReserveRoom._is_handprice != 1)
                    {
                        item._ReserveRoom._price = GetSpecialPrice(item._SelectrRoomType._room_type_code);
                    }
                }
            }
            else if (HourStandard)
            {
                foreach (var item in _StandardDestineRoomList)
                {

                    if (item._ReserveRoom._is_handprice != 1)
                    {
                        item._ReserveRoom._price = GetHourPrice(item._SelectrRoomType._room_type_code);
                    }
                }
            }
            else
            {
                foreach (var item in _StandardDestineRoomList)
                {
                    if (item._ReserveRoom._is_handprice != 1)
                    {
                        item._ReserveRoom._price = GetNormalPrice(item._SelectrRoomType._room_type_code);
                    }
                }
            }
        }

        /// <summary>
        ///  选中中介的，初始化所有客户的入住标准,先根据中介code查找得到对应的标准代码，再根据标准代码查出标准实体
        /// </summary>
        private void GetMediStandard()
        {
            // Loads the agent's standard from the customer's StandardCode and sets the market type
            // to RZSCFL3. Only new reservations have their leave time recomputed here.
            ObservableCollection<THStandard> usermediStandardlist = HotelConnect.SearchHStandard(new THStandard { _standard_code = SelectCustomer.StandardCode });
            CheckInStandardObc.Clear();
            SelectMarketType = Common.Constants.RZSCFL3; //选中了中介
            foreach (var t in usermediStandardlist)
            {
                CheckInStandard objList = new CheckInStandard { StandardCode = t._standard_code, StandardName = t._standard_name, OutTime = t._out_time };
                CheckInStandardObc.Add(objList);
            }
            if (CheckInStandardObc.Count >= 1)
            {
                SelectCheckInStandard = CheckInStandardObc[0];
                // Needs at least one room row, because indexing [0] on an empty list throws.
                _StandardDestineRoomList[0]._SelectStandard = SelectCheckInStandard;
                //预约开始时间默认为入住时间
                var skDateTime = _uReserve._in_time.Value.AddDays(Convert.ToDouble(_uReserve._daynum)).ToShortDateString();
                if (isAddFlag)
                {
                    if (CheckInStandardObc[0].OutTime != null)
                    {
                        var outtime = CheckInStandardObc[0].OutTime.Value.ToString("HH:mm");
                        _uReserve._out_time = DateTime.Parse(skDateTime + " " + outtime);
                    }
                    else
                    {
                        _uReserve._out_time = DateTime.Parse(skDateTime + " " + "12:00");
                    }
                }
            }
            // Rows that are not hand-priced are repriced with the lookup of the active pricing
            // flag.
            if (PreferentialStandard)
            {
                foreach (var item in _StandardDestineRoomList)
                {
                    if (item._ReserveRoom._is_handprice != 1)
                    {
                        item._ReserveRoom._price = GetSpecialPrice(item._SelectrRoomType._room_type_code);
                    }
                }
            }
            else if (HourStandard)
            {
                foreach (var item in _StandardDestineRoomList)
                {
                    if (item._ReserveRoom._is_handprice != 1)
                    {
                        item._ReserveRoom._price = GetHourPrice(item._SelectrRoomType._room_type_code);
                    }
                }
            }
            else
            {
                foreach (var item in _StandardDestineRoomList)
                {
                    if (item._ReserveRoom._is_handprice != 1)
                    {
                        item._ReserveRoom._price = GetNormalPrice(item._SelectrRoomType._room_type_code);
                    }
                }
            }
        }
        /// <summary>
        /// 房价方案
        /// </summary>
        public ObservableCollection<String> HousePlanObc
        {
            get
            {
                // Starts with the default source's plan FJFASK plus FJFASGFJ until a customer or
                // standard choice refills it.
                if (_housePlanObc == null)
                {
                    _housePlanObc = new ObservableCollection<String>();  
                    _housePlanObc.Add(Common.Constants.FJFASK);
                    _housePlanObc.Add(Common.Constants.FJFASGFJ);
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
        /// 是否显示贷记入账
        /// </summary>
        public bool IsCreditCheckIn
        {
            // Set to false by the bus-model constructor for order type "6".
            get
            {
                return _isCreditCheckIn;
            }
            set
            {
                _isCreditCheckIn = value;
                RaisePropertyChanged("IsCreditCheckIn");
            }
        }


        /// <summary>
        /// 是否显示增加、删除房间按钮
        /// </summary>
        public bool IsAddRoom
        {
            // Set to false by the bus-model constructor for order type "6", which hides adding and
            // removing rooms.
            get
            {
                return _isAddRoom;
            }
            set
            {
                _isAddRoom = value;
                RaisePropertyChanged("IsAddRoom");
            }
        }
        #endregion

        #endregion
        
    }
}
