/*
 * Loads one shift record by its class number and derives its totals for the shift summary view.
 * The constructor fetches the THShift and fills four totals, receivable and deduction for both the
 * on-account (_acc_) and cash (_cash_) columns. It then folds check amounts into "other". AccSum
 * and CashSum rebuild their display strings from Shift on every read. SaveHandle does no work and
 * always returns true.
 */
using System;
using Common.Command;
using Common.ViewModelBase;
using Model.HotelService;
using Model.ServiceConnect;
using Common.Event;
using Reception.AccountsProcessView;
using Model.UserModels;
using Common;

namespace Reception.ViewModel
{
    /// <summary>
    /// 交班统计模块
    /// </summary>
    public class ShiftSumVM : BaseViewModel
    {
        /// <summary>
        /// 交班统计模块
        /// </summary>
        public ShiftSumVM(string class_no)
        {
            THShift thshift = new THShift();
            thshift._no = class_no;
            // The whole record is fetched here, and every total below treats a null amount as zero
            // through GetValueOrDefault.
            Shift = HotelConnect.SearchHShiftObject(thshift);//查询交班对象

            // Example: room 100, shop 20, member payment 0 and third party 5 give _y_shift_total
            // 125. The _s_ total on the cash side follows the same pattern.
            Shift._y_shift_total = Shift._acc_room_sum.GetValueOrDefault() + Shift._acc_shop_sum.GetValueOrDefault() + Shift._acc_member_pay.GetValueOrDefault() + Shift._acc_third_party;
            Shift._y_shift_deduction = Shift._acc_member.GetValueOrDefault() + Shift._acc_gua_sum.GetValueOrDefault() + Shift._acc_free.GetValueOrDefault() + Shift._acc_check.GetValueOrDefault() + Shift._acc_securities.GetValueOrDefault() + Shift._acc_other.GetValueOrDefault() + Shift._acc_wxinpay.GetValueOrDefault() + Shift._acc_alipay.GetValueOrDefault();

            Shift._s_shift_total = Shift._cash_room_sum.GetValueOrDefault() + Shift._cash_shop_sum.GetValueOrDefault() + Shift._cash_member_pay.GetValueOrDefault() + Shift._cash_third_party;
            Shift._s_shift_deduction = Shift._cash_member.GetValueOrDefault() + Shift._cash_gua_sum.GetValueOrDefault() + Shift._cash_free.GetValueOrDefault() + Shift._cash_check.GetValueOrDefault() + Shift._cash_securities.GetValueOrDefault() + Shift._cash_other.GetValueOrDefault() + Shift._cash_wxinpay.GetValueOrDefault() + Shift._cash_alipay.GetValueOrDefault();

            // This must come after the deductions, which add _acc_check on its own. If it ran
            // first, checks would be counted twice. From here on, _acc_other includes checks, and
            // AccSum shows them through "other" without a separate check term.
            Shift._acc_other = Shift._acc_other.GetValueOrDefault() + Shift._acc_check.GetValueOrDefault();
            Shift._cash_other = Shift._cash_other.GetValueOrDefault() + Shift._cash_check.GetValueOrDefault();
        } 

        /// <summary>
        /// 保存操作
        /// </summary>
        public bool SaveHandle()
        {
            return true;
        }

        #region 属性

        /// <summary>
        /// 交班对象
        /// </summary>
        public THShift Shift
        {
            // Returns an empty THShift before assignment, so the sum getters can read fields
            // without a null check on Shift.
            get { return _shift ?? (_shift = new THShift()); }
            set
            {
                _shift = value;
                RaisePropertyChanged("Shift");
            }
        }
        private THShift _shift;

        /// <summary>
        /// 账务结算求和
        /// </summary>
        public string AccSum
        {
            get
            {
                // The settlement sum here leaves out WeChat and Alipay, which the deduction total
                // in the constructor does include.
                float gxz = Shift._acc_cash_sum.GetValueOrDefault() + Shift._acc_bank_sum.GetValueOrDefault() + Shift._acc_member.GetValueOrDefault() + Shift._acc_gua_sum.GetValueOrDefault() + Shift._acc_free.GetValueOrDefault() + Shift._acc_securities.GetValueOrDefault() + Shift._acc_other.GetValueOrDefault();
                // Rounded to two decimals so float addition does not show long fractions in the
                // text.
                gxz = (float)Math.Round(gxz, 2);

                float kf = Shift._acc_room_sum.GetValueOrDefault() + Shift._acc_shop_sum.GetValueOrDefault();
                // The string is rebuilt on every read, so a value put in through the setter is
                // replaced the next time the getter runs.
                _acc_sum = "结算：      "+ gxz + "(其中第三方消费应收:" + Shift._acc_third_party + ")            收入：   " + kf;
                return _acc_sum;
            }
            set
            {
                _acc_sum = value;
                RaisePropertyChanged("AccSum");
            }
        }
        private string _acc_sum;

        /// <summary>
        /// 账务现结求和
        /// </summary>
        public string CashSum
        {
            get
            {
                // Built the same way as AccSum from the _cash_ fields, but without rounding the
                // settlement figure.
                float gxz = Shift._cash_cash_sum.GetValueOrDefault() + Shift._cash_bank_sum.GetValueOrDefault() + Shift._cash_member.GetValueOrDefault() + Shift._cash_gua_sum.GetValueOrDefault() + Shift._cash_free.GetValueOrDefault() + Shift._cash_securities.GetValueOrDefault() + Shift._cash_other.GetValueOrDefault();
                float kf = Shift._cash_room_sum.GetValueOrDefault() + Shift._cash_shop_sum.GetValueOrDefault();
                _cash_sum = "结算：      " + gxz + "(其中含第三方消费应收:" + Shift._cash_third_party + ")            收入：   " + kf;
                return _cash_sum;
            }
            set
            {
                _cash_sum = value;
                RaisePropertyChanged("CashSum");
            }
        }
        private string _cash_sum;

        #endregion
    }
}
