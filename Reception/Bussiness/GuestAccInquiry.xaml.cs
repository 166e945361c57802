/*
 * Code-behind for a guest-account inquiry view that creates a GuestAccInquiryVm, makes it the
 * DataContext, and turns list-box selections, button clicks and pager changes into paged queries
 * on that view model. Each selection handler copies the selected settlement type, sub-type, pay
 * method and date into fields. It then calls one of the view model's query methods at
 * Common.Constants.PageIndex and resets DataPager1 to that page. The page-change handler reuses
 * those stored selections to re-run the date query for another page.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Prism.Regions;
using Model.HotelService;
using Model.UserModels;
using Model.UserService;
using Reception.ViewModel;
using Reception.Properties;

namespace Reception.Bussiness
{
    public partial class GuestAccInquiry : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Created in the constructor; each handler falls back to the DataContext cast if this is
        /// null.
        /// </summary>
        GuestAccInquiryVm _vm;
        /// <summary>
        /// Last selected settlement type, stored by the selection handlers and reused by the
        /// page-change handler.
        /// </summary>
        THSettlement _itemtype;
        /// <summary>
        /// Last selected sub-type; the page-change handler overwrites it from the view model's
        /// SelectChilditem.
        /// </summary>
        THSettlement _itemctype;
        /// <summary>
        /// Last selected pay method; unlike the other stored selections, it is passed to
        /// QueryByOrderDate without a null check.
        /// </summary>
        TUPayMethod _itempay;
        /// <summary>
        /// Last selected inquiry date; every query needs it.
        /// </summary>
        OrderInquiryDate _itemdate;
        public GuestAccInquiry(IUnityContainer unity, IRegionManager region)
        {
            InitializeComponent();
            // LocalizationManager.Manager is static, so pointing it at GridViewResources affects
            // Telerik controls beyond this one.
            LocalizationManager.Manager = new LocalizationManager
            {
                ResourceManager = GridViewResources.ResourceManager
            };
            _vm = new GuestAccInquiryVm(unity, region);
            DataContext = _vm;
        }

        #region  大类型选择事件
        /// <summary>
        /// 大类型选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LBoxBusiness_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_vm == null)
            {
                _vm = DataContext as GuestAccInquiryVm;
            }

            // Only the type and the date are required here; unlike the other selection handlers,
            // this one has no IsBussiness guard.
            if (LBoxBusiness.SelectedItem == null || LBoxOrderDate.SelectedItem == null)
                return;
            _itemtype = LBoxBusiness.SelectedItem as THSettlement;
            _itemdate = LBoxOrderDate.SelectedItem as OrderInquiryDate;
            if (_vm != null && _itemtype != null && _itemdate != null)
            {
                _vm.QueryBybusiness(_itemtype, _itemdate, Common.Constants.PageIndex, Common.Constants.Pagesize);
            }
            // The pager is reset even when no query ran, for example when a cast yields null.
            DataPager1.PageIndex = Common.Constants.PageIndex;
        }
        #endregion

        #region 结算子类选择事件
        /// <summary>
        /// 结算子类选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LBoxChildbusiness_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_vm == null)
            {
                _vm = DataContext as GuestAccInquiryVm;
            }

            // While IsBussiness is true, sub-type changes are ignored, so the business-level query
            // stays in effect.
            if (LBoxBusiness.SelectedItem == null || LBoxChildbusiness.SelectedItem == null || LBoxOrderDate.SelectedItem == null || (_vm != null && _vm.IsBussiness))
                return;
            _itemtype = LBoxBusiness.SelectedItem as THSettlement;
            _itemctype = LBoxChildbusiness.SelectedItem as THSettlement;
            _itemdate = LBoxOrderDate.SelectedItem as OrderInquiryDate;
            if (_vm != null && _itemtype != null && _itemctype != null && _itemdate != null)
            {
                _vm.QueryByChildbusiness(_itemtype, _itemctype, _itemdate, Common.Constants.PageIndex, Common.Constants.Pagesize);
            }
            DataPager1.PageIndex = Common.Constants.PageIndex;
        }
        #endregion

        #region 支付方式选择事件
        /// <summary>
        /// 支付方式选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LBoxPaymethod_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_vm == null)
            {
                _vm = DataContext as GuestAccInquiryVm;
            }

            // The pay method query uses only the pay method and the date, not the settlement type.
            if (LBoxPaymethod.SelectedItem == null || LBoxOrderDate.SelectedItem == null || (_vm != null && _vm.IsBussiness))
                return;
            _itempay = LBoxPaymethod.SelectedItem as TUPayMethod;
            _itemdate = LBoxOrderDate.SelectedItem as OrderInquiryDate;
            if (_vm != null && _itempay != null && _itemdate != null)
            {
                _vm.QueryByPayMethod(_itempay, _itemdate, Common.Constants.PageIndex, Common.Constants.Pagesize);
            }
            DataPager1.PageIndex = Common.Constants.PageIndex;
        }

        #endregion

        #region 入账日期选择事件
        /// <summary>
        /// 入账日期选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LBoxOrderDate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_vm == null)
            {
                _vm = DataContext as GuestAccInquiryVm;
            }

            // All four lists must have a selection before a date change queries.
            if (LBoxBusiness.SelectedItem == null || LBoxChildbusiness.SelectedItem == null || LBoxPaymethod.SelectedItem == null || LBoxOrderDate.SelectedItem == null || (_vm != null && _vm.IsBussiness))
                return;
            _itemtype = LBoxBusiness.SelectedItem as THSettlement;
            _itemctype = LBoxChildbusiness.SelectedItem as THSettlement;
            _itempay = LBoxPaymethod.SelectedItem as TUPayMethod;
            _itemdate = LBoxOrderDate.SelectedItem as OrderInquiryDate;
            if (_vm != null && _itemtype != null && _itemctype != null && _itemdate != null)
            {
                // The last argument false runs the plain query; RbtQueryClick passes true and the
                // page-change handler passes IsInquiry.
                _vm.QueryByOrderDate(_itemtype, _itemctype, _itempay, _itemdate, Common.Constants.PageIndex, Common.Constants.Pagesize, false);
            }
            DataPager1.PageIndex = Common.Constants.PageIndex;
        }

        #endregion

        #region 导出按钮
        //导出
        private void BtnExport_Click(object sender, RoutedEventArgs e)
        {
        }
        #endregion

        #region 倒班按钮
        //倒班按钮
        private void OrderBegin_Click(object sender, RoutedEventArgs e)
        {
            // ShowDialog blocks until the shift dialog closes, and shiftNo is then read however
            // the dialog was closed.
            SelectClass sc = new SelectClass();
            sc.Owner = this;
            sc.ShowDialog();
            _vm.ClassName = sc.shiftNo;
        }
        #endregion

        #region 详细查询按钮


        private void BtnHQuery_Click(object sender, RoutedEventArgs e)
        {
            if (_vm == null)
            {
                _vm = DataContext as GuestAccInquiryVm;
            }

            // Each click flips the detailed-query panel state, and the button label follows it.
            if (_vm != null) _vm.IsInquiry = !_vm.IsInquiry;
            if (_vm != null) _vm.IsRemark = _vm.IsInquiry ? "更多<<" : "更多>>";
            // Collapsing the panel clears the date range, name, room and shift, so later queries
            // run without those filters.
            if (_vm != null && !_vm.IsInquiry)
            {
                _vm.BeginDateTime = null;
                _vm.EndDateTime = null;
                _vm.Name = null;
                _vm.Roomn = null;
                _vm.ClassName = null;
            }
        }
        #endregion

        #region 页码 

        /// <summary>
        /// 页码  
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataPager1_PageChanged(object sender, Common.Control.PageChangedEventArgs e)
        {
            if (_vm == null)
            {
                _vm = DataContext as GuestAccInquiryVm;
            }

            // The other stored selections keep the values from the last selection handler, so
            // before any selection the condition below skips the query.
            _itemctype = _vm.SelectChilditem;
            if (_vm != null && _itemtype != null && _itemctype != null && _itemdate != null)
            {
                // Passing IsInquiry lets paging keep the detailed filters while the panel is open.
                _vm.QueryByOrderDate(_itemtype, _itemctype, _itempay, _itemdate, e.CurrentPageIndex, Common.Constants.Pagesize, _vm.IsInquiry);
            }
        }

        #endregion

        #region 高级查询
        /// <summary>
        /// 高级查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RbtQueryClick(object sender, RoutedEventArgs e)
        {
            if (_vm == null)
            {
                _vm = DataContext as GuestAccInquiryVm;
            }

            // This is the same guard as the date handler, including the IsBussiness check.
            if (LBoxBusiness.SelectedItem == null || LBoxChildbusiness.SelectedItem == null || LBoxPaymethod.SelectedItem == null || LBoxOrderDate.SelectedItem == null || (_vm != null && _vm.IsBussiness))
                return;
            _itemtype = LBoxBusiness.SelectedItem as THSettlement;
            _itemctype = LBoxChildbusiness.SelectedItem as THSettlement;
            _itempay = LBoxPaymethod.SelectedItem as TUPayMethod;
            _itemdate = LBoxOrderDate.SelectedItem as OrderInquiryDate;
            if (_vm != null && _itemtype != null && _itemctype != null && _itemdate != null)
            {
                // The true flag marks this as the detailed query, which includes the extra
                // criteria set in the panel.
                _vm.QueryByOrderDate(_itemtype, _itemctype, _itempay, _itemdate, Common.Constants.PageIndex, Common.Constants.Pagesize, true);
            }
            DataPager1.PageIndex = Common.Constants.PageIndex;
        }
        #endregion
    }
}
