/*
 * Holds a rule tied to a store value mode through StoreValueModeId, with present amount and
 * present begin values. All of them are nullable, so a rule may be only partly filled.
 */
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Member
{
    [DataContract]
    public class TMAmountPresentRule
    {
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        /// <summary>
        /// PresentAmount and PresentBegin are int?, so only whole numbers fit, and a fractional
        /// amount cannot be carried.
        /// </summary>
        [DataMember] private int? _present_amount;
        public int? PresentAmount { get { return _present_amount; } set { _present_amount = value; } }
        [DataMember] private int? _present_begin;
        public int? PresentBegin { get { return _present_begin; } set { _present_begin = value; } }
        [DataMember] private long? _store_value_mode_id;
        public long? StoreValueModeId { get { return _store_value_mode_id; } set { _store_value_mode_id = value; } }
    }
}
