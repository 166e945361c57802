using Common;
using DepotManagement.View;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

namespace HotelClient.Modules
{
    /// <summary>
    /// 库存管理（005 DepotManagement）：商品维护
    /// </summary>
    public class DepotManagementModule : ClientModule
    {
        public DepotManagementModule(IUnityContainer container, IRegionManager regionManager)
            : base(container, regionManager)
        {
        }

        public override void Initialize()
        {
            AddModuleTab<ProductMaintenance>(Constants.KCGL);
        }
    }
}
