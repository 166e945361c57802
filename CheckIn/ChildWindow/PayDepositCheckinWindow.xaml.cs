/*
 * Code-behind for a deposit payment window. The constructor passes an accounts order, its account
 * list and an optional prolong value to PayDepositCheckinVm. The Flag string is stored and handed
 * to OkClick when the user confirms. For IsAli or IsWXin payments, RadButton_Click checks the
 * deposit and enables the matching auth-code box, and Button_Click then hands the entered code to
 * the view model's AliOrWxinButton_Click. The window closes when an "AliOrWXinClose" string
 * message arrives. A customer is chosen either through the SelectCustomer dialog or through a
 * SelectKY ReturnSelect handler.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using Model.UserModels;
using CheckIn.ViewModel;
using Common.CommonView;
using Model.UserService;
using Model.HotelModels;
using Common.Event;
using GalaSoft.MvvmLight.Messaging;

namespace CheckIn.ChildWindow
{
    public partial class PayDepositCheckinWindow
    {
        PayDepositCheckinVm _vm;
        GuestState guestState;
        /// <summary>
        /// Holds the Flag constructor argument until BtnOk_Click passes it to OkClick.
        /// </summary>
        private string flag = "";

        /// <summary>
        /// prolong defaults to 0 and is only forwarded to the view model.
        /// </summary>
        public PayDepositCheckinWindow(AccountsOrder accountsorder, ObservableCollection<Accounts> accountslist,string Flag, int prolong = 0)
        {
            flag = Flag;
            InitializeComponent();
            this.Owner = Application.Current.MainWindow;
            _vm = new PayDepositCheckinVm(accountsorder, accountslist, prolong);
            this.DataContext = _vm;
            Messenger.Default.Register<string>(this, cmdSring =>
            {
                if (cmdSring == "AliOrWXinClose")
                {
                    this.Close();
                }
            });
        }

        private void SelectMember_Click(object sender, RoutedEventArgs e)
        {
            // Opens a single-selection customer picker built on state 4 and blocks until it
            // closes.
            SelectCustomer wd = new SelectCustomer(new GuestState { State = 4, SelectionMode = SelectionMode.Single, StateList = { 4 }, });
            wd.Owner = Application.Current.MainWindow;
            wd.ShowDialog();
            if (wd != null)
            {
                if (wd._Customer != null)
                {
                    // If several customers come back, each assignment overwrites the one before,
                    // so the last stays selected; ChangedCust runs even when none came back.
                    foreach (var _customer in wd._Customer)
                    {
                        _vm.SelectCustomer = _customer;
                    }
                }
                _vm.ChangedCust();
            }
        }

        /// <summary>
        /// Matches the SelectKY.ReturnSelect signature: the sender must be a SelectKY whose
        /// DataContext is a SelectKyViewMode, and its SelectCustomer becomes this view model's
        /// customer.
        /// </summary>
        private void selectVm_ReturnSelect(object sender, EventArgs e)
        {
            var ky = sender as SelectKY;
            _vm.SelectCustomer = (ky.DataContext as SelectKyViewMode).SelectCustomer;
            _vm.ChangedCust();
        }

        //认领
        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            // Disabled while OkClick runs so a second click cannot submit again; it is enabled
            // again only when OkClick returns false, because true closes the window.
            BtnOk.IsEnabled = false;
            if (_vm.OkClick(flag))
            {
                this.Close();
            }
            else
                BtnOk.IsEnabled = true;
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            // The condition is true when PayDeposit is null or at most zero. For example, null or
            // 0 shows the message and stops, while 50 carries on.
            if ((_vm.AccountsOrders.PayDeposit <= 0 && _vm.AccountsOrders.PayDeposit.HasValue) || !_vm.AccountsOrders.PayDeposit.HasValue)
            {
                Common.Event.CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "押金必须大于0!" });
                return;
            }

            // IsAli is checked first and returns, so if both flags were true, only the Ali box
            // would be prepared.
            if (_vm.IsAli)
            {
                AliAuthCode.IsEnabled = true;
                AliAuthCode.Text = "";
                AliAuthCode.Focus();
                return;
            }
            if (_vm.IsWXin)
            {
                WxinAuthCode.IsEnabled = true;
                WxinAuthCode.Text = "";
                WxinAuthCode.Focus();
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (_vm.IsAli)
            {
                // A blank code returns silently and leaves the box enabled for another try.
                if (string.IsNullOrWhiteSpace(AliAuthCode.Text.Trim()))
                {
                    return;
                }
                _vm.NoticeTxt = "支付中，请稍等。。。";
                // The notice text is set and the box disabled before the view model call, so the
                // code cannot be edited while the payment runs.
                AliAuthCode.IsEnabled = false;
                _vm.AliOrWxinButton_Click();
                return;
            }
            if (_vm.IsWXin)
            {
                if (string.IsNullOrWhiteSpace(WxinAuthCode.Text.Trim()))
                {
                    return;
                }
                _vm.NoticeTxt = "支付中，请稍等。。。";
                WxinAuthCode.IsEnabled = false;
                _vm.AliOrWxinButton_Click();
            }
        }
    }
}
