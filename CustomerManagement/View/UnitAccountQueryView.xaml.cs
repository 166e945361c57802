/*
 * Code-behind for a unit account query screen that builds UnitAccountQueryViewModel from the
 * injected Unity container and region manager. The query button and a change in either filter list
 * call Refresh at Constants.PageIndex, and the pager calls it at the chosen page. Filter values
 * reach the view model through its own properties, since only page numbers are passed here.
 * Collapsing the expander resets the optional filters on the view model.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using CustomerManagement.ViewModel;
using Model.HotelService;
using Common;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Prism.Regions;
using Common.Control;

namespace CustomerManagement.View
{
    public partial class UnitAccountQueryView : UserControl
    {
        /// <summary>
        /// Handlers re-read this from DataContext when it is null.
        /// </summary>
        UnitAccountQueryViewModel _vm;
        public UnitAccountQueryView(IUnityContainer unity, IRegionManager region)
        {
            InitializeComponent();
            _vm = new UnitAccountQueryViewModel(unity, region);
            this.DataContext = _vm;     
        }

       /// <summary>
       /// 分页
       /// </summary>
       /// <param name="sender"></param>
       /// <param name="e"></param>
        private void dataPager1_PageChanged(object sender, PageChangedEventArgs e)
        {
            if (_vm == null)
            {
                _vm = this.DataContext as UnitAccountQueryViewModel;
            }
            if (_vm != null)
            {
                // Keeps the page the pager moved to, with the shared page size.
                _vm.Refresh(e.CurrentPageIndex, Constants.Pagesize);
            }
     
        }

        #region 查询

       /// <summary>
       /// 查询按钮
       /// </summary>
       /// <param name="sender"></param>
       /// <param name="e"></param>
        private void BtnRefresh_Click(object sender, RoutedEventArgs e)
        {
            if (_vm == null)
            {
                _vm = this.DataContext as UnitAccountQueryViewModel;
            }
            // A new query always starts from Constants.PageIndex, not from the page currently
            // shown.
            _vm.Refresh(Constants.PageIndex, Constants.Pagesize);
        }

       /// <summary>
       /// SelectionChanged事件（挂账周期，结算状态）
       /// </summary>
       /// <param name="sender"></param>
       /// <param name="e"></param>
        private void RadList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_vm == null)
            {
                _vm = this.DataContext as UnitAccountQueryViewModel;
            }

            // A refresh happens only when both the period list and the state list have a
            // selection, so a change while either is empty does not query.
            if (RadList_RakeBackDateList.SelectedItem == null || RadList_AuditStateList.SelectedItem == null)
            {
                return;
            }
            _vm.Refresh(Constants.PageIndex, Constants.Pagesize);
        }


       /// <summary>
       /// Expander关闭事件
       /// </summary>
       /// <param name="sender"></param>
       /// <param name="e"></param>
        private void Pander_Collapsed(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            if (_vm == null)
            {
                _vm = this.DataContext as UnitAccountQueryViewModel;
            }
            // Resets the date range, unit name, room number and order name to null. No Refresh is
            // called here, so the grid keeps its current results until the next query.
            _vm._OrderStartTime = null;
            _vm.BeginDateTime = null;
            _vm.EndDateTime = null;
            _vm._OrderEndTime = null;
            _vm.UnitName = null;
            _vm._RoomNo = null;
            _vm._OrderName = null;
        }
        #endregion
    }
}
