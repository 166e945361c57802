using System.Windows;
using System.Windows.Controls;
using Common;
using Common.Control;
using CustomerManagement.ViewModel;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

namespace CustomerManagement.View
{
    /// <summary>
    /// 中介账务查询：按挂账周期、结账状态列出中介挂账（更多里按中介、房号、姓名、入住与挂账日期），分页，合计已结、未结，导出
    /// </summary>
    public partial class IntermediaryAccountQueryView : UserControl
    {
        private readonly IntermediaryAccountQueryViewModel _vm;

        public IntermediaryAccountQueryView(IUnityContainer unity, IRegionManager region)
        {
            InitializeComponent();
            _vm = new IntermediaryAccountQueryViewModel(unity, region);
            DataContext = _vm;
        }

        private void dataPager1_PageChanged(object sender, PageChangedEventArgs e)
        {
            // A page change keeps the filters and only moves the page.
            _vm.Refresh(e.CurrentPageIndex, Constants.Pagesize);
        }

        private void BtnRefresh_Click(object sender, RoutedEventArgs e)
        {
            // The pager is set back to Constants.PageIndex so that the pager and the reloaded data
            // show the same page.
            DataPager1.PageIndex = Constants.PageIndex;
            _vm.Refresh(Constants.PageIndex, Constants.Pagesize);
        }

        private void RadList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selections raised before the view is loaded are ignored, so no query runs during
            // setup.
            if (!IsLoaded)
            {
                return;
            }
            DataPager1.PageIndex = Constants.PageIndex;
            _vm.Refresh(Constants.PageIndex, Constants.Pagesize);
        }

        private void Pander_Collapsed(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            // Collapsing the more panel clears its filters so they stop applying. No refresh runs
            // here; the next query uses the cleared values.
            _vm._MediItem = null;
            _vm._RoomNo = null;
            _vm._OrderName = null;
            _vm._OrderStartTime = null;
            _vm._OrderEndTime = null;
            _vm.BeginDateTime = null;
            _vm.EndDateTime = null;
        }
    }
}
