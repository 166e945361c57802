/*
 * Registers ShiftAccountsQueryVm as a named singleton, then adds the front-desk tab titled by
 * Constants.QTYY. OrderInquiry comes first, then a shift-window button and eight query screens.
 */
using Common;
using Reception.Bussiness;
using Reception.ViewModel;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using Reception.AccountsProcessView;

namespace HotelClient.Modules
{
    /// <summary>
    /// 前台营业（086 Reception）：订单查询，交班窗口（三版中较全的 ShiftWindowNew）、交班数据查询、交班账务查询，营业日志，客账查询，
    /// 在住客人余额，临时账，走账客人账务，发票查询；交班查询的视图模型按名登记
    /// </summary>
    public class ReceptionModule : ClientModule
    {
        public ReceptionModule(IUnityContainer container, IRegionManager regionManager)
            : base(container, regionManager)
        {
        }

        public override void Initialize()
        {
            RegisterShared<ShiftAccountsQueryVm>("ShiftAccountsQueryVm");
            AddModuleTab<OrderInquiry>(Constants.QTYY);
            // The second sub-tab is a button, and each click opens a new ShiftWindowNew dialog.
            AddWindow<ShiftWindowNew>("交班");
            AddScreen<ShiftDateQuery>("交班数据查询");
            AddScreen<ShiftAccountsQuery>("交班账务查询");
            AddScreen<BusinessLog>("营业日志");
            AddScreen<GuestAccInquiry>("客账查询");
            AddScreen<GuestBalanceInquiry>("在住客人余额");
            AddScreen<TemporaryAcc>("临时账");
            AddScreen<GoNodesGuestFolio>("走账客人账务");
            AddScreen<QueryInvoice>("发票查询");
        }
    }
}
