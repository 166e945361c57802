/*
 * Exposes one process-wide SessionContext, created when the type is initialised, so every caller
 * shares the same session table.
 */
namespace MELREVIO.Server.Core.Common.Session
{
    /// <summary>
    /// 服务端会话入口
    /// </summary>
    public static class Session
    {
        private static readonly SessionContext Context = new SessionContext();

        /// <summary>
        /// 会话表
        /// </summary>
        public static SessionContext GetSession
        {
            get { return Context; }
        }
    }
}
