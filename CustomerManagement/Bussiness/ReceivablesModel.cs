/*
 * Holds one receivable entry edited in the clearing windows: its rebate item, an amount, a paying
 * account and card number, an enable flag, a unit attribute and the unit account. Each setter
 * stores the value and then raises a change notification with the property's exact name, so bound
 * controls refresh. A renamed property must have its string renamed too.
 */
using Model;
using Model.HotelService;

namespace CustomerManagement.Bussiness
{
    public class ReceivablesModel: ModelsBase
    {
        private RebateModel rebate;
        /// <summary>
        /// 返利
        /// </summary>
        public RebateModel _Rebate
        {
            get { return rebate; }
            set { rebate = value; RaisePropertyChanged("_Rebate"); }
        }

        /// <summary>
        /// The clearing windows add this amount into their receivables total. AccountClearing
        /// subtracts it instead when the entry's rebate code contains YW-DWJS-TK.
        /// </summary>
        private decimal money;
        /// <summary>
        /// 金额
        /// </summary>
        public decimal _Money
        {
            get { return money; }
            set { money = value; RaisePropertyChanged("_Money"); }
        }

        private string accNo;
        /// <summary>
        /// 付款账号
        /// </summary>
        public string _AccNo
        {
            get { return accNo; }
            set { accNo = value; RaisePropertyChanged("_AccNo"); }
        }

        private string cardNo;
        /// <summary>
        /// 卡号
        /// </summary>
        public string _CardNo
        {
            get { return cardNo; }
            set { cardNo = value; RaisePropertyChanged("_CardNo"); }
        }

        /// <summary>
        /// Starts as true, so a new entry is enabled until something sets it false.
        /// </summary>
        private bool _isCanEnable = true;

        public bool isCanEnable
        {
            get { return _isCanEnable; }
            set { _isCanEnable = value; RaisePropertyChanged("isCanEnable"); }
        }

        private string _AccAttr;
        /// <summary>
        /// 单位属性
        /// </summary>
        public string AccAttr
        {
            get { return _AccAttr; }
            set { _AccAttr = value; RaisePropertyChanged("AccAttr"); }
        }

        private THUnitAccount _unitAccount;
        /// <summary>
        /// 单位账户
        /// </summary>
        public THUnitAccount UnitAccount
        {
            get { return _unitAccount; }
            set { _unitAccount = value; RaisePropertyChanged("UnitAccount"); }
        }
    }
}
