/*
 * Init hands the member to the view model; OK passes the old, new and confirmation passwords plus
 * the remember check box, an unset box counting as false, and closes only when the view model
 * reports success.
 */
using System.Windows;
using MemberManagement.ViewModel;
using Model.UserModels;

namespace MemberManagement.ChildWindow
{
    /// <summary>
    /// 会员修改密码
    /// </summary>
    public partial class ChangPassWord : Window
    {
        private readonly ChangPasswrodViewModel _vm = new ChangPasswrodViewModel();

        public ChangPassWord()
        {
            InitializeComponent();
            DataContext = _vm;
        }

        public void Init(MemberAndGuest memberAndGuest)
        {
            _vm.MemberAndGuest = memberAndGuest;
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            if (_vm.UpdateChangedCard(TxtOldPwd.Password, TxtNewPwd.Password, TxtOkPwd.Password, ChkRem.IsChecked == true))
            {
                Close();
            }
        }
    }
}
