/*
 * Empty view model that adds no state or behaviour to BaseViewModel.
 */
using Model;
using Model.HotelService;

using Common.ViewModelBase;

namespace Reports.ViewModel
{
    public class AccountSummaryRptVM : BaseViewModel
    {
        public AccountSummaryRptVM() { }

    }
}
