/*
 * Data contract for a text remark attached to a hotel and a business type. All three members are
 * strings, so the business type is free text and any value passes through.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Hotel
{
    [DataContract]
    public class THBusinessRemark
    {
        [DataMember] private string _busi_type;
        public string BusiType { get { return _busi_type; } set { _busi_type = value; } }
        [DataMember] private string _content;
        public string Content { get { return _content; } set { _content = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
    }
}
