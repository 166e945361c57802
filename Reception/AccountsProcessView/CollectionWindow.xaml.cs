/*
 * Takes a payment against an accounts order in a modal dialog. The constructor builds a
 * CollectionVM from the order, the new account entry and the account list, and binds it as
 * DataContext. The buttons and payment-type choices then edit that view model. Picking a guest
 * sets the view model's SelectCustomer and calls ChangedCust. OK passes the stored flag to
 * SaveHandle, which fills Result before the window closes.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Common.CommonView;
using Model.UserModels;
using Model.HotelService;
using Model.HotelModels;
using Reception.ViewModel;
using Telerik.Windows.Controls;
using CheckIn.ChildWindow;
using CheckIn.ViewModel;

namespace Reception.AccountsProcessView
{
    /// <summary>
    /// Interaction logic for CollectionWindow.xaml
    /// </summary>
    public partial class CollectionWindow : RadWindow
    {
        private CollectionVM _vm;
        private GuestState guestState;
        /// <summary>
        /// Public so the caller can read it after the dialog closes; SaveHandle writes it through a
        /// ref parameter.
        /// </summary>
        public String Result = string.Empty;
        /// <summary>
        /// Set in the constructor and passed unchanged to SaveHandle when OK is clicked.
        /// </summary>
        private string flag = "";

        public CollectionWindow(AccountsOrder accountsorder, THAccounts addHAccounts, ObservableCollection<Accounts> accountslist,string Flag)
        {
            flag = Flag;
            InitializeComponent();
            Owner = System.Windows.Application.Current.MainWindow;//设置父窗体
            _vm = new CollectionVM(accountsorder, addHAccounts, accountslist);
            DataContext = _vm;
        }

        /// <summary>
        /// Opens a single-selection guest search limited to state 4 and waits until it closes.
        /// </summary>
        private void SelectMember_Click(object sender, RoutedEventArgs e)
        {
            ///检索宾客
            SelectCustomer selectWin = new SelectCustomer(
                    new GuestState
                    {
                        State = 4,
                        SelectionMode = System.Windows.Controls.SelectionMode.Single,
                        StateList = { 4 },
                                             
                    });
            selectWin.Owner = System.Windows.Application.Current.MainWindow;
            selectWin.ShowDialog();
            if (selectWin != null)
            {
                if (selectWin._Customer != null)
                {
                    // Assigns each returned customer in turn, so if several come back, the last
                    // one stays selected.
                    foreach (CheckInCustomer v_CheckInCustomer in selectWin._Customer)
                    {
                        _vm.SelectCustomer = v_CheckInCustomer;
                    }
                }
                // Runs even when nothing was picked, so the view model refreshes with whatever
                // SelectCustomer it already holds.
                _vm.ChangedCust();
            }
        }
        /// <summary>
        /// 会员查询选择后事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void selectVm_ReturnSelect(object sender, EventArgs e)
        {
            // Takes the choice from the SelectKY dialog's view model, so sender must be a SelectKY
            // whose DataContext is a SelectKyViewMode.
            _vm.SelectCustomer = ((sender as SelectKY).DataContext as SelectKyViewMode).SelectCustomer;

            _vm.ChangedCust();
        }
        /// <summary>
        /// 确定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            // Stays disabled while saving so a second click cannot submit twice, and is turned
            // back on only if SaveHandle returns false.
            BtnOk.IsEnabled = false;
            if (_vm.SaveHandle(flag, ref Result))
            {
                Close();
            }
            else
            {
                BtnOk.IsEnabled = true;
            }
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void cash_Checked(object sender, RoutedEventArgs e)
        {
            // Pre-fills the amount with the selected balance when it is positive and uses 0 for a
            // null, zero or negative balance, so 150 gives 150 and -20 gives 0.
            _vm.AddHAccounts._money = _vm.AccountsOrders.SelectedAccountsBlance > 0 &&
                                      _vm.AccountsOrders.SelectedAccountsBlance.HasValue
                                          ? _vm.AccountsOrders.SelectedAccountsBlance
                                          : 0;
        }

        private void bank_Checked(object sender, RoutedEventArgs e)
        {
            // Uses the same default amount as the cash choice.
            _vm.AddHAccounts._money = (_vm.AccountsOrders.SelectedAccountsBlance > 0 &&
                                      _vm.AccountsOrders.SelectedAccountsBlance.HasValue
                                          ? _vm.AccountsOrders.SelectedAccountsBlance
                                          : 0);
        }

        private void member_Checked(object sender, RoutedEventArgs e)
        {
            // Uses the same default amount again for member payment.
            _vm.AddHAccounts._money = (_vm.AccountsOrders.SelectedAccountsBlance > 0 &&
                                      _vm.AccountsOrders.SelectedAccountsBlance.HasValue
                                          ? _vm.AccountsOrders.SelectedAccountsBlance
                                          : 0);
        }
    }
}
