/*
 * Wraps a native card-lock SDK so callers can open a serial port, read, write and clear guest
 * cards, and close the port again. Each call takes a Hashtable of settings and returns a status
 * string. Every public method first runs Assignment, which copies recognised keys into instance
 * fields. Fields whose keys are absent keep whatever an earlier call stored, so one instance
 * carries state between calls. InitDevice opens the port and DisposeDevice closes it; the card
 * methods do not open it themselves. Read, make and clear each authorise with LockInfo before the
 * card operation, and a non-zero native result becomes an error string with a letter prefix and
 * the code.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Collections;
namespace LockNameSpace
{
    public class LockInterfaceInvoke
    {
        //锁接口类型代码				
        private string _lockInterfaceCode;
        //开锁信息
        private string _lockUnlock;
        //发卡数量
        private int? _lockCardNum;
        //楼号
        private string _lockBuild;
        //楼层
        private string _lockFloor;
        //房号
        private string _lockNum;
        //串口
        private string _lockCom;
        //加密信息
        private string _lockInfo;
        //参数1
        private string _lockParam1;
        //参数2
        private string _lockParam2;
        //参数3
        private string _lockParam3;
        //参数4
        private string _lockParam4;
        //参数5
        private string _lockParam5;
        //入住时间
        private DateTime _lockBeginTime;
        //退房时间
        private DateTime _lockEndTime;

        #region 卡锁引用
        //打开串口
        [DllImport("KPLOCKSDK.dll", PreserveSig = true, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern int SDK_KPOpenCom(int p_nPort);
        //关闭串口
        [DllImport("KPLOCKSDK.dll", PreserveSig = true, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern int SDK_KPCloseCom();
        //扫描读卡器端口
        [DllImport("KPLOCKSDK.dll", PreserveSig = true, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern int SDK_KPScanReaderPort(ref int p_nComPort, ref int p_nReaderID);
        //锁卡授权
        [DllImport("KPLOCKSDK.dll", PreserveSig = true, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern int SDK_KPHotelAuthID(string p_csSysID);
        //读锁卡信息
        [DllImport("KPLOCKSDK.dll", PreserveSig = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int SDK_KPReadGuestCard([MarshalAs(UnmanagedType.LPStr)]StringBuilder p_csRoomNo, [MarshalAs(UnmanagedType.LPStr)]StringBuilder p_csStartTime, ref int p_nTimeUnit, ref int p_nTimeLength, ref int p_nStopFlag, [MarshalAs(UnmanagedType.LPStr)]StringBuilder p_csCardNo);
        //制客人卡
        [DllImport("KPLOCKSDK.dll", PreserveSig = true, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern int SDK_KPWriteGuestCard([MarshalAs(UnmanagedType.LPStr)]string p_csRoomNo, [MarshalAs(UnmanagedType.LPStr)]string p_csStartTime, int p_nTimeUnit, int p_nTimeLength, int p_nStopFlag, [MarshalAs(UnmanagedType.LPStr)]StringBuilder p_csCardNo);
        //清空客人卡
        [DllImport("KPLOCKSDK.dll", PreserveSig = true, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern int SDK_KPClearGuestCard();
        #endregion 卡锁引用

        /// <summary>
        /// 初始化参数
        /// </summary>
        /// <param name="paramInfo">锁参数</param>
        public void Assignment(Hashtable paramInfo)
        {
            // Keys are matched by exact, case-sensitive string equality and unknown keys are
            // skipped; since Hashtable keys are unique, each field is set at most once per call.
            foreach (DictionaryEntry entry in paramInfo)
            {
                // String fields call ToString on the value, so a null value throws
                // NullReferenceException; LockCardNum instead turns null into 0, and
                // Convert.ToDateTime turns a null time into DateTime.MinValue.
                if (entry.Key.Equals("LockInterfaceCode"))
                    this._lockInterfaceCode = entry.Value.ToString();
                else if (entry.Key.Equals("LockUnlock"))
                    this._lockUnlock = entry.Value.ToString();
                else if (entry.Key.Equals("LockCardNum"))
                    this._lockCardNum = Convert.ToInt32(entry.Value ?? 0);
                else if (entry.Key.Equals("LockBuild"))
                    this._lockBuild = entry.Value.ToString();
                else if (entry.Key.Equals("LockFloor"))
                    this._lockFloor = entry.Value.ToString();
                else if (entry.Key.Equals("LockNum"))
                    this._lockNum = entry.Value.ToString();
                else if (entry.Key.Equals("LockCom"))
                    this._lockCom = entry.Value.ToString();
                else if (entry.Key.Equals("LockInfo"))
                    this._lockInfo = entry.Value.ToString();
                else if (entry.Key.Equals("LockParam1"))
                    this._lockParam1 = entry.Value.ToString();
                else if (entry.Key.Equals("LockParam2"))
                    this._lockParam2 = entry.Value.ToString();
                else if (entry.Key.Equals("LockParam3"))
                    this._lockParam3 = entry.Value.ToString();
                else if (entry.Key.Equals("LockParam4"))
                    this._lockParam4 = entry.Value.ToString();
                else if (entry.Key.Equals("LockParam5"))
                    this._lockParam5 = entry.Value.ToString();
                else if (entry.Key.Equals("LockBeginTime"))
                    this._lockBeginTime = Convert.ToDateTime(entry.Value);
                else if (entry.Key.Equals("LockEndTime"))
                    this._lockEndTime = Convert.ToDateTime(entry.Value);

            }
        }

        /// <summary>
        /// 初始化设备
        /// </summary>
        /// <param name="paramInfo">锁参数</param>
        /// <param name="cardData">锁锁卡数据</param>
        /// <returns>返回操作结果</returns>
        public string InitDevice(Hashtable paramInfo, out string cardData)
        {
            // Only LockParam1 is used here. Convert.ToInt32 turns a null field into port 0 and
            // throws FormatException on non-numeric text, before the SDK is called.
            Assignment(paramInfo);

            // cardData carries nothing for this call and is null whenever the method returns.
            cardData = null;

            //出卡机使用串口编号
            int comNo = Convert.ToInt32(_lockParam1);
            //打开串口
            int no = SDK_KPOpenCom(comNo);
            // The SDK reports success as 0; any other value is appended to the message so the
            // caller sees the raw code.
            if (no != 0)
            {
                return "端口错误：" + no;
            }           

            return "Success";
        }

        /// <summary>
        /// 读卡
        /// </summary>
        /// <param name="paramInfo">锁参数</param>
        /// <param name="cardData">锁锁卡数据</param>
        /// <returns>返回操作结果</returns>
        public string ReadLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);

            cardData = "";
            //出卡开始时间单位
            int arrCardTimeUnit = 0;
            //出卡开始时间长度
            int arrCardTimeLength = 0;
            //出卡是否播发停止命令
            int arrCardStopFlag = 0;

            //出卡机信息
            string keyInfo = _lockInfo;

            //初始卡号
            StringBuilder arrCardData = new StringBuilder("FFFFFFFFFFFF");
            //出卡开始时间
            StringBuilder arrCardTime = new StringBuilder("FFFFFFFF");
            //出卡房间号码
            StringBuilder arrCardRoom = new StringBuilder("FFFFFFFFFF");


            //Activate the reader
            int authIDResult = SDK_KPHotelAuthID(keyInfo);
            // The three StringBuilders are output buffers that the native read fills; the F text
            // only sets their starting content. Authorisation with LockInfo must return 0 before
            // the read is attempted, otherwise the H-prefixed code is returned and cardData stays
            // empty.
            if (authIDResult == 0)
            {
                //Read the card
                int readCardResult = SDK_KPReadGuestCard(arrCardData, arrCardTime, ref arrCardTimeUnit, ref arrCardTimeLength, ref arrCardStopFlag, arrCardRoom);
                // Only the buffer passed first is returned to the caller; the start time, unit,
                // length, stop flag and the last buffer are filled but discarded.
                if (readCardResult == 0)
                {
                    cardData = arrCardData.ToString();
                    return "Success";
                }
                else
                {
                    return "错误代码R：" + readCardResult;
                }
            }
            else
            {
                return "错误代码H:" + authIDResult;
            }
        }

        /// <summary>
        /// 制客户卡
        /// </summary>
        /// <param name="paramInfo">锁参数</param>
        /// <param name="cardData">锁锁卡数据</param>
        /// <returns>返回操作结果</returns>
        public string MakeLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);

            cardData = "";
            //房间号
            string roomNum = _lockNum;
            //入住时间
            string cardTime;
            //出卡开始时间单位
            int arrCardTimeUnit = 1;
            // Every branch below overwrites both unit and length, so these starting values never
            // reach the SDK.
            int arrCardTimeLength = 0;

            //出卡是否播发停止命令
            int arrCardStopFlag = Convert.ToInt32(_lockParam3);
            //出卡机信息
            string keyInfo = _lockInfo;
            //初始卡号
            StringBuilder arrCardData = new StringBuilder("FFFFFFFFFF");


            //卡起始时间按当前时间提前10分钟计算
            DateTime cardStart = DateTime.Now.AddMinutes(-10);
            // The start is stamped ten minutes before now and formatted as two-digit year, month,
            // day and hour, dropping minutes: at 14:25 the card starts at hour 14 today, and at
            // 00:05 it rolls back to hour 23 of the previous day.
            cardTime = cardStart.ToString("yyMMddHH");
            //计算门锁状态时效
            if ((_lockEndTime - cardStart.Date.AddHours(cardStart.Hour)).TotalHours <= 63)
            {
                // Measured from the whole hour of the card start to LockEndTime and rounded up to
                // hours: start 14:15 with end tomorrow at 12:30 gives 22.5 hours from 14:00, so
                // length 23. This branch applies while that span is at most 63 hours.
                arrCardTimeUnit = 0;
                arrCardTimeLength = (int)Math.Ceiling((_lockEndTime - cardStart.Date.AddHours(cardStart.Hour)).TotalHours);
            }
            else if ((_lockEndTime - _lockBeginTime).TotalDays <= 63)
            {
                // Longer spans are counted from LockBeginTime rather than now, as whole calendar
                // days between the two dates: begin on the 1st at 14:00 and end on the 11th at
                // 12:00 gives 10.
                arrCardTimeUnit = 1;
                arrCardTimeLength = (int)(_lockEndTime.Date - _lockBeginTime.Date).TotalDays;
            }
            else if ((_lockEndTime - _lockBeginTime).TotalDays <= 450)
            {
                arrCardTimeUnit = 2;
                // Up to 450 days the day count becomes 30-day blocks rounded up: 100 days gives
                // (100+29)/30 = 4.
                arrCardTimeLength = ((int)(_lockEndTime.Date - _lockBeginTime.Date).TotalDays + 29) / 30;
            }
            else
            {
                arrCardTimeUnit = 3;
                // Beyond 450 days it becomes 365-day blocks rounded up: 500 days gives
                // (500+364)/365 = 2.
                arrCardTimeLength = ((int)(_lockEndTime.Date - _lockBeginTime.Date).TotalDays + 364) / 365;
            }

            //Activate the reader
            int authIDResult = SDK_KPHotelAuthID(keyInfo);
            // The room number comes from LockNum and the stop flag from LockParam3; that flag is
            // parsed earlier with Convert.ToInt32, so non-numeric text throws before any SDK call.
            if (authIDResult == 0)
            {
                //Write the card
                int writeCardResult = SDK_KPWriteGuestCard(roomNum, cardTime, arrCardTimeUnit, arrCardTimeLength, arrCardStopFlag, arrCardData);
                if (writeCardResult == 0)
                {
                    // On success the buffer holds what the SDK wrote back, and that text is
                    // returned as the card data.
                    cardData = arrCardData.ToString();
                    return "Success";
                }
                else
                {
                    return "错误代码W：" + writeCardResult;
                }
            }
            else
            {
                return "错误代码H:" + authIDResult;
            }
        }

        /// <summary>
        /// 清除门锁卡
        /// </summary>
        /// <param name="paramInfo">锁参数</param>
        /// <param name="cardData">锁锁卡数据</param>
        /// <returns>返回操作结果</returns>
        public string ClearLockCard(Hashtable paramInfo, out string cardData)
        {
            // Clearing uses no room or time fields; only LockInfo is read, for authorisation.
            Assignment(paramInfo);

            cardData = "";
            //通过读出卡机信息
            string keyInfo = _lockInfo;

            //Activate the reader
            int authIDResult = SDK_KPHotelAuthID(keyInfo);
            if (authIDResult == 0)
            {
                //Clear the card
                int clearResult = SDK_KPClearGuestCard();
                if (clearResult == 0)
                {
                    return "Success";
                }
                else
                {
                    // C marks a failed clear and H a failed authorisation, matching the letter
                    // prefixes of the read and write methods.
                    return "错误代码C：" + clearResult;
                }
            }
            else
            {
                return "错误代码H:" + authIDResult;
            }
        }

        /// <summary>
        /// 释放设备
        /// </summary>
        /// <param name="paramInfo">锁参数</param>
        /// <param name="cardData">锁锁卡数据</param>
        /// <returns>返回操作结果</returns>
        public string DisposeDevice(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = null;
            // The close result is not checked, so this method reports Success whatever the SDK
            // returns.
            SDK_KPCloseCom();
            return "Success";
        }
    }
}
