/*
 * Exposes one process-wide object for use in lock statements.
 */
namespace MELREVIO.Server.Service.Common
{
    public static class StaticLock
    {
        public static object Locker = new object();
    }
}
