/*
 * Role maintenance page that only binds a LinkRoleMaintainVm built from the Unity container and
 * Prism region manager it receives.
 */
using System.Windows.Controls;
using Backstage.ViewModel;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Prism.Regions;

namespace Backstage.View
{
    /// <summary>
    /// 角色维护：角色列表，查看权限（OperatorRightsManage），新增、编辑（LinkAddRoleWindow），删除
    /// </summary>
    public partial class LinkRoleMaintain : UserControl
    {
        public LinkRoleMaintain(IUnityContainer container, IRegionManager regionManager)
        {
            InitializeComponent();
            this.DataContext = new LinkRoleMaintainVm(container, regionManager);
        }
    }
}
