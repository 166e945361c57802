/*
 * Loads protocol units that match the search text, are not disabled and, when a hotel code is
 * given, belong to that hotel, and turns each one into a CheckInCustomer row in CustomerObc. The
 * search command reloads the list. The picker window writes the grid selection into
 * SelectCustomer, and confirm sends it with the token SelectedCustomer before asking the
 * SelectCustomer window to close. SelectHYVm overrides only the loading step and reuses the
 * commands and properties.
 */
using Common.Command;
using Common.CommonView;
using Common.ViewModelBase;
using GalaSoft.MvvmLight.Messaging;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;

namespace Common.CommonViewModel
{
    /// <summary>
    /// 选择客户的单位列表，可限定酒店（行的写法同 CheckIn 的 SelectKyViewMode.GetUnit；挂账与否由挂账窗口按单位的挂账额度判断）
    /// </summary>
    public class SelectDWVm : BaseViewModel, INotifyPropertyChanged
    {
        private string _hotelCode;
        public SelectDWVm(string hotelCode)
        {
            _hotelCode = hotelCode;
            // Refresh is virtual and is called here, so for SelectHYVm the override runs before
            // the derived constructor body. SearchText is still null at that point, so the first
            // load sends no search text.
            Refresh();
        }
        public virtual void Refresh()
        {
            // The existing collection is cleared rather than replaced, so the grid stays bound to
            // the same instance.
            CustomerObc.Clear();
            TUProtocolUnit tut = new TUProtocolUnit();
            // Blank search text is sent as null, not as an empty string.
            tut._spell = string.IsNullOrEmpty(SearchText) ? null : SearchText;
            tut._is_disable = 0;
            if (!String.IsNullOrEmpty(_hotelCode))
            {
                tut._hotel_code = _hotelCode;
            }
            foreach (TUProtocolUnit result in UserConnect.SearchUProtocolUnit(tut))
            {
                CheckInCustomer unit = new CheckInCustomer();
                // Customer type 2 marks a unit row; SelectHYVm uses 1 for members.
                unit.CustomerType = "2";
                unit.CustomerCode = result._archives_no;
                unit.CustormerName = result._name;
                // Joins the contact and the mobile with a slash; for example, contact A with
                // mobile 123 gives A/123.
                unit.CustormerOther = result._link_man + "/" + result._mobile;
                unit.StandardCode = result._standard;
                unit.AttachAmount = result._attach_amount;
                CustomerObc.Add(unit);
            }
        }


        #region  查询
        private ICommand _SearchCommand;

        public ICommand SearchCommand
        {
            get
            {
                return _SearchCommand ?? (_SearchCommand = new RelayCommand(param => SearchCom()));
            }
        }

        private void SearchCom()
        {
            Refresh();
        }
        #endregion

        #region  确定
        private ICommand _ConfirmCommand;

        public ICommand ConfirmCommand
        {
            get
            {
                return _ConfirmCommand ?? (_ConfirmCommand = new RelayCommand(param => ConfirmCom()));
            }
        }

        private void ConfirmCom()
        {
            // The selection goes out before the close request, so the window has stored it in
            // _Customer by the time it closes. With nothing selected, the lazy getter sends an
            // empty collection, not null.
            Messenger.Default.Send<object>(SelectCustomer, "SelectedCustomer");
            // The two-type Send reaches only recipients of type SelectCustomer, that is, the
            // picker window.
            Messenger.Default.Send<string, SelectCustomer>("CloseSelectCustomer");
        }
        #endregion

        #region  取消
        private ICommand _CancleCommand;

        public ICommand CancleCommand
        {
            get
            {
                return _CancleCommand ?? (_CancleCommand = new RelayCommand(param => CancleCom()));
            }
        }

        private void CancleCom()
        {
            // Cancel sends no selection, so the window's _Customer keeps what it held: null if
            // nothing was confirmed.
            Messenger.Default.Send<string, SelectCustomer>("CloseSelectCustomer");
        }
        #endregion

        #region  绑定属性
        private ObservableCollection<CheckInCustomer> _customerObc;
        public ObservableCollection<CheckInCustomer> CustomerObc
        {
            // Created on first read, so Refresh can clear it before any setter has run.
            get { return _customerObc ?? (_customerObc = new ObservableCollection<CheckInCustomer>()); }
            set
            {
                _customerObc = value;
                RaisePropertyChanged("CustomerObc");
            }
        }

        private ObservableCollection<CheckInCustomer> _selectCustomer;
        public ObservableCollection<CheckInCustomer> SelectCustomer
        {
            get { return _selectCustomer ?? (_selectCustomer = new ObservableCollection<CheckInCustomer>()); }
            set
            {
                _selectCustomer = value;
                RaisePropertyChanged("SelectCustomer");
            }
        }

        private string _searchText;

        public string SearchText
        {
            get { return _searchText; }
            set
            {
                _searchText = value;
                RaisePropertyChanged("SearchText");
            }
        }
        #endregion
    }
}
