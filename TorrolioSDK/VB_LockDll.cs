/*
 * Wraps a native lock card encoder library, LockSDK.dll, for configuring the encoder and making,
 * reading and cancelling guest cards. Each public operation first calls Assignment to copy the
 * Hashtable parameters into instance fields, then calls one native function, then passes its
 * integer result to checkErr to get a message string. The fields persist between calls on the same
 * instance, so a key missing from a later Hashtable keeps the value from an earlier call. Callers
 * are expected to call InitDevice first, since it is the only method that calls TP_Configuration.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Text;

namespace LockNameSpace
{
    public class LockInterfaceInvoke
    {
        #region 参数信息
        /// <summary>
        /// Filled only by Assignment. Of these, only _lockParam2 (lock type), _lockNum (room) and
        /// _lockEndTime (checkout) are read by the card methods.
        /// </summary>
        private String _lockInterfaceCode;
        private String _lockUnlock;
        /// <summary>
        /// Nullable, but Assignment turns a null LockCardNum value into 0, so it only stays null
        /// when that key never arrives.
        /// </summary>
        private int? _lockCardNum;
        private String _lockBuild;
        private String _lockFloor;
        private String _lockNum;
        private String _lockCom;
        private String _lockInfo;
        private String _lockParam1;
        private String _lockParam2;
        private String _lockParam3;
        private String _lockParam4;
        private String _lockParam5;
        private DateTime _lockBeginTime;
        private DateTime _lockEndTime;
        private static int daicount;
        private static int cardcount;
        #endregion

        #region 发卡器
        /// <summary>
        /// 打开通讯口设置.
        /// </summary>
        /// <returns></returns>
        [System.Runtime.InteropServices.DllImport("LockSDK.dll", EntryPoint = "TP_Configuration")]
        public static extern int TP_Configuration(short LockType);

        /// <summary>
        /// 访客卡制作.
        /// </summary>
        /// <returns></returns>
        [System.Runtime.InteropServices.DllImport("LockSDK.dll", EntryPoint = "TP_MakeGuestCard")]
        public static extern int TP_MakeGuestCard(System.Text.StringBuilder card_snr, [MarshalAs(UnmanagedType.LPStr)]string room_no, [MarshalAs(UnmanagedType.LPStr)]string checkin_time, [MarshalAs(UnmanagedType.LPStr)]string checkout_time, short iflags);

        /// <summary>
        /// 读访客卡.
        /// </summary>
        /// <returns></returns>
        [System.Runtime.InteropServices.DllImport("LockSDK.dll", EntryPoint = "TP_ReadGuestCard")]
        public static extern int TP_ReadGuestCard(System.Text.StringBuilder card_snr, System.Text.StringBuilder room_no, System.Text.StringBuilder checkin_time, System.Text.StringBuilder checkout_time);

        /// <summary>
        /// 访客卡注销.
        /// </summary>
        /// <returns></returns>
        [System.Runtime.InteropServices.DllImport("LockSDK.dll", EntryPoint = "TP_CancelCard")]
        public static extern int TP_CancelCard(System.Text.StringBuilder card_snr);

        /// <summary>
        /// 读操作员卡的卡号.
        /// </summary>
        /// <returns></returns>
        [System.Runtime.InteropServices.DllImport("LockSDK.dll", EntryPoint = "TP_GetCardSnr")]
        public static extern int TP_GetCardSnr(System.Text.StringBuilder card_snr);
        #endregion

        /// <summary>
        /// 传入参数赋值
        /// </summary>
        public void Assignment(Hashtable paramInfo)
        {
            // Keys are compared with object Equals, so they must be strings with exactly this
            // casing. Unknown keys are ignored, and when a key repeats, the last entry enumerated
            // wins.
            foreach (System.Collections.DictionaryEntry de in paramInfo)
            {
                if (de.Key.Equals("LockInterfaceCode"))
                {
                    // ToString is called on the value, so string-valued keys need a non-null value
                    // or the loop throws partway through, leaving earlier fields already set.
                    _lockInterfaceCode = de.Value.ToString();
                }
                else if (de.Key.Equals("LockUnlock"))
                {
                    _lockUnlock = de.Value.ToString();
                }
                else if (de.Key.Equals("LockCardNum"))
                {
                    // The ?? only covers a null value. A non-numeric string still throws a
                    // FormatException from Convert.ToInt32.
                    _lockCardNum = Convert.ToInt32(de.Value??0);
                }
                else if (de.Key.Equals("LockBuild"))
                {
                    _lockBuild = de.Value.ToString();
                }
                else if (de.Key.Equals("LockFloor"))
                {
                    _lockFloor = de.Value.ToString();
                }
                else if (de.Key.Equals("LockNum"))
                {
                    _lockNum = de.Value.ToString();
                }
                else if (de.Key.Equals("LockCom"))
                {
                    _lockCom = de.Value.ToString();
                }
                else if (de.Key.Equals("LockInfo"))
                {
                    _lockInfo = de.Value.ToString();
                }
                else if (de.Key.Equals("LockParam1"))
                {
                    _lockParam1 = de.Value.ToString();
                }
                else if (de.Key.Equals("LockParam2"))
                {
                    _lockParam2 = de.Value.ToString();
                }
                else if (de.Key.Equals("LockParam3"))
                {
                    _lockParam3 = de.Value.ToString();
                }
                else if (de.Key.Equals("LockParam4"))
                {
                    _lockParam4 = de.Value.ToString();
                }
                else if (de.Key.Equals("LockParam5"))
                {
                    _lockParam5 = de.Value.ToString();
                }
                else if (de.Key.Equals("LockBeginTime"))
                {
                    // Convert.ToDateTime returns DateTime.MinValue for a null value and throws on
                    // a string it cannot parse.
                    _lockBeginTime = Convert.ToDateTime(de.Value);
                }
                else if (de.Key.Equals("LockEndTime"))
                {
                    _lockEndTime = Convert.ToDateTime(de.Value);
                }
            }
        }

        #region 发卡器
        /// <summary>
        /// Maps a native return code to a message. 1 maps to "Success", the negative codes listed
        /// map to Chinese messages, and any other value, such as 0 or -13, returns an empty string.
        /// Callers should therefore compare with "Success" rather than test for empty.
        /// </summary>
        public string checkErr(int ret)
        {
            string str = "";
            switch (ret)
            {
                case 1:
                    str = "Success"; break;
                case -1:
                    str = "没检测到卡片"; break;
                case -2:
                    str = "没检测到读卡器"; break;
                case -3:
                    str = "无效卡"; break;
                case -4:
                    str = "卡类型错误"; break;
                case -5:
                    str = "读写错误"; break;
                case -6:
                    str = "端口未打开"; break;
                case -7:
                    str = "数据卡无效"; break;
                case -8:
                    str = "无效参数"; break;
                case -9:
                    str = "无效操作"; break;
                case -10:
                    str = "其他错误"; break;
                case -11:
                    str = "端口被占用"; break;
                case -12:
                    str = "通讯错误"; break;
                case -20:
                    str = "客户码错误"; break;
                case -29:
                    str = "未注册"; break;
                case -30:
                    str = "无授权卡信息"; break;
                case -31:
                    str = "房数超出了可用扇区"; break;
                default:
                    break;
            }
            return str;
        }
        /// <summary>
        /// 根据传入参数初始化设备
        /// </summary>
        /// <param name="paramInfo">初始化硬件默认参数赋值</param>
        /// <param name="cardData">初始化返回卡数据</param>
        public string InitDevice(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = null;
            // LockParam2 holds the lock type as text. For example, "3" becomes 3. A missing or
            // null value converts to 0, while non-numeric text throws before the native call.
            short locktype = Convert.ToInt16(_lockParam2);
            // This sets up the encoder port for the given lock type. The card methods below do not
            // call it themselves.
            int ret = TP_Configuration(locktype);
            return checkErr(ret);
        }

        /// <summary>
        /// 读锁卡数据
        /// </summary>
        /// <param name="paramInfo">读取锁卡参数赋值</param>
        /// <param name="carddata">返回锁卡数据</param>
        public string ReadLockCard(Hashtable paramInfo, out string carddata)
        {
            Assignment(paramInfo);
            carddata = "";
            // These are output buffers the native call writes into, each with a capacity of 30
            // characters.
            StringBuilder ss = new StringBuilder(30);
            StringBuilder room_no = new StringBuilder(30);
            StringBuilder checkin_time = new StringBuilder(30);
            StringBuilder checkout_time = new StringBuilder(30);
            int ret = TP_ReadGuestCard(ss, room_no, checkin_time, checkout_time);
            // Only the room number is handed back. The card serial and the check-in and checkout
            // times read into the other buffers are discarded. The room number is copied even when
            // ret is an error, in which case it may be empty.
            carddata = room_no.ToString();
            return checkErr(ret);
        }

        /// <summary>
        /// 制作锁卡
        /// </summary>
        /// <param name="paramInfo">制作锁卡参数赋值</param>
        /// <param name="cardData">返回锁卡数据</param>
        public string MakeLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = "";
            StringBuilder ss = new StringBuilder(30);//得到的卡号关联
            string roomno = _lockNum;
            // The check-in time is always the current local time. LockBeginTime is stored by
            // Assignment but not used here.
            string checkin_time = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // If LockEndTime was never supplied, this formats DateTime.MinValue as "0001-01-01
            // 00:00:00".
            string checkout_time = _lockEndTime.ToString("yyyy-MM-dd HH:mm:ss");
            // The room comes from LockNum, which may be null if that key was never supplied. The
            // flags argument is always 0. ss receives the card serial but is not returned, so
            // cardData stays empty even on success.
            int ret = TP_MakeGuestCard(ss, roomno, checkin_time, checkout_time, 0);
            return checkErr(ret);
        }

        /// <summary>
        /// 注销锁卡
        /// </summary>
        /// <param name="paramInfo">注销锁卡参数赋值</param>
        /// <param name="cardData">返回锁卡数据</param>
        public string ClearLockCard(Hashtable paramInfo, out string cardData)
        {
            // Only the parameter side effects of Assignment matter here, because the cancel call
            // below takes no room or time.
            Assignment(paramInfo);
            cardData = "";
            // The native call receives an empty 30-character buffer for the card serial and acts
            // on whatever card is on the encoder.
            StringBuilder ss = new StringBuilder(30);
            //注销插入卡
            int ret = TP_CancelCard(ss);
            return checkErr(ret);
        }

        /// <summary>
        /// 根据传入参数释放设备
        /// </summary>
        /// <param name="paramInfo">释放发卡器默认参数赋值</param>
        /// <param name="cardData">释放发卡器返回卡数据</param>
        public string DisposeDevice(Hashtable paramInfo, out string cardData)
        {
            // No native call is made, so this always returns "Success" unless Assignment throws on
            // a bad value.
            Assignment(paramInfo);
            cardData = null;
            return "Success";
        }
        #endregion
    }
}
