/*
 * Checks whether a session has expired by comparing the time since its registration with the
 * operator's own timeout, or the default, and unregisters it once it has.
 */
using System;

namespace MELREVIO.Server.Core.Common.Session
{
    /// <summary>
    /// 会话检查
    /// </summary>
    public static class ServiceInterpector
    {
        /// <summary>
        /// 会话已失效：未登记，或自登记（含延时时的重新登记）起已超过操作员的会话时效
        /// （THUser.SessionInvalidTime 毫秒，未设时为 Constants.SessionInvalidTime）；超时的会话随即注销
        /// </summary>
        public static bool ExpiredSession(string sessionId)
        {
            DateTime? at = Session.GetSession.RegisteredAt(sessionId);
            if (at == null)
            {
                return true;
            }
            var model = Session.GetSession.Get(sessionId) as SessionModel;
            long limit = model != null && model.ThUser != null && model.ThUser.SessionInvalidTime.HasValue
                ? model.ThUser.SessionInvalidTime.Value
                : Constants.SessionInvalidTime;
            // Example: a session registered 31 minutes ago under the 1,800,000 ms default is
            // 1,860,000 ms old, so it is removed and true is returned; at exactly the limit it
            // still counts as live.
            if ((DateTime.Now - at.Value).TotalMilliseconds > limit)
            {
                DoSession.Remove(sessionId);
                return true;
            }
            return false;
        }
    }
}
