using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Common;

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
    /// 模块页签：标题为模块名，第一次选中时才创建模块主视图；选中时在模块导航头集合
    /// （容器里的 Constants.CURRENT_MODULE）里标记本模块为当前模块
    /// </summary>
    public class ModuleTab : TabItem
    {
        private readonly Func<object> _createView;
        private readonly ObservableCollection<NavigtionHeaderModel> _modules;
        private readonly NavigtionHeaderModel _module;

        public ModuleTab(ObservableCollection<NavigtionHeaderModel> modules, NavigtionHeaderModel module, Func<object> createView)
        {
            Header = module.ModelName;
            _modules = modules;
            _module = module;
            _createView = createView;
        }

        protected override void OnSelected(RoutedEventArgs e)
        {
            foreach (NavigtionHeaderModel module in _modules)
            {
                module.IsCheck = module == _module;
            }
            if (Content == null)
            {
                Content = _createView();
            }
            base.OnSelected(e);
        }
    }
}
