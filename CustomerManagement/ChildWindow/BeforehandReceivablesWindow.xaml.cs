/*
 * Dialog for entering an advance payment for a unit or intermediary account. It closes only when
 * the view model's Save succeeds.
 */
using System.Windows;
using CustomerManagement.ViewModel;
using Model.HotelModels;
using Telerik.Windows.Controls;

namespace CustomerManagement.ChildWindow
{
    /// <summary>
    /// 协议单位/中介预收款
    /// </summary>
    public partial class BeforehandReceivablesWindow : RadWindow
    {
        private readonly BeforehandReceivablesViewModel _vm;

        public BeforehandReceivablesWindow(UnitAccountModel unitAccount)
        {
            InitializeComponent();
            _vm = new BeforehandReceivablesViewModel(unitAccount);
            DataContext = _vm;
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            // On failure the dialog stays open, and any message about the failure comes from the
            // view model.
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
