/*
 * Drives a door-lock card encoder through the native LCRFRW_SDK.dll functions declared here: it
 * opens a serial port, writes, reads and clears lock cards, and closes the port. Each public
 * operation first passes its Hashtable to Assignment, which copies the recognised keys into
 * instance fields, and then reads only the fields it needs. Whether the port is open is held in a
 * static field shared by all instances, so InitDevice opens the port only until one open succeeds,
 * and DisposeDevice resets that flag. Each operation returns "Success" or a message carrying the
 * native return code.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Collections;


namespace LockNameSpace
{
    public class LockInterfaceInvoke
    {
        //定义串口状态，当通讯完毕(不管成功或失败)，应关闭串口
        static int portStatus;
        [DllImport("LCRFRW_SDK.dll")]
        public static extern int mif_selecom(int com, int baud); //选择串口,输入串口号和波特率，如115200,返回0正确,返回其他不正确
        [DllImport("LCRFRW_SDK.dll")]
        public static extern int tem_readdoorcard_sdk(StringBuilder BH, StringBuilder buff); //读门锁卡函数,BH：门锁号（8bbyte），buff：卡数据（10byte） 返回0正确
        [DllImport("LCRFRW_SDK.dll")]
        public static extern int tem_writedoorcard_sdk(string BH, string fksj, int xh, int sjdw, int sjlength, int gs); //制门锁卡函数,输入门锁号，有效日期（8byte，yyMMddHH),卡序号，时间单位（0小时，1天，2月，3年），时间长度，故障时间（0正常，1故障,成功时返回0）
        [DllImport("LCRFRW_SDK.dll")]
        public static extern int mif_closecom(); //关闭串口,成功返回0


        /// <summary>
        /// Fields are set only by Assignment; a key missing from a later Hashtable leaves the
        /// earlier value in place on a reused instance.
        /// </summary>
        private string _lockInterfaceCode = null;
        private string _lockUnlock = null;
        private Int32? _lockCardNum = null;
        private string _lockBuild = null;
        private string _lockFloor = null;
        private string _lockNum = null;
        private string _lockCom = null;
        private string _lockInfo = null;
        private string _lockParam1 = null;
        private string _lockParam2 = null;
        private string _lockParam3 = null;
        private string _lockParam4 = null;
        private string _lockParam5 = null;
        private DateTime _lockBeginTime;
        private DateTime _lockEndTime;

        /// <summary>
        /// Keys are matched by Equals against string literals, so matching is exact and unknown
        /// keys are ignored. Null string values become "", a null LockCardNum becomes 0, and
        /// Convert.ToDateTime(null) yields DateTime.MinValue; values that cannot be converted
        /// throw.
        /// </summary>
        public void Assignment(Hashtable paramInfo)
        {
            foreach (DictionaryEntry de in paramInfo)
            {
                if (de.Key.Equals("LockInterfaceCode"))
                {
                    _lockInterfaceCode = (de.Value == null) ? "" : de.Value.ToString();
                }
                else if (de.Key.Equals("LockUnlock"))
                {
                    _lockUnlock = de.Value == null ? "" : de.Value.ToString();
                }
                else if (de.Key.Equals("LockCardNum"))
                {
                    _lockCardNum = Convert.ToInt32(de.Value ?? 0);
                }
                else if (de.Key.Equals("LockBuild"))
                {
                    _lockBuild = de.Value == null ? "" : de.Value.ToString();
                }
                else if (de.Key.Equals("LockFloor"))
                {
                    _lockFloor = de.Value == null ? "" : de.Value.ToString();
                }
                else if (de.Key.Equals("LockNum"))
                {
                    _lockNum = de.Value == null ? "" : de.Value.ToString();
                }
                else if (de.Key.Equals("LockCom"))
                {
                    _lockCom = de.Value == null ? "" : de.Value.ToString();
                }
                else if (de.Key.Equals("LockInfo"))
                {
                    _lockInfo = de.Value == null ? "" : de.Value.ToString();
                }
                else if (de.Key.Equals("LockParam1"))
                {
                    _lockParam1 = de.Value == null ? "" : de.Value.ToString();
                }
                else if (de.Key.Equals("LockParam2"))
                {
                    _lockParam2 = de.Value == null ? "" : de.Value.ToString();
                }
                else if (de.Key.Equals("LockParam3"))
                {
                    _lockParam3 = de.Value == null ? "" : de.Value.ToString();
                }
                else if (de.Key.Equals("LockParam4"))
                {
                    _lockParam4 = de.Value == null ? "" : de.Value.ToString();
                }
                else if (de.Key.Equals("LockParam5"))
                {
                    _lockParam5 = de.Value == null ? "" : de.Value.ToString();
                }
                else if (de.Key.Equals("LockBeginTime"))
                {
                    _lockBeginTime = Convert.ToDateTime(de.Value);
                }
                else if (de.Key.Equals("LockEndTime"))
                {
                    _lockEndTime = Convert.ToDateTime(de.Value);
                }
            }
        }

        /// <summary>
        /// 门锁机初始化
        /// </summary>
        /// <param name="paramInfo">门锁参数，LockParam1为串口</param>
        public string InitDevice(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = "";
            // A missing LockParam1 stays null and converts to port 0, while an empty or
            // non-numeric string throws FormatException.
            int comPort = Convert.ToInt32(_lockParam1);//串口
            string result;
            // While an earlier open is still recorded, the native open is skipped and "Success" is
            // reported.
            if (portStatus != 10)
            {
                result = this.openport(comPort);
            }
            else
            {
                result = "Success";
            }
            return result;
        }

        public string openport(int port)
        {
            // The baud rate is fixed at 9600 whatever the parameters say.
            int baud = 9600;//波特率
            int i = mif_selecom(port, baud);
            if (i == 0)
            {
                // The flag is set only on success, so after a failed open the next InitDevice
                // tries again.
                portStatus = 10;
                return "Success";
            }
            else
            {
                return "打开端口失败,错误代码"+i;
            }
            
        }
        /// <summary>
        /// 制作门锁卡
        /// </summary>
        public string MakeLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            string result = "";
            cardData = "";
            string BH = _lockNum;
            string fksj;
            // Every card made here gets sequence number 1; gs comes from LockParam3.
            int xh = 1;
            int sjdw;
            int gs = Convert.ToInt32(_lockParam3);
            DateTime _startDate = DateTime.Now;
            // The start is sent with hour precision, so durations below are measured from the top
            // of the current hour.
            fksj = _startDate.ToString("yyMMddHH");
            // The unit grows with the span. Up to 63 hours counts hours; otherwise up to 63
            // calendar days counts days; up to 450 days counts 30-day months; beyond that counts
            // 365-day years.
            TimeSpan diff1 = _lockEndTime - _startDate.Date.AddHours(_startDate.Hour);
            int sjlength;
            if (diff1.TotalHours <= 63)
            {
                sjdw = 0;
                TimeSpan diff = _lockEndTime - _startDate.Date.AddHours(_startDate.Hour);
                // Partial hours round up: at 14:37 the start becomes 14:00, and an end of 16:30
                // gives 2.5, which becomes 3 hours.
                sjlength = (int)Math.Ceiling(diff.TotalHours);
            }
            else
            {
                TimeSpan diff2 = _lockEndTime.Date - _startDate.Date;
                if (diff2.TotalDays <= 63)
                {
                    sjdw = 1;
                    TimeSpan diff = _lockEndTime.Date - _startDate.Date;
                    // Both sides are whole dates, so the day count is already an integer: an end
                    // three dates later sends sjdw 1, length 3.
                    sjlength = (int)diff.TotalDays;
                }
                else
                {
                    TimeSpan diff3 = _lockEndTime.Date - _startDate.Date;
                    if (diff3.TotalDays <= 15 * 30)
                    {
                        sjdw = 2;
                        TimeSpan diff = _lockEndTime.Date - _startDate.Date;
                        // Months round up: a 100-day span gives ceil(100/30) = 4.
                        sjlength = (int)Math.Ceiling(diff.TotalDays / 30);
                    }
                    else
                    {
                        sjdw = 3;
                        // Years round up: a 500-day span gives ceil(500/365) = 2.
                        sjlength = (int)Math.Ceiling((_lockEndTime.Date - _startDate.Date).TotalDays / 365);
                    }
                }
            }

            int i = tem_writedoorcard_sdk(BH, fksj, xh, sjdw, sjlength, gs);
            if (i == 0)
                result = "Success";
            else
                result = "错误代码：" + i;
            return result;
        }

        public string ReadLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            string result = "";
            cardData = "";
            // The 1024-character capacities give the native call room to write its output strings.
            StringBuilder SBBH = new StringBuilder(1024);
            StringBuilder SBbuff = new StringBuilder(1024);

            int i = tem_readdoorcard_sdk(SBBH, SBbuff);
            if (i == 0)
            {
                result = "Success";
                // Only the first 10 characters of the returned lock number are kept; if it comes
                // back shorter, Substring throws ArgumentOutOfRangeException.
                cardData = SBBH.ToString().Substring(0, 10);//8bytes卡号+2bytes检验值，如"1234567890"
            }
            else
            {
                result = "错误代码" + i;
            }
            return result;
        }

        public string ClearLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            string result = "";
            cardData = "";
            string BH = _lockNum;
            // Clearing reuses the card-write call with a zeroed date, sequence 0, hour unit,
            // length 1 and normal status, rather than a separate native function.
            string fksj = "00000000";
            int xh = 0;
            int sjdw = 0;
            int sjlength = 1;
            int gs = 0;

            int i = tem_writedoorcard_sdk(BH, fksj, xh, sjdw, sjlength, gs);
            if (i == 0)
                result = "Success";
            else
                result = "错误代码" + i;
            return result;
        }

        public string DisposeDevice(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = null;
            // The close call's return code is ignored, so this always reports "Success". Resetting
            // portStatus lets the next InitDevice open the port again.
            mif_closecom();
            portStatus = 0;
            return "Success";
        }

    }
}
