/*
 * Pairs a field name with a display name under a nullable template id. The id serializes as
 * _templet_id, which differs from the _template_id spelling in TSQueue.
 */
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Sms
{
    [DataContract]
    public class TSField
    {
        [DataMember] private string _field_china_name;
        public string FieldChinaName { get { return _field_china_name; } set { _field_china_name = value; } }
        [DataMember] private string _field_name;
        public string FieldName { get { return _field_name; } set { _field_name = value; } }
        [DataMember] private int? _templet_id;
        public int? TempletId { get { return _templet_id; } set { _templet_id = value; } }
    }
}
