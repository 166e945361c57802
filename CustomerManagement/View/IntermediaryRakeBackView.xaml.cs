/*
 * Code-behind for a rake-back list. The constructor builds an IntermediaryRakeBackViewModel from
 * the Unity container and region manager and sets it as the DataContext. The handlers keep the
 * per-row checkboxes and the select-all checkbox in step over _MedRakeBackList. They pass single
 * and batch audits to the view model, and re-query through Refresh after filter changes, paging, a
 * refresh click or an edit dialog. Most handlers re-read _vm from DataContext before use, so they
 * act on whatever view model is currently bound.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Common;
using Model.HotelService;
using CustomerManagement.ChildWindow;
using CustomerManagement.ViewModel;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.ServiceLocation;
using Model.UserModels;
using Microsoft.Practices.Unity;
namespace CustomerManagement.View
{
    /// <summary>
    /// 返佣
    /// </summary>
    public partial class IntermediaryRakeBackView
    {
        private IntermediaryRakeBackViewModel _vm;
        public IntermediaryRakeBackView(IUnityContainer unity, IRegionManager region)
        {
            InitializeComponent();
            this._vm = new IntermediaryRakeBackViewModel(unity, region);
            this.DataContext = _vm;
        }
        /// <summary>
        /// Keeps the select-all box in step with the rows, reading the clicked row's _IsChecked.
        /// For example, with three rows and two already checked, checking the third leaves no
        /// unchecked row, so select-all is set. Unchecking any row leaves at least one unchecked,
        /// so select-all is cleared.
        /// </summary>
        private void ck_ckroom_Click(object sender, RoutedEventArgs e)
        {
            _vm = this.DataContext as IntermediaryRakeBackViewModel;
            var ck = sender as CheckBox;
            var model = ck.DataContext as MedRakeBackModel;
            if (model != null)
            {
                if (model._IsChecked)
                {
                    if (_vm._MedRakeBackList.Where(o => o._IsChecked == false).Count() == 0)
                    {
                        ck_allselect.IsChecked = true;
                    }
                }
                else
                {
                    if (_vm._MedRakeBackList.Where(o => o._IsChecked == false).Count() > 0)
                    {
                        ck_allselect.IsChecked = false;
                    }
                }
            }
        }
        /// <summary>
        /// Copies the select-all state onto every row's _IsChecked. A null or empty list changes
        /// nothing.
        /// </summary>
        private void ck_allselect_Click(object sender, RoutedEventArgs e)
        {
            _vm = this.DataContext as IntermediaryRakeBackViewModel;
            if (_vm._MedRakeBackList != null && _vm._MedRakeBackList.Count > 0)
            {
                if (ck_allselect.IsChecked == true)
                {
                    foreach (var info in _vm._MedRakeBackList)
                    {
                        info._IsChecked = true;
                    }
                }
                else
                {
                    foreach (var info in _vm._MedRakeBackList)
                    {
                        info._IsChecked = false;
                    }
                }
            }
            
        }
        private void Btn_BatchAudit_Click(object sender, RoutedEventArgs e)
        {
            _vm = this.DataContext as IntermediaryRakeBackViewModel;
            // Where is deferred, so the checked rows are picked out when BatchAuditUpdate
            // enumerates them. With nothing checked, an empty sequence is still passed.
            var checkedItems = _vm._MedRakeBackList.Where(o => o._IsChecked == true);
            _vm.BatchAuditUpdate(checkedItems);
        }
        private void RadList_RakeBackDateList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A change that deselected nothing, such as the first selection when the list fills,
            // is skipped so it does not trigger a query.
            if (e.RemovedItems.Count == 0)
            {
                return;
            }
            _vm = this.DataContext as IntermediaryRakeBackViewModel;
            if (_vm != null)
            {
                var box = sender as RadListBox;
                if (box.SelectedItem != null)
                {
                    _vm._SelectOrderDate = box.SelectedItem as OrderInquiryDate;
                }
                // A filter change always restarts from the first page.
                _vm.Refresh(Constants.PageIndex, Constants.Pagesize);
            }
        }
        private void RadList_AuditStateList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Skips changes that deselected nothing, as in the date-list handler.
            if (e.RemovedItems.Count == 0)
            {
                return;
            }
            _vm = this.DataContext as IntermediaryRakeBackViewModel;
            if (_vm != null)
            {
                var box = sender as RadListBox;
                if (box.SelectedItem != null)
                {
                    // The audit-state list holds plain strings, so the selected item is stored
                    // directly as the filter value.
                    _vm._AuditItem = box.SelectedItem as string;
                }
                _vm.Refresh(Constants.PageIndex, Constants.Pagesize);
            }
        }

        private void Btn_Update_Click(object sender, RoutedEventArgs e)
        {
            _vm = this.DataContext as IntermediaryRakeBackViewModel;
            var btn = sender as RadButton;
            var model = btn.DataContext as MedRakeBackModel;
            // ShowDialog blocks until the edit window closes. The list is then reloaded from the
            // first page whatever the dialog did.
            UpdateRakeBackWindow updateRakeBack = new UpdateRakeBackWindow(model);
            updateRakeBack.ShowDialog();
            _vm.Refresh(Constants.PageIndex, Constants.Pagesize);
        }
        private void Btn_Audit_Click(object sender, RoutedEventArgs e)
        {
            _vm = this.DataContext as IntermediaryRakeBackViewModel;
            var btn = sender as RadButton;
            var model = btn.DataContext as MedRakeBackModel;
            _vm.AuditHandle(model);
        }
        private void dataPager1_PageChanged(object sender, Common.Control.PageChangedEventArgs e)
        {
            if (_vm == null)
            {
                _vm = this.DataContext as IntermediaryRakeBackViewModel;
            }
            // This is the only handler here that passes the pager's page instead of the first
            // page.
            _vm.Refresh(e.CurrentPageIndex, Constants.Pagesize);
        }

        private void BtnRefresh_Click(object sender, RoutedEventArgs e)
        {
            if (_vm == null)
            {
                _vm = this.DataContext as IntermediaryRakeBackViewModel;
            }
            _vm.Refresh(Constants.PageIndex, Constants.Pagesize);
        }
        /// <summary>
        /// Collapsing the filter panel clears its hidden criteria so they stop narrowing later
        /// queries. No refresh is started here, so the grid keeps its current rows until the next
        /// query.
        /// </summary>
        private void Pander_Collapsed(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            if (_vm == null)
            {
                _vm = this.DataContext as IntermediaryRakeBackViewModel;
            }
            _vm._OrderStartTime = null;
            _vm._OrderEndTime = null;
            _vm._MediItem = null;
            _vm._RoomNo = null;
            _vm._OrderName = null;
        }
    }
}
