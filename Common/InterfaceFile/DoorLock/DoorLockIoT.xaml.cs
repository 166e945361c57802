/*
 * Shows a door-lock window for one room and drives an external lock plugin through reflection. The
 * constructor refreshes the room record, copies its lock settings into lockerParamInfo with
 * defaults for missing values, and fills the on-screen times and room number. Each action button
 * loads LockReader\<code>\<code>.dll for the room's interface code, creates
 * LockNameSpace.LockInterfaceInvoke and calls one named method with lockerParamInfo and a result
 * slot. A returned "Success" counts as success, and card or ID authorisation then raises the
 * room's card count, saves it and closes the window. lockerParamInfo is built once, so every call
 * sees the values taken at construction.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using Common.Event;
using Model;
using Model.RoomModels;
using Telerik.Windows.Controls;

namespace Common.InterfaceFile.DoorLock
{
    /// <summary>
    /// Interaction logic for DoorLockIoT.xaml
    /// </summary>
    public partial class DoorLockIoT : RadWindow
    {
        /// <summary>
        /// Room and stay data for the lock; its TrRoom may be swapped for a fresh copy in the
        /// constructor, and its card count changes after a successful authorisation.
        /// </summary>
        public DoorLockModel DoorLockInfo;
        /// <summary>
        /// Parameter bag passed as the first argument to every plugin method; keys are fixed names,
        /// and each value falls back to an empty string, zero, COM1 or the current time when its
        /// source is null.
        /// </summary>
        public Hashtable lockerParamInfo;

        /// <summary>
        /// 初始化界面
        /// </summary>
        /// <param name="doorLock"></param>
        public DoorLockIoT(DoorLockModel doorLock)
        {
            InitializeComponent();
            this.Owner = (Application.Current.MainWindow);
            DoorLockInfo = doorLock;
             // Looks the room up again by room code alone, so doorLock.TrRoom must be non-null
             // here. If the search returns nothing, the passed-in TrRoom is kept; otherwise the
             // first match replaces it.
             var rooms = Model.ServiceConnect.RoomConnect.SearchRRoom(new Model.RoomService.TRRoom { _room_code = doorLock.TrRoom._room_code });
            if (rooms!=null&&rooms.Any())
            {
                DoorLockInfo.TrRoom = rooms.FirstOrDefault();
            }
            lockerParamInfo = new Hashtable();
            // Every entry below reads from whichever TrRoom was kept above, not necessarily the
            // caller's original copy.
            lockerParamInfo.Add("LockInterfaceCode", DoorLockInfo.TrRoom._interface_code == null ? "" : DoorLockInfo.TrRoom._interface_code);
            lockerParamInfo.Add("LockUnlock", DoorLockInfo.TrRoom._reverse_open == null ? (short)0 : DoorLockInfo.TrRoom._reverse_open);
            lockerParamInfo.Add("LockCardNum", DoorLockInfo.TrRoom._card_num == null ? 0 : DoorLockInfo.TrRoom._card_num);
            lockerParamInfo.Add("LockBuild", DoorLockInfo.TrRoom._door_lock_build == null ? "" : DoorLockInfo.TrRoom._door_lock_build);
            lockerParamInfo.Add("LockFloor", DoorLockInfo.TrRoom._door_lock_floor == null ? "" : DoorLockInfo.TrRoom._door_lock_floor);
            lockerParamInfo.Add("LockNum", DoorLockInfo.TrRoom._door_lock_num == null ? "" : DoorLockInfo.TrRoom._door_lock_num);
            // The port comes from DoorLockInfo itself rather than the room record, and defaults to
            // COM1.
            lockerParamInfo.Add("LockCom", DoorLockInfo.Port == null ? "COM1" : DoorLockInfo.Port);
            lockerParamInfo.Add("LockInfo", DoorLockInfo.TrRoom._lock_info == null ? "" : DoorLockInfo.TrRoom._lock_info);
            // With no check-in time, the start is the moment the window was built; the end time
            // has no fallback and is passed as it is.
            lockerParamInfo.Add("LockBeginTime", DoorLockInfo.CheckInTime == null ? DateTime.Now : DoorLockInfo.CheckInTime);
            lockerParamInfo.Add("LockEndTime", DoorLockInfo.DueCheckOutTime);
            lockerParamInfo.Add("LockParam1", DoorLockInfo.TrRoom._lock_parameterf == null ? "" : DoorLockInfo.TrRoom._lock_parameterf);
            lockerParamInfo.Add("LockParam2", DoorLockInfo.TrRoom._lock_parametero == null ? "" : DoorLockInfo.TrRoom._lock_parametero);
            lockerParamInfo.Add("LockParam3", DoorLockInfo.TrRoom._lock_parameters == null ? "" : DoorLockInfo.TrRoom._lock_parameters);
            lockerParamInfo.Add("LockParam4", DoorLockInfo.TrRoom._lock_parametert == null ? "" : DoorLockInfo.TrRoom._lock_parametert);
            lockerParamInfo.Add("LockParam5", DoorLockInfo.TrRoom._lock_parameterv == null ? "" : DoorLockInfo.TrRoom._lock_parameterv);
            // Both pairs of time fields and both room-number fields get the same values; this
            // separate DateTime.Now call may differ slightly from the one stored in the parameter
            // bag.
            BeginT.Text = DoorLockInfo.CheckInTime == null ? DateTime.Now.ToString() : DoorLockInfo.CheckInTime.ToString();
            EndT.Text = DoorLockInfo.DueCheckOutTime.ToString();
            BeginTime.Text = DoorLockInfo.CheckInTime == null ? DateTime.Now.ToString() : DoorLockInfo.CheckInTime.ToString();
            EndTime.Text = DoorLockInfo.DueCheckOutTime.ToString();
            RoomNo.Text = DoorLockInfo.TrRoom._room_no;
            RoomNoC.Text = DoorLockInfo.TrRoom._room_no;
        }

        /// <summary>
        /// 读取身份证号
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ReadID_OnClick(object sender, RoutedEventArgs e)
        {
            string str;
            string rtn = "";
            // The interface code picks both the folder and the DLL name: a code of ABC gives
            // ApplicationBase + LockReader\ABC\ABC.dll.
            string iface = DoorLockInfo.TrRoom._interface_code;
            string basepath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
            string path = basepath + "LockReader\\" + iface + "\\" + iface + ".dll";
            // A blank code ends the handler with no message, while a missing DLL shows the
            // not-exists message.
            if (!string.IsNullOrWhiteSpace(iface))
            {
                if (File.Exists(path))
                {
                    Assembly ass = Assembly.LoadFrom(path);
                    Type type = ass.GetType("LockNameSpace.LockInterfaceInvoke");
                    MethodInfo method = type.GetMethod("GetIDNumber");
                    // If the plugin type has no such method, the click does nothing and shows no
                    // message.
                    if (method != null)
                    {
                        // The second slot starts empty; reflection copies any ref or out value the
                        // plugin sets back into this array, which is why the result is read from
                        // parameteres[1] rather than from rtn.
                        object[] parameteres = { lockerParamInfo, rtn };
                        // A new plugin instance is created on each click, so the type needs a
                        // public parameterless constructor and no instance is reused between
                        // clicks.
                        object obj = Activator.CreateInstance(type);
                        str = method.Invoke(obj, parameteres).ToString();
                        // Only the exact, case-sensitive string Success counts; any other return
                        // text is appended to the read-error message.
                        if (str.Equals("Success"))
                        {
                            rtn = (string)parameteres[1];
                            IDNo.Content = rtn;
                            CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Common.Constants.ReadCardSuccess });
                        }
                        else
                        {
                            CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Common.Constants.ReadCardError + "," + str });
                        }
                    }
                }
                else
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Common.Constants.LockerFileNotExists });
                }
            }
        }
        /// <summary>
        /// 身份证授权
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AuthorID_OnClick(object sender, RoutedEventArgs e)
        {
            string str;
            string rtn = "";
            string iface = DoorLockInfo.TrRoom._interface_code;
            string basepath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
            string path = basepath + "LockReader\\" + iface + "\\" + iface + ".dll";
            if (!string.IsNullOrWhiteSpace(iface))
            {
                if (File.Exists(path))
                {
                    Assembly ass = Assembly.LoadFrom(path);
                    Type type = ass.GetType("LockNameSpace.LockInterfaceInvoke");
                    // Same loading steps as ReadID_OnClick but calling MakeLockCardByID; the
                    // result slot is not read afterwards.
                    MethodInfo method = type.GetMethod("MakeLockCardByID");
                    if (method != null)
                    {
                        object[] parameteres = { lockerParamInfo, rtn };
                        object obj = Activator.CreateInstance(type);
                        str = method.Invoke(obj, parameteres).ToString();
                        if (str.Equals("Success"))
                        {
                            // A null card count is treated as zero, so the first card makes it 1
                            // and a count of 2 becomes 3; lockerParamInfo still holds the old
                            // count.
                            DoorLockInfo.TrRoom._card_num = (DoorLockInfo.TrRoom._card_num ?? 0) + 1;
                            // Sends only the room id and the new count; the other fields of this
                            // new TRRoom are left at their defaults.
                            Model.ServiceConnect.RoomConnect.UpdateRoomLock(new Model.RoomService.TRRoom
                            {
                                _id = DoorLockInfo.TrRoom._id,
                                _card_num = DoorLockInfo.TrRoom._card_num
                            });
                            CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "身份证授权成功" });
                            // The window closes only on success; on failure the plugin's own text
                            // is shown and the user can try again.
                            Close();
                        }
                        else
                        {
                            CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = str});
                        }
                    }
                }
                else
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Common.Constants.LockerFileNotExists });
                }
            }
        }

        /// <summary>
        /// Closes the window; nothing done by earlier clicks is undone.
        /// </summary>
        private void ColseID_OnClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 卡授权摸卡授权
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AuthorCard_OnClick(object sender, RoutedEventArgs e)
        {
            string str;
            string rtn = "";
            string iface = DoorLockInfo.TrRoom._interface_code;
            string basepath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
            string path = basepath + "LockReader\\" + iface + "\\" + iface + ".dll";
            if (!string.IsNullOrWhiteSpace(iface))
            {
                if (File.Exists(path))
                {
                    Assembly ass = Assembly.LoadFrom(path);
                    Type type = ass.GetType("LockNameSpace.LockInterfaceInvoke");
                    // Differs from the ID authorisation only in calling MakeLockCardByCard and in
                    // its success text.
                    MethodInfo method = type.GetMethod("MakeLockCardByCard");
                    if (method != null)
                    {
                        object[] parameteres = { lockerParamInfo, rtn };
                        object obj = Activator.CreateInstance(type);
                        str = method.Invoke(obj, parameteres).ToString();
                        if (str.Equals("Success"))
                        {
                            // Same count rule as for ID authorisation: null becomes 1 and n
                            // becomes n+1, saved by room id.
                            DoorLockInfo.TrRoom._card_num = (DoorLockInfo.TrRoom._card_num ?? 0) + 1;
                            Model.ServiceConnect.RoomConnect.UpdateRoomLock(new Model.RoomService.TRRoom
                            {
                                _id = DoorLockInfo.TrRoom._id,
                                _card_num = DoorLockInfo.TrRoom._card_num
                            });
                            CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "卡授权成功" });
                            // Closing happens only after the new count has been sent.
                            Close();
                        }
                        else
                        {
                            CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = str });
                        }
                    }
                }
                else
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Common.Constants.LockerFileNotExists });
                }
            }
        }
        /// <summary>
        /// Behaves the same as ColseID_OnClick.
        /// </summary>
        private void CloseCard_OnClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
