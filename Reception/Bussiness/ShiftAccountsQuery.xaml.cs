/*
 * A WPF user control resolves its view model from a Unity container, makes it the DataContext, and
 * drives it from code-behind events. Changing any of the three list boxes picks which of three
 * grid-and-panel pairs is visible and queries the view model with the selected shift, type and
 * grouping item. The pager re-runs that query from the three stored THShift fields, so it depends
 * on a prior selection change having filled them. Expanding a row's details in the business or
 * order grid loads detail records for that row. The buttons open a SelectClass dialog and copy its
 * shiftNo into the view model.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Microsoft.Practices.Unity;
using Reception.ViewModel;
using Model.HotelService;
using Model.HotelModels;
using Telerik.Windows.Controls.GridView;
using Common;
using Common.Control;



namespace Reception.Bussiness
{
    /// <summary>
    /// 挂账查询
    /// </summary>
    public partial class ShiftAccountsQuery : UserControl
    {
        /// <summary>
        /// CDataContext
        /// </summary>
        private ShiftAccountsQueryVm _vm;

        /// <summary>
        /// The selection handler sets these three and the page handler reuses them. Until the first
        /// selection change they are null.
        /// </summary>
        THShift itemshift;
        THShift itemtype;
        THShift itemby; 
        /// <summary>
        /// 初始化对象
        /// </summary>
        /// <param name="container">依赖接口</param>
        public ShiftAccountsQuery(IUnityContainer container)
        {
            _container = container;
            InitializeComponent();

            // This replaces the process-wide Telerik localization manager, not just this
            // control's, so every Telerik control takes its texts from GridViewResources. It runs
            // again each time a control is built.
            Telerik.Windows.Controls.LocalizationManager.Manager = new Telerik.Windows.Controls.LocalizationManager()
            {
                ResourceManager = global::Reception.Properties.GridViewResources.ResourceManager
            };
            // 绑定ShiftAccounts
            var vm = _container.Resolve<ShiftAccountsQueryVm>("ShiftAccountsQueryVm");
            // The view model and DataContext start as the same instance. Handlers fall back to
            // DataContext when _vm is null.
            this.DataContext = vm;
            _vm = vm;
        }

        private readonly IUnityContainer _container;

        private void LBoxShift_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (_vm == null)
            {
                _vm = this.DataContext as ShiftAccountsQueryVm;
            }

            itemshift = LBoxShift.SelectedItem as THShift;
            itemtype = LBoxType.SelectedItem as THShift;
            itemby = LBoxBy.SelectedItem as THShift;

            // With nothing chosen in LBoxBy, a placeholder whose _creator is "营业项目" makes the
            // business-type view the default.
            if(itemby==null)
            {
                itemby=new THShift { _creator = "营业项目" };
            }
            // This is a three-way choice on _creator. "营业项目" shows the business-type grid and
            // panel, and "订单" shows the order pair. Any other value shows the time pair. For
            // example, "订单" leaves RadGvOrder and sPOrder visible and collapses the other four.
            if(itemby._creator.Equals("营业项目"))
            {
                RadGvBusinessType.Visibility = System.Windows.Visibility.Visible;
                RadGvTime.Visibility = System.Windows.Visibility.Collapsed;
                RadGvOrder.Visibility = System.Windows.Visibility.Collapsed;

                sPBusinessType.Visibility = System.Windows.Visibility.Visible;
                sPTime.Visibility = System.Windows.Visibility.Collapsed;
                sPOrder.Visibility = System.Windows.Visibility.Collapsed;

                
            }
            else if (itemby._creator.Equals("订单"))
            {
                RadGvOrder.Visibility = System.Windows.Visibility.Visible;
                RadGvBusinessType.Visibility = System.Windows.Visibility.Collapsed;
                RadGvTime.Visibility = System.Windows.Visibility.Collapsed;

                sPOrder.Visibility = System.Windows.Visibility.Visible;
                sPBusinessType.Visibility = System.Windows.Visibility.Collapsed;
                sPTime.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                RadGvTime.Visibility = System.Windows.Visibility.Visible;
                RadGvOrder.Visibility = System.Windows.Visibility.Collapsed;
                RadGvBusinessType.Visibility = System.Windows.Visibility.Collapsed;

                sPTime.Visibility = System.Windows.Visibility.Visible;
                sPOrder.Visibility = System.Windows.Visibility.Collapsed;
                sPBusinessType.Visibility = System.Windows.Visibility.Collapsed;
            }
            // The query runs only once both a shift and a type are selected, and it starts from
            // Constants.PageIndex. itemshift is passed as both the first and the fourth argument.
            if (_vm != null && itemshift != null && itemtype != null && itemby != null)
            {
                _vm.QueryBybusiness(itemshift, itemtype, itemby, itemshift, Constants.Pagesize, Constants.PageIndex);
            }
        }

        /// <summary>
        /// 高级查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnHQuery_Click(object sender, RoutedEventArgs e)
        {
            if (_vm == null)
            {
                _vm = this.DataContext as ShiftAccountsQueryVm;
            }
            if (_vm != null)
            {
                // Each click flips the advanced-query flag. The label then shows "<<" while it is
                // on and ">>" while it is off.
                _vm.IsInquiry = !_vm.IsInquiry;
            }
            if (_vm != null)
            {
                _vm.IsRemark = _vm.IsInquiry ? "高级查询<<" : "高级查询>>";
            }
            // ButtonCollapsed runs after IsInquiry and IsRemark have been updated.
            _vm.ButtonCollapsed();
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
                _vm = this.DataContext as ShiftAccountsQueryVm;
            }
            if (_vm != null)
            {
                // The list boxes are not read again here. The query uses the selections stored at
                // the last selection change, with only the page index taken from the pager.
                _vm.QueryBybusiness(itemshift, itemtype, itemby, itemshift, Constants.Pagesize, e.CurrentPageIndex);
            }
        }

        /// <summary>
        /// 营业查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadGvBusinessType_Changed(object sender, GridViewRowDetailsEventArgs e)
        {
            // Unlike the other handlers, this one always rebinds _vm from DataContext.
            _vm = this.DataContext as ShiftAccountsQueryVm;
                        QueryShiftByBusinessModel quCusinessModel;
            System.Windows.Visibility? visibility = e.Visibility;
            // Only expansion does work; collapsing a row's details does nothing. The row's model
            // becomes BusinessSummary, and details are loaded by its business type code and shift
            // number.
            if (visibility == System.Windows.Visibility.Visible)
            {
                quCusinessModel = (e.Row as GridViewRow).DataContext as QueryShiftByBusinessModel;
                _vm.BusinessSummary = quCusinessModel;
                _vm.QueryHAccountsDetailByBusiness(quCusinessModel.BusinessTypeCode,quCusinessModel.ShiftNo);
            }

        }

        private void RadGvOrder_Changed(object sender, GridViewRowDetailsEventArgs e)
        {
            _vm = this.DataContext as ShiftAccountsQueryVm;
            QueryShiftByOrderModel quOrderModel;
            System.Windows.Visibility? visibility = e.Visibility;
            if (visibility == System.Windows.Visibility.Visible)
            {
                // The expanded row's model becomes OrderSummary, and its details are loaded by
                // order number alone.
                quOrderModel = (e.Row as GridViewRow).DataContext as QueryShiftByOrderModel;
                _vm.OrderSummary = quOrderModel;
                _vm.QueryHAccountsDetailByOrder(quOrderModel.OrderNo);
            }

        }

        private void BusinessTypeBegin_Click(object sender, RoutedEventArgs e)
        {
            // ShowDialog blocks until the dialog closes. shiftNo is then copied whatever way the
            // dialog was closed.
            SelectClass selVipWind = new SelectClass();
            selVipWind.Owner = this;
            selVipWind.ShowDialog();
            _vm.ClassNameBegin = selVipWind.shiftNo;
        }
        
        private void BusinessTypeEnd_Click(object sender, RoutedEventArgs e)
        {
            SelectClass selVipWind = new SelectClass();
            selVipWind.Owner = this;
            selVipWind.ShowDialog();
            _vm.ClassNameEnd = selVipWind.shiftNo;
        }

        /// <summary>
        /// This writes the same ClassNameBegin as the business-type begin button, so both views
        /// share one range start.
        /// </summary>
        private void OrderBegin_Click(object sender, RoutedEventArgs e)
        {
            SelectClass selVipWind = new SelectClass();
            selVipWind.Owner = this;
            selVipWind.ShowDialog();
            _vm.ClassNameBegin = selVipWind.shiftNo;

        }

        /// <summary>
        /// This shares ClassNameEnd with the business-type end button.
        /// </summary>
        private void OrderEnd_Click(object sender, RoutedEventArgs e)
        {
            SelectClass selVipWind = new SelectClass();
            selVipWind.Owner = this;
            selVipWind.ShowDialog();
            _vm.ClassNameEnd = selVipWind.shiftNo;
        }

        /// <summary>
        /// This fills the single ClassName field rather than a begin or end bound.
        /// </summary>
        private void ClassName_Click(object sender, RoutedEventArgs e)
        {
            SelectClass selVipWind = new SelectClass();
            selVipWind.Owner = this;
            selVipWind.ShowDialog();
            _vm.ClassName = selVipWind.shiftNo;
        }
    }
}
