/*
 * Lists exchange rules through IntegrexChangeViewModel, switching between gift and voucher lists
 * with the radio buttons; the exchange button checks selection, quantity and point balance before
 * BeginExchange, and sets _isRef on success.
 */
using System.Windows;
using Common;
using Common.Event;
using MemberManagement.ViewModel;
using Model.Member;
using Model.UserModels;

namespace MemberManagement.ChildWindow
{
    /// <summary>
    /// 会员积分兑换（实物/代金券）
    /// </summary>
    public partial class IntegrexChange : Window
    {
        private readonly IntegrexChangeViewModel _vm;
        public bool _isRef;

        public IntegrexChange(MemberAndGuest memberAndGuest)
        {
            InitializeComponent();
            Owner = Application.Current.MainWindow;
            _vm = new IntegrexChangeViewModel(memberAndGuest);
            DataContext = _vm;
        }

        private void RbGift_Checked(object sender, RoutedEventArgs e)
        {
            // Skips the refresh if Checked fires before the constructor has assigned _vm, as it
            // would during InitializeComponent.
            if (_vm != null)
            {
                _vm.RefreshGift();
            }
        }

        private void RbVoucher_Checked(object sender, RoutedEventArgs e)
        {
            _vm.RefreshVoucher();
        }

        private void BtnExchange_Click(object sender, RoutedEventArgs e)
        {
            var selected = GridRules.SelectedItem as MemberPointExchangeModel;
            int count;
            // Quantity must parse as a positive int: "0", "-2" and "abc" are all rejected.
            if (selected == null || !int.TryParse(TxtCount.Text, out count) || count <= 0)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "请选择兑换项并输入数量" });
                return;
            }
            // Points needed are _need_point times the quantity, null counting as 0; e.g. 200 × 3 =
            // 600 goes to RemainPointErr, and false means too few points.
            if (!_vm.RemainPointErr((selected.TMPointExchangeRule._need_point ?? 0) * count))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "积分不足" });
                return;
            }
            if (_vm.BeginExchange(selected, count))
            {
                _isRef = true;
                Close();
            }
        }
    }
}
