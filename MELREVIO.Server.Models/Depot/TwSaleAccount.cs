/*
 * Carries a hotel code, category title, goods title, and a start and end time. Unlike its
 * neighbours it marks auto-properties, so the contract names are the property names.
 */
using System;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Depot
{
    [DataContract]
    public class TwSaleAccount
    {
        [DataMember] public string HotelCode { get; set; }
        [DataMember] public string Catetitle { get; set; }
        [DataMember] public string Goodstitle { get; set; }
        [DataMember] public DateTime? StartTime { get; set; }
        [DataMember] public DateTime? EndTime { get; set; }
    }
}
