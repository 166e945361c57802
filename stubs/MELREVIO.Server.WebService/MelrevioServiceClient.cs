// Stand-in for the web-service client of the central (cloud) server (MELREVIO.Server.WebService), which
// is not part of this source: only the members the server (020) calls. The central server is not here,
// so every operation fails as an unreachable endpoint does (EndpointNotFoundException); the callers
// handle that as "云端网络错误".
using System.ServiceModel;

namespace MELREVIO.Server.WebService
{
    /// <summary>云端服务契约</summary>
    [ServiceContract]
    public interface MelrevioService
    {
        [OperationContract] string getNewVerionhotelCode(string tel);
        [OperationContract] string getHotelSmsId(string xml);
        [OperationContract] string sendMsg(string xml);
        [OperationContract] string orderalreadyPass(string orderNo, string state);
        [OperationContract] string reservationsRoom(string mobile, string roomNo, string hotelCode, string checkInTime, string checkOutTime);
        [OperationContract] string exchangeRoom(string mobile, string oldRoomNo, string newRoomNo, string hotelCode, string mode, string checkInTime, string checkOutTime);
    }

    public class MelrevioServiceClient : MelrevioService
    {
        internal static EndpointNotFoundException Unreachable()
        {
            return new EndpointNotFoundException("云端服务不可达");
        }

        public string getNewVerionhotelCode(string tel) { throw Unreachable(); }
        public string getHotelSmsId(string xml) { throw Unreachable(); }
        public string sendMsg(string xml) { throw Unreachable(); }
        public string orderalreadyPass(string orderNo, string state) { throw Unreachable(); }
        public string reservationsRoom(string mobile, string roomNo, string hotelCode, string checkInTime, string checkOutTime) { throw Unreachable(); }
        public string exchangeRoom(string mobile, string oldRoomNo, string newRoomNo, string hotelCode, string mode, string checkInTime, string checkOutTime) { throw Unreachable(); }

        public void Close()
        {
        }

        public void Abort()
        {
        }
    }
}
