/*
 * Resolves which operator a WCF call runs as. GetUser reads the sessionId header from the current
 * OperationContext and fetches the logged-in user from the session store. A call outside WCF, a
 * call without the header, or a call with an unknown id falls back to the single user stored by
 * SetUser, which every thread shares.
 */
using System.ServiceModel;
using MELREVIO.Server.Core.Common.Session;
using MELREVIO.Server.Models.Hotel;

namespace MELREVIO.Server.Service.Common
{
    /// <summary>
    /// 当前调用的操作员：客户端在每次调用的消息头 sessionId 中带上登录时的会话编号，
    /// 按它在会话表中取登录的用户；无会话的调用（服务器终端、定时任务）取 SetUser 设置的用户
    /// </summary>
    public static class User
    {
        private const string SessionHeader = "sessionId";
        private const string SessionHeaderNamespace = "http://tempuri.org/";
        private static THUser _serverUser;

        /// <summary>
        /// 当前调用的操作员，无则 null
        /// </summary>
        public static THUser GetUser()
        {
            OperationContext context = OperationContext.Current;
            if (context != null)
            {
                // The name and the namespace must both match what the client writes; FindHeader
                // returns -1 when the header is absent.
                int index = context.IncomingMessageHeaders.FindHeader(SessionHeader, SessionHeaderNamespace);
                if (index >= 0)
                {
                    // An id missing from the store, or stored as another type, yields null through
                    // 'as' and drops through to the server user.
                    var model = Session.GetSession.Get(context.IncomingMessageHeaders.GetHeader<string>(index)) as SessionModel;
                    if (model != null)
                    {
                        return model.ThUser;
                    }
                }
            }
            return _serverUser;
        }

        /// <summary>
        /// 设置服务器终端操作用户
        /// </summary>
        public static bool SetUser(THUser user)
        {
            // The value is replaced for every caller; the method returns false when cleared with
            // null.
            _serverUser = user;
            return user != null;
        }
    }
}
