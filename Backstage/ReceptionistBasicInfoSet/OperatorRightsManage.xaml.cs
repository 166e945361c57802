/*
 * Shows a role's permissions in a window owned by the main window, bound to the same LinkAddRoleVM
 * type that the role editor uses.
 */
using System.Windows;
using Backstage.ViewModel;
using Model;

namespace Backstage.ReceptionistBasicInfoSet
{
    /// <summary>
    /// 查看角色的权限
    /// </summary>
    public partial class OperatorRightsManage : Window
    {
        public OperatorRightsManage(HRole hRole)
        {
            InitializeComponent();
            Owner = Application.Current.MainWindow;
            DataContext = new LinkAddRoleVM(hRole);
        }
    }
}
