using System.Windows.Controls;
using DepotManagement.ViewModels;

namespace DepotManagement.View
{
    /// <summary>
    /// 报损报溢：报损/报溢单列表（按单号或仓库、日期查询），选中一张看其货品；报损、报溢各开其单据窗口
    /// </summary>
    public partial class LossOver : UserControl
    {
        public LossOver(LossOverViewModel vm)
        {
            InitializeComponent();
            DataContext = vm;
        }
    }
}
