/*
 * Takes and refunds Alipay face-to-face payments through an F2FBiz built from the app id and key
 * pair in ThirdParty.Config. Each call stores the order or refund number it used in a public
 * field, so the caller can read it back afterwards, for example to refund the same order later. A
 * second call on the same instance overwrites that field.
 */
using System.Globalization;
using Com.Alipay;
using Com.Alipay.Model;

namespace MELREVIO.Server.Common
{
    /// <summary>
    /// 支付宝当面付（扫客人付款码收款、退款）；应用与密钥见 ThirdParty.Config
    /// （AlipayAppId、AlipayPrivateKey、AlipayPublicKey）
    /// </summary>
    public class Alif2fAPI
    {
        private readonly string qlyHotelCode;
        private readonly F2FBiz biz;

        /// <summary>最近一次收款的商户订单号</summary>
        public string f2fPayOrderNo;

        /// <summary>最近一次退款的退款请求号</summary>
        public string f2fRefundRequestNo;

        /// <param name="qlyHotelCode">酒店在千里眼（云端）的代码，用作商户订单号前缀</param>
        public Alif2fAPI(string qlyHotelCode)
        {
            this.qlyHotelCode = qlyHotelCode;
            biz = new F2FBiz(ThirdPartyConfig.Get("AlipayAppId"), ThirdPartyConfig.Get("AlipayPrivateKey"), ThirdPartyConfig.Get("AlipayPublicKey"));
        }

        /// <summary>
        /// 条码收款 amount 元；outTradeNo 为空时生成商户订单号（见 f2fPayOrderNo）
        /// </summary>
        public AlipayF2FPayResult AliF2FPay(string outTradeNo, string authCode, double amount, string operatorId, string subject, string body)
        {
            // A blank outTradeNo gets a fresh number made of the hotel code, a millisecond
            // timestamp and four random digits.
            f2fPayOrderNo = string.IsNullOrEmpty(outTradeNo) ? ThirdPartyConfig.NewOrderNo(qlyHotelCode) : outTradeNo;
            // The invariant culture keeps the decimal point as '.' whatever the server's locale;
            // for example, 100 becomes "100.00".
            return biz.TradePay(f2fPayOrderNo, authCode, amount.ToString("0.00", CultureInfo.InvariantCulture), subject, operatorId);
        }

        /// <summary>
        /// 对商户订单 outTradeNo 退款 amount 元（退款请求号见 f2fRefundRequestNo）
        /// </summary>
        public AlipayF2FRefundResult AliF2FRefund(string outTradeNo, double amount, string reason)
        {
            // Each refund gets a new request number, so two partial refunds of one order carry
            // different numbers.
            f2fRefundRequestNo = ThirdPartyConfig.NewOrderNo(qlyHotelCode);
            return biz.TradeRefund(outTradeNo, amount.ToString("0.00", CultureInfo.InvariantCulture), f2fRefundRequestNo, reason);
        }
    }
}
