/*
 * Represents one cash flow line: codes paired with their display names, two timestamps, a remark
 * and an amount. It has no behavior. DataContractSerializer reads and writes the private
 * underscored fields, so those field names are the serialized member names, and renaming one
 * breaks any peer expecting the old name.
 */
using System;
using System.Runtime.Serialization;

namespace MELREVIO.Server.NewModel.Hotel
{
    [DataContract]
    public class CashFlowDetails
    {
        /// <summary>
        /// Id is a nullable long; null is a valid serialized state, so readers must not assume a
        /// key is present.
        /// </summary>
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        [DataMember] private DateTime? _consume_time;
        public DateTime? ConsumeTime { get { return _consume_time; } set { _consume_time = value; } }
        [DataMember] private DateTime? _settle_time;
        public DateTime? SettleTime { get { return _settle_time; } set { _settle_time = value; } }
        [DataMember] private string _order_no;
        public string OrderNo { get { return _order_no; } set { _order_no = value; } }
        [DataMember] private string _room_no;
        public string RoomNo { get { return _room_no; } set { _room_no = value; } }
        [DataMember] private string _name;
        public string Name { get { return _name; } set { _name = value; } }
        /// <summary>
        /// Codes and names travel as separate fields: BusinessType with BusinessName, PaymentMethod
        /// with PayName, and Creater with CreaterName. The type does not keep each pair consistent.
        /// </summary>
        [DataMember] private string _business_type;
        public string BusinessType { get { return _business_type; } set { _business_type = value; } }
        [DataMember] private string _business_name;
        public string BusinessName { get { return _business_name; } set { _business_name = value; } }
        [DataMember] private string _payment_method;
        public string PaymentMethod { get { return _payment_method; } set { _payment_method = value; } }
        [DataMember] private string _pay_name;
        public string PayName { get { return _pay_name; } set { _pay_name = value; } }
        [DataMember] private string _creater;
        public string Creater { get { return _creater; } set { _creater = value; } }
        [DataMember] private string _creater_name;
        public string CreaterName { get { return _creater_name; } set { _creater_name = value; } }
        [DataMember] private string _class_no;
        public string ClassNo { get { return _class_no; } set { _class_no = value; } }
        [DataMember] private string _remark;
        public string Remark { get { return _remark; } set { _remark = value; } }
        /// <summary>
        /// Money is a single-precision float? holding about seven significant digits, so 12345.67
        /// fits but 1234567.89 is held as 1234568. Null means no amount was set.
        /// </summary>
        [DataMember] private float? _money;
        public float? Money { get { return _money; } set { _money = value; } }
    }
}
