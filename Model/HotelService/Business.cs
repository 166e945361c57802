/*
 * Gives the daily THBusiness and summary THSumBusiness records a second set of property names.
 * Each name reads and writes the same backing field as the server's name, so a value set through
 * either name is seen through the other.
 */
namespace Model.HotelService
{
    /// <summary>
    /// 营业数据（日：THBusiness，汇总：THSumBusiness）：报表以这些名称读取微信、支付宝收款及应收款收回（服务端字段 _we_chat_pay、_receivable_recovery_ali、_receivable_recovery_we_chat）
    /// </summary>
    public partial class THBusiness
    {
        /// <summary>
        /// Nullable like the field it wraps, so a null passes through unchanged instead of becoming
        /// zero.
        /// </summary>
        public float? _wechat_pay { get { return _we_chat_pay; } set { _we_chat_pay = value; } }
        public float? _receivable_recovery_ali_pay { get { return _receivable_recovery_ali; } set { _receivable_recovery_ali = value; } }
        public float? _receivable_recovery_wechat_pay { get { return _receivable_recovery_we_chat; } set { _receivable_recovery_we_chat = value; } }
    }

    public partial class THSumBusiness
    {
        public float? _wechat_pay { get { return _we_chat_pay; } set { _we_chat_pay = value; } }
        public float? _receivable_recovery_ali_pay { get { return _receivable_recovery_ali; } set { _receivable_recovery_ali = value; } }
        public float? _receivable_recovery_wechat_pay { get { return _receivable_recovery_we_chat; } set { _receivable_recovery_we_chat = value; } }
    }
}
