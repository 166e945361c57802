/*
 * View model for a dialog that shows one archive record's account books and lets the user pick
 * one. The constructor loads the books through the hotel service, filtered by State "0", the given
 * archive number and the current user's hotel. Confirm and cancel both send a "CloseAccountBook"
 * message addressed to the AccountBook type. Cancel clears the selection first, so after closing
 * only a confirmed choice remains.
 */
using Common;
using Common.Command;
using Common.ViewModelBase;
using Common.Utils;
using Model;
using Model.ServiceConnect;
using Model.HotelService;
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Collections.Generic;
using CustomerManagement.ChildWindow;
using GalaSoft.MvvmLight.Messaging;
using System.ComponentModel;

namespace CustomerManagement.ViewModel
{
    public class AccountBookVM : BaseViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// info needs at least three items: index 0 is the archive number used as the search
        /// filter, and indexes 1 and 2 fill Name and UnitOrInter; fewer items throw.
        /// </summary>
        public AccountBookVM(List<string> info)
        {
            Name = info[1];
            UnitOrInter = info[2];
            // The search runs synchronously while the view model is built, and its List is wrapped
            // so the view can bind to it.
            AccountBookList = HotelConnect.SearchHAccountBook(new THAccountBook { State = "0", ArchivesNo = info[0], HotelCode = User.GetHotel()._hotel_code }, null).List.ToObservableCollection();
        }

        private RelayCommand _confirmCommand;
        public ICommand ConfirmCommand
        {
            get
            {
                // The command is created on first access and then reused.
                if (_confirmCommand == null) _confirmCommand = new RelayCommand(param => ConfirmCom());
                return _confirmCommand;
            }
        }
        private void ConfirmCom()
        {
            Messenger.Default.Send<string, AccountBook>("CloseAccountBook");
        }

        private RelayCommand _cancleCommand;
        public ICommand CancleCommand
        {
            get
            {
                if (_cancleCommand == null) _cancleCommand = new RelayCommand(param => CancleCom());
                return _cancleCommand;
            }
        }
        private void CancleCom()
        {
            // Clearing before the close message leaves SelectedAccountBook null after a cancel,
            // while a confirm keeps the chosen row.
            SelectedAccountBook = null;
            Messenger.Default.Send<string, AccountBook>("CloseAccountBook");
        }

        private ObservableCollection<THAccountBook> _AccountBookList;
        public ObservableCollection<THAccountBook> AccountBookList
        {
            get { return _AccountBookList; }
            set { _AccountBookList = value; RaisePropertyChanged("AccountBookList"); }
        }

        private THAccountBook _SelectedAccountBook;
        public THAccountBook SelectedAccountBook
        {
            get { return _SelectedAccountBook; }
            // Change notification is raised on every set, even when the same row is set again.
            set { _SelectedAccountBook = value; RaisePropertyChanged("SelectedAccountBook"); }
        }

        private string _Name;
        public string Name
        {
            get { return _Name; }
            set { _Name = value; RaisePropertyChanged("Name"); }
        }
        private string _UnitOrInter;
        public string UnitOrInter
        {
            get { return _UnitOrInter; }
            set { _UnitOrInter = value; RaisePropertyChanged("UnitOrInter"); }
        }
    }
}
