/*
 * Drives a hotel door-lock card encoder through a native library. Each public operation takes a
 * Hashtable of named parameters and copies them into private fields through Assignment. It then
 * turns the port and authorization values into the forms the library takes, calls an InteropHelper
 * entry point, and returns "Success" or a message carrying the library's last error number.
 * MakeLockCard fills a CardInfo with the room, check-in hour and a validity period; ReadLockCard
 * returns a card's room address; ClearLockCard wipes a card. Fields persist on the instance, so
 * keys left out of a later call keep their earlier values.
 */
using System;
using System.Collections;
using System.Text;
using System.Runtime.InteropServices;


namespace LockNameSpace
{
    public class LockInterfaceInvoke
    {
        private string _lockInterfaceCode;
        private string _lockUnlock;
        private int? _lockCardNum;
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
        private DateTime _lockBeginTime;
        private DateTime _lockEndTime;

        /// <summary>
        /// Keys are matched by exact, case-sensitive string equality, and unknown keys are ignored.
        /// A null value throws NullReferenceException from ToString, except for LockCardNum, where
        /// null becomes 0, and the two times, which become DateTime.MinValue.
        /// </summary>
        public void Assignment(Hashtable paramInfo)
        {
            foreach (DictionaryEntry info in paramInfo)
            {
                if (info.Key.Equals("LockInterfaceCode"))
                    _lockInterfaceCode = info.Value.ToString(); //接口代码
                else if (info.Key.Equals("LockUnlock"))
                    _lockUnlock = info.Value.ToString();
                else if (info.Key.Equals("LockCardNum"))
                    _lockCardNum = Convert.ToInt32(info.Value ?? 0);
                else if (info.Key.Equals("LockBuild"))
                    _lockBuild = info.Value.ToString();               //宾馆楼栋
                else if (info.Key.Equals("LockFloor"))
                    _lockFloor = info.Value.ToString();              //宾馆楼层
                else if (info.Key.Equals("LockNum"))
                    _lockNum = info.Value.ToString();                 //房间号
                else if (info.Key.Equals("LockCom"))
                    _lockCom = info.Value.ToString();
                else if (info.Key.Equals("LockInfo"))
                    _lockInfo = info.Value.ToString();
                else if (info.Key.Equals("LockParam1"))
                    _lockParam1 = info.Value.ToString();              //串口号
                else if (info.Key.Equals("LockParam2"))
                    _lockParam2 = info.Value.ToString();              //授权码
                else if (info.Key.Equals("LockParam3"))
                    _lockParam3 = info.Value.ToString();              //卡失效标志
                else if (info.Key.Equals("LockParam4"))
                    _lockParam4 = info.Value.ToString();
                else if (info.Key.Equals("LockParam5"))
                    _lockParam5 = info.Value.ToString();
                else if (info.Key.Equals("LockBeginTime"))
                    _lockBeginTime = Convert.ToDateTime(info.Value);  //卡生效时间
                else if (info.Key.Equals("LockEndTime"))
                    _lockEndTime = Convert.ToDateTime(info.Value);    //卡失效时间
            }
        }

        /// <summary>
        /// 初始化发卡器
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <param name="cardData"></param>
        /// <returns></returns>
        public string InitDevice(Hashtable paramInfo, out string cardData)
        {
            // Opens nothing and reads no parameters; this only reports success with no card data.
            cardData = null;
            return "Success";
        }

        /// <summary>
        /// 制卡
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <param name="cardData"></param>
        /// <returns></returns>
        public string MakeLockCard(Hashtable paramInfo, out string cardData)
        {
            // Must run first, because every value below is read from the fields it sets.
            Assignment(paramInfo);
            cardData = "";
            CardInfo cardInfo = default(CardInfo);
            string portName = GetPortName(_lockParam1);
            // Throws if LockParam2 is not an unsigned 32-bit number, so a bad code escapes as an
            // exception rather than an error string.
            byte[] agentId = GetAgentId(_lockParam2);

            // LockNum must parse as an unsigned integer, for example "1208" gives 1208; otherwise
            // a FormatException is thrown before the device is touched.
            cardInfo.RoomAddr = Convert.ToUInt32(_lockNum);
            cardInfo.Year = Convert.ToUInt16(_lockBeginTime.Year);
            cardInfo.Mon = Convert.ToUInt16(_lockBeginTime.Month);
            cardInfo.Day = Convert.ToUInt16(_lockBeginTime.Day);
            cardInfo.Hour = Convert.ToUInt16(_lockBeginTime.Hour);
            // The stay count is fixed at 50, and the expiry mode and value set here are replaced
            // by the branch below.
            cardInfo.Num = 50;
            cardInfo.ExpireMode = 1;
            cardInfo.ExpireValue = 0;
            // LockParam3 must be numeric; per the struct comment, 0 is valid and 1 is disabled.
            cardInfo.isDisable = Convert.ToUInt16(_lockParam3);
            cardInfo.isEmpty = 0;

            //根据有效时长选择失效模式
            TimeSpan span = _lockEndTime - _lockBeginTime.Date.AddHours(_lockBeginTime.Hour);
            // The span starts at the check-in time cut to the whole hour, matching the Hour field.
            // For example, a begin of 14:35 and an end of 12:00 the next day give 22 hours, so
            // mode 3 with value 22.
            if (span.TotalHours <= 23d)
            {
                cardInfo.ExpireMode = 3;
                // An end earlier than the start by an hour or more makes Ceiling negative, and
                // Convert.ToUInt16 then throws OverflowException. An end equal to the start gives
                // value 0.
                cardInfo.ExpireValue = Convert.ToUInt16(Math.Ceiling(span.TotalHours));
            }
            else if (span.TotalDays <= 26d)
            {
                cardInfo.ExpireMode = 2;
                // For example, 74 hours is about 3.08 days, which rounds up to 4 in day mode.
                cardInfo.ExpireValue = Convert.ToUInt16(Math.Ceiling(span.TotalDays));
            }
            else if (span.TotalDays <= 330d)
            {
                cardInfo.ExpireMode = 1;
                // Months are counted as 30 days, so 45 days gives Ceiling(1.5) = 2.
                cardInfo.ExpireValue = Convert.ToUInt16(Math.Ceiling(span.TotalDays / 30d));
            }
            else
            {
                cardInfo.ExpireMode = 0;
                // Years are counted as 365 days, so 400 days gives 2.
                cardInfo.ExpireValue = Convert.ToUInt16(Math.Ceiling(span.TotalDays / 365d));
            }

            // Any nonzero return is treated as failure, and the error number is fetched at once so
            // no other library call can change it first.
            if (InteropHelper.CreateGuestCard(portName, agentId, ref cardInfo) != 0)
            {
                StringBuilder message = new StringBuilder(256);
                message.AppendFormat("制宾客错误({0})", InteropHelper.GetLastErrno());
                return message.ToString();
            }
            return "Success";
        }

        /// <summary>
        /// 读卡
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <param name="cardData"></param>
        /// <returns></returns>
        public string ReadLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = "";
            string portName = GetPortName(_lockParam1);
            CardInfo cardInfo = default(CardInfo);
            // Reading takes only the port and needs no authorization code.
            if (InteropHelper.ReadGuestCardInfo(portName, ref cardInfo) != 0)
            {
                StringBuilder message = new StringBuilder(256);
                message.AppendFormat("读卡错误({0})", InteropHelper.GetLastErrno());
                return message.ToString();
            }
            // Only the room address is passed back; the dates and flags the library filled in are
            // dropped.
            cardData = Convert.ToString(cardInfo.RoomAddr);
            return "Success";
        }

        /// <summary>
        /// 清理卡
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <param name="cardData"></param>
        /// <returns></returns>
        public string ClearLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = null;
            string portName = GetPortName(_lockParam1);
            byte[] agentId = GetAgentId(_lockParam2);
            // Clearing needs the same authorization bytes that were used to make the card.
            if (InteropHelper.DestroyGuestCard(portName, agentId) != 0)
            {
                StringBuilder message = new StringBuilder(256);
                message.AppendFormat("清除卡内容错误({0})", InteropHelper.GetLastErrno());
                return message.ToString();
            }
            return "Success";
        }

        /// <summary>
        /// 释放发卡器
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <param name="cardData"></param>
        /// <returns></returns>
        public string DisposeDevice(Hashtable paramInfo, out string cardData)
        {
            // Parameters are still copied into the fields, but no device call is made.
            Assignment(paramInfo);
            cardData = null;
            return "Success";
        }

        /// <summary>
        /// 串口号1-8对应COM1-COM8，其余默认COM1
        /// </summary>
        private static string GetPortName(string portParam)
        {
            // Only the exact strings "1" to "8" match, so "01", " 1", an empty string or null all
            // fall to COM1.
            switch (portParam)
            {
                case "1":
                case "2":
                case "3":
                case "4":
                case "5":
                case "6":
                case "7":
                case "8":
                    return "COM" + portParam;
                default:
                    return "COM1";
            }
        }

        /// <summary>
        /// 授权码按低字节在前转换为4字节
        /// </summary>
        private static byte[] GetAgentId(string agentParam)
        {
            // For example, 305419896 (0x12345678) becomes the bytes 78 56 34 12. A negative or
            // non-numeric string throws.
            uint agentCode = Convert.ToUInt32(agentParam);
            byte[] agentId = new byte[4];
            agentId[0] = (byte)agentCode;
            agentId[1] = (byte)(agentCode >> 8);
            agentId[2] = (byte)(agentCode >> 16);
            agentId[3] = (byte)(agentCode >> 24);
            return agentId;
        }
    }

    /// <summary>
    /// Binds the native entry points; string port names are marshalled as ANSI, the DllImport
    /// default.
    /// </summary>
    class InteropHelper
    {
        [DllImport("InvokeInterface307.dll", EntryPoint = "CreateGuestCard")]
        public static extern int CreateGuestCard(string PortName, byte[] agentId, ref CardInfo pInfo);

        [DllImport("InvokeInterface307.dll", EntryPoint = "ReadGuestCardInfo")]
        public static extern int ReadGuestCardInfo(string PortName, ref CardInfo pInfo);

        [DllImport("InvokeInterface307.dll", EntryPoint = "DestroyGuestCard")]
        public static extern int DestroyGuestCard(string PortName, byte[] agentId);

        [DllImport("InvokeInterface307.dll", EntryPoint = "GetLastErrno")]
        public static extern int GetLastErrno();

        [DllImport("InvokeInterface307.dll", EntryPoint = "StrErrno", CharSet = CharSet.Ansi)]
        public static extern void StrErrno(int nErrno, StringBuilder Str, int lenOfStr);
    }

    /// <summary>
    /// Passed by ref to native code with default sequential layout, so field order and widths must
    /// match the native structure. Callers start from default(CardInfo), which leaves the reserved
    /// fields at 0.
    /// </summary>
    struct CardInfo
    {
        public UInt32 RoomAddr;  //房号
        public UInt16 isEmpty;
        public UInt16 Year;      //入住时间（年）
        public UInt16 Mon;       //入住时间（月）
        public UInt16 Day;       //入住时间（日）
        public UInt16 Hour;      //入住时间（时）
        public UInt16 Num;       //入住次数
        public UInt16 ExpireMode;//失效模式，0：年制；1：月制；2：天制；3：小时制
        /// <summary>
        /// Counts units of the period chosen by ExpireMode, for example 4 with mode 2 means four
        /// days.
        /// </summary>
        public UInt16 ExpireValue;
        public UInt16 isDisable; //0：有效；1：失效
        public UInt16 Reserved1; //暂时为0
        public UInt16 Reserved2; //暂时为0
        public UInt16 Reserved3; //暂时为0
    }

}
