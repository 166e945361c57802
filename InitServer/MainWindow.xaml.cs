using System.Windows;
using System.Windows.Media;
using InitServer.Views;

namespace InitServer
{
    /// <summary>
    /// 向导主窗口：Frame_Set 显示当前步骤，LB_Step1..3 标出当前是第几步（绿色）
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Each step page is created once and linked to its neighbours. Moving back and forth
        /// reuses the same instances, so entered text stays. The green (42, 191, 29) marks the
        /// current step.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
            Step1 step1 = new Step1();
            Step2 step2 = new Step2();
            Step3 step3 = new Step3();
            step1.MainWindow = this;
            step1.step2Page = step2;
            step2.MainWindow = this;
            step2.step1Page = step1;
            step2.step3Page = step3;
            step3.step2Page = step2;
            Frame_Set.Content = step1;
            LB_Step1.Fill = new SolidColorBrush(Color.FromRgb(42, 191, 29));
        }
    }
}
