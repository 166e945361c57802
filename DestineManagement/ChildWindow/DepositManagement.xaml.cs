/*
 * Hosts deposit handling for a booking. The work is done in DepositManagementVm, which is bound as
 * the DataContext; the code-behind only closes the window on Cancel.
 */
using System.Windows;
using DestineManagement.ViewModel;
using Model.UserModels;
using Telerik.Windows.Controls;

namespace DestineManagement.ChildWindow
{
    /// <summary>
    /// 预订单的订金管理：收订金、冲调、打印
    /// </summary>
    public partial class DepositManagement : RadWindow
    {
        public DepositManagement(DestineManagementBusModel model)
        {
            InitializeComponent();
            DataContext = new DepositManagementVm(model);
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
