/*
 * Drives a hotel-style card lock through the native HXLOCKSDK_E1.dll, which reads, writes and
 * clears guest cards on a reader attached to a serial port. Each public operation first runs
 * Assignment to copy values from a Hashtable into private fields. It then calls native functions
 * and turns the integer result into a message through CheckErr, where 0 gives "Success".
 * InitDevice finds and opens the reader's port, MakeLockCard, ReadLockCard and ClearLockCard act
 * on a card, and DisposeDevice closes the port. Fields keep their values between calls, so a key
 * left out of a later Hashtable keeps the value set earlier.
 */
using System;
using System.Collections;
using System.Text;
using System.Runtime.InteropServices;

namespace LockNameSpace
{
    public class LockInterfaceInvoke
    {
        /// <summary>
        /// Set only by Assignment; among the card operations, MakeLockCard reads _lockNum,
        /// _lockParam3, _lockBeginTime and _lockEndTime.
        /// </summary>
        private string _lockInterfaceCode;
        private string _lockUnlock;
        /// <summary>
        /// Nullable, but Assignment always stores a number here, using 0 when the entry's value is
        /// null.
        /// </summary>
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
        /// <summary>
        /// Stays DateTime.MinValue until a "LockBeginTime" entry is assigned, and the same holds
        /// for _lockEndTime.
        /// </summary>
        private DateTime _lockBeginTime;
        private DateTime _lockEndTime;

        /// <summary>
        /// Returns 0 on success; other results are codes that CheckErr translates.
        /// </summary>
        [DllImport("HXLOCKSDK_E1.dll")]
        public static extern int HXSDK_OpenPort(int p_nComPort);

        [DllImport("HXLOCKSDK_E1.dll")]
        public static extern int HXSDK_ClosePort();

        /// <summary>
        /// Writes the port number found for the given reader ID into p_nComPort; InitDevice passes
        /// that number to HXSDK_OpenPort.
        /// </summary>
        [DllImport("HXLOCKSDK_E1.dll")]
        public static extern int HXSDK_GetReaderPort(ref int p_nComPort, int p_nReaderID);

        /// <summary>
        /// Each StringBuilder is marshalled as an ANSI buffer that the native call fills, so it
        /// must be created with enough room before the call.
        /// </summary>
        [DllImport("HXLOCKSDK_E1.dll", CharSet = CharSet.Ansi)]
        public static extern int HXSDK_ReadGuestCard(
           [MarshalAs(UnmanagedType.LPStr)]StringBuilder p_csRooomNo,
            [MarshalAs(UnmanagedType.LPStr)]StringBuilder p_csStartTime,
            ref int p_nTimeUnit,
            ref int p_nTimelength,
            ref int p_nStopflag,
            [MarshalAs(UnmanagedType.LPStr)]StringBuilder p_nCardNo,
            int p_nbeep);

        [DllImport("HXLOCKSDK_E1.dll")]
        public static extern int HXSDK_ClearGuestCard(int p_nBeep);

        /// <summary>
        /// The room number and start time go in as strings, and the card number buffer is filled by
        /// the native side.
        /// </summary>
        [DllImport("HXLOCKSDK_E1.dll")]
        public static extern int HXSDK_WriteGuestCard(string p_csRoomNo, string p_csStartTime,
            int p_nTimeUnit,
            int p_nTimeLength,
            int p_nStopFlag,
            StringBuilder p_csCardNo,
            int p_nBeep);

        /// <summary>
        /// Keys are compared with object.Equals, so only string keys that match exactly, including
        /// case, are used and other keys are ignored. A null value under any string key throws a
        /// NullReferenceException from ToString.
        /// </summary>
        public void Assignment(Hashtable paramInfo)
        {
            foreach (DictionaryEntry param in paramInfo)
            {
                if (param.Key.Equals("LockInterfaceCode"))
                {
                    _lockInterfaceCode = param.Value.ToString();
                }
                else if (param.Key.Equals("LockUnlock"))
                {
                    _lockUnlock = param.Value.ToString();
                }
                else if (param.Key.Equals("LockCardNum"))
                {
                    // A null value becomes 0; a string must parse as an integer or Convert throws
                    // a FormatException.
                    _lockCardNum = Convert.ToInt32(param.Value ?? 0);
                }
                else if (param.Key.Equals("LockBuild"))
                {
                    _lockBuild = param.Value.ToString();
                }
                else if (param.Key.Equals("LockFloor"))
                {
                    _lockFloor = param.Value.ToString();
                }
                else if (param.Key.Equals("LockNum"))
                {
                    _lockNum = param.Value.ToString();
                }
                else if (param.Key.Equals("LockCom"))
                {
                    _lockCom = param.Value.ToString();
                }
                else if (param.Key.Equals("LockInfo"))
                {
                    _lockInfo = param.Value.ToString();
                }
                else if (param.Key.Equals("LockParam1"))
                {
                    _lockParam1 = param.Value.ToString();
                }
                else if (param.Key.Equals("LockParam2"))
                {
                    _lockParam2 = param.Value.ToString();
                }else  if (param.Key.Equals("LockParam3"))
                {
                    _lockParam3 = param.Value.ToString();
                }
                else  if (param.Key.Equals("LockParam4"))
                {
                    _lockParam4 = param.Value.ToString();
                }
                else  if (param.Key.Equals("LockParam5"))
                {
                    _lockParam5 = param.Value.ToString();
                }else  if (param.Key.Equals("LockBeginTime"))
                {
                   // Strings are parsed with the current culture, and a null value gives
                   // DateTime.MinValue.
                   _lockBeginTime= Convert.ToDateTime(param.Value);
                }else  if (param.Key.Equals("LockEndTime"))
                {
                   _lockEndTime= Convert.ToDateTime(param.Value);
                }
            }
        }
        /// <summary>
        /// Codes not listed below return an empty string, not an error message.
        /// </summary>
        public string CheckErr(int ErrCode)
        {
            string strResult = "";
            switch (ErrCode)
            {
                case 0:
                     strResult = "Success";
                    break;
                case 20:
                    strResult = "没有找到卡机";
                    break;
                case 21:
                    strResult = "读卡机型号不对";
                    break;
                case 22:
                    strResult = "没有找到可用的卡片";
                    break;
                case 23:
                    strResult = "比对卡片密码错误";
                    break;
                case 24:
                    strResult = "读卡失败";
                    break;
                case 25:
                    strResult = "写卡失败";
                    break;
                case 26:
                    strResult = "卡机错误";
                    break;
                case 27:
                    strResult = "门锁接口授权错误";
                    break;
                case 28:
                    strResult = "门锁接口授权失败";
                    break;
                case 29:
                    strResult = "卡片数据错误";
                    break;
                case 30:
                    strResult = "这张卡不是客人开门卡";
                    break;
                case 31:
                    strResult = "这张卡是新的用户卡";
                    break;
                case 32:
                    strResult = "这张卡是已退房的卡";
                    break;
                case 33:
                    strResult = "这张卡是已注销的卡";
                    break;
                case 34:
                    strResult = "房号编码格式有错误";
                    break;
                case 35:
                    strResult = "传入的时间格式错误";
                    break;
                case 36:
                    strResult = "内存空间错误";
                    break;
                case 37:
                    strResult = "不是客人卡";
                    break;
                case 38:
                    strResult = "时间单位错误";
                    break;
                case 39:
                    strResult = "时间长度错误";
                    break;
            }
            return strResult;
        }
        public string InitDevice(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = null;
            int nComPort = 0;
            int nReaderID = 0;
            // Reader ID 0 is queried; the port is opened only if this lookup returns 0, otherwise
            // its code is reported.
            int nRes = HXSDK_GetReaderPort(ref nComPort, nReaderID);
            if (nRes == 0)
            {
                int nErr = HXSDK_OpenPort(nComPort);
                return CheckErr(nErr);
            }
            else
            {
                return CheckErr(nRes);
            }
        }
        public string MakeLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = "";
            // Receives the card number from the native write, but that number is not passed back
            // through cardData.
            StringBuilder scardNo = new StringBuilder(11);
            string roomno = _lockNum;
            // Gives a two-digit year, month, day and hour; minutes are dropped, so 14:30 is sent
            // as hour 14.
            string beginTime = _lockBeginTime.ToString("yyMMddHH");
            // A null _lockParam3 converts to 0; non-numeric text throws a FormatException.
            int stopflag = Convert.ToInt32(_lockParam3);
            int timeunit = 1;
            int timelength;
            // Measured from the begin time cut down to the hour. A begin at 14:30 and an end two
            // days later at 12:15 gives 46.25 hours, so the unit is 0 and the length is rounded up
            // to 47.
            if ((_lockEndTime - _lockBeginTime.Date.AddHours(_lockBeginTime.Hour)).TotalHours <= 63)
            {
                timeunit = 0;
                timelength = (int)Math.Ceiling((_lockEndTime - _lockBeginTime.Date.AddHours(_lockBeginTime.Hour)).TotalHours);
            }
            else if ((_lockEndTime - _lockBeginTime).TotalDays <= 63)
            {
                timeunit = 1;
                timelength = (int)(_lockEndTime.Date - _lockBeginTime.Date).TotalDays;
            }
            else if ((_lockEndTime - _lockBeginTime).TotalDays <= 450)
            {
                timeunit = 2;
                // Counts in 30-day months rounded up, so 100 days gives 3.33, which becomes 4.
                timelength = (int)Math.Ceiling((_lockEndTime.Date - _lockBeginTime.Date).TotalDays / 30);
            }
            else
            {
                timeunit = 3;
                // Counts in 365-day years rounded up, so 500 days becomes 2.
                timelength = (int)Math.Ceiling((_lockEndTime.Date - _lockBeginTime.Date).TotalDays / 365);
            }
            // The last argument, 1, is the beep flag, matching the value passed by the read and
            // clear operations.
            int nErr = HXSDK_WriteGuestCard(roomno, beginTime, timeunit, timelength, stopflag, scardNo, 1);
            return CheckErr(nErr);
        }
        public string ReadLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = "";
            // The placeholder text only gives each buffer room for the native call to write into.
            StringBuilder scardNo = new StringBuilder("FFFFFFFFFFFF");
            StringBuilder sroomNo = new StringBuilder("FFFFFFFFFFF");
            StringBuilder sbeginTime = new StringBuilder("FFFFFFFFF");
            int nTimeUnit = 0;
            int nTimeLength = 0;
            int nStopFlag = 0;
            int nbeep = 1;

            int nErr = HXSDK_ReadGuestCard(sroomNo, sbeginTime, ref nTimeUnit, ref nTimeLength, ref nStopFlag, scardNo, nbeep);
            if (nErr == 0)
            {
                // Only the room number is returned; the start time, time unit, length, stop flag
                // and card number read here are not passed back.
                cardData = sroomNo.ToString();
            }

            return CheckErr(nErr);
        }
        public string ClearLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = null;
            int nErr = HXSDK_ClearGuestCard(1);
            // Result 25, which CheckErr would report as a write failure, is treated here as a
            // successful clear.
            if (nErr == 25)
            {
                return "Success";
            }
            else
            {
                return CheckErr(nErr);
            }
        }
        public string DisposeDevice(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = null;
            // Closes the port opened by InitDevice, taking no port argument, so it relies on the
            // SDK tracking the open port.
            int nErr = HXSDK_ClosePort();
            return CheckErr(nErr);
        }
    }
}
