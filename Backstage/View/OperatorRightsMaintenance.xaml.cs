/*
 * Turns control events on the operator and permission page into calls on
 * OperatorRightsMaintenanceVM. Tree and list selections drive its queries, and the tab handlers
 * ignore selection events that bubble up from nested controls. Each add or edit opens
 * AddUserWindow modally and refreshes the view model once the dialog closes, whatever its result.
 * Row buttons take their HUser from the button's DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Model;
using Backstage.ViewModel;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Prism.Regions;

namespace Backstage.View
{
    /// <summary>
    /// 操作员|权限维护：组织机构树与操作员列表（新增、编辑打开操作员窗口，禁用/启用，删除），角色列表与各页签的权限树
    /// </summary>
    public partial class OperatorRightsMaintenance : UserControl
    {
        private OperatorRightsMaintenanceVM _vm;

        public OperatorRightsMaintenance(IUnityContainer container, IRegionManager regionManager)
        {
            InitializeComponent();
            _vm = new OperatorRightsMaintenanceVM(container, regionManager);
            this.DataContext = _vm;
        }

        private void Tab1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged bubbles, so without this check a list or combo box inside a tab
            // would also trigger a tab query.
            if (e.OriginalSource != sender)
            {
                return;
            }
            _vm.QueryTab1BySelectIndex(((TabControl)sender).SelectedIndex);
        }

        private void DeptTree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // A node that is not an HDepts, or a cleared selection, is passed on as null.
            _vm.QueryWGoodsBySelectCategory(e.NewValue as HDepts);
        }

        private void RoleList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Marked handled so the role list's selection change does not bubble up to the tab
            // controls' handlers.
            e.Handled = true;
            var role = RoleList.SelectedItem as HRole;
            if (role != null)
            {
                _vm.QueryRolePermBySelectRole(role, PermTabs.SelectedIndex);
            }
        }

        private void PermTabs_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.OriginalSource != sender)
            {
                return;
            }
            e.Handled = true;
            // Re-queries, for the newly selected tab, the permissions of the role the view model
            // currently holds.
            _vm.QueryTab2BySelectIndex(_vm.ShRole, PermTabs.SelectedIndex);
        }

        private void BtnAdd_Click(object sender, RoutedEventArgs e)
        {
            // The new operator starts with the page's link flag as 1 or 0 and with the department
            // currently selected in the view model.
            HUser user = new HUser { _isLink = _vm.IsLink ? 1 : 0, _dept_code = _vm._dept };
            new AddUserWindow(user).ShowDialog();
            _vm.Refresh();
        }

        private void BtnEdit_Click(object sender, RoutedEventArgs e)
        {
            var user = ((RadButton)sender).DataContext as HUser;
            if (user == null)
            {
                return;
            }
            new AddUserWindow(user).ShowDialog();
            _vm.Refresh();
        }

        private void BtnStop_Click(object sender, RoutedEventArgs e)
        {
            var user = ((RadButton)sender).DataContext as HUser;
            if (user != null)
            {
                _vm.ExcuteStopCommand(user);
            }
        }

        private void BtnDelete_Click(object sender, RoutedEventArgs e)
        {
            var user = ((RadButton)sender).DataContext as HUser;
            if (user != null)
            {
                _vm.ExcuteDelCommand(user);
            }
        }
    }
}
