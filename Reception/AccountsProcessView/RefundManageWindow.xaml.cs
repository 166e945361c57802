/*
 * Hosts the refund dialog. A RefundManageVm built from the order, its account list and the flag is
 * the data context, and the window closes when the default Messenger sends the string "Close".
 * Confirming saves through the view model and records whether the refund was made in cash.
 */
using System.Windows;
using Model.UserModels;
using Reception.ViewModel;
using Telerik.Windows.Controls;
using System.Collections.ObjectModel;
using Model.HotelModels;
using GalaSoft.MvvmLight.Messaging;
using Model.HotelService;

namespace Reception.AccountsProcessView
{
    /// <summary>
    ///     Interaction logic for RefundManageWindow.xaml
    /// </summary>
    public partial class RefundManageWindow : RadWindow
    {
        private readonly RefundManageVm _refundVm;
        /// <summary>
        /// Stays true until a successful save copies IsCash from the view model.
        /// </summary>
        public bool isCashRefund = true;

        /// <summary>
        ///     构造方法
        /// </summary>
        /// <param name="accountsorder"></param>
        /// <param name="accountlist"></param>
        /// <param name="flag"></param>
        public RefundManageWindow(AccountsOrder accountsorder, ObservableCollection<Accounts> accountlist, string flag)
        {
            InitializeComponent();
            _flag = flag;
            Owner = Application.Current.MainWindow;
            _refundVm = new RefundManageVm(accountsorder, accountlist, flag);
            DataContext = _refundVm;
            // Every string message on the default messenger reaches this handler, and only "Close"
            // acts.
            Messenger.Default.Register<string>(this,
                                               cmdSring =>
                                               {
                                                   switch (cmdSring)
                                                   {
                                                       case "Close":
                                                           Close();
                                                           break;
                                                   }
                                               });
        }
        public string _flag;

        /// <summary>
        ///     支付
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            // Disabling the button first stops a second click from saving again while SaveAccounts
            // runs.
            BtnOk.IsEnabled = false;
            if (_refundVm.SaveAccounts())
            {
                isCashRefund = _refundVm.IsCash;
                // Only a cash refund closes the window here; after a non-cash refund it stays open
                // with the button disabled, until the "Close" message arrives.
                if (isCashRefund)
                {
                    Close();
                }
            }
            else
            {
                // A failed save enables the button again so the user can retry.
                BtnOk.IsEnabled = true;
            }
        }
    }
}
