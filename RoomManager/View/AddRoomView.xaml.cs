/*
 * Room edit window with two entry points: one starts from a building category for a new room, the
 * other from an existing room. Each creates its view model and binds it as the data context. Save
 * closes the window only when the view model's Save returns true.
 */
using System.Windows;
using Model;
using RoomManager.Bussiness;
using RoomManager.ViewModel;

namespace RoomManager.View
{
    /// <summary>
    /// 新增/维护房间
    /// </summary>
    public partial class AddRoomView
    {
        private readonly AddRoomViewModel _vm;

        public AddRoomView(BuildingCategory build)
        {
            InitializeComponent();
            this.DataContext = _vm = new AddRoomViewModel(build);
        }

        public AddRoomView(RoomModel room)
        {
            InitializeComponent();
            this.DataContext = _vm = new AddRoomViewModel(room);
        }

        private void Btn_Save_Click(object sender, RoutedEventArgs e)
        {
            // On false the window stays open so the entered values can be corrected.
            if (_vm.Save())
            {
                this.Close();
            }
        }

        private void Btn_Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
