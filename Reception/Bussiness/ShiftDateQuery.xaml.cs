/*
 * Code-behind for a shift query screen that points Telerik localization at GridViewResources and
 * uses ShiftDateQueryVm as its DataContext. The query button opens a modal ShiftSumWindow for the
 * selected shift, and the pager asks the view model to reload a page.
 */
using System.Windows;
using System.Windows.Controls;

using System.Windows.Media.Animation;
using Common;
using Common.Control;
using Common.Event;
using MessageBox = System.Windows.MessageBox;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using Model.HotelModels;
using Model.HotelService;
using Reception.AccountsProcessView;
using Reception.ViewModel;
using Telerik.Windows.Controls;

namespace Reception.Bussiness
{
    /// <summary>
    /// ShiftDateQuery.xaml 的交互逻辑
    /// </summary>
    public partial class ShiftDateQuery
    {
        /// <summary>
        /// VIEWMODEL
        /// </summary>
        private ShiftDateQueryVm _vm;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="unity"></param>
        /// <param name="region"></param>
        public ShiftDateQuery(IUnityContainer unity, IRegionManager region)
        {
            InitializeComponent();

           

            //本地化Gibg
            LocalizationManager.Manager = new LocalizationManager
            {
                ResourceManager = Properties.GridViewResources.ResourceManager
            };
            _vm = new ShiftDateQueryVm(unity, region);
            DataContext = _vm;
        }

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void USESdozen_Click(object sender, RoutedEventArgs e)
        {
            // Unlike the pager handler, this re-reads the view model from DataContext on every
            // click.
            _vm = DataContext as ShiftDateQueryVm;
            // The "select a shift" message appears only when the view model exists and no shift is
            // selected.
            if (_vm != null && _vm.SelectClass == null) { CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "请选择班次" }); return; }

            // The selected shift's _no is the summary window's only input.
            var wins = new ShiftSumWindow(_vm.SelectClass._no);
            wins.ShowDialog();

        }

        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataPager1_PageChanged(object sender, PageChangedEventArgs e)
        {
            if (_vm == null) _vm = DataContext as ShiftDateQueryVm;
            // Refresh takes the page size first and the page index second.
            if (_vm != null) _vm.Refresh(Constants.Pagesize, e.CurrentPageIndex);

        }


    }
}
