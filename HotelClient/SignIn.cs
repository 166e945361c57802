/*
 * Checks the input locally, then verifies the operator on the server with the current session id.
 * Null means success: the operator has been stored through User.SetUser and the session expiry
 * extended. Any other result is the message to show. Exceptions from the service reach the caller.
 */
using Common;
using Model;
using Model.ServiceConnect;

namespace HotelClient
{
    /// <summary>
    /// 登录：向服务器 UserService.VerifySuccess 校验操作员（服务器同时校验注册码），
    /// 通过后保存会话编号、操作员与当前酒店
    /// </summary>
    public static class SignIn
    {
        public const string EmptyUserName = "用户名不能为空";
        public const string WrongUser = "用户名或密码错误";

        /// <summary>
        /// 校验并登录；通过返回 null，否则返回要提示的原因（注册码被拒时为服务器返回的提示）
        /// </summary>
        public static string Verify(string loginName, string password)
        {
            // A blank or whitespace name is refused without contacting the server.
            if (string.IsNullOrWhiteSpace(loginName))
            {
                return EmptyUserName;
            }
            // Only a null or empty password is refused here, so a password of spaces is sent as
            // is.
            if (string.IsNullOrEmpty(password))
            {
                return Constants.PWDNOTNULL;
            }
            string sessionId = Session.GetSession.SessionId();
            // The name is trimmed but the password is sent unchanged.
            Model.HotelService.THUser user = UserConnect.VerifySuccess(sessionId, loginName.Trim(), password);
            // An unknown operator leaves the session in place.
            if (user == null || string.IsNullOrEmpty(user._user_id))
            {
                return WrongUser;
            }
            if (!Constants.SUCCESS.Equals(user._result))
            {
                // 注册码过期/非法/无效、站点数已满：不进入系统，释放服务器上的会话
                Session.GetSession.MoveSessionId();
                // A refusal with empty text falls back to Constants.ERROR12.
                return string.IsNullOrEmpty(user._result) ? Constants.ERROR12 : user._result;
            }
            HUser hUser = User.ConverthUser(user);
            User.SetUser(hUser);
            // Expiry is the current GetTimeSpan value plus the operator's _sessionInvalidTime,
            // with null read as 0. For example, 1000 plus 1800 gives 2800, in whatever unit both
            // use.
            Session.GetSession.SetSessionTime(Common.Utils.Utils.GetTimeSpan() + hUser._sessionInvalidTime.GetValueOrDefault());
            return null;
        }
    }
}
