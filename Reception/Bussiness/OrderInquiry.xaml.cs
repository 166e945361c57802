/*
 * Code-behind for an order inquiry screen whose view model is built from the injected container
 * and region manager and set as the DataContext. The order type, date and standard type list-box
 * selections, together with a page index, feed every list reload through QueryBySelectOrderList.
 * Row buttons fetch the order's relation record from the user service by order number. They then
 * open a modal dialog (reverse checkout, settlement or invoicing), or call the view model to roll
 * back a checkout, and afterwards reload the page that is showing. Most handlers first re-read the
 * view model from DataContext when the field is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Common;
using Common.Control;
using Common.Event;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using Model;
using Model.UserModels;
using Model.UserService;
using Reception.AccountsProcessView;
using Reception.ViewModel;
using Telerik.Windows.Controls;

namespace Reception.Bussiness
{
    /// <summary>
    /// OrderInquiry.xaml 的交互逻辑
    /// </summary> 
    public partial class OrderInquiry
    {
        /// <summary>
        /// ViewModel
        /// </summary>
        private OrderInquiryVm _vm;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="unity"></param>
        /// <param name="region"></param>
        public OrderInquiry(IUnityContainer unity, IRegionManager region)
        {
            // InitializeComponent must run first so the named controls (list boxes, pager, grid)
            // exist before any handler can touch them.
            InitializeComponent();

            // The same instance is kept in _vm and used as the DataContext, so the DataContext
            // fallback in the handlers only matters if _vm is ever null.
            _vm = new OrderInquiryVm(unity, region);
            DataContext = _vm;
          
        }

        /// <summary>
        /// 订单类型选择改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LBoxOrderType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_vm == null) _vm = DataContext as OrderInquiryVm;
            // All three selections are required. If any list box has nothing selected, no query is
            // issued.
            if (LBoxOrderType.SelectedItem == null || LBoxOrderDate.SelectedItem == null || LBoxStandardType.SelectedItem == null)
                return;

            var orderInquiryType = LBoxOrderType.SelectedItem as OrderInquiryType;
            var orderInquiryDate = LBoxOrderDate.SelectedItem as OrderInquiryDate;
            var orderInquiryStandradType = LBoxStandardType.SelectedItem as OrderInquiryStandardType;

            // A changed filter resets the pager to Constants.PageIndex before querying, so the new
            // result set starts at that page rather than at the page that was showing.
            DataPager1.PageIndex = Constants.PageIndex;

            //根据订单查询方式查询
            if (_vm != null) _vm.QueryBySelectOrderList(orderInquiryType, orderInquiryDate, orderInquiryStandradType, DataPager1.PageIndex, Constants.Pagesize, _vm.IsInquiry);
        }

        /// <summary>
        /// 反结账
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnAntiSet_Click(object sender, RoutedEventArgs e)
        {
            #region 判定当前账号的权限
            //判定当前账号的权限
            if (!User.VerifyAuthority(Constants.TSQX0019))
            {
                // Without the TSQX0019 authority the click stops here. Any message to the user is
                // left to User.VerifyAuthority.
                return;
            }
            #endregion
            if (_vm == null) _vm = DataContext as OrderInquiryVm;
            // The button's DataContext is the grid row's OrderQueryModel, so the clicked row
            // identifies the order.
            RadButton btn = sender as RadButton;
            OrderQueryModel model = btn.DataContext as OrderQueryModel;
            if (model == null) return;
            // The relation record is fetched fresh by order number, and only the first entry of
            // the returned page is used.
            OrderRelaModel orderRelaModel = Model.ServiceConnect.UserConnect.QueryUOrderRelaPage(new TUOrderRela { _order_no = model._order_no }).List.FirstOrDefault();
            //账务信息
            if (model.UOrder != null && !string.IsNullOrEmpty(model.UOrder._medi_code))
            {
                string mediaName = string.Empty;
                // The guard above reads the row model's media code, but this check and the order
                // type check read the fetched relation record.
                if (orderRelaModel.UOrder._medi_code == "OTA-CTRIP-PRE" || orderRelaModel.UOrder._medi_code == "OTA-CTRIP-CASH")
                {

                    // An order with one of these two media codes and order type "7" is refused
                    // with a message before any account lookup.
                    if (orderRelaModel.UOrder._order_type == "7" && !string.IsNullOrEmpty(orderRelaModel.UOrder._order_type))
                    {
                        mediaName = "携程";
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = mediaName + "闪住订单不能反结账" });
                        return;
                    }
                }

            }

            // The account lookup key depends on the relation record's group mark.
            Model.HotelService.THAccounts _entity = new Model.HotelService.THAccounts();
            Model.HotelModels.BalanceMode<Model.HotelModels.Accounts> _mode = new Model.HotelModels.BalanceMode<Model.HotelModels.Accounts>();

            // Group mark "1", and any value other than "1" or "2", both look up by relation code
            // with "#" as the second argument. Only "2" takes a different path.
            if (orderRelaModel._group_mark == "1")
            {
                _entity._rela_code = orderRelaModel._rela_code;
                _mode = Model.ServiceConnect.HotelConnect.SearchHAccountsAndBalance(_entity, "#");

            }
            else if (orderRelaModel._group_mark == "2")
            {
                // For group mark "2", the team for the relation code is loaded so that its
                // _male_code can be passed as the lookup's second argument.
                var team = Model.ServiceConnect.UserConnect.SearchUTeam(new TUTeam { _rela_code = orderRelaModel._rela_code }).FirstOrDefault();

                // With no room number, the relation code fills both _no and _related_order_no.
                // Otherwise the order number fills both.
                if (string.IsNullOrWhiteSpace(orderRelaModel.RoomNumber))
                {
                    _entity._no = orderRelaModel._rela_code;
                    _entity._related_order_no = orderRelaModel._rela_code;
                }
                else
                {
                    _entity._no = orderRelaModel._order_no;
                    _entity._related_order_no = orderRelaModel._order_no;
                }
                _mode = Model.ServiceConnect.HotelConnect.SearchHAccountsAndBalance(_entity, team._male_code);
            }
            else
            {
                _entity._rela_code = orderRelaModel._rela_code;
                _mode = Model.ServiceConnect.HotelConnect.SearchHAccountsAndBalance(_entity, "#");
            }
            // Reverse checkout continues only when the order account's Ye is exactly zero. Any
            // other value stops with a message that the accounts do not balance.
            if (_mode.OrderAccount.Ye != 0 || _mode.OrderAccount.Ye == null)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "该订单账务不平,不能反结账!" });

                return;

            }
            
            // ShowDialog blocks, so Refresh runs only after the dialog closes, whatever the user
            // did in it.
            FCheckOutWindow fCheckOutWindow = new FCheckOutWindow(orderRelaModel,"");

            fCheckOutWindow.ShowDialog();
            Refresh();
        }

        /// <summary>
        /// 点击结账操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnSettle_Click(object sender, RoutedEventArgs e)
        {
                      
            if (_vm == null) _vm = DataContext as OrderInquiryVm;

            // As in the other row buttons, the clicked button's DataContext supplies the order
            // row.
            RadButton btn = sender as RadButton;
            OrderQueryModel model = btn.DataContext as OrderQueryModel;
            if (model == null) return;

            //账务信息
            OrderRelaModel orderRelaModel = Model.ServiceConnect.UserConnect.QueryUOrderRelaPage(new TUOrderRela { _order_no = model._order_no }).List.FirstOrDefault();
            //是否开票
            if ("0".Equals(model._invoic_state))
            {
                //进入开票页面
                var inInvs = new InvoicingWindow(orderRelaModel,"");
                // When the row's _invoic_state is "0", only the invoicing window opens. No
                // settlement window follows in the same click.
                inInvs.ShowDialog();
            }
            else
            {

                // The row model's UOrder decides whether order type "7" gets its own window, while
                // the type itself is read from the relation record.
                if (model.UOrder != null)
                {
                    if (orderRelaModel.UOrder._order_type == "7" && !string.IsNullOrEmpty(orderRelaModel.UOrder._order_type))
                    {
                        // Order type "7" opens CripAccountsProcessWindow, keyed by the relation
                        // code and order number.
                        var accWindow = new CripAccountsProcessWindow(new RoomMaxStateModel { _rela_code = orderRelaModel._rela_code, _order_no = orderRelaModel._order_no });
                        accWindow.ShowDialog();

                    }
                    else if (orderRelaModel.UOrder._order_type == "6")
                    {
                        // Order type "6" opens the credit settlement window in both branches.
                        CreditInAccountsProcessWindow accWindow = new CreditInAccountsProcessWindow(new RoomMaxStateModel { _rela_code = orderRelaModel._rela_code, _order_no = orderRelaModel._order_no });
                        accWindow.ShowDialog();
                    }
                    else
                    {
                        // Every other order type opens the general AccountsProcessWindow with 1 as
                        // its second argument.
                        AccountsProcessWindow accWindow = new AccountsProcessWindow(new RoomMaxStateModel { _rela_code = orderRelaModel._rela_code, _order_no = orderRelaModel._order_no }, 1);
                        accWindow.ShowDialog();
                    }

                }
                else
                {
                    // Without a row UOrder, type "7" is not singled out and falls through to the
                    // general window.
                    if (orderRelaModel.UOrder._order_type == "6")
                    {
                        CreditInAccountsProcessWindow accWindow = new CreditInAccountsProcessWindow(new RoomMaxStateModel { _rela_code = orderRelaModel._rela_code, _order_no = orderRelaModel._order_no });
                        accWindow.ShowDialog();
                    }
                    else
                    {
                        AccountsProcessWindow accWindow = new AccountsProcessWindow(new RoomMaxStateModel { _rela_code = orderRelaModel._rela_code, _order_no = orderRelaModel._order_no }, 1);
                        accWindow.ShowDialog();
                    }

                }

            }
            // The list is reloaded after whichever dialog was shown, keeping the current page.
            Refresh();


        }

        /// <summary>
        /// 刷新
        /// </summary>
        private void Refresh()
        {
            if (_vm == null) _vm = DataContext as OrderInquiryVm;
            // Only order type and date are required here. The standard type may be null and is
            // passed on as null.
            if (LBoxOrderType.SelectedItem == null || LBoxOrderDate.SelectedItem == null)
                return;

            var orderInquiryType = LBoxOrderType.SelectedItem as OrderInquiryType;
            var orderInquiryDate = LBoxOrderDate.SelectedItem as OrderInquiryDate;
            var orderInquiryStandradType = LBoxStandardType.SelectedItem as OrderInquiryStandardType;

            //根据订单查询方式查询
            if (_vm != null) _vm.QueryBySelectOrderList(orderInquiryType, orderInquiryDate, orderInquiryStandradType, DataPager1.PageIndex, Constants.Pagesize, _vm.IsInquiry);
        }

        /// <summary>
        /// 高级查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnHQuery_Click(object sender, RoutedEventArgs e)
        {
            if (_vm == null) _vm = DataContext as OrderInquiryVm;
            // Each click toggles advanced query mode.
            if (_vm != null) _vm.IsInquiry = !_vm.IsInquiry;
            // The label text follows the new mode, so it always matches IsInquiry.
            if (_vm != null) _vm.IsRemark = _vm.IsInquiry ? "更多<<" : "更多>>";


            // Switching advanced mode off clears its text and date filters and resets each
            // selector to its first entry. Channel, MarketType and CheckInStandardObc must each
            // hold at least one item, or indexing [0] throws.
            if (_vm != null && !_vm.IsInquiry)
            {
                _vm.BeginDateTime = null;
                _vm.EndDateTime = null;
                _vm.Name = null;
                _vm.Roomn = null;
                _vm.SelectChannel = _vm.Channel[0];
                _vm.SelectMarketType = _vm.MarketType[0];
                _vm.SelectCheckInStandard = _vm.CheckInStandardObc[0];
            }
        }


        /// <summary>
        /// 筛选查询条件下的订单查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RbtQueryClick(object sender, RoutedEventArgs e)
        {
            if (_vm == null) _vm = DataContext as OrderInquiryVm;
            if (LBoxOrderType.SelectedItem == null || LBoxOrderDate.SelectedItem == null)
                return;

            var orderInquiryType = LBoxOrderType.SelectedItem as OrderInquiryType;
            var orderInquiryDate = LBoxOrderDate.SelectedItem as OrderInquiryDate;
            var orderInquiryStandradType = LBoxStandardType.SelectedItem as OrderInquiryStandardType;
            // The pager is reset before an explicit query.
            DataPager1.PageIndex = Constants.PageIndex;

            //根据订单查询方式查询
            if (_vm != null) _vm.QueryBySelectOrderList(orderInquiryType, orderInquiryDate, orderInquiryStandradType, Constants.PageIndex, Constants.Pagesize, true);

        }



        /// <summary>
        /// 查询可选内容点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnQueryInfo_Click(object sender, RoutedEventArgs e)
        {
        }
        /// <summary>
        /// 选中事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadTabControl1_OnSelectionChanged(object sender, RadSelectionChangedEventArgs e)
        {
            if (_vm == null) _vm = DataContext as OrderInquiryVm;
            RadTabControl tabcontrol = sender as RadTabControl;
            if (tabcontrol == null) return;
            //定位到这个tabitem  
            int index = tabcontrol.SelectedIndex;
            // An index of -1 means no tab is selected, so no detail query is made.
            if (index == -1) return;
            // With no grid row selected this is null and is passed to QueryInfo as null.
            var model = RadGvOrder.SelectedItem as OrderQueryModel;
            if (_vm != null) _vm.QueryInfo(index, model);
        }
        private void dataPager1_PageChanged(object sender, PageChangedEventArgs e)
        {
            if (_vm == null) _vm = DataContext as OrderInquiryVm;
            if (LBoxOrderType.SelectedItem == null || LBoxOrderDate.SelectedItem == null)
                return;

            // Paging keeps the current filters and asks for e.CurrentPageIndex instead of
            // resetting the page.
            var orderInquiryType = LBoxOrderType.SelectedItem as OrderInquiryType;
            var orderInquiryDate = LBoxOrderDate.SelectedItem as OrderInquiryDate;
            var orderInquiryStandradType = LBoxStandardType.SelectedItem as OrderInquiryStandardType;

            //根据订单查询方式查询
            if (_vm != null)
                _vm.QueryBySelectOrderList(orderInquiryType, orderInquiryDate, orderInquiryStandradType, e.CurrentPageIndex, Constants.Pagesize,
                    _vm.IsInquiry);
        }
        /// <summary>
        /// 取消结账
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnRoolback_Click(object sender, RoutedEventArgs e)
        {
            #region 判定当前账号的权限
            //判定当前账号的权限
            if (!User.VerifyAuthority(Constants.TSQX0033))
            {
                // Rolling back a checkout needs the TSQX0033 authority.
                return;
            }
            #endregion

            if (_vm == null) _vm = DataContext as OrderInquiryVm;
            RadButton btn = sender as RadButton;
            OrderQueryModel model = btn.DataContext as OrderQueryModel;
            if (model == null) return;
            //账务信息
            OrderRelaModel orderRelaModel = Model.ServiceConnect.UserConnect.QueryUOrderRelaPage(new TUOrderRela { _order_no = model._order_no }).List.FirstOrDefault();
            // Unlike reverse checkout, which opens a window here, the rollback is carried out
            // entirely by the view model before the list is reloaded.
            _vm.RoolBackCheckOut(orderRelaModel);

            Refresh();
        }

        /// <summary>
        /// Opens the BeInvoiced dialog for the clicked row's relation record, then reloads the
        /// current page. No authority check is made here.
        /// </summary>
        private void BtnBeInvoiced_Click(object sender, RoutedEventArgs e)
        {
            if (_vm == null) _vm = DataContext as OrderInquiryVm;
            RadButton btn = sender as RadButton;
            OrderQueryModel model = btn.DataContext as OrderQueryModel;
            if (model == null) return;

            //账务信息
            OrderRelaModel orderRelaModel = Model.ServiceConnect.UserConnect.QueryUOrderRelaPage(new TUOrderRela { _order_no = model._order_no }).List.FirstOrDefault();
            var beInvoiced = new BeInvoiced(orderRelaModel);
            beInvoiced.ShowDialog();
            Refresh();
        }
    }
}
