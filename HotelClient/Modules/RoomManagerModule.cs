/*
 * Registers the view models the room dialogs look up by name, then adds the room tab titled by
 * Constants.FWGL. RoomStateView comes first, followed by eight screens as sub-tabs.
 */
using Common;
using Common.ViewModelBase;
using RoomManager.View;
using RoomManager.ViewModel;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

namespace HotelClient.Modules
{
    /// <summary>
    /// 房务管理（088 RoomManager）：房态图，房型维护，房间门锁维护，租赁管理，维修记录，房间日志，清扫查询，团队管理，房态打印；
    /// 房型、房间、租赁子窗口区域里的视图模型按名登记
    /// </summary>
    public class RoomManagerModule : ClientModule
    {
        public RoomManagerModule(IUnityContainer container, IRegionManager regionManager)
            : base(container, regionManager)
        {
        }

        public override void Initialize()
        {
            RegisterShared<AddRoomTypeViewModel>("AddRoomTypeViewModel");
            // Without a lifetime manager this mapping is transient. Each resolve of BaseViewModel
            // named "AddRoomTypeView" therefore builds a new AddRoomTypeViewModel, apart from the
            // singleton registered just above.
            Container.RegisterType<BaseViewModel, AddRoomTypeViewModel>("AddRoomTypeView");
            RegisterShared<AddRoomViewModel>("AddRoomViewModel");
            RegisterShared<AddLeaseViewModel>("AddLeaseViewModel");
            AddModuleTab<RoomStateView>(Constants.FWGL);
            AddScreen<RoomTypeView>("房型维护");
            AddScreen<RoomAndLockView>("房间门锁维护");
            AddScreen<LeaseMangerView>("租赁管理");
            AddScreen<RepairRecordView>("维修记录");
            AddScreen<RoomLogView>("房间日志");
            AddScreen<RoomCleanQueryView>("清扫查询");
            AddScreen<TeamManagerView>("团队管理");
            AddScreen<RoomStatePrintView>("房态打印");
        }
    }
}
