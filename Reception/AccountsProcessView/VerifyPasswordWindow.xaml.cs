/*
 * Shows a password-check dialog over a VerifyPasswordVm built from an accounts order. OK closes it
 * when OkClick succeeds or when the view model's Num equals 3.
 */
using System.Windows;
using Common.Event;
using Model.UserModels;
using Reception.ViewModel;
using Telerik.Windows.Controls;

namespace Reception.AccountsProcessView
{
    /// <summary>
    /// VerifyPasswordWindow.xaml 的交互逻辑
    /// </summary>
    public partial class VerifyPasswordWindow : RadWindow
    {
        #region 变量
        private VerifyPasswordVm _vm;
        #endregion

        public VerifyPasswordWindow(AccountsOrder accountsorder)
        {
            InitializeComponent();
            Owner = Application.Current.MainWindow;
            _vm = new VerifyPasswordVm(accountsorder);
            DataContext = _vm;
        }
        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            // OkClick runs on every click; Num is read only after OkClick returns false, and the
            // dialog closes only when Num equals exactly 3.
            if (_vm.OkClick()||_vm.Num ==3)
            {
                Close();
            }
        }
        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

    }
}
