/*
 * Data contracts for three TV-system room events: opening, changing and closing a room. Each is a
 * flat set of string members that DataMember serializes under the exact property name.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MELREVIO.Server.NewModel.TvSystemApi
{
    /// <summary>电视系统接口：开房</summary>
    [DataContract]
    public class OpenRoom
    {
        /// <summary>
        /// All values are strings, including times and day counts, so any date or number parsing is
        /// left to the code that fills or reads them.
        /// </summary>
        [DataMember] public string freeRoom { get; set; }
        [DataMember] public string roomId { get; set; }
        [DataMember] public string userName { get; set; }
        [DataMember] public string userSex { get; set; }
        [DataMember] public string teamName { get; set; }
        [DataMember] public string openRoomTime { get; set; }
        [DataMember] public string days { get; set; }
    }

    /// <summary>电视系统接口：换房</summary>
    [DataContract]
    public class ChangeRoom
    {
        [DataMember] public string changeRoomTime { get; set; }
        [DataMember] public string days { get; set; }
        [DataMember] public string userName { get; set; }
        [DataMember] public string userSex { get; set; }
        /// <summary>
        /// ChangeRoom has no roomId member, and usriId and usroId keep these exact spellings
        /// because renaming a property changes its serialized key.
        /// </summary>
        [DataMember] public string usriId { get; set; }
        [DataMember] public string teamName { get; set; }
        [DataMember] public string freeRoom { get; set; }
        [DataMember] public string usroId { get; set; }
    }

    /// <summary>电视系统接口：关房</summary>
    [DataContract]
    public class CloseRoom
    {
        [DataMember] public string roomId { get; set; }
        [DataMember] public string closeRoomTime { get; set; }
    }
}
