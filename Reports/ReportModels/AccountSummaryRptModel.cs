/*
 * Holds the figures of an account summary report under room-fee, consumption and posting headings.
 * Each float amount sits beside an int count, named with _Count or, for In, Pay and the generic
 * Money, paired with a matching Count field. The object only stores values, so whoever fills it
 * must set counts and amounts together.
 */
using System;

namespace Reports.ReportModels
{
     public class AccountSummaryRptModel
    {
        //房费
        public int FF_QRZ_Count { get; set; }
        public float  FF_QRZ { get; set; }
        public int FF_ZD_Count { get; set; }
        public float FF_ZD { get; set; }
        public int FF_BRZ_Count { get; set; }
        public float FF_BRZ { get; set; }
        public int FF_FFZK_Count { get; set; }
        public float FF_FFZK { get; set; }
        public int FF_JCF_Count { get; set; }
        public float FF_JCF { get; set; }
        //消费
        public int XF_Minibar_Count { get; set; }
        public float XF_Minibar { get; set; }
        public int XF_Other_Count { get; set; }
        public float XF_Other { get; set; }
        //入账

        public int In_Count { get; set; }
        public float In_Total { get; set; }
        public int Cash_Count { get; set; }
        public float Cash { get; set; }
        public int Bank_Count { get; set; }
        public float Bank { get; set; }
        public int Card_Count { get; set; }
        public float Card { get; set; }
        public int Gua_Count { get; set; }
        public float Gua { get; set; }
        public int AliPay_Count { get; set; }
        public float AliPay { get; set; }
        public int WXinPay_Count { get; set; }
        public float WXinPay { get; set; }
        public int CreditIn_Count { get; set; }
        public float CreditIn { get; set; }
        public int Free_Count { get; set; }
        public float Free { get; set; }
        public int Cheque_Count { get; set; }
        public float Cheque { get; set; }
        public int Other_Count { get; set; }
        public float Other { get; set; }

        public int Pay_Count { get; set; }
        public float Pay_Total { get; set; }

        /// <summary>
        /// Count, Money and Name form a generic row beside the fixed categories. BeginTime and
        /// EndTime stay at DateTime.MinValue if they are never set.
        /// </summary>
        public DateTime BeginTime { get; set; }
        public DateTime EndTime { get; set; }
        public int Count { get; set; }
        public float Money { get; set; }
        public string Name { get; set; }
    }
}
