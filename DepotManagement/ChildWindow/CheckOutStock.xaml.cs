using System.Windows;
using DepotManagement.ViewModels;
using GalaSoft.MvvmLight.Messaging;

namespace DepotManagement.ChildWindow
{
    /// <summary>
    /// 采购出库/退货单
    /// </summary>
    public partial class CheckOutStock : Window
    {
        public CheckOutStock()
        {
            InitializeComponent();
            DataContext = new CheckOutStockViewModel();
            Messenger.Default.Register<string>(this, msg =>
            {
                if (msg == "CloseCheckOutStock")
                {
                    Close();
                }
            });
        }

        /// <summary>
        /// 双击候选货品：交给视图模型的确定命令填入当前行
        /// </summary>
        private void ListGoods_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var vm = (CheckOutStockViewModel)DataContext;
            if (ListGoods.SelectedItem != null && vm.OkCommand.CanExecute(ListGoods.SelectedItem))
            {
                vm.OkCommand.Execute(ListGoods.SelectedItem);
            }
        }
    }
}
