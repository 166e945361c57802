/*
 * Self-closing tip window: a two-second timer starts the end storyboard, and when that finishes
 * the window closes itself.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace Common.ShowWindow
{
    /// <summary>
    /// 弹出提示窗口
    /// </summary>
    public partial class PopupWindow
    {
        private Storyboard sb;

        /// <summary>
        /// 500 × 4 ms, so the window stays for two seconds before the closing animation starts.
        /// </summary>
        private System.Timers.Timer timer = new System.Timers.Timer(500 * 4);

        public PopupWindow()
        {
            InitializeComponent();
            // The window's resources must contain a Storyboard keyed end.
            sb = (Storyboard)this.Resources["end"];
            sb.Completed += new EventHandler(sb_Completed);

            timer.Elapsed += new System.Timers.ElapsedEventHandler(timer_Elapsed);
            timer.Start();
        }

        void sb_Completed(object sender, EventArgs e)
        {
            this.Close();
        }

        void timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Stopping the timer makes it fire only once; Elapsed is raised on a pool thread,
            // hence Dispatcher.Invoke to start the storyboard on the UI thread.
            timer.Stop();

            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(sb.Begin));
        }
    }
}
