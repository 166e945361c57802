/*
 * Init stores the member; reissuing borrows a fresh AddAndEidtMemberVm for the same member to
 * write the card number with card way 0, and closes only if writing succeeds.
 */
using System.Windows;
using MemberManagement.ViewModel;
using Model.UserModels;

namespace MemberManagement.ChildWindow
{
    /// <summary>
    /// 补制会员卡：把会员卡号重新写入一张卡（制卡方式 0 补制）
    /// </summary>
    public partial class ReissueCard : Window
    {
        private readonly ReissueCardViewModel _vm = new ReissueCardViewModel();

        public ReissueCard()
        {
            InitializeComponent();
            DataContext = _vm;
        }

        public void Init(MemberAndGuest memberAndGuest)
        {
            _vm.MemberAndGuest = memberAndGuest;
        }

        private void BtnReissue_Click(object sender, RoutedEventArgs e)
        {
            var maker = new AddAndEidtMemberVm { MemberAndGuest = _vm.MemberAndGuest };
            try
            {
                if (maker.MakeMemberCard(_vm.MemberAndGuest.TuMember._card_no, 0))
                {
                    Close();
                }
            }
            finally
            {
                // finally stops the temporary view model's timer even when writing fails or
                // throws.
                maker.StopTimerBeforeClosed();
            }
        }
    }
}
