/*
 * Calls the Taobao Open Platform's Alipay credit-stay hotel order APIs. The constructor builds one
 * DefaultTopClient from the gateway URL, app key and secret in ThirdParty.Config and keeps the
 * session key. Each method hands its request and that session to Execute and returns the typed
 * response exactly as Execute gives it.
 */
using Top.Api;
using Top.Api.Request;
using Top.Api.Response;

namespace MELREVIO.Server.Common
{
    /// <summary>
    /// 淘宝开放平台的支付宝信用住（未来酒店）订单接口；地址与应用密钥见 ThirdParty.Config
    /// （TopUrl、TopAppKey、TopAppSecret、TopSession）
    /// </summary>
    public class AliAPI
    {
        private readonly DefaultTopClient client;
        private readonly string session;

        /// <param name="qlyHotelCode">酒店在千里眼（云端）的代码</param>
        public AliAPI(string qlyHotelCode)
        {
            // The settings are read once here, and missing keys come back as "". Edits to
            // ThirdParty.Config reach only instances created afterwards.
            client = new DefaultTopClient(ThirdPartyConfig.Get("TopUrl"), ThirdPartyConfig.Get("TopAppKey"), ThirdPartyConfig.Get("TopAppSecret"));
            // This session key accompanies every call made through the instance.
            session = ThirdPartyConfig.Get("TopSession");
        }

        /// <summary>创建散客信用住订单</summary>
        public XhotelOrderAlipayfaceCreateResponse CreateOnlineOrder(XhotelOrderAlipayfaceCreateRequest req)
        {
            return client.Execute(req, session);
        }

        /// <summary>更新信用住订单（入住、离店、取消）</summary>
        public XhotelOrderAlipayfaceUpdateResponse UpdateOnlineOrder(XhotelOrderAlipayfaceUpdateRequest req)
        {
            return client.Execute(req, session);
        }

        /// <summary>信用住资格校验</summary>
        public XhotelOrderAlipayfaceCheckResponse CheckQualification(XhotelOrderAlipayfaceCheckRequest req)
        {
            return client.Execute(req, session);
        }

        /// <summary>信用住续住</summary>
        public XhotelOrderAlipayfaceExtendResponse ExtendOnlineOrder(XhotelOrderAlipayfaceExtendRequest req)
        {
            return client.Execute(req, session);
        }

        /// <summary>信用住离店结账</summary>
        public XhotelOrderAlipayfaceSettleResponse SettleOnlineOrder(XhotelOrderAlipayfaceSettleRequest req)
        {
            return client.Execute(req, session);
        }

        /// <summary>信用住结账撤销</summary>
        public XhotelOrderAlipayfaceCancelsettleResponse CancelOnlineOrder(XhotelOrderAlipayfaceCancelsettleRequest req)
        {
            return client.Execute(req, session);
        }
    }
}
