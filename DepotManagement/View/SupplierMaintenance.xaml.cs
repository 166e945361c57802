using System.Windows.Controls;
using DepotManagement.ViewModels;

namespace DepotManagement.View
{
    /// <summary>
    /// 供应商：供应商列表；新增、修改打开供应商窗口（AddSupplier），停用/启用由视图模型的命令完成
    /// </summary>
    public partial class SupplierMaintenance : UserControl
    {
        /// <summary>
        /// Takes its view model from the caller and binds it as the data context.
        /// </summary>
        public SupplierMaintenance(SupplierMaintenanceViewModel vm)
        {
            InitializeComponent();
            DataContext = vm;
        }
    }
}
