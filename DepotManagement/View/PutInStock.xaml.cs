using System.Windows.Controls;
using DepotManagement.ViewModels;

namespace DepotManagement.View
{
    /// <summary>
    /// 入库：入库单列表（按单号、日期查询），选中一张看其货品；采购入库打开入库单窗口，打印入库单
    /// </summary>
    public partial class PutInStock : UserControl
    {
        public PutInStock(PutInStockViewModel vm)
        {
            InitializeComponent();
            DataContext = vm;
        }
    }
}
