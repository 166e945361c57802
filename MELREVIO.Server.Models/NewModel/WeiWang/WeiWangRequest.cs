/*
 * Request payloads for WeiWang operations, each placed in the matching slot of the request
 * envelope. Every class except hotel carries a key string alongside its business fields. Dates,
 * amounts, counts and flags are all passed as strings, so their formats are set by whoever builds
 * the request, not by these types.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MELREVIO.Server.NewModel.WeiWang.Request
{
    /// <summary>预订请求</summary>
    [DataContract]
    public class bookrq
    {
        /// <summary>
        /// inDate and outDate are strings with no format enforced here, and queryRoomStatus uses
        /// the same member names for its date range.
        /// </summary>
        [DataMember] public string inDate { get; set; }
        [DataMember] public string outDate { get; set; }
        [DataMember] public string mobile { get; set; }
        [DataMember] public string name { get; set; }
        [DataMember] public string key { get; set; }
        [DataMember] public string orderType { get; set; }
        [DataMember] public string roomCreditLimit { get; set; }
        /// <summary>
        /// reduceMoney also appears in payBookGold, so a reduction can travel with the booking or
        /// with the later payBookGold request.
        /// </summary>
        [DataMember] public string reduceMoney { get; set; }
        [DataMember] public string memberCode { get; set; }
        [DataMember] public string roomTypeCode { get; set; }
        [DataMember] public string remark { get; set; }
        [DataMember] public string orderNum { get; set; }
        [DataMember] public string orderPrice { get; set; }
        [DataMember] public string hotelCode { get; set; }
        [DataMember] public string orderSource { get; set; }
    }

    /// <summary>取消预订请求</summary>
    [DataContract]
    public class cancelBookrq
    {
        [DataMember] public string orderId { get; set; }
        [DataMember] public string hotelCode { get; set; }
        [DataMember] public string key { get; set; }
    }

    /// <summary>
    /// Wraps a single hotelCode so that queryBottomPrice can send a list of hotels; bottomPrice in
    /// the response pairs a price back with a hotelCode.
    /// </summary>
    [DataContract]
    public class hotel
    {
        [DataMember] public string hotelCode { get; set; }
    }

    [DataContract]
    public class payBookGold
    {
        [DataMember] public string orderId { get; set; }
        [DataMember] public string hotelCode { get; set; }
        [DataMember] public string money { get; set; }
        [DataMember] public string key { get; set; }
        [DataMember] public string reduceMoney { get; set; }
    }

    [DataContract]
    public class queryBottomPrice
    {
        [DataMember] public string key { get; set; }
        /// <summary>
        /// DataContract deserialization does not run initializers, so a hotelList missing from a
        /// message stays null, not empty.
        /// </summary>
        [DataMember] public List<hotel> hotelList { get; set; }
        [DataMember] public string inTime { get; set; }
    }

    [DataContract]
    public class queryMember
    {
        /// <summary>
        /// flag is a free string, and its accepted values are not defined in these types.
        /// </summary>
        [DataMember] public string flag { get; set; }
        [DataMember] public string mobile { get; set; }
        [DataMember] public string password { get; set; }
        [DataMember] public string key { get; set; }
        [DataMember] public string openid { get; set; }
    }

    [DataContract]
    public class queryOrderInfo
    {
        [DataMember] public string memberCode { get; set; }
        [DataMember] public string startCount { get; set; }
        [DataMember] public string number { get; set; }
        [DataMember] public string key { get; set; }
        [DataMember] public string hotelCode { get; set; }
        [DataMember] public string orderNumber { get; set; }
        [DataMember] public string beginDate { get; set; }
        [DataMember] public string endDate { get; set; }
        [DataMember] public string orderState { get; set; }
    }

    [DataContract]
    public class queryRoomStatus
    {
        [DataMember] public string chainCode { get; set; }
        [DataMember] public string hotelCode { get; set; }
        [DataMember] public string key { get; set; }
        [DataMember] public string memberTypeCode { get; set; }
        [DataMember] public string inDate { get; set; }
        [DataMember] public string outDate { get; set; }
        [DataMember] public string roomTypeCode { get; set; }
    }

    [DataContract]
    public class reserveRoom
    {
        [DataMember] public string flag { get; set; }
        /// <summary>
        /// This type uses all-lowercase hotelcode, roomno and orderno where other types use
        /// hotelCode and orderNumber. DataMember keys are case-sensitive, so these spellings must
        /// stay as they are.
        /// </summary>
        [DataMember] public string hotelcode { get; set; }
        [DataMember] public string roomno { get; set; }
        [DataMember] public string key { get; set; }
        [DataMember] public string orderno { get; set; }
        [DataMember] public string mainorderno { get; set; }
    }
}
