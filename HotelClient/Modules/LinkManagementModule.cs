/*
 * Adds the chain tab with nine screens as sub-tabs. The first sub-tab shows
 * LS_UnitAccountQueryView, but its header is the module name 连锁管理 rather than a title of its own.
 * This is because AddModuleTab uses the module name for the main view.
 */
using LinkManagement.LS_LinkView;
using LinkManagement.LS_UnitView;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using LinkManagement.LS_VipView;

namespace HotelClient.Modules
{
    /// <summary>
    /// 连锁管理（021 LinkManagement）：连锁单位账务查询、账务处理、应收账款，连锁会员卡消费，
    /// 门店维护，集团信息，全局参数，经营状况，连锁远期房态
    /// </summary>
    public class LinkManagementModule : ClientModule
    {
        public LinkManagementModule(IUnityContainer container, IRegionManager regionManager)
            : base(container, regionManager)
        {
        }

        public override void Initialize()
        {
            // The main view takes the first sub-tab slot.
            AddModuleTab<LS_UnitAccountQueryView>("连锁管理");
            AddScreen<LS_UnitAccountPrcessView>("连锁单位账务处理");
            AddScreen<LS_UnitReceivablesQuery>("连锁单位应收账款");
            AddScreen<LS_MemberCardConsume>("连锁会员卡消费");
            AddScreen<LS_HotelMtView>("门店维护");
            AddScreen<LinkInfoManagementView>("集团信息");
            AddScreen<LS_GlobalSettingView>("全局参数");
            AddScreen<LS_OperatingConditionsView>("经营状况");
            AddScreen<LinkForwardRoomStateView>("连锁远期房态");
        }
    }
}
