using System.Windows;
using DepotManagement.ViewModels;
using GalaSoft.MvvmLight.Messaging;

namespace DepotManagement.ChildWindow
{
    /// <summary>
    /// 采购入库单
    /// </summary>
    public partial class PutInGoodsView : Window
    {
        public PutInGoodsView()
        {
            InitializeComponent();
            DataContext = new PutInGoodsViewModel();
            Messenger.Default.Register<string>(this, msg =>
            {
                if (msg == "Close")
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
            var vm = (PutInGoodsViewModel)DataContext;
            if (ListGoods.SelectedItem != null && vm.OkCommand.CanExecute(ListGoods.SelectedItem))
            {
                vm.OkCommand.Execute(ListGoods.SelectedItem);
            }
        }
    }
}
