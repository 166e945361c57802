/*
 * Describes one target of an activity by hotel code, activity id and local id, with a target code
 * and an int type.
 */
using System;

namespace MELREVIO.Server.Models.CloudXml
{
    /// <summary>
    /// 积分兑房活动的一个目标（房型等）
    /// </summary>
    public class integralRoomTarget
    {
        /// <summary>云端宾馆代码</summary>
        public string HotelCode { get; set; }

        /// <summary>活动编号</summary>
        public string AactivitiesId { get; set; }

        /// <summary>本地目标 id</summary>
        public int PmsId { get; set; }

        public string TargetCode { get; set; }

        public int TargetType { get; set; }
    }
}
