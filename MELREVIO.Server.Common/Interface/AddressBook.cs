/*
 * Carries one room and its guest to the room-control host. ExePassegeControl serializes it with
 * Json.NET, which honours the DataContract opt-in and writes each DataMember property under its
 * own name, such as "roomno" or "HotelCode". Nullable ids and dates come out as JSON null when
 * they are unset.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Common
{
    /// <summary>客控接口报文：房间与客人</summary>
    [DataContract]
    public class AddressBook
    {
        [DataMember] public string roomno { get; set; }
        [DataMember] public string state { get; set; }
        [DataMember] public long? roomid { get; set; }
        [DataMember] public string certno { get; set; }
        [DataMember] public DateTime? depdate { get; set; }
        [DataMember] public string guestname { get; set; }
        [DataMember] public DateTime? arrdate { get; set; }
        [DataMember] public string mobile { get; set; }
        [DataMember] public string sex { get; set; }
        [DataMember] public string HotelCode { get; set; }
        [DataMember] public string HotelName { get; set; }
        [DataMember] public DateTime? Checkindate { get; set; }
        [DataMember] public DateTime? Checkoutdate { get; set; }
        /// <summary>
        /// Unlike the numeric roomid, the room ids for a room change are carried as strings.
        /// </summary>
        [DataMember] public string newroomid { get; set; }
        [DataMember] public string oldroomid { get; set; }
    }
}
