using System;
using System.Windows;
using Model;
using Model.ServiceConnect;

namespace Common.VerifyWindow
{
    /// <summary>
    /// 当前操作员无权限时，由有该权限的操作员输入账号密码授权
    /// </summary>
    public partial class VerifyWindow : Window
    {
        private readonly string _authority;

        public VerifyWindow(string authority)
        {
            _authority = authority;
            InitializeComponent();
        }

        /// <summary>
        /// 是否验证通过
        /// </summary>
        public bool IsSuccess { get; private set; }

        /// <summary>
        /// 授权的操作员
        /// </summary>
        public HUser Huser { get; private set; }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Model.HotelService.THUser user = UserConnect.VerifySuccess(Session.GetSession.SessionId(), TxtUserName.Text.Trim(), TxtPassword.Password);
                if (user == null || string.IsNullOrEmpty(user._user_id))
                {
                    TxtTip.Text = "用户名或密码错误";
                    return;
                }
                HUser hUser = User.ConverthUser(user);
                if (User.VerifyRolePerm(hUser, _authority) != Constants.SUCCESS)
                {
                    TxtTip.Text = "该用户没有此权限";
                    return;
                }
                Huser = hUser;
                IsSuccess = true;
                Close();
            }
            catch (Exception ex)
            {
                TxtTip.Text = ex.Message;
            }
        }
    }
}
