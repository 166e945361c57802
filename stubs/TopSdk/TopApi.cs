// Stand-in for the Taobao open platform SDK (TopSdk, not served): only the members the server calls
// (through MELREVIO.Server.Common.AliAPI, the Alipay credit-stay "信用住" hotel orders). The Taobao
// gateway cannot be reached from here, so every call answers as a failed call (IsError, code
// "isp.top-remote-unavailable") and the callers report and log that.
using System;
using System.Collections.Generic;
using Top.Api.Response;

namespace Top.Api
{
    /// <summary>应答的共同部分</summary>
    public abstract class TopResponse
    {
        public string ErrCode { get; set; }
        public string ErrMsg { get; set; }
        public string SubErrCode { get; set; }
        public string SubErrMsg { get; set; }

        public bool IsError
        {
            get { return !string.IsNullOrEmpty(ErrCode) || !string.IsNullOrEmpty(SubErrCode); }
        }
    }

    /// <summary>一个接口请求，应答类型为 T</summary>
    public interface ITopRequest<T> where T : TopResponse
    {
    }

    /// <summary>淘宝开放平台客户端</summary>
    public class DefaultTopClient
    {
        private readonly string serverUrl;

        /// <summary>
        /// In this stub appKey and appSecret are discarded, whereas the real client keeps them to
        /// sign each request.
        /// </summary>
        public DefaultTopClient(string serverUrl, string appKey, string appSecret)
        {
            this.serverUrl = serverUrl;
        }

        /// <summary>以会话 session 调用接口：网关不可达，答失败</summary>
        public T Execute<T>(ITopRequest<T> request, string session) where T : TopResponse, new()
        {
            // The real client posts the request to the gateway at serverUrl. This stub sends
            // nothing and ignores request and session. It always returns a new T with ErrCode and
            // SubErrCode filled in, so IsError is true and the response's data fields keep their
            // defaults.
            return new T
            {
                ErrCode = "isp.top-remote-unavailable",
                ErrMsg = "淘宝开放平台不可达",
                SubErrCode = "isp.top-remote-unavailable",
                SubErrMsg = "淘宝开放平台不可达：" + serverUrl
            };
        }
    }
}

namespace Top.Api.Request
{
    /// <summary>信用住订单更新（OptType：3 入住，4 离店，8 取消）</summary>
    public class XhotelOrderAlipayfaceUpdateRequest : ITopRequest<XhotelOrderAlipayfaceUpdateResponse>
    {
        public long? Tid { get; set; }
        public long? OptType { get; set; }
        public string CheckinDate { get; set; }
        public string CheckoutDate { get; set; }
    }

    /// <summary>信用住资格校验</summary>
    public class XhotelOrderAlipayfaceCheckRequest : ITopRequest<XhotelOrderAlipayfaceCheckResponse>
    {
        public long? TotalFee { get; set; }
        public string IdNumber { get; set; }
        public string HotelCode { get; set; }
        public string GuestName { get; set; }
    }

    /// <summary>信用住续住</summary>
    public class XhotelOrderAlipayfaceExtendRequest : ITopRequest<XhotelOrderAlipayfaceExtendResponse>
    {
        public DateTime? CheckOut { get; set; }
        public long? Tid { get; set; }
        public long? ExtendFee { get; set; }
        public string ExtendDailyPriceInfo { get; set; }
    }

    /// <summary>创建散客信用住订单</summary>
    public class XhotelOrderAlipayfaceCreateRequest : ITopRequest<XhotelOrderAlipayfaceCreateResponse>
    {
        public long? TotalFee { get; set; }
        public DateTime? CheckIn { get; set; }
        public DateTime? CheckOut { get; set; }
        public string HotelCode { get; set; }
        public string OutOrderId { get; set; }
        public long? RoomQuantity { get; set; }
        public string RoomtypeName { get; set; }
        public List<GuestDomain> Guests_ { get; set; }

        /// <summary>入住客人</summary>
        public class GuestDomain
        {
            public bool? IsMain { get; set; }
            public long? IdType { get; set; }
            public string IdNumber { get; set; }
            public string Name { get; set; }
            public string Phone { get; set; }
            public long? EncryptType { get; set; }
        }
    }

    /// <summary>信用住离店结账</summary>
    public class XhotelOrderAlipayfaceSettleRequest : ITopRequest<XhotelOrderAlipayfaceSettleResponse>
    {
        public string Memo { get; set; }
        public string RoomNo { get; set; }
        public long? OtherFee { get; set; }
        public long? TotalRoomFee { get; set; }
        public DateTime? CheckOut { get; set; }
        public long? Tid { get; set; }
        public string OtherFeeDetail { get; set; }
    }

    /// <summary>信用住结账撤销</summary>
    public class XhotelOrderAlipayfaceCancelsettleRequest : ITopRequest<XhotelOrderAlipayfaceCancelsettleResponse>
    {
        public long? Tid { get; set; }
        public string Reason { get; set; }
    }
}

namespace Top.Api.Response
{
    public class XhotelOrderAlipayfaceUpdateResponse : TopResponse
    {
    }

    public class XhotelOrderAlipayfaceCheckResponse : TopResponse
    {
        /// <summary>符合信用住条件</summary>
        public bool MatchCondition { get; set; }
        /// <summary>不符合时的处理：0、1</summary>
        public long Action { get; set; }
    }

    public class XhotelOrderAlipayfaceExtendResponse : TopResponse
    {
    }

    public class XhotelOrderAlipayfaceCreateResponse : TopResponse
    {
        /// <summary>信用住订单号</summary>
        public long Tid { get; set; }
        /// <summary>担保金额（分）</summary>
        public long GuaranteeAmout { get; set; }
        /// <summary>POS 打印信息</summary>
        public string Remark { get; set; }
    }

    public class XhotelOrderAlipayfaceSettleResponse : TopResponse
    {
    }

    public class XhotelOrderAlipayfaceCancelsettleResponse : TopResponse
    {
    }
}
