/*
 * Code-behind for unit account processing, built with a Unity container and a region manager that
 * are handed straight to UnitAccountPrcessViewModel. A tab change resets the view model's page and
 * reloads the item for the newly selected tab. The advance-receipt and checkout buttons read the
 * UnitAccountModel bound to the clicked button, open a modal window for it, and reload from the
 * start page after it closes. The main pager calls Refresh directly. The other two pagers only set
 * pageIndex and IsBusyThis, which leaves any reloading to the view model.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using CustomerManagement.ViewModel;
using Model.HotelService;
using Model.HotelModels;
using CustomerManagement.ChildWindow;
using Common;
using Common.Control;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Prism.Regions;

namespace CustomerManagement.View
{
    public partial class UnitAccountPrcessView : UserControl
    {
        /// <summary>
        /// The tab and button handlers always re-read this from DataContext, so they follow a
        /// replaced DataContext, while the pager handlers fetch it only when it is null.
        /// </summary>
        UnitAccountPrcessViewModel _vm;
        public UnitAccountPrcessView(IUnityContainer unity, IRegionManager region)
        {
            InitializeComponent();
            _vm = new UnitAccountPrcessViewModel(unity, region);
            this.DataContext = _vm;  
        }

        //选项卡切换事件
        private void RadTabControl_SelectionChanged(object sender, Telerik.Windows.Controls.RadSelectionChangedEventArgs e)
        {
            _vm = this.DataContext as UnitAccountPrcessViewModel;
            RadTabControl item = sender as RadTabControl;
            // The account comes from the tab control's own DataContext, not from the selected tab
            // item.
            UnitAccountModel _UnitAccount = item.DataContext as UnitAccountModel;
            //在选项卡发生切换后，将页码恢复到1
            _vm.pageIndex = Constants.PageIndex;
            // Each path that works on an account sets _custom_type to 0 before using it.
            _UnitAccount._custom_type = 0;
            // Passes the account together with the index of the tab just selected.
            _vm.RefreshItem(_UnitAccount, item.SelectedIndex);
        }

        //预收按钮
        private void Beforehand_Click(object sender, RoutedEventArgs e)
        {
            _vm = this.DataContext as UnitAccountPrcessViewModel;
            RadButton btn = sender as RadButton;
            UnitAccountModel _UnitAccount = btn.DataContext as UnitAccountModel;
            _UnitAccount._custom_type = 0;
            BeforehandReceivablesWindow BeforehandReceivablesWin = new BeforehandReceivablesWindow(_UnitAccount);
            // ShowDialog blocks, so the Refresh below runs only after the window closes and always
            // reloads Constants.PageIndex, whatever page was shown before.
            BeforehandReceivablesWin.ShowDialog();
            _vm.Refresh(Constants.PageIndex, Constants.Pagesize);
        }

        //结账按钮
        private void AccountClearing_Click(object sender, RoutedEventArgs e)
        {
            _vm = this.DataContext as UnitAccountPrcessViewModel;
            RadButton btn = sender as RadButton;
            UnitAccountModel _UnitAccount = btn.DataContext as UnitAccountModel;
            _UnitAccount._custom_type = 0;
            // The checkout window gets the unit account together with a newly constructed, empty
            // THAccountBook.
            AccountClearing AccountClearingWin = new AccountClearing(_UnitAccount, new THAccountBook());
            AccountClearingWin.ShowDialog();
            _vm.Refresh(Constants.PageIndex, Constants.Pagesize);
        }

        #region 大页码事件
        private void dataPager1_PageChanged(object sender, Common.Control.PageChangedEventArgs e)
        {
            if (_vm == null)
            {
                _vm = this.DataContext as UnitAccountPrcessViewModel;
            }
            if (_vm != null)
            {
                // Reloads the main list at the page the user chose, with the shared page size.
                _vm.Refresh(e.CurrentPageIndex, Constants.Pagesize);
            }


        }

       
        /// <summary>
        /// 财务应收列表分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataPager2_PageChanged(object sender, PageChangedEventArgs e)
        {
            if (_vm == null)
            {
                _vm = this.DataContext as UnitAccountPrcessViewModel;
            }
            if (_vm != null)
            {
                // No Refresh is called here. Only the page number and the busy flag are set on the
                // view model.
                _vm.pageIndex = e.CurrentPageIndex;
                _vm.IsBusyThis = true;
            }
        }

        /// <summary>
        /// 费用消费分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataPager3_PageChanged(object sender, PageChangedEventArgs e)
        {
            if (_vm == null)
            {
                _vm = this.DataContext as UnitAccountPrcessViewModel;
            }
            if (_vm != null)
            {
                _vm.pageIndex = e.CurrentPageIndex;
                _vm.IsBusyThis = true;
            }
        }
        #endregion
    }
}
