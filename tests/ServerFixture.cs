using MELREVIO.Server.Host;
using Model.ServiceConnect;
using Xunit;

namespace Hotel.Tests
{
    // The server's real start on 127.0.0.1, signed in as the shipped operator the way the client signs in.
    public class ServerFixture : System.IDisposable
    {
        /// <summary>
        /// SignInTests puts ServiceChannel.SessionId back to this after signing in as another
        /// operator, so the collection's tests keep running as admin.
        /// </summary>
        public const string SessionId = "7001";

        public Model.HotelService.THUser Operator { get; private set; }

        public ServerFixture()
        {
            // The host must be listening before VerifySuccess, which goes over the wire to it.
            ServerHost.Start("http://127.0.0.1:" + ServiceChannel.Port + "/");
            Operator = UserConnect.VerifySuccess(SessionId, "admin", "123456");
        }

        public void Dispose()
        {
            ServerHost.Stop();
        }
    }

    [CollectionDefinition("Server")]
    public class ServerCollection : ICollectionFixture<ServerFixture>
    {
    }
}
