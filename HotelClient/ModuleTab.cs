using System;
using System.Windows;
using System.Windows.Controls;

namespace HotelClient
{
    /// <summary>
    /// 主窗口的区域名
    /// </summary>
    public static class RegionNames
    {
        /// <summary>主窗口页签区域：每个模块在此登记一个页签</summary>
        public const string MainRegion = "MainRegion";
    }

    /// <summary>
    /// 模块页签：标题为模块名，第一次选中时才创建模块主视图
    /// </summary>
    public class ModuleTab : TabItem
    {
        private readonly Func<object> _createView;

        public ModuleTab(string moduleName, Func<object> createView)
        {
            Header = moduleName;
            _createView = createView;
        }

        protected override void OnSelected(RoutedEventArgs e)
        {
            if (Content == null)
            {
                Content = _createView();
            }
            base.OnSelected(e);
        }
    }
}
