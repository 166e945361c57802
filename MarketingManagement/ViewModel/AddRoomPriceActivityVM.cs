using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Common.ViewModelBase;
using Microsoft.Practices.Prism.Commands;
using Model.HotelService;
using Model.UserService;
using log4net;
using MarketingManagement.MarketingModel;
using Model.RoomService;
using GalaSoft.MvvmLight.Messaging;
using Model.UserModels;
using System.Collections.ObjectModel;
using Common.Event;

namespace MarketingManagement.ViewModel
{
    /// <summary>
    /// Derives from BaseViewModel, whose RaisePropertyChanged is called by every property setter
    /// below so bindings refresh.
    /// </summary>
    public class AddRoomPriceActivityVM : BaseViewModel
    {
        /// <summary>
        /// 日志处理保存
        /// </summary>
        private ILog log = LogManager.GetLogger(typeof(AddPointExchRoomActivityVM));

        /// <summary>
        /// Used for a new event. Init runs after these assignments and sets EventTarget again, so
        /// the final default target is 全部会员, while Checkintype keeps the 全天房 value set here and is
        /// stamped onto each price record created at save.
        /// </summary>
        public AddRoomPriceActivityVM()
        {
            EventTarget = (int)EventTargetEnum.全部客户;
            Checkintype = (int)CheckInTypeEnums.全天房;
            SelectedCustomVisibility = Visibility.Collapsed;
            Init();
        }

        /// <summary>
        /// Used to edit a stored event. Init must run first: it fills ExchRoomTypeList and sets
        /// isEdit to false, then InitEventMain sets isEdit to true and marks matching rows;
        /// reversed, no row would exist to match and the flag would be cleared. Checkintype is not
        /// assigned here, so it stays at the field default of 1.
        /// </summary>
        public AddRoomPriceActivityVM(CTHEventMain _eventMain)
        {
            Init();
            InitEventMain(_eventMain.EventMain);
        }

        /// <summary>
        /// Resets edit state and builds one selectable row per room type.
        /// </summary>
        private void Init()
        {
            isEdit = false;
            IsEventEnable = true;
            EventTarget = (int)EventTargetEnum.全部会员;
            //默认不显示客户
            SelectedCustomVisibility = Visibility.Collapsed;
            // An empty TRRoomType is passed as the search filter; if the result is null the list
            // stays empty, and DataVerify then rejects any save with its room-type check.
            TRRoomType[] RoomTypeArray = Model.ServiceConnect.RoomConnect.SearchRRoomType(new TRRoomType());
            if (RoomTypeArray != null)
            {
                foreach (TRRoomType roomType in RoomTypeArray)
                {
                    RoomType trroom = new RoomType();
                    trroom.Trroomtype = roomType;
                    // Each row gets its own four pattern entries with ids 1 to 4; those ids are
                    // what ExecSave stores in _event_pattern and what InitEventMain and DataVerify
                    // compare against, with id 2 being the one limited to 0..1.
                    trroom.EventPatternList.Add(new event_pattern() { Event_pattern_id = 1, Event_pattern_name = "一口价" });
                    trroom.EventPatternList.Add(new event_pattern() { Event_pattern_id = 2, Event_pattern_name = "折扣率" });
                    trroom.EventPatternList.Add(new event_pattern() { Event_pattern_id = 3, Event_pattern_name = "上浮固定" });
                    trroom.EventPatternList.Add(new event_pattern() { Event_pattern_id = 4, Event_pattern_name = "下浮固定" });
                    // New rows default to pattern id 1 and a value of 0, and stay unticked until
                    // the user or InitEventMain checks them.
                    trroom.SelectEventPattern = trroom.EventPatternList[0];
                    trroom.ValuePrice = 0;
                    ExchRoomTypeList.Add(trroom);
                }
            }
        }

        /// <summary>
        /// Copies a stored event into the bindable properties. It reads htEventTarget[0] without a
        /// length check, so the event must carry at least one target, which ExecSave itself
        /// requires before saving.
        /// </summary>
        private void InitEventMain(THEventMain _eventMain)
        {
            isEdit = true;
            EventMain = _eventMain;

            EventName = EventMain._event_name;

            //活动对象
            EventTarget = (int)EventMain.htEventTarget[0]._target_type;
            // The first target's type stands for the whole event, since ExecSave writes every
            // target with the same type. For the three 指定 types the full lookup list is fetched
            // once and each target code is resolved to a display name.
            if (EventTarget == (int)EventTargetEnum.指定会员)
            {
                ObservableCollection<TUMemberType> uMemberType = Model.ServiceConnect.UserConnect.SearchUMemberType(new TUMemberType());
                SelectedCustomVisibility = Visibility.Visible;
                foreach (THEventTarget item in EventMain.htEventTarget)
                {
                    // FirstOrDefault leaves the name null when no member type has that code, so
                    // the row still appears, with a blank name.
                    string customerName = uMemberType.Where(x => x._type_code == item._target_code).Select(x => x._type_name).FirstOrDefault();
                    // The stored target id is copied into Id, but ExecSave matches rows to stored
                    // targets by CustomerCode, not by Id.
                    CustomerList.Add(new MarketingCustomerModel()
                    {
                        Id = item._id,
                        CustomerType = ((short)item._target_type).ToString(),
                        CustomerCode = item._target_code,
                        CustormerName = customerName
                    });
                }
            }
            else if (EventTarget == (int)EventTargetEnum.指定单位)
            {
                ObservableCollection<TUProtocolUnit> uprotocolUnitArray = Model.ServiceConnect.UserConnect.SearchUProtocolUnit(new TUProtocolUnit());
                SelectedCustomVisibility = Visibility.Visible;
                foreach (THEventTarget item in EventMain.htEventTarget)
                {
                    // Protocol units are matched by _archives_no, whereas member types use
                    // _type_code and intermediaries use _medi_code.
                    string customerName = uprotocolUnitArray.Where(x => x._archives_no == item._target_code).Select(x => x._name).FirstOrDefault();
                    CustomerList.Add(new MarketingCustomerModel()
                    {
                        Id = item._id,
                        CustomerType = ((short)item._target_type).ToString(),
                        CustomerCode = item._target_code,
                        CustormerName = customerName
                    });
                }
            }
            else if (EventTarget == (int)EventTargetEnum.指定中介)
            {
                ObservableCollection<TUMedi> umediArray = Model.ServiceConnect.UserConnect.SearchUMedi(new TUMedi());
                SelectedCustomVisibility = Visibility.Visible;
                foreach (THEventTarget item in EventMain.htEventTarget)
                {
                    string customerName = umediArray.Where(x => x._medi_code == item._target_code).Select(x => x._medi_name).FirstOrDefault();
                    CustomerList.Add(new MarketingCustomerModel()
                    {
                        Id = item._id,
                        CustomerType = ((short)item._target_type).ToString(),
                        CustomerCode = item._target_code,
                        CustormerName = customerName
                    });
                }
            }
            else
            {
                // For any 全部 type no customer list is shown; ExecSave writes new targets of these
                // types as a single entry with a null code.
                SelectedCustomVisibility = Visibility.Collapsed;
            }

            //时间
            EventStartTime = EventMain._start_date;
            EventEndTime = EventMain._end_date;

            // _is_enable is stored as a short; only 1 maps to true, any other value, including 0,
            // leaves the event disabled.
            IsEventEnable = EventMain._is_enable == (short)1 ? true : false;

            // Each stored price is laid onto the row whose room type code matches; ToList copies
            // the collection before ForEach. A stored price whose room type is not among the
            // loaded rows is dropped, since only ticked rows are written back at save.
            foreach (THEventRoomPrice item in _eventMain.thEventRoomPrice)
            {
                ExchRoomTypeList.ToList().ForEach(x =>
                {
                    if (x.Trroomtype._room_type_code == item._room_type_code)
                    {
                        // Keeping the loaded record on the row lets ExecSave update it in place,
                        // so its other fields, including _check_in_type, survive the edit.
                        x.THEventRoomPrice = item;
                        x.IsCheck = true;
                        // If the stored pattern id is not 1 to 4, SelectEventPattern becomes null.
                        x.SelectEventPattern = x.EventPatternList.FirstOrDefault(y => y.Event_pattern_id == item._event_pattern);
                        // The stored float is widened to decimal for editing; ExecSave converts it
                        // back with Convert.ToSingle.
                        x.ValuePrice = (decimal)item._value;
                    }
                });
            }

            // Runs last so the weekday checkboxes reflect the stored mask.
            AssignValidDays(EventMain._valid_days);
        }

        /// <summary>
        /// 根据有效星期数设置各星期的选择状态
        /// </summary>
        /// <param name="days"></param>
        private void AssignValidDays(short? days)
        {
            // A missing mask is treated as 0, which clears all seven days.
            if (!days.HasValue)
            {
                days = 0;
            }

            // An out-of-range value only raises a message; decoding still runs, and IsOne reads
            // just the low seven bits.
            if (days < 0 || days > 127)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = " 有效星期数超出范围" });
            }

            // Position 7 (value 64) is Monday down to position 1 (value 1) for Sunday, matching
            // the string ComputeValidDays builds with Monday first. Example: 65 is 1000001 in
            // binary, so Monday and Sunday are set and the other five are cleared.
            Monday = IsOne(days.Value, 7);
            Tuesday = IsOne(days.Value, 6);
            Wednesday = IsOne(days.Value, 5);
            Thursday = IsOne(days.Value, 4);
            Friday = IsOne(days.Value, 3);
            Saturday = IsOne(days.Value, 2);
            Sunday = IsOne(days.Value, 1);
        }

        /// <summary>
        /// 判断指定位是否为1
        /// </summary>
        private bool IsOne(int ulongNum, int pos)
        {
            // Shifts the wanted bit into the lowest place and masks it: for 65 and pos 7, 65 >> 6
            // is 1 and 1 & 1 is 1, so true; for pos 6, 65 >> 5 is 2 and 2 & 1 is 0, so false.
            return ((ulongNum >> (pos - 1)) & 1) == 1;
        }

        /// <summary>
        /// False after Init, true after InitEventMain; ExecSave uses it to choose between building
        /// fresh records and reusing loaded ones, and to pick the wording of its messages.
        /// </summary>
        private bool isEdit;

        /// <summary>
        /// 是否全选
        /// </summary>
        private bool IsAllChecked;


        /// <summary>
        /// Each get returns a new command; its can-execute check always returns true.
        /// </summary>
        public DelegateCommand<object> SelectAllCommand
        {
            get { return new DelegateCommand<object>(ExecSelectAll, CanExecSelectAll); }
        }

        private void ExecSelectAll(object o)
        {
            // The command parameter must be a boxed bool; any other type makes this cast throw.
            bool isSelected = (bool)o;
            SelectAll(isSelected);
        }

        private void SelectAll(bool isSelected)
        {
            // Only the IsCheck flags change; pattern and value on each row are kept, so unticking
            // and ticking again restores the earlier settings.
            foreach (RoomType type in ExchRoomTypeList)
            {
                type.IsCheck = isSelected;
            }
        }

        private bool CanExecSelectAll(object o)
        {
            return true;
        }

        /// <summary>
        /// Starts as an empty object for a new event; for an edit InitEventMain replaces it with
        /// the loaded event, and ExecSave writes into whichever object is current before sending
        /// it.
        /// </summary>
        private THEventMain _EventMain = new THEventMain();

        /// <summary>
        /// 活动主档对象
        /// </summary>
        public THEventMain EventMain
        {
            get
            {
                return _EventMain;
            }
            set
            {
                _EventMain = value;
                RaisePropertyChanged("EventMain");
            }
        }

        private string _EventName;

        /// <summary>
        /// 活动名称
        /// </summary>
        public string EventName
        {
            get
            {
                return _EventName;
            }
            set
            {
                _EventName = value;
                RaisePropertyChanged("EventName");
            }
        }

        private ObservableCollection<MarketingCustomerModel> _CustomerList = new ObservableCollection<MarketingCustomerModel>();

        /// <summary>
        /// 消费群列表
        /// </summary>
        public ObservableCollection<MarketingCustomerModel> CustomerList
        {
            get
            {
                return _CustomerList;
            }
            set
            {
                _CustomerList = value;
                RaisePropertyChanged("CustomerList");
            }
        }

        private int _EventTarget;

        /// <summary>
        /// 活动对象（1：会员类型 2：协议单位 3：媒体）
        /// </summary>
        public int EventTarget
        {
            get
            {
                return _EventTarget;
            }
            set
            {
                _EventTarget = value;
                RaisePropertyChanged("EventTarget");
            }
        }

        private Visibility _SelectedCustomVisibility = Visibility.Collapsed;

        /// <summary>
        /// 选择客户可见性
        /// </summary>
        public Visibility SelectedCustomVisibility
        {
            get
            {
                return _SelectedCustomVisibility;
            }
            set
            {
                _SelectedCustomVisibility = value;
                RaisePropertyChanged("SelectedCustomVisibility");
            }
        }

        /// <summary>
        /// Stamped as _check_in_type onto each price record ExecSave creates; records loaded for an
        /// edit keep their own value.
        /// </summary>
        private int checkintype = 1;
        /// <summary>
        /// checkintype
        /// </summary>
        public int Checkintype
        {
            get 
            { 
                return checkintype; 
            }
            set 
            { 
                checkintype = value;
                RaisePropertyChanged("Checkintype");
            }
        }

        private bool _IsEventEnable = true;

        public bool IsEventEnable
        {
            get
            {
                return _IsEventEnable;
            }
            set
            {
                _IsEventEnable = value;
                RaisePropertyChanged("IsEventEnable");
            }
        }

        /// <summary>
        /// ExecSave sets this false at its start and back to true on each of its early returns and
        /// on a failed or throwing save call, so it stays false only after a successful save.
        /// </summary>
        private bool _IsBtnSaveEnable = true;

        public bool IsBtnSaveEnable
        {
            get
            {
                return _IsBtnSaveEnable;
            }
            set
            {
                _IsBtnSaveEnable = value;
                RaisePropertyChanged("IsBtnSaveEnable");
            }
        }

        private DateTime? _TimeStart = DateTime.Now;

        public DateTime? TimeStart
        {
            get
            {
                return _TimeStart;
            }
            set
            {
                _TimeStart = value;
                RaisePropertyChanged("TimeStart");
            }
        }

        /// <summary>
        /// Copied to _start_date, as is EventEndTime to _end_date, at save without any check in
        /// DataVerify.
        /// </summary>
        private DateTime? _EventStartTime;

        public DateTime? EventStartTime
        {
            get
            {
                return _EventStartTime;
            }
            set
            {
                _EventStartTime = value;
                RaisePropertyChanged("EventStartTime");
            }
        }

        private DateTime? _EventEndTime;

        public DateTime? EventEndTime
        {
            get
            {
                return _EventEndTime;
            }
            set
            {
                _EventEndTime = value;
                RaisePropertyChanged("EventEndTime");
            }
        }

        private bool _Sunday;

        public bool Sunday
        {
            get
            {
                return _Sunday;
            }
            set
            {
                _Sunday = value;
                RaisePropertyChanged("Sunday");
            }
        }

        private bool _Monday;

        public bool Monday
        {
            get
            {
                return _Monday;
            }
            set
            {
                _Monday = value;
                RaisePropertyChanged("Monday");
            }
        }

        private bool _Tuesday;

        public bool Tuesday
        {
            get
            {
                return _Tuesday;
            }
            set
            {
                _Tuesday = value;
                RaisePropertyChanged("Tuesday");
            }
        }

        private bool _Wednesday;

        public bool Wednesday
        {
            get
            {
                return _Wednesday;
            }
            set
            {
                _Wednesday = value;
                RaisePropertyChanged("Wednesday");
            }
        }

        private bool _Thursday;

        public bool Thursday
        {
            get
            {
                return _Thursday;
            }
            set
            {
                _Thursday = value;
                RaisePropertyChanged("Thursday");
            }
        }

        private bool _Friday;

        public bool Friday
        {
            get
            {
                return _Friday;
            }
            set
            {
                _Friday = value;
                RaisePropertyChanged("Friday");
            }
        }

        private bool _Saturday;

        public bool Saturday
        {
            get
            {
                return _Saturday;
            }
            set
            {
                _Saturday = value;
                RaisePropertyChanged("Saturday");
            }
        }

        /// <summary>
        /// One row per room type from Init; IsCheck, SelectEventPattern and ValuePrice on each row
        /// carry the user's price choices into ExecSave.
        /// </summary>
        private ObservableCollection<RoomType> _ExchRoomTypeList = new ObservableCollection<RoomType>();

        /// <summary>
        /// 兑换房型列表
        /// </summary>
        public ObservableCollection<RoomType> ExchRoomTypeList
        {
            get
            {
                return _ExchRoomTypeList;
            }
            set
            {
                _ExchRoomTypeList = value;
                RaisePropertyChanged("ExchRoomTypeList");
            }
        }

        /// <summary>
        /// 保存事件
        /// </summary>
        public Microsoft.Practices.Prism.Commands.DelegateCommand SaveCommand
        {
            get
            {
                return new Microsoft.Practices.Prism.Commands.DelegateCommand(ExecSave, CanExecSave);
            }
        }

        /// <summary>
        /// 执行方法
        /// </summary>
        private void ExecSave()
        {
            // Steps run in order: validate, copy header fields, build targets and prices, check
            // both are non-empty, then call the service.
            IsBtnSaveEnable = false;
            bool IsVerify = DataVerify();
            if (!IsVerify)
            {
                IsBtnSaveEnable = true;
                return;
            }

            EventMain._event_name = EventName;
            // The event type is fixed to the string "2" for every event this view model saves.
            EventMain._event_type = 2.ToString();
            EventMain._start_date = EventStartTime;
            EventMain._end_date = EventEndTime;
            EventMain._is_enable = IsEventEnable == true ? (short)1 : (short)0;
            // Weekdays are packed into a mask here; for example, only Monday and Sunday ticked
            // gives 65.
            EventMain._valid_days = ComputeValidDays(Monday, Tuesday, Wednesday, Thursday, Friday, Saturday, Sunday);

            // New event: every target and price record is freshly created.
            if (!isEdit)
            {
                //两种情况 活动对象为空时只有房型 发房间
                List<THEventTarget> thEventTargetList = new List<THEventTarget>();

                // The four 全部 types need one target with a null code; every other type gets one
                // target per listed customer, and an empty list leaves the array empty so the
                // count check below stops the save.
                if (EventTarget == (int)EventTargetEnum.全部会员 || EventTarget == (int)EventTargetEnum.全部单位 || EventTarget == (int)EventTargetEnum.全部中介 || EventTarget == (int)EventTargetEnum.全部客户)
                {
                    thEventTargetList.Add(new THEventTarget()
                    {
                        _target_type = (short)EventTarget,
                        _target_code = null
                    });
                }
                else
                {
                    foreach (MarketingCustomerModel item in CustomerList)
                    {
                        thEventTargetList.Add(new THEventTarget()
                        {
                            _target_type = (short)EventTarget,
                            _target_code = item.CustomerCode
                        });
                    }
                }

                EventMain.htEventTarget = thEventTargetList.ToArray();

                List<THEventRoomPrice> thEventRoomPriceList = new List<THEventRoomPrice>();

                // Only ticked rows produce price records, each carrying the row's pattern id, its
                // value converted to float, and the current Checkintype.
                foreach (RoomType type in ExchRoomTypeList)
                {
                    if (type.IsCheck)
                    {
                        thEventRoomPriceList.Add(new THEventRoomPrice()
                        {
                            _room_type_code = type.Trroomtype._room_type_code,
                            _event_pattern = type.SelectEventPattern.Event_pattern_id,
                            _value = Convert.ToSingle(type.ValuePrice),
                            _check_in_type = (short)Checkintype
                        });
                    }
                }

                EventMain.thEventRoomPrice = thEventRoomPriceList.ToArray();
            }
            else
            {
                // Edit: existing records are reused where they match, so the service receives the
                // stored objects with whatever identifiers they already carry.
                List<THEventTarget> thEventTargetList = new List<THEventTarget>();

                if (EventTarget == (int)EventTargetEnum.全部会员 || EventTarget == (int)EventTargetEnum.全部单位 || EventTarget == (int)EventTargetEnum.全部中介 || EventTarget == (int)EventTargetEnum.全部客户)
                {
                    // If the type is unchanged the stored first target is kept as is; otherwise a
                    // new null-code target replaces the whole array.
                    if (EventMain.htEventTarget[0]._target_type == EventTarget)
                    {
                        thEventTargetList.Add(EventMain.htEventTarget[0]);
                    }
                    else
                    {
                        thEventTargetList.Add(new THEventTarget()
                        {
                            _target_type = (short)EventTarget,
                            _target_code = null
                        });
                    }
                    EventMain.htEventTarget = thEventTargetList.ToArray();
                }
                else if (CustomerList.Count > 0)
                {
                    // Each listed customer is matched to a stored target by code; matches are
                    // reused and new codes get new targets. Stored targets whose customer was
                    // removed from the list are left out of the new array.
                    foreach (MarketingCustomerModel item in CustomerList)
                    {
                        THEventTarget htEventTarget = EventMain.htEventTarget.FirstOrDefault(x => x._target_code == item.CustomerCode);
                        if (htEventTarget == null)
                        {
                            thEventTargetList.Add(new THEventTarget()
                            {
                                _target_type = (short)EventTarget,
                                _target_code = item.CustomerCode,
                            });
                        }
                        else
                        {
                            thEventTargetList.Add(htEventTarget);
                        }
                    }

                    EventMain.htEventTarget = thEventTargetList.ToArray();
                }
                else
                {
                    // Unlike the new-event path, an empty customer list is rejected here with its
                    // own message before prices are built.
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "请选择活动客户！" });
                    IsBtnSaveEnable = true;
                    return;
                }

                List<THEventRoomPrice> thEventRoomPriceList = new List<THEventRoomPrice>();

                foreach (RoomType type in ExchRoomTypeList)
                {
                    if (type.IsCheck)
                    {
                        // A row that came from the stored event updates its record in place,
                        // changing only value and pattern; room type code and _check_in_type stay
                        // as loaded. Rows ticked during the edit get new records as in the
                        // new-event path.
                        if (type.THEventRoomPrice != null)
                        {
                            type.THEventRoomPrice._value = Convert.ToSingle(type.ValuePrice);
                            type.THEventRoomPrice._event_pattern = type.SelectEventPattern.Event_pattern_id;
                            thEventRoomPriceList.Add(type.THEventRoomPrice);
                        }
                        else
                        {
                            thEventRoomPriceList.Add(new THEventRoomPrice()
                            {
                                _room_type_code = type.Trroomtype._room_type_code,
                                _event_pattern = type.SelectEventPattern.Event_pattern_id,
                                _value = Convert.ToSingle(type.ValuePrice),
                                _check_in_type = (short)Checkintype
                            });
                        }
                    }
                }

                // Stored prices for rows that are now unticked are not in this array.
                EventMain.thEventRoomPrice = thEventRoomPriceList.ToArray();
            }

            try
            {
                // Both arrays must be non-empty before the service is called.
                if (EventMain.htEventTarget.Count() == 0 || EventMain.thEventRoomPrice.Count() == 0)
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = " 请选择活动客户或活动房型" });
                    IsBtnSaveEnable = true;
                    return;
                }

                // The service reports success as a bool; false and a thrown exception both keep
                // Save re-enabled, with different messages.
                bool flag = Model.ServiceConnect.HotelConnect.SaveTHEventMainByRoomPice(EventMain);
                if (flag)
                {
                    string strMessage;
                    if (isEdit)
                    {
                        strMessage = "修改成功";
                    }
                    else
                    {
                        strMessage = "保存成功";
                    }

                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = strMessage });
                    // Sends the string only to recipients registered for the AddRoomPriceActivity
                    // type; ExecCancel sends the same message.
                    Messenger.Default.Send<string, MarketingManagement.ChildWindow.AddRoomPriceActivity>("CloseAddRoomPriceActivity");
                }
                else
                {
                    IsBtnSaveEnable = true;
                    string strMessage;
                    if (isEdit)
                    {
                        strMessage = "修改失败";
                    }
                    else
                    {
                        strMessage = "保存失败";
                    }
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = strMessage });
                }
            }
            catch (Exception e)
            {
                IsBtnSaveEnable = true;
                // Logs the exception with its message before the user is told.
                log.Error(e.Message, e);
                string strMessage;
                if (isEdit)
                {
                    strMessage = "修改异常";
                }
                else
                {
                    strMessage = "保存异常";
                }

                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = strMessage });
            }
        }

        /// <summary>
        /// Builds a seven-character binary string with Monday first and Sunday last, then parses it
        /// in base 2. Example: Monday, Wednesday and Sunday ticked give "1010001", which is 81; all
        /// seven give 127, so the result always fits a byte and is never null.
        /// </summary>
        private short? ComputeValidDays(bool Monday, bool Tuesday, bool Wednesday, bool Thursday, bool Friday, bool Saturday, bool Sunday)
        {
            ///传进来的参数用Byte类型来保存

            string week = StrWeek(Monday) + StrWeek(Tuesday) + StrWeek(Wednesday) + StrWeek(Thursday) + StrWeek(Friday) + StrWeek(Saturday) + StrWeek(Sunday);
            // Convert.ToByte with base 2 reads the string as binary; the byte is then widened to
            // short?.
            return Convert.ToByte(week, 2);
        }

        /// <summary>
        /// 获取有效星期的字符
        /// </summary>
        /// <param name="week"></param>
        /// <returns></returns>
        private string StrWeek(bool week)
        {
            // Maps one checkbox to its digit in that string: true gives "1", false gives "0".
            if (!week)
            {
                return "0";
            }
            return "1";
        }

        /// <summary>
        /// 数据验证
        /// </summary>
        /// <returns></returns>
        private bool DataVerify()
        {
            // Every check runs even after a failure, so one save attempt can show several
            // messages; the result is false if any check failed.
            bool flag = true;

            //验证活动名称
            if (string.IsNullOrWhiteSpace(EventName))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "活动名称不能为空" });
                flag = false;
            }

            //验证星期
            if (!Sunday && !Monday && !Tuesday && !Wednesday && !Thursday && !Friday && !Saturday)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "至少选择一个有效星期" });
                flag = false;
            }

            //验证振房型是否被选择
            int roomTypeCheckCount = 0;

            // Only whether any row is ticked matters; the loop stops at the first ticked row, so
            // the count never passes 1.
            foreach (RoomType type in ExchRoomTypeList)
            {
                if (type.IsCheck)
                {
                    roomTypeCheckCount++;
                    break;
                }
            }

            if (roomTypeCheckCount == 0)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "至少选择一个房型" });
                flag = false;
            }

            //验证折扣率
            foreach (RoomType type in ExchRoomTypeList)
            {
                if (type.IsCheck)
                {
                    //折扣率价格
                    if (type.SelectEventPattern.Event_pattern_id == 2)
                    {
                        // Only pattern id 2 has a range limit, inclusive at both ends: 0.85 or 1
                        // pass, 1.2 or -0.1 fail. The loop stops at the first bad row, so one
                        // message is shown however many rows fail, and values for the other
                        // patterns are not checked.
                        if (type.ValuePrice < 0 || type.ValuePrice > 1)
                        {
                            CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "折扣率只能为0-1之间" });
                            flag = false;
                            break;
                        }
                    }
                }
            }

            return flag;
        }

        private bool CanExecSave()
        {
            return true;
        }

        /// <summary>
        /// 取消按钮
        /// </summary>
        public DelegateCommand CancelCommand
        {
            get
            {
                return new DelegateCommand(ExecCancel, CanExecCancel);
            }
        }

        private void ExecCancel()
        {
            // Sends the same string message as a successful save, without saving anything.
            Messenger.Default.Send<string, MarketingManagement.ChildWindow.AddRoomPriceActivity>("CloseAddRoomPriceActivity");
        }

        private bool CanExecCancel()
        {
            return true;
        }

        public DelegateCommand<object> CloseCommand
        {
            get
            {
                return new DelegateCommand<object>(ExecCloseCommand, CanExecCloseCommand);
            }
        }

        private bool CanExecCloseCommand(object obj)
        {
            return true;
        }

        /// <summary>
        /// 移除消费群
        /// </summary>
        /// 
        /// <param name="obj"></param>
        private void ExecCloseCommand(object obj)
        {
            // The parameter is read as a customer code through ToString. Only the first entry with
            // that code is removed; if none matches, FirstOrDefault yields null and the list is
            // left unchanged.
            string customCode = obj.ToString();

            MarketingCustomerModel custom = CustomerList.FirstOrDefault(x => x.CustomerCode == customCode);

            CustomerList.Remove(custom);
        }

        public DelegateCommand SelectEventTargetCommand
        {
            get
            {
                return new DelegateCommand(ExecSelectEventTarget, CanExecSelectEventTarget);
            }
        }

        private void ExecSelectEventTarget()
        {
            // Choosing a 指定 type empties the list, so customers picked for another type never mix
            // in. Choosing a 全部 type only hides the list, which ExecSave ignores for those types.
            if (EventTarget == (int)EventTargetEnum.指定会员 || EventTarget == (int)EventTargetEnum.指定单位 || EventTarget == (int)EventTargetEnum.指定中介)
            {
                SelectedCustomVisibility = Visibility.Visible;
                //改变活动对象时清除集合
                CustomerList.Clear();
            }
            else
            {
                SelectedCustomVisibility = Visibility.Collapsed;
            }
        }

        private bool CanExecSelectEventTarget()
        {
            return true;
        }

        public DelegateCommand SelectCustomerCommand
        {
            get
            {
                return new DelegateCommand(ExecSelectCustomer, CanExecSelectCustomer);
            }
        }

        /// <summary>
        /// Opens the shared customer picker modally, owned by the main window, restricted to the
        /// current EventTarget and allowing multiple selection; ShowDialog blocks until it closes.
        /// </summary>
        private void ExecSelectCustomer()
        {
            //客户类型，类型先不写业务名称。防止以后添加类型
            Common.CommonView.SelectCustomer selectCustomer = new Common.CommonView.SelectCustomer(new GuestState()
            {
                State = EventTarget,
                SelectionMode = SelectionMode.Extended,
                StateList = { 
                    EventTarget
                }
            });
            selectCustomer.Owner = Application.Current.MainWindow;
            selectCustomer.ShowDialog();

            if ((selectCustomer != null) && (selectCustomer._Customer != null))
            {
                // Selected customers are added only if their code is not already listed, so
                // repeated picks do not duplicate rows. New rows get no Id, which ExecSave does
                // not read because it matches by code.
                foreach (CheckInCustomer item in selectCustomer._Customer)
                {
                    MarketingCustomerModel c = this.CustomerList.FirstOrDefault(x => x.CustomerCode == item.CustomerCode);
                    if (c == null)
                    {
                        // Enum.Parse accepts either a member name or a numeric string and throws
                        // if neither matches CustomerTypeEnum; ToString then stores the member
                        // name.
                        this.CustomerList.Add(new MarketingCustomerModel()
                        {
                            CustomerCode = item.CustomerCode,
                            CustormerName = item.CustormerName,
                            CustomerType = ((CustomerTypeEnum)Enum.Parse(typeof(CustomerTypeEnum), item.CustomerType)).ToString()
                        });
                    }
                }
            }
        }

        private bool CanExecSelectCustomer()
        {
            return true;
        }
    }
}
