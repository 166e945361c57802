/*
 * A window for viewing and editing a guest's record from the room state view. The view model is
 * initialized with the guest, the room state and the edit flag before it becomes the DataContext.
 * Picking a name suggestion replaces the guest being edited, and Save closes the window only on
 * success.
 */
using System.Windows;
using System.Windows.Controls;
using GuestInformation.ViewModel;
using Model;
using Model.UserService;
using Telerik.Windows.Controls;

namespace GuestInformation.View
{
    /// <summary>
    /// 房态图上的宾客信息：显示在住客人的档案，修改后保存（UserConnect.UpdateUGuest）；
    /// 姓名输入时按拼音提示已有宾客，选中即带入其档案
    /// </summary>
    public partial class MoreGuestInfo : RadWindow
    {
        private readonly MoreGuestInfoViewModel _vm = new MoreGuestInfoViewModel();

        public MoreGuestInfo(TUGuest guest, RoomMaxStateModel roomState, bool isEdit)
        {
            InitializeComponent();
            _vm.Init(guest, roomState, isEdit);
            DataContext = _vm;
        }

        private void GuestList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selected = GuestList.SelectedItem as TUGuest;
            if (selected != null)
            {
                // Choosing a suggestion swaps in that guest's whole record and closes the
                // suggestion popup.
                _vm.EditTuGuest = selected;
                _vm.IsOpenVm = false;
            }
        }

        private void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            if (_vm.UpdateGuestInfo())
            {
                Close();
            }
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
