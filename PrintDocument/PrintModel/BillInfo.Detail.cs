/*
 * Adds the detail-bill columns to the BillInfo print model. BusinessType and BusinessDetail are
 * aliases that read and write BusinessItem and BusinessDetails, so a template can bind either
 * name.
 */
namespace PrintDocument.PrintModel
{
    /// <summary>
    /// 明细账单（团队明细账单）的一行：月、日、时间，业务类型与明细，消费、收款、挂账金额及其大写，单号与订单号
    /// </summary>
    public partial class BillInfo
    {
        /// <summary>
        /// Date and time parts are plain strings, bound in the template as given.
        /// </summary>
        public string Month { get; set; }
        public string Day { get; set; }
        public string FormatTime { get; set; }

        /// <summary>业务类型（同 BusinessItem）</summary>
        public string BusinessType { get { return BusinessItem; } set { BusinessItem = value; } }

        /// <summary>业务明细（同 BusinessDetails）</summary>
        public string BusinessDetail { get { return BusinessDetails; } set { BusinessDetails = value; } }

        /// <summary>
        /// The amounts are nullable, so a missing amount can be shown differently from zero. Each
        /// one has a matching text field for its written-out form.
        /// </summary>
        public float? Consumption { get; set; }
        public string ConsumptionDescription { get; set; }
        public float? Credit { get; set; }
        public string CreditDescription { get; set; }
        public float? Receipts { get; set; }
        public string ReceiptsDescription { get; set; }
        public string BillNo { get; set; }

        // 订单的内部单号、外部单号、平台单号、确认号
        public string OrderInnerNoForDJ { get; set; }
        public string OrderOuterNoForDJ { get; set; }
        public string OrderFlatNoForDJ { get; set; }
        public string OrderConfirmNoForDJ { get; set; }
    }
}
