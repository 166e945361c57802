/*
 * Shows a dialog over the main window for charging an account another way, with an OtherVM as its
 * data context and a separate CollectionVM built from the same arguments. The check, deposit and
 * custom radio handlers each set the amount on the OtherVM's account entry to the selected
 * balance, floored at zero. A member chosen in the customer picker goes to the CollectionVM, not
 * to the OtherVM. OK passes the constructor flag to SaveHandle and closes the window only on
 * success.
 */
using System;
using Telerik.Windows.Controls;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Reception.ViewModel;
using Model.UserModels;
using Common.Control;

namespace Reception.AccountsProcessView
{
    /// <summary>
    /// OtherWindow.xaml 的交互逻辑
    /// </summary>
    public partial class OtherWindow : RadWindow
    {
        OtherVM _vm;
        CollectionVM _vms;
        GuestState guestState;
        public OtherWindow(Model.UserModels.AccountsOrder accountsorder, Model.HotelService.THAccounts addHAccounts, System.Collections.ObjectModel.ObservableCollection<Model.HotelModels.Accounts> accountslist, string Flag)
        {
            flag=Flag;
            InitializeComponent();
            this.Owner = Application.Current.MainWindow;
            // Both view models receive the same order, account entry and list objects. Only _vm is
            // bound as the data context, while member selection goes to _vms.
            _vms = new CollectionVM(accountsorder, addHAccounts, accountslist);
            _vm = new OtherVM(accountsorder, addHAccounts, accountslist);
            // The integral-failure control is shown only when SetThirdMember returns true.
            if(!ThirdMember.SetThirdMember())
            {
                IsIntegrafailure.Visibility = Visibility.Collapsed;
            }
            else
            {
                IsIntegrafailure.Visibility = Visibility.Visible;
            }
            this.DataContext = _vm;
        }
        string flag = "";
        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            // The button stays disabled during the save and is enabled again only when the save
            // fails.
            BtnOk.IsEnabled = false;
            if (_vm.SaveHandle(flag))
            {
                this.Close();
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



        private void check_Checked(object sender, RoutedEventArgs e)
        {
            // A selected balance of 300 gives an amount of 300, and a negative balance gives 0.
            _vm.AddHAccounts._money = _vm.AccountsOrders.SelectedAccountsBlance > 0 ? _vm.AccountsOrders.SelectedAccountsBlance : 0;//全额挂账
        }

        private void securities_Checked(object sender, RoutedEventArgs e)
        {
            _vm.AddHAccounts._money = _vm.AccountsOrders.SelectedAccountsBlance > 0 ? _vm.AccountsOrders.SelectedAccountsBlance : 0;//保证金挂账
        }

        private void custom_Checked(object sender, RoutedEventArgs e)
        {
            _vm.AddHAccounts._money = _vm.AccountsOrders.SelectedAccountsBlance > 0 ? _vm.AccountsOrders.SelectedAccountsBlance : 0;//自定义
        }
        private void Integrafailure_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void SelectMember_Click(object sender, RoutedEventArgs e)
        {
            // State 4 with single selection configures the shared picker for members.
            GuestState guestState = new GuestState();
            guestState.State = 4;
            guestState.SelectionMode = System.Windows.Controls.SelectionMode.Single;
            guestState.StateList.Add(4);
            Common.CommonView.SelectCustomer selectVm = new Common.CommonView.SelectCustomer(guestState);
            selectVm.Owner = Application.Current.MainWindow;
            selectVm.ShowDialog();
            if (selectVm != null)
            {
                if (selectVm._Customer != null)
                {
                    foreach (Model.UserModels.CheckInCustomer customer in selectVm._Customer)
                    {
                        // Each returned customer is assigned in turn, so the last one is kept.
                        // ChangedCust is then called even if nothing was picked.
                        _vms.SelectCustomer = customer;
                    }
                }
                _vms.ChangedCust();
            }

        }
        private void selectVm_ReturnSelect(object sender, EventArgs e)
        {
            CheckIn.ChildWindow.SelectKY order = sender as CheckIn.ChildWindow.SelectKY;
            _vms.SelectCustomer = (order.DataContext as CheckIn.ViewModel.SelectKyViewMode).SelectCustomer;
            _vms.ChangedCust();
        }
    }
}
