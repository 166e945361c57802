/*
 * Holds four strings, Hotelcode, Hotelcodetype, Tablename and HotelcodeClomn, as a serializable
 * data contract with no id. Ordinal ordering writes _hotelcodeClomn before _hotelcodetype, because
 * capital C sorts before t.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Hotel
{
    [DataContract]
    public class THSysHz
    {
        [DataMember] private string _hotelcode;
        public string Hotelcode { get { return _hotelcode; } set { _hotelcode = value; } }
        [DataMember] private string _hotelcodetype;
        public string Hotelcodetype { get { return _hotelcodetype; } set { _hotelcodetype = value; } }
        [DataMember] private string _tablename;
        public string Tablename { get { return _tablename; } set { _tablename = value; } }
        [DataMember] private string _hotelcodeClomn;
        public string HotelcodeClomn { get { return _hotelcodeClomn; } set { _hotelcodeClomn = value; } }
    }
}
