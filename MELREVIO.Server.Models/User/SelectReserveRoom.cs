/*
 * Carries a customer's type, code and name with a list of untyped Hashtables, whose keys and value
 * types are agreed outside this class. StandRoomlist has no initializer and stays null until
 * assigned.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.User
{
    /// <summary>
    /// 开房信息：客户（会员/协议单位/中介）及各房价标准的房间
    /// </summary>
    [DataContract]
    public class SelectReserveRoom
    {
        [DataMember]
        public string CustomerType { get; set; }

        [DataMember]
        public string CustomerCode { get; set; }

        [DataMember]
        public string CustormerName { get; set; }

        [DataMember]
        public List<Hashtable> StandRoomlist { get; set; }
    }
}
