using DestineManagement.View;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

namespace HotelClient.Modules
{
    /// <summary>
    /// 预订管理（006 DestineManagement）：预订管理
    /// </summary>
    public class DestineManagementModule : ClientModule
    {
        public DestineManagementModule(IUnityContainer container, IRegionManager regionManager)
            : base(container, regionManager)
        {
        }

        public override void Initialize()
        {
            AddModuleTab<DestineManagementView>("预订管理");
        }
    }
}
