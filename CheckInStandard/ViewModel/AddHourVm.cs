/*
 * Backs the add/edit dialog for hourly-room standards. The caller sets IsAdd and, when editing,
 * SelectZCode or TrHourRoom, then calls Refresh. Refresh loads the record and splits its start and
 * end times into hour and minute strings for the combo boxes. Save validates, rebuilds the times
 * on a fixed base day, sends a save or an update to the room service, and on success raises the
 * view notification with message "hour". Cancel raises the same notification.
 */
using Common;
using Common.Command;
using Common.Event;
using Common.ViewModelBase;
using Model.RoomService;
using Model.ServiceConnect;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace CheckInStandard.ViewModel
{
    /// <summary>
    /// 新增/修改钟点房标准（限时段时须有起止时间）
    /// </summary>
    public class AddHourVm : BaseViewModel
    {
        private TRHourRoom _trHourRoom;
        private bool _isLimit;
        private string _startHour;
        private string _startMin;
        private string _endHour;
        private string _endMin;
        private RelayCommand _saveCommand;
        private RelayCommand _cannelCommand;

        public AddHourVm()
        {
            // Hours run "00" to "23" and minutes "00" to "59", in two digits so they equal the
            // strings Refresh produces.
            HourList = new ObservableCollection<string>(Enumerable.Range(0, 24).Select(i => i.ToString("00")));
            MinList = new ObservableCollection<string>(Enumerable.Range(0, 60).Select(i => i.ToString("00")));
        }

        #region 属性
        /// <summary>true 新增，false 修改</summary>
        public bool IsAdd { get; set; }

        /// <summary>修改时选中标准的编码</summary>
        public string SelectZCode { get; set; }

        public TRHourRoom TrHourRoom
        {
            get { return _trHourRoom; }
            set { _trHourRoom = value; RaisePropertyChanged("TrHourRoom"); }
        }

        public ObservableCollection<string> HourList { get; private set; }
        public ObservableCollection<string> MinList { get; private set; }

        /// <summary>是否限制使用时段（_limit_logo = "1"）</summary>
        public bool IsLimit
        {
            get { return _isLimit; }
            set { _isLimit = value; RaisePropertyChanged("IsLimit"); }
        }

        public string StartHour
        {
            get { return _startHour; }
            set { _startHour = value; RaisePropertyChanged("StartHour"); }
        }

        public string StartMin
        {
            get { return _startMin; }
            set { _startMin = value; RaisePropertyChanged("StartMin"); }
        }

        public string EndHour
        {
            get { return _endHour; }
            set { _endHour = value; RaisePropertyChanged("EndHour"); }
        }

        public string EndMin
        {
            get { return _endMin; }
            set { _endMin = value; RaisePropertyChanged("EndMin"); }
        }
        #endregion

        /// <summary>
        /// 修改时按编码取服务器上的标准；把起止时间拆为时、分
        /// </summary>
        public void Refresh()
        {
            // In add mode, or when no code is set, any TrHourRoom already set is kept as it is.
            if (!IsAdd && !string.IsNullOrEmpty(SelectZCode))
            {
                // Only an exact code match is taken; when none is found, the current TrHourRoom
                // stays.
                var saved = RoomConnect.SearchRHourRoom(new TRHourRoom { _z_code = SelectZCode }).FirstOrDefault(x => x._z_code == SelectZCode);
                if (saved != null) TrHourRoom = saved;
            }
            // Guarantees a record for the lines below.
            if (TrHourRoom == null) TrHourRoom = new TRHourRoom();
            IsLimit = TrHourRoom._limit_logo == "1";
            // A record without times leaves the four fields null; 14:05 becomes "14" and "05".
            StartHour = TrHourRoom._start_time.HasValue ? TrHourRoom._start_time.Value.Hour.ToString("00") : null;
            StartMin = TrHourRoom._start_time.HasValue ? TrHourRoom._start_time.Value.Minute.ToString("00") : null;
            EndHour = TrHourRoom._end_time.HasValue ? TrHourRoom._end_time.Value.Hour.ToString("00") : null;
            EndMin = TrHourRoom._end_time.HasValue ? TrHourRoom._end_time.Value.Minute.ToString("00") : null;
        }

        /// <summary>窗口复用：清掉上次打开时挂上的关闭通知</summary>
        public override void OnDispose()
        {
            NotfityViewEvent = null;
        }

        public ICommand SaveCommand
        {
            // Created once and reused; the command is always executable.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(param => Save(), param => true)); }
        }

        public ICommand CannelCommand
        {
            get { return _cannelCommand ?? (_cannelCommand = new RelayCommand(param => OnNotfityViewEvent(new ShowEventArgs("hour")), param => true)); }
        }

        private void Save()
        {
            // Validation runs before anything is written to TrHourRoom, so a rejected save leaves
            // the record untouched.
            string error = Validate(TrHourRoom, IsLimit, StartHour, StartMin, EndHour, EndMin);
            if (error != null)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = error });
                return;
            }
            TrHourRoom._limit_logo = IsLimit ? "1" : "0";
            if (IsLimit)
            {
                // Only the time of day matters: 08 and 30 give 08:30 on the fixed base day.
                DateTime day = new DateTime(1900, 1, 1);
                TrHourRoom._start_time = day.AddHours(int.Parse(StartHour)).AddMinutes(int.Parse(StartMin));
                TrHourRoom._end_time = day.AddHours(int.Parse(EndHour)).AddMinutes(int.Parse(EndMin));
            }
            else
            {
                // Without a limit the times are cleared, so an edited record loses any times it
                // had.
                TrHourRoom._start_time = null;
                TrHourRoom._end_time = null;
            }
            try
            {
                // IsAdd chooses between creating and updating the record.
                string response = IsAdd ? RoomConnect.SaveRHourRoom(TrHourRoom) : RoomConnect.UpdateRHourRoom(TrHourRoom);
                // ERROR0 and ERROR2 replies are shown as they come and keep the dialog open; any
                // other reply counts as success.
                if (response.Equals(Constants.ERROR0) || response.Equals(Constants.ERROR2))
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = response });
                    return;
                }
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.SUCCESS });
                OnNotfityViewEvent(new ShowEventArgs("hour"));
            }
            catch (Exception ex)
            {
                // Exceptions from the save or update call, or from the message and notification
                // after it, are written to the console and reported with the generic error text.
                Console.WriteLine(ex.Message);
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.EXCEPTION });
            }
        }

        /// <summary>
        /// 校验：名称必填、时长大于 0；限时段时起止时、分必填
        /// </summary>
        public static string Validate(TRHourRoom room, bool isLimit, string startHour, string startMin, string endHour, string endMin)
        {
            // Checks stop at the first failure, in this order: name, length, start hour, start
            // minute, end hour, end minute.
            if (room == null || string.IsNullOrWhiteSpace(room._z_name)) return Constants.NAMENOTNULL;
            // A missing length counts as 0 and is rejected.
            if (room._time_length.GetValueOrDefault() <= 0) return "时长须大于0";
            // Without a limit, the time fields are not checked at all.
            if (!isLimit) return null;
            if (string.IsNullOrWhiteSpace(startHour)) return Constants.ADDZDFSTARTHOURNOTNULL;
            if (string.IsNullOrWhiteSpace(startMin)) return Constants.ADDZDFSTARTMINNOTNULL;
            if (string.IsNullOrWhiteSpace(endHour)) return Constants.ADDZDFENDHOURNOTNULL;
            if (string.IsNullOrWhiteSpace(endMin)) return Constants.ADDZDFENDMINNOTNULL;
            return null;
        }
    }
}
