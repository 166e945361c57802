/*
 * Wraps a native card-encoder library so the program can initialize the device, issue, read and
 * cancel room lock cards. Each public operation first copies recognized entries from a Hashtable
 * into private fields through Assignment, then calls one native function and turns a zero result
 * into "Success" and any other result into an error-code message. InitDevice must succeed before
 * the card operations, since it initializes the library and opens the port. Fields persist between
 * calls, so a key left out of a later Hashtable keeps its earlier value.
 */
using System;
using System.Collections;
using System.Text;
using System.Runtime.InteropServices;

namespace LockType.Lockstar36
{
    /// <summary>
    /// Instance fields hold the settings shared by all operations; only some are read by the shown
    /// methods.
    /// </summary>
    public class Lockstar36
    {
        /// <summary>
        /// 锁接口措施
        /// </summary>
        private string _lockInterfaceCode;
        /// <summary>
        /// 锁方法
        /// </summary>
        private string _lockUnlock;
        /// <summary>
        /// 开卡数量
        /// </summary>
        private int? _lockCardNum;
        /// <summary>
        /// 楼号
        /// </summary>
        private string _lockBuild;
        /// <summary>
        /// 楼层
        /// </summary>
        private string _lockFloor;
        /// <summary>
        /// 房间号
        /// </summary>
        private string _lockNum;
        /// <summary>
        /// 端口
        /// </summary>
        private string _lockCom;
        /// <summary>
        /// 锁IP
        /// </summary>
        private string _lockInfo;
        /// <summary>
        /// 端口号
        /// </summary>
        private string _lockParam1;
        /// <summary>
        /// 厂商
        /// </summary>
        private string _lockParam2;
        /// <summary>
        /// 初始化路径
        /// </summary>
        private string _lockParam3;
        /// <summary>
        /// 卡有效期 单位：小时
        /// </summary>
        private string _lockParam4;
        /// <summary>
        /// 1：门禁卡 2：白卡 3：结账卡 4：模板卡 5：唯一房卡 6：转换卡 7：下载卡 8：上载卡 10：校时卡 11：取消房卡 12：管理卡 13：取消管理卡 14：重复开门卡 15：撤消重复开门卡 16：取消唯一卡 
        /// </summary>
        private string _lockParam5;
        /// <summary>
        /// 卡开始时间
        /// </summary>
        private DateTime _lockBeginTime;
        /// <summary>
        /// 卡截至时间
        /// </summary>
        private DateTime _lockEndTime;

        //开卡
        [DllImport(@"C:\jtelockdll\ICDLL.dll")]
        public static extern long IssueCard(string CDate, string CGuest, string COperator, int TLoss, string CBgnDate, string CEndDate);

        //清除发卡
        [DllImport(@"C:\jtelockdll\ICDLL.dll")]
        public static extern int CancelCard(string COperator);

        //读卡
        [DllImport(@"C:\jtelockdll\ICDLL.dll")]
        public static extern int ReadCard(StringBuilder CRoomno, StringBuilder CHolder, StringBuilder COperator, StringBuilder Check_in, StringBuilder Check_out, StringBuilder nCardNumber);

        //初始化接口程序
        [DllImport(@"C:\jtelockdll\ICDLL.dll")]
        public static extern bool init(int SoftType, string SoftPath);

        // 获取接口程序版本信息
        [DllImport(@"C:\jtelockdll\ICDLL.dll")]
        public static extern int GetDLLInfo(StringBuilder DLLINFO);

        //连接读卡机
        [DllImport(@"C:\jtelockdll\ICDLL.dll")]
        public static extern int OpenPort();

        //关闭连接
        [DllImport(@"C:\jtelockdll\ICDLL.dll")]
        public static extern int ClosePort();


        /// <summary>
        /// get参数
        /// </summary>
        /// <param name="paramInfo"></param>
        public void Assignment(Hashtable paramInfo)
        {
            // Keys are compared with object Equals against string literals, so only string keys
            // with exactly these case-sensitive names are stored, and any other key is silently
            // ignored.
            foreach (DictionaryEntry de in paramInfo)
            {
                if (de.Key.Equals("LockInterfaceCode"))
                {
                    // A null value for any string-typed key throws here, because ToString is
                    // called directly on the value.
                    _lockInterfaceCode = de.Value.ToString();
                }
                else if (de.Key.Equals("LockUnlock"))
                {
                    _lockUnlock = de.Value.ToString();
                }
                else if (de.Key.Equals("LockCardNum"))
                {
                    // A null value becomes 0; a numeric string such as "3" becomes 3, and
                    // non-numeric text throws FormatException.
                    _lockCardNum = Convert.ToInt32(de.Value ?? 0);
                }
                else if (de.Key.Equals("LockBuild"))
                {
                    _lockBuild = de.Value.ToString();
                }
                else if (de.Key.Equals("LockFloor"))
                {
                    _lockFloor = de.Value.ToString();
                }
                else if (de.Key.Equals("LockNum"))
                {
                    _lockNum = de.Value.ToString();
                }
                else if (de.Key.Equals("LockCom"))
                {
                    _lockCom = de.Value.ToString();
                }
                else if (de.Key.Equals("LockInfo"))
                {
                    _lockInfo = de.Value.ToString();
                }
                else if (de.Key.Equals("LockParam1"))
                {
                    _lockParam1 = de.Value.ToString();
                }
                else if (de.Key.Equals("LockParam2"))
                {
                    _lockParam2 = de.Value.ToString();
                }
                else if (de.Key.Equals("LockParam3"))
                {
                    _lockParam3 = de.Value.ToString();
                }
                else if (de.Key.Equals("LockParam4"))
                {
                    _lockParam4 = de.Value.ToString();
                }
                else if (de.Key.Equals("LockParam5"))
                {
                    _lockParam5 = de.Value.ToString();
                }
                else if (de.Key.Equals("LockBeginTime"))
                {
                    // Convert.ToDateTime turns null into DateTime.MinValue and parses strings with
                    // the current culture, throwing on text it cannot read.
                    _lockBeginTime = Convert.ToDateTime(de.Value);
                }
                else if (de.Key.Equals("LockEndTime"))
                {
                    _lockEndTime = Convert.ToDateTime(de.Value);
                }
            }
        }

        /// <summary>
        /// 引用dll之后调用初始化的方法，保证开锁、读锁停留在锁程序里不能退出
        /// </summary>
        /// <returns></returns>
        public string InitDevice(Hashtable paramInfo, out string cardData)
        {
            // Settings are applied before reading LockParam2 and LockParam3, so the values passed
            // in this call take effect.
            Assignment(paramInfo);
            cardData = null;
            // LockParam2 is passed as init's integer type argument; a null or missing value
            // converts to 0 and non-numeric text throws.
            int port = Convert.ToInt32(_lockParam2);
            string info = _lockParam3;
            // The port is opened only after init returns true, so a failed init never touches the
            // port.
            bool resultInit = init(port, info);

            if (resultInit)
            {
                int resultOpenPort = OpenPort();

                // The native call reports success with 0; any other value is reported as a failed
                // open.
                if (resultOpenPort == 0)
                {
                    return "Success";
                }
                else
                {
                    return "打开usb失败";
                }
            }
            else
            {
                return "初始化失败";
            }
        }

        /// <summary>
        /// 读锁卡
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <param name="cardData"></param>
        /// <returns></returns>
        public string ReadLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = null;

            int readCode;

            // Each buffer is given a capacity of 200 characters so the native ReadCard has room to
            // write its text into it.
            StringBuilder cRoomno = new StringBuilder(200);
            StringBuilder cHolder = new StringBuilder(200);
            StringBuilder cOperator = new StringBuilder(200);
            StringBuilder checkIn = new StringBuilder(200);
            StringBuilder checkOut = new StringBuilder(200);
            StringBuilder nCardNumber = new StringBuilder(200);

            // Only the room number reaches the caller through cardData; holder, operator,
            // check-in, check-out and card number are read but discarded.
            readCode = ReadCard(cRoomno, cHolder, cOperator, checkIn, checkOut, nCardNumber);
            if (readCode == 0)
            {
                cardData = cRoomno.ToString();
                return "Success";
            }
            else
            {
                // A nonzero code such as 3 is returned as the text "错误码：3", and cardData stays
                // null.
                return "错误码：" + readCode.ToString();
            }
        }

        /// <summary>
        /// 制锁卡
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <param name="cardData"></param>
        /// <returns></returns>
        public string MakeLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = null;

            int tLoss;
            string cDate;
            string cGuest;
            string cOperator;
            string cBgnDate;
            string cEndDate;
            // LockParam4, the validity in hours, is passed as the TLoss argument; null converts to
            // 0.
            tLoss = Convert.ToInt32(_lockParam4);
            // The room number field is what gets passed as the IssueCard CDate argument.
            cDate = _lockNum;
            // Holder and operator are fixed text rather than values taken from the Hashtable.
            cGuest = "持卡人";
            cOperator = "操作员";
            // Times are sent as ten digits: two-digit year, month, day, 24-hour hour and minute; a
            // time never assigned is DateTime.MinValue and formats as "0101010000".
            cBgnDate = _lockBeginTime.ToString("yyMMddHHmm");
            cEndDate = _lockEndTime.ToString("yyMMddHHmm");

            // IssueCard is declared with a long return, and only a result of exactly 0 counts as
            // success.
            long resultCode = IssueCard(cDate, cGuest, cOperator, tLoss, cBgnDate, cEndDate);

            if (resultCode == 0)
            {
                return "Success";
            }
            else
            {
                return "错误码：" + resultCode.ToString();
            }
        }

        /// <summary>
        /// Cancels the card on the encoder using a fixed operator text; Assignment still runs, so
        /// the settings are updated even though none of them is used here.
        /// </summary>
        public string ClearLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = null;

            string cOperator;
            cOperator = "操作员";

            // CancelCard returns 0 on success; any other code is passed back to the caller in the
            // error message.
            int resultCode = CancelCard(cOperator);
            if (resultCode == 0)
            {
                return "Success";
            }
            else
            {
                return "错误码：" + resultCode.ToString();
            }
        }
    }
}
