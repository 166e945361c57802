/*
 * Bindable rebate or payment method used when settling accounts. The code, title and detail
 * properties use their own backing fields with hand-written notification names. The voucher number
 * and remark are stored through ModelsBase's Get and Set.
 */
using Model;

namespace CustomerManagement.Bussiness
{
    /// <summary>
    /// 返利/收款方式：代码、名称、明细
    /// </summary>
    public class RebateModel : ModelsBase
    {
        private string rebateCode;
        public string _RebateCode
        {
            get { return rebateCode; }
            set { rebateCode = value; RaisePropertyChanged("_RebateCode"); }
        }

        private string rebateTitle;
        public string _RebateTitle
        {
            get { return rebateTitle; }
            set { rebateTitle = value; RaisePropertyChanged("_RebateTitle"); }
        }

        private string rebateDetail;
        /// <summary>
        /// The name passed to RaisePropertyChanged must match the property name exactly, including
        /// the _RebateDetial spelling, or bindings will not refresh.
        /// </summary>
        public string _RebateDetial
        {
            get { return rebateDetail; }
            set { rebateDetail = value; RaisePropertyChanged("_RebateDetial"); }
        }

        /// <summary>刷卡/支票等的凭证号（结算时记入单位账的卡号）</summary>
        public string RebateThirdCardID { get { return Get<string>(); } set { Set(value); } }

        /// <summary>收款备注（结算时记入单位账的备注）</summary>
        public string Remark { get { return Get<string>(); } set { Set(value); } }
    }
}
