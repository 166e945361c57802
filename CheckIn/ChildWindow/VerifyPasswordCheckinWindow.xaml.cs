/*
 * Password-verification window for check-in, owned by the main window, with its logic delegated to
 * a VerifyPasswordCheckinVm built from the given AccountsOrder.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using CheckIn.ViewModel;
using Model.UserModels;
using Telerik.Windows.Controls;

namespace CheckIn.ChildWindow
{
    /// <summary>
    /// VerifyPasswordCheckinWindow.xaml 的交互逻辑
    /// </summary>
    public partial class VerifyPasswordCheckinWindow : RadWindow
    {
        VerifyPasswordCheckinVm _vm;

        public VerifyPasswordCheckinWindow(AccountsOrder accountsorder)
        {
            InitializeComponent();
            this.Owner = Application.Current.MainWindow;
            _vm = new VerifyPasswordCheckinVm(accountsorder);
            DataContext = _vm;
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            // OkClick always runs first, so Num is read after that call. The window closes on
            // success or when Num equals 3, and otherwise stays open.
            if (_vm.OkClick() || _vm.Num == 3)
            {
                this.Close();
            }
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
