/*
 * Lists member types for a picker, filtered by the type name in SearchText, and reports the choice
 * by message. Refresh queries the member types, drops the system-default one and wraps each
 * remaining type as a CheckInCustomer tagged "4"; SearchCommand runs Refresh again. ConfirmCommand
 * sends SelectCustomer under the "SelectedCustomer" token and then asks the SelectCustomer window
 * to close. CancleCommand sends only the close request.
 */
using Common.Command;
using Common.CommonView;
using Common.ViewModelBase;
using GalaSoft.MvvmLight.Messaging;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Common;
using Model.UserModels;
using Model.UserService;
using Model.ServiceConnect;

namespace Common.CommonViewModel
{
    public class SelectHYTypeVm : BaseViewModel, INotifyPropertyChanged
    {

        public SelectHYTypeVm()
        {

            // SearchText is still null at this point, so the first query is sent with a null type
            // name.
            Refresh();
        }
        private void Refresh()
        {
            CustomerObc.Clear();
            TUMemberType mtype = new TUMemberType()
            {
                _type_name = SearchText,
            };
            ObservableCollection<TUMemberType> mtypelist = UserConnect.SearchUMemberType(mtype);
            // Removes only the first member type whose _system_default is "0". If there is none,
            // Remove receives null and nothing is removed.
            mtypelist.Remove(mtypelist.FirstOrDefault(x => x._system_default == "0"));
            foreach (var item in mtypelist)
            {
                CheckInCustomer ss = new CheckInCustomer();
                // Rows are tagged "4" here, while SelectZJVm tags its agency rows "3" in the same
                // CheckInCustomer shape.
                ss.CustomerType = "4";
                ss.CustomerCode = item._type_code;
                ss.CustormerName = item._type_name;
                ss.Level = item._level;
                ss.Remark = item._remark;
                CustomerObc.Add(ss);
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
            // The selection is sent before the close request, so the order of these two messages
            // matters.
            Messenger.Default.Send<object>(SelectCustomer, "SelectedCustomer");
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
            // Closes the window without sending any selection.
            Messenger.Default.Send<string, SelectCustomer>("CloseSelectCustomer");
        }
        #endregion

        #region  绑定属性
        private ObservableCollection<CheckInCustomer> _customerObc;
        public ObservableCollection<CheckInCustomer> CustomerObc
        {
            get { return _customerObc ?? (_customerObc = new ObservableCollection<CheckInCustomer>()); }
            set
            {
                _customerObc = value;
                RaisePropertyChanged("CustomerObc");
            }
        }

        private ObservableCollection<CheckInCustomer> _selectCustomer;
        /// <summary>
        /// Rows sent by ConfirmCom. The collection is created empty on first read.
        /// </summary>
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
