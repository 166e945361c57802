/*
 * Takes WeChat Pay payment-code payments and refunds through WxPayApi. Both methods fill a
 * WxPayData with the fields WeChat expects and pass amounts in fen. Each call generates a fresh
 * merchant number from the hotel code, but only the refund number is kept in a field for the
 * caller.
 */
using WxPayAPI;

namespace MELREVIO.Server.Common.WeChatPay
{
    /// <summary>
    /// 微信支付：付款码收款、退款（金额单位：分）
    /// </summary>
    public class WechatAPI
    {
        private readonly string qlyHotelCode;

        /// <summary>最近一次退款的商户退款单号</summary>
        public string wechatRefundOrderNo;

        /// <param name="qlyHotelCode">酒店在千里眼（云端）的代码，用作商户单号前缀</param>
        public WechatAPI(string qlyHotelCode)
        {
            this.qlyHotelCode = qlyHotelCode;
        }

        /// <summary>
        /// 付款码收款 totalFee 分
        /// </summary>
        public WxPayData WeChatMicroPay(double totalFee, string authCode)
        {
            var data = new WxPayData();
            data.SetValue("auth_code", authCode);
            data.SetValue("body", "房费");
            // The cast drops any fraction, so 1999.9 fen is sent as 1999.
            data.SetValue("total_fee", (int)totalFee);
            // Each call gets a new number, so retrying a payment through this method creates a new
            // merchant order instead of repeating the old one.
            data.SetValue("out_trade_no", ThirdPartyConfig.NewOrderNo(qlyHotelCode));
            return WxPayApi.Micropay(data);
        }

        /// <summary>
        /// 对微信订单 transactionId（总额 totalFee 分）退款 refundFee 分；refundAccount 为退款资金来源
        /// </summary>
        public WxPayData WeChatRefund(string transactionId, double totalFee, double refundFee, string refundAccount, string opUserId)
        {
            // Overwritten by each refund made on this instance.
            wechatRefundOrderNo = ThirdPartyConfig.NewOrderNo(qlyHotelCode);
            var data = new WxPayData();
            data.SetValue("transaction_id", transactionId);
            data.SetValue("total_fee", (int)totalFee);
            // The refund amount is truncated the same way and is sent alongside total_fee, the
            // order's full amount.
            data.SetValue("refund_fee", (int)refundFee);
            data.SetValue("out_refund_no", wechatRefundOrderNo);
            data.SetValue("refund_account", refundAccount);
            data.SetValue("op_user_id", opUserId);
            return WxPayApi.Refund(data);
        }
    }
}
