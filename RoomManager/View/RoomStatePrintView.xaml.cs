/*
 * Print view host: it takes its view model from the caller and binds it as the data context; the
 * code-behind holds no other logic.
 */
using System.Windows.Controls;
using RoomManager.ViewModel;

namespace RoomManager.View
{
    /// <summary>
    /// 房态打印：按楼栋、楼层、房态勾选条件查询，各楼层各房态的房号列在流文档里，打印该文档
    /// </summary>
    public partial class RoomStatePrintView : UserControl
    {
        public RoomStatePrintView(RoomStatePrintViewModel vm)
        {
            InitializeComponent();
            DataContext = vm;
        }
    }
}
