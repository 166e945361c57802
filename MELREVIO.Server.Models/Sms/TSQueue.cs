/*
 * Describes one queued text message: its content, the Tel it targets, the hotel, a nullable
 * status, a template id and a creation time. Status is an int? with no range check, so null and
 * any integer pass through. TemplateId serializes as _template_id, not the _templet_id spelling
 * used by TSField.
 */
using System;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Sms
{
    [DataContract]
    public class TSQueue
    {
        [DataMember] private string _content;
        public string Content { get { return _content; } set { _content = value; } }
        [DataMember] private DateTime? _create_time;
        public DateTime? CreateTime { get { return _create_time; } set { _create_time = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        [DataMember] private int? _status;
        public int? Status { get { return _status; } set { _status = value; } }
        [DataMember] private string _tel;
        public string Tel { get { return _tel; } set { _tel = value; } }
        [DataMember] private int? _template_id;
        public int? TemplateId { get { return _template_id; } set { _template_id = value; } }
    }
}
