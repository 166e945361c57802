/*
 * Hosts the dialog that changes a room's price event. Its view model is built from the room state
 * and room number, and the dialog closes with a true result only when the save succeeds.
 */
using System.Windows;
using Common.CommonViewModel;
using Model;

namespace Common.CommonView
{
    /// <summary>
    /// 更改在住订单的房价活动：选择活动后保存，按活动重算房价并更新订单
    /// </summary>
    public partial class ChangeEventRoomPrice : Window
    {
        private readonly ChangeEventRoomPriceVm _vm;

        public ChangeEventRoomPrice(RoomMaxStateModel maxStateModel, string roomNo)
        {
            InitializeComponent();
            Owner = Application.Current == null ? null : Application.Current.MainWindow;
            _vm = new ChangeEventRoomPriceVm(maxStateModel, roomNo);
            DataContext = _vm;
        }

        private void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            if (_vm.Save())
            {
                DialogResult = true;
            }
        }
    }
}
