/*
 * Keeps two dictionaries keyed by session id, one for the session object and one for the time it
 * was last set. Both change together under a single lock on _sessions. Set with a value inserts or
 * replaces both entries and stamps DateTime.Now, and Set with null removes both.
 */
using System;
using System.Collections.Generic;

namespace MELREVIO.Server.Core.Common.Session
{
    /// <summary>
    /// 会话表：会话编号 → 会话对象（登录时登记）
    /// </summary>
    public class SessionContext
    {
        private readonly Dictionary<string, object> _sessions = new Dictionary<string, object>();
        private readonly Dictionary<string, DateTime> _registered = new Dictionary<string, DateTime>();

        /// <summary>
        /// The internal constructor means outside code reaches the shared instance through
        /// Session.GetSession.
        /// </summary>
        internal SessionContext()
        {
        }

        /// <summary>
        /// 会话表的副本
        /// </summary>
        public Dictionary<string, object> SessionDic()
        {
            // Returns a shallow copy taken under the lock, so callers can iterate it while
            // sessions are registered or removed.
            lock (_sessions)
            {
                return new Dictionary<string, object>(_sessions);
            }
        }

        /// <summary>
        /// 按会话编号取会话对象，无则 null
        /// </summary>
        public object Get(string sessionId)
        {
            // A null id returns null here, because a Dictionary lookup with a null key would
            // throw.
            if (sessionId == null)
            {
                return null;
            }
            lock (_sessions)
            {
                object value;
                return _sessions.TryGetValue(sessionId, out value) ? value : null;
            }
        }

        /// <summary>
        /// 会话登记（或重新登记）的时间，无此会话则 null
        /// </summary>
        public DateTime? RegisteredAt(string sessionId)
        {
            // This takes the same lock object as Set because _registered is only written under
            // that lock.
            lock (_sessions)
            {
                DateTime at;
                return sessionId != null && _registered.TryGetValue(sessionId, out at) ? at : (DateTime?)null;
            }
        }

        internal void Set(string sessionId, object value)
        {
            lock (_sessions)
            {
                if (value == null)
                {
                    _sessions.Remove(sessionId);
                    _registered.Remove(sessionId);
                }
                else
                {
                    _sessions[sessionId] = value;
                    _registered[sessionId] = DateTime.Now;
                }
            }
        }
    }
}
