/*
 * Dialog for creating or editing a protocol unit. The view model saves, and the window closes only
 * when Save returns true.
 */
using System.Windows;
using CustomerManagement.ViewModel;
using Model.UserService;
using Telerik.Windows.Controls;

namespace CustomerManagement.ChildWindow
{
    /// <summary>
    /// 新建/修改协议单位
    /// </summary>
    public partial class AddUnitWindow : RadWindow
    {
        private readonly AddUnitViewModel _vm;

        public AddUnitWindow(TUProtocolUnit unit)
        {
            InitializeComponent();
            _vm = new AddUnitViewModel(unit);
            DataContext = _vm;
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            // A failed save keeps the dialog open with the entered values.
            if (_vm.Save())
            {
                Close();
            }
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
