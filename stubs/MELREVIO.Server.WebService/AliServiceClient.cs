// Stand-in for the service reference to the central (cloud) server's Alipay offline credit-stay service
// (AliXmlService), which is not part of this source: only the members the server (020) calls. The
// central server is not here, so the call fails as an unreachable endpoint does
// (EndpointNotFoundException); the caller treats that as "not registered" ("0").
using System.ServiceModel;

namespace MELREVIO.Server.Models.AliXmlService
{
    /// <summary>云端阿里线下信用住服务契约</summary>
    [ServiceContract]
    public interface AliService
    {
        /// <summary>酒店是否已办理线下信用住登记</summary>
        [OperationContract] string AliOffLine(string qlyHotelCode);
    }

    public class AliServiceClient : AliService
    {
        public string AliOffLine(string qlyHotelCode)
        {
            throw MELREVIO.Server.WebService.MelrevioServiceClient.Unreachable();
        }

        public void Close()
        {
        }
    }
}
