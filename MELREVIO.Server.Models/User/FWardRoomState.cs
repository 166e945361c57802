/*
 * Forms a tree of display cells: each node holds text items, style names, a row count and child
 * nodes of its own type.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.User
{
    /// <summary>
    /// 前台订房日历/排房状态面板的一格（行）
    /// </summary>
    [DataContract]
    public class FWardRoomState
    {
        [DataMember]
        public List<string> Content { get; set; } = new List<string>();

        [DataMember]
        public string StyleName { get; set; }

        [DataMember]
        public List<string> StyleNames { get; set; } = new List<string>();

        [DataMember]
        public int Rows { get; set; }

        /// <summary>
        /// A walk over Rowlist and SubRowState has to recurse, and it ends only at nodes whose
        /// lists are empty.
        /// </summary>
        [DataMember]
        public List<FWardRoomState> Rowlist { get; set; } = new List<FWardRoomState>();

        [DataMember]
        public List<FWardRoomState> SubRowState { get; set; } = new List<FWardRoomState>();
    }
}
