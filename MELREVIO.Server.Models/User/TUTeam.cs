/*
 * Carries one record of codes, names, dates, counts and state strings for DataContract
 * serialization. Each private [DataMember] field is serialized under its own name, and its public
 * property passes the value through with no check.
 */
using System;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.User
{
    [DataContract]
    public class TUTeam
    {
        [DataMember] private string _channel;
        public string Channel { get { return _channel; } set { _channel = value; } }
        [DataMember] private string _hotelcode;
        public string Hotelcode { get { return _hotelcode; } set { _hotelcode = value; } }
        /// <summary>
        /// InTime, OutTime and Daynum are stored independently: Daynum is not derived from the two
        /// dates, and OutTime is not checked to follow InTime.
        /// </summary>
        [DataMember] private DateTime? _in_time;
        public DateTime? InTime { get { return _in_time; } set { _in_time = value; } }
        /// <summary>
        /// IsGroup is an int? here but a short? on TUReserve.Isgroup. An unchecked cast from int to
        /// short keeps only the low 16 bits, so 70000 becomes 4464.
        /// </summary>
        [DataMember] private int? _isgroup;
        public int? IsGroup { get { return _isgroup; } set { _isgroup = value; } }
        [DataMember] private string _male_code;
        public string MaleCode { get { return _male_code; } set { _male_code = value; } }
        [DataMember] private string _market_type;
        public string MarketType { get { return _market_type; } set { _market_type = value; } }
        [DataMember] private string _name;
        public string Name { get { return _name; } set { _name = value; } }
        [DataMember] private DateTime? _out_time;
        public DateTime? OutTime { get { return _out_time; } set { _out_time = value; } }
        [DataMember] private string _rela_code;
        public string RelaCode { get { return _rela_code; } set { _rela_code = value; } }
        [DataMember] private string _standard;
        public string Standard { get { return _standard; } set { _standard = value; } }
        /// <summary>
        /// State, InState and InvoicState are three separate strings, and this class fixes no
        /// values for any of them.
        /// </summary>
        [DataMember] private string _state;
        public string State { get { return _state; } set { _state = value; } }
        [DataMember] private string _team_name;
        public string TeamName { get { return _team_name; } set { _team_name = value; } }
        /// <summary>
        /// Members declared after TeamName still go out in alphabetical order of their field names,
        /// so where a field is declared has no effect on the serialized form.
        /// </summary>
        [DataMember] private string _cred_no;
        public string CredNo { get { return _cred_no; } set { _cred_no = value; } }
        [DataMember] private int? _daynum;
        public int? Daynum { get { return _daynum; } set { _daynum = value; } }
        [DataMember] private string _menber_no;
        public string MenberNo { get { return _menber_no; } set { _menber_no = value; } }
        [DataMember] private string _mobile;
        public string Mobile { get { return _mobile; } set { _mobile = value; } }
        [DataMember] private string _remark;
        public string Remark { get { return _remark; } set { _remark = value; } }
        [DataMember] private string _standard_type;
        public string StandardType { get { return _standard_type; } set { _standard_type = value; } }
        [DataMember] private string _unit_acc_no;
        public string UnitAccNo { get { return _unit_acc_no; } set { _unit_acc_no = value; } }
        [DataMember] private string _in_state;
        public string InState { get { return _in_state; } set { _in_state = value; } }
        [DataMember] private string _invoic_state;
        public string InvoicState { get { return _invoic_state; } set { _invoic_state = value; } }
    }
}
