/*
 * Holds one account book of a hotel: code and name, archives number, CheckMoney and GuaMoeny
 * amounts, customer type, creator and creation time, SettleMen and settle time, state and unit
 * name. Every member is a nullable private field marked DataMember and wrapped by a property with
 * no checks.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Hotel
{
    /// <summary>
    /// The serializer writes members in ordinal name order, so _account_book_code comes first on
    /// the wire and _unit_name comes last.
    /// </summary>
    [DataContract]
    public class THAccountBook
    {
        [DataMember] private string _account_book_code;
        public string AccountBookCode { get { return _account_book_code; } set { _account_book_code = value; } }
        [DataMember] private string _account_book_name;
        public string AccountBookName { get { return _account_book_name; } set { _account_book_name = value; } }
        [DataMember] private string _archives_no;
        public string ArchivesNo { get { return _archives_no; } set { _archives_no = value; } }
        [DataMember] private float? _check_money;
        public float? CheckMoney { get { return _check_money; } set { _check_money = value; } }
        [DataMember] private DateTime? _create_time;
        public DateTime? CreateTime { get { return _create_time; } set { _create_time = value; } }
        [DataMember] private string _creater;
        public string Creater { get { return _creater; } set { _creater = value; } }
        [DataMember] private int? _custome_type;
        public int? CustomeType { get { return _custome_type; } set { _custome_type = value; } }
        /// <summary>
        /// GuaMoeny keeps its spelling in both the field and the property. The contract name
        /// _gua_moeny must match what peers send.
        /// </summary>
        [DataMember] private float? _gua_moeny;
        public float? GuaMoeny { get { return _gua_moeny; } set { _gua_moeny = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        [DataMember] private string _settle_men;
        public string SettleMen { get { return _settle_men; } set { _settle_men = value; } }
        [DataMember] private DateTime? _settle_time;
        public DateTime? SettleTime { get { return _settle_time; } set { _settle_time = value; } }
        /// <summary>
        /// State is a string, so any value passes, and the shown code defines no set of states.
        /// </summary>
        [DataMember] private string _state;
        public string State { get { return _state; } set { _state = value; } }
        [DataMember] private string _unit_name;
        public string UnitName { get { return _unit_name; } set { _unit_name = value; } }
    }
}
