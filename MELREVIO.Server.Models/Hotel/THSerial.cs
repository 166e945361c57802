/*
 * Holds a serial code and a long? SerialFactor for a hotel code, with an id. SerialFactor can
 * reach 9223372036854775807, and no arithmetic on it is done here.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Hotel
{
    [DataContract]
    public class THSerial
    {
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        [DataMember] private string _serial_code;
        public string SerialCode { get { return _serial_code; } set { _serial_code = value; } }
        [DataMember] private long? _serial_factor;
        public long? SerialFactor { get { return _serial_factor; } set { _serial_factor = value; } }
    }
}
