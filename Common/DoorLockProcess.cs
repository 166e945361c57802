/*
 * Routes door lock work by the room's lock interface code. Codes starting with LockIoT, in any
 * letter case, open the card-less DoorLockIoT dialog, and all other rooms open the DoorLock card
 * dialog. Before checkout, the card dialog is opened to clear a card only when the local locker
 * setting is on and the room has a non-IoT interface. Room changes on the LockIoT800 lock load its
 * plugin through ProxyObject.
 */
using System;
using System.IO;
using System.Linq;
using Common.Event;
using Common.InterfaceFile.DoorLock;
using Model.RoomModels;
using Model.ServiceConnect;

namespace Common
{
    /// <summary>
    /// 门锁窗口的发卡方式
    /// </summary>
    public class EnumDoorLock
    {
        public enum DoorLockFlag
        {
            /// <summary>新发卡</summary>
            Normal = 0,
            /// <summary>续住发卡（不计新卡数；2 为预定提前发卡）</summary>
            NewsLock = 1
        }
    }

    /// <summary>
    /// 门锁操作入口：按房间的门锁接口打开发卡窗口、退房清卡、物联网门锁换房
    /// </summary>
    public static class DoorLockProcess
    {
        /// <summary>物联网门锁接口编码前缀（无卡，按身份证/卡授权）</summary>
        private const string IoTPrefix = "LockIoT";

        /// <summary>
        /// 打开门锁窗口；flag 见 EnumDoorLock.DoorLockFlag
        /// </summary>
        public static void ShowDoorLockUI(DoorLockModel model, int flag = 0)
        {
            // A model without room data goes to the card dialog.
            string iface = model.TrRoom == null ? null : model.TrRoom._interface_code;
            if (iface != null && iface.StartsWith(IoTPrefix, StringComparison.OrdinalIgnoreCase))
            {
                new DoorLockIoT(model).ShowDialog();
            }
            else
            {
                new DoorLock(model, flag).ShowDialog();
            }
        }

        /// <summary>
        /// 退房前清卡：启用门锁且房间有门锁接口（非物联网锁）时打开门锁窗口清卡；返回是否继续退房
        /// </summary>
        public static bool ClearCardBeforeCheckOut(string roomNo, DateTime? checkInTime, DateTime? dueCheckOutTime)
        {
            // With the locker setting off or no room number, checkout goes ahead without touching
            // the lock.
            if (LocalConfigProperties.GetLocalSettingLockerIsActived() != "1" || string.IsNullOrWhiteSpace(roomNo))
            {
                return true;
            }
            try
            {
                var room = RoomConnect.SearchRRoom(new Model.RoomService.TRRoom { _room_no = roomNo }).FirstOrDefault();
                if (room == null || string.IsNullOrWhiteSpace(room._interface_code)
                    || room._interface_code.StartsWith(IoTPrefix, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
                var model = new DoorLockModel { TrRoom = room, CheckInTime = checkInTime, DueCheckOutTime = dueCheckOutTime };
                // Checkout continues once the dialog closes, whatever it returned.
                new DoorLock(model).ShowDialog();
                return true;
            }
            catch (Exception ex)
            {
                // A failed room lookup or a dialog error is shown to the user and stops the
                // checkout.
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.ClearCardError + "," + ex.Message });
                return false;
            }
        }

        /// <summary>
        /// 物联网门锁（LockIoT800）换房：把原房间的授权转到新房间；返回 "Success" 或错误信息
        /// </summary>
        public static string LockIoT800ChangeRoom(string oldRoomNo, string newRoomNo)
        {
            const string code = "LockIoT800";
            // The plugin is loaded from LockReader\LockIoT800\LockIoT800.dll under the program
            // folder.
            string dll = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LockReader", code, code + ".dll");
            var proxy = new ProxyObject();
            string error = proxy.LoadAssembly(dll);
            // Any load result other than Success is returned as the error text, and ChangeRoom is
            // not called.
            if (error != "Success")
            {
                return error;
            }
            return proxy.Invoke("ChangeRoom", new object[] { oldRoomNo, newRoomNo });
        }
    }
}
