/*
 * Code-behind of the login dialog. OK hands the name and password to SignIn.Verify and shows any
 * refusal or connection error in TxtTip. Only an accepted login closes the dialog with true. The
 * second constructor fills in and locks the user name for relogin.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace HotelClient
{
    /// <summary>
    /// 登录窗口：启动时登录；会话超时后以原操作员重新登录
    /// </summary>
    public partial class LoginWindow : Window
    {
        public LoginWindow()
        {
            InitializeComponent();
        }

        public LoginWindow(string userId)
            : this()
        {
            TxtUserName.Text = userId;
            TxtUserName.IsEnabled = false;
            // The name is fixed, so the password box gets focus.
            FocusManager.SetFocusedElement(this, TxtPassword);
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Cursor = Cursors.Wait;
                string refusal = SignIn.Verify(TxtUserName.Text, TxtPassword.Password);
                // Null from Verify means accepted; any text is the reason to show.
                if (refusal != null)
                {
                    TxtTip.Text = refusal;
                    return;
                }
                // Setting DialogResult closes the dialog, so ShowDialog returns true to App.
                DialogResult = true;
            }
            catch (Exception ex)
            {
                TxtTip.Text = "无法连接服务器：" + ex.Message;
            }
            finally
            {
                // The finally block restores the cursor on every path, including the early return
                // above.
                Cursor = null;
            }
        }
    }
}
