using System.Windows;
using DepotManagement.ViewModels;
using GalaSoft.MvvmLight.Messaging;

namespace DepotManagement.ChildWindow
{
    /// <summary>
    /// 库存盘点单
    /// </summary>
    public partial class CheckStoreDetail : Window
    {
        public CheckStoreDetail()
        {
            InitializeComponent();
            DataContext = new CheckStoreDeatilVm();
            Messenger.Default.Register<string>(this, msg =>
            {
                if (msg == "CloseCheckStoreDetail")
                {
                    Close();
                }
            });
        }

        /// <summary>
        /// 双击候选货品：填入当前行
        /// </summary>
        private void ListGoods_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (ListGoods.SelectedItem != null)
            {
                ((CheckStoreDeatilVm)DataContext).SelectWoods(ListGoods.SelectedItem);
            }
        }
    }
}
