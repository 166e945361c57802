using Common;
using DepotManagement.ViewModels;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

namespace HotelClient.Modules
{
    /// <summary>
    /// 库存管理（005 DepotManagement）：商品维护。本部分只有视图模型与子窗口，页签里放商品维护视图模型
    /// </summary>
    public class DepotManagementModule : ClientModule
    {
        public DepotManagementModule(IUnityContainer container, IRegionManager regionManager)
            : base(container, regionManager)
        {
        }

        public override void Initialize()
        {
            AddModuleTab<ProductMaintenanceViewModel>(Constants.KCGL);
        }
    }
}
