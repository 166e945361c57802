/*
 * The guest archive screen, driven by an injected MainGuestViewModel. The pager requests pages,
 * selecting a guest loads that guest's room consumption, and a row button removes the guest from
 * the blacklist and then refreshes that guest.
 */
using System.Windows;
using System.Windows.Controls;
using Common;
using Common.Control;
using GuestInformation.ViewModel;
using Telerik.Windows.Controls;

namespace GuestInformation.View
{
    /// <summary>
    /// 客人档案：按姓名拼音查客人，分页，导出；选中客人列出其客房消费，黑名单客人可解除黑名单
    /// </summary>
    public partial class MainGuestView : UserControl
    {
        private readonly MainGuestViewModel _vm;

        public MainGuestView(MainGuestViewModel vm)
        {
            InitializeComponent();
            _vm = vm;
            DataContext = _vm;
        }

        private void DataPager_PageChanged(object sender, PageChangedEventArgs e)
        {
            // The page size is always Constants.Pagesize; only the page index comes from the
            // pager.
            _vm.SearchPage(e.CurrentPageIndex, Constants.Pagesize);
        }

        private void GuestGrid_SelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            GuestModel guest = GuestGrid.SelectedItem as GuestModel;
            if (guest != null)
            {
                _vm.GetRoomConsume(guest);
            }
        }

        /// <summary>
        /// 解除黑名单，成功后刷新该客人
        /// </summary>
        private void BtnUnBlack_Click(object sender, RoutedEventArgs e)
        {
            GuestModel guest = ((RadButton)sender).DataContext as GuestModel;
            if (_vm.UpdateGuestInfoB(guest.TuGuest))
            {
                // Only this guest is refreshed, not the whole page, and only after the update
                // succeeds.
                _vm.RefreshSpecifiyGuest(guest);
            }
        }
    }
}
