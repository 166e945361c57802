/*
 * Modal payment dialog that builds a PayCashVm from the order and its charge lines, binds it as
 * DataContext, and closes when the view model's OkClick succeeds. MinibarsWindow opens it with
 * ShowDialog and afterwards checks the order's IsVerifyPassword. The close button here shuts the
 * dialog without calling the view model.
 */
using System.Collections.ObjectModel;
using System.Windows;
using Reception.ViewModel;
using Model.HotelModels;
using Model.UserModels;
using Telerik.Windows.Controls;

namespace Reception.AccountsProcessView
{
    /// <summary>
    ///     PayCashWindow.xaml 的交互逻辑
    /// </summary>
    public partial class PayCashWindow : RadWindow
    {
        #region 字段 及 构造函数....................
        private readonly PayCashVm _vm;

        public PayCashWindow(AccountsOrder accountsorder, ObservableCollection<Accounts> thAccountsList)
        {
            InitializeComponent();
            Owner = Application.Current.MainWindow;
            _vm = new PayCashVm(accountsorder, thAccountsList);
            DataContext = _vm;
        }
        #endregion

        #region 事件...............................

        /// <summary>
        ///     确定按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            // A false result leaves the dialog open so the entry can be corrected and confirmed
            // again.
            if (_vm.OkClick())
                Close();
        }

        /// <summary>
        ///     关闭按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        #endregion
    }
}
