/*
 * Starts the Prism application with a Unity container. Modules are added to the catalog in a fixed
 * sequence, and the container gets an extra named collection of navigation headers. MainWindow is
 * resolved from the container as the shell and then set and shown as the application's main
 * window.
 */
using System.Collections.ObjectModel;
using System.Windows;
using Common;
using HotelClient.Modules;
using Microsoft.Practices.Prism.UnityExtensions;
using Microsoft.Practices.Unity;

namespace HotelClient
{
    /// <summary>
    /// 引导程序：Unity 容器（容器自身、区域管理器、模块导航头集合、ServiceLocator），主窗口，按页签顺序初始化各模块
    /// </summary>
    public class Bootstrapper : UnityBootstrapper
    {
        protected override void ConfigureModuleCatalog()
        {
            ((Microsoft.Practices.Prism.Modularity.ModuleCatalog)ModuleCatalog).AddModule(typeof(ReceptionModule))
                .AddModule(typeof(RoomManagerModule))
                .AddModule(typeof(DestineManagementModule))
                .AddModule(typeof(CheckInModule))
                .AddModule(typeof(CheckInStandardModule))
                .AddModule(typeof(GuestInformationModule))
                .AddModule(typeof(MemberManagementModule))
                .AddModule(typeof(CustomerManagementModule))
                .AddModule(typeof(MarketingManagementModule))
                .AddModule(typeof(FinanceManagementModule))
                .AddModule(typeof(DepotManagementModule))
                .AddModule(typeof(ReportsModule))
                .AddModule(typeof(LinkManagementModule))
                .AddModule(typeof(BackstageModule));
        }

        /// <summary>
        /// 另登记模块导航头集合（Constants.CURRENT_MODULE）：各模块加页签时加一项，选中的页签 IsCheck，报表中心据此取当前模块
        /// </summary>
        protected override void ConfigureContainer()
        {
            // The base call registers Prism's default services first; the named collection is
            // added after them.
            base.ConfigureContainer();
            // Registered as a single named instance, so every resolve with
            // Constants.CURRENT_MODULE returns the same collection.
            Container.RegisterInstance(Constants.CURRENT_MODULE, new ObservableCollection<NavigtionHeaderModel>());
        }

        protected override DependencyObject CreateShell()
        {
            // Resolving through the container lets MainWindow's constructor dependencies be
            // injected.
            return Container.Resolve<MainWindow>();
        }

        protected override void InitializeShell()
        {
            // The main window is set before it is shown, so Application.Current.MainWindow is
            // available to code that uses it as a dialog owner, such as the warehouse dialog.
            Application.Current.MainWindow = (Window)Shell;
            Application.Current.MainWindow.Show();
        }
    }
}
