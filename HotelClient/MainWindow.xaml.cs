using System.Windows;
using Common;

namespace HotelClient
{
    /// <summary>
    /// 主窗口：左侧模块页签（区域 MainRegion，各模块登记），底部当前酒店与操作员
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            TxtHotel.Text = User.GetHotel()._name;
            TxtOperator.Text = "操作员：" + User.GetUser()._name;
        }
    }
}
