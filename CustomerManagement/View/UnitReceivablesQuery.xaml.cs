/*
 * Code-behind for the receivables query screen of protocol units. It creates the view model and
 * sets it as DataContext, then shows or hides the extra filter panel, clearing the date and unit
 * name filters whenever the panel is hidden. Page changes go to the view model's
 * PageChangedCommand, and the invoice button opens a BeInvoiced dialog for the clicked row's
 * account.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CustomerManagement.ViewModel;
using Telerik.Windows.Controls;
using CustomerManagement.ChildWindow;
using Model.HotelService;
using Model.ServiceConnect;
using Common.Control;

namespace CustomerManagement.View
{
    /// <summary>
    /// 协议单位应收账款查询
    /// </summary>
    public partial class UnitReceivablesQuery : UserControl
    {
        UnitReceivablesQueryViewModel _vm;

        public UnitReceivablesQuery()
        {
            InitializeComponent();
            _vm = new UnitReceivablesQueryViewModel();
            this.DataContext = _vm;



        }

        private void moreBtn_Click(object sender, RoutedEventArgs e)
        {
            // Only Collapsed and Visible are handled; if the panel were Hidden, a click would do
            // nothing.
            if (moreContent.Visibility.Equals(Visibility.Collapsed))
            {
                moreContent.Visibility = Visibility.Visible;
            }
            else if (moreContent.Visibility.Equals(Visibility.Visible))
            {
                moreContent.Visibility = Visibility.Collapsed;
                if (_vm == null)
                {
                    _vm = this.DataContext as UnitReceivablesQueryViewModel;
                }
                // The hidden filters are cleared so the collapsed panel holds no date range or
                // unit name.
                _vm.BeginDate = null;
                _vm.EndDate = null;
                _vm.UnitName = null;
            }
        }

        /// <summary>
        /// 翻页
        /// </summary>
        private void dataPager_PageChanged(object sender, PageChangedEventArgs e)
        {
            if (_vm == null)
            {
                _vm = this.DataContext as UnitReceivablesQueryViewModel;
            }
            // The new page index is the command parameter; this handler does not change the view
            // model's page fields itself.
            _vm.PageChangedCommand.Execute(e.CurrentPageIndex);
        }

        /// <summary>
        /// 开发票
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnBeInvoiced_Click(object sender, RoutedEventArgs e)
        {
            if (_vm == null)
            {
                _vm = this.DataContext as UnitReceivablesQueryViewModel;
            }
            RadButton add = sender as RadButton;
            // The handler returns silently if the sender is not a RadButton or its row is not a
            // THUnitAccount.
            if (add == null)
            {
                return;
            }
            THUnitAccount thUnitAccount = add.DataContext as THUnitAccount;
            if (thUnitAccount == null)
            {
                return;
            }
            BeInvoiced be = new BeInvoiced(thUnitAccount);
            // The list is not refreshed after the dialog closes.
            be.ShowDialog();
        }
    }
}
