/*
 * Shows a dialog for paying a deposit into an accounts order through PayDepositVm. The user can
 * pick a member, either through the SelectCustomer dialog or through a SelectKY return event, and
 * the window then refreshes the view model with ChangedCust. Paying by Ali or WXin takes two
 * clicks: RadButton_Click checks the deposit amount and opens the matching auth-code box, then
 * Button_Click locks that box and starts the payment. The window closes on a successful OK, on the
 * close button, or when the "AliOrWXinClose" string arrives through the default Messenger.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Common;
using Common.CommonView;
using Common.Event;
using GalaSoft.MvvmLight.Messaging;
using Model.HotelModels;
using Model.UserModels;
using Reception.ViewModel;
using Telerik.Windows.Controls;

namespace Reception.AccountsProcessView
{
	/// <summary>
	/// PayDepositWindow.xaml 的交互逻辑
	/// </summary>
	public partial class PayDepositWindow : RadWindow
	{
	    #region 变量
		private PayDepositVm _vm;
        private GuestState guestState;
        private string flag = "";
        #endregion

		public PayDepositWindow(AccountsOrder accountsorder, ObservableCollection<Accounts> accountslist,string Flag)
        {
            flag = Flag;
            InitializeComponent();
            Owner = Application.Current.MainWindow;
			_vm = new PayDepositVm(accountsorder, accountslist);
			DataContext = _vm;
		    // The recipient is this window, so every string message sent through Messenger.Default
		    // reaches this handler; any other text is ignored.
		    Messenger.Default.Register<string>(this,
		        (cmdSring) =>
		        {
		            if (cmdSring == "AliOrWXinClose")
		            {
		                Close();
		            }
		        });
        }
        private void SelectMember_Click(object sender, RoutedEventArgs e)
        {
            // Limits the picker to guests in state 4 with single selection; ShowDialog blocks
            // until the picker closes.
            var window = new SelectCustomer(new GuestState { State = 4, SelectionMode = SelectionMode.Single, StateList = { 4 } });
            window.Owner = Application.Current.MainWindow;
            window.ShowDialog();
            if (window != null)
            {
                if (window._Customer != null)
                {
                    // Each selected customer overwrites the previous one, so if several came back,
                    // only the last one stays in SelectCustomer.
                    foreach (var customer in window._Customer)
                    {
                        _vm.SelectCustomer = customer; 
                    }
                }
                // Runs even when no customer came back, so the view model is refreshed with
                // whatever SelectCustomer already held.
                _vm.ChangedCust();
            }
        }

        private void selectVm_ReturnSelect(object sender, System.EventArgs e)
        {
            // Assumes that the sender is a SelectKY whose DataContext is a SelectKyViewMode; any
            // other sender makes the chain throw.
            var vm = (sender as CheckIn.ChildWindow.SelectKY).DataContext as CheckIn.ViewModel.SelectKyViewMode;
            _vm.SelectCustomer = vm.SelectCustomer;
            _vm.ChangedCust();
        }
        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            // Disabling the button before OkClick stops a second click while it runs; the button
            // is enabled again only when the save fails.
            BtnOK.IsEnabled = false;
            if (_vm.OkClick(flag))
            {
                Close();
            }
            else
            {
                BtnOK.IsEnabled = true;
            }
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            // Rejects a null, zero or negative deposit, for example PayDeposit = 0, before any
            // auth-code box is opened; with null, the lifted comparison is false, so the first
            // test already matches.
            if (_vm.AccountsOrders.PayDeposit > 0 == false
                || _vm.AccountsOrders.PayDeposit == null)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "押金必须大于0!" });
                return;
            }
            // Only the box for the active mode is cleared, enabled and focused; if neither IsAli
            // nor IsWXin is set, nothing changes.
            if (_vm.IsAli)
            {
                AliAuthCode.IsEnabled = true;
                AliAuthCode.Text = "";
                AliAuthCode.Focus();
            }else if (_vm.IsWXin)//微信
            {
                WxinAuthCode.IsEnabled = true;
                WxinAuthCode.Text = "";
                WxinAuthCode.Focus();
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // A blank or whitespace-only code returns and leaves the box editable; otherwise the
            // box is locked and a waiting notice is shown while the single view model method runs
            // for either mode.
            if (_vm.IsAli)
            {
                if (string.IsNullOrWhiteSpace(AliAuthCode.Text.Trim()))
                    return;
                noticeTxt.Text = "支付中，请稍等。。。";
                AliAuthCode.IsEnabled = false;
                _vm.AliOrWxinButton_Click();
            }
            else if (_vm.IsWXin)//微信
            {
                if (string.IsNullOrWhiteSpace(WxinAuthCode.Text.Trim()))
                    return;
                WxinNoticeTxt.Text = "支付中，请稍等。。。";
                WxinAuthCode.IsEnabled = false;
                _vm.AliOrWxinButton_Click();
            }
        }

    }
}
