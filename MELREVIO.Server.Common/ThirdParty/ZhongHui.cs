/*
 * Reports order events to the Zhonghui platform and sends door-lock commands to the Wulian cloud,
 * all through ThirdPartyConfig.Post. Each method picks an address key and an action name. Failures
 * and unset addresses come back as message strings, not as exceptions.
 */
using System.Collections.Generic;
using MELREVIO.Server.NewModel.ZhongHui;

namespace MELREVIO.Server.Common
{
    /// <summary>
    /// 众荟（携程、艺龙直连）订单审核上报；平台地址见 ThirdParty.Config 的 ZhongHuiUrl。
    /// 返回平台应答（成功时含 "Success"），未配置或调用失败时返回说明
    /// </summary>
    public static class ZhonghuiOrderByException
    {
        /// <summary>上报一批订单的状态（确认、取消、入住、离店、NoShow）</summary>
        public static string OrdersExceptionMore(Orderstatus orderstatus, List<OrderExamine> orders)
        {
            // Resstatus is sent as the text of orderstatus.ToString(), with the batch under
            // Orders, so one call carries a single status for every order in the list.
            return ThirdPartyConfig.Post("ZhongHuiUrl", "众荟", "ordersException", new { Resstatus = orderstatus.ToString(), Orders = orders });
        }
    }

    /// <summary>众荟闪住：入住通知</summary>
    public static class ZhongHuiFlashCheckin
    {
        /// <summary>states 为 "4" 时按预订排房通知，否则按入住订单通知</summary>
        public static string OrderCheckInNoticeRQ(List<OrderCheckInNoticeRQ> notices, string states)
        {
            // states is passed through unchanged, so the "4" case is decided by the platform from
            // this field.
            return ThirdPartyConfig.Post("ZhongHuiUrl", "众荟", "orderCheckInNotice", new { States = states, Notices = notices });
        }
    }

    /// <summary>众荟闪离：申请付款</summary>
    public static class ZhongHuiFlashCheckout
    {
        public static string OrderApplyPaymentRQ(List<OrderApplyPaymentRQ> requests)
        {
            // The list is posted bare, so the body is a JSON array rather than a wrapping object
            // like the other calls send.
            return ThirdPartyConfig.Post("ZhongHuiUrl", "众荟", "orderApplyPayment", requests);
        }
    }

    /// <summary>
    /// 物联云（手机开门锁，LockParametert 为 "wulian" 的房间）；平台地址见 ThirdParty.Config 的 WulianUrl。
    /// 返回平台应答，未配置或调用失败时返回说明
    /// </summary>
    public static class WulianService
    {
        /// <summary>续住：把手机开锁的有效期延到 checkOutTime</summary>
        public static string ExtendCheckInTime(string mobile, string roomNo, string hotelCode, string checkOutTime)
        {
            // Posts to the WulianUrl base plus "/extendCheckInTime"; checkOutTime is sent in
            // whatever text form the caller gives.
            return ThirdPartyConfig.Post("WulianUrl", "物联", "extendCheckInTime", new { mobile, roomNo, hotelCode, checkOutTime });
        }

        /// <summary>门锁控制（type 业务类型、action 动作、remark 说明，如退房时提醒锁）</summary>
        public static string ControlLock(string mobile, string roomNo, string hotelCode, string type, string action, string remark)
        {
            // type, action and remark pass through unchanged for the platform to interpret.
            return ThirdPartyConfig.Post("WulianUrl", "物联", "controlLock", new { mobile, roomNo, hotelCode, type, action, remark });
        }
    }
}
