/*
 * Provides an invoice record search screen. The query button, invoice type selection and paging
 * all call SearchInvoiceRecords on the bound view model: the first two start from the configured
 * first page, and the pager uses its current page. A toggle shows or hides extra filters, and a
 * permission-checked delete removes a row's record and runs the search again. Each handler falls
 * back to the DataContext when the view model field is null.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using Model.HotelService;
using Telerik.Windows.Controls;
using Reception.ViewModel;
using Common;
using Common.Event;
using Common.Control;

// ReSharper disable once CheckNamespace
namespace Reception.Bussiness
{
    /// <summary>
    /// QueryInvoice.xaml 的交互逻辑
    /// </summary>
    public partial class QueryInvoice : UserControl
    {

        private QueryInvoiceVm _vm;

        public QueryInvoice()
        {
            InitializeComponent();
            _vm = new QueryInvoiceVm();
            DataContext = _vm;
        }

        private void RbtQueryClick(object sender, RoutedEventArgs e)
        {
            if (_vm == null)
            {
                _vm = (DataContext as QueryInvoiceVm);
            }
            _vm.SearchInvoiceRecords(Constants.PageIndex, Constants.Pagesize);
        }

        private void LBoxInvoiceType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_vm == null)
            {
                _vm = (DataContext as QueryInvoiceVm);
            }
            _vm.SearchInvoiceRecords(Constants.PageIndex, Constants.Pagesize);
        }

        private void dataPager1_PageChanged(object sender, PageChangedEventArgs e)
        {
            if (_vm == null)
            {
                _vm = (DataContext as QueryInvoiceVm);
            }
            _vm.SearchInvoiceRecords(e.CurrentPageIndex, Constants.Pagesize);
        }

        private void BtnHQuery_Click(object sender, RoutedEventArgs e)
        {
            if (_vm == null)
            {
                _vm = (DataContext as QueryInvoiceVm);
            }
            if (_vm != null)
            {
                _vm.IsInquiry = !_vm.IsInquiry;
            }
            if (_vm != null)
            {
                _vm.IsRemark = _vm.IsInquiry ? "更多<<" : "更多>>";
            }
            // Collapsing the extra filters resets the date range, name and room values held in the
            // hidden fields.
            if (_vm != null && !_vm.IsInquiry)
            {
                _vm.BeginDateTime = default(DateTime?);
                _vm.EndDateTime = default(DateTime?);
                _vm.Name = null;
                _vm.Roomn = null;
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
                _vm = (DataContext as QueryInvoiceVm);
            }
            RadButton btn = sender as RadButton;
            // The record comes from the DataContext of the clicked button, which is the row that
            // hosts it.
            THInvoiceRecords his = ((btn == null) ? null : (btn.DataContext as THInvoiceRecords));
            if (his == null)
            {
                return;
            }
            bool dltb = _vm.DeleteHInvoiceRecords(his);
            if (dltb)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "删除成功" });
                // After a delete, the search runs again at the pager's current page and size, so
                // the user stays on the same page.
                _vm.SearchInvoiceRecords(this.DataPager1.PageIndex, this.DataPager1.PageSize);
            }
        }
    }
}
