/*
 * Pairs one THEventMain with a room type code, market type, archive number, standard type and
 * target type. The event is held by reference, so several rows can point to the same THEventMain.
 * By default DataContractSerializer does not preserve references, so such a shared event is
 * written out once per row.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MELREVIO.Server.NewModel.Hotel
{
    [DataContract]
    public class THEventMainByRoomType
    {
        [DataMember] private string _archives_no;
        public string ArchivesNo { get { return _archives_no; } set { _archives_no = value; } }
        [DataMember] private string _market_type;
        public string MarketType { get { return _market_type; } set { _market_type = value; } }
        [DataMember] private string _room_type_code;
        public string RoomTypeCode { get { return _room_type_code; } set { _room_type_code = value; } }
        [DataMember] private short? _standard_type;
        public short? StandardType { get { return _standard_type; } set { _standard_type = value; } }
        /// <summary>
        /// TargetType is an int?, the same type as THEventTarget.TargetType.
        /// </summary>
        [DataMember] private int? _target_type;
        public int? TargetType { get { return _target_type; } set { _target_type = value; } }
        [DataMember] private THEventMain _th_event_main;
        public THEventMain ThEventMain { get { return _th_event_main; } set { _th_event_main = value; } }
    }
}
