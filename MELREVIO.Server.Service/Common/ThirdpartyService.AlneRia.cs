/*
 * Writes a check-in log entry for an order booked through the WeChat public-account channel, with
 * a fixed "system" creator and loopback IP.
 */
using System;
using MELREVIO.Server.Common;
using MELREVIO.Server.Models.User;
using Businesstype = MELREVIO.Server.Common.Constants.Businesstype;
using YdddLog = MELREVIO.Server.Common.Constants.YdddLog;

namespace MELREVIO.Server.Service.Common
{
    public partial class ThirdpartyService
    {
        /// <summary>
        /// 记微网（微信公众号）预订的操作日志：预订状态 1 取消预订，其余为受理预订
        /// </summary>
        private bool SaveAlneRiaOrderAuditingLogs(TUReserve tureserve)
        {
            // Only state "1" maps to cancel; any other value, null included, is logged as
            // accepting the booking.
            YdddLog action = tureserve.State == "1" ? YdddLog.取消预订 : YdddLog.受理预定;
            TUCheckInLog tulog = new TUCheckInLog();
            tulog.OrderNo = tureserve.OrderNo;
            tulog.HotelCode = tureserve.Hotelcode;
            tulog.Name = tureserve.Name;
            tulog.Price = 0;
            tulog.Creater = "system";
            tulog.Ip = "127.0.0.1";
            tulog.RoomNo = string.Empty;
            tulog.CreateTime = DateTime.Now;
            tulog.BusinessDetail = "微网" + Businesstype.预订 + "（" + action + ":" + tulog.OrderNo + ",结果:成功)";
            tulog.BusinessType = Logtype.GetBusinesstype(Businesstype.预订.ToString(), action.ToString());
            // The major type is the first two characters of the derived business type; Substring
            // throws if that string is shorter than two.
            tulog.Bigbusinesstype = tulog.BusinessType.Substring(0, 2);
            return BusinessFacade.UCheckInLogBusiness.SaveUCheckInLog(tulog);
        }
    }
}
