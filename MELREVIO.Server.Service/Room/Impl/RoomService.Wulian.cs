/*
 * Sends a door-lock command to the Wulian cloud and logs an error for any reply other than "0".
 */
using MELREVIO.Server.Common;

namespace MELREVIO.Server.Service.Room.Impl
{
    public partial class RoomService
    {
        /// <summary>
        /// 物联门锁控制：把手机号、房号与动作发给物联云，失败时记日志；返回物联云的应答
        /// </summary>
        public string ControlLockSync(string mobile, string roomNo, string qlyHotelCode, string hotelCode, string type, string action, string remark)
        {
            // Only qlyHotelCode goes to the cloud; hotelCode is used only in the failure log.
            string result = WulianService.ControlLock(mobile, roomNo, qlyHotelCode, type, action, remark);
            if (!"0".Equals(result))
            {
                log.Error(string.Format("物联门锁控制失败（{0}）：{1},{2},{3},{4}:{5}", remark, mobile, roomNo, hotelCode, action, result));
            }
            return result;
        }
    }
}
