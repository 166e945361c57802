/*
 * Deposit payment from account handling reuses the check-in deposit view model unchanged, passing
 * the order and its account list straight to the base constructor.
 */
using System.Collections.ObjectModel;
using CheckIn.ViewModel;
using Model.HotelModels;
using Model.UserModels;

namespace Reception.ViewModel
{
    /// <summary>
    /// 账务处理中的交押金: 与入住交押金(PayDepositCheckinVm)同一流程
    /// </summary>
    public class PayDepositVm : PayDepositCheckinVm
    {
        public PayDepositVm(AccountsOrder accountsorder, ObservableCollection<Accounts> accountslist)
            : base(accountsorder, accountslist)
        {
        }
    }
}
