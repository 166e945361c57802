/*
 * Team management screen that pages teams through TeamManagerViewModel and hosts per-row buttons
 * for settling, reversing settlement and posting charges. Each button handler reads the view model
 * from DataContext if it is not yet set, takes the team from the clicked button's DataContext,
 * looks up the team's main order relation through UserConnect, and opens a modal window for it.
 * After the window closes, the handler reloads the page the user was on, using the view model's
 * stored page index and size.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Prism.Regions;
using Model.RoomModels;
using RoomManager.Bussiness;
using Common.Control;
using Model.UserModels;
using RoomManager.ViewModel;
using Model.UserService;
using Common;
using Model.ServiceConnect;
using Reception.Bussiness;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Model;
using Model.Properties;
using Reception.AccountsProcessView;
using Common.Event;

namespace RoomManager.View
{
    /// <summary>
    /// 团队管理界面
    /// </summary>
    public partial class TeamManagerView : UserControl
    {
        private TeamManagerViewModel _vm;
        public TeamManagerView(IUnityContainer unity, IRegionManager region)
        {
            InitializeComponent();
            // LocalizationManager.Manager is Telerik's static setting, so assigning it here
            // changes the localized strings for Telerik controls across the application, not only
            // in this view.
            LocalizationManager.Manager = new LocalizationManager() {ResourceManager = GridViewResources.ResourceManager };            
            _vm = new TeamManagerViewModel(unity, region);
            this.DataContext = _vm;
        }

        private void Btn_Search_Click(object sender, RoutedEventArgs e)
        {
            this._vm = this.DataContext as TeamManagerViewModel;
            // Searching restarts from Common.Constants.PageIndex with the default page size
            // instead of keeping the current page.
            _vm.Refresh(Common.Constants.PageIndex, Common.Constants.Pagesize);
        }

        private void RadGv_Team_RowDetailsVisibilityChanged(object sender, GridViewRowDetailsEventArgs e)
        {
            _vm = this.DataContext as TeamManagerViewModel;
            // Details are loaded only when a row is expanded. Collapsing a row makes no call.
            if (e.Visibility == System.Windows.Visibility.Visible)
            {
                TeamBusModel teamBusModel = (e.Row as GridViewRow).DataContext as TeamBusModel;
                _vm.RefreshTeamDetails(teamBusModel);
            }
        }

        private void dataPager1_PageChanged(object sender, PageChangedEventArgs e)
        {
            if (this._vm == null)
            {
                this._vm = this.DataContext as ViewModel.TeamManagerViewModel;
            }
            if (this._vm != null)
                _vm.Refresh(e.CurrentPageIndex, Common.Constants.Pagesize);

        }

        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            // Shows only a placeholder message. The button has no other action.
            Common.Event.CustomShowMessage.ShowMessage(null, new Common.Event.EventHandlerArgs(){Message = "功能待开发"});
        }

        private void RadList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this._vm == null)
            {
                this._vm = this.DataContext as TeamManagerViewModel;
            }
            _vm.Refresh(Common.Constants.PageIndex, Common.Constants.Pagesize);
        }

        private void RadTabControl_SelectionChanged(object sender, RadSelectionChangedEventArgs e)
        {
            
        }

        /// <summary>
        /// 团队反结算按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnAntiSet_Click(object sender, RoutedEventArgs e)
        {
            //权限验证
            if (!User.VerifyAuthority(Constants.TSQX0019))
            {
                // Leaves without any lookup or dialog when User.VerifyAuthority rejects the
                // TSQX0019 authority for the current user.
                return;
            }
            if (this._vm == null)
            {
                this._vm = this.DataContext as TeamManagerViewModel;
            }
            RadButton radButton = sender as RadButton;
            //获取当前操作的团队
            TeamBusModel teamBusModel = radButton.DataContext as TeamBusModel;
            if (teamBusModel == null)
            {
                return;
            }
            //获取团队主订单关联
            OrderRelaModel oRelaModel = UserConnect.QueryUOrderRelaPage(new TUOrderRela() { _order_no = teamBusModel._uTeam._rela_code, _main_mark = "1" }, null).List.FirstOrDefault();
            //获取团队的余额
            Model.HotelService.THAccounts accounts = new Model.HotelService.THAccounts();
            Model.HotelModels.BalanceMode<Model.HotelModels.Accounts> balanceMode = new Model.HotelModels.BalanceMode<Model.HotelModels.Accounts>();
            // The main order relation (the one with _main_mark "1") supplies the code used both as
            // the account number and as the related order number. The balance is then searched
            // with the team's _male_code.
            accounts._no = oRelaModel._rela_code;
            accounts._related_order_no = oRelaModel._rela_code;
            balanceMode = HotelConnect.SearchHAccountsAndBalance(accounts, teamBusModel._uTeam._male_code);
            // Reversal is allowed only when the balance is exactly zero. A missing balance counts
            // as unbalanced, so a Ye of 12.5 or of null shows the message and stops.
            if (balanceMode.OrderAccount.Ye == null || balanceMode.OrderAccount.Ye != 0)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() {Message = "该订单账务不平,不能反结账!"});
                return;
            }

            FCheckOutWindow FCheckOut = new FCheckOutWindow(oRelaModel, "");
            /* ---------- 反结账处理 ---------- */            
            FCheckOut.ShowDialog();//传主订单
            // Reloads after the modal window closes, keeping the current page index and size so
            // the user stays on the same page.
            _vm.Refresh(_vm.Page.PageUtil._pageIndex, _vm.Page.PageUtil._pagesize);
        }

        /// <summary>
        /// 团队结算按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnSettle_Click(object sender, RoutedEventArgs e)
        {
            if (this._vm == null)
            {
                this._vm = this.DataContext as TeamManagerViewModel;

            }
            RadButton radButton = sender as RadButton;
            //获取当前操作的团队
            TeamBusModel teamBusModel = radButton.DataContext as TeamBusModel;
            if (teamBusModel == null)
            {
                return;
            }

            // An _invoic_state of "0" opens invoicing on the main order relation. Any other value,
            // including null, opens the accounts process window for the team's relation code.
            if ("0".Equals(teamBusModel._uTeam._invoic_state))
            {
                //获取团队主订单关联
                OrderRelaModel oRelaModel = UserConnect.QueryUOrderRelaPage(new TUOrderRela() { _order_no = teamBusModel._uTeam._rela_code, _main_mark = "1" }, null).List.FirstOrDefault();

                InvoicingWindow FInvoicing = new InvoicingWindow(oRelaModel, "");
                FInvoicing.ShowDialog();
            }
            else
            {
                // The team's relation code is used as both _rela_code and _order_no of the state
                // model. The second argument, 1, is passed to the window as given.
                AccountsProcessWindow win = new AccountsProcessWindow(new RoomMaxStateModel() { _rela_code = teamBusModel._uTeam._rela_code,_order_no = teamBusModel._uTeam._rela_code }, 1);
                win.ShowDialog();
            }
            _vm.Refresh(_vm.Page.PageUtil._pageIndex, _vm.Page.PageUtil._pagesize);
        }

        /// <summary>
        /// 团队入账按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnBeInvoiced_Click(object sender, RoutedEventArgs e)
        {
            if (this._vm == null)
            {
                this._vm = this.DataContext as TeamManagerViewModel;

            }
            RadButton radButton = sender as RadButton;
            //获取当前操作的团队
            TeamBusModel teamBusModel = radButton.DataContext as TeamBusModel;
            if (teamBusModel == null)
            {
                return;
            }
            //获取团队主订单关联
            OrderRelaModel oRelaModel = UserConnect.QueryUOrderRelaPage(new TUOrderRela() { _order_no = teamBusModel._uTeam._rela_code, _main_mark = "1" }, null).List.FirstOrDefault();

            // Posting works on the team's main order relation, which is found the same way as in
            // the other button handlers.
            BeInvoiced BeInvoicedMethod = new BeInvoiced(oRelaModel);
            BeInvoicedMethod.ShowDialog();
            _vm.Refresh(_vm.Page.PageUtil._pageIndex, _vm.Page.PageUtil._pagesize);
        }
    }
}
