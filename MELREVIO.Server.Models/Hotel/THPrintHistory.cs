/*
 * Records that a bill, given by Billno and Billtype, was printed for a hotel code at PrintTime. It
 * has no Id member, so all four values stay null unless set or deserialized.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Hotel
{
    [DataContract]
    public class THPrintHistory
    {
        [DataMember] private string _billno;
        public string Billno { get { return _billno; } set { _billno = value; } }
        [DataMember] private string _billtype;
        public string Billtype { get { return _billtype; } set { _billtype = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private DateTime? _print_time;
        public DateTime? PrintTime { get { return _print_time; } set { _print_time = value; } }
    }
}
