/*
 * Shows guest balances page by page through a view model built from the Unity container and Prism
 * region manager and bound as data context; each pager change asks the view model to query the
 * page the event reports, with the shared page size.
 */
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace Reception.Bussiness
{
    /// <summary>
    /// GuestBalanceInquiry.xaml 的交互逻辑
    /// </summary>
    public partial class GuestBalanceInquiry : UserControl
    {
        #region 字段
        private ViewModel.GuestBalanceInquiryVm _vm;
        #endregion
        public GuestBalanceInquiry(IUnityContainer unity, IRegionManager region)
        {
            InitializeComponent();
            // Sets Telerik's localisation manager for the whole process, not just this control.
            Telerik.Windows.Controls.LocalizationManager.Manager = new Telerik.Windows.Controls.LocalizationManager { ResourceManager = Reception.Properties.GridViewResources.ResourceManager };
            _vm = new ViewModel.GuestBalanceInquiryVm(unity, region);
            this.DataContext = _vm; 
        }
        private void BtnExport_Click(object sender, RoutedEventArgs e)
        {
        }

        private void dataPager1_PageChanged(object sender, Common.Control.PageChangedEventArgs e)
        {

            if (_vm == null)
            {
                // Falls back to the DataContext in case the field was never set.
                _vm = this.DataContext as ViewModel.GuestBalanceInquiryVm;
            }
            if (_vm != null)
            {
                _vm.QueryAccoutsOrder(e.CurrentPageIndex, Common.Constants.Pagesize);
            }
        }
    }
}
