/*
 * Process-wide cache of objects keyed by casheEnum, each stored with an absolute expiry time.
 * Expired entries are dropped lazily when checked, and one lock guards the dictionary.
 */
using System;
using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// 本地缓存的键
    /// </summary>
    public enum casheEnum
    {
        cache_RoomItemSize,
        StandardList,
        SecuritySetting,
        CertModelList
    }

    /// <summary>
    /// 带过期时间（分钟）的进程内缓存
    /// </summary>
    public static class CacheHelper
    {
        private static readonly Dictionary<casheEnum, KeyValuePair<DateTime, object>> Items = new Dictionary<casheEnum, KeyValuePair<DateTime, object>>();

        public static void Add(casheEnum key, object value, int minutes)
        {
            lock (Items)
            {
                // Replaces any entry for the key. An entry added at 10:00 for 30 minutes is gone
                // after 10:30, and zero or negative minutes expire it by the next check.
                Items[key] = new KeyValuePair<DateTime, object>(DateTime.Now.AddMinutes(minutes), value);
            }
        }

        public static bool IsContains(casheEnum key)
        {
            lock (Items)
            {
                KeyValuePair<DateTime, object> item;
                if (!Items.TryGetValue(key, out item))
                {
                    return false;
                }
                if (item.Key < DateTime.Now)
                {
                    Items.Remove(key);
                    return false;
                }
                return true;
            }
        }

        public static T Get<T>(casheEnum key)
        {
            lock (Items)
            {
                // The lock is re-entrant, so the nested IsContains call does not block. A missing
                // or expired entry gives default(T), and a stored value of another type throws
                // InvalidCastException.
                return IsContains(key) ? (T)Items[key].Value : default(T);
            }
        }

        public static void Remove(casheEnum key)
        {
            lock (Items)
            {
                Items.Remove(key);
            }
        }
    }
}
