/*
 * Shows order relations page by page through a view model built from the Unity container and Prism
 * region manager, bound as data context. Settling a row opens an invoicing window for that row's
 * order and, once it closes, reloads the pager's current page; moving the pager loads the new
 * page. Each handler falls back to the DataContext if the view-model field is null.
 */
using Common;
using Common.CommonView;
using Model;
using Model.HotelService;
using Model.UserModels;
using Model.UserService;
using Reception.AccountsProcessView;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Prism.Regions;

namespace Reception.Bussiness
{
    /// <summary>
    /// GoNodesGuestFolio.xaml 的交互逻辑
    /// </summary>
    public partial class GoNodesGuestFolio : UserControl
    {
        #region 字段
        private ViewModel.GoNodesGuestFolioVm _vm;
        #endregion
        public GoNodesGuestFolio(IUnityContainer unity, IRegionManager region)
        {
            InitializeComponent();
            // Replaces Telerik's localisation manager for the whole process, so every Telerik
            // control, not only this grid, takes its texts from GridViewResources.
            Telerik.Windows.Controls.LocalizationManager.Manager = new Telerik.Windows.Controls.LocalizationManager { ResourceManager = Reception.Properties.GridViewResources.ResourceManager };
            _vm = new ViewModel.GoNodesGuestFolioVm(unity,region);
            this.DataContext = _vm; 
        }
        #region 事件
        private void BtnSettle_Click(object sender, RoutedEventArgs e)
        {
            if (_vm == null)
            {
                _vm = this.DataContext as ViewModel.GoNodesGuestFolioVm;
            }
            RadButton btn = sender as RadButton;
            // The clicked button's DataContext is its grid row's item; rows holding anything else
            // are ignored.
            OrderRelaModel model = btn.DataContext as OrderRelaModel;
            if (model == null)
                return;
            var win = new InvoicingWindow(model,"");
            // ShowDialog blocks, so Refresh runs only after the invoicing window closes.
            win.ShowDialog();
            Refresh();
        }

        private void Refresh()
        {
            if (_vm == null)
            {
                _vm = this.DataContext as ViewModel.GoNodesGuestFolioVm;
            }
            if (_vm != null)
            {
                // Reloads the page the pager currently shows, using the shared page size.
                _vm.QueryUOrderRela(DataPager1.PageIndex, Constants.Pagesize);
            }
        }

        private void BtnExport_Click(object sender, RoutedEventArgs e)
        {
        }

        private void dataPager1_PageChanged(object sender, Common.Control.PageChangedEventArgs e)
        {

            if (_vm == null)
            {
                _vm = this.DataContext as ViewModel.GoNodesGuestFolioVm;
            }
            if (_vm != null)
            {
                _vm.QueryUOrderRela(e.CurrentPageIndex, Constants.Pagesize);
            }
        }
        #endregion
    }
}
