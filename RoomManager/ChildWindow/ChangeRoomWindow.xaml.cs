/*
 * Code-behind for a modal change-room dialog that edits a ChangeRoomViewModel built from the
 * current room-state model. The user picks one target room through the SelectRoom dialog.
 * Btn_InSelectRoom_Click then loads the original order and prices the new room type by market type
 * and standard type, and may switch to an event price. The computed standard and event prices are
 * kept in _newStandardPrice and _newEventPrice, so the price-plan combo box can put them back when
 * the user switches plans. Remarks picked from a list are appended to the view model's remark
 * text, and Save closes the window only when the view model reports success.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Telerik.Windows.Controls;
using Telerik.Windows;
using Telerik.Windows.Controls.GridView;
using Model;
using Model.UserService;
using Model.HotelService;
using Model.RoomService;
using Model.ServiceConnect;
using Model.RoomModels;
using Common;
using RoomManager.ViewModel;
using Model.AutoChargingService;
using Model.UserModels;
using CheckIn.ChildWindow;
using CheckIn.ViewModel;
using GalaSoft.MvvmLight.Messaging;
using System.Collections.ObjectModel;
namespace RoomManager.ChildWindow
{
    /// <summary>
    /// 换房窗口
    /// </summary>
    public partial class ChangeRoomWindow : RadWindow
    {
        #region  字段属性
        /// <summary>
        /// View model that is also the DataContext. Several handlers reassign it from DataContext
        /// before use, so the field and the binding refer to the same object unless DataContext is
        /// replaced.
        /// </summary>
        private ChangeRoomViewModel _vm;
        /// <summary>
        /// Price computed for the chosen room by Btn_InSelectRoom_Click. It stays 0 until a room is
        /// picked and is restored whenever plan FJFASGFJ is selected in the combo box.
        /// </summary>
        public decimal _newStandardPrice { get; set; }
        /// <summary>
        /// Written only when a matching event room price is found for the new room type. The combo
        /// box restores it when plan FJFAHDFJ is selected.
        /// </summary>
        public decimal _newEventPrice { get; set; }
        /// <summary>
        /// Hand-price flag copied from the room-state model. It is compared with "0", "1" and "2",
        /// and is also used as the _Id for looking up the current plan in _PlanList.
        /// </summary>
        private string _isHandPrice = "0";
        /// <summary>
        /// Order type passed in by the caller. The value "8" ends room selection before any event
        /// lookup.
        /// </summary>
        private string orderType;
        /// <summary>
        /// Last event title shown. It is kept so that switching back to plan FJFAHDFJ can display
        /// it again after another plan cleared it.
        /// </summary>
        private string eventTitle = "";
        #endregion
        /// <summary>
        /// Builds the view model from the room-state model and makes the main window the owner, so
        /// the dialog stays above it.
        /// </summary>
        public ChangeRoomWindow(Model.RoomMaxStateModel _maxmodel,string order_type)
        {
            InitializeComponent();
            orderType=order_type;            
            _vm = new ChangeRoomViewModel(_maxmodel);
            _isHandPrice = _maxmodel._is_handprice;
            Owner = Application.Current.MainWindow;
            DataContext = _vm;
            // Replaces Telerik's static LocalizationManager, so grid texts come from the
            // GridViewResources resource manager for every Telerik control that reads it from now
            // on, not only in this window.
            Telerik.Windows.Controls.LocalizationManager.Manager = new Telerik.Windows.Controls.LocalizationManager()
            {
                ResourceManager = Model.Properties.GridViewResources.ResourceManager
            };           
        }
        #region 方法事件
        private void RadComboBox_TextInput(object sender, TextCompositionEventArgs e)
        {
            // Opens the drop-down as soon as the user types, so matching items are visible while
            // typing.
            RadComboBox _comboBox = sender as RadComboBox;
            if (!_comboBox.IsDropDownOpen)
            {
                _comboBox.IsDropDownOpen = true;
            }
        }

        /// <summary>
        /// 筛选房间
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TBox_SelectRoom_TextChanged(object sender, TextChangedEventArgs e)
        {

            // The view model is re-read from DataContext and the handler returns quietly if it is
            // not a ChangeRoomViewModel, so the filter refresh never runs on a missing model.
            _vm = DataContext as ChangeRoomViewModel;
            if (_vm == null)
            {
                return;
            }
            _vm.RefreshSelectRoom();
            return;
        }

        /// <summary>
        /// 选择业务备注
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LBox_BusinessRemark_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (LBox_BusinessRemark.SelectedItem == null)
            { return; }
            // Remark texts are kept as one space-separated string. For example, with "quiet "
            // already present, picking "quiet" again adds nothing, while picking "late" gives
            // "quiet late ".
            Model.HotelService.THBusinessRemark _Remark = LBox_BusinessRemark.SelectedItem as Model.HotelService.THBusinessRemark;
            // On the first pick the text is null. String concatenation treats null as empty, so
            // the result is just the content plus a trailing space.
            if (_vm._SelectRemark == null)
            {
                _vm._SelectRemark += _Remark._content + " ";
                return;
            }
            string[] _remark = _vm._SelectRemark.Split(' ');
            if (_remark.FirstOrDefault(v => v == _Remark._content) == null)
            {
                _vm._SelectRemark += _Remark._content + " ";
            }
        }

        /// <summary>
        /// 点击保存的按钮,保存更改的房间信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_Save_Click(object sender, RoutedEventArgs e)
        {
            // The window closes only when SaveChangeRoom returns true. On false it stays open and
            // keeps what the user entered.
            _vm = DataContext as ChangeRoomViewModel;
            if (_vm.SaveChangeRoom())
            {                
                this.Close();
            }
        }

        /// <summary>
        ///   点击取消的按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 计价方式选择改变后，房价显示改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Cmb_NewPriceAgreement_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // With no plan text, or while the price box is not available, the new price is reset
            // to 0 and nothing else changes.
            if (string.IsNullOrWhiteSpace(Cmb_NewPriceAgreement.Text) || TBox_NPrice == null)
            {
                _vm._NewPrice = 0;
                return;
            }

            // Plan FJFASGFJ is the only plan that makes the price box editable. It starts from the
            // standard price computed when the room was chosen.
            if (Cmb_NewPriceAgreement.Text == Constants.FJFASGFJ)
            {
                TBox_NPrice.IsEnabled = true;
                _vm._NewPrice = _newStandardPrice;                
            }
            else
            {
                // Every other plan locks the price box. The price is zeroed only when no room has
                // been chosen; otherwise the current price is kept.
                TBox_NPrice.IsEnabled = false;
                if (string.IsNullOrWhiteSpace(_vm._SelectRoomNo))
                {
                    _vm._NewPrice = 0;
                }
            }

            // This second check runs after the first, so for FJFAHDFJ the event price and title
            // override what the branch above set. Any other plan clears the event title.
            if (Cmb_NewPriceAgreement.Text == Constants.FJFAHDFJ)
            {
                _vm.EventTitle = eventTitle;
                _vm._NewPrice = _newEventPrice;                
            }
            else
            {
                _vm.EventTitle = "";                
            }
        }
        /// <summary>
        /// 打开选房窗口，筛选想要的房间
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_InSelectRoom_Click(object sender, RoutedEventArgs e)
        {
            _vm = DataContext as ChangeRoomViewModel;
            #region 计算日期差
            // Counting starts today when the stored check-in date is already in the past;
            // otherwise it starts at the stored check-in time.
            DateTime? checkInTime = _vm._MaxStateModel._check_in_time.Value.Date < DateTime.Now.Date ? DateTime.Now : _vm._MaxStateModel._check_in_time;
            // TimeSpan.Days truncates toward zero. For example, from today 14:00 to a due
            // check-out in two days at 12:00 is 1 day 22 hours, which gives 1.
            int days = _vm._MaxStateModel._due_check_out_time.Value.Subtract(checkInTime.Value).Days;
            #endregion
            // The room chooser receives the start time and day count worked out above, so it can
            // offer rooms for that period.
            SelectRoom selectRoom = new SelectRoom(new SelectRoomPar
            {
                SelectBoxType = false,
                SelectRoomType = "2",                
                BookTime = checkInTime,
                Days = days,
            });
            selectRoom.ShowDialog();
            // The selection is read from the chooser's view model after the modal dialog has
            // closed.
            ObservableCollection<RoomClient> _list = (selectRoom.DataContext as SelectRoomViewModel).SelectRoomClientObc;
            // Only a single selected room is applied. No selection, or several rooms, leaves the
            // view model unchanged.
            if (_list != null && _list.Count == 1)
            {
                // The original order supplies the standard code and hotel code for the hourly and
                // special price lookups. It also supplies the old room type that later decides
                // between the kept price and the new price.
                var _olderOrder = UserConnect.SearchUOrder(new Model.UserService.TUOrder { _order_no = _vm._MaxStateModel._order_no }).FirstOrDefault();
                _vm._SelectRoomNo = _list[0].Room._room_no;
                decimal _price = 0;
                string newRoomTypeCode = _list[0].Room._room_type_code;
                _vm.NewRoomTypeCode = newRoomTypeCode;
                // targetType and targetCode feed the event-target filter further down. They keep
                // these defaults for market type "散客", which has no account or code to match.
                int targetType = 0;
                string targetCode = "targetCode";
                // Makes sure the current plan (the one whose _Id equals the hand-price flag)
                // appears in the new plan list, so it can be selected.
                if (_vm._NewPlanList.FirstOrDefault(x => x._Id == _isHandPrice) == null)
                {
                    _vm._NewPlanList.Add(_vm._PlanList.FirstOrDefault(x => x._Id == _isHandPrice));
                }

                // Makes sure a plan with _Id "1" exists in the new plan list.
                if (_vm._NewPlanList.FirstOrDefault(x => x._Id == "1") == null)
                {
                    _vm._NewPlanList.Add(new PlanModel { _Id = "1", _Plan = "手工房价" });
                }
                // The outer switch picks the price source by market type. The inner switch goes by
                // standard type: "1" asks the market-specific price service, "2" uses
                // GetHourRoomPrice, "3" uses GetSpecialRoomPrice, and "4" sets 0. An unmatched
                // value leaves _price at 0 and the plan unchanged.
                switch (_vm._MaxStateModel._market_type)
                {
                    case "散客":
                        switch (_vm._MaxStateModel._standard_type)
                        {
                            case "1": //根据标准类别获取价格：散客·
                                {
                                    TURoomPrice _result = AutoChargingConnect.GetSKRoomPrice(new Model.AutoChargingService.TUOrder
                                    {
                                        _hotelcode = _list[0].Room._hotel_code,
                                        _room_type_code = _list[0].Room._room_type_code
                                    });
                                    _price = Convert.ToDecimal(_result._discount_price);
                                    // After each price lookup the selected plan goes back to the
                                    // order's current plan from _PlanList.
                                    _vm._NewPricePlan = _vm._PlanList.FirstOrDefault(x => x._Id == _isHandPrice);
                                }
                                break;
                            case "2": {
                                    // The hourly price row is looked up by the original order's
                                    // standard code and the new room type. Only its _price is
                                    // used.
                                    TRHourRoomPrice _result = GetHourRoomPrice(_olderOrder,newRoomTypeCode);
                                    _price = Convert.ToDecimal(_result._price);
                                    _vm._NewPricePlan = _vm._PlanList.FirstOrDefault(x => x._Id == _isHandPrice);
                                }
                                break;
                            case "3":
                                {
                                    // Only _full_price of the special price row, or of the
                                    // fallback built from the room type, becomes the new price.
                                    TRSpecialRoomPrice _result = GetSpecialRoomPrice(_olderOrder,newRoomTypeCode);
                                    _price = Convert.ToDecimal(_result._full_price);
                                    _vm._NewPricePlan = _vm._PlanList.FirstOrDefault(x => x._Id == _isHandPrice);
                                }
                                break;
                            case "4": //免费
                                _price = 0;
                                _vm._NewPricePlan = _vm._PlanList.FirstOrDefault(x => x._Id == _isHandPrice);
                                break;
                        }
                        break;
                    case "会员":
                        // For members, the event filter uses the fixed type value 4 and the member
                        // type of the first member found for the order's member account.
                        targetType = 4;
                        var _members = UserConnect.QueryUMember(new Model.UserService.TUMember { _acc_no = _vm._MaxStateModel._member_acc_no });
                        targetCode = _members.FirstOrDefault()._member_type;
                        switch (_vm._MaxStateModel._standard_type)
                        {
                            case "1": //根据标准类别获取价格：会员价
                                {
                                    var _result = AutoChargingConnect.GetVipRoomPrice(new Model.AutoChargingService.TUOrder
                                    {
                                        _hotelcode = _list[0].Room._hotel_code,
                                        _room_type_code = _list[0].Room._room_type_code,
                                        _member_acc_no = _vm._MaxStateModel._member_acc_no
                                    });
                                    _price = Convert.ToDecimal(_result._discount_price);
                                    _vm._NewPricePlan = _vm._PlanList.FirstOrDefault(x => x._Id == _isHandPrice);
                                }
                                break;
                            case "2":
                                {
                                    TRHourRoomPrice _result = GetHourRoomPrice(_olderOrder,newRoomTypeCode);
                                    _price = Convert.ToDecimal(_result._price);
                                    _vm._NewPricePlan = _vm._PlanList.FirstOrDefault(x => x._Id == _isHandPrice);
                                }
                                break;
                            case "3":
                                {
                                    TRSpecialRoomPrice _result = GetSpecialRoomPrice(_olderOrder,newRoomTypeCode);
                                    _price = Convert.ToDecimal(_result._full_price);
                                    _vm._NewPricePlan = _vm._PlanList.FirstOrDefault(x => x._Id == _isHandPrice);
                                }
                                break;
                            case "4": //免费
                                _price = 0;
                                _vm._NewPricePlan = _vm._PlanList.FirstOrDefault(x => x._Id == _isHandPrice);
                                break;
                        }
                        break;
                    case "中介":
                        // For the "中介" market, the event filter uses type value 6 and the order's
                        // _medi_code.
                        targetType = 6;
                        targetCode = _vm._MaxStateModel._medi_code;
                        switch (_vm._MaxStateModel._standard_type)
                        {
                            case "1": //根据标准类别获取价格：中介价格
                                {
                                    var _result = AutoChargingConnect.GetMediRoomPrice(new Model.AutoChargingService.TUOrder
                                    {
                                        _hotelcode = _list[0].Room._hotel_code,
                                        _room_type_code = _list[0].Room._room_type_code,
                                        _medi_code = _vm._MaxStateModel._medi_code
                                    });
                                    _price = Convert.ToDecimal(_result._room_price);
                                    _vm._NewPricePlan = _vm._PlanList.FirstOrDefault(x => x._Id == _isHandPrice);
                                }
                                break;
                            case "2":
                                {
                                    TRHourRoomPrice _result = GetHourRoomPrice(_olderOrder,newRoomTypeCode);
                                    _price = Convert.ToDecimal(_result._price);
                                    _vm._NewPricePlan = _vm._PlanList.FirstOrDefault(x => x._Id == _isHandPrice);
                                }
                                break;
                            case "3":
                                {
                                    TRSpecialRoomPrice _result = GetSpecialRoomPrice(_olderOrder,newRoomTypeCode);
                                    _price = Convert.ToDecimal(_result._full_price);
                                    _vm._NewPricePlan = _vm._PlanList.FirstOrDefault(x => x._Id == _isHandPrice);
                                }
                                break;
                            case "4": //免费
                                _price = 0;
                                _vm._NewPricePlan = _vm._PlanList.FirstOrDefault(x => x._Id == _isHandPrice);
                                break;
                        }
                        break;
                    case "单位":
                        // For the "单位" market, the event filter uses type value 5 and the order's
                        // unit account number.
                        targetType = 5;
                        targetCode = _vm._MaxStateModel._unit_acc_no;
                        switch (_vm._MaxStateModel._standard_type)
                        {
                            case "1": //根据标准类别获取价格：单位
                                {
                                    var _result = AutoChargingConnect.GetUnitRoomPrice(new Model.AutoChargingService.TUOrder
                                    {
                                        _hotelcode = _list[0].Room._hotel_code,
                                        _room_type_code = _list[0].Room._room_type_code,
                                        _unit_acc_no = _vm._MaxStateModel._unit_acc_no
                                    });
                                    _price = Convert.ToDecimal(_result._price);
                                    _vm._NewPricePlan = _vm._PlanList.FirstOrDefault(x => x._Id == _isHandPrice);
                                }
                                break;
                            case "2":
                                {
                                    TRHourRoomPrice _result = GetHourRoomPrice(_olderOrder,newRoomTypeCode);
                                    _price = Convert.ToDecimal(_result._price);
                                    _vm._NewPricePlan = _vm._PlanList.FirstOrDefault(x => x._Id == _isHandPrice);
                                }
                                break;
                            case "3":
                                {
                                    TRSpecialRoomPrice _result = GetSpecialRoomPrice(_olderOrder,newRoomTypeCode);
                                    _price = Convert.ToDecimal(_result._full_price);
                                    _vm._NewPricePlan = _vm._PlanList.FirstOrDefault(x => x._Id == _isHandPrice);
                                }
                                break;
                            case "4": //免费
                                _price = 0;
                                _vm._NewPricePlan = _vm._PlanList.FirstOrDefault(x => x._Id == _isHandPrice);
                                break;
                        }
                        break;
                }
                // Stored so that the combo box can restore this price when plan FJFASGFJ is
                // selected later.
                _newStandardPrice = _price;
                // Flag "0" takes the computed price as it is. Any other flag keeps the existing
                // price when the room type is unchanged, and uses the computed price otherwise.
                if (_isHandPrice == "0")
                {
                    _vm._NewPrice = _price;
                }
                else
                {
                    //判断手工价是否为手工价
                    if (_list[0].Room._room_type_code == _olderOrder._room_type_code)
                    {
                        _vm._NewPrice = _vm.Price;
                    }
                    else if (_list[0].Room._room_type_code != _olderOrder._room_type_code)
                    {
                        _vm._NewPrice = _price;
                        // For a changed room type, a plan entry named after the price source is
                        // appended. This lets the combo box show where the new price came from.
                        switch (_vm._MaxStateModel._standard_type)
                        {
                            case "1":
                                switch (_vm._MaxStateModel._market_type)
                                {
                                    case "散客":
                                        // The new _Id is the list count before the add. For
                                        // example, a list holding two plans gives the new entry
                                        // the _Id "2".
                                        _vm._NewPlanList.Add(new PlanModel { _Id = _vm._NewPlanList.Count.ToString(), _Plan = Constants.FJFASK });
                                        break;
                                    case "会员":
                                        _vm._NewPlanList.Add(new PlanModel { _Id = _vm._NewPlanList.Count.ToString(), _Plan = Constants.FJFAHY });
                                        break;
                                    case "中介":
                                        _vm._NewPlanList.Add(new PlanModel { _Id = _vm._NewPlanList.Count.ToString(), _Plan = Constants.FJFAZJ });
                                        break;
                                    case "单位":
                                        _vm._NewPlanList.Add(new PlanModel { _Id = _vm._NewPlanList.Count.ToString(), _Plan = Constants.FJFADW });
                                        break;
                                }
                                break;
                            case "2":
                                _vm._NewPlanList.Add(new PlanModel { _Id = _vm._NewPlanList.Count.ToString(), _Plan = Constants.FJFAZD });
                                break;
                            case "3":
                                _vm._NewPlanList.Add(new PlanModel { _Id = _vm._NewPlanList.Count.ToString(), _Plan = Constants.FJFATS });
                                break;
                            case "4":
                                _vm._NewPlanList.Add(new PlanModel { _Id = _vm._NewPlanList.Count.ToString(), _Plan = Constants.FJFAMF });
                                break;
                        }

                        // Selects the last entry in the list, which is the one just appended when
                        // a case matched, and sets its _Id to "0".
                        _vm._NewPricePlan = _vm._NewPlanList.LastOrDefault();
                        _vm._NewPricePlan._Id = "0";

                    }
                }

                if (orderType == "8") //下级市场时不读取活动数据
                {
                    return;
                }

                var _time=DateTime.Now.Date;               

                // The event query covers today's date only, with the fixed id and event type
                // values set here.
                var eventMain = new THEventMain
                {
                    _id = -4L,
                    _start_date = _time,
                    _end_date = _time,
                    _event_type = "2"
                };
                PageUtil util = null;
                // The event lookup is skipped when _PlanList already holds FJFAZD, FJFATS or
                // FJFAMF, or when the flag is "1" and the room type is unchanged.
                var _result1 = _vm._PlanList.FirstOrDefault(x => x._Plan == Constants.FJFAZD);
                var _result2 = _vm._PlanList.FirstOrDefault(x => x._Plan == Constants.FJFATS);
                var _result3 = _vm._PlanList.FirstOrDefault(x => x._Plan == Constants.FJFAMF);
                if (_result1 != null || _result2 != null || _result3 != null || (_isHandPrice == "1" && _list[0].Room._room_type_code == _olderOrder._room_type_code))
                {
                    return;
                }
               
                // util starts as null and is passed by ref, so the paging call may fill it in.
                var activityMain1 = HotelConnect.SearchTHEventMainByRoomPricePage(eventMain, ref util);
                // Event pricing goes on only when at least one event exists, the room type is
                // unchanged and the flag is "2".
                if (activityMain1.Count() > 0 && (_list[0].Room._room_type_code == _olderOrder._room_type_code&& _isHandPrice=="2") )
                {
                    // An event is kept if any of its targets has type 7, has the type for this
                    // market, or carries this market's code.
                    var activityMain2 = activityMain1.Where(x => x.htEventTarget.Where(tg => tg._target_type==7 || tg._target_type==targetType || tg._target_code==targetCode).Count() > 0).ToList();
                    if (activityMain2.Count() > 0)
                    {
                        // Narrows the events to those that define a room price for the new room
                        // type.
                        var activityMain = activityMain2.Where(x => x.thEventRoomPrice.Where(rp => rp._room_type_code == newRoomTypeCode).Count()>0).ToList();
                        if (activityMain.Count() > 0)
                        {
                            // Adds plan _Id "2" once and selects it in either branch, so repeated
                            // room picks do not add duplicate event plans.
                            if (_vm._NewPlanList.FirstOrDefault(x => x._Id == "2") == null)
                            {
                                _vm._NewPlanList.Add(new PlanModel { _Id = "2", _Plan = "活动房价" });
                                _vm._NewPricePlan = _vm._NewPlanList.FirstOrDefault(x => x._Id == "2");
                            }
                            else
                            {
                                _vm._NewPricePlan = _vm._NewPlanList.FirstOrDefault(x => x._Id == "2");
                            }

                            var oldActivityCode = _vm._MaxStateModel.activity_code;
                            var RoomCode = _vm._MaxStateModel._room_type_code;
                            var aTHEventMain = new THEventMain();
                            // When the room-state model's room type equals the new type, the event
                            // already on the stay (activity_code) is preferred; otherwise, or when
                            // it is not found, the first event is used.
                            if (RoomCode == newRoomTypeCode)
                            {
                                aTHEventMain = activityMain.Where(x => x._event_code == oldActivityCode).FirstOrDefault() ?? activityMain[0];
                            }
                            else
                            {
                                aTHEventMain = activityMain[0];
                            }
                            eventTitle = "活动名称：" + aTHEventMain._event_name;
                            _vm.EventTitle = eventTitle;
                            // The event price is fixed, so the price box is locked.
                            TBox_NPrice.IsEnabled = false;
                            var _eventRoomPrice = aTHEventMain.thEventRoomPrice.FirstOrDefault(rp => rp._room_type_code == newRoomTypeCode); 
                            if (_eventRoomPrice != null)
                            {
                                // The event price is derived from the room type's market price and
                                // the event's value. The result is also stored in _newEventPrice
                                // so the combo box can restore it.
                                _vm._NewPrice = (decimal)GetEventPrice((int)_eventRoomPrice._event_pattern, (float)_list[0].TRoomType._market_price, (float)_eventRoomPrice._value);
                                _newEventPrice = _vm._NewPrice;                                
                            }
                            if (aTHEventMain != null)
                            {
                                // The chosen event code is saved on the view model along with the
                                // price.
                                _vm.ActivityCode = aTHEventMain._event_code;
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Applies an event pattern to a base price: 1 uses the value as the price, 2 multiplies, 3
        /// adds and 4 subtracts. For example, a base price of 200 with value 0.8 gives 0.8, 160,
        /// 200.8 and 199.2. Any other pattern returns 0.
        /// </summary>
        private float GetEventPrice(int patternId, float oldprice, float zkl)
        {
            float newevenprice = 0;
            switch (patternId)
            {
                case 1:
                    newevenprice = zkl;
                    break;
                case 2:
                    newevenprice = oldprice * zkl;
                    break;
                case 3:
                    newevenprice = oldprice + zkl;
                    break;
                case 4:
                    newevenprice = oldprice - zkl;
                    break;
            }
            return newevenprice;
        }
        #region 逻辑处理
        private TRSpecialRoomPrice GetSpecialRoomPrice(Model.UserService.TUOrder _order,string newRoomTypeCode)
        {
            // Looks up the special price row by the order's standard code, the new room type and
            // the hotel, and takes the first match.
            var _roomPrice = RoomConnect.SearchRSpecialRoomPrice(new TRSpecialRoomPrice
            {
                _plan_code = _order._standard,
                _room_code = newRoomTypeCode,
                _hotel_code = _order._hotelcode
              }).FirstOrDefault();
            // With no special price row, a row is built from the room type's prices instead. The
            // start price is half the individual price (300 gives 150), and both the full price
            // and the top amount equal the individual price.
            if (_roomPrice==null)
            {
                var _result = RoomConnect.SearchRRoomType(new TRRoomType { _hotel_code = _order._hotelcode, _room_type_code = newRoomTypeCode }).FirstOrDefault();
                _roomPrice = new TRSpecialRoomPrice {_start_price =(float?)(_result._individual_price*0.5),
                _add_unit_time_price=_result._hours_price,_full_price=_result._individual_price,_add_top_money=_result._individual_price
                };
            }
            return _roomPrice;
        }

        private static TRHourRoomPrice GetHourRoomPrice(Model.UserService.TUOrder _order, string newRoomTypeCode)
        {
            // Same lookup as GetSpecialRoomPrice, but against hourly price rows keyed by the
            // order's standard code as _z_code.
            var _roomPrice = RoomConnect.SearchRHourRoomPrice(new TRHourRoomPrice
            {
                _z_code = _order._standard,
                _room_code = newRoomTypeCode,
                _hotel_code = _order._hotelcode
              }).FirstOrDefault();
            // With no hourly price row, the fallback mirrors GetSpecialRoomPrice: a start price at
            // half the individual price, the hourly rate from the room type, and _price equal to
            // the individual price.
            if (_roomPrice == null)
            {
                var _result = RoomConnect.SearchRRoomType(new TRRoomType { _hotel_code = _order._hotelcode, _room_type_code = newRoomTypeCode }).FirstOrDefault();
                _roomPrice = new TRHourRoomPrice
                {
                    _start_price = (float?)(_result._individual_price * 0.5),
                    _add_unit_time_price = _result._hours_price,
                    _price = _result._individual_price,
                    _add_top_money = _result._individual_price
                };
            }
            return _roomPrice;
        }
        #endregion
       
        #endregion

        
    }
}
