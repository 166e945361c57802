/*
 * Window for recording invoices issued against a protocol unit's account. Saving a record or
 * deleting one by double-click both call the view model, and after each successful change the list
 * is reloaded through Refresh. The window stays open until Cancel.
 */
using System.Windows;
using System.Windows.Input;
using Common;
using Common.ShowWindow;
using CustomerManagement.ViewModel;
using Model.HotelService;
using Telerik.Windows.Controls;

namespace CustomerManagement.ChildWindow
{
    /// <summary>
    /// 协议单位应收开发票：登记开票记录（双击记录删除）
    /// </summary>
    public partial class BeInvoiced : RadWindow
    {
        private readonly BeInvoicedVm _vm;

        public BeInvoiced(THUnitAccount unitAccount)
        {
            InitializeComponent();
            _vm = new BeInvoicedVm(unitAccount);
            DataContext = _vm;
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            // After a successful save the window stays open and reloads the records so the new
            // invoice appears.
            if (_vm.SaveHInvoiceRecords())
            {
                _vm.Refresh();
            }
        }

        private void GridRecords_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var record = GridRecords.SelectedItem as THInvoiceRecords;
            // The steps are checked in order. Nothing happens without a selected record, deletion
            // is asked only after the user confirms, and the list refreshes only when the delete
            // succeeds.
            if (record != null && UMessageBox.Show(Constants.TOOLTIPTITLE, "确定删除该开票记录吗?") == true && _vm.DeleteHInvoiceRecords(record))
            {
                _vm.Refresh();
            }
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
