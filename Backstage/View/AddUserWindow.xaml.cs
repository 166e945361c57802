/*
 * Edits an operator through an AddUserVM built from the given HUser. OK closes the dialog with a
 * true result only when the view model's Save succeeds; otherwise the dialog stays open.
 */
using System.Windows;
using Backstage.ViewModel;
using Model;

namespace Backstage.View
{
    /// <summary>
    /// 新增/编辑操作员：资料、部门、岗位、门店与所持角色；确定保存成功后关闭
    /// </summary>
    public partial class AddUserWindow : Window
    {
        private readonly AddUserVM _vm;

        public AddUserWindow(HUser hUser)
        {
            InitializeComponent();
            Owner = Application.Current.MainWindow;
            _vm = new AddUserVM(hUser);
            DataContext = _vm;
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            if (_vm.Save())
            {
                DialogResult = true;
            }
        }
    }
}
