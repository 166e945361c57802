// Stand-in for the WeChat Pay SDK (WxPayAPI, not served): only the members the server calls (through
// MELREVIO.Server.Common.WeChatPay.WechatAPI). WeChat Pay cannot be reached from here, so no money
// moves: micro-pay and refund answer a business failure (result_code FAIL, err_code SYSTEMERROR).
using System.Collections.Generic;
using System.Text;

namespace WxPayAPI
{
    /// <summary>微信支付报文：参数名 → 值</summary>
    public class WxPayData
    {
        private readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();

        public void SetValue(string key, object value)
        {
            values[key] = value;
        }

        /// <summary>参数值，无则 null</summary>
        public object GetValue(string key)
        {
            object value;
            return values.TryGetValue(key, out value) ? value : null;
        }

        /// <summary>参数的文字形式 key=value,…（记日志用）</summary>
        public string ToPrintStr()
        {
            var sb = new StringBuilder();
            foreach (var pair in values)
            {
                sb.Append(pair.Key).Append('=').Append(pair.Value).Append(',');
            }
            return sb.ToString().TrimEnd(',');
        }

        /// <summary>参数的 XML 形式（记日志用）</summary>
        public string ToXmlPrintString()
        {
            var sb = new StringBuilder("<xml>");
            foreach (var pair in values)
            {
                sb.Append('<').Append(pair.Key).Append('>').Append(pair.Value).Append("</").Append(pair.Key).Append('>');
            }
            return sb.Append("</xml>").ToString();
        }
    }

    /// <summary>微信支付接口</summary>
    public static class WxPayApi
    {
        /// <summary>付款码支付：不可达，答失败（未付款）</summary>
        public static WxPayData Micropay(WxPayData inputObj)
        {
            return Unavailable(inputObj);
        }

        /// <summary>申请退款：不可达，答失败（未退款）</summary>
        public static WxPayData Refund(WxPayData inputObj)
        {
            return Unavailable(inputObj);
        }

        private static WxPayData Unavailable(WxPayData inputObj)
        {
            var result = new WxPayData();
            result.SetValue("return_code", "SUCCESS");
            result.SetValue("return_msg", "OK");
            result.SetValue("result_code", "FAIL");
            result.SetValue("err_code", "SYSTEMERROR");
            result.SetValue("err_code_des", "微信支付不可用");
            result.SetValue("out_trade_no", inputObj.GetValue("out_trade_no"));
            return result;
        }
    }
}
