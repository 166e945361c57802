using System.Windows.Controls;
using DepotManagement.ViewModels;

namespace DepotManagement.View
{
    /// <summary>
    /// 调拨：调拨单列表（按单号、日期查询），查看选中单的货品；调拨打开调拨单窗口
    /// </summary>
    public partial class Allot : UserControl
    {
        public Allot(AllotViewModel vm)
        {
            InitializeComponent();
            DataContext = vm;
        }
    }
}
