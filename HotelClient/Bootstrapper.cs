using System.Windows;
using HotelClient.Modules;
using Microsoft.Practices.Prism.UnityExtensions;
using Microsoft.Practices.Unity;

namespace HotelClient
{
    /// <summary>
    /// 引导程序：Unity 容器（容器自身、区域管理器、ServiceLocator），主窗口，按页签顺序初始化各模块
    /// </summary>
    public class Bootstrapper : UnityBootstrapper
    {
        protected override void ConfigureModuleCatalog()
        {
            ModuleCatalog.AddModule(typeof(ReceptionModule))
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

        protected override DependencyObject CreateShell()
        {
            return Container.Resolve<MainWindow>();
        }

        protected override void InitializeShell()
        {
            Application.Current.MainWindow = (Window)Shell;
            Application.Current.MainWindow.Show();
        }
    }
}
