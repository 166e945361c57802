/*
 * Bundles one check-in: the room, the main guest, the order and a list of guests staying together.
 * Each reference starts null, Tutogethers included, so reading through any of them needs a null
 * test until it is set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MELREVIO.Server.Models.Room;

namespace MELREVIO.Server.Models.User
{
    [DataContract]
    public class TUCheckIn
    {
        [DataMember] private TRRoom _trRoomField;
        public TRRoom TrRoom { get { return _trRoomField; } set { _trRoomField = value; } }
        [DataMember] private TUGuest _tuGestField;
        public TUGuest TuGest { get { return _tuGestField; } set { _tuGestField = value; } }
        [DataMember] private TUOrder _tuOrderField;
        public TUOrder TuOrder { get { return _tuOrderField; } set { _tuOrderField = value; } }
        [DataMember] private List<TUGuest> _Tutogethers;
        public List<TUGuest> Tutogethers { get { return _Tutogethers; } set { _Tutogethers = value; } }
    }
}
