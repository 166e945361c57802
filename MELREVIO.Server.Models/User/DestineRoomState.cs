/*
 * Carries one room type code, its TRRoomType record and four int room counts, each 0 until set.
 */
using System.Runtime.Serialization;
using MELREVIO.Server.Models.Room;

namespace MELREVIO.Server.Models.User
{
    /// <summary>
    /// 某房型在预订时段内的可订房数
    /// </summary>
    [DataContract]
    public class DestineRoomState
    {
        [DataMember]
        public string Roomtype { get; set; }

        /// <summary>
        /// DataContractSerializer skips this initializer when deserializing, so a payload that
        /// lacks this member leaves it null.
        /// </summary>
        [DataMember]
        public TRRoomType Trroomtype { get; set; } = new TRRoomType();

        [DataMember]
        public int Canroomnum { get; set; }

        [DataMember]
        public int Canpassroomnum { get; set; }

        [DataMember]
        public int Destinroomnum { get; set; }

        [DataMember]
        public int Makeroomnum { get; set; }
    }
}
