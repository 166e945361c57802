/*
 * Confirms an action on one order through an OutVm bound as DataContext. Confirming needs
 * authority TSQX0010; when OkClick succeeds, the public isOk flag is set and the window closes, so
 * the opener can tell a confirmation from a cancel.
 */
using System.Windows;
using Telerik.Windows.Controls;
using Reception.ViewModel;
using Model.UserModels;
using System.Windows.Controls;

namespace Reception.AccountsProcessView
{
    public partial class OutWindow : RadWindow
    {
        private OutVm _vm;

        /// <summary>
        /// This stays false after the close button, a failed authority check or a failed OkClick.
        /// </summary>
        public bool isOk = false;
        public OutWindow(AccountsOrder accountsorder)
        {
            this.InitializeComponent();

            // Insert code required on object creation below this point.
            Owner = Application.Current.MainWindow;
            this._vm = new OutVm(accountsorder);
            this.DataContext = _vm;
        }

        #region 按钮的单击事件

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            if (!Common.User.VerifyAuthority(Common.Constants.TSQX0010))
            {
                return;
            }
            if (this._vm.OkClick())
            {
                isOk = true;
                this.Close();
            }
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        #endregion

    }
}
