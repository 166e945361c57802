using System.Windows.Controls;
using DepotManagement.ViewModels;

namespace DepotManagement.View
{
    /// <summary>
    /// 库存预警：库存低于下限或高于上限的货品，可导出
    /// </summary>
    public partial class InventoryWarningReport : UserControl
    {
        public InventoryWarningReport(InventoryWarningReportViewModel vm)
        {
            InitializeComponent();
            DataContext = vm;
        }
    }
}
