/*
 * Sorts account rows by business-type code. A null code counts as not a voucher payment, and any
 * code starting with YW-JS-DJJ counts as one.
 */
namespace Model.Const
{
    /// <summary>
    /// 单据上的业务类型
    /// </summary>
    public static class BillTypeConst
    {
        /// <summary>
        /// 不是代金券（券）付款的账目：团队明细账单只合计这些
        /// </summary>
        public static bool NotTicket(string businessType)
        {
            return businessType == null || !businessType.StartsWith("YW-JS-DJJ");
        }
    }
}
