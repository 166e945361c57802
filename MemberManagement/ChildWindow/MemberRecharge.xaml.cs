/*
 * Init passes the member before showing; the query looks the member up by card number, and save
 * records the recharge with a payment name, closing only on success.
 */
using System.Windows;
using MemberManagement.ViewModel;
using Model.UserModels;

namespace MemberManagement.ChildWindow
{
    /// <summary>
    /// 会员充值
    /// </summary>
    public partial class MemberRecharge : Window
    {
        private readonly MemberRechargeViewModel _vm = new MemberRechargeViewModel();
        public bool _isRef;

        public MemberRecharge()
        {
            InitializeComponent();
            DataContext = _vm;
            // Closing asks the view model to stop its card-reading recharge thread, named by this
            // string.
            Closed += (s, e) => _vm.CloseThread("会员读卡充值线程");
        }

        public void Init(MemberAndGuest memberAndGuest)
        {
            _vm.MemberAndGuest = memberAndGuest;
        }

        private void BtnQuery_Click(object sender, RoutedEventArgs e)
        {
            _vm.GetMemberByCardNo();
        }

        private void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            // The cash radio gives "现金", anything else "银行卡".
            _isRef = _vm.SaveRecharge(RbCash.IsChecked == true ? "现金" : "银行卡");
            if (_isRef)
            {
                Close();
            }
        }
    }
}
