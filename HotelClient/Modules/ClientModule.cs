/*
 * Base class for the Prism modules. Subclasses call its helpers from Initialize to register named
 * singleton view models and to add tabs to MainRegion. AddModuleTab starts a new screen list and
 * registers a ModuleTab factory for it. AddScreen and AddWindow append to the list most recently
 * started, so a subclass must call AddModuleTab first, while _screens is still null. Views come
 * from the container only when their tab is first selected.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Common;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

namespace HotelClient.Modules
{
    /// <summary>
    /// 客户端模块：登记模块的视图模型，在主窗口页签区域登记模块主视图与模块里另外的页面
    /// </summary>
    public abstract class ClientModule : IModule
    {
        private readonly IRegionManager _regionManager;
        /// <summary>
        /// Points at the list started by the latest AddModuleTab; each ModuleTab keeps its own
        /// reference to its list.
        /// </summary>
        private List<KeyValuePair<string, Func<object>>> _screens;

        protected ClientModule(IUnityContainer container, IRegionManager regionManager)
        {
            Container = container;
            _regionManager = regionManager;
        }

        protected IUnityContainer Container { get; private set; }

        public abstract void Initialize();

        /// <summary>
        /// 按名登记视图模型，每容器一个：子窗口区域里显示的与命令里按名取到的是同一个
        /// </summary>
        protected void RegisterShared<T>(string name)
        {
            // The type is mapped to itself under the given name. Resolves without that name are
            // not affected by this registration.
            Container.RegisterType<T, T>(name, new ContainerControlledLifetimeManager());
        }

        /// <summary>
        /// 主窗口加一个模块页签（并在模块导航头集合里加一项），选中时由容器创建主视图（视图构造所需的容器与区域管理器由容器给出）
        /// </summary>
        protected void AddModuleTab<TView>(string moduleName)
        {
            AddModuleTab(moduleName, () => Container.Resolve<TView>());
        }

        protected void AddModuleTab(string moduleName, Func<object> createView)
        {
            // Every module adds to the same collection the container returns under
            // Constants.CURRENT_MODULE; ModuleTab.OnSelected later walks it.
            ObservableCollection<NavigtionHeaderModel> modules = Container.Resolve<ObservableCollection<NavigtionHeaderModel>>(Constants.CURRENT_MODULE);
            NavigtionHeaderModel module = new NavigtionHeaderModel { ModelName = moduleName };
            modules.Add(module);
            // The closure captures the local, so a second AddModuleTab in one module starts a new
            // list without changing the first tab's screens.
            List<KeyValuePair<string, Func<object>>> screens = _screens = new List<KeyValuePair<string, Func<object>>>();
            // The main view is always the first screen and uses the module name as its title.
            screens.Add(new KeyValuePair<string, Func<object>>(moduleName, createView));
            // The ModuleTab constructor reads nothing from screens, so screens added after this
            // call still appear in the tab.
            _regionManager.RegisterViewWithRegion(RegionNames.MainRegion, () => new ModuleTab(modules, module, screens));
        }

        /// <summary>
        /// 模块页签里另加一个页面（子页签），选中时由容器创建视图
        /// </summary>
        protected void AddScreen<TView>(string title)
        {
            AddScreen(title, () => Container.Resolve<TView>());
        }

        protected void AddScreen(string title, Func<object> createView)
        {
            _screens.Add(new KeyValuePair<string, Func<object>>(title, createView));
        }

        /// <summary>
        /// 模块页签里另加一个窗口：子页签上一个按钮，每点一次由容器创建窗口并打开
        /// </summary>
        protected void AddWindow<TWindow>(string title) where TWindow : Window
        {
            AddScreen(title, () =>
            {
                // This button is built once, when the sub-tab is first selected, and is kept as
                // its content.
                Button open = new Button { Content = title, HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Top, Margin = new Thickness(10) };
                // Each click asks the container for a window and blocks in ShowDialog until it
                // closes.
                open.Click += (sender, e) => Container.Resolve<TWindow>().ShowDialog();
                return open;
            });
        }
    }
}
