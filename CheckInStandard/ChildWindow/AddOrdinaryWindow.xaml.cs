using System.Windows;

namespace CheckInStandard.ChildWindow
{
    /// <summary>
    /// 新增、修改入住标准：区域 AddOrdinary 里是入住标准视图模型登记的 AddOrdinaryVm
    /// </summary>
    public partial class AddOrdinaryWindow : Window
    {
        /// <summary>
        /// No DataContext is set here; the AddOrdinary region supplies the view model.
        /// </summary>
        public AddOrdinaryWindow()
        {
            InitializeComponent();
        }
    }
}
