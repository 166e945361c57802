/*
 * Binds a BeInvoicedVm built from one card-consumption record; save and delete each reload the
 * view model's data only when the view model reports success.
 */
using System.Windows;
using MemberManagement.ViewModel;
using Model.HotelService;
using Model.MemberService;

namespace MemberManagement.ChildWindow
{
    /// <summary>
    /// 会员卡消费开发票
    /// </summary>
    public partial class BeInvoiced : Window
    {
        private readonly BeInvoicedVm _vm;

        public BeInvoiced(TMemberCardConsume memberCardConsume)
        {
            InitializeComponent();
            Owner = Application.Current.MainWindow;
            _vm = new BeInvoicedVm(memberCardConsume);
            DataContext = _vm;
        }

        private void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            if (_vm.SaveHInvoiceRecords())
            {
                _vm.Refresh();
            }
        }

        private void BtnDelete_Click(object sender, RoutedEventArgs e)
        {
            // The record comes from the clicked element's DataContext; if that is not a
            // THInvoiceRecords, the as cast yields null and nothing is deleted.
            var record = ((FrameworkElement)sender).DataContext as THInvoiceRecords;
            if (record != null && _vm.DeleteHInvoiceRecords(record))
            {
                _vm.Refresh();
            }
        }
    }
}
