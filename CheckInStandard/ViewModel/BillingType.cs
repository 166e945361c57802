/*
 * Billing method option that pairs a billing type value with its display name.
 */
namespace CheckInStandard.ViewModel
{
    /// <summary>
    /// 计费方式
    /// </summary>
    public class BillingType
    {
        public string BillType { get; set; }
        public string TypeName { get; set; }
    }
}
