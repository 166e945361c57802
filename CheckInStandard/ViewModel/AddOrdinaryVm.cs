/*
 * Backs a form for creating or editing a THStandard record's check-out mode and charging rules,
 * keeping a bound copy of each choice and writing them back into the shared ThStandard object on
 * save. Refresh either copies an existing ThStandard into the bound properties through
 * RenderToView or creates a blank one with default fee modes. The three out-mode flags form an
 * exclusive group: setting one to true clears the other two and switches panel visibility.
 * SaveCommand runs ValPutInError, which validates the input and fills ThStandard, then sends it
 * through HotelConnect; a successful save and a cancel both raise the "ordinary" view event.
 */
using Common;
using Common.Command;
using Common.Event;
using Common.ViewModelBase;
using Model;
using Model.HotelModels;
using Model.HotelService;
using Model.ServiceConnect;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace CheckInStandard.ViewModel
{
    /// <summary>
    /// ThStandard is the single record that is both read by RenderToView and written by
    /// ValPutInError, so it must be assigned, by a caller or by Refresh, before the fee-mode
    /// setters or Save run.
    /// </summary>
    public class AddOrdinaryVm : BaseViewModel
    {
        private THStandard _thStandard;
        /// <summary>
        /// Set straight on the field, so the setter's side effects do not run at construction, and
        /// both charging-panel visibilities keep the Visibility default, Visible, until a mode
        /// setter or Refresh changes them.
        /// </summary>
        private bool _FixTimeOutMode = true;  //收费模式：定时离店

        private bool _Hour24OutMode;            //收费模式：24小时

        private bool _CustomizedOutMode;      //收费模式：自定义

        /// <summary>
        /// The BillType codes here are copied unchanged into ThStandard._charge_way by
        /// ValPutInError, and the AddFeeMode setter shows the cap option only for code "1".
        /// </summary>
        private ObservableCollection<BillingType> _AddFeeModeList = new ObservableCollection<BillingType>()   //计费方式列表
        {
            new BillingType
           {
               BillType="1",
               TypeName=Constants.HOUR,
           },
           new BillingType
           {
               BillType="2",
               TypeName=Constants.HALFDAY,
           }
        };
        private BillingType _AddFeeMode;        //计费方式

        private Visibility _AddFeeTopVisibility;       //封顶可见性

        /// <summary>
        /// Code "1" stores a clock time built from OverHour and OverMin in _full_time, and code "2"
        /// stores a duration in _full_length; ValPutInError writes the chosen code to _full_model.
        /// </summary>
        private ObservableCollection<BillingType> _AddFullDayFeeModeList = new ObservableCollection<BillingType>()  //超过退房时间多久加收计费方式列表
        {
            new BillingType
           {
               BillType="1",
               TypeName=Constants.FIXEDTIME,
           },
           new BillingType
           {
               BillType="2",
               TypeName=Constants.OVEROUTTIME,
           }
        };

        private BillingType _AddFullDayFeeMode;                   //超过退房时间多久加收计费方式

        private Visibility _FullDayAddTimeVisibility;            //加收全日租可见性

        private Visibility _FullDayAddDurationVisibility;        //加收全日租时长可见性

        /// <summary>
        /// Turned into ThStandard._is_top_flag, 1 for true and 0 for false, as the last step of
        /// ValPutInError.
        /// </summary>
        private bool _IsAddFeeTop = true;                 //是否开启封顶

        private int _Height = 40;

        private Visibility _StandardChargingVisibility;

        private Visibility _CustomizedChargingVisibility;

        /// <summary>
        /// Set to false only by the Hour24OutMode setter, which also forces the full-day mode to
        /// code "2", so that selector is locked in 24-hour mode.
        /// </summary>
        private bool _AddFullDayIsEnabled = true;

        /// <summary>
        /// Each field calls the builder again, so the four lists are separate collections and the
        /// out and over pickers do not share entries.
        /// </summary>
        private ObservableCollection<string> _OutHourList = GetHourList();
        private ObservableCollection<string> _OutMinList = GetMinList();
        private ObservableCollection<string> _OverHourList = GetHourList();
        private ObservableCollection<string> _OverMinList = GetMinList();
        /// <summary>
        /// A new standard defaults to 14:00. RenderToView replaces it only for a stored out-room
        /// model "1" that has an _out_time. OverHour and OverMin stay null until RenderToView fills
        /// them.
        /// </summary>
        private string _outHour = "14";
        private string _outMin = "00";
        private string _overHour;
        private string _overMin;

        private RelayCommand _cannelCommand;
        private RelayCommand _saveCommand;
        /// <summary>
        /// IsValid walks only these names, so the "_full_length" case in GetValidationError is
        /// never reached through IsValid.
        /// </summary>
        private List<string> ValidatedProperties = new List<string>()
        {
           "_standard_name", "_day_half_time","_day_full_time","_start_time"
        };
        private string error;

        public AddOrdinaryVm()
        {

        }

        /// <summary>
        /// An assigned ThStandard is shown as is. Otherwise a blank record is created before the
        /// fee modes are set, because setting AddFeeMode to code "1" would read
        /// ThStandard._is_top_flag. Both selectors default to code "2".
        /// </summary>
        public void Refresh()
        {
            if (ThStandard != null)
            {
                RenderToView();
            }
            else
            {
                ThStandard = new THStandard();
                AddFeeMode = AddFeeModeList.FirstOrDefault(x => x.BillType == "2");
                AddFullDayFeeMode = AddFullDayFeeModeList.FirstOrDefault(x => x.BillType == "2");
            }

        }

        /// <summary>
        /// Copies the stored codes of ThStandard into the bound properties in three passes: out
        /// mode, full-day mode, then charge way. Because the full-day pass runs after the out-mode
        /// pass, a stored _full_model overrides the code "2" that the Hour24OutMode setter forces,
        /// while AddFullDayIsEnabled stays false.
        /// </summary>
        private void RenderToView()
        {
            switch (ThStandard._out_room_model)
            {
                case "1":
                    // The setter clears the other two flags and sets the panels, so only this flag
                    // needs setting here, unlike the other cases.
                    FixTimeOutMode = true;
                    if (ThStandard._out_time != null)
                    {
                        DateTime out_time = Convert.ToDateTime(ThStandard._out_time);
                        // Zero-padding makes the text match the picker entries built by
                        // GetHourList and GetMinList. For example, 9:05 gives "09" and "05". Only
                        // the hour and minute of the stored value are used.
                        OutHour = (out_time.Hour < 10 ? ("0" + out_time.Hour) : out_time.Hour.ToString());
                        OutMin = out_time.Minute < 10 ? ("0" + out_time.Minute) : out_time.Minute.ToString();
                    }
                    break;
                case "2":
                    Hour24OutMode = true;
                    CustomizedOutMode = false;
                    FixTimeOutMode = false;
                    break;
                case "3":
                    Hour24OutMode = false;
                    CustomizedOutMode = true;
                    FixTimeOutMode = false;
                    break;
                default:
                    Hour24OutMode = false;
                    CustomizedOutMode = false;
                    FixTimeOutMode = true;
                    break;
            }

            switch (ThStandard._full_model)
            {
                case "1":
                    AddFullDayFeeMode = AddFullDayFeeModeList.FirstOrDefault(x => x.BillType == "1");
                    if (ThStandard._full_time != null)
                    {
                        DateTime full_time = Convert.ToDateTime(ThStandard._full_time);
                        OverHour = full_time.Hour < 10 ? ("0" + full_time.Hour) : full_time.Hour.ToString();
                        OverMin = full_time.Minute < 10 ? ("0" + full_time.Minute) : full_time.Minute.ToString();
                    }
                    break;
                case "2":
                    AddFullDayFeeMode = AddFullDayFeeModeList.FirstOrDefault(x => x.BillType == "2");
                    break;
                // A null or unknown _full_model falls back to the duration mode and fills the
                // hidden clock picker with 18:00, so switching to code "1" starts from that time.
                default:
                    AddFullDayFeeMode = AddFullDayFeeModeList.FirstOrDefault(x => x.BillType == "2");
                    OverHour = "18";
                    OverMin = "00";
                    break;
            }

            switch (ThStandard._charge_way)
            {
                case "1":
                    AddFeeMode = AddFeeModeList.FirstOrDefault(x => x.BillType == "1");
                    AddFeeTopVisibility = Visibility.Visible;
                    // This value is only provisional: the _is_top_flag check below overrides it
                    // when the flag is 0 or 1.
                    IsAddFeeTop = true;

                    break;
                case "2":
                    AddFeeMode = AddFeeModeList.FirstOrDefault(x => x.BillType == "2");
                    AddFeeTopVisibility = Visibility.Collapsed;
                    break;
                default:
                    AddFeeMode = AddFeeModeList.FirstOrDefault(x => x.BillType == "2");
                    AddFeeTopVisibility = Visibility.Collapsed;
                    break;
            }

            // A flag value other than 0 or 1 leaves IsAddFeeTop as it was, which is true for a new
            // instance or whatever the charge-way pass set.
            if (ThStandard._is_top_flag == 1)
            {
                IsAddFeeTop = true;
            }
            else if (ThStandard._is_top_flag == 0)
            {
                IsAddFeeTop = false;
            }
        }
        public THStandard ThStandard
        {
            get { return _thStandard; }
            set { _thStandard = value; RaisePropertyChanged("ThStandard"); }
        }

        public bool FixTimeOutMode
        {
            get { return _FixTimeOutMode; }
            // Only a true value has side effects. Setting false merely stores and notifies, so the
            // mutual clearing between the three setters does not recurse forever: each one sets
            // the others to false.
            set
            {
                _FixTimeOutMode = value;
                if (_FixTimeOutMode == true)
                {
                    Hour24OutMode = false;
                    CustomizedOutMode = false;
                    StandardChargingVisibility = Visibility.Visible;
                    CustomizedChargingVisibility = Visibility.Collapsed;
                    AddFullDayIsEnabled = true;
                }
                RaisePropertyChanged("FixTimeOutMode");
            }
        }

        public bool Hour24OutMode
        {
            get { return _Hour24OutMode; }
            // 24-hour mode keeps the standard panel, forces the full-day rule to the duration code
            // "2", and disables its selector.
            set
            {
                _Hour24OutMode = value;
                if (_Hour24OutMode == true)
                {
                    CustomizedOutMode = false;
                    FixTimeOutMode = false;
                    StandardChargingVisibility = Visibility.Visible;
                    CustomizedChargingVisibility = Visibility.Collapsed;
                    AddFullDayFeeMode = AddFullDayFeeModeList.FirstOrDefault(x => x.BillType == "2");
                    AddFullDayIsEnabled = false;
                }
                RaisePropertyChanged("Hour24OutMode");
            }
        }

        public bool CustomizedOutMode
        {
            get { return _CustomizedOutMode; }
            // Customized mode hides the standard charging panel and shows the customized one.
            // ValPutInError then skips and clears the standard fields.
            set
            {
                _CustomizedOutMode = value;
                if (_CustomizedOutMode == true)
                {
                    Hour24OutMode = false;
                    FixTimeOutMode = false;
                    StandardChargingVisibility = Visibility.Collapsed;
                    CustomizedChargingVisibility = Visibility.Visible;
                    AddFullDayIsEnabled = true;
                }
                RaisePropertyChanged("CustomizedOutMode");
            }
        }

        public ObservableCollection<BillingType> AddFeeModeList
        {
            get { return _AddFeeModeList; }
            set { _AddFeeModeList = value; RaisePropertyChanged("AddFeeModeList"); }
        }

        public BillingType AddFeeMode
        {
            get { return _AddFeeMode; }
            // Code "1" shows the cap option and loads IsAddFeeTop from ThStandard._is_top_flag,
            // where any value other than 1 gives false. This requires ThStandard to be non-null.
            // Code "2" hides the option but keeps IsAddFeeTop unchanged. A null value only
            // notifies.
            set
            {
                _AddFeeMode = value;
                if (_AddFeeMode != null)
                {
                    if (_AddFeeMode.BillType == "1")
                    {
                        AddFeeTopVisibility = Visibility.Visible;
                        if (ThStandard._is_top_flag == 1)
                        {
                            IsAddFeeTop = true;
                        }
                        else
                        {
                            IsAddFeeTop = false;
                        }
                    }
                    else if (_AddFeeMode.BillType == "2")
                    {
                        AddFeeTopVisibility = Visibility.Collapsed;
                    }
                }
                RaisePropertyChanged("AddFeeMode");
            }
        }

        public Visibility AddFeeTopVisibility
        {
            get { return _AddFeeTopVisibility; }
            set { _AddFeeTopVisibility = value; RaisePropertyChanged("AddFeeTopVisibility"); }
        }

        public ObservableCollection<BillingType> AddFullDayFeeModeList
        {
            get { return _AddFullDayFeeModeList; }
            set { _AddFullDayFeeModeList = value; RaisePropertyChanged("AddFullDayFeeModeList"); }
        }

        public BillingType AddFullDayFeeMode
        {
            get { return _AddFullDayFeeMode; }
            // Code "1" shows the clock-time inputs and code "2" the duration input. A null value
            // or any other code leaves both visibilities unchanged.
            set
            {
                _AddFullDayFeeMode = value;
                if (_AddFullDayFeeMode != null)
                {
                    if (_AddFullDayFeeMode.BillType == "1")
                    {
                        FullDayAddTimeVisibility = Visibility.Visible;
                        FullDayAddDurationVisibility = Visibility.Collapsed;

                    }
                    else if (_AddFullDayFeeMode.BillType == "2")
                    {
                        FullDayAddTimeVisibility = Visibility.Collapsed;
                        FullDayAddDurationVisibility = Visibility.Visible;
                    }
                }
                RaisePropertyChanged("AddFullDayFeeMode");
            }
        }

        public Visibility FullDayAddTimeVisibility
        {
            get { return _FullDayAddTimeVisibility; }
            set { _FullDayAddTimeVisibility = value; RaisePropertyChanged("FullDayAddTimeVisibility"); }
        }

        public Visibility FullDayAddDurationVisibility
        {
            get { return _FullDayAddDurationVisibility; }
            set { _FullDayAddDurationVisibility = value; RaisePropertyChanged("FullDayAddDurationVisibility"); }
        }

        public bool IsAddFeeTop
        {
            get { return _IsAddFeeTop; }
            set { _IsAddFeeTop = value; RaisePropertyChanged("IsAddFeeTop"); }
        }

        public Visibility StandardChargingVisibility
        {
            get { return _StandardChargingVisibility; }
            set
            {
                _StandardChargingVisibility = value;
                Console.WriteLine(_StandardChargingVisibility.ToString());
                RaisePropertyChanged("StandardChargingVisibility");
            }
        }

        public Visibility CustomizedChargingVisibility
        {
            get { return _CustomizedChargingVisibility; }
            set { _CustomizedChargingVisibility = value; RaisePropertyChanged("CustomizedChargingVisibility"); }
        }

        public int Height
        {
            get { return _Height; }
            set { _Height = value; RaisePropertyChanged("Height"); }
        }

        public bool AddFullDayIsEnabled
        {
            get { return _AddFullDayIsEnabled; }
            set { _AddFullDayIsEnabled = value; RaisePropertyChanged("AddFullDayIsEnabled"); }
        }

        public ObservableCollection<string> OutHourList
        {
            get { return _OutHourList; }
            set { _OutHourList = value; RaisePropertyChanged("OutHourList"); }
        }

        public ObservableCollection<string> OutMinList
        {
            get { return _OutMinList; }
            set { _OutMinList = value; RaisePropertyChanged("OutMinList"); }
        }

        public ObservableCollection<string> OverHourList
        {
            get { return _OverHourList; }
            set { _OverHourList = value; RaisePropertyChanged("OverHourList"); }
        }

        public ObservableCollection<string> OverMinList
        {
            get { return _OverMinList; }
            set { _OverMinList = value; RaisePropertyChanged("OverMinList"); }
        }

        public string OutHour
        {
            get { return _outHour; }
            set { _outHour = value; RaisePropertyChanged("OutHour"); }
        }

        public string OutMin
        {
            get { return _outMin; }
            set { _outMin = value; RaisePropertyChanged("OutMin"); }
        }

        public string OverHour
        {
            get { return _overHour; }
            set { _overHour = value; RaisePropertyChanged("OverHour"); }
        }

        public string OverMin
        {
            get { return _overMin; }
            set { _overMin = value; RaisePropertyChanged("OverMin"); }
        }
        /// <summary>
        /// Returns 24 entries, "00" to "23". A char plus a string concatenates in C#, so '0' + "7"
        /// gives "07" rather than a numeric sum.
        /// </summary>
        private static ObservableCollection<string> GetHourList()   //获取时列表
        {
            ObservableCollection<string> _HourList = new ObservableCollection<string>();
            for (int i = 0; i <= 23; i++)
            {
                if (i < 10)
                {
                    _HourList.Add('0' + i.ToString());
                }
                else
                {
                    _HourList.Add(i.ToString());
                }
            }
            return _HourList;
        }

        /// <summary>
        /// Returns 60 entries, "00" to "59", padded the same way as the hour list.
        /// </summary>
        private static ObservableCollection<string> GetMinList()       //获取分列表
        {
            ObservableCollection<string> _MinList = new ObservableCollection<string>();
            for (int i = 0; i <= 59; i++)
            {
                if (i < 10)
                {
                    _MinList.Add('0' + i.ToString());
                }
                else
                {
                    _MinList.Add(i.ToString());
                }
            }
            return _MinList;
        }

        /// <summary>
        /// Created once on first access and always executable.
        /// </summary>
        public ICommand CannelCommand
        {
            get
            {
                if (_cannelCommand == null)
                {
                    _cannelCommand = new RelayCommand(param => Cannel(), param => true);
                }
                return _cannelCommand;
            }
        }

        /// <summary>
        /// Raises the same view event as a successful save but sends nothing to the server. Values
        /// already written into ThStandard through bindings remain in that object.
        /// </summary>
        private void Cannel()
        {
            OnNotfityViewEvent(new ShowEventArgs("ordinary"));
        }

        /// <summary>
        /// Because CanSave is always true, the button stays enabled, and all checks happen inside
        /// Save through ValPutInError.
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                if (_saveCommand == null)
                {
                    _saveCommand = new RelayCommand(param => Save(), param => CanSave);
                }
                return _saveCommand;
            }
        }

        public bool CanSave
        {
            get
            {
                return true;
            }
        }

        public bool IsEdit
        {
            get;
            set;
        }

        /// <summary>
        /// ValPutInError both checks the input and fills ThStandard, stopping at the first failure.
        /// Fields written before that point, such as the out-room model, stay changed. A true
        /// IsEdit calls SaveOrdinary, which uses HotelConnect.SaveHStandard, and a false IsEdit
        /// calls UpdateOrdinary, which uses HotelConnect.UpdateHStandard.
        /// </summary>
        private void Save()
        {
            if (!ValPutInError())
            {
                return;
            }

            if (IsEdit)
            {
                SaveOrdinary();
            }
            else
            {
                UpdateOrdinary();
            }
        }

        /// <summary>
        /// The reply text is compared with two error constants and shown as the message. Any other
        /// reply counts as success and triggers the "ordinary" view event. A null reply throws on
        /// Equals and lands in the catch block, which shows the exception message.
        /// </summary>
        private void SaveOrdinary()
        {
            try
            {
                string _response = HotelConnect.SaveHStandard(ThStandard);
                if (_response.Equals(Constants.ERROR0))
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.ERROR0 });
                }
                else if (_response.Equals(Constants.ERROR2))
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.ERROR2 });
                }
                else
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.SUCCESS });
                    OnNotfityViewEvent(new ShowEventArgs("ordinary"));  //页面跳转
                }
            }
            catch (Exception ex)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = ex.Message });
            }
        }

        /// <summary>
        /// Matches SaveOrdinary, except that an exception writes its message to the console and
        /// shows the generic EXCEPTION constant instead.
        /// </summary>
        private void UpdateOrdinary()
        {
            try
            {
                string _response = HotelConnect.UpdateHStandard(ThStandard);
                if (_response.Equals(Constants.ERROR0))
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.ERROR0 });
                }
                else if (_response.Equals(Constants.ERROR2))
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.ERROR2 });
                }
                else
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.SUCCESS });
                    OnNotfityViewEvent(new ShowEventArgs("ordinary"));  //页面跳转
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.EXCEPTION });
            }
        }

        /// <summary>
        /// Returns false after showing one message for the first failed check, and true once
        /// ThStandard holds every value the chosen modes need. The checks run in order: name, out
        /// mode, the two day durations and their order, then the mode-specific fields (except in
        /// customized mode), the serial code, and finally the cap flag.
        /// </summary>
        private bool ValPutInError()
        {
            if (string.IsNullOrWhiteSpace(ThStandard._standard_name))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.NAMENOTNULL });
                return false;
            }
            // If none of the three flags is true, _out_room_model and _out_time keep their earlier
            // values.
            if (FixTimeOutMode)
            {
                if (string.IsNullOrWhiteSpace(OutHour))
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.ADDZDFENDHOURNOTNULL });
                    return false;
                }
                if (string.IsNullOrWhiteSpace(OutMin))
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.ADDZDFENDMINNOTNULL });
                    return false;
                }
                // Builds "<today as yy-MM-dd> HH:mm:00", for example "… 14:00:00" from OutHour
                // "14" and OutMin "00". The date part is only a carrier, since RenderToView reads
                // back just the hour and minute.
                ThStandard._out_time = Convert.ToDateTime(string.Format("{0} {1}:{2}:00", DateTime.Now.ToString("yy-MM-dd"),OutHour, OutMin));
                ThStandard._out_room_model = "1";
            }
            else if (Hour24OutMode)
            {
                ThStandard._out_time = null;
                ThStandard._out_room_model = "2";
            }
            else if (CustomizedOutMode)
            {
                ThStandard._out_time = null;
                ThStandard._out_room_model = "3";
            }

            if (ThStandard._day_half_time == null)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "收起步时长不能为空" });
                return false;
            }
            if (ThStandard._day_full_time == null)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "收全日租时长不能为空" });
                return false;
            }
            // Both values are known to be non-null here. A start duration longer than the full-day
            // duration, such as 6 against 4, is rejected.
            if (ThStandard._day_half_time > ThStandard._day_full_time)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.TIMECOMPARE });
                return false;
            }
            if (!CustomizedOutMode)     //自定义模式下不校验
            {
                if (ThStandard._start_time == null)
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "超时开始加收时长不能为空" });
                    return false;
                }

                // AddFullDayFeeMode must be non-null, which Refresh and RenderToView ensure. A
                // code other than "1" or "2" leaves the full-day fields untouched.
                switch (AddFullDayFeeMode.BillType)
                {
                    case "1":
                        if (string.IsNullOrWhiteSpace(OverHour))
                        {
                            CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.ADDZDFENDHOURNOTNULL });
                            return false;
                        }
                        if (string.IsNullOrWhiteSpace(OverMin))
                        {
                            CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.ADDZDFENDMINNOTNULL });
                            return false;
                        }
                        ThStandard._full_time = Convert.ToDateTime(string.Format("{0} {1}:{2}:00", DateTime.Now.ToString("yy-MM-dd"), OverHour, OverMin));
                        // Each full-day mode nulls the other mode's field, so the saved record
                        // holds either a clock time or a duration, never both.
                        ThStandard._full_length = null;
                        ThStandard._full_model = "1";
                        break;
                    case "2":
                        if (ThStandard._full_length == null)
                        {
                            CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "超过退房时间多久加收全日租时长不能为空" });
                            return false;
                        }
                        ThStandard._full_time = null;
                        ThStandard._full_model = "2";
                        break;
                }

                // The selected BillType is stored as-is, so the two lists' codes and the stored
                // _charge_way values must stay the same strings.
                switch (AddFeeMode.BillType)
                {
                    case "1":
                        ThStandard._charge_way = "1";
                        break;
                    case "2":
                        ThStandard._charge_way = "2";
                        break;
                }
            }
            else
            {
                // In customized mode every standard-charging field is cleared, so a record
                // switched to mode "3" loses its earlier start time, full-day rule and charge way.
                ThStandard._start_time = null;
                ThStandard._full_time = null;
                ThStandard._full_length = null;
                ThStandard._full_model = null;
                ThStandard._charge_way = null;
            }
            // A code is requested only when none exists, so an edited record keeps its code. If
            // the request throws, this returns false without a message, and Save then does
            // nothing.
            if (string.IsNullOrWhiteSpace(ThStandard._standard_code))
            {
                try
                {
                    ThStandard._standard_code = WareHouseConnect.GetSerialNo(Constants.HSTAND);
                }
                catch (Exception)
                {
                    return false;
                }
            }
            // Written last, so the flag reaches ThStandard only when every earlier check has
            // passed.
            if (IsAddFeeTop)
            {
                ThStandard._is_top_flag = 1;   // 是否开启封顶
            }
            else
            {
                ThStandard._is_top_flag = 0;
            }
            return true;      
        }

        /// <summary>
        /// Reports false when any name in ValidatedProperties yields an error text. It does not
        /// show messages or change ThStandard.
        /// </summary>
        public bool IsValid
        {

            get
            {
                foreach (string propertyName in ValidatedProperties)
                {
                    if (GetValidationError(propertyName) != null)
                    {
                        return false;
                    }

                }
                return true;
            }
        }

        /// <summary>
        /// Stores the result in the shared error field and returns it. Unknown names give null,
        /// which counts as valid. The numeric fields go through ToString, so a missing value gives
        /// empty text and fails ValidateNum.
        /// </summary>
        private string GetValidationError(string propertyName)
        {
            error = null;
            switch (propertyName)
            {
                case "_standard_name":
                    error = Validate(ThStandard._standard_name);
                    break;
                case "_day_half_time":
                    error = ValidateNum(ThStandard._day_half_time.ToString());
                    break;
                case "_day_full_time":
                    error = ValidateNum(ThStandard._day_full_time.ToString());
                    break;
                case "_start_time":
                    error = ValidateNum(ThStandard._start_time.ToString());

                    break;
                case "_full_length":
                    error = ValidateNum(ThStandard._full_length.ToString());
                    break;
            }
            return error;
        }

        private string Validate(string pro)
        {
            if (IsStringMissing(pro))
            {
                return "字段不能为空";
            }
            return null;
        }

        /// <summary>
        /// Text that is empty or exactly "0" counts as missing, so a value of 0 fails the same way
        /// as no value at all.
        /// </summary>
        private string ValidateNum(string num)
        {
            if (num.Equals("0") || string.IsNullOrEmpty(num))
            {
                return "字段不能为空";
            }
            return null;
        }
        /// <summary>
        /// True for null, empty, or whitespace-only text, such as "   ".
        /// </summary>
        private static Boolean IsStringMissing(string value)
        {
            return string.IsNullOrEmpty(value) || value.Trim() == string.Empty;
        }

        public override void OnDispose()
        {

        }
    }
}
