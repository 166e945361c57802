/*
 * Wraps a native lock library, LockSDK.dll, to configure it and to read, write and cancel guest
 * cards that carry a room number and check-in and check-out times. Most public operations first
 * copy recognised entries of a Hashtable into private fields through Assignment, then make one SDK
 * call with values taken from those fields. Each operation returns the text "Success" when the SDK
 * returns 1, and otherwise a Chinese error message that usually includes the returned code. The
 * fields persist on the instance between calls, so values set by one call stay visible to later
 * ones.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Text;


namespace LockNameSpace
{
    /// <summary>
    /// 锁类接口，执行相应方法
    /// </summary>
    public class LockInterfaceInvoke
    {
        #region 参数
        /// <summary>
        /// Assignment overwrites only the keys present in the table it is given, so a value from an
        /// earlier call survives if a later table omits that key.
        /// </summary>
        private string _lockInterfaceCode,
                       _lockUnlock,
                       _lockBuild,
                       _lockFloor,
                       _lockNum,
                       _lockCom,
                       _lockInfo,
                       _lockParam1,
                       _lockParam2,
                       _lockParam3,
                       _lockParam4,
                       _lockParam5;

        /// <summary>
        /// A null value for LockCardNum becomes 0 through the ?? 0; a value of "12" becomes 12.
        /// </summary>
        private Nullable<Int32> _lockCardNum;

        /// <summary>
        /// If these were never assigned they hold DateTime.MinValue, and MakeLockCard would then
        /// send 0001-01-01 00:00:00 as the checkout time.
        /// </summary>
        private DateTime _lockBeginTime,
                         _lockEndTime;
        #endregion

        /// <summary>
        /// All callers below treat a return value of 1 as success and anything else as an error
        /// code.
        /// </summary>
        [DllImport("LockSDK.dll", EntryPoint = "TP_Configuration")]
        public extern static Int32 TP_Configuration(Int16 LockType);

        [DllImport("LockSDK.dll", EntryPoint = "TP_MakeGuestCard")]
        public extern static Int32 TP_MakeGuestCard(StringBuilder card_snr, string room_no, string checkin_time, string checkout_time, Int16 iflags);

        /// <summary>
        /// The four StringBuilders are output buffers that the native call fills.
        /// </summary>
        [DllImport("LockSDK.dll", EntryPoint = "TP_ReadGuestCard")]
        public extern static Int32 TP_ReadGuestCard(StringBuilder card_snr, StringBuilder room_no, StringBuilder checkin_time, StringBuilder checkout_time);

        [DllImport("LockSDK.dll", EntryPoint = "TP_CancelCard")]
        public extern static Int32 TP_CancelCard(StringBuilder card_snr);

        [DllImport("LockSDK.dll", EntryPoint = "TP_GetCardSnr")]
        public extern static Int32 TP_GetCardSnr(StringBuilder card_snr);

        /// <summary>
        /// Keys match only when they equal these exact strings, so matching is case-sensitive, and
        /// unrecognised keys are ignored; a null value under a string key throws when ToString is
        /// called on it.
        /// </summary>
        public void Assignment(Hashtable paramInfo)
        {
            foreach (DictionaryEntry entry in paramInfo)
            {
                if (entry.Key.Equals("LockInterfaceCode"))
                {
                    this._lockInterfaceCode = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockUnlock"))
                {
                    this._lockUnlock = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockCardNum"))
                {
                    this._lockCardNum = new Nullable<Int32>(Convert.ToInt32(entry.Value ?? 0));
                }
                else if (entry.Key.Equals("LockBuild"))
                {
                    this._lockBuild = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockFloor"))
                {
                    this._lockFloor = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockNum"))
                {
                    this._lockNum = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockCom"))
                {
                    this._lockCom = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockInfo"))
                {
                    this._lockInfo = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockParam1"))
                {
                    this._lockParam1 = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockParam2"))
                {
                    this._lockParam2 = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockParam3"))
                {
                    this._lockParam3 = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockParam4"))
                {
                    this._lockParam4 = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockParam5"))
                {
                    this._lockParam5 = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockBeginTime"))
                {
                    // Convert.ToDateTime accepts a DateTime or a parseable string, and it turns
                    // null into DateTime.MinValue.
                    this._lockBeginTime = Convert.ToDateTime(entry.Value);
                }
                else if (entry.Key.Equals("LockEndTime"))
                {
                    this._lockEndTime = Convert.ToDateTime(entry.Value);
                }
            }
        }

        /// <summary>
        /// 初始化设备，返回值以Success代表成功
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <returns></returns>
        public string InitDevice(Hashtable paramInfo, out string cardData)
        {
            this.Assignment(paramInfo);
            // Assignment runs first so the lock type comes from this call's table; for example,
            // "3" becomes 3, null becomes 0 and non-numeric text throws.
            Int16 _ltype = Convert.ToInt16(this._lockInfo);
            cardData = null;
            string ss = "Success";

            Int32 res = TP_Configuration(_ltype);
            // Unlike the other operations, this failure message does not include the returned
            // code.
            if (res != 1)
            {
                ss = "配置sdk失败";
            }

            return ss;
        }

        /// <summary>
        /// 读卡
        /// </summary>
        /// <returns></returns>
        public string ReadLockCard(Hashtable paramInfo, out string cardData)
        {
            this.Assignment(paramInfo);

            cardData = null;
            string ss = "Success";
            // Each buffer has a capacity of 256 characters for the strings the SDK writes.
            StringBuilder card_snr = new StringBuilder(256);
            StringBuilder room_no = new StringBuilder(256);
            StringBuilder checkin_time = new StringBuilder(256);
            StringBuilder checkout_time = new StringBuilder(256);

            Int32 res = TP_ReadGuestCard(card_snr, room_no, checkin_time, checkout_time);
            if (res == 1)
            {
                // Only the room number is handed back; the serial number and the two times are
                // discarded.
                cardData = room_no.ToString();
            }
            else
            {
                ss = "读卡错误！错误代号：" + res;
            }
            return ss;
        }

        /// <summary>
        /// 制卡
        /// </summary>
        /// <returns></returns>
        public string MakeLockCard(Hashtable paramInfo, out string cardData)
        {
            this.Assignment(paramInfo);

            // An empty builder with default capacity is passed as the serial-number argument.
            StringBuilder card_snr = new StringBuilder();
            string room_no = _lockNum;//房号
            // The start time is set 20 minutes before now, so a call at 14:00:00 sends 13:40:00;
            // both times use a 24-hour yyyy-MM-dd HH:mm:ss format.
            string checkin_time = DateTime.Now.AddMinutes(-20).ToString("yyyy-MM-dd HH:mm:ss");//开始时间
            string checkout_time = _lockEndTime.ToString("yyyy-MM-dd HH:mm:ss");//结束时间
            cardData = null;
            // The room number comes from LockNum, and the flags argument is always 0.
            Int32 res = TP_MakeGuestCard(card_snr, room_no, checkin_time, checkout_time, 0);
            string ss = "";
            if (res == 1)
            {
                ss = "Success"; 
            }
            else
            {
                ss = "操作失败，错误代号：" + res;
            }
            return ss;
        }

        /// <summary>
        /// 清卡
        /// </summary>
        /// <returns></returns>
        public string ClearLockCard(Hashtable paramInfo, out string cardData)
        {
            // This method does not call Assignment, so paramInfo is not read and the fields keep
            // their earlier values.
            StringBuilder card_snr = new StringBuilder();
            cardData = null;

            // The serial-number argument is an empty builder, so the call runs with no serial
            // supplied from managed code.
            Int32 res = TP_CancelCard(card_snr);
            string ss = "";
            if (res == 1)
            {
                ss = "Success";
            }
            else
            {
                ss = "操作失败，错误代号：" + res;
            }
            return ss;
        }
        
    }
}
