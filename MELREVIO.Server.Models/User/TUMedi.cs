/*
 * Describes one medi record for a hotel: contract period and number, contact details, bank
 * account, balance and display settings, all as nullable or string fields. Only the private fields
 * carry [DataMember], so DataContractSerializer writes them under their underscored names in
 * alphabetical order, starting _arch_mode, _attach_amount, _balance. The public properties read
 * and write those fields with no validation, so any value, including null, passes through
 * unchanged. No constructor sets defaults, so every member starts null until it is assigned or
 * deserialized.
 */
using System;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.User
{
    /// <summary>
    /// The contract name is the class name, and its namespace comes from the CLR namespace, so
    /// renaming or moving the class stops it matching data already serialized under the old name.
    /// </summary>
    [DataContract]
    public class TUMedi
    {
        /// <summary>
        /// ArchMode, CustomType and IsDisable are short?, so a missing value stays null and is not
        /// read as 0.
        /// </summary>
        [DataMember] private short? _arch_mode;
        public short? ArchMode { get { return _arch_mode; } set { _arch_mode = value; } }
        [DataMember] private float? _attach_amount;
        public float? AttachAmount { get { return _attach_amount; } set { _attach_amount = value; } }
        [DataMember] private float? _balance;
        public float? Balance { get { return _balance; } set { _balance = value; } }
        [DataMember] private string _bank_account;
        public string BankAccount { get { return _bank_account; } set { _bank_account = value; } }
        [DataMember] private int? _breakfast_num;
        public int? BreakfastNum { get { return _breakfast_num; } set { _breakfast_num = value; } }
        /// <summary>
        /// ContractBegin and ContractEnd are independent nullable dates; nothing here checks that
        /// the begin precedes the end, so either can be set alone or in any order.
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
        [DataMember] private short? _custom_type;
        public short? CustomType { get { return _custom_type; } set { _custom_type = value; } }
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
        [DataMember] private string _link_man;
        public string LinkMan { get { return _link_man; } set { _link_man = value; } }
        [DataMember] private string _medi_code;
        public string MediCode { get { return _medi_code; } set { _medi_code = value; } }
        [DataMember] private string _medi_identification;
        public string MediIdentification { get { return _medi_identification; } set { _medi_identification = value; } }
        [DataMember] private string _medi_name;
        public string MediName { get { return _medi_name; } set { _medi_name = value; } }
        [DataMember] private string _mobile;
        public string Mobile { get { return _mobile; } set { _mobile = value; } }
        /// <summary>
        /// Ratio, Standard and StandardType are strings here, while the order model keeps
        /// StandardType as short?, so copying between the two needs an explicit parse or format.
        /// </summary>
        [DataMember] private string _ratio;
        public string Ratio { get { return _ratio; } set { _ratio = value; } }
        [DataMember] private string _remark;
        public string Remark { get { return _remark; } set { _remark = value; } }
        [DataMember] private string _source;
        public string Source { get { return _source; } set { _source = value; } }
        [DataMember] private string _standard;
        public string Standard { get { return _standard; } set { _standard = value; } }
        [DataMember] private string _standard_type;
        public string StandardType { get { return _standard_type; } set { _standard_type = value; } }
        [DataMember] private string _tel;
        public string Tel { get { return _tel; } set { _tel = value; } }
        [DataMember] private string _type_code;
        public string TypeCode { get { return _type_code; } set { _type_code = value; } }
        [DataMember] private string _unit_name;
        public string UnitName { get { return _unit_name; } set { _unit_name = value; } }
        [DataMember] private string _user_id;
        public string UserId { get { return _user_id; } set { _user_id = value; } }
        /// <summary>
        /// Secrecy is int? here but short? on the order model; narrowing it needs a cast, and a
        /// value above 32767 does not fit in a short.
        /// </summary>
        [DataMember] private int? _secrecy;
        public int? Secrecy { get { return _secrecy; } set { _secrecy = value; } }
        /// <summary>
        /// WhereBeginTime and WhereEndTime are data members like the rest, so they are serialized
        /// and deserialized with every record even when left null.
        /// </summary>
        [DataMember] private DateTime? _where_begin_time;
        public DateTime? WhereBeginTime { get { return _where_begin_time; } set { _where_begin_time = value; } }
        [DataMember] private DateTime? _where_end_time;
        public DateTime? WhereEndTime { get { return _where_end_time; } set { _where_end_time = value; } }
    }
}
