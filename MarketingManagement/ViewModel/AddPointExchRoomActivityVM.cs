/*
 * View model for a window that creates or edits an event in which members exchange points for a
 * room type. Both constructors call Init, which loads the room types and sets the defaults. The
 * constructor that takes a CTHEventMain then copies an existing event into the bound properties
 * and switches to edit mode. ExecSave validates the form, writes the properties back into
 * EventMain and builds its target and point-exchange-room arrays, either fresh or by reusing
 * loaded entries. It then sends EventMain through HotelConnect and closes the window through the
 * Messenger. Valid weekdays are stored as a 7-bit mask with Monday in the highest bit and Sunday
 * in the lowest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Common;
using MarketingManagement.MarketingModel;
using Microsoft.Practices.Prism.Commands;
using Model.RoomService;
using Common.Event;
using log4net;
using Common.ViewModelBase;
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight.Messaging;
using Model.UserModels;
using Model.UserService;
using Model.ServiceConnect;
using Model.HotelService;

namespace MarketingManagement.ViewModel
{
    public class AddPointExchRoomActivityVM : Common.ViewModelBase.BaseViewModel
    {
        /// <summary>
        /// Set to true only by the constructor that loads an existing event. ExecSave uses it to
        /// choose between building new target and exchange entries and reusing the loaded ones, and
        /// to pick the wording of its result messages.
        /// </summary>
        private bool isEdit;
        
        public AddPointExchRoomActivityVM()
        {
            Init();
        }

        /// <summary>
        /// Init must run before InitEventMain, because InitEventMain looks up the event's room type
        /// in ExchRoomTypeList. isEdit becomes true even when InitEventMain stops early.
        /// </summary>
        public AddPointExchRoomActivityVM(CTHEventMain _eventMain)
        {
            Init();
            InitEventMain(_eventMain.EventMain);
            isEdit = true;
        }

        /// <summary>
        /// Indexes element 0 of both htEventPointExchRoom and htEventTarget, so the loaded event
        /// needs at least one of each. EventMain is replaced before the room type check. If that
        /// check fails, the method returns, and points, targets, dates, enable state and weekdays
        /// keep their Init defaults.
        /// </summary>
        private void InitEventMain(THEventMain _eventMain)
        {
            EventMain = _eventMain;

            EventName = EventMain._event_name;
            // Only the first exchange-room entry is used to find the room type, matched by room
            // type code.
            var RemainRoom = ExchRoomTypeList.FirstOrDefault(x => x._room_type_code ==
                EventMain.htEventPointExchRoom[0]._room_type_code);
            if (RemainRoom == null)
            {
                CustomShowMessage.ShowMessage(null, new Common.Event.EventHandlerArgs()
                {
                    Message = "不存在活动中指定的房型"
                });
                return;
            }
            SelectedExchRoomType = RemainRoom;
            NeedPoints = EventMain.htEventPointExchRoom[0]._need_points.Value;

            // The target type of the first target entry decides whether the specific-member list
            // is loaded and shown.
            EventTarget = EventMain.htEventTarget[0]._target_type.Value;
            if (EventTarget == (int)EventTargetEnum.指定会员)
            {
                // Member types are fetched once and used to resolve each target code to a display
                // name. A code with no matching type gets a null name.
                var role = UserConnect.SearchUMemberType(new TUMemberType());
                SelectedCustomVisibility = Visibility.Visible;
                foreach (var item in EventMain.htEventTarget)
                {
                    var name = role.Where(x => x._type_code == item._target_code).Select(x => x._type_name).FirstOrDefault();
                    // The target's _id is copied into Id, so ExecSave can recognize this entry
                    // later and put the original THEventTarget back instead of creating a new one.
                    CustomerList.Add(new MarketingCustomerModel() 
                    { 
                        Id = item._id,
                        CustomerType = ((short)item._target_type).ToString(),
                        CustomerCode = item._target_code,
                        CustormerName = name
                    });
                }
            }
            else
            {
                SelectedCustomVisibility = Visibility.Collapsed;
            }

            EventStartTime = EventMain._start_date;
            EventEndTime = EventMain._end_date;
            // A null flag is treated as disabled, and only the value 1 counts as enabled.
            IsEventEnable = EventMain._is_enable == null ? false : (EventMain._is_enable == 1 ? true : false);
            AssignValidDays(EventMain._valid_days);
        }

        /// <summary>
        /// Spreads the stored mask over the seven day flags. Null counts as 0, so all days are
        /// cleared. An out-of-range value only shows a warning, and the flags are still set from
        /// its low bits. Example: 65 (binary 1000001) sets Monday through bit 7 and Sunday through
        /// bit 1, and clears all other days.
        /// </summary>
        private void AssignValidDays(short? days)
        {
            if (days == null)
            {
                days = 0;
            }
            if (days < 0 || days > 127)
            {
                CustomShowMessage.ShowMessage(null, new Common.Event.EventHandlerArgs()
                {
                    Message = " 有效星期数超出范围"
                });
            }

            Monday = IsOne(days.Value, 7);
            Tuesday = IsOne(days.Value, 6);
            Wednesday = IsOne(days.Value, 5);
            Thursday = IsOne(days.Value, 4);
            Friday = IsOne(days.Value, 3);
            Saturday = IsOne(days.Value, 2);
            Sunday = IsOne(days.Value, 1);
        }

        /// <summary>
        /// Returns whether the bit at 1-based position pos is set, with position 1 being the least
        /// significant bit. Example: IsOne(5, 3) shifts 5 right by 2 to get 1, so the result is
        /// true.
        /// </summary>
        private bool IsOne(int ulongNum, int pos)
        {
            return ((ulongNum >> (pos - 1)) & 1) == 1 ? true : false;
        }

        /// <summary>
        /// Resets the form to new-event defaults: enabled, all members as target, and the member
        /// list hidden. It also fills ExchRoomTypeList from RoomConnect. When the search returns
        /// null or nothing, the selection stays null and DataVerify later rejects the save.
        /// </summary>
        private void Init()
        {
            isEdit = false;
            IsEventEnable = true;
            EventTarget = (int)EventTargetEnum.全部会员;
            SelectedCustomVisibility = Visibility.Collapsed;
            var resultTRRoomType = RoomConnect.SearchRRoomType(new TRRoomType());
            if (resultTRRoomType != null)
            {
                foreach (var item in resultTRRoomType)
                {
                    ExchRoomTypeList.Add(item);
                }
            }
            if (ExchRoomTypeList.Count > 0)
            {
                SelectedExchRoomType = ExchRoomTypeList[0];
            }
        }

        #region Proptery

        private ILog log = LogManager.GetLogger(typeof(AddPointExchRoomActivityVM));

        /// <summary>
        /// Holds the event being edited, or a fresh THEventMain for a new one. ExecSave writes into
        /// it and passes it to HotelConnect.
        /// </summary>
        private THEventMain _EventMain = new THEventMain();
        public THEventMain EventMain
        {
            get { return _EventMain; }
            set { _EventMain = value; RaisePropertyChanged("EventMain"); }
        }
        
        private ObservableCollection<TRRoomType> _ExchRoomTypeList = new ObservableCollection<TRRoomType>();
        public ObservableCollection<TRRoomType> ExchRoomTypeList
        {
            get { return _ExchRoomTypeList; }
            set { _ExchRoomTypeList = value; RaisePropertyChanged("ExchRoomTypeList"); }
        }

        private TRRoomType _SelectedExchRoomType;
        public TRRoomType SelectedExchRoomType
        {
            get { return _SelectedExchRoomType; }
            set { _SelectedExchRoomType = value; RaisePropertyChanged("SelectedExchRoomType"); }
        }
        

        private string _EventName;
        public string EventName
        {
            get { return _EventName; }
            set { _EventName = value; RaisePropertyChanged("EventName"); }
        }

        private bool _IsEventEnable = true;
        public bool IsEventEnable
        {
            get { return _IsEventEnable; }
            set { _IsEventEnable = value; RaisePropertyChanged("IsEventEnable"); }
        }

        private ObservableCollection<MarketingCustomerModel> _CustomerList = new ObservableCollection<MarketingCustomerModel>();
        public ObservableCollection<MarketingCustomerModel> CustomerList
        {
            get { return _CustomerList; }
            set { _CustomerList = value; RaisePropertyChanged("CustomerList"); }
        }

        private int _EventTarget;
        public int EventTarget
        {
            get { return _EventTarget; }
            set { _EventTarget = value; RaisePropertyChanged("EventTarget"); }
        }

        private int _NeedPoints;
        public int NeedPoints { get { return _NeedPoints; } set { _NeedPoints = value; RaisePropertyChanged("NeedPoints"); } }

        private DateTime? _TimeStart = DateTime.Now;
        public DateTime? TimeStart { get { return _TimeStart; } set { _TimeStart = value; RaisePropertyChanged("TimeStart"); } }

        private DateTime? _EventStartTime;
        public DateTime? EventStartTime { get { return _EventStartTime; } set { _EventStartTime = value; RaisePropertyChanged("EventStartTime"); } }
        private DateTime? _EventEndTime;
        public DateTime? EventEndTime { get { return _EventEndTime; } set { _EventEndTime = value; RaisePropertyChanged("EventEndTime"); } }
        private bool _Sunday;
        public bool Sunday { get { return _Sunday; } set { _Sunday = value; RaisePropertyChanged("Sunday"); } }
        private bool _Monday;
        public bool Monday { get { return _Monday; } set { _Monday = value; RaisePropertyChanged("Monday"); } }
        private bool _Tuesday;
        public bool Tuesday { get { return _Tuesday; } set { _Tuesday = value; RaisePropertyChanged("Tuesday"); } }
        private bool _Wednesday;
        public bool Wednesday { get { return _Wednesday; } set { _Wednesday = value; RaisePropertyChanged("Wednesday"); } }
        private bool _Thursday;
        public bool Thursday { get { return _Thursday; } set { _Thursday = value; RaisePropertyChanged("Thursday"); } }
        private bool _Friday;
        public bool Friday { get { return _Friday; } set { _Friday = value; RaisePropertyChanged("Friday"); } }
        private bool _Saturday;
        public bool Saturday { get { return _Saturday; } set { _Saturday = value; RaisePropertyChanged("Saturday"); } }

        /// <summary>
        /// Shows the selected-member list. It is kept in line with EventTarget by InitEventMain and
        /// ExecSelectEventTarget.
        /// </summary>
        private Visibility _SelectedCustomVisibility= Visibility.Collapsed;
        public Visibility SelectedCustomVisibility { get { return _SelectedCustomVisibility; } set { _SelectedCustomVisibility = value; RaisePropertyChanged("SelectedCustomVisibility"); } }  
        #endregion

        /// <summary>
        /// Each read of a command property builds a new DelegateCommand around the same handler
        /// methods. The same holds for the commands below.
        /// </summary>
        public DelegateCommand<object> CloseCustomerCommand
        {
            get
            {
                return new DelegateCommand<object>(ExecCloseCustomer, CanExecCloseCustomer);
            }
        }
        /// <summary>
        /// The parameter is a customer code. Only the first CustomerList entry whose code equals
        /// its string form is removed.
        /// </summary>
        private void ExecCloseCustomer(object oo)
        {
            var customCode = oo.ToString();
            var closeCustomer = CustomerList.FirstOrDefault(x => x.CustomerCode == customCode);
            CustomerList.Remove(closeCustomer);
        }
        private bool CanExecCloseCustomer(object oo)
        {
            return true;
        }

        public DelegateCommand SelectEventTargetCommand
        {
            get
            {
                return new DelegateCommand(ExecSelectEventTarget, CanExecSelectEventTarget);
            }
        }
        /// <summary>
        /// Every target other than all members shows the member list, so a later save takes its
        /// targets from CustomerList.
        /// </summary>
        private void ExecSelectEventTarget()
        {
            if (EventTarget == (int)EventTargetEnum.全部会员)
            {
                SelectedCustomVisibility = Visibility.Collapsed;
            }
            else
            {
                SelectedCustomVisibility = Visibility.Visible;
            }
        }
        private bool CanExecSelectEventTarget()
        {
            return true;
        }

        public DelegateCommand SaveCommand
        {
            get
            {
                return new DelegateCommand(ExecSave, CanExecSave);
            }
        }

        /// <summary>
        /// Cleared after a successful save so that any later invocation returns at once, while the
        /// window is being closed.
        /// </summary>
        private bool isSave = true;
        /// <summary>
        /// Runs in this order: guard, DataVerify, copy the scalar fields into EventMain, rebuild
        /// the child arrays, check that they are not empty, then call the service. The service is
        /// not called when any step before it fails.
        /// </summary>
        private void ExecSave()
        {
            if (!isSave)
            {
                return;
            }

            bool isSaveOk = DataVerify();
            if (!isSaveOk)
            {
                return;
            }

            EventMain._event_name = EventName;
            // The event type is always written as the string "1".
            EventMain._event_type = 1.ToString();
            EventMain._start_date = EventStartTime;
            EventMain._end_date = EventEndTime;
            EventMain._is_enable = IsEventEnable ? (short)1 : (short)0;
            // Example: with only Monday and Sunday checked, the mask is binary 1000001, which is
            // 65. AssignValidDays reads this back into the same two days.
            EventMain._valid_days = ComputeValidDays(Monday, Tuesday,Wednesday, Thursday, Friday, Saturday, Sunday);

            // A new event gets fresh entries. All members becomes a single target with a null
            // code. Otherwise there is one target per listed customer, and an empty CustomerList
            // gives an empty array that the check below rejects.
            if (!isEdit)
            {
                //目标
                List<THEventTarget> EventTargetList = new List<THEventTarget>();
                if (EventTarget == (int)EventTargetEnum.全部会员)
                {
                    EventTargetList.Add(new THEventTarget()
                    {
                        _target_type = (short)EventTarget,
                        _target_code = null
                    });
                }
                else
                {
                    foreach (var item in CustomerList)
                    {
                        EventTargetList.Add(new THEventTarget()
                        {
                            _target_type = (short)EventTarget,
                            _target_code = item.CustomerCode
                        });
                    }
                }
                EventMain.htEventTarget = EventTargetList.ToArray();

                // Exactly one exchange entry is built, from NeedPoints and the selected room type
                // code, with check-in type 1.
                List<THEventPointExchRoom> EventPointExchRoomList = new List<THEventPointExchRoom>();
                EventPointExchRoomList.Add(new THEventPointExchRoom()
                {
                    _need_points = NeedPoints,
                    _room_type_code = SelectedExchRoomType._room_type_code,
                    _check_in_type = (short)1
                });
                EventMain.htEventPointExchRoom = EventPointExchRoomList.ToArray();

            }
            else
            {
                //目标
                List<THEventTarget> EventTargetList = new List<THEventTarget>();
                if (EventTarget == (int)EventTargetEnum.全部会员)
                {
                    // On edit with all members selected, a first loaded target of type 4 is kept
                    // unchanged, together with its id. Any other first target is replaced by a new
                    // all-members entry with a null code.
                    if (EventMain.htEventTarget[0]._target_type == 4)
                    {
                        EventTargetList.Add(EventMain.htEventTarget[0]);
                    }
                    else
                    {
                        EventTargetList.Add(new THEventTarget()
                        {
                            _target_type = (short)EventTarget,
                            _target_code = null
                        });
                    }
                }
                else
                {
                    foreach (var item in CustomerList)
                    {
                        // A customer with a null Id was added through the selector after loading,
                        // so it becomes a new target. A customer with an Id is matched by _id to
                        // its loaded THEventTarget, which is put back as it was.
                        if (item.Id == null)
                        {
                            EventTargetList.Add(new THEventTarget()
                            {
                                _target_type = (short)EventTarget,
                                _target_code = item.CustomerCode
                            });

                        }
                        else
                        {
                            EventTargetList.Add(EventMain.htEventTarget.FirstOrDefault(x => x._id == item.Id));
                        }
                    }
                }
                EventMain.htEventTarget = EventTargetList.ToArray();
                
                List<THEventPointExchRoom> EventPointExchRoomList = new List<THEventPointExchRoom>();
                // The first loaded exchange entry is updated in place, keeping its id and check-in
                // type. The new array holds only this entry.
                var pointExchRoom = EventMain.htEventPointExchRoom[0];
                pointExchRoom._need_points = NeedPoints;
                pointExchRoom._room_type_code = SelectedExchRoomType._room_type_code;
                EventPointExchRoomList.Add(pointExchRoom);
                EventMain.htEventPointExchRoom = EventPointExchRoomList.ToArray();

            }

            {
                try
                {
                    // Guards the service call. An event must end up with at least one target and
                    // one exchange entry.
                    if (EventMain.htEventTarget.Count() == 0
                            || EventMain.htEventPointExchRoom.Count() == 0)
                    {
                        CustomShowMessage.ShowMessage(null, new Common.Event.EventHandlerArgs()
                        {
                            Message = " 活动对象或选择的房型数量不能小于1"
                        });
                        return;
                    }
                    // The same service method saves both new and edited events. A false result is
                    // reported as a failure, and the window stays open.
                    var x = HotelConnect.SaveTHEventMainByEventPoint(EventMain);
                    if (x)
                    {
                        string str = null;
                        if (isEdit)
                        {
                            str = "修改成功";
                        }
                        else
                        {
                            str = "保存成功";
                        }
                        CustomShowMessage.ShowMessage(null, new Common.Event.EventHandlerArgs()
                        {
                            Message = str
                        });

                        isSave = false;
                        // Sent only to recipients of type AddPointExchRoomActivity, which are
                        // expected to close the window in response.
                        Messenger.Default.Send<string, MarketingManagement.ChildWindow.AddPointExchRoomActivity>("CloseAddPointExchRoomActivity");
                    }
                    else
                    {
                        string str = null;
                        if (isEdit)
                        {
                            str = "修改失败";
                        }
                        else
                        {
                            str = "保存失败";
                        }
                        CustomShowMessage.ShowMessage(null, new Common.Event.EventHandlerArgs()
                        {
                            Message = str
                        });
                    }
                }
                catch (Exception ex)
                {
                    // On an exception the error is logged and a message is shown. isSave stays
                    // true, so the user can try again.
                    log.Error(ex.Message, ex);
                    string str = null;
                    if (isEdit)
                    {
                        str = "修改异常";
                    }
                    else
                    {
                        str = "保存异常";
                    }
                    CustomShowMessage.ShowMessage(null, new Common.Event.EventHandlerArgs()
                    {
                        Message = str
                    });
                }  
            }
        }

        /// <summary>
        /// Builds a seven-character binary string, Monday first and Sunday last, and parses it in
        /// base 2. The result is at most 127, which is all days checked, and the layout matches the
        /// bit positions read by AssignValidDays.
        /// </summary>
        private short? ComputeValidDays(bool Monday, bool Tuesday, bool Wednesday,bool Thursday, bool Friday, bool Saturday, bool Sunday)
        {
            string week = StrWeek(Monday) + StrWeek(Tuesday) + StrWeek(Wednesday) + StrWeek(Thursday) + StrWeek(Friday) + StrWeek(Saturday) + StrWeek(Sunday);
            return Convert.ToByte(week, 2); 
        }
        private string StrWeek(bool week)
        {
            if (!week)
            {
                return "0";
            }
            return "1";
        }
        /// <summary>
        /// Checks every rule and shows a separate message for each one that fails, rather than
        /// stopping at the first. Only the name, room type, points and weekdays are checked; dates
        /// and targets are not.
        /// </summary>
        private bool DataVerify()
        {
            bool flag = true;
            if (String.IsNullOrWhiteSpace(EventName))
            {
                CustomShowMessage.ShowMessage(null, new Common.Event.EventHandlerArgs()
                {
                    Message = "活动名称不能为空"
                });
                flag = false;
            }
            if (SelectedExchRoomType == null)
            {
                CustomShowMessage.ShowMessage(null, new Common.Event.EventHandlerArgs()
                {
                    Message = "兑换房型不能为空"
                });
                flag = false;
            }
            // Negative point values are rejected as well as zero.
            if (NeedPoints <= 0)
            {
                CustomShowMessage.ShowMessage(null, new Common.Event.EventHandlerArgs()
                {
                    Message = "所需积分不能为0"
                });
                flag = false;
            }
            if ((Sunday == false) && (Monday == false) && (Tuesday == false) && (Wednesday == false) 
                && (Thursday == false) && (Friday == false) && (Saturday == false))
            {
                CustomShowMessage.ShowMessage(null, new Common.Event.EventHandlerArgs()
                {
                    Message = "至少选择一个有效星期"
                });
                flag = false;
            }
            return flag;
        }
        private bool CanExecSave()
        {
            return true;
        }

        public DelegateCommand CancelCommand
        {
            get
            {
                return new DelegateCommand(ExecCancel, CanExecCancel);
            }
        }
        /// <summary>
        /// Sends the same close message as a successful save, without writing anything to
        /// EventMain.
        /// </summary>
        private void ExecCancel()
        {
            Messenger.Default.Send<string, MarketingManagement.ChildWindow.AddPointExchRoomActivity>("CloseAddPointExchRoomActivity");
        }
        private bool CanExecCancel()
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
        /// Opens the customer selector as a modal dialog, with multiple selection, for the current
        /// target type. Customers are added only when the target is specific members, and codes
        /// already in the list are skipped. The new entries have a null Id, so ExecSave treats them
        /// as new targets.
        /// </summary>
        private void ExecSelectCustomer()
        {
            GuestState Guest = new GuestState()
            {
                State = EventTarget,
                SelectionMode = SelectionMode.Extended,
                StateList = { EventTarget }
            };
            Common.CommonView.SelectCustomer win = new Common.CommonView.SelectCustomer(Guest);
            win.Owner = Application.Current.MainWindow;
            win.ShowDialog();

            if (win != null && EventTarget == (int)EventTargetEnum.指定会员 && win._Customer != null)
            {
                foreach (var item in win._Customer)
                {
                    var resultCustomer = CustomerList.FirstOrDefault(x => x.CustomerCode == item.CustomerCode);
                    if (resultCustomer == null)
                    {
                        // CustomerType takes the name of the member-type enum value here. Entries
                        // loaded by InitEventMain store the numeric target type as a string
                        // instead.
                        CustomerList.Add(new MarketingCustomerModel()
                        {
                            CustomerCode = item.CustomerCode,
                            CustormerName = item.CustormerName,
                            CustomerType = CustomerTypeEnum.会员类型.ToString()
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
