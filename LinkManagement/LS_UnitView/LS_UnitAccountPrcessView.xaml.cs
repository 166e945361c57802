/*
 * A view for processing unit accounts that creates its view model from the Unity container and
 * region manager and binds it as the DataContext. Each row's tab control and buttons use that
 * row's UnitAccountModel, which is tagged with CustomType.单位 before it is passed on. Changing tabs
 * reloads that item for the selected tab index. The two action buttons open modal windows and then
 * reload the list from the first page. The first pager reloads the page it reports, while the
 * other two only store the page index and set IsBusyThis.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Telerik.Windows.Controls;
using CustomerManagement.ViewModel;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Prism.Regions;
using Model.HotelModels;
using Model.HotelService;
using CustomerManagement.ChildWindow;
using Common;
using Common.Control;

namespace LinkManagement.LS_UnitView
{
    public partial class LS_UnitAccountPrcessView : UserControl
    {
        UnitAccountPrcessViewModel _vm;
        public LS_UnitAccountPrcessView(IUnityContainer unity, IRegionManager region)
        {
            InitializeComponent();
            this._vm = new UnitAccountPrcessViewModel(unity, region);
            this.DataContext = _vm;
        }

        #region 事件
        private void RadTabControl_SelectionChanged(object sender, Telerik.Windows.Controls.RadSelectionChangedEventArgs e)
        {
            // Each handler reads the view model back from DataContext, so a replaced DataContext
            // takes effect here.
            this._vm = this.DataContext as UnitAccountPrcessViewModel;
            var tabControl = sender as RadTabControl;
            // The row comes from the tab control's DataContext, not from a grid selection, so each
            // row's tab control carries its own account.
            UnitAccountModel SelectedItem = tabControl.DataContext as UnitAccountModel;
            // The page index is reset to the constant start page before RefreshItem, so each tab
            // switch starts from that page.
            this._vm.pageIndex = Common.Constants.PageIndex;
            // The enum value is cast to short because that is the field's type.
            SelectedItem._custom_type = (short)CustomType.单位;
            _vm.RefreshItem(SelectedItem, tabControl.SelectedIndex);
        }
        private void Beforehand_Click(object sender, RoutedEventArgs e)
        {
            this._vm = this.DataContext as UnitAccountPrcessViewModel;
            var btn = sender as RadButton;
            UnitAccountModel unit = btn.DataContext as UnitAccountModel;
            unit._custom_type = (short)CustomType.单位;
            BeforehandReceivablesWindow SelectedItem = new BeforehandReceivablesWindow(unit);
            // ShowDialog blocks until the window closes, so the refresh below sees its changes and
            // always goes back to Common.Constants.PageIndex, not the pager's current page.
            SelectedItem.ShowDialog();
            this._vm.Refresh(Common.Constants.PageIndex, Common.Constants.Pagesize);
        }
        private void AccountClearing_Click(object sender, RoutedEventArgs e)
        {
            this._vm = this.DataContext as UnitAccountPrcessViewModel;
            var btn = sender as RadButton;
            UnitAccountModel unit = btn.DataContext as UnitAccountModel;
            unit._custom_type = (short)CustomType.单位;
            AccountClearingWindow SelectedItem = new AccountClearingWindow(unit);
            // Same flow as Beforehand_Click, but it opens the account clearing window.
            SelectedItem.ShowDialog();
            this._vm.Refresh(Common.Constants.PageIndex, Common.Constants.Pagesize);
        }
        #endregion

        #region 分页事件
        private void dataPager1_PageChanged(object sender, PageChangedEventArgs e)
        {
            if (this._vm == null)
            {
                this._vm = this.DataContext as UnitAccountPrcessViewModel;
            }
            if (this._vm != null)
            {
                // Reloads the page the pager reports, using the fixed page size.
                this._vm.Refresh(e.CurrentPageIndex, Common.Constants.Pagesize);
            }
        }

        private void dataPager3_PageChanged(object sender, PageChangedEventArgs e)
        {
            if (this._vm == null)
            {
                this._vm = this.DataContext as UnitAccountPrcessViewModel;
            }
            if (this._vm != null)
            {
                // No Refresh call here; the view model only gets the new page index and the busy
                // flag.
                this._vm.pageIndex = e.CurrentPageIndex;
                this._vm.IsBusyThis = true;
            }
        }

        private void dataPager2_PageChanged(object sender, PageChangedEventArgs e)
        {
            if (this._vm == null)
            {
                this._vm = this.DataContext as UnitAccountPrcessViewModel;
            }
            if (this._vm != null)
            {
                this._vm.pageIndex = e.CurrentPageIndex;
                this._vm.IsBusyThis = true;
            }
        }
        #endregion
    }

}
