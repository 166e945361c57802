/*
 * Routes user messages through a replaceable delegate and signals when a new login is needed. The
 * default handler shows the message on the UI thread, or writes it to the console when no WPF
 * application is running. LoginHandle raises LoginRequired and marks the login window as open only
 * when there is a subscriber.
 */
using System;
using System.Windows;
using Common.ShowWindow;

namespace Common.Event
{
    /// <summary>
    /// 统一的提示消息与登录超时处理
    /// </summary>
    public class CustomShowMessage
    {
        public delegate void ShowMessageEventHandler(object sender, EventHandlerArgs e);

        /// <summary>
        /// 登录窗口是否已打开（"true"/"false"）
        /// </summary>
        public static string IsLoginOpen = "false";

        /// <summary>
        /// 会话超时需重新登录时触发，参数为用户编号；由主程序订阅并打开登录窗口
        /// </summary>
        public static event Action<string> LoginRequired;

        /// <summary>
        /// 弹出提示：调用方直接调用、取作委托或 ShowMessage?.Invoke(...)；默认在界面线程弹出提示框
        /// </summary>
        public static ShowMessageEventHandler ShowMessage = Show;

        private static void Show(object sender, EventHandlerArgs e)
        {
            string msg = e == null ? string.Empty : e.Message;
            Application app = Application.Current;
            if (app == null)
            {
                Console.WriteLine(msg);
                return;
            }
            // Dispatcher.Invoke blocks until the message box is dismissed, and it lets callers on
            // worker threads show the box.
            app.Dispatcher.Invoke(new Action(() => UMessageBox.Show("提示", msg)));
        }

        public static void LoginHandle(string userId)
        {
            Action<string> handler = LoginRequired;
            if (handler != null)
            {
                IsLoginOpen = "true";
                handler(userId);
            }
        }
    }
}
