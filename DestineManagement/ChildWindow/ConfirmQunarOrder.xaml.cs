/*
 * A dialog that accepts or refuses an order through ConfirmQunarOrderVm. The choice is read from
 * the selected action text, and the window closes only when the chosen view-model call returns
 * true.
 */
using System.Windows;
using DestineManagement.ViewModel;
using Model.UserModels;
using Telerik.Windows.Controls;

namespace DestineManagement.ChildWindow
{
    /// <summary>
    /// 去哪儿订单：接受或拒绝（拒绝须选原因）
    /// </summary>
    public partial class ConfirmQunarOrder : RadWindow
    {
        private readonly ConfirmQunarOrderVm _vm;

        public ConfirmQunarOrder(DestineManagementBusModel model)
        {
            InitializeComponent();
            _vm = new ConfirmQunarOrderVm(model);
            DataContext = _vm;
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            // Any action text other than this exact accept string is treated as a refusal.
            bool accept = _vm.SelectActionType == "接受订单";
            if (accept ? _vm.Confirm(_vm.DestineModel) : _vm.Refuse(_vm.DestineModel))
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
