using System.Windows;
using Model;
using DepotManagement.ViewModels;
using GalaSoft.MvvmLight.Messaging;

namespace DepotManagement.ChildWindow
{
    /// <summary>
    /// 新增/编辑货品
    /// </summary>
    public partial class AddProduct : Telerik.Windows.Controls.RadWindow
    {
        private AddProductViewModel _vm;

        public AddProduct(WGoods wg)
        {
            InitializeComponent();
            DataContext = _vm = new AddProductViewModel(wg);
            Messenger.Default.Register<string>(this, msg =>
            {
                if (msg == "Close")
                {
                    Close();
                }
            });
        }

        /// <summary>
        /// 选中的仓库行记入期初入库
        /// </summary>
        private void WareHouseInti_SelectionChanged(object sender, Telerik.Windows.Controls.SelectionChangeEventArgs e)
        {
            foreach (var item in e.RemovedItems)
            {
                _vm.SelectedWareHouseIntiList.Remove(item as WareHouseInti);
            }
            foreach (var item in e.AddedItems)
            {
                _vm.SelectedWareHouseIntiList.Add(item as WareHouseInti);
            }
        }
    }
}