// Stand-in for the Alipay face-to-face payment SDK (F2FPayDll, not served): only the members the server
// calls (through MELREVIO.Server.Common.Alif2fAPI). Alipay cannot be reached from here, so no money
// moves: every payment and refund answers FAILED ("支付宝当面付不可用"), which the callers show as
// an unpaid / not refunded result.
using System.Text;

namespace Com.Alipay.Model
{
    /// <summary>交易结果</summary>
    public enum ResultEnum
    {
        SUCCESS,
        FAILED,
        UNKNOWN
    }

    /// <summary>支付宝应答的共同部分</summary>
    public abstract class AlipayResponse
    {
        public string Code { get; set; }
        public string Msg { get; set; }
        public string SubCode { get; set; }
        public string SubMsg { get; set; }
        public string Body { get; set; }
    }

    /// <summary>条码支付应答</summary>
    public class AlipayTradePayResponse : AlipayResponse
    {
        public string BuyerLogonId { get; set; }
        public string TotalAmount { get; set; }
    }

    /// <summary>退款应答</summary>
    public class AlipayTradeRefundResponse : AlipayResponse
    {
        public string RefundFee { get; set; }
    }

    /// <summary>条码支付结果</summary>
    public class AlipayF2FPayResult
    {
        public ResultEnum Status { get; set; }
        public AlipayTradePayResponse response { get; set; }
    }

    /// <summary>退款结果</summary>
    public class AlipayF2FRefundResult
    {
        public ResultEnum Status { get; set; }
        public AlipayTradeRefundResponse response { get; set; }

        /// <summary>结果的文字形式（记日志用）</summary>
        public string ToXmlPrintString()
        {
            var sb = new StringBuilder("<Status>" + Status + "</Status>");
            if (response != null)
            {
                sb.Append("<Code>" + response.Code + "</Code><Msg>" + response.Msg + "</Msg><SubCode>" + response.SubCode
                    + "</SubCode><SubMsg>" + response.SubMsg + "</SubMsg>");
            }
            return sb.ToString();
        }
    }
}

namespace Com.Alipay
{
    using Com.Alipay.Model;

    /// <summary>当面付（条码支付、退款）</summary>
    public class F2FBiz
    {
        private const string Unavailable = "支付宝当面付不可用";

        /// <summary>
        /// The app id and both keys are ignored and nothing is stored; the real SDK uses them to
        /// sign requests to Alipay and check its answers, but this stub never sends a request.
        /// </summary>
        public F2FBiz(string appId, string merchantPrivateKey, string alipayPublicKey)
        {
        }

        /// <summary>条码支付：不可达，答失败（未付款）</summary>
        public AlipayF2FPayResult TradePay(string outTradeNo, string authCode, string totalAmount, string subject, string operatorId)
        {
            return new AlipayF2FPayResult
            {
                Status = ResultEnum.FAILED,
                response = new AlipayTradePayResponse { Code = "20000", Msg = "Service Currently Unavailable", SubCode = "isp.unknow-error", SubMsg = Unavailable, Body = string.Empty }
            };
        }

        /// <summary>退款：不可达，答失败（未退款）</summary>
        public AlipayF2FRefundResult TradeRefund(string outTradeNo, string refundAmount, string outRequestNo, string reason)
        {
            return new AlipayF2FRefundResult
            {
                Status = ResultEnum.FAILED,
                response = new AlipayTradeRefundResponse { Code = "20000", Msg = "Service Currently Unavailable", SubCode = "isp.unknow-error", SubMsg = Unavailable, Body = string.Empty }
            };
        }
    }
}
