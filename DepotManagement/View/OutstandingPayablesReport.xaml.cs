using System.Windows.Controls;
using DepotManagement.ViewModels;

namespace DepotManagement.View
{
    /// <summary>
    /// 应付欠款：按供应商、日期查每个供应商的采购、退货、付款、退款金额
    /// </summary>
    public partial class OutstandingPayablesReport : UserControl
    {
        public OutstandingPayablesReport(OutstandingPayablesReportVm vm)
        {
            InitializeComponent();
            DataContext = vm;
        }
    }
}
