using MemberManagement.View;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

namespace HotelClient.Modules
{
    /// <summary>
    /// 会员管理（081 MemberManagement）：会员维护
    /// </summary>
    public class MemberManagementModule : ClientModule
    {
        public MemberManagementModule(IUnityContainer container, IRegionManager regionManager)
            : base(container, regionManager)
        {
        }

        public override void Initialize()
        {
            AddModuleTab<MainMember>("会员管理");
        }
    }
}
