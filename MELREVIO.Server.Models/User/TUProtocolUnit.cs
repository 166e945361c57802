/*
 * Describes one protocol unit of a hotel: contract period and number, contact details, bank
 * account, balance and display fields. It is much like the medi model, but has Addr, ArchivesNo
 * and Spells and no code field. Every data member is a private field, so the serialized names are
 * the underscored field names, and the properties only pass values through. Members absent from
 * incoming data stay null.
 */
using System;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.User
{
    [DataContract]
    public class TUProtocolUnit
    {
        [DataMember] private string _addr;
        public string Addr { get { return _addr; } set { _addr = value; } }
        [DataMember] private string _archives_no;
        public string ArchivesNo { get { return _archives_no; } set { _archives_no = value; } }
        /// <summary>
        /// Balance and AttachAmount are float? and are stored as given; nothing here updates
        /// Balance when AttachAmount changes.
        /// </summary>
        [DataMember] private float? _attach_amount;
        public float? AttachAmount { get { return _attach_amount; } set { _attach_amount = value; } }
        [DataMember] private float? _balance;
        public float? Balance { get { return _balance; } set { _balance = value; } }
        [DataMember] private string _bank_account;
        public string BankAccount { get { return _bank_account; } set { _bank_account = value; } }
        [DataMember] private int? _breakfast_num;
        public int? BreakfastNum { get { return _breakfast_num; } set { _breakfast_num = value; } }
        /// <summary>
        /// ContractBegin and ContractEnd are separate nullable dates, with no check that the begin
        /// comes first.
        /// </summary>
        [DataMember] private DateTime? _contract_begin;
        public DateTime? ContractBegin { get { return _contract_begin; } set { _contract_begin = value; } }
        [DataMember] private DateTime? _contract_end;
        public DateTime? ContractEnd { get { return _contract_end; } set { _contract_end = value; } }
        [DataMember] private string _contract_no;
        public string ContractNo { get { return _contract_no; } set { _contract_no = value; } }
        [DataMember] private string _creater;
        public string Creater { get { return _creater; } set { _creater = value; } }
        [DataMember] private DateTime? _create_time;
        public DateTime? CreateTime { get { return _create_time; } set { _create_time = value; } }
        [DataMember] private string _email;
        public string Email { get { return _email; } set { _email = value; } }
        [DataMember] private string _fax;
        public string Fax { get { return _fax; } set { _fax = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        [DataMember] private short? _is_disable;
        public short? IsDisable { get { return _is_disable; } set { _is_disable = value; } }
        /// <summary>
        /// The Linkman property is backed by _link_man, so the contract element is _link_man even
        /// though the property casing differs from the medi model's LinkMan.
        /// </summary>
        [DataMember] private string _link_man;
        public string Linkman { get { return _link_man; } set { _link_man = value; } }
        [DataMember] private string _mobile;
        public string Mobile { get { return _mobile; } set { _mobile = value; } }
        [DataMember] private string _name;
        public string Name { get { return _name; } set { _name = value; } }
        [DataMember] private string _remark;
        public string Remark { get { return _remark; } set { _remark = value; } }
        [DataMember] private string _source;
        public string Source { get { return _source; } set { _source = value; } }
        /// <summary>
        /// Spells and Spell are two separate fields, _spells and _spell. Setting one leaves the
        /// other unchanged, so code that fills one must not expect the other to follow.
        /// </summary>
        [DataMember] private string _spells;
        public string Spells { get { return _spells; } set { _spells = value; } }
        [DataMember] private string _standard;
        public string Standard { get { return _standard; } set { _standard = value; } }
        [DataMember] private string _tel;
        public string Tel { get { return _tel; } set { _tel = value; } }
        [DataMember] private string _user_id;
        public string UserId { get { return _user_id; } set { _user_id = value; } }
        /// <summary>
        /// Secrecy is int? here but short? on the order model, so copying a value such as 40000
        /// into the order would not fit the short range, whose maximum is 32767.
        /// </summary>
        [DataMember] private int? _secrecy;
        public int? Secrecy { get { return _secrecy; } set { _secrecy = value; } }
        [DataMember] private string _spell;
        public string Spell { get { return _spell; } set { _spell = value; } }
        [DataMember] private string _standard_type;
        public string StandardType { get { return _standard_type; } set { _standard_type = value; } }
    }
}
