/*
 * Holds one guest record: identity and certificate data, contacts, address, preferences, a photo,
 * a blacklist group and audit fields. Each value is a private [DataMember] field exposed by a
 * plain property, so the serialized names are field names such as _cert_no. No property checks or
 * transforms its input.
 */
using System;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.User
{
    [DataContract]
    public class TUGuest
    {
        [DataMember] private string _address;
        public string Address { get { return _address; } set { _address = value; } }
        [DataMember] private string _archives_no;
        public string ArchivesNo { get { return _archives_no; } set { _archives_no = value; } }
        [DataMember] private DateTime? _birthday;
        public DateTime? Birthday { get { return _birthday; } set { _birthday = value; } }
        /// <summary>
        /// Black, BlackCreater, BlackReason and BlackTime are four separate members. Setting one
        /// neither sets nor clears the others, so they can disagree.
        /// </summary>
        [DataMember] private short? _black;
        public short? Black { get { return _black; } set { _black = value; } }
        [DataMember] private string _black_creater;
        public string BlackCreater { get { return _black_creater; } set { _black_creater = value; } }
        [DataMember] private string _black_reason;
        public string BlackReason { get { return _black_reason; } set { _black_reason = value; } }
        [DataMember] private DateTime? _black_time;
        public DateTime? BlackTime { get { return _black_time; } set { _black_time = value; } }
        [DataMember] private string _car_no;
        public string CarNo { get { return _car_no; } set { _car_no = value; } }
        [DataMember] private string _cert_no;
        public string CertNo { get { return _cert_no; } set { _cert_no = value; } }
        [DataMember] private string _cert_type;
        public string CertType { get { return _cert_type; } set { _cert_type = value; } }
        [DataMember] private string _company;
        public string Company { get { return _company; } set { _company = value; } }
        [DataMember] private string _creater;
        public string Creater { get { return _creater; } set { _creater = value; } }
        [DataMember] private DateTime? _create_time;
        public DateTime? CreateTime { get { return _create_time; } set { _create_time = value; } }
        [DataMember] private string _email;
        public string Email { get { return _email; } set { _email = value; } }
        [DataMember] private string _hobby;
        public string Hobby { get { return _hobby; } set { _hobby = value; } }
        /// <summary>
        /// Id is nullable, so a guest can exist and serialize without one.
        /// </summary>
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        [DataMember] private string _mobile;
        public string Mobile { get { return _mobile; } set { _mobile = value; } }
        [DataMember] private string _name;
        public string Name { get { return _name; } set { _name = value; } }
        [DataMember] private string _nationality;
        public string Nationality { get { return _nationality; } set { _nationality = value; } }
        [DataMember] private string _need;
        public string Need { get { return _need; } set { _need = value; } }
        /// <summary>
        /// The property hands Photo out and takes it in as the same array reference, so changing
        /// the returned array changes this guest's photo. Data contract XML serialization writes it
        /// as base64.
        /// </summary>
        [DataMember] private byte[] _photo;
        public byte[] Photo { get { return _photo; } set { _photo = value; } }
        [DataMember] private string _qq;
        public string Qq { get { return _qq; } set { _qq = value; } }
        [DataMember] private string _regions;
        public string Regions { get { return _regions; } set { _regions = value; } }
        [DataMember] private string _remark;
        public string Remark { get { return _remark; } set { _remark = value; } }
        /// <summary>
        /// Sex is a short? with no range check, so any value or null is stored.
        /// </summary>
        [DataMember] private short? _sex;
        public short? Sex { get { return _sex; } set { _sex = value; } }
        /// <summary>
        /// Spell is stored, not computed. A new Name keeps the old Spell until Spell is set too.
        /// </summary>
        [DataMember] private string _spell;
        public string Spell { get { return _spell; } set { _spell = value; } }
        [DataMember] private string _weixin;
        public string Weixin { get { return _weixin; } set { _weixin = value; } }
    }
}
