/*
 * Drives a card encoder through native calls into Lock32.dll. Each public operation first copies a
 * Hashtable of settings into private fields via Assignment, then makes one native call and turns
 * its integer result into a string: "Success" when the call returned 0, a Chinese error message
 * otherwise. InitDevice opens the USB port and records that in the static portStatus, so later
 * calls return at once without reopening. ReadLockCard reads a guest card and hands back its lock
 * number, while MakeLockCard and ClearLockCard both write a guest card through Write_Card_Guest
 * and differ only in the time string they pass.
 */
using System;
using System.Collections;
using System.Text;
using System.Runtime.InteropServices;

namespace LockNameSpace
{
    /// <summary>
    /// Instance fields keep their values between calls, because Assignment only sets keys present
    /// in the Hashtable; a key left out of a later call reuses the earlier value.
    /// </summary>
    public class LockInterfaceInvoke
    {
        /// <summary>
        /// 锁接口代号
        /// </summary>
        private string _lockInterfaceCode;

        /// <summary>
        /// 操作类型(U:写卡、L:解卡、C:清卡、I:线圈初始化)
        /// </summary>
        private string _lockUnlock;

        /// <summary>
        /// 制卡数量
        /// </summary>
        private int? _lockCardNum;

        /// <summary>
        /// 楼栋
        /// </summary>
        private string _lockBuild;

        /// <summary>
        /// 楼层
        /// </summary>
        private string _lockFloor;

        /// <summary>
        /// 门锁号
        /// </summary>
        private string _lockNum;

        /// <summary>
        /// 门锁串口
        /// </summary>
        private string _lockCom;

        /// <summary>
        /// 门锁通讯字符串等
        /// </summary> 
        private string _lockInfo;

        /// <summary>
        /// 门锁参数1(预留)
        /// </summary>
        private string _lockParam1;

        /// <summary>
        /// 门锁参数2(预留)
        /// </summary>
        private string _lockParam2;

        /// <summary>
        /// 门锁参数3(预留)
        /// </summary>
        private string _lockParam3;

        /// <summary>
        /// 门锁参数4(预留)
        /// </summary>
        private string _lockParam4;

        /// <summary>
        /// 门锁参数5(预留)
        /// </summary>
        private string _lockParam5;

        /// <summary>
        /// 开始时间
        /// </summary>
        private DateTime _lockBeginTime;

        /// <summary>
        /// 结束时间
        /// </summary>
        private DateTime _lockEndTime;

        /// <summary>
        /// 连接端口状态
        /// </summary>
        static int portStatus = 0;

        /// <summary>
        /// Passed to Open_Usbport; it is static and never changed here, so every instance opens
        /// port 1.
        /// </summary>
        static int port = 1;//具体需要使用的端口
        /// <summary>
        /// All native entry points use StdCall with ANSI strings, and the callers below treat a
        /// return of 0 as success.
        /// </summary>
        [DllImport("Lock32.dll", EntryPoint = "Open_Usbport", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern int Open_Usbport(int port);            // 打开端口,端口参数默认为1  
        [DllImport("Lock32.dll", EntryPoint = "Close_Usbport", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern int Close_Usbport(int port);          // 关闭端口  
        [DllImport("Lock32.dll", EntryPoint = "Get_SysId", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern int Get_SysId(ref int sysid); // 获取SysId参数
        /// <summary>
        /// The returned value is passed unchanged as CardID to Write_Card_Guest by both write
        /// operations.
        /// </summary>
        [DllImport("Lock32.dll", EntryPoint = "Get_Card_No", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern int Get_Card_No();   // 获取卡ID参数
        /// <summary>
        /// The native side fills the caller's StringBuilder buffers, so their capacities set in
        /// ReadLockCard bound what can be returned.
        /// </summary>
        [DllImport("Lock32.dll", EntryPoint = "Read_Card_Guest", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern int Read_Card_Guest(StringBuilder ALockNo,//锁号
            StringBuilder lockNo1,//未知 暂时用不到
            ref int CardID,//卡号
            ref int ASubCardID,//子卡号
            StringBuilder ATime);//时间
        /// <summary>
        /// ATime is a ten-character string; MakeLockCard builds it from LockEndTime in yyMMddHHmm
        /// form.
        /// </summary>
        [DllImport("Lock32.dll", EntryPoint = "Write_Card_Guest", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern int Write_Card_Guest(int AHotelID, string ALockNo, string lockNo1, int CardID, int ASubCardID, string ATime);
        /// <summary>
        /// 赋值参数
        /// </summary>
        /// <param name="paramInfo">参数</param>
        public void Assignment(Hashtable paramInfo)
        {
            // Keys match only by exact, case-sensitive string equality; unknown keys are ignored.
            // For the string fields a null value makes ToString throw NullReferenceException.
            foreach (DictionaryEntry entry in paramInfo)
            {
                if (entry.Key.Equals("LockInterfaceCode"))//锁接口代号
                {
                    _lockInterfaceCode = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockUnlock"))//操作类型( U :写卡、 L : 解卡、 C : 清卡、I:线圈初始化）
                {
                    _lockUnlock = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockCardNum"))//制卡数量
                {
                    // A null value becomes 0; a numeric string such as "3" gives 3, while a
                    // non-numeric string throws FormatException.
                    _lockCardNum = Convert.ToInt32(entry.Value??0);
                }
                else if (entry.Key.Equals("LockBuild"))//楼栋
                {
                    _lockBuild = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockFloor"))//楼层
                {
                    _lockFloor = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockNum"))//房号
                {
                    _lockNum = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockCom"))//设备串口
                {
                    _lockCom = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockInfo"))//门锁参数
                {
                    _lockInfo = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockParam1"))//预留
                {
                    _lockParam1 = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockParam2"))//预留
                {
                    _lockParam2 = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockParam3"))//预留
                {
                    _lockParam3 = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockParam4"))//预留
                {
                    _lockParam4 = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockParam5"))//预留
                {
                    _lockParam5 = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockBeginTime"))//开始时间
                {
                    // A null value yields DateTime.MinValue; strings are parsed with the current
                    // culture.
                    _lockBeginTime = Convert.ToDateTime(entry.Value);
                }
                else if (entry.Key.Equals("LockEndTime"))//结束时间
                {
                    _lockEndTime = Convert.ToDateTime(entry.Value);
                }
            }
        }

        /// <summary>
        ///初始化设备，并返回卡数据
        /// </summary>
        /// <param name="paramInfo">参数</param>
        /// <param name="cardData">卡数据</param>
        /// <returns>Success则为调用成功，其他均是失败错误</returns>
        public string InitDevice(Hashtable paramInfo, out string cardData)
        {
            // Assignment runs even when the port is already open, so fields are refreshed on every
            // call.
            Assignment(paramInfo);
            cardData = null;
            //判断端口状态，如果未开启，开启端口
            if (portStatus == 10)
            {
                return "Success";
            }

            int statusCode;

            // Reached only when portStatus is not 10, that is, on the first call or after a failed
            // open.
            statusCode = Open_Usbport(port);

            if (statusCode == 0)
            {
                // 10 marks the port as open, so later InitDevice calls on any instance skip
                // Open_Usbport.
                portStatus = 10;
                return "Success";
            }
            else
            {
                // Reset to 0 so the next InitDevice call tries to open the port again.
                portStatus = 0;
                return "端口打开失败";
            }
        }

        /// <summary>
        /// 读卡，并返回卡数据
        /// </summary>
        /// <param name="paramInfo">参数</param>
        /// <param name="carddata">卡数据</param>
        /// <returns>Success则为调用成功，其他均是失败错误</returns>
        public string ReadLockCard(Hashtable paramInfo, out string carddata)
        {
            Assignment(paramInfo);
            carddata = "";

            //返回锁号
            //读取参数
            StringBuilder aTime = new StringBuilder(11);
            // aLockNo and lockNo1 hold 7 characters, aTime 11; only the lock number text is handed
            // back in carddata.
            StringBuilder aLockNo = new StringBuilder(7);
            StringBuilder lockNo1 = new StringBuilder(7);
            int cardId = 0;
            int subCardId = 0;
            int i = Read_Card_Guest(aLockNo, lockNo1, ref cardId, ref subCardId, aTime);
            if (i == 0)
            {
                carddata = aLockNo.ToString();

                return "Success";
            }
            else
            {
                // The native return code is appended so the caller can see the raw failure value.
                return "读卡失败,错误代码:" + i.ToString();
            }
        }

        /// <summary>
        /// 制卡
        /// </summary>
        /// <param name="paramInfo">参数</param>
        /// <param name="cardData">卡数据</param>
        /// <returns>Success则为调用成功，其他均是失败错误</returns>
        public string MakeLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            // The end time becomes ten digits in yyMMddHHmm form; for example 2024-03-05 14:30
            // gives "2403051430", and an unset LockEndTime (DateTime.MinValue) gives "0101010000".
            cardData = "";
            //写卡参数

            string lockdate = _lockEndTime.ToString("yyMMddHHmm");
            string locknum = _lockNum;
            // Passed as lockNo1; always "0" here.
            string lockliftnum = "0";
            int CardNum;
            int lockCount;
            // LockInfo is passed as AHotelID; int.Parse throws ArgumentNullException if LockInfo
            // was never supplied and FormatException if it is not an integer.
            int lockinfo = int.Parse(_lockInfo);
            // A card number is fetched fresh before each write and goes straight in as CardID.
            CardNum = Get_Card_No();
            // Sub-card ID is fixed at 0.
            lockCount = 0;
            int i = Write_Card_Guest(lockinfo, locknum, lockliftnum, CardNum, lockCount, lockdate);
            if (i == 0)
            {
                return "Success";
            }
            else
            {
                return "制卡失败,错误代码:" + i.ToString();
            }
        }


        /// <summary>
        /// 清卡
        /// </summary>
        /// <param name="paramInfo">参数</param>
        /// <param name="cardData">卡数据</param>
        /// <returns>Success则为调用成功，其他均是失败错误</returns>
        public string ClearLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            // Same write path as MakeLockCard, but the time is a fixed literal rather than
            // LockEndTime, so neither time setting affects this call.
            cardData = "";
            //写卡参数

            string lockdate = "0604200100";
            string locknum = _lockNum;
            string lockliftnum = "0";
            int CardNum;
            int lockCount;
            // Same parsing rule as in MakeLockCard: a missing or non-numeric LockInfo throws
            // before any card is written.
            int lockinfo = int.Parse(_lockInfo);
            CardNum = Get_Card_No();
            lockCount = 0;
            int i = Write_Card_Guest(lockinfo, locknum, lockliftnum, CardNum, lockCount, lockdate);
            if (i == 0)
            {
                return "Success";
            }
            else
            {
                // Only the message prefix differs from MakeLockCard, letting the caller tell the
                // two failures apart.
                return "清卡失败,错误代码:" + i.ToString();
            }
        }
    }
}
