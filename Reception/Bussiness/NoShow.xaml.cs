/*
 * Runs the no-show settlement dialog for a reservation model. The view model holds the account
 * statistics and a list of pending account entries, and the collection, refund and no-show room
 * charge windows receive both and open as modal dialogs. The entry selected in the grid can be
 * deleted through the view model. Confirming requires a balance of exactly zero before the view
 * model saves, and the window closes only when the save succeeds; otherwise the "账务未平" message is
 * shown.
 */
using Model.UserModels;
using System.Windows;
using System.Windows.Controls;
using Model;
using Reception.ViewModel;
using Model.HotelService;
using Telerik.Windows.Controls;
using Common.Event;
using Common;
using Model.HotelModels;

// ReSharper disable once CheckNamespace
namespace Reception.Bussiness
{
    /// <summary> NoShow</summary>
    public partial class NoShow : Telerik.Windows.Controls.RadWindow
    {
        /// <summary> 财务账号公用model</summary>
        public AccountsOrder Accountsorder;

        /// <summary> NoShowVM</summary>
        private NoShowVM _vm;

        /// <summary> 账务对象</summary>
        public THAccounts addHAccounts;

        /// <summary> 账户对象明细</summary>
        public Accounts accounts;

        /// <summary> 構造方法</summary>
        /// <param name="model"></param>
        public NoShow(DestineManagementBusModel model)
        {
            InitializeComponent();
            Owner = System.Windows.Application.Current.MainWindow;
            _vm = new NoShowVM(model);
            DataContext = _vm;
        }
        // ReSharper disable once InconsistentNaming

        /// <summary>
        /// NoShow
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            // Ye is nullable, so a missing balance is treated like a non-zero one and blocks the
            // save.
            if (_vm.Statistical.Ye != null && _vm.Statistical.Ye == 0)
            {
                if (_vm.SaveHandle(flag))
                {
                    Close();
                }
            }
            else
            {
                CustomShowMessage.ShowMessage?.Invoke(null, new EventHandlerArgs { Message = "账务未平" });
            }
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// 收款
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnCollection_Click(object sender, RoutedEventArgs e)
        {
            // The window gets this view model's Statistical object and AddAccountsList along with
            // a new, empty THAccounts; ShowDialog blocks until it closes.
            Reception.AccountsProcessView.CollectionWindow AccountsController = new AccountsProcessView.CollectionWindow(_vm.Statistical, new THAccounts(), _vm.AddAccountsList, "1");
            AccountsController.ShowDialog();
        }
        /// <summary>
        /// 退款
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnRefund_Click(object sender, RoutedEventArgs e)
        {
            Reception.AccountsProcessView.RefundWindow AccountsController = new AccountsProcessView.RefundWindow(_vm.Statistical, new THAccounts(), _vm.AddAccountsList, "1");
            AccountsController.ShowDialog();
        }
        private void BtnDelete_Click(object sender, RoutedEventArgs e)
        {
            if (_vm == null)
            {
                _vm = (DataContext as NoShowVM);
            }
            // Deletion acts on the DataGrid2 selection, not on the clicked row; with nothing
            // selected, or a selection that is not an Accounts, the click does nothing.
            var acc = DataGrid2.SelectedItem as Accounts;
            if (acc == null)
            {
                return;
            }
            if (_vm != null)
            {
                _vm.DeleteCommand(acc);
            }

        }

        private void BtnNoShowRoomCharge_Click(object sender, RoutedEventArgs e)
        {
            // Unlike the collection and refund windows, this window takes no THAccounts, only the
            // statistics and the entry list.
            Reception.AccountsProcessView.NoShowRoomChargeWindow AccountsController = new AccountsProcessView.NoShowRoomChargeWindow(_vm.Statistical, _vm.AddAccountsList, "1");
            AccountsController.ShowDialog();
        }

        private string flag = "";
    }
}
