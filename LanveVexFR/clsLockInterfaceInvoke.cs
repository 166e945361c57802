/*
 * Wraps a native door-lock card encoder library (MainDll.DLL, stdcall, ANSI strings) behind four
 * public operations that each take a Hashtable of settings. Every public method first calls
 * Assignment to copy recognised keys into private fields, then calls one native function with
 * values taken from those fields or from fixed literals. A native return of zero gives a reader
 * beep and "Success"; any other code is returned as an error string with the code appended. The
 * fields persist on the instance, so a key left out of a later Hashtable keeps the value from an
 * earlier call.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Collections;

namespace LockNameSpace
{
    #region LockInvoke
    /// <summary>
    /// LockDll调用类。
    /// </summary>
    public class LockInterfaceInvoke
    {
        #region private properties

        private string _lockInterfaceCode;
        private string _lockUnlock;
        /// <summary>
        /// Null until a "LockCardNum" entry has been passed to Assignment.
        /// </summary>
        private Nullable<int> _lockCardNum;
        private string _lockBuild;
        private string _lockFloor;
        private string _lockNum;
        private string _lockCom;
        private string _lockInfo;
        private string _lockParam1;
        private string _lockParam2;
        private string _lockParam3;
        private string _lockParam4;
        private string _lockParam5;
        /// <summary>
        /// Both times stay DateTime.MinValue until set, and MakeLockCard formats them whatever
        /// their value.
        /// </summary>
        private DateTime _lockBeginTime;
        private DateTime _lockEndTime;

        #endregion

        #region "锁控导入的本地动态库"
        //初始化接口
        [DllImport("MainDll.DLL",
             CharSet = CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern int Init(int software, string server, string username,
                                        int port, int Encoder, int TMEncoder);

        //制作钥匙
        [DllImport("MainDll.DLL",
             CharSet = CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern int NewKey(string room, string gate,
            string stime, string guestname, string guestid,
            string lift, int overflag, int breakfast, ref int cardno,
            string track1, string track2);

        //读卡
        [DllImport("MainDll.DLL",
             CharSet = CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern int ReadCard(StringBuilder room, StringBuilder gate,
            StringBuilder stime, StringBuilder guestname, StringBuilder guestid,
            string lift, StringBuilder track1, StringBuilder track2,
            ref int cardno, ref int st, ref int breakfast);

        //擦除卡
        [DllImport("MainDll.DLL",
             CharSet = CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern int EraseCard(int cardno, string track1, string track2);

        //控制蜂鸣器
        [DllImport("MainDll.DLL",
             CharSet = CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern int Reader_Beep(int Sound);

        //发卡设备初始化
        [DllImport("MainDll.DLL",
             CharSet = CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern int SetPort(int software, int port, int encoder, int tmencoder);


        #endregion

        #region "helper method"
        /// <summary>
        /// 数据传输
        /// </summary>
        /// <param name="paramInfo">传输数据集</param>
        public void Assignment(Hashtable paramInfo)
        {
            // Entries whose keys match none of the names below are ignored. Keys are compared with
            // Equals on the key object, so a string key must match exactly, including case.
            foreach (DictionaryEntry de in paramInfo)
            {
                if (de.Key.Equals("LockInterfaceCode"))
                {
                    // A null value here throws NullReferenceException from ToString. The same
                    // applies to every string field below; only LockCardNum guards against null.
                    this._lockInterfaceCode = de.Value.ToString();
                }
                else if (de.Key.Equals("LockUnlock"))
                {
                    this._lockUnlock = de.Value.ToString();
                }
                else if (de.Key.Equals("LockCardNum"))
                {
                    // A null value becomes 0 through ??. A non-numeric string throws
                    // FormatException.
                    this._lockCardNum = Convert.ToInt32(de.Value ?? 0);
                }
                else if (de.Key.Equals("LockBuild"))
                {
                    this._lockBuild = de.Value.ToString();
                }
                else if (de.Key.Equals("LockFloor"))
                {
                    this._lockFloor = de.Value.ToString();
                }
                else if (de.Key.Equals("LockNum"))
                {
                    this._lockNum = de.Value.ToString();
                }
                else if (de.Key.Equals("LockCom"))
                {
                    this._lockCom = de.Value.ToString();
                }
                else if (de.Key.Equals("LockInfo"))
                {
                    this._lockInfo = de.Value.ToString();
                }
                else if (de.Key.Equals("LockParam1"))
                {
                    this._lockParam1 = de.Value.ToString();
                }
                else if (de.Key.Equals("LockParam2"))
                {
                    this._lockParam2 = de.Value.ToString();
                }
                else if (de.Key.Equals("LockParam3"))
                {
                    this._lockParam3 = de.Value.ToString();
                }
                else if (de.Key.Equals("LockParam4"))
                {
                    this._lockParam4 = de.Value.ToString();
                }
                else if (de.Key.Equals("LockParam5"))
                {
                    this._lockParam5 = de.Value.ToString();
                }
                else if (de.Key.Equals("LockBeginTime"))
                {
                    // Convert.ToDateTime turns a null value into DateTime.MinValue and throws
                    // FormatException for text it cannot parse.
                    this._lockBeginTime = Convert.ToDateTime(de.Value);
                }
                else if (de.Key.Equals("LockEndTime"))
                {
                    this._lockEndTime = Convert.ToDateTime(de.Value);
                }
            }
        }
        #endregion

        #region "public method"
        /// <summary>
        /// 初始化设备
        /// </summary>
        /// <returns>返回处理结果和锁卡数据（接口中的原始信息）</returns>
        public string InitDevice(Hashtable paramInfo, out string cardData)
        {
            // Assignment runs first so the fields read below reflect this call's table.
            Assignment(paramInfo);
            cardData = null;
            // The native arguments are built from these fields: LockParam2 is the software,
            // LockInfo the server, LockParam1 the port, and LockParam3 and LockParam4 the two
            // encoders. Convert.ToInt32 turns a null string into 0 and throws on non-numeric text;
            // for example, LockParam1 "3" gives port 3.
            int ret = Init(Convert.ToInt32(this._lockParam2), this._lockInfo, "TestUser",
                                            Convert.ToInt32(this._lockParam1), Convert.ToInt32(this._lockParam3),
                                            Convert.ToInt32(this._lockParam4));
            if (ret == 0)
            {
                // The beep's return value is ignored, so a beep failure does not change the
                // result.
                Reader_Beep(11);
                return "Success";
            }
            else
            {
                // For example, a native return of -2 produces "错误代码：-2".
                return "错误代码：" + ret.ToString();
            }
        }

        /// <summary>
        /// 读锁卡
        /// </summary>
        /// <returns>返回处理结果和锁卡数据（接口中的原始信息）</returns>
        public string ReadLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            string result = null;
            cardData = null;
            // These buffers are filled by the native call, and each has room for 256 characters.
            StringBuilder room=new StringBuilder(256);
            StringBuilder gate=new StringBuilder(256);
            StringBuilder stime=new StringBuilder(256);
            StringBuilder guestname=new StringBuilder(256);
            StringBuilder guestid=new StringBuilder(256);
            int cardno = 0;
            int st = 0;
            int breakfast =0;
            // Lift is fixed at "00" and both track buffers are null, so no track data comes back.
            // Cardno, st and breakfast receive values, but only the room text is passed to the
            // caller.
            int ret = ReadCard(room, gate, stime, guestname, guestid, "00", null, null, ref cardno, ref st, ref breakfast);
            if (ret == 0)
            {
                Reader_Beep(11);
                // On success, cardData carries the room text that ReadCard wrote.
                cardData = room.ToString();
                result = "Success";
            }
            else
            {
                result = "错误代码：" + ret.ToString();
            }
            return result;
        }

        /// <summary>
        /// 做卡钥匙
        /// </summary>
        /// <returns>返回处理结果和锁卡数据（接口中的原始信息）</returns>
        public string MakeLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = null;
            string result = "Success";
            // The room number comes from the "LockNum" key.
            string room = Convert.ToString(this._lockNum);
            string gate = "00";
            // Begin and end times are each formatted as 12 digits (yyyyMMddHHmm) and joined into
            // one 24-character string.
            string stime = this._lockBeginTime.ToString("yyyyMMddHHmm") 
                + this._lockEndTime.ToString("yyyyMMddHHmm");
            string guestname = "";
            string guestid = "";
            // The "LockParam5" entry supplies overflag; a null value gives 0.
            int overflag = Convert.ToInt32(this._lockParam5);
            int cardno = 0; string track1 = null; string track2 = null;
            // Gate and lift are fixed at "00", breakfast at 0, and guest name and id are empty.
            // The library writes the issued card number back through cardno.
            int ret = NewKey(room, gate, stime,
                   guestname, guestid, "00",
                   overflag, 0, ref cardno, track1, track2);
            if (ret == 0)
            {
                // Card writes beep with code 12, while reads and initialisation use 11.
                Reader_Beep(12);
                // On success, cardData is the card number returned by NewKey, as a decimal string.
                cardData = cardno.ToString();
                result = "Success";
            }
            else
            {
                result = "错误代码：" + ret.ToString();
            }
            return result;
        }


        /// <summary>
        /// 擦除卡
        /// </summary>
        /// <returns>返回处理结果和锁卡数据（接口中的原始信息）</returns>
        public string ClearLockCard(Hashtable paramInfo ,out string cardData)
        {
            // Assignment still updates the fields, but none of them is passed to EraseCard.
            Assignment(paramInfo);
            cardData = null;
            string result = "Success";
            int cardno = 0; string track1 = null; string track2 = null;
            // EraseCard always receives card number 0 and null tracks, whatever the Hashtable
            // contained.
            int ret = EraseCard(cardno, track1, track2);
            if (ret == 0)
            {
                Reader_Beep(12);
                result = "Success";
            }
            else
            {
                // On failure, cardData stays null and the native code is returned as text, in the
                // same way as the other operations.
                result = "错误代码：" + ret.ToString();
            }
            return result;
        }
        #endregion
    }
    #endregion
}
