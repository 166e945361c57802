/*
 * A serialized result with two independent success flags, so the local check-in can succeed while
 * the third-party step fails, or the reverse.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Response
{
    /// <summary>
    /// 入住办理结果：本店结果与第三方（携程闪住、去哪儿、信用住等）入住结果
    /// </summary>
    [DataContract]
    public class CheckInResponse
    {
        [DataMember]
        public bool IsSuccess { get; set; }

        [DataMember]
        public string Result { get; set; }

        /// <summary>
        /// ThirdIsSuceess and ThridResult keep these spellings because they are the serialized
        /// keys.
        /// </summary>
        [DataMember]
        public bool ThirdIsSuceess { get; set; }

        [DataMember]
        public string ThridResult { get; set; }

        [DataMember]
        public string ThirdRemark { get; set; }

        /// <summary>
        /// CheckinTime is null when no check-in time is set.
        /// </summary>
        [DataMember]
        public DateTime? CheckinTime { get; set; }

        [DataMember]
        public string RelaCode { get; set; }

        /// <summary>本次入住生成的订单号</summary>
        [DataMember]
        public List<string> OrderNoList { get; set; }
    }
}
