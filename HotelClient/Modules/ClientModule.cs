using System;
using System.Collections.ObjectModel;
using Common;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

namespace HotelClient.Modules
{
    /// <summary>
    /// 客户端模块：登记模块的视图模型，在主窗口页签区域登记模块主视图
    /// </summary>
    public abstract class ClientModule : IModule
    {
        private readonly IRegionManager _regionManager;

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
            ObservableCollection<NavigtionHeaderModel> modules = Container.Resolve<ObservableCollection<NavigtionHeaderModel>>(Constants.CURRENT_MODULE);
            NavigtionHeaderModel module = new NavigtionHeaderModel { ModelName = moduleName };
            modules.Add(module);
            _regionManager.RegisterViewWithRegion(RegionNames.MainRegion, () => new ModuleTab(modules, module, createView));
        }
    }
}
