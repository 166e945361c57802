/*
 * Wraps the native card-reader library ICDLL.dll through P/Invoke and exposes card operations that
 * take a Hashtable and return either "Success" or a message string. Each public operation first
 * calls Assignment to copy the recognised keys into private fields and sets cardData to null. It
 * then makes one native call and turns a nonzero return code into text through ErrorString.
 * InitDevice has to run before the others because it calls init and then OpenPort, and
 * DisposeDevice calls ClosePort. The fields belong to the instance, so a key left out of a later
 * Hashtable keeps the value from an earlier call.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Collections;

namespace LockNameSpace
{
    /// <summary>
    /// One instance holds the settings from every Assignment call, so reusing an instance carries
    /// earlier values into later operations.
    /// </summary>
    public class LockInterfaceInvoke
    {


        #region 变量
        private string _lockInterfaceCode;
        private string _lockUnlock;
        /// <summary>
        /// Stays null until a LockCardNum key arrives; MakeLockCard treats null and zero alike.
        /// </summary>
        private int? _lockCardNum;
        private string _lockBuild;
        private string _lockFloor;
        private string _lockNum;
        private string _lockCom;
        private string _lockInfo;
        private string _lockParam1;
        /// <summary>
        /// InitDevice parses this as the integer soft-type argument for init.
        /// </summary>
        private string _lockParam2;
        /// <summary>
        /// InitDevice passes this as the path argument for init.
        /// </summary>
        private string _lockParam3;
        private string _lockParam4;
        private string _lockParam5;
        private DateTime _lockBeginTime;
        /// <summary>
        /// MakeLockCard formats this as the card end time, while the start time comes from the
        /// current clock.
        /// </summary>
        private DateTime _lockEndTime;
        #endregion

        #region 通用方法
        /// <summary>
        /// 读卡   
        /// </summary>
        /// <param name="CRoom_no">读取门牌号</param>
        /// <param name="cOwner">持卡人</param>
        /// <param name="cOperator"></param>
        /// <param name="cardbgndate">开始时间</param>
        /// <param name="cardenddate">结束时间</param>
        /// <param name="cNum"></param>
        /// <returns></returns>
        [DllImport("ICDLL.dll")]
        public static extern int ReadCard(StringBuilder CRoom_no, StringBuilder cOwner, StringBuilder cOperator, StringBuilder cardbgndate, StringBuilder cardenddate, StringBuilder cNum);
        /// <summary>
        /// 开锁
        /// </summary>
        /// <param name="CDate"></param>
        /// <param name="CGuest"></param>
        /// <param name="COperator"></param>
        /// <param name="TLoss"></param>
        /// <param name="CBgnDate"></param>
        /// <param name="CEndDate"></param>
        /// <returns></returns>
        [DllImport("ICDLL.dll")]
        public static extern int IssueCard(string CDate, string CGuest, string COperator, int TLoss, string CBgnDate, string CEndDate);
        /// <summary>
        /// 清卡
        /// </summary>
        /// <param name="coperator"></param>
        /// <returns></returns>
        [DllImport("ICDLL.dll")]
        public static extern int CancelCard(string coperator);
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="SoftType"></param>
        /// <param name="SoftPath"></param>
        /// <returns></returns>
        [DllImport("ICDLL.dll")]
        public static extern bool init(int SoftType, string SoftPath);
        /// <summary>
        /// 获取DLL信息
        /// </summary>
        /// <param name="DLLINFO"></param>
        /// <returns></returns>
        [DllImport("ICDLL.dll")]
        public static extern int GetDLLInfo(StringBuilder DLLINFO);
        /// <summary>
        /// 打开端口
        /// </summary>
        /// <returns></returns>
        [DllImport("ICDLL.dll")]
        public static extern int OpenPort();
        /// <summary>
        /// 关闭端口
        /// </summary>
        /// <returns></returns>
        [DllImport("ICDLL.dll")]
        public static extern int ClosePort();
        /// <summary>
        /// 蜂鸣
        /// </summary>
        [DllImport("ICDLL.dll")]
        public static extern void _beep();


        #endregion

        #region 表变量赋值
        /// <summary>
        /// 表变量赋值
        /// </summary>
        /// <param name="paramInfo"></param>
        public void Assignment(Hashtable paramInfo)
        {
            //赋值
            foreach (DictionaryEntry Item in paramInfo)
            {
                // Item.Key is an object, so this is string equality only when the key is a string
                // with exactly this case; keys that are not recognised are skipped.
                if (Item.Key.Equals("LockInterfaceCode"))//锁接口代码
                {
                    // ToString on a null value throws NullReferenceException, and the same holds
                    // for every plain string key below.
                    this._lockInterfaceCode = Item.Value.ToString();
                }
                else if (Item.Key.Equals("LockUnlock"))//操作（1:写，-1:清，0：读
                {
                    this._lockUnlock = Item.Value.ToString();
                }
                else if (Item.Key.Equals("LockCardNum"))//锁卡数量
                {
                    // A null value becomes 0 through the ?? operator, a numeric string such as "3"
                    // is parsed, and text that is not numeric throws FormatException.
                    this._lockCardNum = Convert.ToInt32(Item.Value ?? 0);
                }
                else if (Item.Key.Equals("LockBuild"))//楼
                {
                    this._lockBuild = Item.Value.ToString();
                }
                else if (Item.Key.Equals("LockFloor"))//层
                {
                    this._lockFloor = Item.Value.ToString();
                }
                else if (Item.Key.Equals("LockNum"))//房号
                {
                    this._lockNum = Item.Value.ToString();
                }
                else if (Item.Key.Equals("LockCom"))//端口
                {
                    this._lockCom = Item.Value.ToString();
                }
                else if (Item.Key.Equals("LockInfo"))//卡扇
                {
                    this._lockInfo = Item.Value.ToString();
                }
                else if (Item.Key.Equals("LockParam1"))
                {
                    this._lockParam1 = Item.Value.ToString();
                }
                else if (Item.Key.Equals("LockParam2"))
                {
                    this._lockParam2 = Item.Value.ToString();
                }
                else if (Item.Key.Equals("LockParam3"))
                {
                    this._lockParam3 = Item.Value.ToString();
                }
                else if (Item.Key.Equals("LockParam4"))
                {
                    this._lockParam4 = Item.Value.ToString();
                }
                else if (Item.Key.Equals("LockParam5"))
                {
                    this._lockParam5 = Item.Value.ToString();
                }
                else if (Item.Key.Equals("LockBeginTime"))//开始时间
                {
                    // Convert.ToDateTime returns DateTime.MinValue for null and parses strings
                    // using the current culture.
                    this._lockBeginTime = Convert.ToDateTime(Item.Value);
                }
                else if (Item.Key.Equals("LockEndTime"))//结束时间
                {
                    this._lockEndTime = Convert.ToDateTime(Item.Value);
                }
            }
        }
        #endregion

        #region 接口
        /// <summary>
        /// 初始化设备
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <param name="cardData"></param>
        /// <returns></returns>
        public string InitDevice(Hashtable paramInfo, out string cardData)
        {
            // Assignment must come first so that _lockParam2 and _lockParam3 hold this call's
            // values before init reads them.
            Assignment(paramInfo);//赋值
            cardData = null;
            string CPath = _lockParam3;
            // int.Parse throws if LockParam2 was never supplied or is not numeric.
            int sType = int.Parse(_lockParam2);
            bool re = init(sType, CPath);
            if (re)
            {
                // The return value of OpenPort is not examined, so "Success" depends only on init
                // returning true.
                OpenPort();//打开读写器
                return "Success";
            }
            else
            {
                // The message means that initialisation failed.
                return "初始化失败";
            }
        }
        /// <summary>
        /// 读卡
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <param name="cardData"></param>
        /// <returns></returns>
        public string ReadLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);//赋值
            cardData = null;
            // These are 100-character buffers that ReadCard fills; only the room number buffer is
            // passed back through cardData.
            StringBuilder CRoom_no = new StringBuilder(100);
            StringBuilder cOwner = new StringBuilder(100);
            StringBuilder cOperator = new StringBuilder(100);
            StringBuilder cardbgndate = new StringBuilder(100);
            StringBuilder cardenddate = new StringBuilder(100);
            StringBuilder cNum = new StringBuilder(100);
            //刷卡读取
            int catch_no = ReadCard(CRoom_no, cOwner, cOperator, cardbgndate, cardenddate, cNum);
            // Zero means the read succeeded, and any other code is prefixed with "提示:" and
            // translated by ErrorString.
            if (catch_no == 0)
            {
                cardData = CRoom_no.ToString();
                return "Success";
            }
            else
                return "提示:" + ErrorString(catch_no);
        }

        /// <summary>
        /// 写卡
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <param name="cardData"></param>
        /// <returns></returns>
        public string MakeLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);//赋值
            cardData = null;
            // The room number from LockNum is sent as IssueCard's first argument.
            string cdate = _lockNum;//房间号
            // The guest and operator names are fixed text rather than values from the Hashtable.
            string cguest = "持卡人";
            string coperator = "操作员";
            int tloss;
            string cbgndate;
            string cenddate;
            // tloss is 1 when LockCardNum is missing or 0 and is 0 otherwise; for example,
            // LockCardNum 2 gives tloss 0.
            if (_lockCardNum == null || _lockCardNum == 0)
            {
                tloss = 1;
            }
            else
            {
                tloss = 0;
            }
            // The "yyMMddHHmm" format gives ten digits: a two-digit year, month, day, 24-hour hour
            // and minute.
            cbgndate = System.DateTime.Now.ToString("yyMMddHHmm");//获得开始时间
            // If LockEndTime was never supplied, this formats DateTime.MinValue.
            cenddate = _lockEndTime.ToString("yyMMddHHmm");//结束时间

            int catch_no = IssueCard(cdate, cguest, coperator, tloss, cbgndate, cenddate);
            if (catch_no == 0)
            {
                // On success cardData echoes the room number that was written.
                cardData = cdate.ToString();
                return "Success";
            }
            else
                return "提示:" + ErrorString(catch_no);
        }
        /// <summary>
        /// 清卡
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <param name="cardData"></param>
        /// <returns></returns>
        public string ClearLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);//赋值
            cardData = null;
            string coperator = "操作员";
            // CancelCard receives only the fixed operator name; no room or card data from the
            // Hashtable is used.
            int catch_no = CancelCard(coperator);
            if (catch_no == 0)
                return "Success";
            else
                return "提示:" + ErrorString(catch_no);
        }
        /// <summary>
        /// 关闭设备
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <param name="cardData"></param>
        /// <returns></returns>
        public string DisposeDevice(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);//赋值
            cardData = null;
            // The ClosePort result is not checked, so this method returns "Success" in every case
            // that does not throw.
            ClosePort();//关闭设备
            return "Success";
        }


        /// <summary>
        /// 返回错误信息
        /// </summary>
        /// <param name="strno"></param>
        /// <returns></returns>
        public string ErrorString(int strno)
        {
            string str;
            // Maps native return codes to Chinese messages. For example, 4 gives the serial
            // communication error text, and codes without a case, such as 5, 6 or 8, fall through
            // to the generic "other error" text.
            switch (strno)
            {
                case 1:
                    // The message means that no card is present.
                    str = "无卡";
                    break;
                case 2:
                    str = "非法卡";
                    break;
                case 3:
                    str = "授权错误";
                    break;
                case 4:
                    // The message means a serial-port communication error.
                    str = "串口通信错误";
                    break;
                case 7:
                    // The message means the card is new.
                    str = "新卡";
                    break;
                case 9:
                    str = "非客人卡";
                    break;
                case 10:
                    str = "调用错误";
                    break;
                case 11:
                    // The message means the room number does not exist.
                    str = "房号不存在";
                    break;
                case 15:
                    // The message means a database connection error.
                    str = "数据库连接错误";
                    break;
                case 85:
                    str = "系统日前错误";
                    break;
                case 86:
                    str = "未计算升迁号";
                    break;
                case 87:
                    // The message means the system has expired.
                    str = "系统过期";
                    break;
                case 89:
                    str = "升迁号被破坏";
                    break;
                default:
                    str = "其他错误";
                    break;
            }
            return str;
        }
        #endregion
    }
}
