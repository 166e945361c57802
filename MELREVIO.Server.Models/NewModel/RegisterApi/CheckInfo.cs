/*
 * The lower case auto-properties serialize under their own names, so their case is part of the
 * message. checkType is a bool and price a double, so they read false and 0 when absent. checkTime
 * stays a string and is parsed nowhere in this type.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MELREVIO.Server.NewModel.RegisterApi
{
    /// <summary>房间登记接口报文：房间与入住客人</summary>
    [DataContract]
    public class CheckInfo
    {
        [DataMember] public string sn { get; set; }
        [DataMember] public bool checkType { get; set; }
        [DataMember] public string type { get; set; }
        [DataMember] public string floor { get; set; }
        [DataMember] public string hotelName { get; set; }
        [DataMember] public string checkTime { get; set; }
        [DataMember] public string customerName { get; set; }
        [DataMember] public string idCard { get; set; }
        [DataMember] public double price { get; set; }
        [DataMember] public string phone { get; set; }
    }
}
