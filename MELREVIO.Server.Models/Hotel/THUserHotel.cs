/*
 * Holds a user id, a hotel code, a nullable id and an int? Isdefault value as a data contract; the
 * private fields, not the properties, give the wire names.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Hotel
{
    [DataContract]
    public class THUserHotel
    {
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        [DataMember] private int? _isdefault;
        public int? Isdefault { get { return _isdefault; } set { _isdefault = value; } }
        [DataMember] private string _user_id;
        public string UserId { get { return _user_id; } set { _user_id = value; } }
    }
}
