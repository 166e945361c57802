using System.Windows.Controls;
using LinkManagement.ViewModel;

namespace LinkManagement.LS_LinkView
{
    /// <summary>
    /// 全局参数：连锁级系统常量，每项按其控件类型的模版显示，保存改过的项
    /// </summary>
    public partial class LS_GlobalSettingView : UserControl
    {
        /// <summary>
        /// Uses the given view model as is. This view starts no load.
        /// </summary>
        public LS_GlobalSettingView(LS_GlobalSettingVm vm)
        {
            InitializeComponent();
            DataContext = vm;
        }
    }
}
