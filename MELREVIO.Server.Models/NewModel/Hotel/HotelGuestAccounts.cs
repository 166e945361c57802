/*
 * Carries totals as non-nullable floats on auto-properties, unlike the field-based contracts
 * beside it. Each total defaults to 0, so a missing total cannot be told apart from a real zero.
 * The property names themselves are the serialized names.
 */
using System;
using System.Runtime.Serialization;

namespace MELREVIO.Server.NewModel.Hotel
{
    /// <summary>
    /// 客人账务查询的合计：房费、消费及各支付方式
    /// </summary>
    [DataContract]
    public class HotelGuestAccounts
    {
        [DataMember]
        public float SumFF { get; set; }

        [DataMember]
        public float SumXF { get; set; }

        [DataMember]
        public float SumXJ { get; set; }

        [DataMember]
        public float SumYHK { get; set; }

        [DataMember]
        public float SumYSQ { get; set; }

        [DataMember]
        public float SumAliCreditIn { get; set; }

        [DataMember]
        public float SumAliPay { get; set; }

        [DataMember]
        public float SumWXinPay { get; set; }

        [DataMember]
        public float SumQT { get; set; }

        [DataMember]
        public float SumHYK { get; set; }

        [DataMember]
        public float SumDjj { get; set; }
    }
}
