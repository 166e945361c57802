/*
 * Adds the member tab. MainMember comes first, then four screens as sub-tabs in the order called.
 */
using MemberManagement.View;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

namespace HotelClient.Modules
{
    /// <summary>
    /// 会员管理（081 MemberManagement）：会员维护，消费记录，会员卡消费查询，充值活动，积分兑换规则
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
            AddScreen<MemberConsume>("消费记录");
            AddScreen<MemberCardConsume>("会员卡消费查询");
            AddScreen<MemberRechargeRule>("充值活动");
            AddScreen<MemberPointExchangeRule>("积分兑换规则");
        }
    }
}
