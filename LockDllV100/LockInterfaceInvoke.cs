/*
 * Wraps a native lock-card library for encoding cards. Each public operation first copies settings
 * from a Hashtable into instance fields through Assignment, then maps those fields to native
 * arguments. The read, make and clear operations each open a session with StartSession_v2, wait
 * 100 ms, make one card call, and close the session with EndSession only when the open returned 0.
 * Each operation returns "Success" or an error string carrying the failing native code in
 * hexadecimal, and hands card output back through the cardData out parameter. Fields persist
 * between calls, so a key missing from a later Hashtable keeps its earlier value.
 */
using System;
using System.Collections;
using System.Text;
using System.Runtime.InteropServices;

namespace LockNameSpace
{
    public class LockInterfaceInvoke
    {
        #region 变量

        /// <summary>
        /// The settings below are written only by Assignment and are never cleared. A value set by
        /// one public call stays in place for the next unless the new Hashtable supplies that key
        /// again.
        /// </summary>
        private string _lockInterfaceCode;
        private string _lockUnlock;
        /// <summary>
        /// Nullable, but Assignment stores 0 rather than null when the LockCardNum entry's value is
        /// null.
        /// </summary>
        private Int32? _lockCardNum;
        private string _lockBuild;
        private string _lockFloor;
        /// <summary>
        /// Sent as the RoomNo argument to NewKey when a guest card is made.
        /// </summary>
        private string _lockNum;
        private string _lockCom;
        /// <summary>
        /// Passed as the Server argument of StartSession_v2 by every operation that opens a
        /// session.
        /// </summary>
        private string _lockInfo;
        /// <summary>
        /// Parsed with Convert.ToInt32 as the Port for the card calls. A null string yields 0, and
        /// non-numeric text throws FormatException before any native call.
        /// </summary>
        private string _lockParam1;
        /// <summary>
        /// Parsed as the LockCard argument of StartSession_v2.
        /// </summary>
        private string _lockParam2;
        /// <summary>
        /// Parsed as the Version argument of StartSession_v2.
        /// </summary>
        private string _lockParam3;
        /// <summary>
        /// Parsed as the overflag argument of NewKey in MakeLockCard.
        /// </summary>
        private string _lockParam4;
        private string _lockParam5;
        /// <summary>
        /// Begin and end of the guest card's validity. A null Hashtable value becomes
        /// DateTime.MinValue through Convert.ToDateTime, the same as an unset field.
        /// </summary>
        private DateTime _lockBeginTime;
        private DateTime _lockEndTime;

        #endregion

        #region 动态链接库

        /// <summary>
        ///打开通讯通道
        /// </summary>
        [DllImport("LockDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public extern static int StartSession_v2(Int32 LockCard, Int32 Version,string Server,string LogUser);

        /// <summary>
        ///关闭通讯通道
        /// </summary>
        [DllImport("LockDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public extern static int EndSession();

        /// <summary>
        ///修改日志用户名
        /// </summary>
        [DllImport("LockDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public extern static int ChangeLogUser(string LogUser);


        /// <summary>
        /// 制作客人卡
        /// </summary>
        [DllImport("LockDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public extern static int NewKey(
                Int32 Port,
                string RoomNo,
                string Gate,
                string TimeStr,
                string Holder,
                string IDNo,
                Int32 Breakfast,
                Int32 overflag,
                ref Int32 CardNo);


        /// <summary>
        /// 复制客人卡
        /// </summary>
        [DllImport("LockDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public extern static int DupKey(
                Int32 Port,
                string RoomNo,
                string Gate,
                string TimeStr,
                string Holder,
                string IDNo,
                Int32 Breakfast,
                Int32 overflag,
                ref Int32 CardNo);


        /// <summary>
        ///读卡
        /// </summary>
        [DllImport("LockDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public extern static int ReadKeyCard(
                    Int32 Port,
                    StringBuilder RoomNo,
                    StringBuilder Gate,
                    StringBuilder TimeStr,
                    StringBuilder Holder,
                    StringBuilder IDNo,
                    ref Int32 CardNo,
                    ref Int32 CardStatus,
                    ref Int32 Breakfast);


        /// <summary>
        /// 清卡
        /// </summary>
        [DllImport("LockDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public extern static int EraseKeyCard(Int32 Port, Int32 CardNo);


        /// <summary>
        /// 退房
        /// </summary>
        [DllImport("LockDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public extern static int CheckOut(String RoomNO,Int32 CardNo);



        /// <summary>
        /// 蜂鸣器工作
        /// </summary>
        [DllImport("LockDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public extern static int BeepControl(Int32 Port,Int32 Success);



        #endregion


        #region 公共方法

        /// <summary>
        /// Walks every entry and converts its value into the field named by its key; entries with
        /// unrecognized keys are skipped. A null value makes ToString throw NullReferenceException
        /// for the string fields, while LockCardNum falls back to 0 and the two time keys become
        /// DateTime.MinValue.
        /// </summary>
        public void Assignment(Hashtable paramInfo)
        {
            IDictionaryEnumerator Enumerator = paramInfo.GetEnumerator();

            while (Enumerator.MoveNext())
            {
                // Key.Equals with a string literal is true only for a string key with exactly the
                // same characters. An int key, or the same name in different casing, matches
                // nothing.
                if (Enumerator.Key.Equals("LockInterfaceCode"))
                    this._lockInterfaceCode = Enumerator.Value.ToString();
                else if (Enumerator.Key.Equals("LockUnlock"))
                    this._lockUnlock = Enumerator.Value.ToString();
                else if (Enumerator.Key.Equals("LockCardNum"))
                    this._lockCardNum = Convert.ToInt32(Enumerator.Value??0);
                else if (Enumerator.Key.Equals("LockBuild"))
                    this._lockBuild = Enumerator.Value.ToString();
                else if (Enumerator.Key.Equals("LockFloor"))
                    this._lockFloor = Enumerator.Value.ToString();
                else if (Enumerator.Key.Equals("LockNum"))
                    this._lockNum = Enumerator.Value.ToString();
                else if (Enumerator.Key.Equals("LockCom"))
                    this._lockCom = Enumerator.Value.ToString();
                else if (Enumerator.Key.Equals("LockInfo"))
                    this._lockInfo = Enumerator.Value.ToString();
                else if (Enumerator.Key.Equals("LockParam1"))
                    this._lockParam1 = Enumerator.Value.ToString();
                else if (Enumerator.Key.Equals("LockParam2"))
                    this._lockParam2 = Enumerator.Value.ToString();
                else if (Enumerator.Key.Equals("LockParam3"))
                    this._lockParam3 = Enumerator.Value.ToString();
                else if (Enumerator.Key.Equals("LockParam4"))
                    this._lockParam4 = Enumerator.Value.ToString();
                else if (Enumerator.Key.Equals("LockParam5"))
                    this._lockParam5 = Enumerator.Value.ToString();
                else if (Enumerator.Key.Equals("LockBeginTime"))
                    this._lockBeginTime = Convert.ToDateTime(Enumerator.Value);
                else if (Enumerator.Key.Equals("LockEndTime"))
                    this._lockEndTime = Convert.ToDateTime(Enumerator.Value);
            }
        }

        #endregion

        #region 按IC卡保存时的方法名称

        /// <summary>
        /// 锁设备第一次初始化
        /// </summary>
        public string InitDevice(Hashtable paramInfo, out string cardData)
        {
            // Only stores the settings; no native call is made, so this always reports "Success".
            this.Assignment(paramInfo);
            cardData = null;

            return "Success";
        }


        /// <summary>
        /// 读卡
        /// </summary>
        public string ReadLockCard(Hashtable paramInfo, out string cardData)
        {
            this.Assignment(paramInfo);
            cardData = "";
            // The capacity sets how large a buffer the marshaller gives the native side to write
            // text into: 64 characters here and 128 for the ID buffer.
            StringBuilder StrRoomNo = new StringBuilder("",64);
            StringBuilder StrGate = new StringBuilder("", 64);
            StringBuilder StrTimeStr = new StringBuilder("", 64);
            StringBuilder StrHolder = new StringBuilder("", 64);
            StringBuilder StrIDNo = new StringBuilder("", 128);
            Int32 CardNo = 0;
            Int32 CardStatus = 0;
            Int32 Breakfast = 0;

            Int32 Port = Convert.ToInt32(_lockParam1);
            Int32 result;
            //动态连接库传入的参数
            Int32 LockCard = Convert.ToInt32(_lockParam2);
            Int32 Version = Convert.ToInt32(_lockParam3);
            string Server = _lockInfo;
            // Fixed log user name passed with every session open.
            string LogUser = "DllUser";

            result = LockInterfaceInvoke.StartSession_v2(LockCard, Version, Server, LogUser);

            // Pauses 100 ms after opening the session. The pause runs before the result is tested,
            // so a failed open also waits.
            System.Threading.Thread.Sleep(100);
            if (result == 0)
            {
                // The native side fills the StringBuilder buffers and the ref integers, but only
                // the StrRoomNo buffer is handed back to the caller.
                Int32 int32 = LockInterfaceInvoke.ReadKeyCard(Port, StrRoomNo, StrIDNo, StrHolder, StrGate, StrTimeStr, ref CardNo, ref CardStatus, ref Breakfast);
                if (int32 == 0)
                {
                    cardData = StrRoomNo.ToString();
                    // The session is closed on both the success and failure paths once
                    // StartSession_v2 has returned 0.
                    LockInterfaceInvoke.EndSession();
                    return "Success";
                }
                else
                {
                    LockInterfaceInvoke.EndSession();
                    // Hex formatting: a native code of 255 becomes "错误代码:FF", and -1 becomes
                    // "错误代码:FFFFFFFF".
                    return "错误代码:" + int32.ToString("X");
                }
            }
            else
            {
                // No EndSession here, because the session open itself failed.
                return "错误代码:" + result.ToString("X");
            }
        }


        /// <summary>
        /// 制作客人卡
        /// </summary>
        public string MakeLockCard(Hashtable paramInfo, out string cardData)
        {
            this.Assignment(paramInfo);
            cardData = "";
            Int32 result;

            Int32 Port = Convert.ToInt32(_lockParam1);
            // A null _lockParam4 gives overflag 0; non-numeric text throws FormatException.
            Int32 overflag = Convert.ToInt32(_lockParam4);
            Int32 Breakfast = 0;
            Int32 CardNo = 0;
            string RoomNo = Convert.ToString(_lockNum);
            // Each time is formatted as 12 digits (year, month, day, hour, minute), giving a
            // 24-character string with the begin time first.
            string TimeStr = _lockBeginTime.ToString("yyyyMMddHHmm") + _lockEndTime.ToString("yyyyMMddHHmm");
            string IDNo = "";
            string Holder = "";
            //动态连接库传入的参数
            Int32 LockCard= Convert.ToInt32(_lockParam2) ;
            Int32 Version = Convert.ToInt32(_lockParam3) ;
            string Server = _lockInfo;
            string LogUser = "DllUser";

            result = LockInterfaceInvoke.StartSession_v2(LockCard, Version, Server, LogUser);

            System.Threading.Thread.Sleep(100);
            if (result == 0)
            {
                // Gate is sent as an empty string, as are Holder and IDNo. On success, the native
                // call writes the issued card number into CardNo.
                result = LockInterfaceInvoke.NewKey(Port, RoomNo, "", TimeStr, Holder, IDNo, Breakfast, overflag, ref CardNo);
                if (result==0)
                {
                    // The card number from NewKey, formatted in decimal, is what the caller
                    // receives as cardData.
                    cardData = CardNo.ToString();
                    LockInterfaceInvoke.EndSession();
                    return "Success";
                }
                else
                {
                    LockInterfaceInvoke.EndSession();
                    return "错误代码:" + result.ToString("X");
                }
            }
            else
            {
               return "错误代码:" + result.ToString("X");
            }
        }


        /// <summary>
        /// 初始化卡
        /// </summary>
        public string ClearLockCard(Hashtable paramInfo, out string cardData)
        {
            this.Assignment(paramInfo);
            cardData = "";
            Int32 result;

            Int32 Port= Convert.ToInt32(_lockParam1) ;
            //动态连接库传入的参数
            Int32 LockCard = Convert.ToInt32(_lockParam2);
            Int32 Version = Convert.ToInt32(_lockParam3);
            string Server = _lockInfo;
            string LogUser = "DllUser";

            result = LockInterfaceInvoke.StartSession_v2(LockCard, Version, Server, LogUser);

            // Same 100 ms pause as in the other card operations, taken before the open result is
            // checked.
            System.Threading.Thread.Sleep(100);
            if (result == 0)
            {
                // Passes 0 as the CardNo argument; the call acts on whatever card is on the given
                // port.
                Int32 int32 = EraseKeyCard(Port, 0);
                if (int32 == 0)
                {
                    LockInterfaceInvoke.EndSession();
                    return "Success";
                }
                else
                {
                    LockInterfaceInvoke.EndSession();
                    return "错误代码:" + int32.ToString("X");
                }
            }
            else
            {
                // The open failed, so no session exists and EndSession is not called.
                return "错误代码:" + result.ToString("X");
            }
        }


        /// <summary>
        /// 锁控器启动卸载
        /// </summary>
        public string DisposeDevice(Hashtable paramInfo, out string cardData)
        {
            this.Assignment(paramInfo);
            // Like InitDevice, this only stores the settings and reports success without calling
            // the native library.
            cardData = null;

            return "Success";
        }


        #endregion

    }
}
