/*
 * Empty view model for the account detail report; it adds no state or behaviour to BaseViewModel.
 */
using Model;
using Model.HotelService;

using Common.ViewModelBase;

namespace Reports.ViewModel
{
    /// <summary>  账目明细表</summary>
    public class AccountDetailRptVM : BaseViewModel
    {
        public AccountDetailRptVM() { }
    }
}
