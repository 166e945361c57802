/*
 * Loads the bank account list for a maintenance view and turns row commands into service calls.
 * Adding and editing open the AddBankAccount dialog modally and reload the whole list once it
 * closes. The stop command flips an account's state through HotelConnect and then reloads the list
 * through WareHouseConnect. Every reload replaces HBankAccountList, and its setter raises the
 * change that rebinds the view.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using Common;
using Common.ViewModelBase;
using DepotManagement.ChildWindow;
using Microsoft.Practices.Prism.Commands;
using Model;
using Model.ServiceConnect;
using Model.HotelService;
using Common.Event;
using TWUnitAccount = Model.WWarehouseService.TWUnitAccount;

namespace DepotManagement.ViewModels
{
    public class AccountMaintenanceViewModel : BaseViewModel
    {
        /// <summary>
        /// The list is loaded once at construction, so the view has accounts as soon as it binds.
        /// </summary>
        public AccountMaintenanceViewModel()
        {
            Refresh();
        }

        /// <summary>
        /// Reloads every account by passing an empty THBankAccount as the filter, plus "0", to
        /// SearchHBankAccount. The empty collection assigned first is replaced at once by the
        /// search result.
        /// </summary>
        public void Refresh()
        {
            HBankAccountList = new ObservableCollection<THBankAccount>();
            THBankAccount hBank = new THBankAccount();
            HBankAccountList = WareHouseConnect.SearchHBankAccount(hBank, "0");
        }

        private ObservableCollection<THBankAccount> _HBankAccountList;
        public ObservableCollection<THBankAccount> HBankAccountList
        {
            get
            {
                // Created on first read, so bindings never receive null, even before Refresh has
                // run.
                if (_HBankAccountList == null)
                {
                    _HBankAccountList = new ObservableCollection<THBankAccount>();
                }
                return _HBankAccountList;
            }
            set
            {
                _HBankAccountList = value;
                RaisePropertyChanged("HBankAccountList");
            }
        }
        /// <summary>
        /// Holds the row last passed to the stop command. If nothing has been set, the getter
        /// supplies a default object.
        /// </summary>
        private THBankAccount _addHBankAccount;
        public THBankAccount AddHBankAccount
        {
            get
            {
                if (_addHBankAccount == null)
                {
                    _addHBankAccount = new HBankAccount();
                }
                return _addHBankAccount;
            }
            set
            {
                _addHBankAccount = value;
                RaisePropertyChanged("AddHBankAccount");
            }
        }
        /// <summary>
        /// The "as" cast turns any argument that is not a THBankAccount into null before it reaches
        /// the dialog. ShowDialog blocks until the window closes, so Refresh only runs after the
        /// user is done.
        /// </summary>
        private void ExecAdd(object obj)
        {
            THBankAccount thbank = obj as THBankAccount;
            AddBankAccount add = new AddBankAccount(thbank);
            add.Owner = System.Windows.Application.Current.MainWindow;
            add.ShowDialog();
            Refresh();
        }
        private bool CanExec(object obj)
        {
            return true;
        }
        /// <summary>
        /// Each read builds a new command. CanExec always returns true, so the command is always
        /// enabled.
        /// </summary>
        public DelegateCommand<object> AddCommand
        {
            get
            {
                return new DelegateCommand<object>(ExecAdd, CanExec);
            }
        }
        #region 停用
        public System.Windows.Input.ICommand StopCommand
        {
            get
            {
                return new DelegateCommand<THBankAccount>(ExcuteStopCommand);
            }
        }

        /// <summary>
        /// Toggles the stop state: a row with _state 1 is sent with _state 0, and any other value
        /// is sent as 1. Only _id and the new _state are filled, and an empty TWUnitAccount goes
        /// with them.
        /// </summary>
        private void ExcuteStopCommand(THBankAccount obj)
        {
            AddHBankAccount = obj;
            THBankAccount hBank=new THBankAccount ()
            {
                _id=AddHBankAccount._id
            };
            if (AddHBankAccount._state == 1)
            {
                hBank = new THBankAccount() { _id = AddHBankAccount._id, _state = 0 };
            }
            else
            {
                hBank = new THBankAccount() { _id = AddHBankAccount._id, _state = 1};
            }
            bool bl = HotelConnect.UpdateHBankAccount(hBank,new TWUnitAccount());
            // When the update fails, ERROR0 is shown and the method returns without reloading the
            // list.
            if (!bl)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = Constants.ERROR0 });
                return;
            }
            // Clear empties the bound collection before the reload replaces it. If the search
            // throws, the message goes to the console and the list stays empty.
            HBankAccountList.Clear();
            THBankAccount ta = new THBankAccount() { };
            try
            {
                 HBankAccountList = WareHouseConnect.SearchHBankAccount(ta, "0");
            }
            catch (System.Exception ex)
            {
                
                System.Console.WriteLine(ex.Message);
            }
            

        }
        #endregion
        #region 编辑
        public System.Windows.Input.ICommand EditCommand
        {
            get
            {
                return new DelegateCommand<THBankAccount>(ExcuteEditCommand);
            }
        }

        /// <summary>
        /// Same modal flow as adding, except the dialog header is set to the edit title first; the
        /// list reloads after the window closes.
        /// </summary>
        private void ExcuteEditCommand(THBankAccount obj)
        {
            THBankAccount thbank = obj;
            AddBankAccount add = new AddBankAccount(thbank);
            add.Header = "修改账户";
            add.Owner = System.Windows.Application.Current.MainWindow;
            add.ShowDialog();
            Refresh();
        }
        #endregion
    }
}
