using System.Windows.Controls;
using LinkManagement.ViewModel;

namespace LinkManagement.LS_LinkView
{
    /// <summary>
    /// 集团信息：集团名称与标志图，保存
    /// </summary>
    public partial class LinkInfoManagementView : UserControl
    {
        public LinkInfoManagementView(LinkInfoManagementVM vm)
        {
            InitializeComponent();
            // Binds the given view model; loading is left to it.
            DataContext = vm;
        }
    }
}
