/*
 * A view for querying unit accounts that creates its view model from the Unity container and
 * region manager. Changing the page, pressing refresh, or choosing a filter reloads the list. The
 * refresh button and the filters always start again from Common.Constants.PageIndex with the fixed
 * page size. Collapsing the combined query panel clears the view model's query fields without
 * reloading.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using CustomerManagement.ViewModel;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Prism.Regions;
using Common;
using Common.Control;

namespace LinkManagement.LS_UnitView
{
    public partial class LS_UnitAccountQueryView : UserControl
    {
        UnitAccountQueryViewModel _vm;
        public LS_UnitAccountQueryView(IUnityContainer unity, IRegionManager region)
        {
            InitializeComponent();
            this._vm = new UnitAccountQueryViewModel(unity, region);
            this.DataContext = _vm;
        }
        #region 分页事件
        private void dataPager1_PageChanged(object sender, PageChangedEventArgs e)
        {
            // The field is filled from DataContext only when it is null, and no reload happens if
            // it is still null afterwards.
            if (this._vm == null)
            {
                this._vm = this.DataContext as UnitAccountQueryViewModel;
            }
            if (this._vm != null)
            {
                this._vm.Refresh(e.CurrentPageIndex, Common.Constants.Pagesize);
            }
        }
        #endregion

        #region 操作事件
        /// <summary>
        /// 刷新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnRefresh_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this._vm == null)
            {
                this._vm = this.DataContext as UnitAccountQueryViewModel;
            }
            // Goes back to the start page and keeps the current filters.
            _vm.Refresh(Common.Constants.PageIndex, Common.Constants.Pagesize);
        }

        /// <summary>
        /// 综合查询过滤
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this._vm == null)
            {
                this._vm = this.DataContext as UnitAccountQueryViewModel;
            }
            // Nothing reloads until both the rake-back date list and the audit state list have a
            // selection, so clearing either one leaves the results as they are.
            if (RadList_RakeBackDateList.SelectedItem == null || RadList_AuditStateList.SelectedItem == null)
            {
                return;
            }
            _vm.Refresh(Common.Constants.PageIndex, Common.Constants.Pagesize);
        }

        /// <summary>
        /// 折叠综合查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Pander_Collapsed(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            if (this._vm == null)
            {
                this._vm = this.DataContext as UnitAccountQueryViewModel;
            }
            // The order time range, the date range, the unit name, the room number and the order
            // name are all set to null, and the list keeps its earlier results until the next
            // refresh.
            _vm._OrderStartTime = null;
            _vm._OrderEndTime = null;
            _vm.BeginDateTime = null;
            _vm.EndDateTime = null;
            _vm.UnitName = null;
            _vm._RoomNo = null;
            _vm._OrderName = null;
        }
        #endregion
    }
}
