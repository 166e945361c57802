/*
 * Envelope types for WeiWang messages. request holds one slot per request type from the Request
 * namespace, and Context carries result and resMessage plus a Body with one slot per response
 * type. Every slot's property name matches its type name, and DataMember uses that name as the
 * key, so the key a payload sits under identifies the operation.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MELREVIO.Server.NewModel.WeiWang.Request;
using MELREVIO.Server.NewModel.WeiWang.Response;

namespace MELREVIO.Server.NewModel.WeiWang.Base
{
    /// <summary>微网（微信公众号平台）接口报文：应答外壳</summary>
    [DataContract]
    public class Context
    {
        /// <summary>
        /// result and resMessage are free strings, and nothing here defines which result value
        /// means success.
        /// </summary>
        [DataMember] public string result { get; set; }
        [DataMember] public string resMessage { get; set; }
        [DataMember] public Body Body { get; set; }
    }

    /// <summary>应答体：各接口的应答，只填其一</summary>
    [DataContract]
    public class Body
    {
        [DataMember] public memberinfoResp memberinfoResp { get; set; }
        [DataMember] public queryRoomStatusResp queryRoomStatusResp { get; set; }
        [DataMember] public payBookGoldResp payBookGoldResp { get; set; }
        [DataMember] public bookrqResp bookrqResp { get; set; }
        [DataMember] public orderInfoResp orderInfoResp { get; set; }
        [DataMember] public queryBottomPriceResp queryBottomPriceResp { get; set; }
        [DataMember] public queryReserveRoomResp queryReserveRoomResp { get; set; }
    }

    /// <summary>请求外壳</summary>
    [DataContract]
    public class request
    {
        /// <summary>
        /// Renaming a slot changes its wire key, and the other side must then use the new key.
        /// </summary>
        [DataMember] public queryRoomStatus queryRoomStatus { get; set; }
        [DataMember] public payBookGold payBookGold { get; set; }
        [DataMember] public queryMember queryMember { get; set; }
        [DataMember] public bookrq bookrq { get; set; }
        [DataMember] public queryOrderInfo queryOrderInfo { get; set; }
        [DataMember] public queryBottomPrice queryBottomPrice { get; set; }
        [DataMember] public cancelBookrq cancelBookrq { get; set; }
        [DataMember] public reserveRoom reserveRoom { get; set; }
    }
}
