/*
 * Dialog that hands the order, the new account entry and the account list to a FreeVM, then saves
 * through that view model when OK is clicked. The Flag string given to the constructor is kept
 * unchanged and only passed on to SaveHandle. The window closes only when SaveHandle reports
 * success, and the close button shuts it without saving.
 */
using System.Collections.ObjectModel;
using System.Windows;
using Reception.ViewModel;
using Model.HotelModels;
using Model.HotelService;
using Model.UserModels;
using Telerik.Windows.Controls;

namespace Reception.AccountsProcessView
{
    /// <summary>
    /// FreeWindow.xaml 的交互逻辑
    /// </summary>
    public partial class FreeWindow : RadWindow
    {
        #region 字段及构造函数...........
        private FreeVM _vm;

        /// <summary>
        /// Caller's mode string; it is used only as the argument to SaveHandle.
        /// </summary>
        private string flag = "";

        public FreeWindow(AccountsOrder accountsorder, THAccounts addHAccounts, ObservableCollection<Accounts> accountslist, string Flag)
        {
            flag = Flag;
            InitializeComponent();
            Owner = Application.Current.MainWindow;
            _vm = new FreeVM(accountsorder, addHAccounts, accountslist);
            DataContext = _vm;
        }

        #endregion

        #region 按钮事件....................
        /// <summary>
        /// OK按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            // OK is disabled while SaveHandle runs so a second click cannot start another save,
            // and it is enabled again on failure so the user can retry.
            BtnOk.IsEnabled = false;
            if (_vm.SaveHandle(flag))
            {
                Close();
            }
            else
            {
                BtnOk.IsEnabled = true;
            }
        }

        /// <summary>
        /// 关闭按钮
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
