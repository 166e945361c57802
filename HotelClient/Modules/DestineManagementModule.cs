/*
 * Adds the booking tab with DestineManagementView first and four more screens. The last screen
 * uses a custom factory so its view model can be attached by hand.
 */
using DestineManagement.View;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using DestineManagement.ViewModel;

namespace HotelClient.Modules
{
    /// <summary>
    /// 预订管理（006 DestineManagement）：预订管理，预订单管理，预订房间，查预订入住，远期房态（两版中较全的 ForWardRoomStateView，视图模型由这里给）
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
            AddScreen<DestineOrderManagementView>("预订单管理");
            AddScreen<DestineRoomView>("预订房间");
            AddScreen<CheckBookView>("查预订入住");
            // DataContext is set after Resolve, so it replaces anything the view's constructor
            // assigned. The cached tab content makes this run once per tab.
            AddScreen("远期房态", () =>
            {
                ForWardRoomStateView view = Container.Resolve<ForWardRoomStateView>();
                view.DataContext = Container.Resolve<ForWardRommStateViewModel>();
                return view;
            });
        }
    }
}
