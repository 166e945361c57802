using System.Windows;
using System.Windows.Controls;

namespace InitServer.Views
{
    /// <summary>
    /// 第3步：显示已初始化的酒店，完成后退出向导
    /// </summary>
    public partial class Step3 : UserControl
    {
        /// <summary>
        /// Must be assigned by whoever creates this page before Loaded fires, because Step3_Loaded
        /// reads it without a null check.
        /// </summary>
        public Step2 step2Page;         //第2步

        public Step3()
        {
            InitializeComponent();
        }

        private void Step3_Loaded(object sender, RoutedEventArgs e)
        {
            TxtHotel.Text = "酒店：" + step2Page._hotelName;
        }

        private void BtnFinish_Click(object sender, RoutedEventArgs e)
        {
            // Finishing the last step ends the whole application, not just this view.
            Application.Current.Shutdown();
        }
    }
}
