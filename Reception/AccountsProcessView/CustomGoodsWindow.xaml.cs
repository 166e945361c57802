/*
 * Confirmation dialog that builds a CustomGoodsVm from the chosen goods item and binds it as
 * DataContext. After the window closes, the caller can read the public isTrue field to learn
 * whether the user confirmed: it becomes true only when the view model's OkClick succeeds, and
 * false when the close button is used.
 */
using System.Windows;
using Model;
using Reception.ViewModel;
using Telerik.Windows.Controls;

namespace Reception.AccountsProcessView
{
    /// <summary>
    ///     CustomGoodsWindow.xaml 的交互逻辑
    /// </summary>
    public partial class CustomGoodsWindow : RadWindow
    {
        #region 字段及构造函数。。。。。。。。。
        private readonly CustomGoodsVm _vm;
        public bool isTrue = false;
        public CustomGoodsWindow(GoodsStoreClient selectGoods)
        {
            InitializeComponent();
            Owner = Application.Current.MainWindow;
            _vm = new CustomGoodsVm(selectGoods);
            DataContext = _vm;
        }
        #endregion

        #region 按钮事件。。。。。。。
        /// <summary>
        /// OK按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            // When OkClick returns false the window stays open so the input can be corrected, and
            // isTrue keeps its current value.
            if (_vm.OkClick())
            {
                isTrue = true;
                Close();
            }
        }

        /// <summary>
        /// 关闭按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            isTrue = false;
            Close();
        }
        #endregion
    }
}
