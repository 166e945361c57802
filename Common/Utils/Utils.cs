/*
 * Gives the current Unix time in milliseconds, measured in UTC, so the result does not depend on
 * the local time zone.
 */
using System;

namespace Common.Utils
{
    public static class Utils
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// 当前时间戳（自 1970-01-01 UTC 起的毫秒数）
        /// </summary>
        public static long GetTimeSpan()
        {
            return (long)(DateTime.UtcNow - Epoch).TotalMilliseconds;
        }
    }
}
