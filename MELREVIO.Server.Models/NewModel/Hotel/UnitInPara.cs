/*
 * The auto-properties serialize under their property names. Both ends of the DateTime? range may
 * be null, and the type does not check StartTime against EndTime.
 */
using System;
using System.Runtime.Serialization;

namespace MELREVIO.Server.NewModel.Hotel
{
    /// <summary>
    /// 单位/中介挂账查询参数
    /// </summary>
    [DataContract]
    public class UnitInPara
    {
        [DataMember]
        public string HotelCode { get; set; }

        /// <summary>单位或中介账号</summary>
        [DataMember]
        public string CustomAcc { get; set; }

        [DataMember]
        public string BusinessType { get; set; }

        [DataMember]
        public string AccountBookCode { get; set; }

        [DataMember]
        public DateTime? StartTime { get; set; }

        [DataMember]
        public DateTime? EndTime { get; set; }
    }
}
