/*
 * Backs a payment dialog that records an amount paid to a supplier from a chosen bank account. The
 * constructor loads suppliers and bank accounts, each with a placeholder entry at index 0 that is
 * preselected. ExecSave validates the supplier and the amount, sends a new unit-account record to
 * the warehouse service and, on success, closes the window through the messenger; CloseCommand
 * closes it without saving.
 */
using Common;
using Common.Event;
using Common.ViewModelBase;
using DepotManagement.ChildWindow;
using GalaSoft.MvvmLight.Messaging;
using Model.HotelService;
using Microsoft.Practices.Prism.Commands;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Model;

namespace DepotManagement.ViewModels
{
    /// <summary>
    /// 付款
    /// </summary>
    public class PaymentViewModel : BaseViewModel
    {
        public PaymentViewModel()
        {
            this.GetWareHouse();
            this.GetAccount();
        }
        private ObservableCollection<THBankAccount> _twBank;
        private ObservableCollection<Model.WWarehouseService.TWSupplier> _SupplierList = new ObservableCollection<Model.WWarehouseService.TWSupplier>();
        private Model.WWarehouseService.TWSupplier _SelectedSupplier = new WSupplier();
        private string _errorTip;
        void GetWareHouse()
        {
            // Lists suppliers and inserts a "全部" entry with no supplier code at the top; it is
            // selected first, so ExecSave rejects the save until a real supplier is chosen.
            var wSuppliers = WareHouseConnect.SearchWSupplier(new Model.WWarehouseService.TWSupplier(), "0");
            wSuppliers.Insert(0, new Model.WWarehouseService.TWSupplier() {_supplier_title = "全部"});
            SelectedSupplier = wSuppliers[0];
            SupplierList = wSuppliers;
        }
        public ObservableCollection<THBankAccount> TwBank
        {
            get
            {
                if (this._twBank == null)
                {
                    this._twBank = new ObservableCollection<THBankAccount>();
                }
                return this._twBank;
            }
            set
            {
                this._twBank = value;
                this.RaisePropertyChanged("TwBank");
            }
        }
        public ObservableCollection<Model.WWarehouseService.TWSupplier> SupplierList
        {
            get { return _SupplierList; }
            set
            {
                _SupplierList = value;
                this.RaisePropertyChanged("SupplierList");
            }
        }
        public Model.WWarehouseService.TWSupplier SelectedSupplier
        {
            get { return _SelectedSupplier; }
            set
            {
                _SelectedSupplier = value;
                this.RaisePropertyChanged("SelectedSupplier");
            }
        }
        public string ErrorTip
        {
            get { return _errorTip; }
            set
            {
                _errorTip = value;
                this.RaisePropertyChanged("ErrorTip");
            }
        }
        private Model.WWarehouseService.TWUnitAccount wunitaccount;
        public Model.WWarehouseService.TWUnitAccount WUnitAccount
        {

            get
            {
                // Lazily creates the bound record on first read, so the amount field always has an
                // object to edit; ExecSave reads only its _price.
                return wunitaccount ?? (this.wunitaccount = new Model.WWarehouseService.TWUnitAccount());
            }
            set
            {
                this.wunitaccount = value;
                this.RaisePropertyChanged("WUnitAccount");
            }
        }
        public DelegateCommand SaveCommand
        {
            get
            {
                return new DelegateCommand(this.ExecSave,
                    this.CanExecsave);
            }
        }

        bool CanExecsave()
        {
            return true;
        }

        void ExecSave()
        {
            // Checks run in order: a supplier with no code, such as the placeholder, then a
            // missing amount, then a negative one; zero passes.
            if (SelectedSupplier._supplier_code==null)
            {
                this.ErrorTip = "请选择供应商！";
                return;
            }
            if (WUnitAccount._price == null)
            {
                this.ErrorTip = "金额不能为空！";
                return;
            }
            if (WUnitAccount._price<0&&WUnitAccount._price!=null)
            {
                this.ErrorTip = "金额不能为负！";
                return;
            }

            // A fresh record is sent rather than WUnitAccount itself, carrying the supplier code,
            // the amount, business type "4" and the selected bank account's code.
            var bol =
                WareHouseConnect.SaveUnitAccount(new Model.WWarehouseService.TWUnitAccount()
                {
                    _supplier_code = SelectedSupplier._supplier_code,
                    _price = WUnitAccount._price,
                    _business_type = "4",
                    _bank_code = SelectTwBank._bank_code,
                });
            if (bol)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = Constants.SUCCESS });
                    // Only the success path closes the window; on failure it stays open with the
                    // error shown.
                    Messenger.Default.Send<string, PaymentWindow>("Close");
            }
            else
            {
                ErrorTip = "!保存失败";
            }
           
        }

        public ICommand CloseCommand
        {
            get { return new DelegateCommand(this.close);}
        }

        public void close()
        {
            // Sends "Close" to PaymentWindow recipients through the MVVM Light messenger, the same
            // signal a successful save uses.
            Messenger.Default.Send<string, PaymentWindow>("Close");
        }

        public void GetAccount()
        {
            // Loads bank accounts and puts a "请选择" placeholder first, selecting it so the combo
            // starts on that prompt.
            var tHBankAccounts = WareHouseConnect.SearchHBankAccount(new THBankAccount(), "1") ;
            tHBankAccounts.Insert(0,new Model.HotelService.THBankAccount(){_account_name = "请选择"});
            SelectTwBank=tHBankAccounts[0];
            TwBank = tHBankAccounts;

        }

        private THBankAccount _selectTwBank;
        public THBankAccount SelectTwBank
        {
            get
            {
                // Never returns null: a blank account is created on first read, so ExecSave can
                // read _bank_code even before the list loads.
                return _selectTwBank ?? (_selectTwBank = new THBankAccount());
            }
            set
            {
                this._selectTwBank = value;
                this.RaisePropertyChanged("SelectTwBank");
            }
        }
    }
}
