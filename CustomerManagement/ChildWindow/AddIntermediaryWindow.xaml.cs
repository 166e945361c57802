/*
 * Dialog for creating or editing an intermediary. Saving is left to the view model, and the window
 * closes only when Save reports success.
 */
using System.Windows;
using CustomerManagement.ViewModel;
using Model.UserService;
using Telerik.Windows.Controls;

namespace CustomerManagement.ChildWindow
{
    /// <summary>
    /// 新建/修改中介
    /// </summary>
    public partial class AddIntermediaryWindow : RadWindow
    {
        private readonly AddIntermediaryViewModel _vm;

        public AddIntermediaryWindow(TUMedi medi)
        {
            InitializeComponent();
            _vm = new AddIntermediaryViewModel(medi);
            DataContext = _vm;
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            // When Save returns false the window stays open, so the user can correct the input.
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
