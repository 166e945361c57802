using System.Windows.Controls;
using LinkManagement.ViewModel;

namespace LinkManagement.LS_LinkView
{
    /// <summary>
    /// 门店维护：连锁下的酒店列表，新增、编辑（酒店资料窗口）、注册（注册窗口）、进入酒店
    /// </summary>
    public partial class LS_HotelMtView : UserControl
    {
        public LS_HotelMtView(LS_HotelMt_ViewModel vm)
        {
            InitializeComponent();
            DataContext = vm;
            // Loads the hotel list each time the view is built.
            vm.Refresh();
        }
    }
}
