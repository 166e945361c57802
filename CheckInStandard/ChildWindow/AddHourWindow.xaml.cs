using System.Windows;

namespace CheckInStandard.ChildWindow
{
    /// <summary>
    /// 新增、修改钟点房标准：区域 AddHour 里是钟点房标准视图模型登记的 AddHourVm
    /// </summary>
    public partial class AddHourWindow : Window
    {
        /// <summary>
        /// No DataContext is set here; the AddHour region supplies the view model.
        /// </summary>
        public AddHourWindow()
        {
            InitializeComponent();
        }
    }
}
