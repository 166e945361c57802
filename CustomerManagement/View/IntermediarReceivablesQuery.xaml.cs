using System.Windows.Controls;
using Common.Control;
using CustomerManagement.ViewModel;

namespace CustomerManagement.View
{
    /// <summary>
    /// 中介收款查询：按时间、收款类型、支付方式、中介与日期查中介的收款，分页，导出
    /// </summary>
    public partial class IntermediarReceivablesQuery : UserControl
    {
        private readonly IntermediarReceivablesQueryViewModel _vm;

        public IntermediarReceivablesQuery()
        {
            InitializeComponent();
            _vm = new IntermediarReceivablesQueryViewModel();
            DataContext = _vm;
        }

        private void CostDate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged can fire while bindings set initial values during load. IsLoaded
            // skips those so no query runs before the view is shown.
            if (IsLoaded)
            {
                _vm.SelectedCostDateCommand.Execute(null);
            }
        }

        private void ReceivablesType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (IsLoaded)
            {
                _vm.SelectedReceivablesTypeCommand.Execute(null);
            }
        }

        private void PaymentType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (IsLoaded)
            {
                _vm.SelectedPaymentTypeCommand.Execute(null);
            }
        }

        private void dataPager_PageChanged(object sender, PageChangedEventArgs e)
        {
            // The pager's current index is passed as the command parameter. The filters are left
            // as they are.
            _vm.PageChangedCommand.Execute(e.CurrentPageIndex);
        }
    }
}
