/*
 * Backs a supplier payment window. On construction it fills SupplierList with suppliers (flag "0")
 * headed by a "全部" entry, and TwBank with bank accounts (flag "1") headed by a "请选择" entry, and
 * selects each placeholder. SaveCommand checks that a real supplier and an amount are set. It then
 * sends a new unit-account record built from the selected supplier, the entered price and the
 * selected account. On success it shows the shared success message and sends "Close" to
 * RefundWindow through the MVVM Light messenger; a failed check or a failed save puts its reason
 * in ErrorTip.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using Microsoft.Practices.Prism.Commands;
using Common.Event;
using GalaSoft.MvvmLight.Messaging;
using Model.HotelService;
using Model.WWarehouseService;

using Common.ViewModelBase;
using System.Windows.Controls;
using Model;

namespace DepotManagement.ViewModels
{
    public class RefundViewModel : BaseViewModel
    {
        public RefundViewModel()
        {
            GetWareHouse();
            GetAccount();
        }

        #region 获取数据
        private void GetWareHouse()
        {
            // Loads suppliers. The placeholder inserted at index 0 has no supplier code, which is
            // how ExecSave tells that no real supplier was chosen.
            ObservableCollection<TWSupplier> list =
                WareHouseConnect.SearchWSupplier(new TWSupplier(), "0");
            list.Insert(0, new TWSupplier { _supplier_title = "全部" });
            SelectedSupplier = list[0];
            SupplierList = list;
        }
        #endregion

        #region 属性
        private ObservableCollection<THBankAccount> _twBank;
        /// <summary>
        /// 银行账号
        /// </summary>
        public ObservableCollection<THBankAccount> TwBank
        {
            get
            {
                // Created lazily, so reads return an empty collection rather than null until
                // GetAccount assigns the real list.
                if (null == _twBank)
                {
                    _twBank = new System.Collections.ObjectModel.ObservableCollection<THBankAccount>();
                }
                return _twBank;
            }
            set
            {
                _twBank = value;
                this.RaisePropertyChanged("TwBank");
            }

        }

        private ObservableCollection<TWSupplier> _SupplierList = new ObservableCollection<TWSupplier>();

        public ObservableCollection<TWSupplier> SupplierList
        {
            get { return _SupplierList; }
            set
            {
                _SupplierList = value;
                this.RaisePropertyChanged("SupplierList");
            }
        }

        /// <summary>
        /// Start value only; GetWareHouse replaces it with the placeholder entry during
        /// construction.
        /// </summary>
        private TWSupplier _SelectedSupplier = new WSupplier();

        public TWSupplier SelectedSupplier
        {
            get { return _SelectedSupplier; }
            set
            {
                _SelectedSupplier = value;
                this.RaisePropertyChanged("SelectedSupplier");
            }
        }

        private String _errorTip;
        /// <summary>
        /// 错误提示
        /// </summary>
        public String ErrorTip
        {
            get
            {
                return _errorTip;
            }
            set
            {
                _errorTip = value;
                this.RaisePropertyChanged("ErrorTip");
            }
        }

        private TWUnitAccount wunitaccount;
        public TWUnitAccount WUnitAccount
        {
            get
            {
                // Created lazily so the view can bind to its price before anything is entered.
                return wunitaccount ?? (wunitaccount = new TWUnitAccount());
            }
            set
            {
                wunitaccount = value;
                this.RaisePropertyChanged("WUnitAccount");
            }
        }

        /// <summary>
        /// 付款命令
        /// </summary>
        public DelegateCommand SaveCommand//此处不是小写的save
        {
            get
            {
                return new DelegateCommand(this.ExecSave, this.CanExecsave);
            }
        }

        private bool CanExecsave()
        {
            return true;
        }

        /// <summary>
        /// 付款执行
        /// </summary>
        private void ExecSave()
        {
            // The placeholder supplier carries no code, so leaving the selection on it stops the
            // save here.
            if (SelectedSupplier._supplier_code == null)
            {
                ErrorTip = "请选择供应商";
                return;
            }

            // A null price means no amount was entered; only null is checked, so a zero amount
            // passes.
            if (WUnitAccount._price == null)
            {
                ErrorTip = "金额不能为空！";
                return;
            }

            // A fresh record is sent rather than WUnitAccount itself, so only these four fields
            // reach the service, with business type "5".
            bool success = WareHouseConnect.SaveUnitAccount(new TWUnitAccount()
                                                                   {
                                                                       _supplier_code = SelectedSupplier._supplier_code,
                                                                       _price = WUnitAccount._price,
                                                                       _bank_code = SelectTwBank._bank_code,
                                                                       _business_type="5",
                                                                   });
           
            if (success)
            {
                CustomShowMessage.ShowMessageEventHandler handler = CustomShowMessage.ShowMessage;
                // Invokes the shared message handler with a null sender and the common success
                // text.
                handler(null, new EventHandlerArgs { Message = Common.Constants.SUCCESS });
                //成功后关闭窗口
                Messenger.Default.Send<string, DepotManagement.ChildWindow.RefundWindow>("Close");
            }
            else
            {
                ErrorTip = "!保存失败";
            }
        }

        #region 关闭窗口
        /// <summary>
        /// 关闭窗口命令
        /// </summary>
        public ICommand CloseCommand
        {
            get
            {
                return new DelegateCommand(close);
            }
        }
        /// <summary>
        /// 关闭窗口
        /// </summary>
        public void close()
        {
            // The second type argument delivers the message only to registered recipients of type
            // RefundWindow.
            Messenger.Default.Send<string, DepotManagement.ChildWindow.RefundWindow>("Close");
        }
        #endregion
        #endregion


        /// <summary>
        /// 绑定银行账户与银行
        /// </summary>
        public void GetAccount()
        {
            var account =
            WareHouseConnect.SearchHBankAccount(new THBankAccount(), "1");
            account.Insert(0, new THBankAccount { _account_name = "请选择" });
            // Selects the placeholder account, so SelectTwBank holds an entry right after
            // construction.
            SelectTwBank = account[0];
            TwBank = account;
        }

        private THBankAccount _selectTwBank;

        public THBankAccount SelectTwBank
        {
            set
            {
                _selectTwBank = value;
                this.RaisePropertyChanged("SelectTwBank");
            }
            get
            {
                // Falls back to an empty account instead of null, so the _bank_code read in
                // ExecSave always has an object to read from.
                if (_selectTwBank == null)
                {
                    _selectTwBank = new THBankAccount();
                }
                return _selectTwBank;
            }
        }
    }
}
