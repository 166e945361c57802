/*
 * Callers create the window, call Init with the member, mode and card-writing option, show it and
 * read _isRef afterwards; the view model does the card reading, card writing, password checking
 * and saving.
 */
using System.Windows;
using MemberManagement.ViewModel;
using Model.UserModels;

namespace MemberManagement.ChildWindow
{
    /// <summary>
    /// 新增/编辑会员
    /// </summary>
    public partial class AddAndEidtMember : Window
    {
        private readonly AddAndEidtMemberVm _vm = new AddAndEidtMemberVm();
        private bool _isAdd;
        /// <summary>
        /// 保存成功，调用方需刷新
        /// </summary>
        public bool _isRef;

        public AddAndEidtMember()
        {
            InitializeComponent();
            DataContext = _vm;
            // The view model's timer is stopped whenever the window closes, whether or not
            // anything was saved.
            Closed += (s, e) => _vm.StopTimerBeforeClosed();
        }

        /// <param name="memberAndGuest">会员</param>
        /// <param name="isAdd">true 新增，false 编辑</param>
        /// <param name="cardType">制卡方式：1 制卡，0 补制</param>
        public void Init(MemberAndGuest memberAndGuest, bool isAdd, string cardType)
        {
            _isAdd = isAdd;
            _vm.MemberAndGuest = memberAndGuest;
            // Any cardType other than "1", including null, stores 0; BtnMakeCard_Click unboxes
            // this Tag, so Init must run before that button is used.
            BtnMakeCard.Tag = cardType == "1" ? 1 : 0;
            Title = isAdd ? "新增会员" : "编辑会员";
        }

        private void BtnReadCard_Click(object sender, RoutedEventArgs e)
        {
            _vm.ReadMemberCard();
        }

        private void BtnMakeCard_Click(object sender, RoutedEventArgs e)
        {
            _vm.MakeMemberCard(_vm.MemberAndGuest.TuMember._card_no, (int)BtnMakeCard.Tag);
        }

        private void TxtPwd_PasswordChanged(object sender, RoutedEventArgs e)
        {
            _vm.IsOk = _vm.ValidatePsd(TxtPwd.Password);
        }

        private void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            _isRef = _isAdd ? _vm.AddMember(TxtPwd.Password) : _vm.UpdateMember(TxtPwd.Password);
            if (_isRef)
            {
                Close();
            }
        }
    }
}
