using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Hotel
{
    [DataContract]
    public class THUpdateLog
    {
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        [DataMember] private string _s_version_no;
        public string SVersionNo { get { return _s_version_no; } set { _s_version_no = value; } }
        [DataMember] private string _ver_sion_des_crip;
        public string VerSionDesCrip { get { return _ver_sion_des_crip; } set { _ver_sion_des_crip = value; } }
    }
}
