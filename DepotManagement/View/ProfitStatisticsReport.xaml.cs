using System.Windows.Controls;
using DepotManagement.ViewModels;

namespace DepotManagement.View
{
    /// <summary>
    /// 利润统计：按快捷日期（或展开后按商品、起止日期）查商品销售的成本、销售金额与利润，可导出
    /// </summary>
    public partial class ProfitStatisticsReport : UserControl
    {
        private readonly ProfitStatisticsReportVm _vm;

        public ProfitStatisticsReport(ProfitStatisticsReportVm vm)
        {
            InitializeComponent();
            _vm = vm;
            DataContext = _vm;
        }

        private void OrderDate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _vm.SelectDateCommand.Execute(null);
        }
    }
}
