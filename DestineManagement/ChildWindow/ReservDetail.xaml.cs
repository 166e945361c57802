/*
 * A read-only booking detail window. ReservDetailVm, built from the passed booking, supplies all
 * the bound data, and the code-behind only closes the window.
 */
using System.Windows;
using DestineManagement.ViewModel;
using Model.UserModels;
using Telerik.Windows.Controls;

namespace DestineManagement.ChildWindow
{
    /// <summary>
    /// 预订详情（只读）
    /// </summary>
    public partial class ReservDetail : RadWindow
    {
        public ReservDetail(DestineManagementBusModel model)
        {
            InitializeComponent();
            DataContext = new ReservDetailVm(model);
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
