/*
 * Shows the invoicing dialog for one order-related model, owned by the main window and bound to a
 * view model built from that model. Confirming saves the invoice records and closes the window
 * only on success. Deleting a listed record first checks a permission, then removes the record
 * through the view model and refreshes the list.
 */
using System.Windows;
using Reception.ViewModel;
using Telerik.Windows.Controls;
using Model.UserModels;
using Common;
using Common.Event;
using Model.HotelService;

// ReSharper disable once CheckNamespace
namespace Reception.Bussiness
{
    /// <summary> 社保开票 发票代开</summary>
    public partial class BeInvoiced : RadWindow
    {
        private BeInvoicedVm _vm;

        public BeInvoiced(OrderRelaModel orderRelaModel)
        {
            InitializeComponent();
            Owner = System.Windows.Application.Current.MainWindow;
            _vm = new BeInvoicedVm(orderRelaModel);
            DataContext = _vm;
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            // When the save reports failure, the window stays open so the user can correct the
            // input and try again.
            if (_vm.SaveHInvoiceRecords())
            {
                CustomShowMessage.ShowMessage?.Invoke(null, new EventHandlerArgs {Message = "开票成功" });
                Close();
            }
        }

        private void BtnDelete_Click(object sender, RoutedEventArgs e)
        {
            if (!User.VerifyAuthority(Constants.TSQX0050))
            {
                return;
            }
            if (_vm == null)
            {
                _vm = (DataContext as BeInvoicedVm);
            }
            var btn = sender as RadButton;
            // The record is the clicked button's DataContext, which is the row that hosts the
            // button; anything that is not a THInvoiceRecords is ignored.
            var his = (btn?.DataContext) as THInvoiceRecords;
            if (his == null)
            {
                return;
            }
            bool dltb = _vm.DeleteHInvoiceRecords(his);
            if (dltb)
            {
                CustomShowMessage.ShowMessage?.Invoke(null, new EventHandlerArgs { Message = "删除成功" });
                _vm.Refresh();
            }
        }
    }
}
