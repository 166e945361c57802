using Model.ServiceConnect;
using Xunit;

namespace Hotel.Tests
{
    [Collection("Server")]
    public class SignInTests
    {
        readonly ServerFixture server;

        public SignInTests(ServerFixture server)
        {
            this.server = server;
        }

        [Fact]
        public void OperatorSignsInAndTheLicenceCheckRefusesTheUnregisteredHotel()
        {
            Assert.Equal("admin", server.Operator._user_id);
            Assert.Equal("H0001", server.Operator._hotel_code);
            // the shipped hotel carries no register code: the check stays in force and refuses it
            Assert.Equal("注册码无效，请联系软件供应商！", server.Operator._result);
            Assert.Null(UserConnect.VerifySuccess("7002", "admin", "wrong"));
        }
    }
}
