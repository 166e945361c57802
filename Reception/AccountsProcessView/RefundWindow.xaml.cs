/*
 * Refund dialog that saves through a RefundVM and fills in a suggested refund amount when cash or
 * bank card is chosen. The Flag from the constructor is passed to SaveHandle, which also writes a
 * text result into the public Result field through ref; the caller can read it after the window
 * closes. Checking a payment method overwrites the new entry's _money with a default capped at the
 * order balance Ye.
 */
using System.Collections.ObjectModel;
using System.Windows;
using Reception.ViewModel;
using Model.HotelModels;
using Model.HotelService;
using Model.ServiceConnect;
using Model.UserModels;
using Telerik.Windows.Controls;
using System.Linq;

namespace Reception.AccountsProcessView
{
    /// <summary>
    /// RefundWindow.xaml 的交互逻辑
    /// </summary>
    public partial class RefundWindow : RadWindow
    {
        #region 字段及构造函数............................
        private RefundVM _vm;

        private string flag = "";

        public string Result = string.Empty;

        public RefundWindow(AccountsOrder accountsorder, THAccounts addHAccounts, ObservableCollection<Accounts> accountslist, string Flag)
        {
            flag = Flag;
            InitializeComponent();
            Owner = Application.Current.MainWindow;
            _vm = new RefundVM(accountsorder, addHAccounts, accountslist);
            DataContext = _vm;
        }

        #endregion

        #region 按钮事件.....................................

        /// <summary>
        /// 确定按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            BtnOk.IsEnabled = false;
            // Result is passed by ref, so the view model's message stays in the field whether or
            // not saving succeeds.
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
            Close();
        }

        private void cash_Checked(object sender, RoutedEventArgs e)
        {
            // The system constant with code Y-YH is looked up on every check, so a change to the
            // setting takes effect the next time cash is chosen.
            var thParm = HotelConnect.SearchHSysConstant(new THSysConstant { _code = "Y-YH" }).FirstOrDefault();
            if (thParm != null && thParm._first_value == "1")//参数：退款溢出到银行卡。值1-支持,其它不支持。
            {
                // The amount is the smaller of the sum and the balance Ye. For example, Xj 300,
                // Yhk 100, addAccountXJZfRedSum -50, addAccountYHKZfRedSum 0 and Ye 200 give
                // min(350, 200) = 200.
                _vm.AddHAccounts._money = _vm.AccountsOrders.Xj + _vm.AccountsOrders.Yhk+ _vm.addAccountXJZfRedSum+ _vm.addAccountYHKZfRedSum >= _vm.AccountsOrders.Ye
                ? _vm.AccountsOrders.Ye
                : _vm.AccountsOrders.Xj + _vm.AccountsOrders.Yhk + _vm.addAccountXJZfRedSum + _vm.addAccountYHKZfRedSum;
            }
            else
            {
                // Without the setting, bank-card amounts are left out. For example, Xj 300,
                // addAccountXJZfRedSum -50 and Ye 400 give min(250, 400) = 250.
                _vm.AddHAccounts._money = _vm.AccountsOrders.Xj + _vm.addAccountXJZfRedSum >= _vm.AccountsOrders.Ye
                ? _vm.AccountsOrders.Ye
                : _vm.AccountsOrders.Xj + _vm.addAccountXJZfRedSum;
            }
            // If the sums come out negative, the amount is set to 0. For example, Xj 100 with
            // addAccountXJZfRedSum -150 gives -50, which becomes 0.
            _vm.AddHAccounts._money = _vm.AddHAccounts._money > 0 ? _vm.AddHAccounts._money : 0;
        }

        private void bank_Checked(object sender, RoutedEventArgs e)
        {
            // Bank-card refunds use Yhk alone as the cap: Yhk 500 and Ye 320 give 320.
            _vm.AddHAccounts._money = _vm.AccountsOrders.Yhk >= _vm.AccountsOrders.Ye
                ? _vm.AccountsOrders.Ye
                : _vm.AccountsOrders.Yhk;
        }
        #endregion
    }
}
