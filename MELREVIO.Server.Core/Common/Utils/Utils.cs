/*
 * Helpers that turn affected-row counts or new keys into success flags, plus a Unix-epoch
 * millisecond timestamp.
 */
using System;

namespace MELREVIO.Server.Core.Common.Utils
{
    /// <summary>
    /// 通用工具
    /// </summary>
    public static class Utils
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// 影响行数转成功与否
        /// </summary>
        public static bool inttobool(int count)
        {
            return count > 0;
        }

        /// <summary>
        /// 新主键（或影响行数）转成功与否
        /// </summary>
        public static bool longtobool(this long id)
        {
            return id > 0;
        }

        /// <summary>
        /// 当前时间戳（1970-01-01 UTC 起的毫秒数）
        /// </summary>
        public static long GetTimeSpan()
        {
            // Subtracting a UTC epoch from UtcNow keeps the result independent of the local time
            // zone; the cast drops any fractional millisecond.
            return (long)(DateTime.UtcNow - Epoch).TotalMilliseconds;
        }
    }
}
