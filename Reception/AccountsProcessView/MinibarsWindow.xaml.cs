/*
 * Goods dialog for charging items to an order. The user filters goods by category or spelling
 * code, adds and removes lines, and edits quantities, then either pays cash or posts the lines to
 * the account. Each handler forwards to the MinibarsVm that the constructor creates and binds as
 * DataContext. Paying cash first commits stock through ExcuteStoreOk, then opens a modal
 * PayCashWindow with the view model's order and lines, and closes only if the order comes back
 * with IsVerifyPassword set. Flag is passed to the view model and to TallyProcess, and together
 * with the view model's orderType it decides whether the cash button is shown.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Common;
using Common.Event;
using Reception.ViewModel;
using Model;
using Model.HotelModels;
using Model.HotelService;
using Model.UserModels;
using Telerik.Windows.Controls;

namespace Reception.AccountsProcessView
{
    /// <summary>
    ///     MinibarsWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MinibarsWindow : RadWindow
    {
        #region 字段及构造函数.............................
        private MinibarsVm _vm;

        /// <summary>
        /// Filled from the view model only after ExcuteStoreOk succeeds, then passed to
        /// PayCashWindow and checked afterwards.
        /// </summary>
        public AccountsOrder Accountsorder;

        public ObservableCollection<Accounts> ThAccountsList;

        /// <summary>
        /// Caller's mode string: any non-empty value hides the cash button, and it is also passed
        /// to MinibarsVm and TallyProcess.
        /// </summary>
        private string flag = "";

        public MinibarsWindow(AccountsOrder accountsorder, ObservableCollection<Accounts> accountslist, string Flag)
        {
            InitializeComponent();
            Owner = Application.Current.MainWindow;
            flag = Flag;
            // Equals is called on Flag, so the caller must pass a non-null string; an empty string
            // keeps the cash button visible.
            if (!flag.Equals(""))
            {
                BtnayCash.Visibility = Visibility.Collapsed;
            }
            _vm = new MinibarsVm(accountsorder, accountslist, flag);
            DataContext = _vm;
            // This check comes after the view model is built because orderType is read from it;
            // order type "6" hides the cash button whatever Flag is.
            if (_vm.orderType == "6")
            {
                BtnayCash.Visibility = Visibility.Collapsed;
            }
        }
        #endregion

        #region 按钮事件。。。。。。。。。。。。。。。
        /// <summary>
        ///     查询商品类型
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CbGoodType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Control events can fire inside InitializeComponent, before the constructor assigns
            // _vm, so the handler falls back to DataContext; if that is not a MinibarsVm either,
            // the query is skipped.
            if (_vm == null)
            {
                _vm = DataContext as MinibarsVm;
            }
            var selectedCategory = CbGoodType.SelectedItem as WGoodsCategory;
            if (selectedCategory == null)
                return;
            if (_vm != null) _vm.QueryBySelectCategorie(selectedCategory);
        }

        /// <summary>
        ///     查询商品拼音简码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TbGoods_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (_vm == null)
            {
                _vm = DataContext as MinibarsVm;
            }
            var text = TbGoods.Text;
            if (text == null)
                return;
            if (_vm != null) _vm.QueryByGoodsTitleSpell(text);
        }

        /// <summary>
        ///     添加商品
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnAdd_Click(object sender, RoutedEventArgs e)
        {
            if (_vm == null)
            {
                _vm = DataContext as MinibarsVm;
            }
            // Each row's add button carries its goods item as DataContext, so the clicked button
            // identifies the GoodsStoreClient to add.
            var btn = sender as RadButton;
            if (btn == null)
                return;
            var newItem = btn.DataContext as GoodsStoreClient;
            if (newItem == null)
                return;
            if (_vm != null) _vm.AddCommand(newItem);
        }

        /// <summary>
        ///     删除商品
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnDelete_Click(object sender, RoutedEventArgs e)
        {
            if (_vm == null)
            {
                _vm = DataContext as MinibarsVm;
            }
            var btn = sender as RadButton;
            if (btn == null)
                return;
            // The delete button's DataContext is the order line shown in its row, and that
            // Accounts object is what gets removed.
            var delController = btn.DataContext as Accounts;
            if (delController == null)
                return;
            if (_vm != null) _vm.DeleteCommand(delController);
        }

        /// <summary>
        ///     修改数量
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="radRangeBaseValueChangedEventArgs"></param>
        private void NumText_Changed(object sender, RadRangeBaseValueChangedEventArgs radRangeBaseValueChangedEventArgs)
        {
            if (_vm == null)
            {
                _vm = DataContext as MinibarsVm;
            }
            // The grid's selected line is treated as the one whose quantity changed; when
            // ExcuteQueryStoreNum reports too little stock only a warning is shown, and the
            // quantity is not reset here.
            var selectedAccount = DataGrid2.SelectedItem as Accounts;
            if (selectedAccount == null)
                return;
            if (_vm != null && !_vm.ExcuteQueryStoreNum(selectedAccount))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs {Message = "库存不足！"});
                return;
            }
        }

        /// <summary>
        ///     Ok按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnPayCash_Click(object sender, RoutedEventArgs e)
        {
            // Every line must have a positive quantity before anything is committed, so one zero,
            // negative or null quantity stops the whole payment with a message.
            foreach (var item in _vm.ThAccountsList)
            {
                if (item._num <= 0 || item._num == null)
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs {Message = "商品数量错误"});
                    return;
                }
            }
            // Disabled while stock is committed and the payment dialog is open, so repeated clicks
            // cannot commit again.
            BtnayCash.IsEnabled = false;
            if (_vm.ExcuteStoreOk())
            {
                if (_vm != null) {
                    Accountsorder = _vm.AccountsOrders;
                    ThAccountsList = _vm.ThAccountsList;
                }
                var dia = new PayCashWindow(Accountsorder, ThAccountsList);
                dia.ShowDialog();
                // IsVerifyPassword is read from the order after the modal payment dialog returns:
                // if it is set, this window closes as well; otherwise the cash button is enabled
                // again.
                if (Accountsorder.IsVerifyPassword)
                {
                    Close();
                }
                else
                {
                    BtnayCash.IsEnabled = true;
                }
            }
            else
            {
                BtnayCash.IsEnabled = true;
            }
        }

        /// <summary>
        ///     记账按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnTally_Click(object sender, RoutedEventArgs e)
        {
            // Before posting, each line is checked for quantity and then for stock; a stock
            // failure returns here without a message of its own.
            foreach (var item in _vm.ThAccountsList)
            {
                if (item._num <= 0 || item._num == null)
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs {Message = "商品数量错误"});
                    return;
                }
                if (!_vm.ExcuteQueryStoreNum(item)) return;
            }
            BtnTally.IsEnabled = false;
            // Flag is forwarded to TallyProcess, and the window closes only when posting succeeds.
            if (_vm.TallyProcess(flag))
            {
                Close();
            }
            else
            {
                BtnTally.IsEnabled = true;
            }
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
