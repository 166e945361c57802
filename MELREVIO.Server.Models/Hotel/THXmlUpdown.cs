/*
 * Carries XML text, hotel codes, counts, a start time and a list of event targets from another
 * model namespace, serialized as a data contract.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Hotel
{
    [DataContract]
    public class THXmlUpdown
    {
        /// <summary>
        /// Flag (int?) and Flags (string) are separate members with separate wire names; nothing
        /// keeps them in step.
        /// </summary>
        [DataMember] private int? _flag;
        public int? Flag { get { return _flag; } set { _flag = value; } }
        [DataMember] private string _flags;
        public string Flags { get { return _flags; } set { _flags = value; } }
        [DataMember] private string _hotelcode;
        public string Hotelcode { get { return _hotelcode; } set { _hotelcode = value; } }
        [DataMember] private int? _num;
        public int? Num { get { return _num; } set { _num = value; } }
        [DataMember] private string _qly_hotelcode;
        public string QlyHotelcode { get { return _qly_hotelcode; } set { _qly_hotelcode = value; } }
        [DataMember] private string _s_xml;
        public string SXml { get { return _s_xml; } set { _s_xml = value; } }
        [DataMember] private DateTime? _starttime;
        public DateTime? Starttime { get { return _starttime; } set { _starttime = value; } }
        /// <summary>
        /// The element type lives in MELREVIO.Server.NewModel.Hotel and must itself be
        /// data-contract serializable for a THXmlUpdown to serialize. The list has no initializer,
        /// so it is null until assigned.
        /// </summary>
        [DataMember] private List<MELREVIO.Server.NewModel.Hotel.THEventTarget> _thevnets;
        public List<MELREVIO.Server.NewModel.Hotel.THEventTarget> Thevnets { get { return _thevnets; } set { _thevnets = value; } }
        [DataMember] private string _yt;
        public string Yt { get { return _yt; } set { _yt = value; } }
    }
}
