/*
 * The members are lower case auto-properties, and with [DataMember] the property names are the
 * serialized names. Renaming any property, even changing only its case, changes the message.
 */
using System;
using System.Runtime.Serialization;

namespace MELREVIO.Server.NewModel.Hotel
{
    /// <summary>
    /// 冲调账务一行（客账、团队主账、单位/中介账冲调，撤销会员充值）
    /// </summary>
    [DataContract]
    public class RedHaccounts
    {
        /// <summary>冲调类型</summary>
        [DataMember]
        public string type { get; set; }

        /// <summary>客人或单位名称</summary>
        [DataMember]
        public string name { get; set; }

        [DataMember]
        public string roomno { get; set; }

        [DataMember]
        public DateTime? consume_time { get; set; }

        [DataMember]
        public string business_name { get; set; }

        /// <summary>
        /// money is nullable, so null, meaning no amount given, differs from an amount of 0.
        /// </summary>
        [DataMember]
        public float? money { get; set; }

        /// <summary>操作员</summary>
        [DataMember]
        public string optator { get; set; }
    }
}
