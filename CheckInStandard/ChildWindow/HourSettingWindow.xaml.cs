using System.Windows;

namespace CheckInStandard.ChildWindow
{
    /// <summary>
    /// 钟点房按房型设置房价：区域 HourSetting 里是钟点房标准视图模型登记的 HourSettingVm
    /// </summary>
    public partial class HourSettingWindow : Window
    {
        /// <summary>
        /// No DataContext is set here; the HourSetting region supplies the view model.
        /// </summary>
        public HourSettingWindow()
        {
            InitializeComponent();
        }
    }
}
