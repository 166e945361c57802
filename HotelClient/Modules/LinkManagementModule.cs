using LinkManagement.LS_UnitView;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

namespace HotelClient.Modules
{
    /// <summary>
    /// 连锁管理（021 LinkManagement）：连锁单位账务查询
    /// </summary>
    public class LinkManagementModule : ClientModule
    {
        public LinkManagementModule(IUnityContainer container, IRegionManager regionManager)
            : base(container, regionManager)
        {
        }

        public override void Initialize()
        {
            AddModuleTab<LS_UnitAccountQueryView>("连锁管理");
        }
    }
}
