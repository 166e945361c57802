using System.Linq;
using Model.ServiceConnect;
using Model.UserService;
using Xunit;

namespace Hotel.Tests
{
    // Channel (携程/艺龙) orders as the reservation module reports them to 众荟, and the partner operations of ThirdpartyService.
    [Collection("Server")]
    public class PartnerTests
    {
        public PartnerTests(ServerFixture server)
        {
        }

        [Fact]
        public void ZhongHuiAuditOfAChannelOrderReachesTheServer()
        {
            // DestineOrderManagementVM: 接单 of a 携程 order sends DAIQUEREN; with no ThirdParty.Config the platform is not reached
            string orderNo = ReservationTests.SaveReserve("RM301");
            var reserve = UserConnect.SearchUReserve(new TUReserve { _order_no = orderNo }).Single();
            reserve._order_source = "2";
            var rooms = UserConnect.SearchUReserveRoom(new TUReserveRoom { _main_order_no = orderNo }).Select(r => r._ReserveRoom);
            Assert.Equal("失败众荟接口地址未配置", UserConnect.ZhongHuiOrderAuditing(new TUOrder[0], reserve, rooms, "14", Orderstatus.DAIQUEREN));
        }
    }
}
