/*
 * Lets a member exchange points for room nights under an active event. The constructor sets the
 * arrival time to now, one day and one room, then loads the events valid for that date and the
 * member's type. DateChangCommand reruns that load when the date changes. ExentCommand copies the
 * chosen event's code, room type, title and point cost from the cached event rows, then queries
 * how many rooms can be booked. ConfirmCommand checks points, availability and the event, saves an
 * exchange log through HotelConnect, and on success sends a Close message keyed to
 * PointExchangRoom. CancleCommand sends the same message without saving.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Common;
using Common.Command;
using Common.Event;
using Common.Utils;
using Common.ViewModelBase;
using GalaSoft.MvvmLight.Messaging;
using MemberManagement.ChildWindow;
using Model.HotelService;
using Model.MemberService;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;
using Telerik.Windows.Controls;


namespace MemberManagement.ViewModel
{
    class PointExchangRoomVM:BaseViewModel
    {
        /// <summary>
        /// Raw event rows from the last GetEventExchInfo call, keyed by column name; _ExentCom
        /// looks events up here by name.
        /// </summary>
        private List<Dictionary<object, object>> EventInfoList;//活动信息列表
        /// <summary>
        /// Set by _ExentCom from the chosen event and written into the exchange log together with
        /// EventRoomType.
        /// </summary>
        private string EventCode;//活动号
        private string EventRoomType;
        /// <summary>
        /// Filled from the member's remaining points in the constructor; SavePointLog reads
        /// _remain_point directly.
        /// </summary>
        private int CanUsePoint;//可用积分

        #region 绑定事件命令
        private RelayCommand _DateChangCommand;
        /// <summary>
        /// 入住/预抵时间改变--业务逻辑方法
        /// </summary>
        public ICommand DateChangCommand
        {
            get { return _DateChangCommand ?? (_DateChangCommand = new RelayCommand(param => _DateChangCom())); }
        }
        private void _DateChangCom()
        {
            GetEventExchInfo();
        }

        private RelayCommand _ExentCommand;
        /// <summary>
        /// 选择活动 --业务逻辑方法
        /// </summary>
        public ICommand ExentCommand
        {
            get { return _ExentCommand ?? (_ExentCommand = new RelayCommand(param => _ExentCom())); }
        }
        private void _ExentCom()
        {
            // Every row whose event_name equals EventName is applied in turn, so with duplicate
            // names the last row wins; with no match the earlier event values stay.
            EventInfoList.Where(x => x["event_name"].ToString() == this.EventName).ToList().ForEach(x =>
            {
                EventCode = x["event_code"].ToString();
                EventRoomType = x["room_type_code"].ToString();
                this.RoomState = x["room_type_title"].ToString();
                this.NeedPoint = Convert.ToInt32(x["need_points"]);
            });

            // Availability covers BeginTime to BeginTime plus DayNum days for the user's hotel,
            // matched on RoomState, which holds the room type title, not the code. If no row
            // matches, CanDestineNum keeps its earlier value.
            DestineRoomState canRoomNum = Model.ServiceConnect.UserConnect.SelectDestineRoomState(this.BeginTime.Value, this.BeginTime.Value.AddDays(this.DayNum), null, ((THUser)Common.User.GetUser())._hotel_code).ToList().FirstOrDefault(x => x.Roomtype == this.RoomState);//查询可预定数
            if (canRoomNum != null)
            {
                this.CanDestineNum = canRoomNum.Canroomnum;
            }
        }

        private RelayCommand _ConfirmCommand;
        /// <summary>
        /// 确定 --业务逻辑方法
        /// </summary>
        public ICommand ConfirmCommand
        {
            get { return _ConfirmCommand ?? (_ConfirmCommand = new RelayCommand(param => _ConfirmCom())); }
        }
        private void _ConfirmCom()
        {
            var result = SavePointLog();
            if (result)
            {
                // The Close string goes to recipients registered with PointExchangRoom as the
                // token type, and only after a successful save.
                Messenger.Default.Send<string, PointExchangRoom>("Close");
            }
        }

        private RelayCommand _CancleCommand;
        /// <summary>
        /// 取消 --业务逻辑方法
        /// </summary>
        public ICommand CancleCommand
        {
            get { return _CancleCommand ?? (_CancleCommand = new RelayCommand(param => _CancleCom())); }
        }
        private void _CancleCom()
        {
            Messenger.Default.Send<string, PointExchangRoom>("Close");
        }


        #endregion

        private void GetEventExchInfo()
        {
            // EventList is rebuilt from scratch on each call, so the selected name is reset below
            // as well.
            EventList.Clear();
            //获取符合指定时间的活动
            int week = Convert.ToInt32(BeginTime.Value.Date.DayOfWeek);
            // DayOfWeek gives Sunday as 0; it becomes 7 so the days run from Monday as 1 to Sunday
            // as 7.
            if (week == 0) week = 7;
            // Asks for enabled events of type 1 aimed at the member's type (target type 4) at
            // BeginTime; the returned rows are filtered again locally below.
            Dictionary<object, object> objList = new Dictionary<object, object>(){
                    {"IsEnable",1},
                    {"EventType","1"},
                    {"Date",BeginTime},
                    {"TargetType",4},
                    {"TargetCode",this.MemAndGuest.TuMember._member_type}
                };
            List<Dictionary<object, object>> list = HotelConnect.QueryTHEventExchInfo(objList).ToList();
            // An event is dropped if BeginTime's date is before start_date or after end_date, or
            // if its weekday bit in valid_days is clear. The position is 8 - week, so Monday tests
            // bit 6 and Sunday bit 0. valid_days 65, binary 1000001, allows only Monday and
            // Sunday.
            var invalidEvents = list.Where(x => ((BeginTime.Value.Date < Convert.ToDateTime(x["start_date"]).Date) ||
                                     (Convert.ToDateTime(x["end_date"]).Date < BeginTime.Value.Date) ||
                                     (IsOne(Convert.ToInt32(x["valid_days"]), 8 - week).Equals(false)))).ToList();
            foreach (Dictionary<object, object> item in invalidEvents)
            {
                list.Remove(item);
            }
            EventInfoList = list;
            foreach (Dictionary<object, object> dic in EventInfoList)
            {
                EventList.Add(dic["event_name"].ToString());
            }
            // Preselects the first event name, or null when none is valid. This does not run
            // _ExentCom, so code, points and availability are set only when ExentCommand fires.
            EventName = EventList.FirstOrDefault();
        }

        /// <summary>
        /// Returns whether bit pos - 1 of ulongNum is set, with pos 1 as the lowest bit. Example:
        /// ulongNum 5 with pos 3 shifts to 1 and gives true; with pos 2 it shifts to 2 and gives
        /// false.
        /// </summary>
        private bool IsOne(int ulongNum, int pos)
        {
            int flag = (ulongNum >> (pos - 1)) & 1;
            return flag == 1 ? true : false;
        }

        private bool SavePointLog()//保存换房日志
        {
            // Checks run in order: enough remaining points, enough bookable rooms, then a chosen
            // event; each failure shows a message and saves nothing. NeedPoint is compared as is,
            // not multiplied by rooms or days.
            if (this.NeedPoint > this.MemAndGuest.TuMember._remain_point)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "剩余积分不足！" });
                return false;
            }
            if (this.CheckInNum > this.CanDestineNum)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "可预订间数不足！" });
                return false;
            }
            if (EventName == null)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "活动为空时不允许换房！" });
                return false;
            }
            // Check-in type is fixed at 1 and the exchange time is the current clock; the room
            // count and day count are narrowed to short for the log.
            THEventPointExchRoomLog thEventPointExchRoomLog = new THEventPointExchRoomLog
            {
                _event_code = this.EventCode,
                _event_name = this.EventName,
                _use_points = this.NeedPoint,
                _room_type_title = this.RoomState,
                _exch_room_num = (short?)this.CheckInNum,
                _day_num = (short?)this.DayNum,
                _room_type_code = this.EventRoomType,
                _check_in_type = 1,
                _exch_time = DateTime.Now,
                _in_time = this.BeginTime,
                _acc_no = this.MemAndGuest.TuMember._acc_no,
                _vip_name = this.MemAndGuest.TuMember._name

            };
            bool result = HotelConnect.SaveTHEventPointExchRoomLog(thEventPointExchRoomLog);
            if (result)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = Common.Constants.SUCCESS });
                return true;
            }
            else
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = Common.Constants.ERROR0 });
                return false;
            }

        }

        #region 界面绑定属性
        private DateTime? _BeginTime;
        /// <summary>
        /// 入住或预抵时间
        /// </summary>
        public DateTime? BeginTime
        {
            // GetEventExchInfo and _ExentCom both read BeginTime.Value, so both need this to hold
            // a date.
            get { return _BeginTime; }
            set { _BeginTime = value; RaisePropertyChanged("BeginTime"); }
        }

        private string _EventName;
        /// <summary>
        /// 活动名称
        /// </summary>
        public string EventName
        {
            get { return _EventName; }
            set { _EventName = value; RaisePropertyChanged("EventName"); }
        }

        private ObservableCollection<string> _EventList;
        /// <summary>
        /// 活动列表
        /// </summary>
        public ObservableCollection<string> EventList
        {
            get { if (_EventList == null) { _EventList = new ObservableCollection<string>(); } return _EventList; }
            set { _EventList = value; RaisePropertyChanged("EventList"); }
        }


        private string _RoomState;
        /// <summary>
        /// 房型
        /// </summary>
        public string RoomState
        {
            get { return _RoomState; }
            set { _RoomState = value; RaisePropertyChanged("RoomState"); }
        }

        private int _NeedPoint;
        /// <summary>
        /// 需用积分
        /// </summary>
        public int NeedPoint
        {
            get { return _NeedPoint; }
            set { _NeedPoint = value; RaisePropertyChanged("NeedPoint"); }
        }

        private int _CanDestineNum;//可预订数量
        /// <summary>
        /// 可预订数量
        /// </summary>
        public int CanDestineNum
        {
            get { return _CanDestineNum; }
            set { _CanDestineNum = value; RaisePropertyChanged("CanDestineNum"); }
        }

        private MemberAndGuest _memAndGuest;
        /// <summary>
        /// 会员属性
        /// </summary>
        public MemberAndGuest MemAndGuest
        {
            get { if (_memAndGuest == null) { _memAndGuest = new MemberAndGuest(); } return _memAndGuest; }
            set { _memAndGuest = value; RaisePropertyChanged("MemAndGuest"); }
        }

        private int _DayNum;
        /// <summary>
        /// 天数
        /// </summary>
        public int DayNum
        {
            get { return _DayNum; }
            set { _DayNum = value; RaisePropertyChanged("DayNum"); }
        }

        private int _CheckInNum;
        /// <summary>
        /// 预订次数/入住数
        /// </summary>
        public int CheckInNum
        {
            get { return _CheckInNum; }
            set { _CheckInNum = value; RaisePropertyChanged("CheckInNum"); }
        }

        private DateTime intimestart = System.DateTime.Now;//入住开始时间
        /// <summary>
        /// 入住开始时间
        /// </summary>
        public DateTime InTimeStart
        {
            get { return intimestart; }
            set
            {
                intimestart = value;
                RaisePropertyChanged("InTimeStart");
            }
        }

        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="memberAndGuest">会员信息</param>
        public PointExchangRoomVM(MemberAndGuest memberAndGuest)
        {
            this.MemAndGuest = memberAndGuest;
            // Reads _remain_point.Value, so the member passed in needs a remaining point value.
            this.CanUsePoint = this.MemAndGuest.TuMember._remain_point.Value;
            this.BeginTime = System.DateTime.Now;
            this.DayNum = 1;
            this.CheckInNum = 1;
            // Runs last because it reads BeginTime and the member type set above.
            GetEventExchInfo();
        } 
    }
}
