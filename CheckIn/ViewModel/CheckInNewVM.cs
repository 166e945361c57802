/*
 * Drives the new check-in window. It holds the rooms to check in as CTUCheckIn rows, plus a main
 * guest, a customer (member, unit or intermediary) and a check-in type with its standard. From
 * these it derives each room's activity, price and price plan, and the departure time, through
 * CommEventMain and the hotel services. Each constructor defers setup to the UI dispatcher, and
 * two System.Timers timers poll an ID card reader and a member card reader, feeding MainGuest and
 * SelectedCustomer through ResetBind. CheckIn validates, builds the order models and calls
 * UserConnect.CheckInNew, then on success prints, opens the deposit window, runs the door-lock
 * step and sends Close.
 */
#region 引用

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using CheckIn.ChildWindow;
using Common;
using Common.CommonView;
using Common.Control;
using Common.Event;
using Common.InterfaceFile.ID;
using Common.InterfaceFile.Mcard;
using Common.ShowWindow;
using Common.Utils;
using Common.ViewModelBase;
using GalaSoft.MvvmLight.Messaging;
using log4net;
using Microsoft.Practices.Prism.Commands;
using Model;
using Model.HotelModels;
using Model.HotelService;
using Model.RoomModels;
using Model.RoomService;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;
using PrintDocument;
using PrintDocument.PrintModel;

#endregion

namespace CheckIn.ViewModel
{
    public class CheckInNewVM : BaseViewModel
    {
        #region 变量申明

        /// <summary>
        /// Shared by every pricing step. CommonInit first calls GetInUseEventMain on it with the
        /// current time. ResetRoomEvent, ResetRoomPrice, ResetBreakFastNum, ExecAlterRoomPrice and
        /// InitWithDestine then all ask this same instance for activities and room prices.
        /// </summary>
        private readonly CommEventMain commEventMain = new CommEventMain();

        /// <summary>
        /// ID reader type from local settings; CommonInit starts the three-second ID polling timer
        /// only when this is non-empty.
        /// </summary>
        private string _dllName = LocalConfigProperties.GetLocalSettingIdReaderType();
        /// <summary>
        /// Member card reader type from local settings; a non-empty value makes CommonInit start
        /// the two-second member card timer.
        /// </summary>
        private string _memberdll = LocalConfigProperties.GetLocalSettingMemberReaderType();

        /// <summary>
        /// Created by GenerateTimer and stopped and disposed by StopTimerBeforeClosed.
        /// ExecAddTogether stops it while the companion dialog is open and then creates a new one.
        /// CheckIn stops it before the credit-stay prompt and the service call.
        /// </summary>
        private System.Timers.Timer _idReaderTimer;
        /// <summary>
        /// Created by MemberReaderTimer and stopped and disposed by StopTimer. The member tick
        /// calls StopTimer on every error outcome, and the all-rooms check-in and cancel commands
        /// call it on exit.
        /// </summary>
        private System.Timers.Timer _memberReaderTimer;
        /// <summary>
        /// Holds the activity code of the reserve room last visited by the loop in InitWithDestine;
        /// each row's own code is kept on its order field.
        /// </summary>
        private string activityCode;
        /// <summary>
        /// Backing value for CanFree; its getter forces it to true whenever the current user holds
        /// the TSQX0052 permission.
        /// </summary>
        private bool _canFree;
        /// <summary>
        /// Starts at 1 and is set to 0 by ExecSelectKyCommand just before the customer picker
        /// opens; nothing else in this class changes it.
        /// </summary>
        public int isshowSearchTextBoxchange = 1;

        /// <summary>
        /// 跨天标志：0不跨天   1跨天
        /// </summary>
        public int acrossFlag = 1;
        /// <summary>
        /// Time-of-day text from the C-LCRZ system constant, loaded in CommonInit. It is appended
        /// to a short date and parsed. A DAY check-in made earlier than that time on the current
        /// day gets its departure pulled back one day in ResetOuttime and ResetOutTimeByDayNum.
        /// </summary>
        private string lcCheckInTime = string.Empty;

        private DateTime? tempdate = DateTime.Now;

        /// <summary>
        /// Runs GetAuthorizedConfig in the background so the signing-status query does not hold up
        /// CommonInit on the UI thread; IsBackground lets the process exit without waiting for it.
        /// </summary>
        private Thread configThread;//<--取得签约阿里信用住需要的资讯
        /// <summary>
        /// Written by the background thread and by CreditInVerification without locking. Until the
        /// thread stores a value, the field keeps the int default 0, which CreditInVerification
        /// treats as not signed. Only -1 makes it query again.
        /// </summary>
        public int CreditInNetSignFlag;//<--0.未签署,1.签署完整,-1:未设定
        /// <summary>
        /// Set only by InitWithDestine. It turns the single and team check-in types into their
        /// RESERVE variants in CtorTeamReserveReserveRoomCheckInTypeModel. It also lets PayDeposit
        /// skip reservations whose order source and order type are both 6.
        /// </summary>
        public bool IsDestineCheckIn = false;
        /// <summary>
        /// Local setting; MakeCard opens the door-lock window for a room only when this is "1" and
        /// the room has an interface code.
        /// </summary>
        private string lockIsActived = LocalConfigProperties.GetLocalSettingLockerIsActived();
        /// <summary>
        /// Local setting read by the member card tick: "1" lets it read cards, and any other value
        /// makes the first tick stop the member timer.
        /// </summary>
        private string lockmember = LocalConfigProperties.GetLocalSettingIsReaderMember();
        #endregion

        #region 构造函数

        /// <summary>
        /// checkType 1 opens on the single tab (index 0) and 2 on the team tab (index 1). Any other
        /// value skips the setter, so the index stays 0 and AliCreditInVisibility keeps its default
        /// Visible. Setup itself is queued through a BackgroundWorker, so the constructor returns
        /// before CommonInit runs.
        /// </summary>
        public CheckInNewVM(int checkType)
        {
            if (checkType == 1)
            {
                this.SelectedCheckInIndex = 0;
            }
            else if (checkType == 2)
            {
                this.SelectedCheckInIndex = 1;
            }
            // The worker does no work of its own: its DoWork blocks on Dispatcher.Invoke until
            // CommonInit has run on the UI thread, then the completion handler detaches both
            // handlers.
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += OnBackgroundWorker3DoWork;
            worker.RunWorkerCompleted += OnBackgroundWorker3RunWorkerCompleted;
            worker.RunWorkerAsync();
        }

        void OnBackgroundWorker3RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Detaches both handlers once the worker finishes, so the worker keeps no delegate
            // pointing back at this view model; the other two constructors use the same pattern.
            BackgroundWorker bk = sender as BackgroundWorker;
            bk.DoWork -= OnBackgroundWorker3DoWork;
            bk.RunWorkerCompleted -= OnBackgroundWorker3RunWorkerCompleted;
        }

        void OnBackgroundWorker3DoWork(object sender, DoWorkEventArgs e)
        {
            // CommonInit sets bound properties and creates collections on this object, so it is
            // marshalled to the dispatcher thread. Invoke is synchronous, so the worker completes
            // only after setup has finished.
            Application.Current.Dispatcher.Invoke(
                new Action(
                    () =>
                    {

                        this.CommonInit();
                    }));
        }

        /// <summary>
        /// Entry for check-in from a chosen room. The model travels as the worker argument and
        /// InitWithRoom runs on the UI thread. This constructor leaves SelectedCheckInIndex
        /// untouched, so the single tab applies.
        /// </summary>
        public CheckInNewVM(CheckInRoomModel chenkInRoom)
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += OnBackgroundWorkerDoWork;
            worker.RunWorkerCompleted += OnBackgroundWorkerRunWorkerCompleted;
            worker.RunWorkerAsync(chenkInRoom);
        }

        private void OnBackgroundWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            BackgroundWorker bk = sender as BackgroundWorker;
            bk.DoWork -= OnBackgroundWorkerDoWork;
            bk.RunWorkerCompleted -= OnBackgroundWorkerRunWorkerCompleted;
        }

        private void OnBackgroundWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            // e.Argument is the object passed to RunWorkerAsync in the constructor, recovered here
            // with an as-cast.
            CheckInRoomModel model = e.Argument as CheckInRoomModel;
            Application.Current.Dispatcher.Invoke(
                new Action(
                    () =>
                    {
                        this.InitWithRoom(model);
                    }));
        }

        /// <summary>
        /// Entry for check-in from a reservation; InitWithDestine decides single or team mode from
        /// the reservation itself.
        /// </summary>
        public CheckInNewVM(Model.UserModels.DestineManagementBusModel model)
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += OnBackgroundWorker2DoWork;
            worker.RunWorkerCompleted += OnBackgroundWorker2RunWorkerCompleted;
            worker.RunWorkerAsync(model);
        }

        private void OnBackgroundWorker2RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            BackgroundWorker bk = sender as BackgroundWorker;
            bk.DoWork -= OnBackgroundWorker2DoWork;
            bk.RunWorkerCompleted -= OnBackgroundWorker2RunWorkerCompleted;
        }

        private void OnBackgroundWorker2DoWork(object sender, DoWorkEventArgs e)
        {
            DestineManagementBusModel model = e.Argument as DestineManagementBusModel;

            Application.Current.Dispatcher.Invoke(
                new Action(
                    () =>
                    {
                        this.InitWithDestine(model);
                    }));
        }
        #endregion

        #region 泛型方法

        /// <summary>
        /// Fills guest data from the police registration system for the room at index i of
        /// CheckInList, using the security settings read by ReadPoliceAccess. The main guest is
        /// filled only while its name is still null, but the room's own guest is always
        /// overwritten. Any exception, including a malformed date or sex value, is caught and
        /// reported with one message, and fields assigned before the failure stay assigned. The
        /// certificate type is forced to "0", which CommonInit reads as index 0 of CertTypeList.
        /// </summary>
        private void GetGuestInofobyPolice(string roomno, int i)
        {
            try
            {
                Security security = ReadPoliceAccess.getSecurity();
                // With the police check switched off, nothing is read and both guests stay as they
                // are.
                if (security.IsCheck == false) return;
                // Both of these named interface types use the same file-share lookup, which
                // returns one comma-separated record, or an empty string when the room has no
                // entry.
                if (security.SelectSecurityType == "达因公安接口" || security.SelectSecurityType == "达因公安接口(具体时间)")
                {
                    string Info = ReadPoliceFileShare.GetGuestByRoomId(roomno);
                    if (Info != "")
                    {
                        // Fields by position: 0 name, 1 sex as a number, 3 certificate number, 4
                        // birthday, 5 address, 6 regions; position 2 is not read. A record with
                        // fewer than seven parts throws inside the try and ends in the error
                        // message.
                        string[] roomtypeshare = Info.Split(',');
                        if (this.MainGuest._name == null)
                        {
                            this.MainGuest._name = roomtypeshare[0].ToString();
                            this.MainGuest._sex = Convert.ToInt16(roomtypeshare[1].ToString());
                            this.MainGuest._cert_type = "0";
                            this.MainGuest._cert_no = roomtypeshare[3].ToString();
                            this.MainGuest._birthday =
                                Convert.ToDateTime(roomtypeshare[4].ToString());
                            this.MainGuest._address = roomtypeshare[5].ToString();
                            this.MainGuest._regions = roomtypeshare[6].ToString();
                        }

                        ((TUCheckIn)this.CheckInList[i])._tuGestField._name = roomtypeshare[0].ToString();
                        ((TUCheckIn)this.CheckInList[i])._tuGestField._sex =
                            Convert.ToInt16(roomtypeshare[1].ToString());
                        ((TUCheckIn)this.CheckInList[i])._tuGestField._cert_type = "0";
                        ((TUCheckIn)this.CheckInList[i])._tuGestField._cert_no = roomtypeshare[3].ToString();
                        ((TUCheckIn)this.CheckInList[i])._tuGestField._birthday =
                                Convert.ToDateTime(roomtypeshare[4].ToString());
                        ((TUCheckIn)this.CheckInList[i])._tuGestField._address = roomtypeshare[5].ToString();
                        ((TUCheckIn)this.CheckInList[i])._tuGestField._regions = roomtypeshare[6].ToString();

                    }
                }
                else if (security.SelectSecurityType == "浙江金铖接口")
                {  //联网公安系统
                    // This interface returns a DataSet. Only the first row of its first table is
                    // used, read from the columns xm, xb, sfzh, csrq and zz, and no regions value
                    // is set.
                    DataSet dataSet = ReadPoliceAccess.GetGuestInfo(roomno, security);
                    DataTable dataTable = dataSet.Tables[0];
                    if (dataTable.Rows.Count > 0)
                    {
                        if (this.MainGuest._name == null)
                        {
                            this.MainGuest._name = dataTable.Rows[0]["xm"].ToString();
                            this.MainGuest._sex = Convert.ToInt16(dataTable.Rows[0]["xb"].ToString());
                            this.MainGuest._cert_type = "0";
                            this.MainGuest._cert_no = dataTable.Rows[0]["sfzh"].ToString();
                            this.MainGuest._birthday =
                                Convert.ToDateTime(dataTable.Rows[0]["csrq"].ToString());
                            this.MainGuest._address = dataTable.Rows[0]["zz"].ToString();
                        }

                        ((TUCheckIn)this.CheckInList[i])._tuGestField._name = dataTable.Rows[0]["xm"].ToString();
                        ((TUCheckIn)this.CheckInList[i])._tuGestField._sex =
                            Convert.ToInt16(dataTable.Rows[0]["xb"].ToString());
                        ((TUCheckIn)this.CheckInList[i])._tuGestField._cert_type = "0";
                        ((TUCheckIn)this.CheckInList[i])._tuGestField._cert_no = dataTable.Rows[0]["sfzh"].ToString();
                        ((TUCheckIn)this.CheckInList[i])._tuGestField._birthday =
                                Convert.ToDateTime(dataTable.Rows[0]["csrq"].ToString());
                        ((TUCheckIn)this.CheckInList[i])._tuGestField._address = dataTable.Rows[0]["zz"].ToString();
                    }
                }
            }
            catch (Exception)
            {
                // Shown for any failure in either branch. The check-in window stays usable, and
                // the guest fields keep whatever was set before the exception.
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "公安系统异常！若无法恢复，可先【关闭此功能】" });
            }
        }


        /// <summary>
        /// Rebinds the main guest, and possibly the customer, from tugest, then recomputes
        /// everything derived from them. Type -1 is used by the ID reader tick, 1 by the member
        /// card tick and the default by the customer clear command; 0 takes tugest as is. Any other
        /// value, including the default 5, skips the binding and only recalculates. After the
        /// switch it loads the history line, closes the search popup, reruns event, price and plan
        /// per room, puts MainGuest into the first room, and resets standards, departure and guest
        /// source.
        /// </summary>
        public void ResetBind(TUGuest tugest, int type = 5)
        {
            switch (type)
            {
                case -1:
                    {
                        // The ID card gives only name and certificate number, and both must be
                        // present to look the guest up in the archive. If either is missing
                        // nothing is bound, but the recalculation after the switch still runs.
                        if (tugest._name != null && tugest._cert_no != null)
                        {
                            // An archived match replaces the main guest with the archive record,
                            // keeping the photo just read from the card and copying the archive
                            // number back onto the card guest. With no match, the card data itself
                            // becomes the main guest.
                            TUGuest guest =
                                UserConnect.SearchUGuest(
                                    new TUGuest { _name = tugest._name, _cert_no = tugest._cert_no }).FirstOrDefault();
                            if (guest != null)
                            {
                                tugest._archives_no = guest._archives_no;
                                this.MainGuest = guest;
                                this.MainGuest._photo = tugest._photo;
                                //获取会员卡信息
                                MemberClient memberc =
                                    UserConnect.QueryUMember(new TUMember
                                    {
                                        _archives_no = guest._archives_no,
                                        _member_state = 1
                                    }).FirstOrDefault();
                                // A member customer is filled in only when no customer name is set
                                // yet, so a customer already chosen in the window is not replaced
                                // by the guest's card. Only members with _member_state 1 are
                                // considered here.
                                if (memberc != null && string.IsNullOrWhiteSpace(this.SelectedCustomer.CustormerName))
                                {
                                    ObservableCollection<TUMemberType> memberType =
                                        UserConnect.SearchUMemberType(new TUMemberType());
                                    TUMemberType mType =
                                        memberType.FirstOrDefault(x => x._type_code == memberc._member_type);
                                    // The display form is name, a slash, then the member type name
                                    // followed by the card number; for example, type Gold and card
                                    // 8001 give Name/Gold8001. CustomerType "1" makes
                                    // ResetGuestSouce choose KYHY and ResetHousePlan choose the
                                    // member plan.
                                    this.SelectedCustomer.CustormerName = memberc._name + "/" + mType._type_name + memberc._card_no;
                                    this.SelectedCustomer.MemberType = memberc._member_type;
                                    this.SelectedCustomer.CustomerType = "1";
                                    this.SelectedCustomer.CustomerCode = memberc._acc_no;
                                }
                            }
                            else
                            {
                                this.MainGuest = tugest;
                            }
                        }
                    }

                    break;
                case 0:
                    {
                        // Takes the given guest as is and loads its stored photo by _id; _id must
                        // be set because it is parsed as a long.
                        this.MainGuest = tugest;
                        //获取宾客照片
                        GetMainGuestImageBySystem(long.Parse(tugest._id.ToString()));
                        //获取会员卡信息
                        MemberClient memberc =
                            UserConnect.QueryUMember(new TUMember
                            {
                                _archives_no = tugest._archives_no,
                                _member_state = 1
                            }).FirstOrDefault();
                        if (memberc != null && string.IsNullOrWhiteSpace(this.SelectedCustomer.CustormerName))
                        {
                            ObservableCollection<TUMemberType> memberType =
                                UserConnect.SearchUMemberType(new TUMemberType());
                            TUMemberType mType =
                                memberType.FirstOrDefault(x => x._type_code == memberc._member_type);
                            this.SelectedCustomer.CustormerName = memberc._name + "/" + mType._type_name + memberc._card_no;
                            this.SelectedCustomer.MemberType = memberc._member_type;
                            this.SelectedCustomer.CustomerType = "1";
                            this.SelectedCustomer.CustomerCode = memberc._acc_no;
                        }
                    }
                    break;
                case 1:
                    {
                        // From a member card, the card holder becomes the main guest only when the
                        // window has no guest name and no certificate number yet. Otherwise the
                        // current guest stays and only the customer changes.
                        if (string.IsNullOrEmpty(this.MainGuest._name) && string.IsNullOrEmpty(this.MainGuest._cert_no))
                        {
                            this.MainGuest = tugest;
                        }
                        if (this.MainGuest._id != null)
                        {
                            //获取宾客照片
                            GetMainGuestImageBySystem(long.Parse(this.MainGuest._id.ToString()));
                        }
                        //获取会员卡信息
                        MemberClient memberc =
                            UserConnect.QueryUMember(new TUMember { _archives_no = tugest._archives_no }).FirstOrDefault();
                        ObservableCollection<TUMemberType> memberType = UserConnect.SearchUMemberType(new TUMemberType());
                        TUMemberType mType = memberType.FirstOrDefault(x => x._type_code == memberc._member_type);
                        this.SelectedCustomer.CustormerName = memberc._name + "/" + mType._type_name + memberc._card_no;
                        this.SelectedCustomer.MemberType = memberc._member_type;
                        this.SelectedCustomer.CustomerType = "1";
                    }
                    break;
                default:
                    break;
            }
            // The history line needs an archive number; a guest without one clears any line left
            // from a previous guest.
            if (!string.IsNullOrWhiteSpace(this.MainGuest._archives_no))
            {
                this.GetHistoryOrder(this.MainGuest._archives_no);
            }
            else
            {
                this.ConsumptionRecordStr = "";
            }
            // Closes the guest search popup that TextChanged opens when results are found.
            this.IsOpenVm = false;
            // Order per room matters. ResetRoomEvent picks SelectActivitytype, ResetRoomPrice
            // prices with that activity's code, and ResetHousePlan labels the plan from the
            // activity name and the manual-price flag.
            for (int i = 0; i < this.CheckInList.Count; i++)
            {
                this.ResetRoomEvent(this.CheckInList[i]);
                this.ResetRoomPrice(this.CheckInList[i]);
                this.ResetHousePlan(this.CheckInList[i]);
            }

            // The first room always carries the main guest object itself, so edits to MainGuest
            // show up on that row.
            if (this.CheckInList.Count > 0)
            {
                ((TUCheckIn)this.CheckInList[0])._tuGestField = this.MainGuest;
            }

            this.ResetCheckinStand();
            this.ResetOuttime();
            //匹配客源类型
            this.ResetGuestSouce();
        }

        /// <summary>
        /// Derives DayNum from the chosen departure date and the standard's own departure date: the
        /// days between the two dates plus one. For example, a standard departing on the 5th and
        /// OutTime on the 7th gives 3. A zero result, when OutTime falls the day before the
        /// standard's date, becomes 1. Nothing changes while the standard has no OutTime.
        /// </summary>
        private void ResetDayNum()
        {
            if (this.SelectedCheckInStandard.OutTime != null)
            {
                int i = (this.OutTime.Value.Date - this.SelectedCheckInStandard.OutTime.Value.Date).Days + 1;
                DateTime dt = HotelConnect.GetDateTime();
                if (i == 0)
                {
                    this.DayNum = 1;
                    return;
                }

                this.DayNum = i;
            }
        }

        /// <summary>
        /// Inverse of ResetDayNum, run when DayNum is edited: the departure is the standard's
        /// OutTime moved by DayNum - 1 days, for every check-in type. For a DAY check-in before
        /// lcCheckInTime on the server's current day, it moves one day less. With a standard
        /// departure tomorrow at 12:00, DayNum 3 and the current time before lcCheckInTime, the
        /// result is two days from today at 12:00 instead of three.
        /// </summary>
        private void ResetOutTimeByDayNum()
        {
            if (this.SelectedCheckInStandard.OutTime != null)
            {
                DateTime Currentdatatime = HotelConnect.GetDateTime();
                // lcCheckInTime is joined to the short date string and parsed with the current
                // culture, so it must be a parseable time of day; the comparison uses the server
                // time from HotelConnect.GetDateTime.
                if (this.CheckInType == CheckInTypeTime.DAY && Currentdatatime < DateTime.Parse(Currentdatatime.ToShortDateString() + " " + lcCheckInTime))
                {
                    this.OutTime = this.SelectedCheckInStandard.OutTime.Value.AddDays(-1).AddDays(DayNum - 1);
                }
                else
                {
                    this.OutTime = this.SelectedCheckInStandard.OutTime.Value.AddDays(DayNum - 1);
                }
                
            }
        }

        /// <summary>
        /// Same rule as ResetOutTimeByDayNum, but the DayNum offset and the early-morning
        /// correction apply only to DAY check-ins. Every other type takes the standard's OutTime
        /// unchanged, as ResetCheckinStand already computed it for that type.
        /// </summary>
        private void ResetOuttime()
        {
            if (this.SelectedCheckInStandard.OutTime != null)
            {
                DateTime Currentdatatime = HotelConnect.GetDateTime();
                if (this.CheckInType == CheckInTypeTime.DAY)
                {
                    if (this.CheckInType == CheckInTypeTime.DAY && Currentdatatime < DateTime.Parse(Currentdatatime.ToShortDateString() + " " + lcCheckInTime))
                    {
                        this.OutTime = this.SelectedCheckInStandard.OutTime.Value.AddDays(-1).AddDays(DayNum - 1);
                    }
                    else
                    {
                        this.OutTime = this.SelectedCheckInStandard.OutTime.Value.AddDays(DayNum - 1);
                    }
                }
                else
                {
                    this.OutTime = this.SelectedCheckInStandard.OutTime;
                }
            }
        }

        /// <summary>
        /// Keeps the first room bound to the main guest. When the first row's guest name differs
        /// from MainGuest's, or its _car_no differs from MainGuest's _cert_no, the row receives the
        /// MainGuest object itself. An empty list is left as is.
        /// </summary>
        private void ResetGuest0ByMainGuest()
        {
            if (this.CheckInList.Any())
            {
                if (((TUCheckIn)this.CheckInList[0])._tuGestField._name != this.MainGuest._name ||
                    ((TUCheckIn)this.CheckInList[0])._tuGestField._car_no != this.MainGuest._cert_no)
                {
                    ((TUCheckIn)this.CheckInList[0])._tuGestField = this.MainGuest;
                }
            }
        }

        /// <summary>
        /// 重置客源
        /// </summary>
        private void ResetGuestSouce()
        {
            //匹配客源类型
            switch (this.SelectedCustomer.CustomerType)
            {
                // Maps the customer type codes to guest source labels: "1" member (KYHY), "2" unit
                // (KYDW), "3" intermediary (KYZJ). Null, empty or any other code falls back to
                // walk-in (KYSK).
                case "1":
                    {
                        this.GuestSource = Constants.KYHY;
                    }
                    break;
                case "2":
                    {
                        this.GuestSource = Constants.KYDW;
                    }
                    break;
                case "3":
                    {
                        this.GuestSource = Constants.KYZJ;
                    }
                    break;
                default:
                    {
                        this.GuestSource = Constants.KYSK;
                    }
                    break;
            }
        }

        /// <summary>
        /// 重置入住标准
        /// </summary>
        private void ResetCheckinStand()
        {
            // Rebuilds CheckInStandardList for the current check-in type and customer and selects
            // its first entry. Each standard's OutTime is computed per type. DAY and TIME use the
            // server's _out_time, or now plus 24 hours. TICKETS uses now plus TimeLength hours, or
            // 3 when unset. ACROSSDAY uses the next occurrence of the standard's time of day.
            // These times use the local clock DateTime.Now, not the server time used elsewhere.
            string customerType = "";//(1:会员,2:单位,3:中介)
            string customerCode = "";
            // For TICKETS and ACROSSDAY, no customer code is taken from the customer. For other
            // types, unit ("2") and intermediary ("3") customers pass their CustomerCode, while
            // members pass nothing here.
            switch (this.CheckInType)
            {
                case CheckInTypeTime.TICKETS://2
                    {
                        break;
                    }
                case CheckInTypeTime.ACROSSDAY://3
                    {
                        break;
                    }
                default:
                    {
                        switch (this.SelectedCustomer.CustomerType)
                        {
                            case "1":
                                {
                                    break;
                                }
                            case "2":
                                {
                                    customerCode = this.SelectedCustomer.CustomerCode;
                                    break;
                                }
                            case "3":
                                {
                                    customerCode = this.SelectedCustomer.CustomerCode;
                                    break;
                                }
                            default:
                                {
                                    break;
                                }
                        }

                        break;
                    }
            }

            // A member type, when set, replaces the customer code for every check-in type, so
            // members query standards by member type; the customer type is passed whenever it is
            // set.
            if (!string.IsNullOrEmpty(this.SelectedCustomer.MemberType))
            {
                customerCode = this.SelectedCustomer.MemberType;
            }
            if (!string.IsNullOrEmpty(this.SelectedCustomer.CustomerType))
            {
                customerType = this.SelectedCustomer.CustomerType;
            }
            //根据条件获取得到的入住标准
            THStandard[] thStandards = HotelConnect.GetThStandard(User.GetUser()._hotel_code, this.CheckInType.ToString(), customerType, customerCode);
            // Cleared and refilled in place rather than replaced, so the bound list keeps its
            // instance.
            this.CheckInStandardList.Clear();
            foreach (THStandard thStandard in thStandards.ToList())
            {
                CheckInStandard stand = new CheckInStandard();
                stand.StandardCode = thStandard._standard_code;
                stand.StandardName = thStandard._standard_name;
                // A null _day_full_time leaves TimeLength null, which the TICKETS branch treats
                // like zero.
                stand.TimeLength = thStandard._day_full_time == null ? (float?)null : (Single)thStandard._day_full_time;
                switch (this.CheckInType)
                {
                    default:
                        {
                            if (thStandard._out_time != null)
                            {
                                stand.OutTime = thStandard._out_time;
                            }
                            else
                            {
                                stand.OutTime = DateTime.Now.AddHours(24);
                            }
                        }
                        break;
                    case CheckInTypeTime.TICKETS://2
                        {
                            // The null test after the > 0 test never changes the outcome: a null
                            // TimeLength already fails > 0 and falls through to the three-hour
                            // default.
                            if (stand.TimeLength > 0 && stand.TimeLength != null)
                            {
                                stand.OutTime = DateTime.Now.AddHours(Convert.ToDouble(stand.TimeLength));
                            }
                            else
                            {
                                stand.OutTime = DateTime.Now.AddHours(3);
                            }
                        }
                        break;
                    case CheckInTypeTime.ACROSSDAY:
                        {
                            DateTime? outTime = thStandard._out_time;
                            DateTime bookDate = DateTime.Now;
                            string bookDay = String.Empty;
                            string outDay = String.Empty;
                            if (outTime != null)
                            {
                                // Both values are reduced to time-of-day strings and parsed back,
                                // so both land on the same date and only the clock times are
                                // compared. With the standard at 06:00, a check-in at 22:00
                                // departs tomorrow at 06:00, and one at 05:00 departs today at
                                // 06:00.
                                outDay = outTime.Value.ToShortTimeString();
                                bookDay = bookDate.ToShortTimeString();
                                if ((DateTime.Compare(Convert.ToDateTime(bookDay), Convert.ToDateTime(outDay))) < 0) //入住时间小于设置时间
                                {
                                    stand.OutTime = Convert.ToDateTime(DateTime.Now.ToShortDateString() + " " + outDay);
                                }
                                else
                                {
                                    stand.OutTime = Convert.ToDateTime(DateTime.Now.AddDays(1).ToShortDateString() + " " + outDay);
                                }
                            }
                            else
                            {
                                // Without a configured time, the departure is today at 12:00, even
                                // when that is already past.
                                stand.OutTime = DateTime.Parse(DateTime.Now.ToShortDateString() + " 12:00");
                            }
                        }
                        break;
                }
                this.CheckInStandardList.Add(stand);
            }
            // When the service returns no standards, the previous SelectedCheckInStandard stays
            // selected although the list is now empty.
            if (this.CheckInStandardList.Count > 0)
            {
                this.SelectedCheckInStandard = this.CheckInStandardList[0];
            }
        }

        /// <summary>
        /// Rebuilds one room's activity list and selects its first entry. Rows on the manual price
        /// plan are left alone unless the call comes from the price change dialog (isFromGaiJia).
        /// Activities are offered only for DAY check-ins whose order type is not "8" and whose room
        /// type and customer have events. Otherwise the list holds a single placeholder named 无
        /// with Event_pattern_id 5, which ResetHousePlan reads as no activity.
        /// </summary>
        private void ResetRoomEvent(CTUCheckIn ctuCheckin, Boolean isFromGaiJia = false)
        {
            if (ctuCheckin.RoomPricePlan == Constants.FJFASGFJ && !isFromGaiJia)
            {
                return;
            }
            // Customer type for the event lookup: 4 member, 5 unit, 6 intermediary, and 0 for
            // walk-in or unset. The code is the member type, or the literal targetcode when there
            // is none, or the CustomerCode for units and intermediaries.
            int icustomerType = 0;
            string customerCode = this.SelectedCustomer.MemberType;
            if (this.SelectedCustomer.MemberType == null)
            {
                customerCode = "targetcode";
            }
            switch (this.SelectedCustomer.CustomerType)
            {
                case "1":
                    {
                        icustomerType = 4;//会员
                        break;
                    }
                case "2":
                    {
                        icustomerType = 5;//单位
                        customerCode = this.SelectedCustomer.CustomerCode;
                        break;
                    }
                case "3":
                    {
                        icustomerType = 6;//中介
                        customerCode = this.SelectedCustomer.CustomerCode;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }

            List<THEventMain> thEventMains = this.commEventMain.GetEventMain(((TUCheckIn)ctuCheckin)._trRoomField._room_type_code, icustomerType.ToString(), customerCode);
            if (thEventMains.Count > 0 && this.CheckInType == CheckInTypeTime.DAY && ((TUCheckIn)ctuCheckin)._tuOrderField._order_type != "8") // 按天入住有活动
            {
                ctuCheckin.EventRoomPriceTypeList.Clear();
                foreach (THEventMain hlkj in thEventMains)
                {
                    EventRoomPriceType erp = new EventRoomPriceType(hlkj,
                                                                    ((TUCheckIn)ctuCheckin)._trRoomField._room_type_code);
                    ctuCheckin.EventRoomPriceTypeList.Add(erp);
                    // Set on every pass through the loop, always to element 0, so the first
                    // activity returned ends up selected.
                    ctuCheckin.SelectActivitytype = ctuCheckin.EventRoomPriceTypeList[0];
                }
            }
            else
            {
                ctuCheckin.EventRoomPriceTypeList.Clear();
                ctuCheckin.EventRoomPriceTypeList.Add(new EventRoomPriceType { Event_pattern_id = 5, Event_name = "无" });
                ctuCheckin.SelectActivitytype = ctuCheckin.EventRoomPriceTypeList[0];
            }
        }

        /// <summary>
        /// Prices one room through CommEventMain.GetRoomPrice and writes the price and breakfast
        /// count into its order. It reads SelectActivitytype, so ResetRoomEvent must fill it first,
        /// and it reads the selected standard's code. The code sent is the member type for members,
        /// the CustomerCode for units and intermediaries, and an empty string otherwise. Manually
        /// priced rows are skipped unless isFromGaiJia is true.
        /// </summary>
        private void ResetRoomPrice(CTUCheckIn ctuCheckin, Boolean isFromGaiJia = false)
        {
            if (ctuCheckin.RoomPricePlan == Constants.FJFASGFJ && !isFromGaiJia)  //<--手工房价不修改
            {
                return;
            }
            string customerCode = "";
            switch (this.SelectedCustomer.CustomerType)
            {
                case "1":
                    {
                        customerCode = this.SelectedCustomer.MemberType;
                        break;
                    }
                case "2":
                    {
                        customerCode = this.SelectedCustomer.CustomerCode;
                        break;
                    }
                case "3":
                    {
                        customerCode = this.SelectedCustomer.CustomerCode;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }

            // The price depends on room type, check-in type, customer type and code, standard,
            // activity and hotel, so a change to any of these must be followed by this call.
            var roomPrice = this.commEventMain.GetRoomPrice(((TUCheckIn)ctuCheckin)._trRoomField._room_type_code,
                                                            this.CheckInType,
                                                            this.SelectedCustomer.CustomerType,
                                                            customerCode,
                                                            this.SelectedCheckInStandard.StandardCode,
                                                            ctuCheckin.SelectActivitytype.Event_code,
                                                            User.GetUser()._hotel_code);

            ((TUCheckIn)ctuCheckin)._tuOrderField._price = (Single)roomPrice.RoomPrice;
            ((TUCheckIn)ctuCheckin)._tuOrderField._breakfast = roomPrice.BreakFastNum.ToString();
        }

        /// <summary>
        /// Refreshes only the breakfast count, leaving the price untouched and ignoring the
        /// manual-price plan. InitWithDestine uses it instead of ResetRoomPrice so the price
        /// carried over from the reservation survives. Unlike ResetRoomPrice, it always sends
        /// CustomerCode as the customer code.
        /// </summary>
        private void ResetBreakFastNum(CTUCheckIn ctuCheckin)
        {

            var roomPrice = this.commEventMain.GetRoomPrice(((TUCheckIn)ctuCheckin)._trRoomField._room_type_code,
                                                            this.CheckInType,
                                                            this.SelectedCustomer.CustomerType,
                                                            this.SelectedCustomer.CustomerCode,
                                                            this.SelectedCheckInStandard.StandardCode,
                                                            ctuCheckin.SelectActivitytype.Event_code,
                                                            User.GetUser()._hotel_code);

            ((TUCheckIn)ctuCheckin)._tuOrderField._breakfast = roomPrice.BreakFastNum.ToString();

        }
        /// <summary>
        /// Sets the price plan label of one room. The base label comes from the check-in type, and
        /// for DAY (the default branch) from the customer type. A real activity then overrides it
        /// with the activity plan, and a row flagged _is_handprice 1 overrides both with the manual
        /// plan. A row already on the manual plan is left untouched unless isFromGaiJia is true.
        /// </summary>
        private void ResetHousePlan(CTUCheckIn ctuCheckin, Boolean isFromGaiJia = false)
        {
            if (ctuCheckin.RoomPricePlan == Constants.FJFASGFJ && !isFromGaiJia)  //<--手工房价不修改
            {
                return;
            }
            switch (this.CheckInType)
            {
                default:
                    {
                        switch (this.SelectedCustomer.CustomerType)
                        {
                            case "1":
                                {
                                    ctuCheckin.RoomPricePlan = Constants.FJFAHY;
                                    break;
                                }
                            case "2":
                                {
                                    ctuCheckin.RoomPricePlan = Constants.FJFADW;
                                    break;
                                }
                            case "3":
                                {
                                    ctuCheckin.RoomPricePlan = Constants.FJFAZJ;
                                    break;
                                }
                            default:
                                {
                                    ctuCheckin.RoomPricePlan = Constants.FJFASK;
                                    break;
                                }
                        }
                    }
                    break;
                case CheckInTypeTime.TICKETS:
                    {
                        ctuCheckin.RoomPricePlan = Constants.FJFAZD;
                    }
                    break;
                case CheckInTypeTime.ACROSSDAY:
                    {
                        ctuCheckin.RoomPricePlan = Constants.FJFATS;
                    }
                    break;
                case CheckInTypeTime.TIME:
                    {
                        ctuCheckin.RoomPricePlan = Constants.FJFAMF;
                    }
                    break;
            }

            if (ctuCheckin.SelectActivitytype.Event_name != "无")
            {
                ctuCheckin.RoomPricePlan = Constants.FJFAHDFJ;
            }
            if (((TUCheckIn)ctuCheckin)._tuOrderField._is_handprice == 1)
            {
                ctuCheckin.RoomPricePlan = Constants.FJFASGFJ;
            }
        }

        #endregion

        #region public方法

        /// <summary>
        /// Reprices every room with the newly selected standard and then recomputes the departure;
        /// activities and plans are not rebuilt here.
        /// </summary>
        public void CheckInStandardChange()
        {
            foreach (CTUCheckIn ctuCheckin in this.CheckInList)
            {
                this.ResetRoomPrice(ctuCheckin);
            }
            this.ResetOuttime();
        }

        /// <summary>
        /// Guest search by spell. Any non-empty text loads the first page of up to 20 matching
        /// guests and opens the popup only when something is found; empty text just closes it.
        /// </summary>
        public void TextChanged(String txtname)
        {
            if (txtname.Length >= 1)
            {
                TUGuest guest = new TUGuest { _spell = txtname };
                this.TuGuestCollection =
                    UserConnect.SearchUGuestPage(guest, new PageUtil { _pageIndex = 1, _pagesize = 20 }).List;
                if (this.TuGuestCollection.Count > 0)
                {
                    this.IsOpenVm = true;
                }
                else
                {
                    this.IsOpenVm = false;
                }
            }
            else
            {
                this.IsOpenVm = false;
            }
        }

        #endregion

        #region Private 方法

        /// <summary>
        /// Shared setup, run on the UI thread by every constructor path. It loads the in-use
        /// events, reads the C-LCRZ time, starts the signing-status thread, and picks the initial
        /// certificate type, sex and call level. It loads the user and special public-fee lists and
        /// fills the default guest source, check-in type and channel. Finally it resets DayNum to
        /// 1, rebuilds the standards and departure, and starts whichever reader timers are
        /// configured.
        /// </summary>
        private void CommonInit()
        {
            this.commEventMain.GetInUseEventMain(System.DateTime.Now);
            // Single requires exactly one matching constant. None or several throw, and setup
            // stops here before the remaining defaults are set.
            lcCheckInTime = HotelConnect.SearchHSysConstant(new THSysConstant() { _hotel_code = User.GetUser()._hotel_code, _code = "C-LCRZ" }).Single()._first_value;
            configThread = new Thread(new ThreadStart(GetAuthorizedConfig));
            configThread.IsBackground = true;
            configThread.Priority = ThreadPriority.Highest;
            configThread.Start();

            //初始化证件类型

            if (this.MainGuest._cert_type == null)
            {
                this.SelectedCertType = this.CertTypeList[0];
            }
            else
            {
                // The stored certificate type is used directly as an index into CertTypeList, so
                // "0" selects the first entry and a value beyond the list throws.
                this.SelectedCertType = this.CertTypeList[Convert.ToInt16(this.MainGuest._cert_type)];
            }

            //初始化性别
            if (this.MainGuest._sex == null)
            {
                this.SelectedSex = this.SexList[0];
            }
            else
            {
                // Sex code 1 maps to the first SexList entry and 2 to the second; other codes
                // leave SelectedSex as it was.
                if (this.MainGuest._sex == 1)
                {
                    this.SelectedSex = SexList[0];
                }
                else if (this.MainGuest._sex == 2)
                {
                    this.SelectedSex = SexList[1];
                }
            }

            //初始化通话等级

            if (this.CallLevelList.Any())
            {
                this.SelectedCallLevel = this.CallLevelList[0];
            }

            //初始化黑名单
            this.UserList = WareHouseConnect.QueryHUser(new THUser());
            if (this.UserList.Count > 0 && this.UserList != null)
            {
                this.SelectedBlackUser = User.GetUser();
            }

            //初始化特殊公费
            this.MaleObc = UserConnect.SearchUMaleModel(new TUMaleModel());
            if (this.MaleObc.Count > 0 && this.MaleObc != null)
            {
                this.SelectTuMale = this.MaleObc[0];
            }

            // A customer without a code starts as walk-in; later calls to ResetGuestSouce may
            // replace this.
            if (this.SelectedCustomer.CustomerCode == null)
            {
                this.GuestSource = Constants.KYSK;
            }
            //初始化入住类型
            if (this.CheckInType == 0)
            {
                // 0 means no type chosen yet; assigning through the setter also enables the day
                // and date inputs for DAY.
                this.CheckInType = CheckInTypeTime.DAY;
            }

            if (this.CheckInChannel == null)
            {
                this.CheckInChannel = Constants.BRSK;
            }

            //初始化天数
            this.DayNum = 1;
            // DayNum was reset to 1 just before this, so callers that know the day count, such as
            // InitWithDestine, set it again after CommonInit. The standards must exist before
            // ResetOuttime reads the selected one.
            this.ResetCheckinStand();
            this.ResetOuttime();
            if (!string.IsNullOrEmpty(_dllName))
            {
                this.GenerateTimer();
            }
            if (!string.IsNullOrEmpty(this._memberdll))
            {
                this.MemberReaderTimer();
            }
        }

        /// <summary>
        /// Runs on configThread. It asks the service whether the hotel's _qlyhotelcode is signed up
        /// for credit stay and stores the answer as CreditInNetSignFlag. A failure is only logged,
        /// leaving the flag at its previous value.
        /// </summary>
        private void GetAuthorizedConfig()
        {
            try
            {
                string qlyhotelcode = User.GetHotel()._qlyhotelcode;
                this.CreditInNetSignFlag = Convert.ToInt32(UserConnect.CheckAliOfflineRegistration(qlyhotelcode));
            }
            catch (Exception ee)
            {
                ILog logger = LogManager.GetLogger(typeof(CheckInNewVM));
                logger.Error(ee.Message);
            }
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so idTimer_Elapsed marshals
        /// its UI work through the dispatcher. Each call creates a new timer and overwrites the
        /// field. ExecAddTogether relies on this to restart polling after StopTimerBeforeClosed has
        /// disposed the old one.
        /// </summary>
        private void GenerateTimer()
        {
            this._idReaderTimer = new System.Timers.Timer();
            this._idReaderTimer.Interval = 3000; // 单位是毫秒
            this._idReaderTimer.Elapsed += new System.Timers.ElapsedEventHandler(idTimer_Elapsed);
            this._idReaderTimer.Start();
        }

        void MemberReaderTimer()
        {
            this._memberReaderTimer = new System.Timers.Timer();
            this._memberReaderTimer.Interval = 2000;
            this._memberReaderTimer.Elapsed += new System.Timers.ElapsedEventHandler(this._memberReaderTimer_Elapsed);
            this._memberReaderTimer.Start();
        }

        /// <summary>
        /// One member card poll, run every two seconds on a thread-pool thread. It checks the card
        /// interface file, reads the card and, on a Success result, looks up the card number. No
        /// member, or a member with _member_state 2 or 3, shows a message and stops polling. A
        /// valid member whose account already equals the selected customer's code is ignored, so a
        /// card left on the reader is not rebound every tick. Otherwise the guest with the member's
        /// archive number is bound on the UI thread, and the timer keeps running.
        /// </summary>
        void _memberReaderTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                string retError;
                TUGuest tuGuest = new TUGuest();
                if (this.lockmember == "1")
                {
                    bool cardFileExist = McardInterface.FileExists();
                    if (!cardFileExist)
                    {
                        Application.Current.Dispatcher.Invoke(
                DispatcherPriority.Background,
                new Action(
                    () =>
                    {
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = Constants.MemberFileNotExists });
                        this.StopTimer();
                    }
                    ));
                    }
                    else
                    {
                        // retError is set by the card interface. Any text other than Success
                        // leaves the tick without action, so the next tick tries again.
                        string memberNO = McardInterface.ReadCard(out retError);
                        if (retError.Equals("Success"))
                        {
                            ObservableCollection<TUMember> memberc =
                                        UserConnect.SearchUMember(new TUMember { _card_no = memberNO });
                            if (memberc.Count <= 0)
                            {
                                Application.Current.Dispatcher.Invoke(
                    DispatcherPriority.Background,
                    new Action(
                        () =>
                        {
                            CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "没有会员信息！" });
                            this.StopTimer();
                        }
                        ));
                            }
                            else
                            {
                                if (memberc.First()._member_state != 2 && memberc.First()._member_state != 3)
                                {
                                    if (memberc.First()._acc_no == this.SelectedCustomer.CustomerCode)
                                    {
                                        return;
                                    }
                                    // First throws when the member's archive has no guest; the
                                    // exception is caught below and reported with a message box on
                                    // every tick that reads this card.
                                    tuGuest = UserConnect.SearchUGuest(new TUGuest { _archives_no = memberc.First()._archives_no }).First();
                                    Application.Current.Dispatcher.Invoke(
                        DispatcherPriority.Background,
                        new Action(
                            () =>
                            {
                                // Customer fields are filled before ResetBind with type 1, which
                                // then sets the member type and name and recomputes standards,
                                // prices and plans for all rooms.
                                this.MainGuest = tuGuest;
                                this.SelectedCustomer.ArchivesNo = memberc.First()._archives_no;
                                this.SelectedCustomer.CustomerType = "1";
                                this.SelectedCustomer.CustormerName = tuGuest._name;
                                this.SelectedCustomer.CustomerCode = memberc.First()._acc_no;
                                this.ResetBind(tuGuest, 1);

                            }
                            ));
                                }
                                else
                                {
                                    Application.Current.Dispatcher.Invoke(
                        DispatcherPriority.Background,
                        new Action(
                            () =>
                            {
                                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "该会员卡已挂失或者注销！" });
                                this.StopTimer();
                            })
                            );
                                }
                            }

                        }
                    }
                }
                else
                {
                    // Member reading is switched off in local settings, so the first tick stops
                    // the timer for good.
                    this.StopTimer();
                }

            }
            catch (Exception ex)
            {
                // Errors are reported and logged but do not stop the timer, so a persistent
                // failure repeats every two seconds.
                MessageBox.Show(ex.Message);
                ILog logger = LogManager.GetLogger(typeof(CheckInNewVM));
                logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// One ID card poll every three seconds on a thread-pool thread. With no rooms yet, a read
        /// card becomes the main guest directly. With rooms, GetSameControl may refuse a
        /// certificate already used on a room; otherwise GetMoereRoom puts the card holder into the
        /// first empty slot and the main guest is taken back from the first room. It then loads the
        /// card photo, calls ResetBind with type -1 on the UI thread, and picks the sex entry.
        /// </summary>
        private void idTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                if (false == IdInterface.FileExists())
                {
                    Application.Current.Dispatcher.Invoke(
                        DispatcherPriority.Background,
                        new Action(
                            () =>
                            {
                                CustomShowMessage.ShowMessage(null,
                                                              new EventHandlerArgs() { Message = Constants.IDFileNotExists });
                                this.StopTimerBeforeClosed();
                            }
                            ));
                }
                else
                {
                    string error = null;
                    TUGuest tugest = IdInterface.ReadCard(ref error);
                    // A null certificate number means no card was read, so the tick does nothing.
                    if (tugest._cert_no != null)
                    {
                        if (this.CheckInList.Count() == 0)
                        {
                            this.MainGuest = tugest;
                            this.MainGuest._cert_type = "0";
                        }
                        else
                        {
                            if (GetSameControl(tugest))
                            {
                                return;
                            }
                            GetMoereRoom(tugest);
                            this.MainGuest = ((TUCheckIn)this.CheckInList[0])._tuGestField;
                            // When the first room's guest has an empty certificate number that
                            // does not equal the card's, the main guest is cleared; the lazy
                            // MainGuest getter then hands out a new empty TUGuest.
                            if (string.IsNullOrEmpty(this.MainGuest._cert_no) && (tugest._cert_no != this.MainGuest._cert_no))
                            {
                                this.MainGuest = null;
                            }
                        }
                        GetMainGuestImage();
                        Application.Current.Dispatcher.Invoke(
                            DispatcherPriority.Background,
                            new Action(
                                () =>
                                {
                                    this.ResetBind(this.MainGuest, -1);
                                }));

                        SexModel sexmodel = new SexModel();
                        sexmodel.Id = MainGuest._sex == null ? 1 : (int)MainGuest._sex;
                        // Sex 0 selects the second SexList entry; null and every other value
                        // select the first.
                        SelectedSex = MainGuest._sex == null ? SexList[0] : MainGuest._sex == 0 ? SexList[1] : SexList[0];

                    }
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                ILog logger = LogManager.GetLogger(typeof(CheckInNewVM));
                logger.Error(ex.Message);
            }
        }
        /// <summary>
        /// 获取证件图片
        /// </summary>
        private void GetMainGuestImage()
        {
            // A zero-length photo is normalised to null so no empty image is decoded. The image is
            // built on the dispatcher thread because this method is reached from the ID timer
            // thread. IdImage is left unchanged when there is no photo.
            if (this.MainGuest._photo != null)
            {
                if (this.MainGuest._photo.Length <= 0)
                {
                    this.MainGuest._photo = null;
                }
                Application.Current.Dispatcher.Invoke(
                    new Action(
                        () =>
                        {
                            if (this.MainGuest._photo != null)
                            {
                                MemoryStream stream = new MemoryStream(this.MainGuest._photo);
                                BitmapImage bitmapImage = new BitmapImage();
                                bitmapImage.BeginInit();
                                bitmapImage.StreamSource = stream;
                                bitmapImage.EndInit();
                                this.IdImage = bitmapImage;

                            }
                        }));
            }
        }

        /// <summary>
        /// Loads the stored photo for guest id from the blob store and shows it as IdImage. A
        /// missing blob keeps any photo already on MainGuest, and an empty one leaves the image
        /// unchanged. It also picks the sex entry, mapping sex 2 to the second SexList entry and
        /// everything else to the first.
        /// </summary>
        public void GetMainGuestImageBySystem(long id)
        {
            SexModel sexmodel = new SexModel();
            sexmodel.Id = MainGuest._sex == null ? 1 : (int)MainGuest._sex;
            SelectedSex = MainGuest._sex == null ? SexList[0] : MainGuest._sex == 2 ? SexList[1] : SexList[0];
            byte[] photo = HotelConnect.SearchBlobFile("t_u_guest", id, "宾客相片");
            if (photo != null)
            {
                this.MainGuest._photo = photo;
            }

            if ((this.MainGuest._photo != null))
            {
                if (this.MainGuest._photo.Length <= 0)
                {
                    return;
                }
                Application.Current.Dispatcher.Invoke(
                        new Action(
                            () =>
                            {
                                MemoryStream stream = new MemoryStream(this.MainGuest._photo);
                                BitmapImage bitmapImage = new BitmapImage();
                                bitmapImage.BeginInit();
                                bitmapImage.StreamSource = stream;
                                bitmapImage.EndInit();
                                this.IdImage = bitmapImage;
                            }));
            }
        }

        /// <summary>
        /// Used when a card is read. With the same-room rule on, a certificate number already
        /// present on any room (a count above 0) is refused with a message and true is returned.
        /// </summary>
        private bool GetSameControl(TUGuest tugest)
        {
            if (HousekeepSetControl.SameRoomControl())
            {
                var tempTuGuest = this.CheckInList.Where(p => ((TUCheckIn)p)._tuGestField._cert_no == tugest._cert_no);
                if (tempTuGuest.Count() > 0)
                {
                    Application.Current.Dispatcher.Invoke(
                        new Action(
                            () =>
                            {
                                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "同一证件只能入住一间房" });
                            }));
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Submit-time variant. Each checked guest is itself in the list, so only a count above 1
        /// means the certificate is used twice; a blank certificate is also refused. With the rule
        /// off, both checks return false.
        /// </summary>
        private bool GetSameControlagain(TUGuest tugest)
        {
            if (HousekeepSetControl.SameRoomControl())
            {
                var tempTuGuest = this.CheckInList.Where(p => ((TUCheckIn)p)._tuGestField._cert_no == tugest._cert_no);
                if (string.IsNullOrWhiteSpace(tugest._cert_no) || tempTuGuest.Count() > 1)
                {
                    Application.Current.Dispatcher.Invoke(
                        new Action(
                            () =>
                            {
                                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "同一证件只能入住一间房" });
                            }));
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Stops and disposes the ID timer only while it is enabled, so a second call, or a call
        /// before GenerateTimer, does nothing.
        /// </summary>
        public void StopTimerBeforeClosed()
        {
            if (this._idReaderTimer != null)
            {
                if (this._idReaderTimer.Enabled == true)
                {
                    this._idReaderTimer.Stop();
                    this._idReaderTimer.Enabled = false;
                    this._idReaderTimer.Dispose();
                }
            }
        }

        /// <summary>
        /// Same as StopTimerBeforeClosed, for the member card timer.
        /// </summary>
        public void StopTimer()
        {
            if(this._memberReaderTimer != null)
            {
                if(this._memberReaderTimer.Enabled == true)
                {
                    this._memberReaderTimer.Stop();
                    this._memberReaderTimer.Enabled = false;
                    this._memberReaderTimer.Dispose();
                }
            }
        }

        /// <summary>
        /// 一证多房功能
        /// </summary>
        /// <param name="getguest"></param>
        private void GetMoereRoom(TUGuest getguest)
        {
            // Assigns a card holder to the first room row that has no guest name or certificate.
            // With rows selected in the grid, only those are searched, in selection order.
            // Otherwise row 0 is taken if empty, and a later row only when the row before it
            // already has a certificate, so rooms fill from the top: with A filled and B and C
            // empty, B gets the guest. At most one row is filled per call, and the guest object
            // itself is stored with its certificate type forced to "0".
            int count = this.SelectCheckInLists.Count;
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    if (string.IsNullOrEmpty(((TUCheckIn)this.SelectCheckInLists[i])._tuGestField._cert_no)
                        ||
                        string.IsNullOrEmpty(((TUCheckIn)this.SelectCheckInLists[i])._tuGestField._name))
                    {
                        ((TUCheckIn)this.SelectCheckInLists[i])._tuGestField = getguest;
                        ((TUCheckIn)this.SelectCheckInLists[i])._tuGestField._cert_type = "0";

                        ((TUCheckIn)this.SelectCheckInLists[i])._tuOrderField._cred_no = getguest._cert_no;
                        ((TUCheckIn)this.SelectCheckInLists[i])._tuOrderField._name = getguest._name;
                        return;
                    }
                }
            }
            else
            {
                for (int i = 0; i < this.CheckInList.Count(); i++)
                {
                    if (i >= 1)
                    {
                        if ((string.IsNullOrEmpty(((TUCheckIn)this.CheckInList[i])._tuGestField._cert_no)
                            ||
                             string.IsNullOrEmpty(((TUCheckIn)this.CheckInList[i])._tuGestField._name)) && !string.IsNullOrEmpty(((TUCheckIn)this.CheckInList[i - 1])._tuGestField._cert_no))
                        {
                            ((TUCheckIn)this.CheckInList[i])._tuGestField = getguest;
                            ((TUCheckIn)this.CheckInList[i])._tuGestField._cert_type = "0";

                            ((TUCheckIn)this.CheckInList[i])._tuOrderField._cred_no = getguest._cert_no;
                            ((TUCheckIn)this.CheckInList[i])._tuOrderField._name = getguest._name;
                            return;
                        }
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(((TUCheckIn)this.CheckInList[i])._tuGestField._cert_no)
                            ||
                             string.IsNullOrEmpty(((TUCheckIn)this.CheckInList[i])._tuGestField._name))
                        {
                            ((TUCheckIn)this.CheckInList[i])._tuGestField = getguest;
                            ((TUCheckIn)this.CheckInList[i])._tuGestField._cert_type = "0";

                            ((TUCheckIn)this.CheckInList[i])._tuOrderField._cred_no = getguest._cert_no;
                            ((TUCheckIn)this.CheckInList[i])._tuOrderField._name = getguest._name;
                            return;
                        }
                    }
                }
            }
        }

        private void InitWithRoom(CheckInRoomModel chenkInRoom)
        {
            // Room-path setup. After CommonInit, a non-empty room code adds one row for that room
            // and asks the police system for a guest registered there. Then the first row gets the
            // main guest, and event, price and plan are computed.
            this.CommonInit();
            if (!string.IsNullOrEmpty(chenkInRoom.RoomCode))
            {
                this.CheckInList.Add(new CTUCheckIn());
                ((TUCheckIn)this.CheckInList[0])._trRoomField._room_code = chenkInRoom.RoomCode;
                ((TUCheckIn)this.CheckInList[0])._trRoomField._room_no = chenkInRoom.RoomNo;
                ((TUCheckIn)this.CheckInList[0])._trRoomField._room_type_code = chenkInRoom.RoomTypeCode;
                this.CheckInList[0].RoomTypeName = chenkInRoom.RoomType;
                this.GetGuestInofobyPolice(chenkInRoom.RoomNo, 0);
            }
            if (this.CheckInList.Any())
            {
                ((TUCheckIn)this.CheckInList[0])._tuGestField = this.MainGuest;
                foreach (CTUCheckIn ctuCheckin in this.CheckInList)
                {
                    this.ResetRoomEvent(ctuCheckin);
                    this.ResetRoomPrice(ctuCheckin);
                    this.ResetHousePlan(ctuCheckin);
                }
            }
        }

        private void InitWithDestine(DestineManagementBusModel model)
        {
            // Reservation-path setup. It copies the reservation and its room list, runs
            // CommonInit, then overrides the defaults from the reservation: mode, main guest, day
            // count, channel, check-in type, customer and guest source. It rebuilds the standards,
            // selects the reserved one, and sets the departure and input locks. It builds one row
            // per reserve room that has a room number and state "0", keeping its reserved price,
            // activity code and manual-price flag. Each row then gets events, breakfast and plan,
            // and its reserved activity is selected.
            this.IsDestineCheckIn = true;
            this.ReserveModel = model._Reserve;
            // Every reserve room goes into ReserveRoomListModel, including those skipped later for
            // lacking a room number or state "0"; CheckIn sends this list as the reserve rooms.
            model._ReserveRoomList.ToList().ForEach(x => ReserveRoomListModel.Add(x._ReserveRoom));
            this.CheckInVisibility = Visibility.Visible;
            this.SelectRoomVisibility = Visibility.Collapsed;

            CTUCheckIn checkIn = new CTUCheckIn();
            // CommonInit resets DayNum, CheckInType and other defaults, so everything below must
            // come after it.
            CommonInit();
            // _isgroup 0 is a single reservation on tab 0 with IsModify cleared. Any other value
            // is a team on tab 1, which also hides the credit-stay panel through the
            // SelectedCheckInIndex setter.
            if (model._Reserve._isgroup == 0)
            {
                this.SelectedCheckInIndex = 0;
                this.IsModify = false;
            }
            else
            {
                this.SelectedCheckInIndex = 1;
                this.IsModifyLeft = false;
                this.GroupName = model._Reserve._groupname;
            }
            this.MainGuest._name = model._Reserve._name;
            this.MainGuest._mobile = model._Reserve._mobile;
            this.MainGuest._cert_no = model._Reserve._cred_no;
            //证件类型
            this.SelectedCertType = this.CertTypeList[0];
            //天数
            this.DayNum = (int)model._Reserve._daynum;
            //入住渠道初始
            this.CheckInChannel = this.GetCheckInChannel(model._Reserve._order_source);

            // Reserved standard type "1" is DAY, "2" TICKETS, "3" ACROSSDAY, and any other value
            // TIME. The setter also sets the day and date inputs, before the order-source lock
            // below is applied.
            if (model._Reserve._standard_type == "1")
            {
                this.CheckInType = CheckInTypeTime.DAY;
            }
            else if (model._Reserve._standard_type == "2")
            {
                this.CheckInType = CheckInTypeTime.TICKETS;
            }
            else if (model._Reserve._standard_type == "3")
            {
                this.CheckInType = CheckInTypeTime.ACROSSDAY;
            }
            else
            {
                this.CheckInType = CheckInTypeTime.TIME;
            }

            // Customer priority is member number, then unit account, then intermediary code. Only
            // the first non-blank one is used, and none leaves the walk-in default.
            if (!string.IsNullOrWhiteSpace(model._Reserve._menber_no))
            {

                MemberClient member = UserConnect.QueryUMember(new TUMember
                {
                    _acc_no = model._Reserve._menber_no
                }).First();
                if (member != null)
                {
                    var memberType = UserConnect.SearchUMemberType(new TUMemberType { _type_code = member._member_type }).First();
                    string tyName = string.Empty;
                    if (!string.IsNullOrWhiteSpace(memberType._type_name))
                    {
                        // The member display name is name/(type name plus card number), or
                        // name/(card number) when there is no type name.
                        tyName = "(" + memberType._type_name + member._card_no + ")";
                    }
                    else
                    {
                        tyName = "(" + member._card_no + ")";
                    }

                    CheckInCustomer cus = new CheckInCustomer()
                    {
                        CustomerType = "1",
                        MemberType = member._member_type,
                        CustomerCode = member._acc_no,
                        CustormerName = member._name + "/" + tyName,
                        CustormerOther = member._card_no
                    };
                    this.SelectedCustomer = cus;
                    this.GuestSource = Constants.KYHY;
                    checkIn.RoomPricePlan = Constants.FJFAHY;
                }

            }
            else if (!string.IsNullOrWhiteSpace(model._Reserve._unit_acc_no))
            {
                TUProtocolUnit unit = UserConnect.SearchUProtocolUnit(new TUProtocolUnit
                {
                    _archives_no = model._Reserve._unit_acc_no
                }).First();

                if (unit != null)
                {
                    CheckInCustomer cus = new CheckInCustomer()
                    {
                        CustomerType = "2",
                        CustomerCode = unit._archives_no,
                        CustormerName = unit._name,
                        StandardCode = unit._standard
                    };
                    this.SelectedCustomer = cus;
                    this.GuestSource = Constants.KYDW;
                    checkIn.RoomPricePlan = Constants.FJFADW;
                }
            }
            else if (!string.IsNullOrWhiteSpace(model._Reserve._medi_code))
            {
                TUMedi medi = UserConnect.SearchUMedi(new TUMedi { _medi_code = model._Reserve._medi_code }).First();
                if (medi != null)
                {
                    CheckInCustomer cus = new CheckInCustomer()
                    {
                        CustomerType = "3",
                        CustomerCode = medi._medi_code,
                        CustormerName = medi._medi_name,
                        StandardCode = medi._standard
                    };
                    this.SelectedCustomer = cus;
                    this.GuestSource = Constants.KYZJ;
                    checkIn.RoomPricePlan = Constants.FJFAZJ;
                }
            }
            else
            {
                checkIn.RoomPricePlan = Constants.FJFASK;
            }
            // The reserved standard is selected only if it is among the standards offered for the
            // reconstructed type and customer; otherwise the first one stays selected.
            this.ResetCheckinStand();
            {
                if (!string.IsNullOrEmpty(model._Reserve._standard))
                {
                    var varS =
                        this.CheckInStandardList.FirstOrDefault(x => x.StandardCode == model._Reserve._standard);
                    if (varS != null)
                    {
                        this.SelectedCheckInStandard = varS;
                    }
                }

                this.ResetOuttime();
                // Order sources 2 and 3 lock the date picker. This must come after CheckInType is
                // set, because its setter enables the picker for non-TICKETS types.
                if (model._Reserve._order_source == "2" || model._Reserve._order_source == "3")//联络单、门户
                {
                    this.IsDPEnabled = false;
                }
                //信用住
                if (model._Reserve._order_type == "6")
                {
                    // Order type 6 preselects credit stay and locks room selection;
                    // CreditInVerification then uses this preselection.
                    this.IsUseAliCreditIn = true;
                    this.SelectRoomIsEnable = false;
                }
                //线上预约
                if (model._Reserve != null && !string.IsNullOrEmpty(model._Reserve._third_order_no))
                {
                    // Reservations carrying a third-party order number hide the credit-stay panel,
                    // which also rules out credit stay in CheckIn.
                    this.AliCreditInVisibility = Visibility.Collapsed;
                }

                ObservableCollection<CTUCheckIn> ctuChecks = new ObservableCollection<CTUCheckIn>();
                foreach (ResserveRoomModel resserveRoomModel in model._ReserveRoomList)
                {
                    activityCode = resserveRoomModel._ReserveRoom._activity_code;
                    CTUCheckIn ctuCheckIn = new CTUCheckIn();
                    // Only rooms already assigned a number and in state "0" become check-in rows.
                    if (!string.IsNullOrEmpty(resserveRoomModel._RoomNumber) && resserveRoomModel._ReserveRoom._state == "0")
                    {
                        ((TUCheckIn)ctuCheckIn)._trRoomField._room_no = resserveRoomModel._RoomNumber;
                        ((TUCheckIn)ctuCheckIn)._trRoomField._room_code = resserveRoomModel._ReserveRoom._room_code;
                        ((TUCheckIn)ctuCheckIn)._trRoomField._room_type_code = resserveRoomModel._ReserveRoom._roomtype_code;
                        ctuCheckIn.RoomTypeName = resserveRoomModel._RoomTypeTitle;
                        ((TUCheckIn)ctuCheckIn)._tuOrderField._remark = resserveRoomModel._ReserveRoom._remark;
                        ((TUCheckIn)ctuCheckIn)._tuOrderField._price = resserveRoomModel._ReserveRoom._price;
                        ((TUCheckIn)ctuCheckIn)._tuOrderField._activity_code = resserveRoomModel._ReserveRoom._activity_code;
                        ((TUCheckIn)ctuCheckIn)._tuOrderField._is_handprice = resserveRoomModel._ReserveRoom._is_handprice;
                        ctuCheckIn.IsAlter = false;
                        ctuChecks.Add(ctuCheckIn);
                    }
                    // Reassigned on every pass with the rows so far sorted by room number as text,
                    // so "1002" sorts before "201".
                    this.CheckInList = ctuChecks.OrderBy(x => ((TUCheckIn)x)._trRoomField._room_no).ToObservableCollection();
                }
                if (this.CheckInList.Any())
                {
                    ((TUCheckIn)this.CheckInList[0])._tuGestField = this.MainGuest;
                    // ResetBreakFastNum is used instead of ResetRoomPrice so the reserved price
                    // stays on each row.
                    foreach (CTUCheckIn ctuCheckin in this.CheckInList)
                    {
                        this.ResetRoomEvent(ctuCheckin);
                        this.ResetBreakFastNum(ctuCheckin);
                        this.ResetHousePlan(ctuCheckin);
                        if (!string.IsNullOrEmpty(((TUCheckIn)ctuCheckin)._tuOrderField._activity_code))
                        {
                            // The reserved activity is preferred over the first one ResetRoomEvent
                            // selected. When the room's list does not offer it, it is fetched by
                            // code, added and selected; a code that is not found keeps the first
                            // activity.
                            EventRoomPriceType item =
                                ctuCheckin.EventRoomPriceTypeList.FirstOrDefault(x => x.Event_code == ((TUCheckIn)ctuCheckin)._tuOrderField._activity_code);
                            if (item != null)
                            {
                                ctuCheckin.SelectActivitytype = item;
                            }
                            else
                            {
                                THEventMain thEventMain = this.commEventMain.GetEventMain(((TUCheckIn)ctuCheckin)._tuOrderField._activity_code);
                                if (thEventMain != null)
                                {
                                    EventRoomPriceType erp = new EventRoomPriceType(thEventMain,
                                                                                    ((TUCheckIn)ctuCheckin)._trRoomField
                                                                                        ._room_type_code);
                                    ctuCheckin.EventRoomPriceTypeList.Add(erp);
                                    ctuCheckin.SelectActivitytype = erp;
                                }
                            }
                        }
                    }
                }
                this.SelectRoomVisibility = Visibility.Collapsed;
            }
        }

        private string GetCheckInChannel(string orderSource)
        {
            // Maps a reservation order source code to the name of a MarkType member. Codes 0, 1,
            // 2, 3, 4, 6 and 7 each have one; any other code, null included, returns null, which
            // then becomes CheckInChannel.
            string checkInChannel = null;
            switch (orderSource)
            {
                case "0":
                    checkInChannel = MarkType.一般入住.ToString();
                    break;
                case "1":
                    checkInChannel = MarkType.渠道入住.ToString();
                    break;
                case "4":
                    checkInChannel = MarkType.中软墙上入住.ToString();
                    break;
                case "6":

                    checkInChannel = MarkType.阿里信用住.ToString();
                    break;
                case "2":
                    checkInChannel = MarkType.联络单.ToString();
                    break;
                case "3":
                    checkInChannel = MarkType.中软门户统计.ToString();
                    break;
                case "7":
                    checkInChannel = MarkType.门禁预约.ToString();
                    break;
            }

            return checkInChannel;
        }

        //历史消费
        private void GetHistoryOrder(string archives_no)
        {
            // Builds the one-line consumption summary for a guest archive from the last history
            // order returned. It shows the room number, room type title, price, total spend from
            // the account query, and the check-in and departure times; no history clears the line.
            TUHistoryOrder hisorder = UserConnect.SearchUHistoryOrder(
                new TUHistoryOrder { _member_code = archives_no }).LastOrDefault();
            if (hisorder != null)
            {
                TRRoomType[] roomTypes = RoomConnect.SearchRRoomType(new TRRoomType()).ToArray();
                var roomType = roomTypes.FirstOrDefault(x => x._room_type_code == hisorder._roomtypecode);
                Accounts account = HotelConnect.SelectHAccountsYuee(new THAccounts { _no = hisorder._checkinno }).FirstOrDefault();
                string str = string.Format("{0} {1} ￥{2} 总消费：￥{3} 时间：{4}-{5}",
                    new Object[] { hisorder._roomno, roomType._room_type_title, hisorder._price, account.Zxf, hisorder._checkintime, hisorder._out_time });
                this.ConsumptionRecordStr = str;
            }
            else
            {
                this.ConsumptionRecordStr = "";
            }
        }

        #endregion

        #region Command

        /// <summary>
        /// Each read of this property builds a new DelegateCommand; the can-execute check always
        /// returns true, as with the other commands of this view model.
        /// </summary>
        public DelegateCommand SelectKyCommand
        {
            get
            {
                return new DelegateCommand(this.ExecSelectKyCommand, this.CanExecSelectKyCommand);
            }
        }

        private bool CanExecSelectKyCommand()
        {
            return true;
        }

        private void ExecSelectKyCommand()
        {
            // Opens the customer picker modally with GuestState 4 and state list 4, 2, 3. If
            // several customers come back, each is assigned in turn and the last one stays
            // selected. A member picked while the window has no guest name and certificate also
            // brings its archived guest in as main guest.
            this.isshowSearchTextBoxchange = 0;
            var selectWindow = new SelectCustomer(new GuestState { State = 4, SelectionMode = System.Windows.Controls.SelectionMode.Single, StateList = { 4, 2, 3 } })
            {
                Owner = Application.Current.MainWindow
            };
            selectWindow.ShowDialog();
            if (selectWindow != null && selectWindow._Customer != null)
            {
                foreach (CheckInCustomer tb in selectWindow._Customer)
                {
                    this.SelectedCustomer = tb;
                    if (this.SelectedCustomer.CustomerType == "1" &&
                        string.IsNullOrEmpty(this.MainGuest._name) && string.IsNullOrEmpty(this.MainGuest._cert_no))
                    {
                        //单选的宾客直接绑定上
                        TUGuest guest = UserConnect.SearchUGuest(new TUGuest { _archives_no = this.SelectedCustomer.ArchivesNo }).FirstOrDefault();
                        if (guest != null)
                        {
                            this.MainGuest = guest;
                        }
                    }
                }
                // A new customer changes which standards are offered, so standards come first;
                // then departure, guest source, every room's event, price and plan, and finally
                // the first room is resynced to the main guest.
                this.ResetCheckinStand();
                this.ResetOuttime();
                this.ResetGuestSouce();
                foreach (CTUCheckIn ctuCheckin in this.CheckInList)
                {
                    this.ResetRoomEvent(ctuCheckin);
                    this.ResetRoomPrice(ctuCheckin);
                    this.ResetHousePlan(ctuCheckin);
                }
                this.ResetGuest0ByMainGuest();
            }
        }

        public DelegateCommand AlterRoomPriceCommand
        {
            get
            {
                return new DelegateCommand(this.ExecAlterRoomPrice, this.CanExecAlterRoomPrice);
            }
        }

        private void ExecAlterRoomPrice()
        {
            // Manual price change for the selected rows. The user needs the TSQX0023 permission
            // and _allow_manual_price 1, at least one row must be selected, and all selected rows
            // must share a room type. After the dialog, saving with plan 1 writes the entered
            // price to every selected row, marks it manual and drops its activity. Saving any
            // other plan clears the manual flag and recomputes event, price and plan with
            // isFromGaiJia, which bypasses the manual-plan guard.
            var userT = User.GetUser();
            if (false == User.VerifyRolePerm(Constants.TSQX0023))
            {
                CustomShowMessage.ShowMessage(null,
                                              new EventHandlerArgs { Message = "当前用户没有手工房价权限" });
                return;
            }
            if (userT._allow_manual_price == null || userT._allow_manual_price != 1)
            {
                CustomShowMessage.ShowMessage(null,
                                              new EventHandlerArgs { Message = "当前用户有手工房价权限,但未设置打折下限" });
                return;
            }
            if (this.SelectCheckInLists.Count <= 0)
            {
                CustomShowMessage.ShowMessage(null,
                                              new EventHandlerArgs { Message = "请选择房间" });
                return;
            }

            string roomTypeCode = ((TUCheckIn)this.SelectCheckInLists[0])._trRoomField._room_type_code;
            foreach (CTUCheckIn ctuCheckin in this.SelectCheckInLists)
            {
                if (((TUCheckIn)ctuCheckin)._trRoomField._room_type_code != roomTypeCode)
                {
                    CustomShowMessage.ShowMessage(null,
                                  new EventHandlerArgs { Message = "改价只能选择相同房型的房间" });
                    return;
                }
            }
            ChangeRoomPrice changeRoomPrice = new ChangeRoomPrice(0m) { Owner = Application.Current.MainWindow };//<--改价格;
            changeRoomPrice.ShowDialog();
            var priceVm = changeRoomPrice.DataContext as PriceVM;
            decimal change = priceVm.Price;
            int roomPricePlan = priceVm.RoomPricePlan;
            // The discount lower limit is stored in tenths, so 8 becomes a factor of 0.8. With a
            // computed price of 300 the floor is 240, so 230 is refused. A null limit makes the
            // floor null, which Convert.ToDecimal turns into 0, so any price is accepted.
            var discountLowerLimit = userT._discount_lower_limit == null
                                                    ? (float?)null
                                                    : (float)(userT._discount_lower_limit)/10;
            float? roomprice = null;
            // The reference price is the current price for the first selected row's room type,
            // standard and activity, with the customer's CustomerCode as the code.
            var roomsPrice = this.commEventMain.GetRoomPrice(((TUCheckIn)this.SelectCheckInLists[0])._trRoomField._room_type_code,
                                                            this.CheckInType,
                                                            this.SelectedCustomer.CustomerType,
                                                            this.SelectedCustomer.CustomerCode,
                                                            this.SelectedCheckInStandard.StandardCode,
                                                            this.SelectCheckInLists[0].SelectActivitytype.Event_code,
                                                            User.GetUser()._hotel_code);
            roomprice = (Single)roomsPrice.RoomPrice;

            var newPrice = roomprice * discountLowerLimit;
            // Nothing changes unless the dialog was saved.
            if (priceVm.Issave)
            {//保存

                if (roomPricePlan == 1)
                {//手工房价
                    if (change < Convert.ToDecimal(newPrice))
                    {
                        CustomShowMessage.ShowMessage(null,
                                                  new EventHandlerArgs
                                                  {
                                                      Message = "价格不能低于" + Convert.ToDecimal(newPrice)
                                                  });
                        return;
                    }
                    foreach (CTUCheckIn ctuCheckin in this.SelectCheckInLists)
                    {
                        ((TUCheckIn)ctuCheckin)._tuOrderField._price = Convert.ToSingle(change);
                        ctuCheckin.RoomPricePlan = Constants.FJFASGFJ;

                        // A manual price drops the activity: the row gets the single placeholder
                        // entry and its order activity code is cleared.
                        ctuCheckin.EventRoomPriceTypeList.Clear();
                        ctuCheckin.EventRoomPriceTypeList.Add(new EventRoomPriceType { Event_pattern_id = 5, Event_name = "无" });
                        ctuCheckin.SelectActivitytype = ctuCheckin.EventRoomPriceTypeList[0];
                        ((TUCheckIn)ctuCheckin)._tuOrderField._activity_code = null;
                    }
                }
                else
                {
                    foreach (CTUCheckIn ctuCheckin in this.SelectCheckInLists)
                    {
                        ((TUCheckIn)ctuCheckin)._tuOrderField._is_handprice = 0;
                        this.ResetRoomEvent(ctuCheckin, true);
                        this.ResetRoomPrice(ctuCheckin, true);
                        this.ResetHousePlan(ctuCheckin, true);
                    }
                }
            }
        }

        private bool CanExecAlterRoomPrice()
        {
            return true;
        }

        public DelegateCommand CheckInTypeChang
        {
            get
            {
                return new DelegateCommand(this.ExecCheckInTypeChang, this.CanExecCheckInTypeChang);
            }
        }

        private bool CanExecCheckInTypeChang()
        {
            return true;
        }

        private void ExecCheckInTypeChang()
        {
            // A new check-in type needs new standards first, then the departure and day count,
            // then every room's event, price and plan.
            this.ResetCheckinStand();
            this.ResetOuttime();
            this.ResetDayNum();
            foreach (CTUCheckIn ctuCheckin in this.CheckInList)
            {
                this.ResetRoomEvent(ctuCheckin);
                this.ResetRoomPrice(ctuCheckin);
                this.ResetHousePlan(ctuCheckin);
            }
        }

        public DelegateCommand MakeCardCommand
        {
            get
            {
                return new DelegateCommand(this.ExecMakeCard, CanExecMakeCard);
            }
        }

        private void ExecMakeCard()
        {
            MessageBox.Show("功能待实现");
        }

        private bool CanExecMakeCard()
        {
            return true;
        }

        public DelegateCommand<object> AddTogetherCommand
        {
            get
            {
                return new DelegateCommand<object>(this.ExecAddTogether, this.CanExecAddTogether);
            }
        }

        private void ExecAddTogether(object obj)
        {
            // obj is the room number of the row. The ID timer is stopped while the companion
            // dialog is open, and a new one is created afterwards. When the dialog's list holds
            // fewer than ten guests, they are copied into a ten-slot array that becomes the row's
            // companions; on cancel, the dialog's tempGuests are stored instead.
            string roomnum = obj.ToString();
            CTUCheckIn cTUCheckIn =
               this.CheckInList.FirstOrDefault(x => ((TUCheckIn)x)._trRoomField._room_no == roomnum);
            if (cTUCheckIn != null)
            {
                StopTimerBeforeClosed();
                TogetherNew together = new TogetherNew(((TUCheckIn)cTUCheckIn)._Tutogethers) { Owner = Application.Current.MainWindow };
                together.ShowDialog();
                GenerateTimer();
                TUGuest[] togest = new TUGuest[10];
                ObservableCollection<TogetherModel> ctuTogether = new ObservableCollection<TogetherModel>();
                TogetherNewViewModel vm = together.DataContext as TogetherNewViewModel;
                if (vm != null)
                {
                    ctuTogether = vm.TogetherObc;
                    if (ctuTogether.Count < 10)
                    {
                        for (int i = 0; i < ctuTogether.Count; i++)
                        {
                            togest[i] = ctuTogether[i].TuGuest;
                        }
                    }
                    if (vm.iscancel == false)
                    {
                        ((TUCheckIn)cTUCheckIn)._Tutogethers = togest;
                    }
                    else//<--选中取消
                    {
                        ((TUCheckIn)cTUCheckIn)._Tutogethers = vm.tempGuests;
                    }

                }
            }
        }

        private bool CanExecAddTogether(object obj)
        {
            return true;
        }

        public DelegateCommand SelectRoomCommand
        {
            get
            {
                return new DelegateCommand(this.ExecSelectRoom, this.CanExecSelectRoom);
            }
        }

        private void ExecSelectRoom()
        {
            // Opens the room picker for the current time with the current day count (0 counts as
            // 1) and check-in type; the chosen rooms come back through selectRoom_ReturnSelect.
            SelectRoom selectRoom = new SelectRoom(
                    new SelectRoomPar
                    {
                        SelectBoxType = true,
                        SelectRoomType = "2",
                        BookTime = DateTime.Now,
                        Days = this.DayNum == 0 ? 1 : this.DayNum,
                        StandardType = this.CheckInType
                    });
            selectRoom.ReturnSelect += this.selectRoom_ReturnSelect;
            selectRoom.ShowDialog();
        }

        private void selectRoom_ReturnSelect(object sender, EventArgs e)
        {
            // Adds the rooms picked in the dialog, reporting and skipping any room number already
            // in the list. Every row, old and new, then gets a police lookup and its event, price
            // and plan recomputed.
            SelectRoom selectRoomWin = sender as SelectRoom;
            if (selectRoomWin != null)
            {
                var selectRoomVM = selectRoomWin.DataContext as SelectRoomViewModel;
                if (selectRoomVM != null)
                {
                    ObservableCollection<RoomClient> rom = selectRoomVM.SelectRoomClientObc;
                    ObservableCollection<CTUCheckIn> checks = new ObservableCollection<CTUCheckIn>();
                    List<RoomClient> roomClients =
                        rom.Distinct(new Compare<RoomClient>((x, y) => x.Room._room_type_code == y.Room._room_type_code)).ToList();

                    foreach (RoomClient roomClient in roomClients)
                    {
                        CTUCheckIn ckTemp = new CTUCheckIn();
                        ((TUCheckIn)ckTemp)._trRoomField = EquivelantStructureConversion<Model.RoomService.TRRoom, Model.RoomService.TRRoom>.Convert(roomClient.Room);
                        int breakfast = 0;
                        ((TUCheckIn)ckTemp)._tuOrderField._breakfast = breakfast.ToString();
                    }
                    foreach (RoomClient roomClient in rom)
                    {
                        CTUCheckIn checkin = new CTUCheckIn();
                        ((TUCheckIn)checkin)._trRoomField = EquivelantStructureConversion<Model.RoomService.TRRoom, Model.RoomService.TRRoom>.Convert(roomClient.Room);
                        checkin.RoomTypeName = roomClient.RoomType;
                        int isSameRoomNo =
                            this.CheckInList.Where(
                                p =>
                                ((TUCheckIn)p)._trRoomField._room_no ==
                                ((TUCheckIn)checkin)._trRoomField._room_no).Count();
                        if (isSameRoomNo >= 1)
                        {
                            CustomShowMessage.ShowMessage(null,
                                new EventHandlerArgs
                                {
                                    Message = ((TUCheckIn)checkin)._trRoomField._room_no + "号房间当次已选"
                                });
                        }
                        else
                        {
                            checks.Add(checkin);
                        }

                    }
                    // The current first row is given a fresh empty guest before merging. After
                    // sorting by room number another row may come first, and only the new first
                    // row is given MainGuest.
                    if (this.CheckInList.Count > 0)
                    {
                        ((TUCheckIn)this.CheckInList[0])._tuGestField = null;
                        ((TUCheckIn)this.CheckInList[0])._tuGestField = new TUGuest();
                    }
                    // Union keeps the existing rows and appends the new ones; the whole list is
                    // then ordered by room number text and reassigned, which raises the
                    // CheckInList change.
                    this.CheckInList = this.CheckInList.Union(checks).OrderBy(x => ((TUCheckIn)x)._trRoomField._room_no).ToObservableCollection();
                    if (this.CheckInList.Any())
                    {
                        ((TUCheckIn)this.CheckInList[0])._tuGestField = this.MainGuest;
                        for (int i = 0; i < this.CheckInList.Count; i++)
                        {
                            this.GetGuestInofobyPolice(((TUCheckIn)this.CheckInList[i])._trRoomField._room_no, i);
                            this.ResetRoomEvent(this.CheckInList[i]);

                            this.ResetRoomPrice(this.CheckInList[i]);
                            this.ResetHousePlan(this.CheckInList[i]);
                        }
                    }
                }
            }
        }

        private bool CanExecSelectRoom()
        {
            return true;
        }

        public DelegateCommand<object> SelectEventCommand
        {
            get
            {
                return new DelegateCommand<object>(this.ExecSelectEventCommand, this.CanExecSelectEventCommand);
            }
        }

        private void ExecSelectEventCommand(object obj)
        {
            // Reprices the room after its activity selection changed; manually priced rooms keep
            // their price. obj is the room number.
            string roomnum = obj.ToString();
            CTUCheckIn tuordercheckin =
                this.CheckInList.FirstOrDefault(
                    x => ((TUCheckIn)x)._trRoomField._room_no == roomnum);

            if (tuordercheckin.RoomPricePlan != Constants.FJFASGFJ)
            {
                this.ResetRoomPrice(tuordercheckin);
            }
        }

        private bool CanExecSelectEventCommand(object obj)
        {
            return true;
        }

        public DelegateCommand AllCheckInCommand
        {
            get
            {
                return new DelegateCommand(this.ExecAllCheckIn, this.CanExecAllCheckIn);
            }
        }

        private void ExecAllCheckIn()
        {
            // Submits every row, then stops the member card timer whether or not the check-in
            // succeeded.
            this.CheckIn(true);
            this.StopTimer();
        }

        private bool CanExecAllCheckIn()
        {
            return true;
        }

        private void CheckIn(bool isAllCheckIn)
        {
            #region EntityDeclation

            // Full submit path. It refuses an empty room list, builds the team, reservation and
            // check-in type for the current mode, turns the chosen rows into TUCheckIn models
            // through CtorCheckInList, and checks them with DataCheck. It stops the ID timer,
            // offers credit stay for a single room in single mode with the panel visible, and
            // calls UserConnect.CheckInNew. On success it stops both timers, refreshes the room
            // state, then prints, collects deposits and makes cards in that order before closing.
            // A failure shows the service messages and leaves the window open.
            TUTeam team = new TUTeam();
            TUReserve reserve = new TUReserve();
            List<TUReserveRoom> reserveRoomList = new List<TUReserveRoom>();
            List<TUCheckIn> checkInList = new List<TUCheckIn>();
            CheckIntype checkinType = CheckIntype.NORMALCHECKIN;

            #endregion 实体声明

            #region NullReferCheck

            if (this.CheckInList.Count == 0)
            {
                CustomShowMessage.ShowMessage(null,
                    new EventHandlerArgs { Message = "至少选择一间房入住" });
                return;
            }
            #endregion 空检

            #region CtorTeamReserveReserveRoomCheckInTypeModel
            // The four values are passed by ref because the helper may null team, reserve and room
            // list depending on mode and reservation.
            CtorTeamReserveReserveRoomCheckInTypeModel(ref team, ref reserve, ref reserveRoomList, ref checkinType);
            #endregion 构造团队，预留单，预留房间，入住类型模型

            #region CtorCheckInModel

            List<Model.UserModels.CTUCheckIn> cTUCheckInList = CtorCheckInList(isAllCheckIn);
            if (cTUCheckInList != null)
            {
                // Each submitted model is a new TUCheckIn pointing at the row's order, guest,
                // companions and room.
                cTUCheckInList.ForEach(
                    x => checkInList.Add(new TUCheckIn
                    {
                        _tuOrderField = ((TUCheckIn)x)._tuOrderField,
                        _tuGestField = ((TUCheckIn)x)._tuGestField,
                        _Tutogethers = ((TUCheckIn)x)._Tutogethers,
                        _trRoomField = ((TUCheckIn)x)._trRoomField
                    }));
            }
            else
            {
                return;
            }
            #endregion 构造入住模型

            if (!DataCheck(checkInList))
            {
                return;
            }

            this.StopTimerBeforeClosed();
            bool useCreditIn = false;
            // Credit stay is only considered for exactly one room, on the single tab, while the
            // credit panel is visible.
            if (checkInList.Count == 1 && this.SelectedCheckInIndex == 0 && this.AliCreditInVisibility == Visibility.Visible)
            {
                useCreditIn = CreditInVerification(checkInList.First()._tuOrderField, checkInList.First()._tuGestField);
            }
            if (useCreditIn)
            {
                // Order type 6 marks the order for credit stay before it is sent.
                checkInList[0]._tuOrderField._order_type = "6";//阿里信用住
            }

            CheckInResponse response = new CheckInResponse();
            try
            {
                response = UserConnect.CheckInNew(checkinType, reserve, team, reserveRoomList != null ? reserveRoomList.ToArray() : null, checkInList != null ? checkInList.ToArray() : null);
            }
            catch (Exception ex)
            {
                CustomShowMessage.ShowMessage(null,
                    new EventHandlerArgs { Message = ex.Message });
                return;
            }
            if (response.IsSuccess)
            {
                CustomShowMessage.ShowMessage(null,
                    new EventHandlerArgs { Message = response.Result });
                this.StopTimerBeforeClosed();
                this.StopTimer();
                // The room codes of the submitted rows are passed on for a room-state refresh
                // before the voucher, deposit and card steps run.
                MessageEx.RefreshRoomStateEx(cTUCheckInList.Select(cc => ((TUCheckIn)cc)._trRoomField._room_code).ToList());
                PrintVoucher(response, team, cTUCheckInList);
                PayDeposit(cTUCheckInList, response, useCreditIn);
                MakeCard(cTUCheckInList, response);
                // Close goes to recipients of type CheckInNew through the MVVM Light messenger.
                Messenger.Default.Send<string, CheckInNew>("Close");
            }
            else
            {
                CustomShowMessage.ShowMessage(null,
                    new EventHandlerArgs { Message = response.Result });
                if (!string.IsNullOrWhiteSpace(response.ThridResult))
                {
                    CustomShowMessage.ShowMessage(null,
                        new EventHandlerArgs { Message = response.ThridResult });
                }
            }
        }

        private bool DataCheck(List<TUCheckIn> checkInList)
        {
            #region 空检

            // Checks run in this order: at least one row, then a main guest name and certificate
            // on the single tab or a group name on the team tab, then a selected standard with a
            // code, then a departure not before the local current time. Last, each row needs a
            // guest name and certificate, an order standard, and must pass the same-certificate
            // rule. The first failure shows its message and returns false.
            if (checkInList == null || checkInList.Count == 0)
            {
                CustomShowMessage.ShowMessage(null,
                    new EventHandlerArgs { Message = "至少选择一间房入住" });
                return false;
            }

            #endregion 空检

            #region 名字和证件空检

            if (SelectedCheckInIndex == 0)
            {
                if (string.IsNullOrWhiteSpace(this.MainGuest._name) || string.IsNullOrWhiteSpace(this.MainGuest._cert_no))
                {
                    CustomShowMessage.ShowMessage(null,
                        new EventHandlerArgs { Message = "主客姓名或证件号不能为空" });
                    return false;
                }
            }
            else
            {
                if (string.IsNullOrWhiteSpace(this.GroupName))
                {
                    CustomShowMessage.ShowMessage(null,
                        new EventHandlerArgs { Message = "团名不能为空" });
                    return false;
                }
            }

            #endregion 名字和证件空检

            #region 入住标准

            if (this.SelectedCheckInStandard == null || this.SelectedCheckInStandard.StandardCode == null)
            {
                CustomShowMessage.ShowMessage(null,
                    new EventHandlerArgs { Message = "入住标准不能为空" });
                return false;
            }

            #endregion 入住标准

            #region 日期不能小于当前时间

            if (this.OutTime != null && this.OutTime < DateTime.Now)
            {
                CustomShowMessage.ShowMessage(null,
                    new EventHandlerArgs { Message = "预离时间不能小于当前时间" });
                return false;
            }

            #endregion 日期不能小于当前时间

            #region CheckList 数据检查

            foreach (TUCheckIn checkin in checkInList)
            {
                if (string.IsNullOrWhiteSpace(checkin._tuGestField._name) || string.IsNullOrWhiteSpace(checkin._tuGestField._cert_no))
                {
                    CustomShowMessage.ShowMessage(null,
                        new EventHandlerArgs { Message = "姓名或证件号不能为空" });
                    return false;
                }

                // _standard is filled by CtorCheckInList from the selected standard, so this fails
                // only when that code is blank.
                if (string.IsNullOrWhiteSpace(checkin._tuOrderField._standard))
                {
                    CustomShowMessage.ShowMessage(null,
                        new EventHandlerArgs { Message = "入住标准不能为空" });
                    return false;
                }

                if (this.GetSameControlagain(checkin._tuGestField))
                {
                    return false;
                }
            }

            #endregion CheckList 数据检查

            return true;
        }

        /// <summary>
        /// 信用住判断
        /// </summary>
        /// <param name="order"></param>
        /// <param name="guest"></param>
        /// <returns></returns>
        private Boolean CreditInVerification(TUOrder order, TUGuest guest)
        {
            // Decides whether the single order uses credit stay, and a flag of -1 triggers a fresh
            // query. Flag 0 declines, warning only if credit stay was preselected. Flag 1 checks
            // the guest. 成功 asks the user unless credit stay was preselected, in which case the
            // preselection decides. 1 offers signing up and uses the answer. 0 and any other reply
            // decline, showing the reply only when preselected. Any other flag value declines.
            var useCreditIn = false;
            if (this.CreditInNetSignFlag == -1)
            {
                string qlyhotelcode = User.GetHotel()._qlyhotelcode;
                var aliCreditInSign = UserConnect.CheckAliOfflineRegistration(qlyhotelcode);
                this.CreditInNetSignFlag = Convert.ToInt32(aliCreditInSign);
            }
            switch (this.CreditInNetSignFlag)   //<--0.未签署,1.签署完整,-1:未设定
            {
                case 0: //非阿里信用住押金入住时，不弹框提示
                    if (IsUseAliCreditIn)
                    {
                        CustomShowMessage.ShowMessage(
                       null,
                       new EventHandlerArgs
                       {
                           Message = "该酒店没有签约阿里信用住,请检查"
                       });
                    }
                    useCreditIn = false;
                    break;
                case 1:
                    var resultCredit = UserConnect.CheckQualification(order, guest);
                    switch (resultCredit)
                    {
                        case "成功":
                            if (!IsUseAliCreditIn && (UMessageBox.Show(Constants.TOOLTIPTITLE, "该用户可享受信用住服务免押金、免排队、免查房、秒退房,是否使用信用住?") == true))
                            {
                                useCreditIn = true;
                            }
                            else
                            {
                                useCreditIn = IsUseAliCreditIn;
                            }

                            break;
                        case "1":

                            if (UMessageBox.Show(Constants.TOOLTIPTITLE, "该用户签约后可享受信用住服务免押金、免排队、免查房、秒退房,是否签约并使用信用住?") == true)
                            {
                                useCreditIn = true;
                            }
                            else
                            {
                                useCreditIn = false;
                            }

                            break;
                        case "0":
                            if (IsUseAliCreditIn)
                            {
                                CustomShowMessage.ShowMessage(
                                    null,
                                    new EventHandlerArgs
                                    {
                                        Message = "该用户无信用住资格,请检查"
                                    });
                            }
                            useCreditIn = false;
                            break;
                        default:
                            if (IsUseAliCreditIn)
                            {
                                CustomShowMessage.ShowMessage(
                                null,
                                new EventHandlerArgs
                                {
                                    Message = resultCredit
                                });
                            }
                            useCreditIn = false;
                            break;
                    }
                    break;
            }
            return useCreditIn;
        }

        private void MakeCard(List<CTUCheckIn> cTUCheckInList, CheckInResponse response)
        {
            // Opens the door-lock window once per submitted room, using the response's check-in
            // time and the row's due check-out time, for rooms with an interface code while the
            // lock setting is "1".
            for (int i = 0; i < cTUCheckInList.Count; i++)
            {
                DoorLockModel doorLockModel = new DoorLockModel();
                doorLockModel.TrRoom = RoomConnect.SearchRRoom(new Model.RoomService.TRRoom { _room_code = ((TUCheckIn)cTUCheckInList[i])._trRoomField._room_code }).First();
                doorLockModel.CheckInTime = response.CheckinTime;
                doorLockModel.DueCheckOutTime = ((TUCheckIn)cTUCheckInList[i])._tuOrderField._due_check_out_time;
                if (!string.IsNullOrWhiteSpace(doorLockModel.TrRoom._interface_code) && this.lockIsActived == "1")
                {
                    DoorLockProcess.ShowDoorLockUI(doorLockModel, 0);
                }
            }
        }

        private void PayDeposit(List<CTUCheckIn> cTUCheckInList, CheckInResponse response, bool useCreditIn)
        {

            // Opens the deposit window after a check-in. It is skipped for reservation check-ins
            // with order source and order type 6, and for credit-stay check-ins whose third-party
            // step succeeded; it also returns on one specific third-party success text. The
            // suggested deposit is summed over rooms: each adds its room type's _first_deposit
            // plus a per-day deposit times the order's days. Team check-ins build a team account
            // order, and single ones load the first room's order and set the sum on it.
            if (this.IsDestineCheckIn && this.ReserveModel != null && this.ReserveModel._order_source == "6" && this.ReserveModel._order_type == "6")
            {
                return;
            }


            if (!useCreditIn || (useCreditIn && !response.ThirdIsSuceess))
            {
                if (response.ThridResult != null)
                {
                    if (response.ThridResult.Equals("携程闪住入住成功"))
                    {
                        return;
                    }
                }
                AccountsOrder accountsOrder;

                // float? arithmetic applies: a null deposit from any lookup makes that room's
                // total, and with it the sum, null.
                float? payDepositSum = new float?(0);
                float? roomprice = new float?(0);
                float? initialDeposit = 0;
                float? firstDeposit = 0;
                foreach (CTUCheckIn checkIn in cTUCheckInList)
                {
                    roomprice = new float?(0);
                    initialDeposit = new float?(0);
                    firstDeposit = new float?(0);
                    string mtype = string.Empty;
                    // The per-day deposit comes from the price table matching the check-in type
                    // and guest source. When no row exists, it falls back to the room type's price
                    // for that source, rounded up by GetAdvanceRoomFee. TIME check-ins add no
                    // per-day deposit.
                    switch (this.CheckInType)
                    {
                        case CheckInTypeTime.DAY:
                            {
                                switch (this.GuestSource)
                                {
                                    case "散客":
                                        {
                                            // Walk-in guests use the price row of the member type
                                            // flagged _system_default "0".
                                            ObservableCollection<TUMemberType> srmemberTypes =
                                                UserConnect.SearchUMemberType(new TUMemberType
                                                {
                                                    _system_default = "0"
                                                });
                                            if (srmemberTypes.Count > 0)
                                            {
                                                mtype = srmemberTypes.First()._type_code;
                                                ObservableCollection<TURoomPrice> temproomprice =
                                                    UserConnect.QueryURoomPrice(new TURoomPrice
                                                    {
                                                        _type_code = mtype,
                                                        _roomtype_code = ((TUCheckIn)checkIn)._trRoomField._room_type_code
                                                    });
                                                if (temproomprice.Count > 0)
                                                {
                                                    firstDeposit = temproomprice.First()._first_deposit;
                                                }
                                                else
                                                {
                                                    TRRoomType[] roomTypes =
                                                    RoomConnect.SearchRRoomType(new TRRoomType
                                                    {
                                                        _room_type_code = ((TUCheckIn)checkIn)._trRoomField._room_type_code
                                                    });

                                                    if (roomTypes.Any())
                                                    {
                                                        roomprice = roomTypes[0]._individual_price;
                                                        firstDeposit = roomprice.HasValue ? GetAdvanceRoomFee(roomprice.Value) : 0;
                                                    }
                                                }

                                            }
                                        }
                                        break;
                                    case "会员":
                                        {
                                            ObservableCollection<TUMember> tuMembers = UserConnect.SearchUMember(
                                                new TUMember { _acc_no = this.SelectedCustomer.CustomerCode });
                                            if (tuMembers.Count > 0)
                                            {
                                                mtype = tuMembers.First()._member_type;
                                                ObservableCollection<TURoomPrice> temproomprice =
                                                    UserConnect.QueryURoomPrice(new TURoomPrice
                                                    {
                                                        _type_code = mtype,
                                                        _roomtype_code = ((TUCheckIn)checkIn)._trRoomField._room_type_code
                                                    });

                                                if (temproomprice.Count > 0)
                                                {
                                                    firstDeposit = temproomprice.First()._first_deposit;
                                                }
                                                else
                                                {
                                                    TRRoomType[] roomTypes =
                                                    RoomConnect.SearchRRoomType(new TRRoomType
                                                    {
                                                        _room_type_code = ((TUCheckIn)checkIn)._trRoomField._room_type_code
                                                    });

                                                    if (roomTypes.Any())
                                                    {
                                                        roomprice = roomTypes[0]._members_price;
                                                        firstDeposit = roomprice.HasValue ? GetAdvanceRoomFee(roomprice.Value) : 0;
                                                    }
                                                }
                                            }
                                        }
                                        break;
                                    case "单位":
                                        {
                                            ObservableCollection<TUProtocolPrice> protocolPrice =
                                                UserConnect.SearchUProtocolPrice(
                                                    new TUProtocolPrice
                                                    {
                                                        _archives_no = this.SelectedCustomer.CustomerCode,
                                                        _room_type_code = ((TUCheckIn)checkIn)._trRoomField._room_type_code
                                                    });
                                            if (protocolPrice.Count > 0)
                                            {
                                                firstDeposit = protocolPrice.First()._first_deposit;
                                            }
                                            else
                                            {
                                                TRRoomType[] roomTypes =
                                                    RoomConnect.SearchRRoomType(new TRRoomType
                                                    {
                                                        _room_type_code = ((TUCheckIn)checkIn)._trRoomField._room_type_code
                                                    });
                                                if (roomTypes.Any())
                                                {
                                                    roomprice = roomTypes[0]._agreement_price;
                                                    firstDeposit = roomprice.HasValue ? GetAdvanceRoomFee(roomprice.Value) : 0;
                                                }
                                            }
                                        }
                                        break;
                                    case "中介":
                                        {
                                            ObservableCollection<TUMedRakeBack> mediRakes =
                                                UserConnect.SearchUMedRakeBack(
                                                    new TUMedRakeBack
                                                    {
                                                        _medi_code = this.SelectedCustomer.CustomerCode,
                                                        _room_type_code = ((TUCheckIn)checkIn)._trRoomField._room_type_code
                                                    });
                                            if (mediRakes.Count > 0)
                                            {
                                                firstDeposit = mediRakes.First()._first_deposit;
                                            }
                                            else
                                            {
                                                TRRoomType[] roomTypes =
                                                    RoomConnect.SearchRRoomType(new TRRoomType
                                                    {
                                                        _room_type_code = ((TUCheckIn)checkIn)._trRoomField._room_type_code
                                                    });
                                                if (roomTypes.Any())
                                                {
                                                    roomprice = roomTypes[0]._mediation_price;
                                                    firstDeposit = roomprice.HasValue ? GetAdvanceRoomFee(roomprice.Value) : 0;
                                                }
                                            }
                                        }
                                        break;
                                }

                                break;
                            }
                        case CheckInTypeTime.TICKETS:
                            {
                                // Hour prices are looked up by standard code, with the room type
                                // code sent in the _room_code field; special prices below use the
                                // same pairing.
                                TRHourRoomPrice[] roomHourPrice =
                                 RoomConnect.SearchRHourRoomPrice(
                                     new TRHourRoomPrice
                                     {
                                         _z_code = this.SelectedCheckInStandard.StandardCode,
                                         _room_code = ((TUCheckIn)checkIn)._trRoomField._room_type_code
                                     });

                                if (roomHourPrice.Any())
                                {
                                    firstDeposit = roomHourPrice[0]._deposit;
                                }
                                else
                                {
                                    TRRoomType[] roomTypes =
                                        RoomConnect.SearchRRoomType(new TRRoomType
                                        {
                                            _room_type_code = ((TUCheckIn)checkIn)._trRoomField._room_type_code
                                        });
                                    if (roomTypes.Any())
                                    {
                                        roomprice = roomTypes[0]._individual_price;
                                        firstDeposit = roomprice.HasValue ? GetAdvanceRoomFee(roomprice.Value) : 0;
                                    }
                                }
                            }
                            break;
                        case CheckInTypeTime.ACROSSDAY:
                            {
                                TRSpecialRoomPrice[] roomSpecialPrice =
                                    RoomConnect.SearchRSpecialRoomPrice(
                                        new TRSpecialRoomPrice
                                        {
                                            _plan_code = this.SelectedCheckInStandard.StandardCode,
                                            _room_code = ((TUCheckIn)checkIn)._trRoomField._room_type_code
                                        });

                                if (roomSpecialPrice.Any())
                                {
                                    firstDeposit = roomSpecialPrice[0]._deposit;
                                }
                                else
                                {
                                    TRRoomType[] roomTypes =
                                        RoomConnect.SearchRRoomType(new TRRoomType
                                        {
                                            _room_type_code = ((TUCheckIn)checkIn)._trRoomField._room_type_code
                                        });
                                    if (roomTypes.Any())
                                    {
                                        roomprice = roomTypes[0]._individual_price;
                                        firstDeposit = roomprice.HasValue ? GetAdvanceRoomFee(roomprice.Value) : 0;
                                    }
                                }
                            }
                            break;
                        case CheckInTypeTime.TIME:
                            break;
                    }
                    TRRoomType[] trRoomtypes = RoomConnect.SearchRRoomType(
                           new TRRoomType { _room_type_code = ((TUCheckIn)checkIn)._trRoomField._room_type_code });
                    if (trRoomtypes.Length > 0)
                    {
                        initialDeposit = trRoomtypes[0]._first_deposit;
                    }
                    // Example: a room type _first_deposit of 100, a per-day deposit of 300 and 2
                    // days give 700 for that room.
                    initialDeposit = initialDeposit + (firstDeposit * ((TUCheckIn)checkIn)._tuOrderField._days);
                    payDepositSum = payDepositSum + initialDeposit;
                }
                if (this.SelectedCheckInIndex == 1)//入住方式==团队
                {
                    var team =
                        UserConnect.SearchUTeam(new TUTeam { _rela_code = response.RelaCode }).FirstOrDefault();
                    // For a team, the account order is built from the team saved by the check-in,
                    // found by the response's RelaCode. The intermediary, unit or member name is
                    // filled only for the matching market type.
                    accountsOrder = new AccountsOrder()
                    {
                        GroupMark = "2",
                        GroupName = team._team_name,
                        _market_type = team._market_type,
                        PayDeposit = payDepositSum,
                        _name = "团队总账务",
                        MediName =
                            team._market_type == Constants.KYZJ
                                ? UserConnect.SearchUMedi(new TUMedi { _medi_code = team._unit_acc_no }).FirstOrDefault()._medi_name
                                : null,
                        Uname =
                            team._market_type == Constants.KYDW
                                ? UserConnect.SearchUProtocolUnit(new TUProtocolUnit { _archives_no = team._unit_acc_no }).FirstOrDefault()._name
                                : null,
                        CardNo =
                            team._market_type == Constants.KYHY
                                ? UserConnect.SearchUMember(new TUMember { _acc_no = team._menber_no }).FirstOrDefault()._card_no
                                : null,
                        _check_in_time = team._in_time,
                        _due_check_out_time = team._out_time,
                        RelaCode = team._rela_code,
                        _address = this.MainGuest._address,
                        _hotelcode = ((TUCheckIn)cTUCheckInList[0])._tuOrderField._hotelcode,
                        _member_acc_no = team._market_type == Constants.KYHY ? team._menber_no : null
                    };
                    // The standard name comes from the table for the team's standard type: 1 day
                    // standards, 2 hour rooms, 3 special plans; other types leave it unset.
                    switch (team._standard_type)
                    {
                        case "1":
                            accountsOrder.StandardName =
                                HotelConnect.SearchHStandard(new THStandard { _standard_code = team._standard }).
                                    FirstOrDefault()._standard_name;
                            break;

                        case "2":
                            accountsOrder.StandardName =
                                RoomConnect.SearchRHourRoom(new TRHourRoom { _z_code = team._standard }).
                                    FirstOrDefault()._z_name;
                            break;
                        case "3":
                            accountsOrder.StandardName =
                                RoomConnect.SearchRSpecialRoom(new TRSpecialRoom { _plan_code = team._standard }).
                                    FirstOrDefault()._planname;
                            break;
                    }
                }
                else
                {
                    // A single or joint check-in looks up the order of the first submitted room by
                    // its room number.
                    accountsOrder =
                     UserConnect.QueryUOrder(new TUOrder
                     {
                         _room_no = ((TUCheckIn)cTUCheckInList[0])._trRoomField._room_no
                     }).FirstOrDefault();
                    accountsOrder.PayDeposit = payDepositSum;
                }
                PayDepositCheckinWindow payDeposit =
                     new PayDepositCheckinWindow(accountsOrder, new ObservableCollection<Accounts>(), String.Empty, 0);
                payDeposit.ShowDialog();
            }
        }

        public static float GetAdvanceRoomFee(float p)
        {
            // Rounds a price up to the next step of its leading digit: the integer part keeps its
            // digit count, and the leading digit is raised by one with zeros after it. 268.5 gives
            // 300, 98 gives 100 and 1000 gives 2000; a price below 1 gives 1.
            int num = (int)p;
            int fristchar = Convert.ToInt32(num.ToString().Substring(0, 1));
            int len = num.ToString().Length;
            return (float)((fristchar + 1) * Math.Pow(10, len - 1));
        }

        private void PrintVoucher(CheckInResponse response, TUTeam team, List<CTUCheckIn> cTUCheckInList)
        {
            // Picks the voucher by mode and room count: the team voucher on the team tab,
            // otherwise the single voucher for one room or the joint voucher for several.
            if (this.SelectedCheckInIndex == 1)//<--入住方式团队入住
            {//<--正常团房打印和联房凭证和每间房都有房的凭条
                this.PrintTeamVoucher(response, team, cTUCheckInList);
            }
            else if (cTUCheckInList.Count == 1)
            {
                this.PrintSingleRoomVoucher(response, cTUCheckInList, 0);
            }
            else if (cTUCheckInList.Count > 1)//<--多间房
            {//<--正常团房打印和联房凭证和每间房都有房的凭条
                this.PrintAllianceRoomVoucher(response, cTUCheckInList);
            }
        }

        private void PrintSingleRoomVoucher(CheckInResponse response, List<CTUCheckIn> cTUCheckInList, int i)
        {
            // Prints the guest check-in voucher for row i. Exactly one of the company,
            // intermediary, walk-in customer or member card fields is filled, chosen by guest
            // source. The flag argument to Print is "1" when the row has a third-party order
            // number different from the response's order number, otherwise "0".
            if (cTUCheckInList[i] != null)
            {
                string hh = HotelConnect.SearchHSysConstant(new THSysConstant { _code = Constants.PRINTKNOW }).FirstOrDefault()._first_value;
                // Service guide lines come from the PRINTKNOW constant, split on either carriage
                // return or line feed with empty entries dropped. A successful third-party step
                // appends its remark numbered after them, so three lines give 4.remark.
                List<string> hisRecode = hh.Split("\r\n".ToCharArray(),
                      StringSplitOptions.RemoveEmptyEntries).ToList();
                if (response.ThirdIsSuceess)
                {
                    hisRecode.Add((hisRecode.Count + 1).ToString() + "." + response.ThirdRemark);
                }
                CheckInPrintModel checkInPrintModel = new CheckInPrintModel
                {
                    InvoiceName = "宾客入住单",
                    HotelName = User.GetHotel()._name,
                    PrintTime = DateTime.Now.ToString("yyyy-MM-d HH:mm"),
                    InvoiceNo = SerialNoConnect.GetBillNo("RZD"),

                    LogoSourceA4 = CommonFun.GetHotelLogo(),
                    SoftOpeningSourceA4 = "/ResoureAndStyle;component/Image/softOpening.png",
                    LogoSource76 = CommonFun.GetHotelLogo(),
                    QRSource76 = CommonFun.GetHotelQR(),

                    Address = this.MainGuest._address,
                    Company = Constants.KYDW.Equals(this.GuestSource) ? this.SelectedCustomer.CustormerName + "(单位)" : null,
                    Mediation = Constants.KYZJ.Equals(this.GuestSource) ? this.SelectedCustomer.CustormerName + "(中介)" : null,
                    Customer = Constants.KYSK.Equals(this.GuestSource) ? ((TUCheckIn)cTUCheckInList[i])._tuGestField._name + "(散客)" : null,
                    CardID = Constants.KYHY.Equals(this.GuestSource) ? UserConnect.SearchUMember(new TUMember { _acc_no = this.SelectedCustomer.CustomerCode }).FirstOrDefault()._card_no : null,
                    CardType = Constants.KYHY.Equals(this.GuestSource) ? UserConnect.SearchUMemberType(new TUMemberType { _type_code = UserConnect.SearchUMember(new TUMember { _acc_no = this.SelectedCustomer.CustomerCode }).FirstOrDefault()._member_type }).First()._type_name : null,
                    AvailablePoints = Constants.KYHY.Equals(this.GuestSource) ? UserConnect.SearchUMember(new TUMember { _acc_no = this.SelectedCustomer.CustomerCode }).FirstOrDefault()._remain_point.ToString() : null,
                    ClientName = ((TUCheckIn)cTUCheckInList[i])._tuGestField._name,
                    IdNo = ((TUCheckIn)cTUCheckInList[i])._tuGestField._cert_no,
                    InStandard = this.SelectedCheckInStandard.StandardName,
                    OrderNo = response.OrderNoList[i],
                    Price = ((TUCheckIn)cTUCheckInList[i])._tuOrderField._price.ToString(),
                    RoomNo = ((TUCheckIn)cTUCheckInList[i])._trRoomField._room_no,
                    RoomType = cTUCheckInList[i].RoomTypeName,
                    Cashier = User.GetUser()._name,
                    ClientTel = this.MainGuest._mobile,
                    Arrival = response.CheckinTime.Value.ToString("yyyy-MM-d HH:mm"),
                    Departure = this.OutTime.Value.ToString("yyyy-MM-d HH:mm"),
                    Remark = ((TUCheckIn)cTUCheckInList[i])._tuOrderField._remark,
                    ServiceGuides = hisRecode,
                };
                if (response.OrderNoList[i] != ((TUCheckIn)cTUCheckInList[i])._tuOrderField._third_order_no
                    && !string.IsNullOrWhiteSpace(((TUCheckIn)cTUCheckInList[i])._tuOrderField._third_order_no))//线上预约
                {
                    PrintDocument.CommonPrint.Print("RZD", new List<string> { response.OrderNoList[i] },
                                     false, checkInPrintModel, "1", 0);
                }
                else
                {
                    PrintDocument.CommonPrint.Print("RZD", new List<string> { response.OrderNoList[i] },
                                     false, checkInPrintModel, "0", 0);
                }
            }
        }

        private void PrintTeamVoucher(CheckInResponse response, TUTeam team, List<CTUCheckIn> cTUCheckInList)
        {

            // Prints the team voucher, with the response's RelaCode as its order number.
            // RoomInfoList groups the orders related to the first order number by room type title,
            // giving for each its room numbers joined with trailing spaces and their count. For
            // example, rooms 101 and 102 of one type become "101 102 " with count 2. The related
            // orders are queried again for each group's numbers and count.
            string hh = HotelConnect.SearchHSysConstant(new THSysConstant { _code = Constants.PRINTKNOW }).FirstOrDefault()._first_value;
            List<string> hisRecode = hh.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).ToList();
            if (response.ThirdIsSuceess)
            {
                hisRecode.Add((hisRecode.Count + 1).ToString() + "." + response.ThirdRemark);
            }

            CheckInPrintModel checkInPrintModel = new CheckInPrintModel
            {
                InvoiceName = "团队入住单",
                HotelName = User.GetHotel()._name,
                PrintTime = DateTime.Now.ToString("yyyy-MM-d HH:mm"),
                InvoiceNo = SerialNoConnect.GetBillNo("RZD"),
                LogoSourceA4 = CommonFun.GetHotelLogo(),
                SoftOpeningSourceA4 = "/ResoureAndStyle;component/Image/softOpening.png",
                LogoSource76 = CommonFun.GetHotelLogo(),
                QRSource76 = CommonFun.GetHotelQR(),
                TeamName = team._team_name,
                PublicPay = this.SelectTuMale._name,
                OrderNo = response.RelaCode,
                RoomInfoList =
                    (from room in
                         UserConnect.SearchAllOrderRela(new TUOrder { _order_no = response.OrderNoList[0], })
                     group room by room.RoomTypeTitle
                         into y select new { Key = y.Key })
                        .Select(
                            x =>
                            new BillInfo()
                            {
                                RoomType = x.Key,
                                RoomNo =
                                    ((from s in
                                          UserConnect.SearchAllOrderRela(new TUOrder
                                          {
                                              _order_no = response.OrderNoList[0],
                                          }) where s.RoomTypeTitle == x.Key select s).ToList()).Aggregate(string.Empty,
                                                                                                          (current, aaaa)
                                                                                                          =>
                                                                                                          current + aaaa.
                                                                                                              RoomNumber +
                                                                                                          " "),
                                Count =
                                    ((from i in
                                          UserConnect.SearchAllOrderRela(new TUOrder
                                          {
                                              _order_no = response.OrderNoList[0],
                                          }) where i.RoomTypeTitle == x.Key select i).ToList().Count).ToString()
                            }).ToList(),
                Cashier = User.GetUser()._name,
                ClientTel = this.MainGuest._mobile,
                Arrival = response.CheckinTime.Value.ToString("yyyy-MM-d HH:mm"),
                Departure = this.OutTime.Value.ToString("yyyy-MM-d HH:mm"),
                Remark = team._remark,
                ServiceGuides = hisRecode,
            };
            PrintDocument.CommonPrint.Print("TEAMRZD", new List<string> { response.OrderNoList[0] },
                                         false, checkInPrintModel, "0", 0);

        }

        private void PrintAllianceRoomVoucher(CheckInResponse response, List<CTUCheckIn> cTUCheckInList)
        {
            // Joint voucher for several rooms on the single tab: the same room summary as the team
            // voucher, headed by the main guest's name and certificate and the first row's remark.
            string hh = HotelConnect.SearchHSysConstant(new THSysConstant { _code = Constants.PRINTKNOW }).FirstOrDefault()._first_value;
            List<string> hisRecode = hh.Split("\r\n".ToCharArray(),
                         StringSplitOptions.RemoveEmptyEntries).ToList();
            if (response.ThirdIsSuceess)
            {
                hisRecode.Add((hisRecode.Count + 1).ToString() + "." + response.ThirdRemark);
            }
            CheckInPrintModel checkInPrintModel = new CheckInPrintModel
            {
                InvoiceName = "联房入住单",
                HotelName = User.GetHotel()._name,
                PrintTime = DateTime.Now.ToString("yyyy-MM-d HH:mm"),
                InvoiceNo = SerialNoConnect.GetBillNo("RZD"),
                LogoSourceA4 = CommonFun.GetHotelLogo(),
                SoftOpeningSourceA4 = "/ResoureAndStyle;component/Image/softOpening.png",
                LogoSource76 = CommonFun.GetHotelLogo(),
                QRSource76 = CommonFun.GetHotelQR(),
                ClientName = this.MainGuest._name,
                IdNo = this.MainGuest._cert_no,
                OrderNo = response.RelaCode,
                InStandard = this.SelectedCheckInStandard.StandardName,
                RoomInfoList = (from room in UserConnect.SearchAllOrderRela(new TUOrder { _order_no = response.OrderNoList[0], }) group room by room.RoomTypeTitle into y select new { Key = y.Key }).Select(x => new BillInfo() { RoomType = x.Key, RoomNo = ((from s in UserConnect.SearchAllOrderRela(new TUOrder { _order_no = response.OrderNoList[0], }) where s.RoomTypeTitle == x.Key select s).ToList()).Aggregate(string.Empty, (current, aaaa) => current + aaaa.RoomNumber + " "), Count = ((from i in UserConnect.SearchAllOrderRela(new TUOrder { _order_no = response.OrderNoList[0], }) where i.RoomTypeTitle == x.Key select i).ToList().Count).ToString() }).ToList(),
                Cashier = User.GetUser()._name,
                ClientTel = this.MainGuest._mobile,
                Arrival = response.CheckinTime.Value.ToString("yyyy-MM-d HH:mm"),
                Departure = this.OutTime.Value.ToString("yyyy-MM-d HH:mm"),
                Remark = ((TUCheckIn)cTUCheckInList[0])._tuOrderField._remark,
                ServiceGuides = hisRecode,
            };
            PrintDocument.CommonPrint.Print("LFRZD", new List<string> { response.OrderNoList[0] },
                                         false, checkInPrintModel, "0", 0);
        }
        private List<CTUCheckIn> CtorCheckInList(bool isAllCheckIn)
        {
            // Turns the rows to submit, all rows or only the selected ones, into complete order
            // models in place. A row without guest name or certificate gets a copy of the first
            // row's guest, missing sex becomes 1, every main guest takes the certificate type from
            // SelectedCertType, and spellings are generated. The order then mirrors the guest,
            // room, type, standard, price flag, guest source, channel, departure, days, call level
            // and two switches. It also gets the customer code in the field for its source.
            List<CTUCheckIn> cTUCheckInList = new List<CTUCheckIn>();
            if (isAllCheckIn)
            {
                cTUCheckInList = this.CheckInList.ToList();
            }
            else
            {
                cTUCheckInList = this.SelectCheckInLists.ToList();
            }
            GetPingyin gp = new GetPingyin();
            foreach (CTUCheckIn checkIn in cTUCheckInList)
            {
                if (string.IsNullOrWhiteSpace(((TUCheckIn)checkIn)._tuGestField._name) ||
                    string.IsNullOrWhiteSpace(((TUCheckIn)checkIn)._tuGestField._cert_no))
                {
                    ((TUCheckIn)checkIn)._tuGestField = ((TUCheckIn)cTUCheckInList[0])._tuGestField.Copy();
                }
                if (((TUCheckIn)checkIn)._tuGestField._sex == null)
                {
                    ((TUCheckIn)checkIn)._tuGestField._sex = 1;
                }

                ((TUCheckIn)checkIn)._tuGestField._cert_type = this.SelectedCertType.CertType;
                ((TUCheckIn)checkIn)._tuGestField._spell = gp.Convert(((TUCheckIn)checkIn)._tuGestField._name);
                foreach (TUGuest guest in ((TUCheckIn)checkIn)._Tutogethers)
                {
                    if (guest != null)
                    {
                        if (guest._sex == null)
                        {
                            guest._sex = 1;
                        }
                        if (guest._cert_type == null)
                        {
                            guest._cert_type = this.SelectedCertType.CertType;
                        }
                        guest._spell = gp.Convert(guest._name);
                    }
                }
                ((TUCheckIn)checkIn)._tuOrderField._name = ((TUCheckIn)checkIn)._tuGestField._name;
                ((TUCheckIn)checkIn)._tuOrderField._cred_type_code = ((TUCheckIn)checkIn)._tuGestField._cert_type;
                ((TUCheckIn)checkIn)._tuOrderField._cred_no = ((TUCheckIn)checkIn)._tuGestField._cert_no;
                ((TUCheckIn)checkIn)._tuOrderField._spell = ((TUCheckIn)checkIn)._tuGestField._spell;
                ((TUCheckIn)checkIn)._tuOrderField._email = ((TUCheckIn)checkIn)._tuGestField._email;
                ((TUCheckIn)checkIn)._tuOrderField._room_no = ((TUCheckIn)checkIn)._trRoomField._room_no;
                ((TUCheckIn)checkIn)._tuOrderField._room_type_code = ((TUCheckIn)checkIn)._trRoomField._room_type_code;
                ((TUCheckIn)checkIn)._tuOrderField._standard_type = (short)this.CheckInType;
                ((TUCheckIn)checkIn)._tuOrderField._standard = this.SelectedCheckInStandard.StandardCode;
                // _is_handprice is 1 for a manual plan, 2 for an activity plan (which also saves
                // the activity code) and 0 otherwise; ResetHousePlan reads the 1 back as the
                // manual plan.
                if (checkIn.RoomPricePlan == Constants.FJFASGFJ)
                {
                    ((TUCheckIn)checkIn)._tuOrderField._is_handprice = 1;
                }
                else if (checkIn.RoomPricePlan == Constants.FJFAHDFJ)
                {
                    ((TUCheckIn)checkIn)._tuOrderField._is_handprice = 2;
                    ((TUCheckIn)checkIn)._tuOrderField._activity_code = checkIn.SelectActivitytype.Event_code;
                }
                else
                {
                    ((TUCheckIn)checkIn)._tuOrderField._is_handprice = 0;
                }
                ((TUCheckIn)checkIn)._tuOrderField._market_type = this.GuestSource;
                ((TUCheckIn)checkIn)._tuOrderField._channel = this.CheckInChannel;
                ((TUCheckIn)checkIn)._tuOrderField._due_check_out_time = this.OutTime;
                ((TUCheckIn)checkIn)._tuOrderField._days = (this.DayNum == 0 ? 1 : this.DayNum);
                ((TUCheckIn)checkIn)._tuOrderField._call_level = (short)this.SelectedCallLevel.CellCode;
                ((TUCheckIn)checkIn)._tuOrderField._account_to = (short)(this.IsPaytoOther ? 1 : 0);
                ((TUCheckIn)checkIn)._tuOrderField._free_talk = (short)(this.IsLocalCallFree ? 1 : 0);
                if (Constants.KYHY.Equals(this.GuestSource))
                {
                    ((TUCheckIn)checkIn)._tuOrderField._member_acc_no = this.SelectedCustomer.CustomerCode;
                }
                else if (Constants.KYDW.Equals(this.GuestSource))
                {
                    ((TUCheckIn)checkIn)._tuOrderField._unit_acc_no = this.SelectedCustomer.CustomerCode;
                }
                else if (Constants.KYZJ.Equals(this.GuestSource))
                {
                    ((TUCheckIn)checkIn)._tuOrderField._medi_code = this.SelectedCustomer.CustomerCode;
                }
                // An order source already set, for example by a channel, is kept; a blank one
                // becomes "0".
                if (string.IsNullOrWhiteSpace(((TUCheckIn)checkIn)._tuOrderField._order_source))
                {
                    //针对渠道传过来的order_source字段不写，对order_source字段赋值渠道方
                    ((TUCheckIn)checkIn)._tuOrderField._order_source = "0";
                }
            }
            return cTUCheckInList;
        }

        private void CtorTeamReserveReserveRoomCheckInTypeModel(ref TUTeam team, ref TUReserve reserve, ref List<TUReserveRoom> reserveRoomList, ref CheckIntype checkinType)
        {
            // Fills the submission shape for the mode. Tab 0 sends no team and is NORMALCHECKIN,
            // or RESERVESINGLECHECKIN with the reservation and its rooms. Tab 1 builds a team from
            // the first row's guest and the window state and is GROUPCHECKIN, or
            // RESERVEGROUPCHECKIN with the reservation. Any other tab index leaves all four
            // arguments as the caller made them.
            if (this.SelectedCheckInIndex == 0)
            {
                team = null;
                if (IsDestineCheckIn == false)
                {
                    checkinType = CheckIntype.NORMALCHECKIN;
                    reserve = null;
                    reserveRoomList = null;
                }
                else
                {
                    checkinType = CheckIntype.RESERVESINGLECHECKIN;
                    reserve = this.ReserveModel;
                    reserveRoomList = this.ReserveRoomListModel.ToList();
                }
            }
            else if (this.SelectedCheckInIndex == 1)
            {
                // The team's standard type is "1" for TIME check-ins and otherwise the check-in
                // type number as text. The unit account field takes the customer code for both
                // unit and intermediary customers, and a zero day count is sent as 1.
                team = new TUTeam
                {
                    _team_name = this.GroupName,
                    _channel = this.CheckInChannel,
                    _male_code = this.SelectTuMale._code,
                    _name = ((TUCheckIn)this.CheckInList[0])._tuGestField._name,
                    _cred_no = ((TUCheckIn)this.CheckInList[0])._tuGestField._cert_no,
                    _mobile = ((TUCheckIn)this.CheckInList[0])._tuGestField._mobile,
                    _menber_no = Constants.KYHY.Equals(this.GuestSource) ? this.SelectedCustomer.CustomerCode : string.Empty,
                    _out_time = this.OutTime,
                    _daynum = this.DayNum == 0 ? 1 : this.DayNum,
                    _market_type = this.GuestSource,
                    _unit_acc_no = Constants.KYDW.Equals(this.GuestSource) || Constants.KYZJ.Equals(this.GuestSource) ? this.SelectedCustomer.CustomerCode : string.Empty,
                    _isgroup = 1,
                    _standard_type = this.CheckInType == CheckInTypeTime.TIME ? "1" : this.CheckInType.ToString(),
                    _standard = this.SelectedCheckInStandard.StandardCode
                };
                if (this.IsDestineCheckIn == false)
                {
                    checkinType = CheckIntype.GROUPCHECKIN;
                    reserve = null;
                    reserveRoomList = null;
                }
                else
                {
                    checkinType = CheckIntype.RESERVEGROUPCHECKIN;
                    reserve = this.ReserveModel;
                    reserveRoomList = this.ReserveRoomListModel.ToList();
                }
            }
        }

        public DelegateCommand PartialCheckInCommand
        {
            get
            {
                return new DelegateCommand(this.ExecPartialCheckIn, this.CanExecPartialCheckIn);
            }
        }

        private void ExecPartialCheckIn()
        {
            // Submits only the selected rows; unlike the all-rooms command, it does not stop the
            // member timer afterwards.
            this.CheckIn(false);
        }

        private bool CanExecPartialCheckIn()
        {
            return true;
        }

        public DelegateCommand CancelCommand
        {
            get
            {
                return new DelegateCommand(this.ExecCancel, this.CanExecCancel);
            }
        }

        private void ExecCancel()
        {
            // Stops both reader timers before asking the window to close, so no poll keeps running
            // for this view model.
            this.StopTimerBeforeClosed();
            this.StopTimer();
            Messenger.Default.Send<string, CheckInNew>("Close");
        }

        private bool CanExecCancel()
        {
            return true;
        }

        public DelegateCommand<object> SelectedCheckInStandardChange
        {
            get
            {
                return new DelegateCommand<object>(this.ExecSelectedCheckInStandardChange, CanExecSelectedCheckInStandardChange);
            }
        }

        public void ExecSelectedCheckInStandardChange(object obj)
        {
            // Recomputes the departure after a standard is picked, only for TICKETS and ACROSSDAY
            // and only when a departure exists. TICKETS sets DayNum to 1 and departs TimeLength
            // hours after server time, or three hours after the current departure. ACROSSDAY takes
            // server time plus DayNum days and departs that day at the standard time if that time
            // of day is already past, otherwise one day earlier (the same day when DayNum is 0).
            // With a 06:00 standard and DayNum 1, picking at 20:00 gives tomorrow 06:00; picking
            // at 03:00 gives today 06:00.
            if (this.CheckInType == CheckInTypeTime.TICKETS || this.CheckInType == CheckInTypeTime.ACROSSDAY)
            {
                if (this.OutTime != null)
                {
                    if (this.CheckInType == CheckInTypeTime.TICKETS)
                    {
                        this.acrossFlag = 0;
                        this.DayNum = 1;
                        if (this.SelectedCheckInStandard.TimeLength > 0 &&
                            this.SelectedCheckInStandard.TimeLength != null)
                        {
                            this.OutTime =
                                HotelConnect.GetDateTime().AddHours(
                                 Convert.ToDouble(this.SelectedCheckInStandard.TimeLength));
                        }
                        else
                        {
                            this.OutTime = this.OutTime.Value.AddHours(3);
                        }
                    }
                    else if (this.CheckInType == CheckInTypeTime.ACROSSDAY)
                    {
                        if (this.SelectedCheckInStandard.OutTime != null)
                        {

                            DateTime currentDateTime = HotelConnect.GetDateTime();
                            DateTime date = currentDateTime.AddDays(Convert.ToDouble(this.DayNum));
                            string datetime = date.ToShortDateString();
                            DateTime dateTime;
                            string rtimeout = string.Empty;
                            string hhmmStr = this.SelectedCheckInStandard.OutTime.Value.ToString("HH:mm");
                            dateTime = DateTime.Parse(datetime + " " + hhmmStr);
                            if (DateTime.Compare(date, dateTime) == 1)
                            {
                                //<--时间大于需跨日，备注当天预离
                                this.acrossFlag = 1;
                                rtimeout = date.ToShortDateString();
                            }
                            else
                            {
                                this.acrossFlag = 0;
                                rtimeout = date.AddDays((this.DayNum == 0 ? 0 : -1)).ToShortDateString();
                            }
                            this.OutTime = DateTime.Parse(rtimeout + " " + hhmmStr);
                        }
                    }


                }

            }
        }

        private bool CanExecSelectedCheckInStandardChange(object arg)
        {
            return true;
        }

        public DelegateCommand<object> OutDateChangCommand
        {
            get
            {
                return new DelegateCommand<object>(this.ExecOutDateChangCommand, this.CanExecOutDateChangCommand);
            }
        }

        private bool CanExecOutDateChangCommand(object arg)
        {
            return true;
        }

        private void ExecOutDateChangCommand(object obj)
        {
            // Runs when the day count is edited: the departure follows DayNum through
            // ResetOutTimeByDayNum.
            this.ResetOutTimeByDayNum();
        }

        private DateTime GetOutTime()
        {
            // Computes a departure from server time plus DayNum days and sets acrossFlag. TICKETS
            // adds TimeLength hours (or three hours to the current departure) and sets the flag to
            // 0. ACROSSDAY uses that date at the standard's time. Other types set the flag to 1,
            // use the standard's time or the current time on that date, and go back a day when
            // before lcCheckInTime. A flag of 0 finally moves the result back a day. On DAY at
            // 10:00, DayNum 2, a 12:00 standard and an earlier lcCheckInTime give two days ahead
            // at 12:00.
            DateTime d1 = HotelConnect.GetDateTime().AddDays(this.DayNum);
            string d2 = d1.ToShortDateString();
            DateTime outtime = DateTime.Now;
            switch (this.CheckInType)
            {
                case CheckInTypeTime.TICKETS:
                    if (this.SelectedCheckInStandard.TimeLength > 0 &&
                            this.SelectedCheckInStandard.TimeLength != null)
                    {
                        outtime =
                            d1.
                                AddHours(
                                    Convert.ToDouble(this.SelectedCheckInStandard.TimeLength));
                    }
                    else
                    {
                        outtime = (DateTime)this.OutTime;
                        outtime = outtime.AddHours(3);
                    }
                    this.acrossFlag = 0;
                    break;
                case CheckInTypeTime.ACROSSDAY:

                    if (this.SelectedCheckInStandard.OutTime != null)
                    {
                        string start = string.Empty;
                        //<--入住时间等于入住标准的时间天数大于1天
                        string mmodhh = this.SelectedCheckInStandard.OutTime.Value.ToString("HH:mm");
                        DateTime interval = DateTime.Parse(d2 + " " + mmodhh);
                        if (DateTime.Compare(d1, interval) == 1)
                        {
                            start = d1.ToShortDateString();
                            //<--时间大于需跨日，备注当天预离
                            this.acrossFlag = 1;
                        }
                        else
                        {
                            start = d1.ToShortDateString();
                            this.acrossFlag = 0;
                        }
                        outtime = DateTime.Parse(start + " " + mmodhh);
                    }
                    break;
                default:
                    this.acrossFlag = 1;
                    var endTime = SelectedCheckInStandard.OutTime;
                    if (endTime != null)
                    {
                        string intervalTime = endTime.Value.ToString("HH:mm");
                        outtime = DateTime.Parse(d2 + " " + intervalTime);

                    }
                    else
                    {
                        outtime = DateTime.Parse(d2 + " " + DateTime.Now.ToString("HH:mm"));
                    }
                    if (d1 < DateTime.Parse(d1.ToShortDateString() + " " + lcCheckInTime))
                    {
                        outtime = outtime.AddDays(-1);
                    }
                    break;
            }
            if (this.acrossFlag == 0)
            {//入住单备注当日预离
                outtime = outtime.AddDays(-1);
            }
            return outtime;
        }



        public DelegateCommand<object> OutDatePickerChangCommand
        {
            get
            {
                return new DelegateCommand<object>(this.ExecOutDatePickerChangCommand,
                    this.CanExecOutDatePickerChangCommand);
            }
        }

        private bool CanExecOutDatePickerChangCommand(object arg)
        {
            return true;
        }

        private void ExecOutDatePickerChangCommand(object obj)
        {
            // Runs when the departure date is picked: DayNum follows the date through ResetDayNum.
            this.ResetDayNum();
        }

        public DelegateCommand<object> RemoveCommand
        {
            get
            {
                return new DelegateCommand<object>(this.ExecRemove, this.CanExecRemove);
            }
        }

        private bool CanExecRemove(object obj)
        {
            return true;
        }

        private void ExecRemove(object obj)
        {
            // Removes the row whose room number is obj; an unknown number removes nothing. If the
            // first row was removed, the new first row takes over the main guest.
            string roomnum = obj.ToString();
            CTUCheckIn ckin =
                this.CheckInList.FirstOrDefault(
                    x => ((TUCheckIn)x)._trRoomField._room_no == roomnum);

            int index = this.CheckInList.IndexOf(ckin);
            this.CheckInList.Remove(ckin);
            if (index == 0 && this.CheckInList.Count > 0)
            {
                ((TUCheckIn)this.CheckInList[0])._tuGestField = this.MainGuest;
            }
        }

        public Telerik.Windows.Controls.DelegateCommand CustormerClearCommand
        {
            get { return new Telerik.Windows.Controls.DelegateCommand(this.ExecCustormerClearCommand, this.CanExecCustormerClearCommand); }
        }

        private bool CanExecCustormerClearCommand(object obj)
        {
            return true;
        }

        private void ExecCustormerClearCommand(object obj)
        {
            // Assigning null makes the lazy getter create an empty customer. ResetBind with its
            // default type keeps the main guest but reruns history, pricing, standards, departure
            // and guest source, which falls back to walk-in.
            this.SelectedCustomer = null;
            this.ResetBind(new TUGuest());
        }

        public DelegateCommand CleanMainGuestCommand
        {
            get
            {
                return new DelegateCommand(this.ExecCleanMainGuestCommand, this.CanExecCleanMainGuestCommand);
            }
        }

        private bool CanExecCleanMainGuestCommand()
        {
            return true;
        }

        private void ExecCleanMainGuestCommand()
        {
            // Clears the photo and the history line and starts a fresh main guest. When the first
            // room has a guest object, the new empty guest is placed there and shared with
            // MainGuest; otherwise MainGuest is nulled and the getter makes a new one.
            this.IdImage = null;
            if (this.CheckInList.Count > 0 && ((TUCheckIn)this.CheckInList[0])._tuGestField != null)
            {
                ((TUCheckIn)this.CheckInList[0])._tuGestField = new TUGuest();
                this.MainGuest = ((TUCheckIn)this.CheckInList[0])._tuGestField;
            }
            else
            {
                this.MainGuest = null;
            }
            this.ConsumptionRecordStr = null;
        }

        public DelegateCommand<object> RemarkCommand
        {
            get
            {
                return new DelegateCommand<object>(this.ExecRemark, this.CanExecRemark);
            }
        }

        private bool CanExecRemark(object obj)
        {
            return true;
        }

        private void ExecRemark(object obj)
        {
            // Edits a row's remark in a modal dialog; the text is written back only when the
            // dialog was not cancelled. obj is the room number.
            string roomnum = obj.ToString();
            CTUCheckIn ctucheck =
                this.CheckInList.FirstOrDefault(
                    x => ((TUCheckIn)x)._trRoomField._room_no == roomnum);
            if (ctucheck != null)
            {
                Remark remark = new Remark(((TUCheckIn)ctucheck)._tuOrderField._remark)
                {
                    Owner = Application.Current.MainWindow
                };
                remark.ShowDialog();
                RemarkMV vm = remark.DataContext as RemarkMV;
                if (vm != null && vm.Cancel == false)
                {
                    ((TUCheckIn)ctucheck)._tuOrderField._remark = vm.Txtremark;
                }
            }
        }

        /// <summary>
        /// Users with the TSQX0052 permission always read true, whatever was set; for others the
        /// last value set is returned, false by default.
        /// </summary>
        public bool CanFree
        {
            get
            {
                if (User.VerifyRolePerm(Constants.TSQX0052))
                {
                    _canFree = true;
                }
                return _canFree;
            }
            set
            {
                _canFree = value;
                this.RaisePropertyChanged("CanFree");
            }
        }




        #endregion Command 相关

        #region 变量显示

        private int _SelectedCheckInIndex;

        /// <summary>
        /// 0 is the single tab and 1 the team tab. Setting it also sets the credit-stay panel:
        /// hidden for the team tab, visible for every other value. CheckIn, DataCheck,
        /// CtorTeamReserveReserveRoomCheckInTypeModel, PayDeposit and PrintVoucher all branch on
        /// this index.
        /// </summary>
        public int SelectedCheckInIndex
        {
            get
            {
                return _SelectedCheckInIndex;
            }
            set
            {
                _SelectedCheckInIndex = value;
                if (_SelectedCheckInIndex == 1)
                {
                    this.AliCreditInVisibility = Visibility.Collapsed;
                }
                else
                {
                    this.AliCreditInVisibility = Visibility.Visible;
                }
                this.RaisePropertyChanged("SelectedCheckInIndex");
            }
        }


        private Visibility _AliCreditInVisibility;
        /// <summary>
        /// 阿里信用住隐藏框
        /// </summary>
        public Visibility AliCreditInVisibility
        {
            get
            {
                return _AliCreditInVisibility;
            }
            set
            {
                _AliCreditInVisibility = value;
                this.RaisePropertyChanged("AliCreditInVisibility");
            }
        }

        private TUGuest _MainGuest;

        /// <summary>
        /// Never returns null: a null backing field is replaced by a new empty TUGuest on first
        /// read without raising a change, so assigning null starts a fresh guest.
        /// </summary>
        public TUGuest MainGuest
        {
            get
            {
                return this._MainGuest ?? (this._MainGuest = new TUGuest());
            }
            set
            {
                this._MainGuest = value;
                this.RaisePropertyChanged("MainGuest");
            }
        }

        private BitmapImage idImage;

        /// <summary>
        /// 身份证图片
        /// </summary>
        public BitmapImage IdImage
        {
            get
            {
                return this.idImage;
            }
            set
            {
                this.idImage = value;
                this.RaisePropertyChanged("IdImage");
            }
        }

        private ObservableCollection<CertModel> _CertTypeList;

        /// <summary>
        /// Built once from the certificate constants of type ZJ, in their returned order.
        /// CommonInit uses the position in this list as the certificate type index, and CertType
        /// holds each constant's _second_value.
        /// </summary>
        public ObservableCollection<CertModel> CertTypeList
        {
            get
            {
                if (this._CertTypeList == null)
                {
                    this._CertTypeList = new ObservableCollection<CertModel>();
                    ObservableCollection<THSysConstant> certModelList = this.GetCertModelList();
                    foreach (THSysConstant thSysConstant in certModelList)
                    {
                        CertModel cm = new CertModel();
                        cm.CertType = thSysConstant._second_value;
                        cm.CertName = thSysConstant._name;
                        this._CertTypeList.Add(cm);
                    }
                }

                return this._CertTypeList;
            }
            set
            {
                this._CertTypeList = value;
                this.RaisePropertyChanged("CertTypeList");
            }
        }

        /// <summary>
        /// Reads the certificate constants through CacheHelper, loading and storing them with a
        /// lifetime argument of 8 * 60 when absent, so later view models reuse the same collection.
        /// </summary>
        private ObservableCollection<THSysConstant> GetCertModelList()
        {
            ObservableCollection<THSysConstant> thSysConstants = null;
            try
            {
                if (!CacheHelper.IsContains(casheEnum.CertModelList))
                {
                    thSysConstants = HotelConnect.SearchHSysConstant(new THSysConstant { _type = Constants.ZJ });
                    CacheHelper.Add(casheEnum.CertModelList, thSysConstants, 8 * 60);
                }
                else
                {
                    thSysConstants = CacheHelper.Get<ObservableCollection<THSysConstant>>(casheEnum.CertModelList);
                }
            }
            catch (Exception)
            {
                throw;
            }
            return thSysConstants;
        }

        private CertModel _SelectedCertType;

        /// <summary>
        /// Falls back to the first certificate type when nothing is selected; CtorCheckInList
        /// copies its CertType onto every guest.
        /// </summary>
        public CertModel SelectedCertType
        {
            get
            {
                if (this._SelectedCertType == null)
                {
                    this._SelectedCertType = this.CertTypeList[0];
                }

                return _SelectedCertType;
            }
            set
            {
                this._SelectedCertType = value;
                this.RaisePropertyChanged("SelectedCertType");
            }
        }
        private string _ConsumptionRecordStr;

        /// <summary>
        /// Never returns null; a null value reads back as an empty string.
        /// </summary>
        public string ConsumptionRecordStr
        {
            get
            {
                if (this._ConsumptionRecordStr == null)
                {
                    this._ConsumptionRecordStr = "";
                }
                return _ConsumptionRecordStr;
            }
            set
            {
                this._ConsumptionRecordStr = value;
                this.RaisePropertyChanged("ConsumptionRecordStr");
            }
        }

        private List<SexModel> _SexList;

        /// <summary>
        /// Id 1 is the first entry and Id 2 the second; CommonInit and the card handlers select
        /// entries by these positions.
        /// </summary>
        public List<SexModel> SexList
        {
            get
            {
                if (this._SexList == null)
                {
                    this._SexList = new List<SexModel>();

                    this._SexList.Add(new SexModel { Id = 1, Sex = Constants.XBN });
                    this._SexList.Add(new SexModel { Id = 2, Sex = Constants.XBV });
                }

                return this._SexList;
            }
            set
            {
                this._SexList = value;
                this.RaisePropertyChanged("SexList");
            }
        }

        private SexModel _SelectedSex = new SexModel();

        /// <summary>
        /// The backing field starts as an empty SexModel, so this fallback runs only after null was
        /// assigned. It then selects through the setter, mapping MainGuest sex 0 to the second
        /// entry and null or anything else to the first.
        /// </summary>
        public SexModel SelectedSex
        {
            get
            {
                if (this._SelectedSex == null)
                {
                    SexModel s = new SexModel();
                    s.Id = this.MainGuest._sex == null ? 1 : (int)this.MainGuest._sex;
                    this.SelectedSex = this.MainGuest._sex == null
                                           ? this.SexList[0]
                                           : this.MainGuest._sex == 0 ? this.SexList[1] : this.SexList[0];
                }
                return this._SelectedSex;
            }
            set
            {
                this._SelectedSex = value;
                this.RaisePropertyChanged("SelectedSex");
            }
        }

        private ObservableCollection<HUser> _UserList;

        public ObservableCollection<HUser> UserList
        {
            get
            {
                if (this._UserList == null)
                {
                    this._UserList = new ObservableCollection<HUser>();
                }

                return this._UserList;
            }
            set
            {
                this._UserList = value;
                this.RaisePropertyChanged("UserList");
            }
        }

        private HUser _SelectedBlackUser;

        /// <summary>
        /// Lazily created as an empty user; CommonInit sets it to the current user when the loaded
        /// user list is not empty.
        /// </summary>
        public HUser SelectedBlackUser
        {
            get
            {
                if (this._SelectedBlackUser == null)
                {
                    this._SelectedBlackUser = new HUser();
                }

                return this._SelectedBlackUser;
            }
            set
            {
                this._SelectedBlackUser = value;
                this.RaisePropertyChanged("SelectedBlackUser");
            }
        }

        #region 团队专有属性

        private string _groupName;

        /// <summary>
        /// 团队的团名
        /// </summary>
        public String GroupName
        {
            get
            {
                return this._groupName;
            }
            set
            {
                this._groupName = value;
                this.RaisePropertyChanged("GroupName");
            }
        }

        private ObservableCollection<TUMaleModel> _maleObc;

        public ObservableCollection<TUMaleModel> MaleObc
        {
            get
            {
                if (this._maleObc == null)
                {
                    this._maleObc = new ObservableCollection<TUMaleModel>();
                }

                return this._maleObc;
            }
            set
            {
                this._maleObc = value;
                this.RaisePropertyChanged("MaleObc");
            }
        }

        private TUMaleModel _selectTuMale;

        /// <summary>
        /// Special public-fee entry for a team. CommonInit selects the first one loaded, and the
        /// team model and the team voucher both read it.
        /// </summary>
        public TUMaleModel SelectTuMale
        {
            get
            {
                return this._selectTuMale;
            }
            set
            {
                this._selectTuMale = value;
                this.RaisePropertyChanged("SelectTuMale");
            }
        }

        #endregion 团队专有属性

        private CheckInCustomer _SelectedCustomer;

        /// <summary>
        /// Lazy: a cleared customer reads back as an empty CheckInCustomer, so its CustomerType and
        /// codes are then null.
        /// </summary>
        public CheckInCustomer SelectedCustomer
        {
            get
            {
                if (this._SelectedCustomer == null)
                {
                    this._SelectedCustomer = new CheckInCustomer();
                }

                return this._SelectedCustomer;
            }

            set
            {
                this._SelectedCustomer = value;
                this.RaisePropertyChanged("SelectedCustomer");
            }
        }

        private string _GuestSource;

        public string GuestSource
        {
            get
            {
                return this._GuestSource;
            }
            set
            {
                this._GuestSource = value;
                this.RaisePropertyChanged("GuestSource");
            }
        }

        private int _DayNum = 1;

        /// <summary>
        /// Starts at 1. The room picker, the order days and the team day count all send a 0 as 1.
        /// </summary>
        public int DayNum
        {
            get
            {
                return this._DayNum;
            }
            set
            {
                this._DayNum = value;
                this.RaisePropertyChanged("DayNum");
            }
        }

        private DateTime? _OutTime;

        public DateTime? OutTime
        {
            get
            {
                return this._OutTime;
            }

            set
            {
                this._OutTime = value;
                this.RaisePropertyChanged("OutTime");
            }
        }

        private int _CheckInType;

        /// <summary>
        /// Numeric CheckInTypeTime value. TICKETS disables the day count and date inputs, and every
        /// other type enables both, so a date lock set earlier is undone by a later change to a
        /// non-TICKETS type.
        /// </summary>
        public int CheckInType
        {
            get
            {
                return this._CheckInType;
            }
            set
            {
                this._CheckInType = value;
                this.RaisePropertyChanged("CheckInType");
                if (this.CheckInType == CheckInTypeTime.TICKETS)
                {
                    this.IsDayEnabled = false;
                    this.IsDPEnabled = false;
                }
                else if (this.CheckInType == CheckInTypeTime.DAY)
                {
                    this.IsDayEnabled = true;
                    this.IsDPEnabled = true;
                }
                else
                {
                    this.IsDayEnabled = true;
                    this.IsDPEnabled = true;
                }
            }
        }

        private bool _isModify = true;

        public bool IsModify
        {
            get
            {
                return this._isModify;
            }
            set
            {
                this._isModify = value;
                this.RaisePropertyChanged("IsModify");
            }
        }

        private bool _isDayEnabled = true;

        public bool IsDayEnabled
        {
            get
            {
                return this._isDayEnabled;
            }
            set
            {
                this._isDayEnabled = value;
                this.RaisePropertyChanged("IsDayEnabled");
            }
        }

        private bool _isDPEnabled = true;

        public bool IsDPEnabled
        {
            get
            {
                return _isDPEnabled;
            }
            set
            {
                this._isDPEnabled = value;
                this.RaisePropertyChanged("IsDPEnabled");
            }
        }

        private bool _isModifyLeft = true;

        public bool IsModifyLeft
        {
            get
            {
                return this._isModifyLeft;
            }
            set
            {
                this._isModifyLeft = value;
                this.RaisePropertyChanged("IsModifyLeft");
            }
        }

        private ObservableCollection<CheckInStandard> _CheckInStandardList;

        /// <summary>
        /// Filled by ResetCheckinStand; lazily created empty.
        /// </summary>
        public ObservableCollection<CheckInStandard> CheckInStandardList
        {
            get
            {
                if (this._CheckInStandardList == null)
                {
                    this._CheckInStandardList = new ObservableCollection<CheckInStandard>();
                }

                return this._CheckInStandardList;
            }
            set
            {
                this._CheckInStandardList = value;
                this.RaisePropertyChanged("CheckInStandardList");
            }
        }

        /// <summary>
        /// Cached standards loader that follows the same load-or-read pattern as GetCertModelList.
        /// </summary>
        private static ObservableCollection<THStandard> GetStandardList()
        {
            ObservableCollection<THStandard> thSysConstants = null;
            try
            {
                if (!CacheHelper.IsContains(casheEnum.StandardList))
                {
                    thSysConstants = HotelConnect.SearchHStandard(new THStandard());
                    CacheHelper.Add(casheEnum.StandardList, thSysConstants, 8 * 60);
                }
                else
                {
                    thSysConstants = CacheHelper.Get<ObservableCollection<THStandard>>(casheEnum.StandardList);
                }
            }
            catch (Exception)
            {
                throw;
            }
            return thSysConstants;
        }
        private CheckInStandard _SelectedCheckInStandard;

        /// <summary>
        /// Lazily an empty standard with no code or out time, which DataCheck rejects and the
        /// departure reset methods skip.
        /// </summary>
        public CheckInStandard SelectedCheckInStandard
        {
            get
            {
                if (this._SelectedCheckInStandard == null)
                {
                    this._SelectedCheckInStandard = new CheckInStandard();
                }

                return this._SelectedCheckInStandard;
            }
            set
            {
                this._SelectedCheckInStandard = value;
                this.RaisePropertyChanged("SelectedCheckInStandard");
            }
        }

        private string _CheckInChannel;

        public string CheckInChannel
        {
            get
            {
                return this._CheckInChannel;
            }
            set
            {
                this._CheckInChannel = value;
                this.RaisePropertyChanged("CheckInChannel");
            }
        }

        private bool _IsUseAliCreditIn;

        public bool IsUseAliCreditIn
        {
            get
            {
                return this._IsUseAliCreditIn;
            }
            set
            {
                this._IsUseAliCreditIn = value;
                this.RaisePropertyChanged("IsUseAliCreditIn");
            }
        }

        private bool _IsPaytoOther = true;

        /// <summary>
        /// Sent as _account_to, which is 1 when true; on by default.
        /// </summary>
        public bool IsPaytoOther
        {
            get
            {
                return _IsPaytoOther;
            }
            set
            {
                _IsPaytoOther = value;
                this.RaisePropertyChanged("IsPaytoOther");
            }
        }

        private bool _IsLocalCallFree = true;

        /// <summary>
        /// Sent as _free_talk, which is 1 when true; on by default.
        /// </summary>
        public bool IsLocalCallFree
        {
            get
            {
                return this._IsLocalCallFree;
            }
            set
            {
                _IsLocalCallFree = value;
                this.RaisePropertyChanged("IsLocalCallFree");
            }
        }

        private ObservableCollection<CellLevelModel> _CallLevelList;

        /// <summary>
        /// Call levels with CellCode 0 to 3, cast to short for the order; CommonInit selects the
        /// first.
        /// </summary>
        public ObservableCollection<CellLevelModel> CallLevelList
        {
            get
            {
                if (_CallLevelList == null)
                {
                    this._CallLevelList = new ObservableCollection<CellLevelModel>();
                    this._CallLevelList.Add(new CellLevelModel { CellCode = 0, CellName = Constants.THJBQN });
                    this._CallLevelList.Add(new CellLevelModel { CellCode = 1, CellName = Constants.THJBSN });
                    this._CallLevelList.Add(new CellLevelModel { CellCode = 2, CellName = Constants.THJBGN });
                    this._CallLevelList.Add(new CellLevelModel { CellCode = 3, CellName = Constants.THJBBD });
                }
                return this._CallLevelList;
            }
            set
            {
                _CallLevelList = value;
                this.RaisePropertyChanged("CallLevelList");
            }
        }

        private CellLevelModel _SelectedCallLevel;
        public CellLevelModel SelectedCallLevel
        {
            get
            {
                return this._SelectedCallLevel;
            }
            set
            {
                _SelectedCallLevel = value;
                this.RaisePropertyChanged("SelectedCallLevel");
            }
        }

        private ObservableCollection<CTUCheckIn> _CheckInList;

        /// <summary>
        /// One row per room, with the first row carrying the main guest. Room selection and
        /// reservation setup replace the whole collection, which raises the change; other code
        /// edits it in place.
        /// </summary>
        public ObservableCollection<CTUCheckIn> CheckInList
        {
            get
            {
                if (this._CheckInList == null)
                {
                    this._CheckInList = new ObservableCollection<CTUCheckIn>();
                }

                return this._CheckInList;
            }
            set
            {
                this._CheckInList = value;
                this.RaisePropertyChanged("CheckInList");
            }
        }

        private CTUCheckIn _SelectedCheckInItem;

        public CTUCheckIn SelectedCheckInItem
        {
            get
            {
                return this._SelectedCheckInItem;
            }
            set
            {
                this._SelectedCheckInItem = value;
                this.RaisePropertyChanged("SelectedCheckInItem");
            }
        }

        private ObservableCollection<CTUCheckIn> _SelectCheckInLists;

        /// <summary>
        /// Rows currently selected in the grid; the price change, partial check-in and card
        /// assignment work on these.
        /// </summary>
        public ObservableCollection<CTUCheckIn> SelectCheckInLists
        {
            get
            {
                if (this._SelectCheckInLists == null)
                {
                    this._SelectCheckInLists = new ObservableCollection<CTUCheckIn>();
                }

                return _SelectCheckInLists;
            }
            set
            {
                this._SelectCheckInLists = value;
                this.RaisePropertyChanged("SelectCheckInLists");
            }
        }

        private bool _selectRoomIsEnable=true;

        public bool SelectRoomIsEnable
        {
            get
            {
                return this._selectRoomIsEnable;

            }
            set
            {
                this._selectRoomIsEnable = value;
                this.RaisePropertyChanged("SelectRoomIsEnable");
            }
        }

        private ObservableCollection<TUTogether> _tuTogetherItem;

        public ObservableCollection<TUTogether> TuTogetherItem
        {
            get
            {
                return this._tuTogetherItem ?? (this._tuTogetherItem = new ObservableCollection<TUTogether>());
            }
            set
            {
                this._tuTogetherItem = value;
                this.RaisePropertyChanged("TuTogetherItem");
            }
        }
        /// <summary>
        /// 预留单
        /// </summary>
        private TUReserve _ReserveModel = new TUReserve();

        /// <summary>
        /// The reservation being checked in; it is a new empty TUReserve until InitWithDestine
        /// replaces it.
        /// </summary>
        public TUReserve ReserveModel
        {
            get
            {
                return this._ReserveModel;
            }
            set
            {
                _ReserveModel = value;
                this.RaisePropertyChanged("ReserveModel");
            }
        }
        /// <summary>
        /// 预留房间集合
        /// </summary>
        ObservableCollection<TUReserveRoom> _ReserveRoomListModel = new ObservableCollection<TUReserveRoom>();

        /// <summary>
        /// Reserve rooms sent with reservation check-ins by
        /// CtorTeamReserveReserveRoomCheckInTypeModel.
        /// </summary>
        public ObservableCollection<TUReserveRoom> ReserveRoomListModel
        {
            get
            {
                return this._ReserveRoomListModel;
            }
            set
            {
                _ReserveRoomListModel = value;
                this.RaisePropertyChanged("ReserveRoomListModel");
            }
        }
        /// <summary>
        /// 宾客查询
        /// </summary>
        private ObservableCollection<TUGuest> _tuGuestCollection;

        public ObservableCollection<TUGuest> TuGuestCollection
        {
            get
            {
                return this._tuGuestCollection ?? (this._tuGuestCollection = new ObservableCollection<TUGuest>());
            }

            set
            {
                this._tuGuestCollection = value;
                this.RaisePropertyChanged("TuGuestCollection");
            }
        }

        /// <summary>
        /// 弹出框
        /// </summary>
        private bool _isOpenVm;

        /// <summary>
        /// Guest search popup state: TextChanged opens it when matches exist, and ResetBind closes
        /// it.
        /// </summary>
        public bool IsOpenVm
        {
            get
            {
                return this._isOpenVm;
            }
            set
            {
                _isOpenVm = value;
                this.RaisePropertyChanged("IsOpenVm");
            }
        }

        private ObservableCollection<CustomerType> _customerTypeObc;

        public ObservableCollection<CustomerType> CustomerType
        {
            // Customer type choices with codes 4 walk-in, 1 member, 2 unit and 3 intermediary; the
            // first build also selects walk-in on the backing field without raising a change.
            get
            {
                if (this._customerTypeObc == null)
                {
                    this._customerTypeObc = new ObservableCollection<CustomerType>();
                    this._customerTypeObc.Add(new CustomerType { CustType = "4", CustName = Constants.KYSK });
                    this._customerTypeObc.Add(new CustomerType { CustType = "1", CustName = Constants.KYHY });
                    this._customerTypeObc.Add(new CustomerType { CustType = "2", CustName = Constants.KYDW });
                    this._customerTypeObc.Add(new CustomerType { CustType = "3", CustName = Constants.KYZJ });
                    this._selecCustomerType = _customerTypeObc[0];
                }

                return this._customerTypeObc;
            }
            set
            {
                this._customerTypeObc = value;
                this.RaisePropertyChanged("CustomerType");
            }
        }

        /// <summary>
        /// 选择客源
        /// </summary>
        private CustomerType _selecCustomerType;

        public CustomerType SelectCustomerType
        {
            get
            {
                return this._selecCustomerType;
            }
            set
            {
                this._selecCustomerType = value;
                this.RaisePropertyChanged("SelectCustomerType");
            }
        }

        /// <summary>
        /// 房价计划
        /// </summary>
        private ObservableCollection<string> _housePlanObc;

        public ObservableCollection<string> HousePlanObc
        {
            // Offers the walk-in and manual price plans.
            get
            {
                if (this._housePlanObc == null)
                {
                    this._housePlanObc = new ObservableCollection<string>();
                    this._housePlanObc.Add(Constants.FJFASK);
                    this._housePlanObc.Add(Constants.FJFASGFJ);
                }
                return this._housePlanObc;
            }
            set
            {
                this._housePlanObc = value;
                this.RaisePropertyChanged("HousePlanObc");
            }
        }

        /// <summary>
        /// 客房市场类别
        /// </summary>
        private ObservableCollection<string> _marketType;

        public ObservableCollection<string> MarketType
        {
            // Five market categories built on first read, with the first preselected directly on
            // the backing field.
            get
            {
                if (this._marketType == null)
                {
                    this._marketType = new ObservableCollection<string>();
                    this._marketType.Add(Constants.SK);
                    this._marketType.Add(Constants.BRSK);
                    this._marketType.Add(Constants.DW);
                    this._marketType.Add(Constants.HY);
                    this._marketType.Add(Constants.RZSCFL3);
                    this._selectMarketType = this._marketType[0];
                }
                return this._marketType;
            }
            set
            {
                this._marketType = value;
                this.RaisePropertyChanged("MarketType");
            }
        }

        /// <summary>
        /// 选中市场类别
        /// </summary>
        private string _selectMarketType;

        public string SelectMarketType
        {
            get
            {
                return this._selectMarketType;
            }
            set
            {
                this._selectMarketType = value;
                this.RaisePropertyChanged("SelectMarketType");
            }
        }

        /// <summary>
        /// 选择房间
        /// </summary>
        private ObservableCollection<CheckInRoomModel> _checkInRoomModelObc;

        public ObservableCollection<CheckInRoomModel> CheckInRoomModelObc
        {
            get
            {
                return this._checkInRoomModelObc ?? (this._checkInRoomModelObc = new ObservableCollection<CheckInRoomModel>());
            }
            set
            {
                this._checkInRoomModelObc = value;
                this.RaisePropertyChanged("CheckInRoomModelObc");
            }
        }

        private TUOrder _tuOrder;

        public TUOrder TuOrder
        {
            get
            {
                // Lazily a new order with _account_to, _need_breakfast and _free_talk set to 1.
                return this._tuOrder ??
                       (this._tuOrder =
                        new TUOrder
                        {
                            _account_to = 1,
                            _need_breakfast = 1,
                            _free_talk = 1
                        });
            }
            set
            {
                this._tuOrder = value;
                this.RaisePropertyChanged("TuOrder");
            }
        }

        private bool _priceIsEnable;

        public bool PriceIsEnable
        {
            get { return _priceIsEnable; }
            set
            {
                _priceIsEnable = value;
                this.RaisePropertyChanged("PriceIsEnable");
            }
        }
        private bool _isStardand;
        public bool IsStardand
        {
            get { return _isStardand; }
            set
            {
                _isStardand = value;
                this.RaisePropertyChanged("IsStardand");
            }
        }

        /// <summary>
        /// Collapsed by default; InitWithDestine shows it for reservation check-ins.
        /// </summary>
        private Visibility _isCheckInVisibility = Visibility.Collapsed;

        public Visibility CheckInVisibility
        {
            get { return _isCheckInVisibility; }
            set
            {
                _isCheckInVisibility = value;
                this.RaisePropertyChanged("CheckInVisibility");
            }
        }

        private Visibility _SelectRoomVisibility;

        public Visibility SelectRoomVisibility
        {
            get { return this._SelectRoomVisibility; }
            set
            {
                this._SelectRoomVisibility = value;
                this.RaisePropertyChanged("SelectRoomVisibility");
            }
        }
        #endregion 变量显示

        #region 测试代码

        /// <summary>
        /// Starts one day after the view model is constructed.
        /// </summary>
        private DateTime timestart = DateTime.Now.AddDays(1);

        public DateTime TimeStart
        {
            set
            {
                this.timestart = value;
                this.RaisePropertyChanged("TimeStart");
            }
            get
            {
                return this.timestart;
            }
        }

        private void TestFunc()
        {
        }
        #endregion 测试代码

        public delegate void DeleFunc();

        #region 泛型方法与匿名委托
        /// <summary>
        /// Performs the same message-and-stop step that the member tick runs inline when the card
        /// interface file is missing.
        /// </summary>
        private void ShowMemberFileNotExists()
        {
            CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = Constants.MemberFileNotExists });
            this.StopTimer();
        }

        /// <summary>
        /// Performs the same message-and-stop step that the member tick runs inline when no member
        /// matches the card number.
        /// </summary>
        private void ShowNoMemberInfo()
        {
            CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "没有会员信息！" });
            this.StopTimer();
        }

        /// <summary>
        /// Performs the same message-and-stop step that the member tick runs inline for a card in
        /// state 2 or 3.
        /// </summary>
        private void ShowMemberCardLost()
        {
            CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "该会员卡已挂失或者注销！" });
            this.StopTimer();
        }

        /// <summary>
        /// Performs the same message-and-stop step that the ID tick runs inline when the ID
        /// interface file is missing; it stops the ID timer, not the member timer.
        /// </summary>
        private void ShowIdFileNotExists()
        {
            CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = Constants.IDFileNotExists });
            this.StopTimerBeforeClosed();
        }

        /// <summary>
        /// Rebinds using the current main guest as if it were read from an ID card (type -1), so an
        /// archived match replaces it and the full recalculation runs.
        /// </summary>
        private void ResetBindByMainGuest()
        {
            this.ResetBind(this.MainGuest, -1);
        }
        #endregion
    }
}
