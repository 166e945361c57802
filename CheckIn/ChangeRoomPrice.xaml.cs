/*
 * Price-change dialog bound to a PriceVM seeded with the current price. The plan radio button sets
 * RoomPricePlan to 0, and Save closes the window only when PriceVM.Save accepts the price.
 */
using System.Windows;

namespace CheckIn
{
    /// <summary>
    /// 改价窗口：DataContext 为 PriceVM；关闭后调用方读 Price、RoomPricePlan、Issave
    /// </summary>
    public partial class ChangeRoomPrice : Window
    {
        private readonly PriceVM _vm;

        public ChangeRoomPrice(decimal price)
        {
            InitializeComponent();
            DataContext = _vm = new PriceVM(price);
        }

        private void RbPlan_Checked(object sender, RoutedEventArgs e)
        {
            _vm.RoomPricePlan = 0;
        }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            if (_vm.Save())
            {
                Close();
            }
        }
    }
}
