/*
 * Response payloads for WeiWang operations, each set into one slot of Body in the Context
 * envelope. Most are flat string records. queryRoomStatusResp, queryBottomPriceResp and
 * orderInfoResp only wrap a list of item records, and queryReserveRoomResp nests a lockparams.
 * forwardRoomState is the only type here with int members.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MELREVIO.Server.NewModel.WeiWang.Response
{
    /// <summary>
    /// Five generic string slots that only queryReserveRoomResp uses here; no name in this code
    /// gives their meaning.
    /// </summary>
    [DataContract]
    public class lockparams
    {
        [DataMember] public string params1 { get; set; }
        [DataMember] public string params2 { get; set; }
        [DataMember] public string params3 { get; set; }
        [DataMember] public string params4 { get; set; }
        [DataMember] public string params5 { get; set; }
    }

    /// <summary>会员信息</summary>
    [DataContract]
    public class memberinfoResp
    {
        [DataMember] public string hotelCode { get; set; }
        [DataMember] public string name { get; set; }
        [DataMember] public string money { get; set; }
        [DataMember] public string idNumber { get; set; }
        [DataMember] public string cardNumber { get; set; }
        [DataMember] public string mobile { get; set; }
        [DataMember] public string integral { get; set; }
        [DataMember] public string memberTypeCode { get; set; }
        [DataMember] public string memberTypeName { get; set; }
        [DataMember] public string memberCode { get; set; }
        [DataMember] public string openid { get; set; }
        [DataMember] public string password { get; set; }
        [DataMember] public string sex { get; set; }
        [DataMember] public string orderid { get; set; }
    }

    [DataContract]
    public class queryRoomStatusResp
    {
        /// <summary>
        /// Lists are not initialized, so when a message omits forwardRoomStateList, deserialization
        /// leaves it null and iterating it without a null check throws. The same holds for
        /// bottomPriceList and orderList.
        /// </summary>
        [DataMember] public List<forwardRoomState> forwardRoomStateList { get; set; }
    }

    [DataContract]
    public class payBookGoldResp
    {
        [DataMember] public string memberCode { get; set; }
        [DataMember] public string hotelCode { get; set; }
        [DataMember] public string orderNumber { get; set; }
        /// <summary>
        /// roomTyperCode is spelled this way here and in orderDetail, while bookrqResp uses
        /// roomTypeCode; each spelling is its own wire key.
        /// </summary>
        [DataMember] public string roomTyperCode { get; set; }
        [DataMember] public string roomTypeName { get; set; }
        [DataMember] public string beginDate { get; set; }
        [DataMember] public string endDate { get; set; }
        /// <summary>
        /// payBookGoldResp names this member keepDate, while orderDetail uses keepTime within an
        /// otherwise similar set of fields.
        /// </summary>
        [DataMember] public string keepDate { get; set; }
        [DataMember] public string orderCount { get; set; }
        [DataMember] public string roomCreditLimit { get; set; }
        [DataMember] public string orderSource { get; set; }
        [DataMember] public string orderType { get; set; }
        [DataMember] public string orderState { get; set; }
        [DataMember] public string orderTime { get; set; }
    }

    [DataContract]
    public class bookrqResp
    {
        [DataMember] public string orderId { get; set; }
        [DataMember] public string inDate { get; set; }
        [DataMember] public string roomTypeCode { get; set; }
        [DataMember] public string roomTypeName { get; set; }
    }

    /// <summary>远期房态：某日某房型的可售数与价格</summary>
    [DataContract]
    public class forwardRoomState
    {
        [DataMember] public string roomTypeName { get; set; }
        /// <summary>
        /// These four counts are int, unlike every other scalar member in the WeiWang payloads, so
        /// an incoming value must be numeric. A member absent from the message is left at 0.
        /// </summary>
        [DataMember] public int zaizu { get; set; }
        [DataMember] public int weixiu { get; set; }
        [DataMember] public int keshou { get; set; }
        [DataMember] public int paifang { get; set; }
        /// <summary>
        /// time is a string, so the day each row describes carries whatever format the sender uses.
        /// </summary>
        [DataMember] public string time { get; set; }
    }

    [DataContract]
    public class queryReserveRoomResp
    {
        /// <summary>
        /// orderno and outtime are lowercase keys, matching the reserveRoom request style rather
        /// than orderNumber.
        /// </summary>
        [DataMember] public string orderno { get; set; }
        [DataMember] public string outtime { get; set; }
        [DataMember] public string price { get; set; }
        [DataMember] public string roomtype { get; set; }
        [DataMember] public lockparams lockparams { get; set; }
    }

    [DataContract]
    public class queryBottomPriceResp
    {
        [DataMember] public List<bottomPrice> bottomPriceList { get; set; }
    }

    [DataContract]
    public class bottomPrice
    {
        [DataMember] public string price { get; set; }
        [DataMember] public string hotelCode { get; set; }
    }

    [DataContract]
    public class orderInfoResp
    {
        [DataMember] public List<orderDetail> orderList { get; set; }
    }

    [DataContract]
    public class orderDetail
    {
        [DataMember] public string hotelCode { get; set; }
        [DataMember] public string orderNumber { get; set; }
        [DataMember] public string memberCode { get; set; }
        [DataMember] public string roomTyperCode { get; set; }
        [DataMember] public string roomTypeName { get; set; }
        [DataMember] public string beginDate { get; set; }
        [DataMember] public string endDate { get; set; }
        [DataMember] public string keepTime { get; set; }
        [DataMember] public string orderCount { get; set; }
        [DataMember] public string roomCreditLimit { get; set; }
        [DataMember] public string orderSource { get; set; }
        [DataMember] public string orderType { get; set; }
        [DataMember] public string orderState { get; set; }
        [DataMember] public string hotelName { get; set; }
        /// <summary>
        /// hotelAdress keeps this spelling because it is the wire key.
        /// </summary>
        [DataMember] public string hotelAdress { get; set; }
        [DataMember] public string hotelTel { get; set; }
        [DataMember] public string orderTime { get; set; }
    }
}
