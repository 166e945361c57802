using System.Windows.Controls;
using LinkManagement.ViewModel;

namespace LinkManagement.LS_LinkView
{
    /// <summary>
    /// 经营状况：各门店的经营数据，一行一店
    /// </summary>
    public partial class LS_OperatingConditionsView : UserControl
    {
        public LS_OperatingConditionsView(LS_OperatingConditionsVM vm)
        {
            InitializeComponent();
            // Binds the given view model; loading is left to it.
            DataContext = vm;
        }
    }
}
