/*
 * Holds one message record and reads single top-level values out of its JSON text body. The record
 * has a creator, a handler, a hotel code, state, type and module codes, and four timestamps.
 * GetPara parses MsgBody again on every call, so reading several parameters parses the body once
 * for each.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Xml;

namespace MELREVIO.Server.Models.Hotel
{
    [DataContract]
    public class THMessage
    {
        [DataMember] private string _action_string;
        public string ActionString { get { return _action_string; } set { _action_string = value; } }
        [DataMember] private DateTime? _create_time;
        public DateTime? CreateTime { get { return _create_time; } set { _create_time = value; } }
        [DataMember] private string _creater;
        public string Creater { get { return _creater; } set { _creater = value; } }
        [DataMember] private DateTime? _handle_time;
        public DateTime? HandleTime { get { return _handle_time; } set { _handle_time = value; } }
        [DataMember] private string _handler;
        public string Handler { get { return _handler; } set { _handler = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        [DataMember] private int? _modules_flag;
        public int? ModulesFlag { get { return _modules_flag; } set { _modules_flag = value; } }
        [DataMember] private string _msg_body;
        public string MsgBody { get { return _msg_body; } set { _msg_body = value; } }
        [DataMember] private string _msg_id;
        public string MsgId { get { return _msg_id; } set { _msg_id = value; } }
        [DataMember] private int? _msg_state;
        public int? MsgState { get { return _msg_state; } set { _msg_state = value; } }
        [DataMember] private int? _msg_type;
        public int? MsgType { get { return _msg_type; } set { _msg_type = value; } }
        [DataMember] private DateTime? _receive_time;
        public DateTime? ReceiveTime { get { return _receive_time; } set { _receive_time = value; } }
        [DataMember] private DateTime? _send_time;
        public DateTime? SendTime { get { return _send_time; } set { _send_time = value; } }
        // 取 MsgBody (JSON 对象) 中名为 name 的参数值, 没有时为 null
        public object GetPara(string name)
        {
            if (string.IsNullOrEmpty(_msg_body)) return null;
            try
            {
                // The reader maps the top-level JSON object to a root element with one child
                // element per key, and the Max quotas lift the reader's default size and depth
                // limits.
                var reader = JsonReaderWriterFactory.CreateJsonReader(Encoding.UTF8.GetBytes(_msg_body), XmlDictionaryReaderQuotas.Max);
                var doc = new XmlDocument();
                doc.Load(reader);
                // The indexer finds the first direct child with exactly that name, so lookups are
                // case-sensitive and reach only top-level keys.
                XmlElement e = doc.DocumentElement[name];
                // For {"count":3}, GetPara("count") returns the string "3", not a number. A nested
                // object returns the concatenated text of its children, and a JSON null returns an
                // empty string.
                return e == null ? null : e.InnerText;
            }
            catch (Exception)
            {
                // Malformed JSON also yields null, so a null result does not tell a missing key
                // apart from a bad body.
                return null;
            }
        }
    }
}
