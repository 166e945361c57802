/*
 * A key-card window that initialises a room's door-lock reader, then reads, makes or clears guest
 * cards through the driver chosen by the room's interface code. Either constructor gathers the
 * room's lock settings into a Hashtable and loads a per-interface DLL through ProxyObject, and
 * InitData then prepares the device. Two interface codes use the LanveVex and Lockstar36 classes
 * directly, and every other code is sent to the loaded DLL by method name. The button handlers
 * share cardData, the parameter Hashtable and objArray_Parameter, whose second slot carries card
 * data back from the DLL. Successful operations look up the room whose door-lock number equals the
 * card data, may change the stored card count and save a check-in log, and Preview_Closed releases
 * the device through DisposeDevice.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using Common.Event;
using LockType.LanveVex;
using LockType.Lockstar36;
using Model.HotelService;
using Model.RoomModels;
using Model.ServiceConnect;
using Model.UserService;
using Telerik.Windows.Controls;

namespace Common.InterfaceFile.DoorLock
{
    public partial class DoorLock : RadWindow
    {
        /// <summary>
        /// Card data from the last device call. It starts empty, and that empty value is what goes
        /// into slot 1 of objArray_Parameter when the array is built.
        /// </summary>
        private string cardData = "";
        public DoorLockModel DoorLockInfo;

        /// <summary>
        /// Mode flag copied from the constructor's flag argument. A value of 1 disables the clear
        /// button. In the proxy path of MakeCard_OnClick, 0 and 2 raise the room's card count and
        /// pick the log type, and any other value leaves the count alone.
        /// </summary>
        private int ret;
        /// <summary>
        /// Set only by the breakfast constructor: true when a published room with the breakfast
        /// interface code was found.
        /// </summary>
        public bool BreakfastResult;
        /// <summary>
        /// Lock settings passed to every driver call, keyed by fixed names such as LockCom,
        /// LockBeginTime and LockParam1 to LockParam5.
        /// </summary>
        public Hashtable lockerParamInfo;
        /// <summary>
        /// Loads the interface DLL and calls its methods by name. Each call returns a status string
        /// that is tested for "Success".
        /// </summary>
        private ProxyObject proxyObj;
        /// <summary>
        /// Argument array for every proxy call: slot 0 is lockerParamInfo and slot 1 is card data.
        /// Because strings are immutable, assigning cardData later does not change slot 1. Handlers
        /// therefore read the driver's result back from objArray_Parameter[1].
        /// </summary>
        private object[] objArray_Parameter;

        /// <summary>
        /// Interface code. It selects the switch branch in each handler and names both the folder
        /// and the file of the DLL to load.
        /// </summary>
        private String dllName;

        /// <summary>
        /// A flag of 1 disables clearing. In the proxy path, flag 0 logs a new card and flag 2 logs
        /// an early card for a reservation, and both add one to the room's card count.
        /// </summary>
        public DoorLock(DoorLockModel doorLock, int flag = 0)
        {
            InitializeComponent();
            Owner = Application.Current.MainWindow;
            DoorLockInfo = doorLock;
            // Looks the room up again by room code so the full lock configuration is used. If
            // nothing is found, the TrRoom passed in is kept as it is.
            var TrRooms = RoomConnect.SearchRRoom(new Model.RoomService.TRRoom
            {
                _room_code = doorLock.TrRoom._room_code
            });
            if (TrRooms != null && TrRooms.Any())
            {
                DoorLockInfo.TrRoom = TrRooms.FirstOrDefault();
            }
            DoorLockInfo.Port = LocalConfigProperties.GetLocalSettingLockerReaderCom();
            lockerParamInfo = new Hashtable();
            // Null room fields become "" or 0, so drivers always receive a value for each key.
            // Hashtable.Add would throw on a repeated key, so each key is added once.
            lockerParamInfo.Add("LockInterfaceCode", DoorLockInfo.TrRoom._interface_code == null ? "" : DoorLockInfo.TrRoom._interface_code);
            lockerParamInfo.Add("LockUnlock", DoorLockInfo.TrRoom._reverse_open == null ? 0 : DoorLockInfo.TrRoom._reverse_open);
            lockerParamInfo.Add("LockCardNum", DoorLockInfo.TrRoom._card_num == null ? 0 : DoorLockInfo.TrRoom._card_num);
            lockerParamInfo.Add("LockBuild", DoorLockInfo.TrRoom._door_lock_build == null ? "" : DoorLockInfo.TrRoom._door_lock_build);
            lockerParamInfo.Add("LockFloor", DoorLockInfo.TrRoom._door_lock_floor == null ? "" : DoorLockInfo.TrRoom._door_lock_floor);
            lockerParamInfo.Add("LockNum", DoorLockInfo.TrRoom._door_lock_num == null ? "" : DoorLockInfo.TrRoom._door_lock_num);
            // Falls back to COM1 when no reader port is set locally.
            lockerParamInfo.Add("LockCom", DoorLockInfo.Port == null ? "COM1" : DoorLockInfo.Port);
            lockerParamInfo.Add("LockInfo", DoorLockInfo.TrRoom._lock_info == null ? "" : DoorLockInfo.TrRoom._lock_info);
            // The begin time defaults to the current time when there is no check-in time. The end
            // time is passed as it stands.
            lockerParamInfo.Add("LockBeginTime", DoorLockInfo.CheckInTime == null ? DateTime.Now : DoorLockInfo.CheckInTime);
            lockerParamInfo.Add("LockEndTime", DoorLockInfo.DueCheckOutTime);
            lockerParamInfo.Add("LockParam1", DoorLockInfo.TrRoom._lock_parameterf == null ? "" : DoorLockInfo.TrRoom._lock_parameterf);
            lockerParamInfo.Add("LockParam2", DoorLockInfo.TrRoom._lock_parametero == null ? "" : DoorLockInfo.TrRoom._lock_parametero);
            lockerParamInfo.Add("LockParam3", DoorLockInfo.TrRoom._lock_parameters == null ? "" : DoorLockInfo.TrRoom._lock_parameters);
            lockerParamInfo.Add("LockParam4", DoorLockInfo.TrRoom._lock_parametert == null ? "" : DoorLockInfo.TrRoom._lock_parametert);
            lockerParamInfo.Add("LockParam5", DoorLockInfo.TrRoom._lock_parameterv == null ? "" : DoorLockInfo.TrRoom._lock_parameterv);

            // The window shows the same begin and end times that were handed to the driver.
            BeginT.Text = DoorLockInfo.CheckInTime == null ? DateTime.Now.ToString() : DoorLockInfo.CheckInTime.ToString();
            EndT.Text = DoorLockInfo.DueCheckOutTime.ToString();
            dllName = DoorLockInfo.TrRoom._interface_code;
            string baseUrl = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
            // For an application base of C:\App\ and interface code Foo, this gives
            // C:\App\LockReader\Foo\Foo.dll.
            string dllUrl = baseUrl + "LockReader\\" + dllName + "\\" + dllName + ".dll";
            objArray_Parameter = new object[] { lockerParamInfo, cardData };
            proxyObj = new ProxyObject();
            var error = proxyObj.LoadAssembly(dllUrl);
            // Any result other than exactly "Success" is shown as a message. This constructor
            // still goes on to InitData afterwards.
            if (error != "Success")
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = error });
            }
            ret = flag;
            // Flag 1 disables clearing cards from this window.
            if (ret == 1)
            {
                ClearCard.IsEnabled = false;
            }
            InitData();
        }


        //补打早餐券
        public DoorLock()
        {
            // Breakfast-coupon constructor. The interface code comes from the local breakfast
            // setting instead of a room, and no Owner window is set.
            InitializeComponent();

            // A new, empty model, so the check-in and check-out times come from its defaults
            // rather than from a stay.
            DoorLockInfo = new DoorLockModel();

            this.dllName = LocalConfigProperties.GetLocalSettingBreakfastLockerType();

            // Finds a published room that uses the breakfast interface code. The first match
            // supplies the lock settings.
            var TrRooms = RoomConnect.SearchRRoom(new Model.RoomService.TRRoom
            {
                _interface_code = dllName,
                _publish = 1,
            });
            if (TrRooms != null && TrRooms.Any())
            {
                // Set before the DLL is loaded, so it stays true even when LoadAssembly reports an
                // error below.
                BreakfastResult = true;

                DoorLockInfo.TrRoom = TrRooms.FirstOrDefault();
                DoorLockInfo.Port = LocalConfigProperties.GetLocalSettingLockerReaderCom();

                lockerParamInfo = new Hashtable();
                lockerParamInfo.Add("LockInterfaceCode", DoorLockInfo.TrRoom._interface_code == null ? "" : DoorLockInfo.TrRoom._interface_code);
                lockerParamInfo.Add("LockUnlock", DoorLockInfo.TrRoom._reverse_open == null ? 0 : DoorLockInfo.TrRoom._reverse_open);
                lockerParamInfo.Add("LockCardNum", DoorLockInfo.TrRoom._card_num == null ? 0 : DoorLockInfo.TrRoom._card_num);
                lockerParamInfo.Add("LockBuild", DoorLockInfo.TrRoom._door_lock_build == null ? "" : DoorLockInfo.TrRoom._door_lock_build);
                lockerParamInfo.Add("LockFloor", DoorLockInfo.TrRoom._door_lock_floor == null ? "" : DoorLockInfo.TrRoom._door_lock_floor);
                lockerParamInfo.Add("LockNum", DoorLockInfo.TrRoom._door_lock_num == null ? "" : DoorLockInfo.TrRoom._door_lock_num);
                lockerParamInfo.Add("LockCom", DoorLockInfo.Port == null ? "COM1" : DoorLockInfo.Port);
                lockerParamInfo.Add("LockInfo", DoorLockInfo.TrRoom._lock_info == null ? "" : DoorLockInfo.TrRoom._lock_info);
                lockerParamInfo.Add("LockBeginTime", DoorLockInfo.CheckInTime == null ? DateTime.Now : DoorLockInfo.CheckInTime);
                lockerParamInfo.Add("LockEndTime", DoorLockInfo.DueCheckOutTime);
                lockerParamInfo.Add("LockParam1", DoorLockInfo.TrRoom._lock_parameterf == null ? "" : DoorLockInfo.TrRoom._lock_parameterf);
                lockerParamInfo.Add("LockParam2", DoorLockInfo.TrRoom._lock_parametero == null ? "" : DoorLockInfo.TrRoom._lock_parametero);
                lockerParamInfo.Add("LockParam3", DoorLockInfo.TrRoom._lock_parameters == null ? "" : DoorLockInfo.TrRoom._lock_parameters);
                lockerParamInfo.Add("LockParam4", DoorLockInfo.TrRoom._lock_parametert == null ? "" : DoorLockInfo.TrRoom._lock_parametert);
                lockerParamInfo.Add("LockParam5", DoorLockInfo.TrRoom._lock_parameterv == null ? "" : DoorLockInfo.TrRoom._lock_parameterv);

                string baseUrl = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
                string dllUrl = baseUrl + "LockReader\\" + dllName + "\\" + dllName + ".dll";
                objArray_Parameter = new object[] { lockerParamInfo, cardData };
                proxyObj = new ProxyObject();
                var error = proxyObj.LoadAssembly(dllUrl);
                if (error != "Success")
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = error });
                    // On a failed load this constructor returns before InitData, so the device is
                    // left uninitialised.
                    return;
                }
                InitData();
            }
            else
            {
                // When no room matches, lockerParamInfo, proxyObj and objArray_Parameter are never
                // assigned, and a configuration error is shown.
                BreakfastResult = false;
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "请检查早餐券门锁配置信息！" });
            }
        }


        /// <summary>
        /// Copies a folder tree recursively and overwrites existing files. Subfolders are created
        /// before recursing into them, but the top destination folder must already exist. For
        /// example, source\a.dll and source\sub\b.dat become destination\a.dll and
        /// destination\sub\b.dat.
        /// </summary>
        public static void CopyDirectory(string source, string destination)
        {
            var dir = new DirectoryInfo(source);
            foreach (var file in dir.GetFileSystemInfos())
            {
                var target = System.IO.Path.Combine(destination, file.Name);
                if (file is FileInfo)
                {
                    File.Copy(file.FullName, target, true);
                }
                else
                {
                    Directory.CreateDirectory(target);
                    CopyDirectory(file.FullName, target);
                }
            }
        }


        /// <summary>
        /// Prepares the reader for the current interface code. The direct drivers fill cardData
        /// through an out argument, while the proxy path reads it back from slot 1.
        /// </summary>
        public void InitData()
        {
            string initErrorStr;

            switch (dllName)
            {
                case "LocksAdel":
                    {
                        string baseUrl = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;

                        // Source folder of the driver files, such as <base>LockReader\LocksAdel.
                        string sourceFile = baseUrl + "LockReader\\" + dllName;
                        // The driver files are copied only when the fixed folder does not exist
                        // yet. Later changes to the source folder are not copied again once the
                        // folder is there.
                        if (!Directory.Exists(@"C:\jtelockdll"))
                        {
                            Directory.CreateDirectory(@"C:\jtelockdll");
                            CopyDirectory(sourceFile, @"C:\jtelockdll");
                        }

                        var LockerReader = new LanveVex();
                        // The direct driver must return exactly "Success". Any other text is
                        // appended to the init error message.
                        initErrorStr = LockerReader.InitDevice(lockerParamInfo, out cardData);
                        if (initErrorStr.Equals("Success") == false)
                        {
                            CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.InitError + "," + initErrorStr });
                            return;
                        }

                        break;
                    }

                case "Lockstar36":
                    {
                        var LockerReader = new Lockstar36();
                        // The Lockstar36 branch also reports success to the user, and it returns
                        // on both outcomes instead of breaking.
                        initErrorStr = LockerReader.InitDevice(lockerParamInfo, out cardData);
                        if (initErrorStr.Equals("Success") == false)
                        {
                            CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.InitError + "," + initErrorStr });
                            return;
                        }
                        else
                        {
                            CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "初始化成功" });
                            return;
                        }
                    }

                default:
                    {
                        // All other interface codes go through the loaded DLL. Success is tested
                        // with Contains, so any status string that includes "Success" counts.
                        initErrorStr = proxyObj.Invoke("InitDevice", objArray_Parameter);
                        // The room number is displayed whether or not initialisation succeeded.
                        RoomNum.Text = DoorLockInfo.TrRoom._room_no;

                        if (initErrorStr.Contains("Success"))
                        {
                            // The driver's card data comes back through the argument array, not
                            // through the cardData field.
                            cardData = (string)objArray_Parameter[1];
                        }
                        else
                        {
                            CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.InitError + "," + initErrorStr });
                        }
                        break;
                    }
            }
        }


        /// <summary>
        /// Reads a breakfast card without user interaction and returns the room number shown after
        /// the read. It returns null when the local breakfast setting is not "1".
        /// </summary>
        public string BreakfastReadCard()
        {
            string readRoomNo = null;
            var IsActived = LocalConfigProperties.GetLocalSettingBreakfastIsActived();
            if (IsActived == "1")
            {
                // Runs the read handler directly. Its messages are still shown, and on failure
                // RoomNo keeps whatever text it already had.
                ReadCard_OnClick(null, null);
                readRoomNo = RoomNo.Text;
                // Releases the device straight after the read by calling DisposeDevice through the
                // close handler.
                Preview_Closed(null, null);
            }
            return readRoomNo;
        }


        /// <summary>
        /// Reads the card on the reader. It then shows the card data and the room whose door-lock
        /// number equals that data, if one exists.
        /// </summary>
        private void ReadCard_OnClick(object sender, RoutedEventArgs e)
        {
            string error1;
            switch (dllName)
            {

                case "LocksAdel":
                    {

                        var LockerReader = new LanveVex();
                        // The direct drivers return card data through out. Success requires the
                        // status to equal "Success" exactly.
                        var result = LockerReader.ReadLockCard(lockerParamInfo, out cardData);
                        if (result.Equals("Success"))
                        {
                            CardNo.Content = cardData;

                            // The card data is used as the door-lock number for the room lookup.
                            // When no room matches, RoomNo is left unchanged.
                            var rooms = RoomConnect.SearchRRoom(new Model.RoomService.TRRoom { _door_lock_num = cardData });
                            if (rooms.Any())
                            {
                                RoomNo.Text = rooms.FirstOrDefault()._room_no;
                            }
                            CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.ReadCardSuccess });
                        }
                        else
                        {
                            CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.ReadCardError + "," + result });
                        }
                        break;

                    }
                case "Lockstar36":
                    {

                        var LockerReader = new Lockstar36();
                        var result = LockerReader.ReadLockCard(lockerParamInfo, out cardData);
                        if (result.Equals("Success"))
                        {
                            CardNo.Content = cardData;

                            var rooms = RoomConnect.SearchRRoom(new Model.RoomService.TRRoom { _door_lock_num = cardData });
                            if (rooms.Any())
                            {
                                RoomNo.Text = rooms.FirstOrDefault()._room_no;
                            }
                            CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.ReadCardSuccess });
                        }
                        else
                        {
                            CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.ReadCardError + "," + result });
                        }
                        break;

                    }
                default:
                    {


                        // In the proxy path, card data is taken from slot 1 after the call. Only
                        // in this path is a null result skipped before the lookup.
                        error1 = proxyObj.Invoke("ReadLockCard", objArray_Parameter);
                        if (error1.Contains("Success"))
                        {
                            cardData = (string)objArray_Parameter[1];
                            if (cardData != null)
                            {
                                CardNo.Content = cardData;

                                var rooms = RoomConnect.SearchRRoom(new Model.RoomService.TRRoom { _door_lock_num = cardData });
                                if (rooms.Any())
                                {
                                    RoomNo.Text = rooms.FirstOrDefault()._room_no;
                                }
                            }
                            CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.ReadCardSuccess });
                        }
                        else
                        {
                            CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.ReadCardError + "," + error1 });
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Writes a card for the room in lockerParamInfo. The logging and card counting differ by
        /// branch: LocksAdel logs only, Lockstar36 does neither, and the proxy path does both and
        /// then closes the window.
        /// </summary>
        private void MakeCard_OnClick(object sender, RoutedEventArgs e)
        {
            string error;

            switch (dllName)
            {

                case "LocksAdel":
                    {

                        var LockerReader = new LanveVex();
                        var result = LockerReader.MakeLockCard(lockerParamInfo, out cardData);
                        if (result.Equals("Success"))
                        {
                            var rooms = RoomConnect.SearchRRoom(new Model.RoomService.TRRoom { _door_lock_num = cardData });
                            if (rooms.Any())
                            {
                                RoomNo.Text = rooms.FirstOrDefault()._room_no;
                            }
                            // Logged under type Y6-4 with the room found from the card. The room
                            // number is null when no room matched.
                            var log = new TUCheckInLog();
                            log._hotel_code = User.GetUser()._hotel_code;
                            log._ip = User.GetUser()._ip;
                            log._name = User.GetUser()._name;
                            log._room_no = rooms.Any() ? rooms.FirstOrDefault()._room_no : null;
                            log._business_type = "Y6-4";
                            log._business_detail = "其它日志(制房卡成功:" + "/房间号:" + log._room_no + "/操作时间：" + DateTime.Now + ")";
                            log._bigbusiness_type = "Y6";
                            log._create_time = DateTime.Now;
                            UserConnect.SaveUCheckInLog(log);
                            CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.MakeCardSuccess });
                        }
                        else
                        {
                            CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.MakeCardError + "," + result });
                        }
                        break;

                    }
                case "Lockstar36":
                    {

                        var LockerReader = new Lockstar36();
                        var result = LockerReader.MakeLockCard(lockerParamInfo, out cardData);
                        if (result.Equals("Success"))
                        {
                            var rooms = RoomConnect.SearchRRoom(new Model.RoomService.TRRoom { _door_lock_num = cardData });
                            if (rooms.Any())
                            {
                                RoomNo.Text = rooms.FirstOrDefault()._room_no;
                            }
                            CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.MakeCardSuccess });
                        }
                        else
                        {
                            CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.MakeCardError + "," + result });
                        }
                        break;

                    }
                default:
                    {


                        // Here card data is read back from slot 1 before the status is checked, so
                        // it is updated even when the write fails.
                        error = proxyObj.Invoke("MakeLockCard", objArray_Parameter);
                        cardData = (string)objArray_Parameter[1];
                        if (error.Contains("Success"))
                        {
                            // Defaults to type Y9-0 with the extended-stay text. Modes 0 and 2
                            // overwrite the type and text below, and any other mode, such as 1,
                            // keeps them without changing the card count.
                            var log = new TUCheckInLog();
                            log._business_type = "Y9-0";
                            log._room_no = DoorLockInfo.TrRoom._room_no;

                            log._business_detail = "门锁日志(续住发卡成功:" + "/房间号:" + log._room_no + "房间制卡数:" + DoorLockInfo.TrRoom._card_num + "/操作时间：" + DateTime.Now + ")";

                            var rooms = RoomConnect.SearchRRoom(new Model.RoomService.TRRoom { _door_lock_num = cardData });
                            if (rooms.Any())
                            {
                                RoomNo.Text = rooms.FirstOrDefault()._room_no;
                            }
                            if (ret == 0)
                            {
                                // A null count counts as 0, so null becomes 1 and 3 becomes 4.
                                // Only the room id and the new count are sent to UpdateRoomLock.
                                DoorLockInfo.TrRoom._card_num = (DoorLockInfo.TrRoom._card_num == null ? 0 : DoorLockInfo.TrRoom._card_num) + 1;
                                RoomConnect.UpdateRoomLock(new Model.RoomService.TRRoom
                                {
                                    _id = DoorLockInfo.TrRoom._id,
                                    _card_num = DoorLockInfo.TrRoom._card_num
                                });

                                log._business_type = "Y9-2";
                                log._business_detail = "门锁日志(新发卡成功:" + "/房间号:" + log._room_no + "房间制卡数:" + DoorLockInfo.TrRoom._card_num + "/操作时间：" + DateTime.Now + ")";
                            }
                            else if (ret == 2)
                            {
                                // Same increment as mode 0, logged as type Y9-3 instead.
                                DoorLockInfo.TrRoom._card_num = (DoorLockInfo.TrRoom._card_num == null ? 0 : DoorLockInfo.TrRoom._card_num) + 1;
                                RoomConnect.UpdateRoomLock(new Model.RoomService.TRRoom
                                {
                                    _id = DoorLockInfo.TrRoom._id,
                                    _card_num = DoorLockInfo.TrRoom._card_num
                                });

                                log._business_type = "Y9-3";
                                log._business_detail = "门锁日志(预定提前发卡成功:" + "/房间号:" + log._room_no + "房间制卡数:" + DoorLockInfo.TrRoom._card_num + "/操作时间：" + DateTime.Now + ")";
                            }

                            // User details are filled in after the type is chosen, so they apply
                            // to every mode.
                            log._hotel_code = User.GetUser()._hotel_code;
                            log._ip = User.GetUser()._ip;
                            log._creater = User.GetUser()._name;
                            log._bigbusiness_type = "Y9";
                            log._create_time = DateTime.Now;
                            UserConnect.SaveUCheckInLog(log);
                            CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = DoorLockInfo.TrRoom._room_no + "房间" + Constants.MakeCardSuccess });

                            // The window closes only after a successful proxy write. A failure
                            // leaves it open so the user can retry.
                            Close();
                        }
                        else
                        {
                            CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.MakeCardError + "," + error });
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Clears the card on the reader. LocksAdel logs the clear, Lockstar36 only shows messages,
        /// and the proxy path also lowers the stored card count and closes the window.
        /// </summary>
        private void ClearCard_OnClick(object sender, RoutedEventArgs e)
        {
            string error1;

            switch (dllName)
            {

                case "LocksAdel":
                    {
                        var LockerReader = new LanveVex();
                        var result = LockerReader.ClearLockCard(lockerParamInfo, out cardData);
                        if (result.Equals("Success"))
                        {
                            var rooms = RoomConnect.SearchRRoom(new Model.RoomService.TRRoom { _door_lock_num = cardData });
                            if (rooms.Any())
                            {
                                RoomNo.Text = rooms.FirstOrDefault()._room_no;
                            }
                            var log = new TUCheckInLog();
                            // Uses the matched room's hotel code when a room was found, and the
                            // current user's hotel code otherwise.
                            log._hotel_code = rooms.Any() ? rooms.FirstOrDefault()._hotel_code : User.GetUser()._hotel_code;
                            log._ip = User.GetUser()._ip;
                            log._creater = User.GetUser()._name;
                            log._room_no = rooms.Any() ? rooms.FirstOrDefault()._room_no : null;
                            log._business_type = "Y9-1";
                            log._business_detail = "门锁日志(清房卡成功:" + "/房间号:" + log._room_no + "/操作时间：" + DateTime.Now + ")";
                            log._bigbusiness_type = "Y9";
                            log._create_time = DateTime.Now;
                            UserConnect.SaveUCheckInLog(log);
                            CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.ClearCardSuccess });
                        }
                        else
                        {
                            CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.ClearCardError + "," + result });
                        }
                        break;
                    }
                case "Lockstar36":
                    {
                        var LockerReader = new Lockstar36();
                        var result = LockerReader.ClearLockCard(lockerParamInfo, out cardData);
                        if (result.Equals("Success"))
                        {
                            var rooms = RoomConnect.SearchRRoom(new Model.RoomService.TRRoom { _door_lock_num = cardData });
                            if (rooms.Any())
                            {
                                RoomNo.Text = rooms.FirstOrDefault()._room_no;
                            }
                            CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.ClearCardSuccess });
                        }
                        else
                        {
                            CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.ClearCardError + "," + result });
                        }
                        break;
                    }

                default:
                    {

                        error1 = proxyObj.Invoke("ClearLockCard", objArray_Parameter);
                        if (error1.Contains("Success"))
                        {
                            cardData = (string)objArray_Parameter[1];
                            // The count is lowered only when it is above zero, so 2 is stored as 1
                            // while 0 or null is left untouched. Only the stored room record
                            // changes here, not DoorLockInfo.TrRoom.
                            if (DoorLockInfo.TrRoom._card_num > 0 && DoorLockInfo.TrRoom._card_num != null)
                            {
                                RoomConnect.UpdateRoomLock(new Model.RoomService.TRRoom
                                {
                                    _id = DoorLockInfo.TrRoom._id,
                                    _card_num = DoorLockInfo.TrRoom._card_num - 1
                                });
                            }
                            var log = new TUCheckInLog();
                            log._hotel_code = User.GetUser()._hotel_code;
                            log._ip = User.GetUser()._ip;
                            log._creater = User.GetUser()._name;
                            // The log takes the room number from the window's room, not from a
                            // lookup by card data.
                            log._room_no = DoorLockInfo.TrRoom._room_no;
                            log._business_type = "Y9-1";
                            log._business_detail = "其它日志(清房卡成功:" + "/房间号:" + log._room_no + "/操作时间：" + DateTime.Now + ")";
                            log._bigbusiness_type = "Y9";
                            log._create_time = DateTime.Now;
                            UserConnect.SaveUCheckInLog(log);
                            CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.ClearCardSuccess });

                            Close();
                        }
                        else
                        {
                            CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.ClearCardError + "," + error1 });
                        }
                        break;
                    }
            }

        }

        /// <summary>
        /// Releases the device through the loaded DLL whatever the interface code is.
        /// BreakfastReadCard also calls this with null arguments. A non-empty result without
        /// "Success" is shown, and an empty or whitespace result is ignored.
        /// </summary>
        private void Preview_Closed(object sender, WindowPreviewClosedEventArgs e)
        {
            var result = proxyObj.Invoke("DisposeDevice", objArray_Parameter);
            if ((result.Contains("Success") == false) && string.IsNullOrWhiteSpace(result) == false)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = result });
            }
        }
    }
}
