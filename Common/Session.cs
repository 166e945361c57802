/*
 * Process-wide singleton that keeps a session id and a session time in static fields. The id is
 * made once from the current timestamp plus a random non-negative number and then reused. The
 * session time is set to now on its first read unless SetSessionTime has already stored one, and
 * ClearSessionSchedulerJob compares it with the current timestamp.
 */
using Common.Utils;
using Model.ServiceConnect;
using System;
using System.Security.Cryptography;

namespace Common
{
    public class Session
    {
        private static string _sessionId;

        private static long? _sessionTime;
        private static readonly Session Instance;

        static Session()
        {
            _sessionId = null; Instance=new Session();
        }

        private Session()
        {

        }

        public static Session GetSession
        {
            get
            {
                return Instance;
            }
        }

        /// <summary>
        /// 生成sessionID
        /// </summary>
        /// <returns></returns>
        public string SessionId()
        {
            if (_sessionId == null)
            {
                // 增加一个随机数
                byte[] bytes = new byte[4];
                using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
                {
                    rng.GetBytes(bytes);
                }
                // Masking with int.MaxValue clears the sign bit, so the offset is never negative:
                // bytes that form -5 become 2147483643.
                int RandKey = BitConverter.ToInt32(bytes, 0) & int.MaxValue;

                // Generated only once; later calls return the same id, and MoveSessionId does not
                // clear it.
                _sessionId = (Utils.Utils.GetTimeSpan() + RandKey).ToString();
            }
            return _sessionId;
        }
             
        /// <summary>
        /// 获取SessionTime
        /// </summary>
        /// <returns></returns>
        public long? SessionTime()
        {
            if (_sessionTime == null)
            {
                // The first read stores the current timestamp and returns it.
                return _sessionTime = Utils.Utils.GetTimeSpan();
            }
            return _sessionTime;
        }

        /// <summary>
        /// 设置SessionTime
        /// </summary>
        /// <returns></returns>
        public void SetSessionTime(long sessionInvalidTime)
        {
                // Stored as given and used as the deadline that ClearSessionSchedulerJob compares
                // with the current timestamp.
                _sessionTime = sessionInvalidTime;                      
        }


        public void MoveSessionId()
        {
            // Nothing is sent if no id was ever generated.
            if (_sessionId == null) return;
            UserConnect.MoveSessionId(_sessionId);
        }

    }
}
