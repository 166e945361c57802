using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Member
{
    [DataContract]
    public class TMStoreValueMode
    {
        [DataMember] private long? _activities_id;
        public long? ActivitiesId { get { return _activities_id; } set { _activities_id = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        [DataMember] private int? _present_mode;
        public int? PresentMode { get { return _present_mode; } set { _present_mode = value; } }
        [DataMember] private int? _ratio;
        public int? Ratio { get { return _ratio; } set { _ratio = value; } }
    }
}
