/*
 * Shows the charge-to-account dialog over the main window, with a GuaVM built from the order, the
 * account entry and the account list as its data context. Three radio handlers pick the target
 * kind: each clears the other two names, clears the account number if the chosen kind has no name
 * yet, and sets the amount to the selected balance, floored at zero. The unit and intermediary
 * buttons open a modal customer picker, and the order button opens an order picker whose
 * ReturnSelect event passes its choice back. The flag from the constructor goes to SaveHandle on
 * OK, and a successful save broadcasts a refresh message before the window closes.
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
    /// GuaWindow.xaml 的交互逻辑
    /// </summary>
    public partial class GuaWindow : RadWindow
    {
        GuaVM _vm;
        GuestState guestState;
        public GuaWindow(Model.UserModels.AccountsOrder accountsorder, Model.HotelService.THAccounts addHAccounts, System.Collections.ObjectModel.ObservableCollection<Model.HotelModels.Accounts> accountslist,
            string Flag)
        {
            // The flag is stored unchanged here and only read when OK is pressed.
            flag=Flag;
            InitializeComponent();
            this.Owner = Application.Current.MainWindow;
            _vm = new GuaVM(accountsorder, addHAccounts, accountslist);
            this.DataContext = _vm;
        }
        string flag = "";

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            // The button is disabled while SaveHandle runs so a second click cannot start another
            // save. It is enabled again only when the save fails.
            BtnOk.IsEnabled = false;
            if (_vm.SaveHandle(flag))
            {
                // The message is sent on MVVM Light's default messenger with the token "Gua", so
                // only recipients registered for that token receive it.
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<GalaSoft.MvvmLight.Messaging.NotificationMessage>(new GalaSoft.MvvmLight.Messaging.NotificationMessage("刷新账务"), "Gua");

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

        private void SelectUnit_Click(object sender, RoutedEventArgs e)
        {
            // State 2 with one entry in StateList and single selection configures the picker for
            // this kind of customer. ShowDialog blocks until the picker closes, so _Customer is
            // read only after the choice is final.
            GuestState guestState = new GuestState();
            guestState.State = 2;
            guestState.IsGz = true;
            guestState.SelectionMode = System.Windows.Controls.SelectionMode.Single;
            guestState.StateList.Add(2);
            Common.CommonView.SelectCustomer selectVm = new Common.CommonView.SelectCustomer(guestState);
            selectVm.Owner = Application.Current.MainWindow;
            selectVm.ShowDialog();
            if (selectVm != null)
            {
                if (selectVm._Customer != null)
                {
                    foreach (Model.UserModels.CheckInCustomer customer in selectVm._Customer)
                    {
                        // Each returned customer is assigned in turn, so when more than one comes
                        // back the last one is kept.
                        _vm.SelectCustomer = customer;
                    }
                }
                // Changed runs even when no customer was chosen.
                _vm.Changed();
            }
        }
        private void selectVm_ReturnSelect(object sender, EventArgs e)
        {
            CheckIn.ChildWindow.SelectKY order = sender as CheckIn.ChildWindow.SelectKY;
            _vm.SelectCustomer = (order.DataContext as CheckIn.ViewModel.SelectKyViewMode).SelectCustomer;
            _vm.Changed();
        }
        private void selectVm_ReturnSelect_order(object sender, EventArgs e)
        {
            CheckIn.ChildWindow.SelectOrder order = sender as CheckIn.ChildWindow.SelectOrder;
            _vm.SelectCustomer = (order.DataContext as CheckIn.ViewModel.SelectOrderModel).SelectCustomer;
            _vm.Changed();
        }

        private void SelectMedi_Click(object sender, RoutedEventArgs e)
        {
            // State 3 configures the same picker for intermediary customers.
            GuestState guestState = new GuestState();
            guestState.State = 3;
            guestState.IsGz = true;
            guestState.SelectionMode = System.Windows.Controls.SelectionMode.Single;
            guestState.StateList.Add(3);
            Common.CommonView.SelectCustomer selectVm = new Common.CommonView.SelectCustomer(guestState);
            selectVm.Owner = Application.Current.MainWindow;
            selectVm.ShowDialog();
            if (selectVm != null)
            {
                if (selectVm._Customer != null)
                {
                    foreach (Model.UserModels.CheckInCustomer customer in selectVm._Customer)
                    {
                        _vm.SelectCustomer = customer;
                    }
                }
                _vm.Changed();
            }
        }

        private void SelectOrder_Click(object sender, RoutedEventArgs e)
        {
            guestState = new GuestState();
            guestState.State = 3;
            CheckIn.ChildWindow.SelectOrder selectVm = new CheckIn.ChildWindow.SelectOrder();
            // The handler must be attached before ShowDialog, because the picker raises
            // ReturnSelect while the modal dialog is still open.
            selectVm.ReturnSelect += new EventHandler(selectVm_ReturnSelect_order);
            selectVm.ShowDialog();
        }
        private void init_Checked(object sender, RoutedEventArgs e)
        {
            // The account number is cleared only when no unit name is set, so a number picked for
            // another kind is not carried over. The amount then becomes the selected balance when
            // positive, else 0: a balance of 150 gives 150, and -20 gives 0.
            if (string.IsNullOrWhiteSpace(_vm.Unitname))
            {
                _vm.AddHAccounts._custom_acc_no = null;
            }
            _vm.Mediname = null;
            _vm.Roomname = null;
            //全额挂账
            _vm.AddHAccounts._money = _vm.AccountsOrders.SelectedAccountsBlance > 0 ? _vm.AccountsOrders.SelectedAccountsBlance : 0;
        }

   
     
        private void medi_Checked(object sender, RoutedEventArgs e)
        {
            // Clearing the unit and room names first leaves only the intermediary as the target.
            _vm.Unitname=null;
            _vm.Roomname=null;
            if(string.IsNullOrWhiteSpace(_vm.Mediname))
            {
                _vm.AddHAccounts._custom_acc_no=null;
            }
        //挂账中介
            _vm.AddHAccounts._money = _vm.AccountsOrders.SelectedAccountsBlance > 0 ? _vm.AccountsOrders.SelectedAccountsBlance : 0;
        }

        private void paid_Checked(object sender, RoutedEventArgs e)
        {
            // This follows the same pattern as the other two handlers, with the room name as the
            // one kept.
            if(string.IsNullOrWhiteSpace(_vm.Roomname))
            {
                _vm.AddHAccounts._custom_acc_no=null;
            }
            _vm.Unitname=null;
            _vm.Mediname=null;
            //挂账散客
            _vm.AddHAccounts._money = _vm.AccountsOrders.SelectedAccountsBlance > 0 ? _vm.AccountsOrders.SelectedAccountsBlance : 0;
        }
    }
}
