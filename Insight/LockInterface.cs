/*
 * Drives a door-lock card encoder through a native library, reporting every outcome as a string:
 * "Success" or a message carrying the native error code. MakeLockCard, ReadLockCard and
 * ClearLockCard each start with Assignment, which copies the settings Hashtable into fields. Each
 * then opens the serial port named by LockParam1, makes one read or write call, and closes the
 * port again. Writing a card also turns the LockBeginTime to LockEndTime span into a time unit and
 * a count. InitDevice and DisposeDevice make no native calls.
 */
using System;
using System.Collections;
using System.Text;

namespace LockNameSpace
{
    /// <summary>
    /// 锁的接口调用类
    /// </summary>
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
        /// <summary>
        /// Read only by MakeLockCard to build the start stamp and validity span; if the settings
        /// never supply them they stay DateTime.MinValue.
        /// </summary>
        private DateTime _lockBeginTime;
        private DateTime _lockEndTime;

        /// <summary>
        /// For these native calls, the code below treats a return of 0 as success and any other
        /// value as an error code to report.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("LCRFRW_SDK.dll")]
        public static extern int mif_selecom(int com, int baud);

        [System.Runtime.InteropServices.DllImport("LCRFRW_SDK.dll")]
        public static extern int tem_readdoorcard_sdk(StringBuilder BH, StringBuilder buff, int p_nLockAP);

        [System.Runtime.InteropServices.DllImport("LCRFRW_SDK.dll")]
        public static extern int tem_writedoorcard_sdk(String BH, String fksj,
                                                        int xh, int sjdw, int sjlength, int gs, int p_nLockAP);

        [System.Runtime.InteropServices.DllImport("LCRFRW_SDK.dll")]
        public static extern int mif_closecom();

        /// <summary>
        /// 初始化相关变量
        /// Assignment
        /// </summary>
        /// <param name="paramInfo">配置参数</param>
        public void Assignment(Hashtable paramInfo)
        {
            // Keys match only by exact, case-sensitive string equality, and unknown keys are
            // ignored. Fields missing from the table keep the values from the previous call on the
            // same instance. A null value throws on ToString, except LockCardNum, where null
            // becomes 0, and the two times, where Convert.ToDateTime gives DateTime.MinValue.
            foreach (DictionaryEntry entry in paramInfo)
            {
                if (entry.Key.Equals("LockInterfaceCode"))
                    _lockInterfaceCode = entry.Value.ToString();
                else if (entry.Key.Equals("LockUnlock"))
                    _lockUnlock = entry.Value.ToString();
                else if (entry.Key.Equals("LockCardNum"))
                    _lockCardNum = Convert.ToInt32(entry.Value ?? 0);
                else if (entry.Key.Equals("LockBuild"))
                    _lockBuild = entry.Value.ToString();
                else if (entry.Key.Equals("LockFloor"))
                    _lockFloor = entry.Value.ToString();
                else if (entry.Key.Equals("LockNum"))
                    _lockNum = entry.Value.ToString();
                else if (entry.Key.Equals("LockCom"))
                    _lockCom = entry.Value.ToString();
                else if (entry.Key.Equals("LockInfo"))
                    _lockInfo = entry.Value.ToString();
                else if (entry.Key.Equals("LockParam1"))
                    _lockParam1 = entry.Value.ToString();
                else if (entry.Key.Equals("LockParam2"))
                    _lockParam2 = entry.Value.ToString();
                else if (entry.Key.Equals("LockParam3"))
                    _lockParam3 = entry.Value.ToString();
                else if (entry.Key.Equals("LockParam4"))
                    _lockParam4 = entry.Value.ToString();
                else if (entry.Key.Equals("LockParam5"))
                    _lockParam5 = entry.Value.ToString();
                else if (entry.Key.Equals("LockBeginTime"))
                    _lockBeginTime = Convert.ToDateTime(entry.Value);
                else if (entry.Key.Equals("LockEndTime"))
                    _lockEndTime = Convert.ToDateTime(entry.Value);
            }
        }

        /// <summary>
        /// 初始化锁
        /// InitDevice
        /// </summary>
        /// <param name="paramInfo">配置参数</param>
        /// <param name="cardData">卡片数据</param>
        public string InitDevice(Hashtable paramInfo, out string cardData)
        {
            // Just reports success and sets no card data.
            cardData = null;
            return "Success";
        }

        /// <summary>
        /// Uses a fixed 9600 baud. Callers check for the exact string "Success", so that literal
        /// must not change.
        /// </summary>
        private string openport(int port)
        {
            string strMessage = "Success";
            
            //波特率
            int m_nBaud = 9600;
            //打开端口
            int m_nCom = mif_selecom(port, m_nBaud);
            if (m_nCom == 0)
            {
                strMessage = "Success";
            }
            else
            {
                strMessage = "打开端口失败,错误代码" + m_nCom.ToString();
            }

            return strMessage;
        }

        /// <summary>
        /// 生产锁卡
        /// MakeLockCard
        /// </summary>
        /// <param name="paramInfo">配置参数</param>
        /// <param name="cardData">卡片数据</param>
        public string MakeLockCard(Hashtable paramInfo, out string cardData)
        {
            // Must run first, since the room number, port, options and times below are all read
            // from fields.
            Assignment(paramInfo);

            string strMessage = null;
            
            cardData = "";
            //房间编号
            string szBH = _lockNum;
            //开门时间
            string szKMSJ;
            //锁序号
            int szXH = 1;

            int szTimeProcess,szTimeWidth;

            // LockParam3 and LockParam2 become the last two native arguments. A null string
            // converts to 0, while non-numeric text throws before any port is opened.
            int m_nGS = Convert.ToInt32(_lockParam3);

            int m_nLockAP = Convert.ToInt32(_lockParam2);

            //开门时间按照开始时间预先写入
            szKMSJ = _lockBeginTime.ToString("yyMMddHH");

            // The start stamp is formatted as yyMMddHH, so minutes and seconds are dropped.
            int port = Convert.ToInt32(_lockParam1);

            string connectMessage = openport(port);
            if (connectMessage.Equals("Success"))
            {
                // Picks the unit (0 hours, 1 days, 2 months of 30 days, 3 years of 365 days) and a
                // count. The hour test measures from the begin time cut down to its whole hour.
                // For example, a begin at 14:30 and an end 44 hours after 14:00 gives unit 0,
                // width 44. A 10-day stay gives unit 1, width 10 calendar days; 100 days gives
                // unit 2, width ceil(100/30)=4; 500 days gives unit 3, width ceil(500/365)=2.
                if ((_lockEndTime - _lockBeginTime.Date.AddHours(_lockBeginTime.Hour)).TotalHours <= 63)
                {
                    szTimeProcess = 0;
                    szTimeWidth = (int)Math.Ceiling((_lockEndTime - _lockBeginTime.Date.AddHours(_lockBeginTime.Hour)).TotalHours);
                }
                else if ((_lockEndTime - _lockBeginTime).TotalDays <= 63)
                {
                    szTimeProcess = 1;
                    szTimeWidth = (int)((_lockEndTime.Date - _lockBeginTime.Date).TotalDays);
                }
                else if ((_lockEndTime - _lockBeginTime).TotalDays <= 450)
                {
                    szTimeProcess = 2;
                    szTimeWidth = (int)Math.Ceiling((_lockEndTime.Date - _lockBeginTime.Date).TotalDays / 30);
                }
                else
                {
                    szTimeProcess = 3;
                    szTimeWidth = (int)Math.Ceiling((_lockEndTime.Date - _lockBeginTime.Date).TotalDays / 365);
                }

                // The sequence number is fixed at 1 for every card made here.
                int int_n = tem_writedoorcard_sdk(szBH, szKMSJ, szXH,szTimeProcess, szTimeWidth, m_nGS, m_nLockAP);

                // The port is closed on both outcomes, so the next operation can reopen it.
                if (int_n == 0)
                {
                    strMessage = "Success";
                    mif_closecom();
                }
                else
                {
                    strMessage = "错误代码：" + int_n.ToString();
                    mif_closecom();
                }

                return strMessage;
            }
            else
            {
                // When opening fails, mif_closecom is not called.
                return connectMessage;
            }
        }

        /// <summary>
        /// 读锁卡
        /// ReadLockCard
        /// </summary>
        /// <param name="paramInfo">配置参数</param>
        /// <param name="cardData">卡片数据</param>
        public string ReadLockCard(Hashtable paramInfo, out string cardData)
        {
            // The native reader fills two 1024-capacity buffers, and only the room-number buffer
            // is returned to the caller.
            Assignment(paramInfo);

            string strMessage = null;

            cardData = "";
            //房间编号
            StringBuilder szBH = new StringBuilder(1024);
            //数据返回
            StringBuilder szSJ = new StringBuilder(1024);

            // Only LockParam1 (port) and LockParam2 (option) matter for reading; the time fields
            // are not used.
            int m_nLockAP = Convert.ToInt32(_lockParam2);

            int port = Convert.ToInt32(_lockParam1);

            string connectMessage = openport(port);

            if (connectMessage.Equals("Success"))
            {

                int int_n = tem_readdoorcard_sdk(szBH, szSJ, m_nLockAP);

                if (int_n == 0)
                {
                    strMessage = "Success";
                    // cardData is filled only on success and stays empty on any error.
                    cardData = szBH.ToString();
                    mif_closecom();
                }
                else
                {
                    strMessage = "错误代码" + int_n.ToString();

                    mif_closecom();
                }

                return strMessage;

            }
            else
            {
               return connectMessage;
            }
        }

        /// <summary>
        /// 销毁锁卡
        /// ClearLockCard
        /// </summary>
        /// <param name="paramInfo">配置参数</param>
        /// <param name="cardData">卡片数据</param>
        public string ClearLockCard(Hashtable paramInfo, out string cardData)
        {
            // Writes over the card for LockNum with fixed values: an all-zero start stamp,
            // sequence 0, unit 0 with width 1, and zero for both option arguments. As a result,
            // LockParam2, LockParam3 and the times do not affect clearing.
            Assignment(paramInfo);

            string strMessage = null;
            
            cardData = null;
            string szBH = _lockNum;
            string szSJ = "00000000";
            int szXH = 0;
            int szTimeProcess = 0;
            int szTimeWidth = 1;
            int m_nGS = 0;
            int m_nLockAP = 0;

            int port = Convert.ToInt32(_lockParam1);

            string connectMessage = openport(port);

            if (connectMessage.Equals("Success")) {

                int int_n = tem_writedoorcard_sdk(szBH, szSJ, szXH, szTimeProcess, szTimeWidth, m_nGS, m_nLockAP);

                if (int_n == 0)
                {
                    strMessage = "Success";
                    mif_closecom();
                }
                else
                {
                    strMessage = "错误代码" + int_n.ToString();
                    mif_closecom();
                }

                return strMessage;
            }
            else
            {
                return connectMessage;
            }
            
        }

        /// <summary>
        /// 释放锁
        /// DisposeDevice
        /// </summary>
        /// <param name="paramInfo">配置参数</param>
        /// <param name="cardData">卡片数据</param>
        public string DisposeDevice(Hashtable paramInfo, out string cardData)
        {
            // Refreshes the fields from the settings but releases nothing and calls no native
            // function.
            Assignment(paramInfo);
            cardData = null;
            return "Success";
        }

    }
}
