/*
 * Data contract pairing a bill number with a related code under one hotel code, carried as three
 * nullable strings that are never checked.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Hotel
{
    [DataContract]
    public class THBillRelated
    {
        [DataMember] private string _billno;
        public string Billno { get { return _billno; } set { _billno = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private string _relatedcode;
        public string Relatedcode { get { return _relatedcode; } set { _relatedcode = value; } }
    }
}
