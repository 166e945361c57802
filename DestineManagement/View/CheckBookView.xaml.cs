/*
 * Lists bookings that have not yet checked in, page by page, for the selected arrival date. It
 * shows the rooms of the selected booking and opens CheckInNew to check a booking in. Every lookup
 * goes through Query, which sets the pager and asks the view model for that page. Date changes,
 * the Query button and page changes call Query, and so does the close of the check-in dialog. The
 * More button only toggles the extra filter panel and its caption.
 */
using System.Windows;
using System.Windows.Controls;
using CheckIn.ChildWindow;
using Common;
using Common.Control;
using DestineManagement.ViewModel;
using Model.UserModels;
using Telerik.Windows.Controls;

namespace DestineManagement.View
{
    /// <summary>
    /// 查预订入住：按抵店日期（更多里按客户名、单号）列出未入住的预订单，选中一单列出其预订房间；
    /// 已排房的单点“入住”打开预抵入住窗口（CheckInNew），关上后重查
    /// </summary>
    public partial class CheckBookView : UserControl
    {
        private readonly CheckBookWindowViewModel _vm;

        public CheckBookView()
        {
            InitializeComponent();
            _vm = new CheckBookWindowViewModel();
            DataContext = _vm;
            Query(Constants.PageIndex);
        }

        private void Query(int pageIndex)
        {
            DataPager1.PageIndex = pageIndex;
            _vm.QueryCheckBook(_vm.SelectOrderDate, pageIndex, Constants.Pagesize);
        }

        private void LBoxOrderDate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selection changes raised before the control has loaded are ignored, since the
            // constructor has already run the first query.
            if (IsLoaded && LBoxOrderDate.SelectedItem != null)
            {
                Query(Constants.PageIndex);
            }
        }

        private void BtnMore_Click(object sender, RoutedEventArgs e)
        {
            _vm.IsInquiry = !_vm.IsInquiry;
            _vm.IsRemark = _vm.IsInquiry ? "收起<<" : "更多>>";
        }

        private void BtnQuery_Click(object sender, RoutedEventArgs e)
        {
            Query(Constants.PageIndex);
        }

        private void dataPager1_PageChanged(object sender, PageChangedEventArgs e)
        {
            Query(e.CurrentPageIndex);
        }

        private void ReserveGrid_SelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            DestineManagementBusModel item = ReserveGrid.SelectedItem as DestineManagementBusModel;
            if (item != null)
            {
                _vm.GetReserveRoomList(item);
            }
        }

        /// <summary>
        /// 预抵入住
        /// </summary>
        private void BtnCheckIn_Click(object sender, RoutedEventArgs e)
        {
            // The button's DataContext is the booking on its grid row. The room list is loaded
            // before the check-in dialog opens.
            DestineManagementBusModel item = ((RadButton)sender).DataContext as DestineManagementBusModel;
            _vm.GetReserveRoomList(item);
            new CheckInNew(item).ShowDialog();
            // Requeries the page the user is on rather than going back to the first page.
            Query(DataPager1.PageIndex);
        }
    }
}
