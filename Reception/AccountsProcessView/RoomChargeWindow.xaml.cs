/*
 * Room-charge dialog that passes the order and its account list to a RoomChargeVm and binds it as
 * DataContext. On OK it calls OkClick with the Flag given to the constructor and closes only when
 * that call reports success. The close button shuts the window without calling the view model.
 */
using System.Collections.ObjectModel;
using System.Windows;
using Model.HotelModels;
using Model.UserModels;
using Reception.ViewModel;
using Telerik.Windows.Controls;

namespace Reception.AccountsProcessView
{
    /// <summary>
    ///     RoomChargeWindow.xaml 的交互逻辑
    /// </summary>
    public partial class RoomChargeWindow : RadWindow
    {
        #region 字段 及 构造函数.................................
        private RoomChargeVm _vm;

        /// <summary>
        /// Caller's mode string; it is used only as the argument to OkClick.
        /// </summary>
        private string flag = "";

        public RoomChargeWindow(AccountsOrder accountsorder, ObservableCollection<Accounts> accountslist, string Flag)
        {
            flag = Flag;
            InitializeComponent();
            Owner = Application.Current.MainWindow;
            _vm = new RoomChargeVm(accountsorder, accountslist);
            DataContext = _vm;
        }

        #endregion

        #region 按钮事件.............................

        /// <summary>
        ///     OK按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            // OK is disabled during OkClick so a double click cannot post the charge twice, and it
            // is enabled again when OkClick fails.
            BtnOk.IsEnabled = false;
            if (_vm.OkClick(flag))
                Close();
            else
                BtnOk.IsEnabled = true;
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
