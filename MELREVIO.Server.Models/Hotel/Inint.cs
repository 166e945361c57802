/*
 * Carries two strings, a hotel code and a code type, each serialized under its private field name.
 */
using System;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Hotel
{
    // 营业数据初始化时记录的酒店与初始化表类型
    [DataContract]
    public class Inint
    {
        [DataMember] private string _hotelcode;
        public string Hotelcode { get { return _hotelcode; } set { _hotelcode = value; } }
        [DataMember] private string _hotelcodetype;
        public string Hotelcodetype { get { return _hotelcodetype; } set { _hotelcodetype = value; } }
    }
}
