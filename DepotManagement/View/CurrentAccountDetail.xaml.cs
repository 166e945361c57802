using System.Windows;
using System.Windows.Controls;
using DepotManagement.ChildWindow;
using DepotManagement.ViewModels;

namespace DepotManagement.View
{
    /// <summary>
    /// 往来账务：按业务类型、供应商、单号、账户、日期查往来账明细；付款（PaymentWindow）、退款（RefundWindow）窗口关闭后再查
    /// </summary>
    public partial class CurrentAccountDetail : UserControl
    {
        private readonly CurrentAccountDetailViewModel _vm;

        public CurrentAccountDetail(CurrentAccountDetailViewModel vm)
        {
            InitializeComponent();
            _vm = vm;
            DataContext = _vm;
        }

        private void BizType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _vm.SelectCurAccBizTypeCommand.Execute(null);
        }

        private void Payment_Click(object sender, RoutedEventArgs e)
        {
            new PaymentWindow { Owner = Window.GetWindow(this) }.ShowDialog();
            _vm.Refresh();
        }

        private void Refund_Click(object sender, RoutedEventArgs e)
        {
            new RefundWindow { Owner = Window.GetWindow(this) }.ShowDialog();
            _vm.Refresh();
        }
    }
}
