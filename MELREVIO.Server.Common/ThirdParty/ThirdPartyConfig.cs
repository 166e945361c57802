using System;
using Newtonsoft.Json;

namespace MELREVIO.Server.Common
{
    /// <summary>
    /// 第三方平台（支付宝、微信支付、淘宝信用住、去呼呼、众荟、物联）的设置：程序目录下
    /// ThirdParty.Config（&lt;add key="…" value="…" /&gt;），及对平台的 JSON 调用
    /// </summary>
    internal static class ThirdPartyConfig
    {
        private const string ConfigFile = "ThirdParty.Config";

        /// <summary>
        /// 设置值，无则 ""
        /// </summary>
        public static string Get(string key)
        {
            return Utils.Utils.Setting(ConfigFile, key);
        }

        /// <summary>
        /// 把 body 以 JSON POST 到设置 addressKey 所配的平台地址 + "/" + action，返回平台的应答正文；
        /// 未配置地址或调用失败时返回说明（name 为平台名）
        /// </summary>
        public static string Post(string addressKey, string name, string action, object body)
        {
            string address = Get(addressKey);
            if (string.IsNullOrEmpty(address))
            {
                return name + "接口地址未配置";
            }
            try
            {
                return HttpHelper.PostJson(address.TrimEnd('/') + "/" + action, JsonConvert.SerializeObject(body));
            }
            catch (Exception ex)
            {
                return name + "接口调用失败:" + ex.Message;
            }
        }

        /// <summary>
        /// 商户订单号：酒店代码 + 时间 + 4 位随机数
        /// </summary>
        public static string NewOrderNo(string hotelCode)
        {
            return hotelCode + DateTime.Now.ToString("yyyyMMddHHmmssfff") + new Random().Next(1000, 10000);
        }
    }
}
