/*
 * Defines the data contracts sent to clients: a common base with id, type, body, sender, action
 * and hotel code, plus two derived kinds. NotificationMsg adds target modules, lifecycle
 * timestamps, state and handler, while BusinessMsg adds nothing and relies on Type to say how Body
 * is read.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MsgPush.Contract
{
    /// <summary>
    /// KnownType lets the serializer accept a NotificationMsg or BusinessMsg wherever PushMsgBase
    /// is declared, as in the callback's ReceiveMessage parameter.
    /// </summary>
    [KnownType(typeof(NotificationMsg))]
    [KnownType(typeof(BusinessMsg))]
    [DataContract]
    public class PushMsgBase
    {
        #region Model
        [DataMember]
        public string Id { get; set; }
        [DataMember]
        public Enums.MsgType Type { get; set; }
        [DataMember]
        public string Body { get; set; }
        /// <summary>
        /// 谁发送的消息
        /// </summary>
        [DataMember]
        public string Creater { get; set; }
        /// <summary>
        /// 操作指令
        /// </summary>
        [DataMember]
        public string Action { get; set; }
        /// <summary>
        /// 酒店唯一编码
        /// </summary>
        [DataMember]
        public string HotelCode { get; set; }
        #endregion
    }

    [DataContract]
    public class NotificationMsg : PushMsgBase
    {
        /// <summary>
        /// Held as a list here; ListOfEnums2Int can fold it to one int, e.g. FOREGROUND and SMS
        /// give 1 + 64 = 65.
        /// </summary>
        [DataMember]
        public List<Enums.Module> Modules { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        [DataMember]
        public DateTime? CreateTime { get; set; }
        /// <summary>
        /// 发送时间
        /// </summary>
        [DataMember]
        public DateTime? SendTime { get; set; }
        /// <summary>
        /// 接收时间
        /// </summary>
        [DataMember]
        public DateTime? ReceiveTime { get; set; }
        /// <summary>
        /// 处理时间
        /// </summary>
        [DataMember]
        public DateTime? HandleTime { get; set; }
        [DataMember]
        public Enums.State State { get; set; }
        [DataMember]
        public string Handler { get; set; }

    }

    /// <summary>
    /// Body字段是字符串，根据type字段可反序列化形成字符串对应Model，或者用来显示文本类型信息
    /// </summary>
    [DataContract]
    public class BusinessMsg : PushMsgBase
    {

    }
}
