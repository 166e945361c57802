/*
 * Holds one supplier of a hotel: code, title, contact person, phone, fax, address, bank and
 * account details, remark and a stop flag. Every value is a string except the id and the int? stop
 * flag, and each is serialized through its private field.
 */
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Depot
{
    [DataContract]
    public class TWSupplier
    {
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        [DataMember] private string _linkman;
        public string Linkman { get { return _linkman; } set { _linkman = value; } }
        /// <summary>
        /// Stop is an int? rather than a bool, so besides null it can hold any int. The shown code
        /// gives no meaning to particular values.
        /// </summary>
        [DataMember] private int? _stop;
        public int? Stop { get { return _stop; } set { _stop = value; } }
        [DataMember] private string _supplier_code;
        public string SupplierCode { get { return _supplier_code; } set { _supplier_code = value; } }
        [DataMember] private string _supplier_title;
        public string SupplierTitle { get { return _supplier_title; } set { _supplier_title = value; } }
        [DataMember] private string _tel;
        public string Tel { get { return _tel; } set { _tel = value; } }
        [DataMember] private string _account_name;
        public string AccountName { get { return _account_name; } set { _account_name = value; } }
        /// <summary>
        /// AccountNo is a string, so leading zeros and separators in an account number are kept
        /// exactly as sent.
        /// </summary>
        [DataMember] private string _account_no;
        public string AccountNo { get { return _account_no; } set { _account_no = value; } }
        [DataMember] private string _address;
        public string Address { get { return _address; } set { _address = value; } }
        [DataMember] private string _bank;
        public string Bank { get { return _bank; } set { _bank = value; } }
        [DataMember] private string _fax;
        public string Fax { get { return _fax; } set { _fax = value; } }
        [DataMember] private string _remark;
        public string Remark { get { return _remark; } set { _remark = value; } }
    }
}
