/*
 * Dialog for settling an OTA intermediary account book. The account and the book go to the view
 * model, and the window closes only when Save succeeds.
 */
using System.Windows;
using CustomerManagement.ViewModel;
using Model.HotelModels;
using Model.HotelService;
using Telerik.Windows.Controls;

namespace CustomerManagement.ChildWindow
{
    /// <summary>
    /// OTA 中介账本结账
    /// </summary>
    public partial class OTAAccountClearingWindow : RadWindow
    {
        private readonly OTAAccountClearingVm _vm;

        public OTAAccountClearingWindow(UnitAccountModel unitAccount, THAccountBook accountBook)
        {
            InitializeComponent();
            _vm = new OTAAccountClearingVm(unitAccount, accountBook);
            DataContext = _vm;
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            // A failed save leaves the dialog open.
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
