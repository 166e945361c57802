/*
 * Hosts the role editor. Both public constructors build a LinkAddRoleVM, either new or for an
 * existing HRole, and pass it to one private constructor. That constructor binds the view model
 * and closes the window once the view model reports IsLoginFailed as false.
 */
using System.ComponentModel;
using System.Windows;
using Backstage.ViewModel;
using Model;

namespace Backstage.ReceptionistBasicInfoSet
{
    /// <summary>
    /// 新增/修改角色及其权限；保存成功后（IsLoginFailed 变为 false）关闭
    /// </summary>
    public partial class LinkAddRoleWindow : Window
    {
        public LinkAddRoleWindow() : this(new LinkAddRoleVM())
        {
        }

        public LinkAddRoleWindow(HRole hRole) : this(new LinkAddRoleVM(hRole))
        {
        }

        private LinkAddRoleWindow(LinkAddRoleVM vm)
        {
            InitializeComponent();
            Owner = Application.Current.MainWindow;
            DataContext = vm;
            vm.PropertyChanged += (s, e) =>
            {
                // Only a change to false closes the window; a change to true, or a change to any
                // other property, leaves it open.
                if (e.PropertyName == "IsLoginFailed" && !vm.IsLoginFailed)
                {
                    Close();
                }
            };
        }
    }
}
