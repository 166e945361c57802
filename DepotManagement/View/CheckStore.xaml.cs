using System.Windows.Controls;
using DepotManagement.ViewModels;

namespace DepotManagement.View
{
    /// <summary>
    /// 出库/盘点：按仓库、单号、日期查出库单，选中一张看其货品；出库、盘点各开其单据窗口，打印选中的出库单
    /// </summary>
    public partial class CheckStore : UserControl
    {
        public CheckStore(CheckStoreViewModel vm)
        {
            InitializeComponent();
            DataContext = vm;
        }
    }
}
