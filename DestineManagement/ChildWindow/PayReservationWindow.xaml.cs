/*
 * Collects a booking deposit. The booking is handed to PayReservationVM, and OK closes the window
 * only if OkClick reports success; otherwise the entered values stay on screen.
 */
using System.Windows;
using DestineManagement.ViewModel;
using Model.UserModels;
using Telerik.Windows.Controls;

namespace DestineManagement.ChildWindow
{
    /// <summary>
    /// 收取预订单订金
    /// </summary>
    public partial class PayReservationWindow : RadWindow
    {
        private readonly PayReservationVM _vm;

        public PayReservationWindow(DestineManagementBusModel model)
        {
            InitializeComponent();
            _vm = new PayReservationVM(model);
            DataContext = _vm;
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            if (_vm.OkClick())
            {
                Close();
            }
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
