/*
 * Lists orders as CheckInCustomer rows for selection, filtered by room number. The constructor
 * loads the list once with no search text, every SearchText change reloads it, and assigning
 * SelectCustomer sets CanSave.
 */
using System.Collections.ObjectModel;
using Common.ViewModelBase;
using Model;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;

namespace CheckIn.ViewModel
{
    public class SelectOrderModel : BaseViewModel
    {
        private bool _canSave;
        private bool _isVisible;
        private CheckInCustomer _selectCustomer;
        private ObservableCollection<CheckInCustomer> _customerObc;
        private string _searchText;
        public SelectOrderModel()
        {
            // This first load runs with SearchText still null, so the query carries a null
            // _room_no.
            GetOrder();
        }

        /// <summary>
        /// Replaces CustomerObc with the orders whose _room_no matches SearchText. CustomerType is
        /// not set on these rows.
        /// </summary>
        private void GetOrder()
        {
            CustomerObc.Clear();   
            ObservableCollection<AccountsOrder> orderList = UserConnect.QueryUOrder(new TUOrder() { _room_no = SearchText });
            foreach (var result in orderList)
            {
                CheckInCustomer checkIn = new CheckInCustomer();
                // The order number becomes CustomerCode, and the room number fills the secondary
                // column.
                checkIn.CustomerCode = result._order_no;
                checkIn.CustormerName = result._name;
                checkIn.CustormerOther = result._room_no;
                checkIn.ArchivesNo = result._archives_no;
                CustomerObc.Add(checkIn);
            }
            
        }


        public bool CanSave
        {
            get { return _canSave; }
            set
            {
                _canSave = value;
                RaisePropertyChanged("CanSave");
            }
        }

        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                _isVisible = value;
                RaisePropertyChanged("IsVisible");
            }
        }

        public CheckInCustomer SelectCustomer
        {
            // An unset selection reads as a new, stored, empty CheckInCustomer, so the getter
            // never returns null.
            get { return _selectCustomer ?? (_selectCustomer = new CheckInCustomer()); }
            set
            {
                _selectCustomer = value;
                RaisePropertyChanged("SelectCustomer");
                // Non-null enables saving; null disables it.
                if (_selectCustomer == null)
                {
                    CanSave = false;
                }
                else
                {
                    CanSave = true;
                }
            }
        }

        public ObservableCollection<CheckInCustomer> CustomerObc
        {
            get { return _customerObc ?? (_customerObc = new ObservableCollection<CheckInCustomer>()); }
            set
            { _customerObc = value;
            RaisePropertyChanged("CustomerObc");
            }
        }

        public string SearchText
        {
            get { return _searchText; }
            set
            {
                _searchText = value;
                RaisePropertyChanged("SearchText");
                // Each edit reruns the query immediately, with no minimum length or delay.
                GetOrder();
            }
        }
    }
}
