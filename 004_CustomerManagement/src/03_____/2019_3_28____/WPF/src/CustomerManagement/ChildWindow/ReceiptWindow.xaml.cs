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
    }

    /// <summary>
    /// 账户清退的收款窗口：与 ReceiptWindow 相同
    /// </summary>
    public class ReceiptWnd : ReceiptWindow
    {
        public ReceiptWnd(RebateModel rebate, decimal accSum, UnitAccountModel unitAccount)
            : base(rebate, accSum, unitAccount)
        {
        }
    }
}
