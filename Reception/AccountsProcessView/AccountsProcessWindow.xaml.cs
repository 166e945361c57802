/*
 * Account processing window. It builds an AccountsProcessVm from the room-state model and enables
 * buttons by the user's role permissions; mode 0 stops before any permission check. Each account
 * button runs Process. Process copies the selected order and its balance into the shared
 * Accountsorder, opens a child window modally, and reads flags that the child sets on that same
 * object. IsOut closes this window, and IsVerifyPassword reloads the view model. Check-out is the
 * exception: the view model sends a close message, handled in the constructor, which closes the
 * window and disposes the view model.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Common;
using Common.Event;
using Common.Utils;
using GalaSoft.MvvmLight.Messaging;
using Model;
using Model.HotelModels;
using Model.HotelService;
using Model.UserModels;
using Reception.ViewModel;
using Telerik.Windows.Controls;

namespace Reception.AccountsProcessView
{
    /// <summary>
    /// 账务处理（普通订单）。mode：1 账务处理，0 只看账单（房态服务面板“账单”）
    /// </summary>
    public partial class AccountsProcessWindow : RadWindow
    {
        private AccountsProcessVm _vm;
        private readonly int _mode;
        /// <summary>
        /// Taken from the view model on each SetAccountsorder and passed to the settlement child
        /// windows.
        /// </summary>
        public THAccounts addHAccounts;
        /// <summary>
        /// Replaced on each SetAccountsorder. Child windows get this instance and report back
        /// through IsOut and IsVerifyPassword on it.
        /// </summary>
        public AccountsOrder Accountsorder = new AccountsOrder();

        public AccountsProcessWindow(RoomMaxStateModel maxModel, int mode)
        {
            InitializeComponent();
            _mode = mode;
            // The close message closes the window and then clears the view model's loaded data.
            Messenger.Default.Register<NotificationMessage>(this, nm =>
            {
                if (nm.Notification.Equals("关闭AccountsProcessWindow窗口"))
                {
                    Close();
                    _vm.Dispose();
                }
            });
            Owner = Application.Current.MainWindow;
            _vm = new AccountsProcessVm(maxModel);
            DataContext = _vm;
            // Read-only mode disables the op element and returns early, so none of the permission
            // checks below run.
            if (_mode == 0)
            {
                op.IsEnabled = false;
                return;
            }
            // 按钮权限
            BtnPayDeposit.IsEnabled = User.VerifyRolePerm(Constants.TSQX0024);
            BtnMinibars.IsEnabled = User.VerifyRolePerm(Constants.TSQX0018);
            BtnRoomCharge.IsEnabled = User.VerifyRolePerm(Constants.TSQX0025);
            BtnCollection.IsEnabled = User.VerifyRolePerm(Constants.TSQX0026);
            BtnRefund.IsEnabled = User.VerifyRolePerm(Constants.TSQX0027);
            BtnGua.IsEnabled = User.VerifyRolePerm(Constants.TSQX0028);
            BtnGoInvoic.IsEnabled = User.VerifyRolePerm(Constants.TSQX0029);
            BtnOut.IsEnabled = User.VerifyRolePerm(Constants.TSQX0010);
        }

        private void DataGrid_SelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            // Only the first newly selected item counts, and a pure deselection does nothing.
            var order = e.AddedItems.Count > 0 ? e.AddedItems.First() as AccountsOrder : null;
            if (order == null) return;
            // The selection is a team when it is the team total account, or "全部订单" with GroupMark
            // "2". This only changes the check-out button's caption.
            bool team = order._name == "团队总账务" || (order._name == "全部订单" && order.GroupMark == "2");
            BtnOut.Content = team ? "退团" : "退房";
            _vm.QueryBySelectOrder(order);
        }

        /// <summary>当前选中订单（团队“全部订单”取第一张订单号）与所选账目余额</summary>
        private void SetAccountsorder()
        {
            // Rebuilds Accountsorder from the current selection before any child window opens, so
            // the child window sees fresh data.
            addHAccounts = _vm.AddHAccounts;
            var first = _vm.AccountsOrdersList.FirstOrDefault();
            // For a group marked "1" viewed as "全部订单", the first list entry is copied into a new
            // object, so the list item itself is not changed.
            if (first != null && first.GroupMark == "1" && _vm.AccountsOrders._name == "全部订单")
            {
                Accountsorder = new AccountsOrder();
                DeepCopyHelper.CopyPropertiesValue(first, Accountsorder);
                // If the copied entry has no order number, the second entry's number is used. For
                // example, a list of [summary without a number, order A, …] gives A.
                if (Accountsorder._order_no == null && _vm.AccountsOrdersList.Count > 1)
                {
                    Accountsorder._order_no = _vm.AccountsOrdersList[1]._order_no;
                }
            }
            else
            {
                Accountsorder = _vm.AccountsOrders;
            }
            // Stores the balance (Ye) of the account items currently selected in the grid.
            Accountsorder.SelectedAccountsBlance = _vm.GetSelectedAccountsBalance(_vm.SelectedAccountsItems.ToList()).Ye;
        }

        /// <summary>打开账务子窗口，保存后刷新</summary>
        private void Process(Func<RadWindow> create)
        {
            // This must run before create(), because the factory lambdas read the Accountsorder
            // field when they run and so get the object built here.
            SetAccountsorder();
            create().ShowDialog();
            // IsOut is checked first: the window closes without a refresh.
            if (Accountsorder.IsOut)
            {
                Close();
                return;
            }
            if (Accountsorder.IsVerifyPassword)
            {
                _vm.Refresh();
            }
        }

        private void BtnPayDeposit_Click(object sender, RoutedEventArgs e)
        {
            Process(() => new PayDepositWindow(Accountsorder, new ObservableCollection<Accounts>(), ""));
        }

        private void BtnMinibars_Click(object sender, RoutedEventArgs e)
        {
            Process(() => new MinibarsWindow(Accountsorder, new ObservableCollection<Accounts>(), ""));
        }

        private void BtnRoomCharge_Click(object sender, RoutedEventArgs e)
        {
            Process(() =>
            {
                // 团队总账务不计房价
                if (_vm.AccountsOrders._name == "团队总账务") Accountsorder._price = 0;
                // The room price, zero for the team total account, goes to the room charge window
                // through PayDeposit.
                Accountsorder.PayDeposit = Accountsorder._price;
                return new RoomChargeWindow(Accountsorder, new ObservableCollection<Accounts>(), "");
            });
        }

        private void BtnCollection_Click(object sender, RoutedEventArgs e)
        {
            Process(() => new CollectionWindow(Accountsorder, addHAccounts, new ObservableCollection<Accounts>(), ""));
        }

        private void BtnRefund_Click(object sender, RoutedEventArgs e)
        {
            Process(() => new RefundWindow(Accountsorder, addHAccounts, new ObservableCollection<Accounts>(), ""));
        }

        private void BtnGua_Click(object sender, RoutedEventArgs e)
        {
            Process(() => new GuaWindow(Accountsorder, addHAccounts, new ObservableCollection<Accounts>(), ""));
        }

        private void BtnRich_Click(object sender, RoutedEventArgs e)
        {
            // Offset is checked by authority at click time, not by button enabling.
            if (!User.VerifyAuthority(Constants.TSQX0013)) return;
            var accounts = _vm.SelectAccounts;
            // The target must be a selected account with a business type.
            if (accounts == null || accounts._business_type == null)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "请先选择被冲调账务" });
                return;
            }
            // Accounts with _acc_attr "4" or "0", and accounts without an _id, are refused.
            if (accounts._acc_attr == "4" || accounts._acc_attr == "0" || accounts._id == null)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "该数据不能冲调" });
                return;
            }
            Process(() => new RichWindow(Accountsorder, addHAccounts, accounts, new ObservableCollection<Accounts>(), ""));
        }

        private void BtnFree_Click(object sender, RoutedEventArgs e)
        {
            if (!User.VerifyAuthority(Constants.TSQX0020)) return;
            Process(() => new FreeWindow(Accountsorder, addHAccounts, new ObservableCollection<Accounts>(), ""));
        }

        private void BtnOther_Click(object sender, RoutedEventArgs e)
        {
            Process(() => new OtherWindow(Accountsorder, addHAccounts, new ObservableCollection<Accounts>(), ""));
        }

        /// <summary>转入住</summary>
        private void BtnGoInvoic_Click(object sender, RoutedEventArgs e)
        {
            // Does not use Process: it passes a new empty THAccounts and the room-state model, and
            // closes this window on IsVerifyPassword instead of refreshing.
            SetAccountsorder();
            var window = new GoInvoicWindow(Accountsorder, new THAccounts(), _vm.MaxStateModel);
            window.ShowDialog();
            if (Accountsorder.IsVerifyPassword) Close();
        }

        /// <summary>退房/退团：成功后由视图模型发送关闭消息</summary>
        private void BtnOut_Click(object sender, RoutedEventArgs e)
        {
            if (!User.VerifyAuthority(Constants.TSQX0010)) return;
            // SaveOut itself does not close this window; the close comes from the messenger
            // handler.
            _vm.SaveOut();
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
