using System.Windows.Input;

namespace Common.Utils
{
    /// <summary>
    /// 房态图上的路由命令（XAML 以 {x:Static Common:MyCommands.…} 绑到鼠标手势，参数为楼层或房间编号）；
    /// 由承载房态图的界面以 CommandBinding 处理
    /// </summary>
    public static class MyCommands
    {
        /// <summary>双击楼层标题：刷新该楼层房态</summary>
        public static readonly RoutedUICommand RefreshFloorState = new RoutedUICommand("刷新楼层房态", "RefreshFloorState", typeof(MyCommands));

        /// <summary>单击房间：展开中房态</summary>
        public static readonly RoutedUICommand OpenMediumState = new RoutedUICommand("打开中房态", "OpenMediumState", typeof(MyCommands));

        /// <summary>双击房间：收起中房态</summary>
        public static readonly RoutedUICommand CloseMediumState = new RoutedUICommand("关闭中房态", "CloseMediumState", typeof(MyCommands));
    }
}
