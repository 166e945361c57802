/*
 * Lists temporary-account order relations page by page, with detail tabs, through a view model
 * built from the Unity container and Prism region manager. Adding opens a TemporaryWindow with no
 * order; settling opens an invoicing window for the clicked row. Reverse checkout first checks
 * permission TSQX0019, then loads that order's accounts with their balance and goes on only if the
 * balance Ye is zero, opening FCheckOutWindow. After each dialog closes, Refresh reloads the
 * pager's current page. Changing tabs asks the view model for details of that tab index and the
 * selected order.
 */
using Common;
using Common.CommonView;
using Common.Event;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using Model;
using Model.HotelModels;
using Model.HotelService;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;
using Reception.AccountsProcessView;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace Reception.Bussiness
{
    /// <summary>
    /// TemporaryAcc.xaml 的交互逻辑
    /// </summary>
    public partial class TemporaryAcc : UserControl
    {
        #region 字段
        private ViewModel.TemporaryAccVm _vm;
        #endregion
        public TemporaryAcc(IUnityContainer unity, IRegionManager region)
        {
            InitializeComponent();
            _vm = new ViewModel.TemporaryAccVm(unity, region);
            this.DataContext = _vm;
        }
        #region 事件
        private void BtnAdd_Click(object sender, RoutedEventArgs e)
        {
            if (_vm == null)
            {
                _vm = this.DataContext as ViewModel.TemporaryAccVm;
            }
            // Passing null opens the window without an existing order; it is modal, so Refresh
            // runs after it closes.
            var win = new AccountsProcessView.TemporaryWindow(null);
            win.ShowDialog();
            Refresh();
        }
        /// <summary>
        /// 反结账
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnAntiSet_Click(object sender, RoutedEventArgs e)
        {
            //权限验证
            if (!User.VerifyAuthority(Constants.TSQX0019))
            {
                // Without the permission the handler stops before any account data is read.
                return;
            }

            if (_vm == null)
            {
                _vm = this.DataContext as ViewModel.TemporaryAccVm;
            }
            RadButton btn = sender as RadButton;
            OrderRelaModel model = btn.DataContext as OrderRelaModel;
            if (model == null)
                return;
            //判断这个订单的账务是否平衡
            THAccounts HAccountsItem = new THAccounts();
            BalanceMode<Accounts> modelAccount = new BalanceMode<Accounts>();
            HAccountsItem._rela_code = model._rela_code;
            // The lookup is keyed only by the order's rela code copied into an otherwise new
            // THAccounts.
            modelAccount = HotelConnect.SearchHAccountsAndBalance(HAccountsItem, "#");
            // Only a balance of exactly 0 passes; 12.5, -3 or no value at all show the message and
            // stop.
            if (modelAccount.OrderAccount.Ye != 0 || modelAccount.OrderAccount.Ye == null)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "该订单账务不平,不能反结账!" });
                return;
            }
            // Opened only once the balance check passed; Refresh follows when it closes.
            var win = new FCheckOutWindow(model, "1");
            win.ShowDialog();
            Refresh();
        }
        private void BtnSettle_Click(object sender, RoutedEventArgs e)
        {
            if (_vm == null)
            {
                _vm = this.DataContext as ViewModel.TemporaryAccVm;
            }
            RadButton btn = sender as RadButton;
            OrderRelaModel model = btn.DataContext as OrderRelaModel;
            if (model == null)
                return;
            // Modal, so the list is reloaded only after invoicing finishes.
            var win = new InvoicingWindow(model, "1");
            win.ShowDialog();
            Refresh();
        }

        private void Refresh()
        {
            if (_vm == null)
            {
                _vm = this.DataContext as ViewModel.TemporaryAccVm;
            }
            if (_vm != null)
            {
                _vm.QueryUOrderRela(DataPager1.PageIndex, Constants.Pagesize);
            }
        }
        private void BtnExport_Click(object sender, RoutedEventArgs e)
        {
        }

        private void RadTabControl_OnSelectionChanged(object sender, RadSelectionChangedEventArgs e)
        {
            if (_vm == null)
            {
                _vm = this.DataContext as ViewModel.TemporaryAccVm;
            }
            RadTabControl RadOrder = sender as RadTabControl;
            if (RadOrder == null)
                return;
            // SelectedIndex is -1 when no tab is selected, and then there is nothing to query.
            int AccoutsIndex = RadOrder.SelectedIndex;
            if (AccoutsIndex == -1)
                return;
            // May be null when no order row is selected; it is still passed to QueryInfo.
            OrderRelaModel ordermodel = RadGvOrder.SelectedItem as OrderRelaModel;
            if (_vm != null)
            {
                _vm.QueryInfo(AccoutsIndex, ordermodel);
            }
        }

        private void dataPager1_PageChanged(object sender, Common.Control.PageChangedEventArgs e)
        {

            if (_vm == null)
            {
                _vm = this.DataContext as ViewModel.TemporaryAccVm;
            }
            if (_vm != null)
            {
                // Uses the page index carried by the event rather than reading DataPager1, with
                // the shared page size.
                _vm.QueryUOrderRela(e.CurrentPageIndex, Constants.Pagesize);
            }
        }
        #endregion
    }
}
