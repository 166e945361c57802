/*
 * Drives a card reader through stdcall calls into the native HXLOCKSDK_E1.dll, so that it can find
 * and open the reader's port, write, read and clear guest cards, and close the port. Each public
 * operation first copies recognised Hashtable entries into private fields through Assignment, then
 * makes one or two native calls. A native return of 0 becomes "Success"; any other code is
 * returned as its decimal text. The fields live on the instance, so a key left out of a later call
 * keeps the value from an earlier one. InitDevice opens the port that DisposeDevice later closes.
 */
using System;
using System.Text;
using System.Collections;
using System.Runtime.InteropServices;

namespace LockNameSpace
{
    /// <summary>
    /// 锁控接口调用主体类
    /// </summary>
    public class LockInterfaceInvoke
    {


        #region SDK动态链接库函数

        /// <summary>
        /// Fills p_nComPort by reference with the port of the given reader. InitDevice passes
        /// reader id 0 and treats a return of 0 as success.
        /// </summary>
        [DllImport("HXLOCKSDK_E1.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public extern static Int32 HXSDK_GetReaderPort(ref Int32 p_nComPort, Int32 p_nReaderID);

        [DllImport("HXLOCKSDK_E1.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public extern static Int32 HXSDK_OpenPort(Int32 p_nComPort);

        [DllImport("HXLOCKSDK_E1.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public extern static Int32 HXSDK_ClosePort();

        /// <summary>
        /// Outputs come back through the StringBuilder buffers and ref ints, marshalled as ANSI
        /// text. The native side writes into the buffers' existing capacity.
        /// </summary>
        [DllImport("HXLOCKSDK_E1.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public extern static Int32 HXSDK_ReadGuestCard(
           StringBuilder p_csRoomNo,
           StringBuilder p_csStartTime,
           ref Int32 p_nTimeUnit,
           ref Int32 p_nTimeLength,
           ref Int32 p_nStopFlag,
           StringBuilder p_csCardNo,
           Int32 p_nBeep);

        /// <summary>
        /// Room number and start time go in as ANSI strings. The card number goes in as a
        /// StringBuilder buffer.
        /// </summary>
        [DllImport("HXLOCKSDK_E1.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public extern static Int32 HXSDK_WriteGuestCard(
           String p_csRoomNo,
           String p_csStartTime,
           Int32 p_nTimeUnit,
           Int32 p_nTimeLength,
           Int32 p_nStopFlag,
           StringBuilder p_csCardNo,
           Int32 p_nBeep);


        /// <summary>
        /// p_nBeep is the same beep flag that the read and write calls take.
        /// </summary>
        [DllImport("HXLOCKSDK_E1.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public extern static Int32 HXSDK_ClearGuestCard(Int32 p_nBeep);

        #endregion



        #region 属性
        private string _lockInterfaceCode;
        private string _lockUnlock;
        /// <summary>
        /// Nullable, so it stays null until a LockCardNum entry arrives.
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
        /// Without a LockBeginTime entry this keeps default(DateTime), and MakeLockCard then
        /// measures the span from that value.
        /// </summary>
        private DateTime _lockBeginTime;
        private DateTime _lockEndTime;

        #endregion


        /// <summary>
        /// 传参赋值
        /// </summary>
        /// <param name="paramInfo">锁控信息集</param>
        public void Assignment(Hashtable paramInfo)
        {
            // Keys are matched exactly and case-sensitively against string literals. Unknown keys
            // are ignored. Any other key with a null value throws on ToString.
            foreach (DictionaryEntry item in paramInfo)
            {
                if (item.Key.Equals("LockInterfaceCode"))
                {
                    this._lockInterfaceCode = item.Value.ToString();
                }
                else if (item.Key.Equals("LockUnlock"))
                {
                    this._lockUnlock = item.Value.ToString();
                }
                else if (item.Key.Equals("LockCardNum"))
                {
                    // A null value becomes 0 here. A non-numeric string throws FormatException.
                    this._lockCardNum = Convert.ToInt32(item.Value ?? 0);
                }
                else if (item.Key.Equals("LockBuild"))
                {
                    this._lockBuild = item.Value.ToString();
                }
                else if (item.Key.Equals("LockFloor"))
                {
                    this._lockFloor = item.Value.ToString();
                }
                else if (item.Key.Equals("LockNum"))
                {
                    this._lockNum = item.Value.ToString();
                }
                else if (item.Key.Equals("LockCom"))
                {
                    this._lockCom = item.Value.ToString();
                }
                else if (item.Key.Equals("LockInfo"))
                {
                    this._lockInfo = item.Value.ToString();
                }
                else if (item.Key.Equals("LockParam1"))
                {
                    this._lockParam1 = item.Value.ToString();
                }
                else if (item.Key.Equals("LockParam2"))
                {
                    this._lockParam2 = item.Value.ToString();
                }
                else if (item.Key.Equals("LockParam3"))
                {
                    this._lockParam3 = item.Value.ToString();
                }
                else if (item.Key.Equals("LockParam4"))
                {
                    this._lockParam4 = item.Value.ToString();
                }
                else if (item.Key.Equals("LockParam5"))
                {
                    this._lockParam5 = item.Value.ToString();
                }
                else if (item.Key.Equals("LockBeginTime"))
                {
                    // Convert.ToDateTime turns a null value into DateTime.MinValue and parses
                    // strings using the current culture.
                    this._lockBeginTime = Convert.ToDateTime(item.Value);
                }
                else if (item.Key.Equals("LockEndTime"))
                {
                    this._lockEndTime = Convert.ToDateTime(item.Value);
                }
            }

        }



        /// <summary>
        /// 初始化读写器
        /// </summary>
        /// <param name="paramInfo">锁控信息集</param>
        /// <param name="cardData">锁卡信息(返回)</param>
        /// <returns>调用结果:‘Success’-成功</returns>
        public String InitDevice(Hashtable paramInfo, out String cardData)
        {
            Assignment(paramInfo);
            cardData = null;
            int _nComPort = 0;
            int _nReaderId = 0;
            // The native call writes the discovered port into _nComPort, and the next call opens
            // that port. A nonzero code here means no port is opened.
            int _resultGetPort = HXSDK_GetReaderPort(ref _nComPort, _nReaderId);
            if (_resultGetPort == 0)
            {
                int _resultOpenPort = HXSDK_OpenPort(_nComPort);
                if (_resultOpenPort == 0)
                {
                    return "Success";
                }
                else
                {
                    return _resultOpenPort.ToString();
                }
            }
            else
            {
                return _resultGetPort.ToString();
            }
        }


        /// <summary>
        /// 制作锁卡
        /// </summary>
        /// <param name="paramInfo">锁控参数集</param>
        /// <param name="cardData">锁卡信息(返回)</param>
        /// <returns>调用结果:‘Success’-成功</returns>
        public String MakeLockCard(Hashtable paramInfo, out String cardData)
        {
            Assignment(paramInfo);
            cardData = "";
            String _csRoomNo = this._lockNum;
            // Eight digits: two-digit year, month, day and hour. Minutes are dropped, which is why
            // the hour test below measures from the begin hour.
            String _csStartTime = this._lockBeginTime.ToString("yyMMddHH");
            int _timeUnit;
            int _nTimeLength;
            // LockParam2 is read as the stop flag. A missing value gives 0, and non-numeric text
            // throws.
            int _nStopFlag = Convert.ToInt32(this._lockParam2);
            // Ten-character buffer handed to the native writer as the card number argument.
            StringBuilder _csCardNo = new StringBuilder("9999999999");
            int _nBeep = 1;
            // Chooses the smallest unit that covers the stay: hours up to 63, then days up to 63,
            // months up to 450 days, else years. For example, 10:40 to 12:10 the next day counts
            // from 10:00, giving 26.17 hours, so unit 0 with length 27. An end at or before the
            // begin hour falls here too, giving zero or a negative length.
            if ((this._lockEndTime - this._lockBeginTime.Date.AddHours(this._lockBeginTime.Hour)).TotalHours <= 63)
            {
                _timeUnit = 0;
                _nTimeLength = (int)Math.Ceiling((this._lockEndTime - this._lockBeginTime.Date.AddHours(this._lockBeginTime.Hour)).TotalHours);
            }
            else if ((this._lockEndTime - this._lockBeginTime).TotalDays <= 63)
            {
                _timeUnit = 1;
                // Days are truncated rather than rounded up, so 10.5 days gives 10. Unlike the
                // hour test, this uses the exact begin time.
                _nTimeLength = (int)(this._lockEndTime - this._lockBeginTime).TotalDays;
            }
            else if ((this._lockEndTime - this._lockBeginTime).TotalDays <= 450)
            {
                _timeUnit = 2;
                // Uses whole calendar dates and 30-day months. For example, 100 days gives
                // ceil(3.33) = 4.
                _nTimeLength = (int)Math.Ceiling((this._lockEndTime.Date - this._lockBeginTime.Date).TotalDays / 30);
            }
            else
            {
                _timeUnit = 3;
                // Uses 365-day years, so 500 days gives ceil(1.37) = 2.
                _nTimeLength = (int)Math.Ceiling((this._lockEndTime.Date - this._lockBeginTime.Date).TotalDays / 365);
            }
            // On success cardData stays empty, because this method copies nothing back from
            // _csCardNo.
            int _result = HXSDK_WriteGuestCard(_csRoomNo, _csStartTime, _timeUnit, _nTimeLength, _nStopFlag, _csCardNo, _nBeep);
            if (_result == 0)
            {
                return "Success";
            }
            else
            {
                return _result.ToString();
            }
        }


        /// <summary>
        /// 读取锁卡
        /// </summary>
        /// <param name="paramInfo">锁控信息集</param>
        /// <param name="cardData">锁卡信息(返回)</param>
        /// <returns>调用结果:‘Success’-成功</returns>
        public String ReadLockCard(Hashtable paramInfo, out String cardData)
        {
            Assignment(paramInfo);
            cardData = "";
            // These prefilled strings set the buffer sizes the native reader writes into: 12, 8
            // and 10 characters.
            StringBuilder _p_csRoomNo = new StringBuilder("FFFFFFFFFFFF");
            StringBuilder _p_csStartTime = new StringBuilder("FFFFFFFF");
            int _p_nTimeUnit = 0;
            int _p_nTimeLength = 0;
            // Initial values are overwritten through ref when the read succeeds.
            int _p_nStopFlag = 1;
            StringBuilder _p_csCardNo = new StringBuilder("FFFFFFFFFF");
            int _p_nBeep = 1;
            int _result = HXSDK_ReadGuestCard(
                                              _p_csRoomNo,
                                              _p_csStartTime,
                                              ref _p_nTimeUnit,
                                              ref _p_nTimeLength,
                                              ref _p_nStopFlag,
                                              _p_csCardNo,
                                              _p_nBeep);
            if (_result == 0)
            {
                // Only the room number is passed back. The start time, time unit, length, stop
                // flag and card number that were read are not returned.
                cardData = _p_csRoomNo.ToString();
                return "Success";
            }
            else
            {
                return _result.ToString();
            }
        }


        /// <summary>
        /// 清除锁卡
        /// </summary>
        /// <param name="paramInfo">锁控信息集</param>
        /// <param name="cardData">锁卡信息(返回)</param>
        /// <returns>调用结果:‘Success’-成功</returns>
        public String ClearLockCard(Hashtable paramInfo, out String cardData)
        {
            Assignment(paramInfo);
            cardData = null;
            // The beep flag is fixed at 1. The values stored by Assignment play no part in
            // clearing.
            int _result = HXSDK_ClearGuestCard(1);
            if (_result == 0)
            {
                return "Success";
            }
            else
            {
                return _result.ToString();
            }
        }





        /// <summary>
        /// 销毁读写器
        /// </summary>
        /// <param name="paramInfo">锁控信息集</param>
        /// <param name="cardData">锁卡信息(返回)</param>
        /// <returns>调用结果:‘Success’-成功</returns>
        public String DisposeDevice(Hashtable paramInfo, out String cardData)
        {
            Assignment(paramInfo);
            cardData = null;
            // No port is passed in. The native side closes whatever HXSDK_OpenPort opened.
            int _result = HXSDK_ClosePort();
            if (_result == 0)
            {
                return "Success";
            }
            else
            {
                return _result.ToString();
            }
        }


    }
}
