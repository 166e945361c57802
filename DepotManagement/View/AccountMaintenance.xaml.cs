using System.Windows.Controls;
using DepotManagement.ViewModels;

namespace DepotManagement.View
{
    /// <summary>
    /// 银行账户：账户列表；新增、修改打开银行账户窗口（AddBankAccount），停用/启用由视图模型的命令完成
    /// </summary>
    public partial class AccountMaintenance : UserControl
    {
        public AccountMaintenance(AccountMaintenanceViewModel vm)
        {
            InitializeComponent();
            DataContext = vm;
        }
    }
}
