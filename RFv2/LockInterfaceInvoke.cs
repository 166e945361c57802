/*
 * Writes, reads and blanks lock door cards through the native LCRFRW_SDK library. Each card
 * operation first copies the Hashtable parameters into the private fields with Assignment. It then
 * opens the serial port with mif_selecom, calls the SDK read or write routine, and calls
 * mif_closecom on every branch before returning "Success" or an error string carrying the SDK
 * code. InitDevice and DisposeDevice only load parameters and never touch the port. Fields persist
 * on the instance, so a key missing from a later Hashtable keeps the value from an earlier call.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Text;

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
        /// Every SDK return value is compared against this; any other value counts as failure and
        /// is put into the returned message.
        /// </summary>
        private const int SUCCEEDED = 0;
        [DllImport("LCRFRW_SDK.dll")]
        public extern static int mif_selecom(int com, int baud); //端口，波特率
        [DllImport("LCRFRW_SDK.dll")]
        public extern static int tem_readdoorcard_sdk(StringBuilder BH, StringBuilder buff);//房间号,返回数据
        /// <param name="BH">房间号.</param>
        /// <param name="fksj">发卡时间.</param>
        /// <param name="xh">卡序号.</param>
        /// <param name="sjdw">时间单位.</param>
        /// <param name="sjlength">时间段.</param>
        /// <param name="gs">卡类型.</param>
        [DllImport("LCRFRW_SDK.dll", EntryPoint = "tem_writedoorcard_sdk")]
        public extern static int tem_writedoorcard_sdk(
                                                    string BH, //卡名
                                                    string fksj,//取出的时间
                                                    int xh, // 序号
                                                    int sjdw, //时间单位
                                                    int sjlength, //时间长度
                                                    int gs); //模式
        // 关端口id
        [DllImport("LCRFRW_SDK.dll")]
        public extern static int mif_closecom();   

        /// <summary>
        /// 赋值函数
        /// </summary>
        /// <param name="paramInfo"></param>
        public void Assignment(Hashtable paramInfo)
        {
            // Keys are matched by exact string equality and unknown keys are ignored. A null value
            // under any string key throws NullReferenceException from ToString.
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
                    // A null value becomes 0 through the ?? operator; a non-numeric string throws
                    // FormatException.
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
                }
                else if (param.Key.Equals("LockParam3"))
                {
                    _lockParam3 = param.Value.ToString();
                }
                else if (param.Key.Equals("LockParam4"))
                {
                    _lockParam4 = param.Value.ToString();
                }
                else if (param.Key.Equals("LockParam5"))
                {
                    _lockParam5 = param.Value.ToString();
                }
                else if (param.Key.Equals("LockBeginTime"))
                {
                    // Convert.ToDateTime turns a null value into DateTime.MinValue, which then
                    // feeds the span calculation in MakeLockCard.
                    _lockBeginTime = Convert.ToDateTime(param.Value);
                }
                else if (param.Key.Equals("LockEndTime"))
                {
                    _lockEndTime = Convert.ToDateTime(param.Value);
                }
            }

        }

        /// <summary>
        /// 初始化设备
        /// </summary>
        /// <param name="paramInfo">传入参数,Framework.Core.Common.Utility.EnumParam</param>
        public string InitDevice(Hashtable paramInfo, out string cardData)
        {
            // Nothing is opened here, because each card operation opens and closes the port
            // itself.
            Assignment(paramInfo);
            cardData = null;
            return "Success";
        }

        /// <summary>
        /// 制卡
        /// </summary>
        /// <param name="paramInfo">传入参数,Framework.Core.Common.Utility.EnumParam</param>
        public string MakeLockCard(Hashtable paramInfo, out string cardData)
        {

            Assignment(paramInfo);
            cardData = "";

            //判断入住时间，离开时间time，

            string BHH = _lockNum;
            // Passed as the card sequence number argument of the write call.
            int i = 1;
            int gs;
            int sdj;
            // LockParam3 is sent as the last write argument, the card mode; a null string converts
            // to 0.
            int i_Com = Convert.ToInt32(_lockParam3);
            int baud = 9600;
            // The SDK port index is one less than LockParam1, so "3" selects port 2.
            int com = Convert.ToInt32(_lockParam1)-1;
            int ret,ret2;

            // The issue time is the current local time at hour resolution, eight digits as
            // yyMMddHH.
            string s = DateTime.Now.ToString("yyMMddHH");

            // The span starts from the begin time cut down to its whole hour. Begin 14:40, end
            // next day 12:00 is measured from 14:00, giving 22 hours.
            TimeSpan ts = _lockEndTime - _lockBeginTime.Date.AddHours(_lockBeginTime.Hour);
            // Spans up to 63 hours use unit 0, with the length in hours rounded up, so 22.5 hours
            // becomes 23. An end earlier than the begin also lands here, giving zero or a negative
            // length.
            if (ts.TotalHours <= 63)
            {
                gs = 0;
                ts = _lockEndTime - _lockBeginTime.Date.AddHours(_lockBeginTime.Hour);
                sdj = (int)Math.Ceiling(ts.TotalHours);
            }
            else if (ts.TotalDays <= 63)
            {
                // Up to 63 days uses unit 1, counting calendar days between the two dates and
                // ignoring times. Begin Mar 1 23:00 and end Mar 4 11:00 gives 3.
                gs = 1;
                ts = _lockEndTime.Date - _lockBeginTime.Date;
                sdj = (int)ts.TotalDays;
            }
            else if (ts.TotalDays <= 450)
            {
                // Up to 450 days uses unit 2, with months taken as 30 days and rounded up, so 100
                // days gives 4.
                gs = 2;
                ts = _lockEndTime.Date - _lockBeginTime.Date;
                sdj =(int)Math.Ceiling(ts.TotalDays/30);
            }
            else
            {
                // Anything longer uses unit 3, with years taken as 365 days and rounded up, so 500
                // days gives 2.
                gs = 3;
                ts = _lockEndTime.Date - _lockBeginTime.Date;
                sdj =(int)Math.Ceiling(ts.TotalDays/365);
            }          
            
            // All operations open the port at 9600 baud.
            ret = mif_selecom(com, baud);
            

            if (ret == SUCCEEDED)
            {
                 // The arguments follow the SDK order: room number, issue time, sequence, time
                 // unit, length, mode.
                 ret = tem_writedoorcard_sdk(BHH, s, i, gs, sdj, i_Com);
                
                if (ret == SUCCEEDED)
                {
                    // The written room number is returned as card data only when the write
                    // succeeds.
                    cardData = BHH;

                    // The close result is stored but never checked; the call's outcome depends
                    // only on the open and write codes.
                    ret2=mif_closecom();
                    return "Success";
                }
                else
                {
                    ret2=mif_closecom();
                    return "错误代码：" + ret.ToString();
                }
            }
            else
            {
                ret2 = mif_closecom();
                // This prefix uses a semicolon, while the write-failure branch uses a full-width
                // colon, which is the only difference between the two failure texts.
                return "错误代码;" + ret.ToString();
            }
        }

        /// <summary>
        /// 读卡
        /// </summary>
        /// <param name="paramInfo">传入参数,Framework.Core.Common.Utility.EnumParam</param>
        public string ReadLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = null;

            // Both buffers have 1024 characters of capacity for the SDK to fill: T1 receives the
            // room number and T2 the returned data. T2 is not read afterwards.
            StringBuilder T1 = new StringBuilder(1024);
            StringBuilder T2 = new StringBuilder(1024);

            int baud = 9600;
            int com = Convert.ToInt32(_lockParam1)-1;
            int ret1,ret2;
            int ret = mif_selecom(com, baud);
            if (ret == SUCCEEDED)
            {
                ret1 = tem_readdoorcard_sdk(T1, T2);

                if (ret1 == SUCCEEDED)
                {
                    // Only the first eight characters of the room number buffer are returned. If
                    // the SDK wrote fewer, ToString throws ArgumentOutOfRangeException.
                    cardData = T1.ToString(0, 8);
                    ret2=mif_closecom();
                    return "Success";
                }
                else
                {
                    ret2=mif_closecom();
                    // The read-failure text has no separator after the prefix, unlike the
                    // port-failure text below.
                    return "错误代码" + ret1.ToString();
                }
            }
            else
            {
                ret2=mif_closecom();
                return "错误代码:" + ret.ToString();
            }
        }

        /// <summary>
        /// 清卡
        /// </summary>
        /// <param name="paramInfo">传入参数,Framework.Core.Common.Utility.EnumParam</param>
        public string ClearLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = null;

            // Clearing still writes the configured room number, combined with fixed blank values.
            string BHH=_lockNum;
            // The issue time is eight zeros. The sequence is 0, the unit is 0, the length is 1 and
            // the mode is fixed at 0, ignoring LockParam3.
            string s = "00000000";
            int i = 0;
            int i_type2 = 0;
            int i_type = 1;
            int i_Com = 0;
            int baud = 9600;	
            int com = Convert.ToInt32(_lockParam1)-1;
            int ret,ret2;

            ret = mif_selecom(com, baud);

            if (ret == SUCCEEDED)
            {
                // The arguments map in SDK order, so i_type2 is the time unit and i_type the
                // length.
                ret = tem_writedoorcard_sdk(BHH, s, i, i_type2, i_type, i_Com);
                if (ret == SUCCEEDED)
                {
                    ret2 = mif_closecom();
                    return "Success";
                }
                else
                {
                    ret2 =mif_closecom();
                    return "错误代码" + ret.ToString();
                }
            }
            else
            {
                ret2 = mif_closecom();
                return "错误代码:" + ret.ToString();
            }
        }

        /// <summary>
        /// 释放设备
        /// </summary>
        /// <param name="paramInfo">传入参数,Framework.Core.Common.Utility.EnumParam</param>
        public string DisposeDevice(Hashtable paramInfo, out string cardData)
        {
            // Only parameters are loaded; no port is open to release, because each card operation
            // already closed its own.
            Assignment(paramInfo);
            cardData = null;
            return "Success";
        }
    }
}
