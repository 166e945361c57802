/*
 * Backs the dialog that adds or edits one bank account, holding the edited account, the
 * cash-or-bank choice and an opening price. The two account-type flags are kept mutually exclusive
 * by their setters. Saving validates the required fields, picks or generates an account code, and
 * builds both the bank account and a matching TWUnitAccount. It sends both to the server in one
 * call, maps the returned status string to a message or error tip, and closes the dialog through
 * the messenger on success.
 */
using System.ComponentModel;
using Common;
using Common.ViewModelBase;
using Microsoft.Practices.Prism.Commands;
using Model;
using Model.HotelService;
using Common.Event;
using Model.ServiceConnect;
using GalaSoft.MvvmLight.Messaging;
using DepotManagement.ChildWindow;
using TWUnitAccount = Model.WWarehouseService.TWUnitAccount;

namespace DepotManagement.ViewModels
{
    class AddBankAccountViewModel : BaseViewModel
    {
        /// <summary>
        /// An account with _is_cash_account equal to 1 opens as a cash account; otherwise
        /// AccountType keeps its default of true. If thb is null, the ThBankAccount getter
        /// substitutes a fresh object.
        /// </summary>
        public AddBankAccountViewModel(THBankAccount thb)
        {
            ThBankAccount = thb;
            if (ThBankAccount._is_cash_account == 1)
            {
                AccountMoneyType = true;
            }
        }

        private THBankAccount _thBankAccount;
        public THBankAccount ThBankAccount
        {
            get
            {
                if (_thBankAccount == null)
                {
                    _thBankAccount = new BankAccountClient();
                }
                return _thBankAccount;
            }
            set
            {
                _thBankAccount = value;
                RaisePropertyChanged("ThBankAccount");
            }
        }
        public string Code
        {
            get;
            set;
        }
        private bool _accountMoneyType;
        /// <summary>
        /// Setting either type flag to true sets the other to false, but setting one to false
        /// leaves the other alone, so both can be false at once. For example, AccountMoneyType =
        /// true runs the AccountType setter with false, which stops there, so there is no loop.
        /// </summary>
        public bool AccountMoneyType
        {
            get
            {
                return _accountMoneyType;
            }
            set
            {
                _accountMoneyType = value;
                RaisePropertyChanged("AccountMoneyType");

                if (AccountMoneyType)
                {
                    AccountType = false;
                }
            }
        }
        /// <summary>
        /// Starts as true, so a new account defaults to the bank type.
        /// </summary>
        private bool _accountType = true;
        public bool AccountType
        {
            get
            {
                return _accountType;
            }
            set
            {
                _accountType = value;
                RaisePropertyChanged("AccountType");

                if (AccountType)
                {
                    AccountMoneyType = false;
                }
            }
        }
        private float _price;
        public float Price
        {
            get
            {
                return _price;
            }
            set
            {
                _price = value;
                RaisePropertyChanged("Price");
            }
        }
        private string _errorTip;
        public string ErrorTip
        {
            get
            {
                return _errorTip;
            }
            set
            {
                _errorTip = value;
                RaisePropertyChanged("ErrorTip");
            }
        }

        /// <summary>
        /// Forwards per-column validation to the bound account's IDataErrorInfo indexer.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                string error = null;
                error = (ThBankAccount as IDataErrorInfo)[columnName];
                return error;
            }
        }
        public DelegateCommand SaveCommand
        {
            get
            { return new DelegateCommand(ExecSave, CanExec); }
        }

        /// <summary>
        /// The checks run in order: the account name is always required, while the bank and account
        /// number are required only for the bank type. The first failure shows a message and stops
        /// the save.
        /// </summary>
        private void ExecSave()
        {
            if (string.IsNullOrWhiteSpace(ThBankAccount._account_name))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "银行账户名不能为空！" });
                return;
            }
            if (AccountType == true && string.IsNullOrWhiteSpace(ThBankAccount._bank))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "开户行不能为空！" });
                return;
            }
            if (AccountType == true && string.IsNullOrWhiteSpace(ThBankAccount._account_no))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "银行账户账号不能为空！" });
                return;
            }
            // An account that already has a bank code keeps it; otherwise a new serial is taken
            // from the ZHH sequence. The same Code then becomes the account's bank code and both
            // key fields of the unit account.
            Code = string.IsNullOrWhiteSpace(ThBankAccount._bank_code) ? WareHouseConnect.GetSerialNo(Constants.ZHH) : ThBankAccount._bank_code;
            // A new account, one with no bank code yet, is saved with _state 1; an existing
            // account keeps its current state.
            THBankAccount thbank = new THBankAccount()
                                {
                                   
                                    _id =ThBankAccount._id ,
                                    _bank = ThBankAccount._bank,
                                    _account_no = ThBankAccount._account_no,
                                    _account_name = ThBankAccount._account_name,
                                    _remark = ThBankAccount._remark,
                                    _state = string.IsNullOrWhiteSpace(ThBankAccount._bank_code) ? 1 : ThBankAccount._state,
                                    _bank_code=Code
                                };
            // The unit account carries the entered Price and business type "0", and uses Code as
            // both its code and its supplier code.
            TWUnitAccount unitAccount = new TWUnitAccount()
                               {
                                   _code=Code,
                                   _price = Price,
                                   _supplier_code=Code,
                                   _business_type="0"
                               };
            // For a cash account, the bank and account number are blanked so that typed values are
            // not stored. When neither flag is true, _is_cash_account keeps the new object's
            // default.
            if (AccountMoneyType == true)
            {
                thbank._account_no = "";
                thbank._bank = "";
                thbank._is_cash_account = 1;
            }
            else if (AccountType == true)
            {
                thbank._is_cash_account = 0;
            }
            // The status string "1" means saved, "0" means failed and "2" means the account
            // already exists. Any other value changes nothing on screen.
            string sta = WareHouseConnect.UpdateAndSaveHBankAccount(thbank, unitAccount);
            if (sta == "1")
            {
                ErrorTip = "";
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = Constants.SUCCESS });
                // On success the view is notified first, and then "Close" is sent to
                // AddBankAccount recipients so the dialog shuts.
                OnNotfityViewEvent(null);
                Messenger.Default.Send<string, AddBankAccount>("Close");
            }
            else if (sta == "0")
            {
                ErrorTip = "保存失败";
            }
            else if (sta == "2")
            {
                ErrorTip = "已存在";
            }

        }

        private bool CanExec()
        {
            return true;
        }
    }
}
