/*
 * Tab items that create their content only when first selected. ScreenTab calls its factory once
 * and keeps the result. ModuleTab builds on it: a module with one screen shows that view directly,
 * and one with more shows a nested TabControl of ScreenTabs. Selecting a ModuleTab also marks its
 * NavigtionHeaderModel as the checked one in the shared collection.
 */
using System;
using System.Collections.Generic;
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
    /// 模块页签：标题为模块名，第一次选中时才创建内容：模块只有主视图时就是主视图，另有页面时是一排子页签（主视图在前）；
    /// 选中时在模块导航头集合（容器里的 Constants.CURRENT_MODULE）里标记本模块为当前模块
    /// </summary>
    public class ModuleTab : ScreenTab
    {
        /// <summary>
        /// The same collection instance every ModuleTab gets from ClientModule, so marking one
        /// entry can clear the others.
        /// </summary>
        private readonly ObservableCollection<NavigtionHeaderModel> _modules;
        private readonly NavigtionHeaderModel _module;

        /// <summary>
        /// screens.Count is read only on first selection, so screens added to the list after
        /// construction still count. For example, one AddModuleTab plus two AddScreen calls gives
        /// Count 3 and a three-tab TabControl with the main view first.
        /// </summary>
        public ModuleTab(ObservableCollection<NavigtionHeaderModel> modules, NavigtionHeaderModel module, List<KeyValuePair<string, Func<object>>> screens)
            : base(module.ModelName, () => screens.Count == 1 ? screens[0].Value() : Screens(screens))
        {
            _modules = modules;
            _module = module;
        }

        /// <summary>
        /// Each entry becomes its own lazy ScreenTab, so sub-views are also created only when their
        /// sub-tab is first selected.
        /// </summary>
        private static TabControl Screens(List<KeyValuePair<string, Func<object>>> screens)
        {
            TabControl tabs = new TabControl();
            foreach (KeyValuePair<string, Func<object>> screen in screens)
            {
                tabs.Items.Add(new ScreenTab(screen.Key, screen.Value));
            }
            return tabs;
        }

        protected override void OnSelected(RoutedEventArgs e)
        {
            foreach (NavigtionHeaderModel module in _modules)
            {
                // Reference comparison leaves exactly this module checked and every other one
                // unchecked.
                module.IsCheck = module == _module;
            }
            base.OnSelected(e);
        }
    }

    /// <summary>
    /// 模块里的一个页面（子页签）：第一次选中时才创建视图
    /// </summary>
    public class ScreenTab : TabItem
    {
        private readonly Func<object> _createView;

        public ScreenTab(string title, Func<object> createView)
        {
            Header = title;
            _createView = createView;
        }

        protected override void OnSelected(RoutedEventArgs e)
        {
            // The view is created once and kept. If the factory returns null, it is called again
            // on the next selection.
            if (Content == null)
            {
                Content = _createView();
            }
            base.OnSelected(e);
        }
    }
}
