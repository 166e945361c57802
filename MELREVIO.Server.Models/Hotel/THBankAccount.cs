/*
 * Carries one bank or cash account record for a hotel as a WCF data contract. The serializer reads
 * and writes the private underscore fields, so their names, not the property names, form the wire
 * contract. Each property is a plain pass-through with no validation.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Hotel
{
    [DataContract]
    public class THBankAccount
    {
        [DataMember] private string _account_name;
        public string AccountName { get { return _account_name; } set { _account_name = value; } }
        [DataMember] private string _account_no;
        public string AccountNo { get { return _account_no; } set { _account_no = value; } }
        [DataMember] private string _bank;
        public string Bank { get { return _bank; } set { _bank = value; } }
        [DataMember] private string _bank_code;
        public string Bankcode { get { return _bank_code; } set { _bank_code = value; } }
        [DataMember] private string _creater;
        public string Creater { get { return _creater; } set { _creater = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        /// <summary>
        /// Id is nullable, so an account can be built and sent before any identifier is assigned to
        /// it.
        /// </summary>
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        /// <summary>
        /// Nullable short whose setter does no range check; which numbers mark a cash account is
        /// not defined here, and null means the member was absent from the input.
        /// </summary>
        [DataMember] private short? _is_cash_account;
        public short? IsCashAccount { get { return _is_cash_account; } set { _is_cash_account = value; } }
        [DataMember] private string _remark;
        public string Remark { get { return _remark; } set { _remark = value; } }
        [DataMember] private short? _state;
        public short? State { get { return _state; } set { _state = value; } }
    }
}
