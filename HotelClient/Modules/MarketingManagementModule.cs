/*
 * Adds the marketing tab titled by Constants.YXGL. MarketingMain is followed by the two event
 * screens as sub-tabs.
 */
using Common;
using MarketingManagement.View;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

namespace HotelClient.Modules
{
    /// <summary>
    /// 营销管理（080 MarketingManagement）：营销首页，房价活动，积分兑换房活动
    /// </summary>
    public class MarketingManagementModule : ClientModule
    {
        public MarketingManagementModule(IUnityContainer container, IRegionManager regionManager)
            : base(container, regionManager)
        {
        }

        public override void Initialize()
        {
            AddModuleTab<MarketingMain>(Constants.YXGL);
            AddScreen<RoomPriceEvent>("房价活动");
            AddScreen<PointsExchRoomsEvent>("积分兑换房活动");
        }
    }
}
