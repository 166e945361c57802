/*
 * Dialog that lets a second operator authorise an action the current operator lacks permission
 * for. The caller creates it with the permission code, shows it, and then reads IsSuccess and
 * Huser. The OK handler checks the entered credentials through the user service, converts the
 * returned user, and checks that user's roles against the permission. Only when both checks pass
 * does it set the results and close.
 */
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
                // 授权人以自己的会话号核对，核对后移除该会话：当前操作员的会话不被授权人顶替
                string verifyId = DateTime.Now.Ticks.ToString();
                // The tick-based id is sent with the name and password to VerifySuccess, which
                // returns the matching user record.
                Model.HotelService.THUser user = ServiceChannel.Call<Model.UserService.IUUserService, Model.HotelService.THUser>("UserService", c => c.VerifySuccess(verifyId, TxtUserName.Text.Trim(), TxtPassword.Password));
                UserConnect.MoveSessionId(verifyId);
                // A null user, or a user without an id, is treated as wrong credentials, and the
                // window stays open for another try.
                if (user == null || string.IsNullOrEmpty(user._user_id))
                {
                    TxtTip.Text = "用户名或密码错误";
                    return;
                }
                HUser hUser = User.ConverthUser(user);
                // Correct credentials are not enough: the authorising user's roles must also
                // return Constants.SUCCESS for this permission.
                if (User.VerifyRolePerm(hUser, _authority) != Constants.SUCCESS)
                {
                    TxtTip.Text = "该用户没有此权限";
                    return;
                }
                // Closing the window in any other way leaves IsSuccess false and Huser null.
                Huser = hUser;
                IsSuccess = true;
                Close();
            }
            catch (Exception ex)
            {
                // Service or conversion errors are shown in the tip text, and the dialog stays
                // open.
                TxtTip.Text = ex.Message;
            }
        }
    }
}
