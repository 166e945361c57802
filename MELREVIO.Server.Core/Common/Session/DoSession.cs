/*
 * Adds and removes entries in the shared session table; re-adding an existing id replaces its
 * object and restarts its timer, and removal is passed as a null value.
 */
namespace MELREVIO.Server.Core.Common.Session
{
    /// <summary>
    /// 会话登记与注销
    /// </summary>
    public static class DoSession
    {
        public static void Add(string sessionId, object model)
        {
            Session.GetSession.Set(sessionId, model);
        }

        public static void Remove(string sessionId)
        {
            Session.GetSession.Set(sessionId, null);
        }
    }
}
