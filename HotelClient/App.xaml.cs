/*
 * Runs the client's startup and shutdown. A modal LoginWindow must return true before Bootstrapper
 * builds the container, main window and modules; otherwise the app shuts down without them. After
 * that, a LoginRequired event brings up a relogin dialog, and a Scheduler running
 * ClearSessionSchedulerJob every minute is started. On exit the server session is released.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Data;
using Common;
using Common.Event;
using Common.SchedulerJob;

namespace HotelClient
{
    /// <summary>
    /// 客户端启动：登录 → 引导程序（容器、主窗口、模块）→ 会话超时检查；退出时注销会话
    /// </summary>
    public partial class App : Application
    {
        /// <summary>会话超时检查间隔（毫秒）</summary>
        private const int SessionCheckInterval = 60000;

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            // 各视图模型在后台加载线程（AsyncLoadData、BackgroundWorker）中清空、填充绑定的集合：绑定引擎见到的每个集合都允许跨线程更改
            BindingOperations.CollectionRegistering += (sender, args) => BindingOperations.EnableCollectionSynchronization(args.Collection, new object());
            if (new LoginWindow().ShowDialog() != true)
            {
                // The return skips Bootstrapper, so no container, modules or scheduler exist when
                // login is cancelled.
                Shutdown();
                return;
            }
            new Bootstrapper().Run();
            // Set after the bootstrapper has run, so closing the main window ends the app even
            // while other windows stay open.
            ShutdownMode = ShutdownMode.OnMainWindowClose;

            CustomShowMessage.LoginRequired += Relogin;
            SchedulerConfiguration configuration = new SchedulerConfiguration(SessionCheckInterval);
            configuration.Jobs.Add(new ClearSessionSchedulerJob());
            // A background thread does not keep the process alive once the main window closes.
            new Thread(new Scheduler(configuration).Start) { IsBackground = true }.Start();
        }

        /// <summary>
        /// 会话超时：原操作员重新登录，取消则退出
        /// </summary>
        private void Relogin(string userId)
        {
            // Invoke runs the dialog on the UI thread and blocks the caller until it closes, so
            // the event may be raised from any thread.
            Dispatcher.Invoke(new Action(() =>
            {
                LoginWindow login = new LoginWindow(userId) { Owner = MainWindow };
                if (login.ShowDialog() == true)
                {
                    // Only a successful relogin resets this string flag; a cancelled one shuts the
                    // app down instead.
                    CustomShowMessage.IsLoginOpen = "false";
                }
                else
                {
                    Shutdown();
                }
            }));
        }

        protected override void OnExit(ExitEventArgs e)
        {
            try
            {
                Session.GetSession.MoveSessionId();
            }
            catch (Exception)
            {
                // 服务器已不可达时无会话可注销
            }
            // Runs whether or not the release above threw.
            base.OnExit(e);
        }
    }
}
