/*
 * Payment-collection dialog used during settlement. The view model is built from the payment
 * method, the amount to collect and the account. Radio buttons set the payment choice from their
 * Tag. Member-card payment opens a customer picker and loads the chosen member into the view
 * model. The window closes when a "关闭窗口" notification arrives.
 */
using System.Windows;
using CustomerManagement.Bussiness;
using CustomerManagement.ViewModel;
using GalaSoft.MvvmLight.Messaging;
using Model.HotelModels;
using Telerik.Windows.Controls;

namespace CustomerManagement.ChildWindow
{
    /// <summary>
    /// 结账收款：视图模型把收款发给结账窗口后发 "关闭窗口"
    /// </summary>
    public partial class ReceiptWindow : RadWindow
    {
        public ReceiptWindow(RebateModel rebate, decimal accSum, UnitAccountModel unitAccount)
        {
            InitializeComponent();
            DataContext = new ReceiptVM(rebate, accSum, unitAccount);
            // Listens for NotificationMessage rather than plain strings. Every registered instance
            // closes on "关闭窗口".
            Messenger.Default.Register<NotificationMessage>(this, msg =>
            {
                if (msg.Notification == "关闭窗口")
                {
                    Close();
                }
            });
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Each radio button's Tag must hold a numeric string, because the text is parsed as an int
        /// to choose the payment choice.
        /// </summary>
        private void ReceiptChoice_Checked(object sender, RoutedEventArgs e)
        {
            ((ReceiptVM)DataContext).ReceiptChoice = int.Parse((string)((FrameworkElement)sender).Tag);
        }

        /// <summary>
        /// 会员卡收款：选择会员后载入卡号与余额
        /// </summary>
        private void SelectMember_Click(object sender, RoutedEventArgs e)
        {
            // The picker is limited to state 4 and single selection.
            Common.CommonView.SelectCustomer selectWin = new Common.CommonView.SelectCustomer(new Model.UserModels.GuestState { State = 4, SelectionMode = System.Windows.Controls.SelectionMode.Single, StateList = { 4 } });
            selectWin.Owner = Application.Current.MainWindow;
            selectWin.ShowDialog();
            // A null result means nothing was picked. Otherwise the loop assigns each returned
            // customer, so the last one wins, and ChangedCust then reloads that member's card
            // number and balance.
            if (selectWin._Customer != null)
            {
                foreach (Model.UserModels.CheckInCustomer customer in selectWin._Customer)
                {
                    ((ReceiptVM)DataContext).SelectCustomer = customer;
                }
                ((ReceiptVM)DataContext).ChangedCust();
            }
        }
    }

    /// <summary>
    /// 账户清退的收款窗口：与 ReceiptWindow 相同
    /// </summary>
    public class ReceiptWnd : ReceiptWindow
    {
        /// <summary>
        /// Passes all arguments unchanged to ReceiptWindow and adds nothing.
        /// </summary>
        public ReceiptWnd(RebateModel rebate, decimal accSum, UnitAccountModel unitAccount)
            : base(rebate, accSum, unitAccount)
        {
        }
    }
}
