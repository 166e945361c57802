/*
 * Drives a guest-card encoder through a native library: each public operation loads its settings
 * from a Hashtable into private fields, opens the serial port, makes one read, write or clear
 * call, closes the port and turns the native status code into text. The fields are shared state
 * between Assignment and the card methods. Keys missing from a later Hashtable keep the values
 * from an earlier call on the same instance. Every public operation returns "Success" on a zero
 * status, otherwise a message from ShowErr.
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
        /// 门锁类型
        /// </summary>
        private string _lockInterfaceCode;
        /// <summary>
        /// 开锁
        /// </summary>
        private string _lockUnlock;
        /// <summary>
        /// 卡张数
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
        /// 房号
        /// </summary>
        private string _lockNum;
        /// <summary>
        /// 串口号
        /// </summary>
        private string _lockCom;
        /// <summary>
        /// Loaded by Assignment but not read by any method here.
        /// </summary>
        private string _lockInfo;
        /// <summary>
        /// Serial port number as text; each card method converts it with Convert.ToInt32, so a null
        /// value gives port 0 and non-numeric text throws FormatException.
        /// </summary>
        private string _lockParam1;
        /// <summary>
        /// 参数二：配置为是否严格配卡码
        /// </summary>
        private string _lockParam2;
        private string _lockParam3;
        private string _lockParam4;
        private string _lockParam5;
        /// <summary>
        /// 起始时间
        /// </summary>
        private DateTime _lockBeginTime;
        /// <summary>
        /// 截至时间
        /// </summary>
        private DateTime _lockEndTime;

        #region Dll

        /// <summary>
        /// The native functions return 0 on success and a nonzero status otherwise, which ShowErr
        /// maps to text.
        /// </summary>
        [DllImport("JKXYLOCK.dll")]
        private static extern int JK_XYCloseCom();

        [DllImport("JKXYLOCK.dll")]
        private static extern int JK_XYOpenCom(int p_nPort);

        [DllImport("JKXYLOCK.dll")]
        private static extern int JK_XYScanReaderPort(ref int p_nComPort, ref int p_nReaderID);

        [DllImport("JKXYLOCK.dll")]
        private static extern int JK_XYReadGuestCard(StringBuilder p_csRoomNo, StringBuilder p_csStartTime, ref int p_nTimeUnit, ref int p_nTimelength, ref int p_nStopFlag, StringBuilder p_csCardNo);

        [DllImport("JKXYLOCK.dll")]
        private static extern int JK_XYClearGuestCard();

        [DllImport("JKXYLOCK.dll")]
        private static extern int JK_XYWriteGuestCard(string roomno, string starttime, int TimeUnit, int TimeLength, int StopFlag, StringBuilder CardNo);

        #endregion

        /// <summary>
        /// Hashtable的参数装载到门锁格式中
        /// </summary>
        /// <param name="paramInfo"></param>
        public void Assignment(Hashtable paramInfo)
        {
            // Copies known keys into the fields. Keys are matched by exact, case-sensitive string
            // equality, so non-string or unknown keys are skipped. Only LockCardNum turns a null
            // value into 0; the other string keys call ToString on the value, so a null value
            // throws.
            foreach (DictionaryEntry entry in paramInfo)
            {
                if (entry.Key.Equals("LockInterfaceCode"))
                {
                    this._lockInterfaceCode = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockUnlock"))
                {
                    this._lockUnlock = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockCardNum"))
                {
                    this._lockCardNum = Convert.ToInt32(entry.Value ?? 0);
                }
                else if (entry.Key.Equals("LockBuild"))
                {
                    this._lockBuild = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockFloor"))
                {
                    this._lockFloor = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockNum"))
                {
                    this._lockNum = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockCom"))
                {
                    this._lockCom = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockInfo"))
                {
                    this._lockInfo = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockParam1"))
                {
                    this._lockParam1 = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockParam2"))
                {
                    this._lockParam2 = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockParam3"))
                {
                    this._lockParam3 = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockParam4"))
                {
                    this._lockParam4 = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockParam5"))
                {
                    this._lockParam5 = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockBeginTime"))
                {
                    // Convert.ToDateTime parses strings with the current culture and gives
                    // DateTime.MinValue for null.
                    this._lockBeginTime = Convert.ToDateTime(entry.Value);
                }
                else if (entry.Key.Equals("LockEndTime"))
                {
                    this._lockEndTime = Convert.ToDateTime(entry.Value);
                }
            }
        }

        /// <summary>
        /// Maps a native status code to a message: 0 gives "Success", which callers pass on as
        /// their result; 20 to 39 give fixed Chinese texts; any other code gives a prefixed message
        /// with the number, e.g. 99 gives "錯誤代碼：99".
        /// </summary>
        public string ShowErr(int ret)
        {
            string ret1 = null;
            switch (ret)
            {
                case 0:
                    ret1 = "Success";
                    break;
                case 20:
                    ret1 = "没有找到读卡机";
                    break;
                case 21:
                    ret1 = "读卡机型号不对";
                    break;
                case 22:
                    ret1 = "没有找到可用的卡片";
                    break;
                case 23:
                    ret1 = "比对卡片密码错误";
                    break;
                case 24:
                    ret1 = "读卡失败";
                    break;
                case 25:
                    ret1 = "写卡失败";
                    break;
                case 26:
                    ret1 = "卡机错误";
                    break;
                case 27:
                    ret1 = "门锁接口授权错误";
                    break;
                case 28:
                    ret1 = "门锁接口授权失败";
                    break;
                case 29:
                    ret1 = "卡片数据错误";
                    break;
                case 30:
                    ret1 = "这张卡不是客人开门卡";
                    break;
                case 31:
                    ret1 = "这张卡是新的用户卡";
                    break;
                case 32:
                    ret1 = "这张卡是已退房的卡";
                    break;
                case 33:
                    ret1 = "这张卡是已注销的卡";
                    break;
                case 34:
                    ret1 = "房号编码格式有错误";
                    break;
                case 35:
                    ret1 = "传入的日期时间格式错误";
                    break;
                case 36:
                    ret1 = "内存空间错误";
                    break;
                case 37:
                    ret1 = "这张卡不是客人卡";
                    break;
                case 38:
                    ret1 = "时间单位错误";
                    break;
                case 39:
                    ret1 = "时间长度错误";
                    break;
                default:
                    ret1 = "錯誤代碼：" + ret.ToString();
                    break;
            }
            return ret1;
        }

        /// <summary>
        /// 初始化设备
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <param name="cardData">传出写卡对象</param>
        public string InitDevice(Hashtable paramInfo, out string cardData)
        {
            // Only loads the parameters; no native call is made here, so the port is opened later
            // by each card operation.
            Assignment(paramInfo);
            cardData = null;
            int commPort = Convert.ToInt32(this._lockParam1);//端口ID
            return "Success";
        }

        /// <summary>
        /// 读卡
        /// </summary>
        /// <param name="paramInfo">参数列表</param>
        /// <param name="cardData">读得的cardData</param>
        /// <returns>返回操作结果：Success，ErrMessage1，...</returns>  
        public string ReadLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = "";
            StringBuilder roomnumber;
            StringBuilder startime;
            int p_nTimeUnit = 0;
            int p_nTimeLen = 0;
            int stopflag = 0;
            StringBuilder cardnumber;
            // The filler text sets each buffer's length and capacity before the native call writes
            // into it: 12, 8 and 10 characters for room number, start time and card number.
            roomnumber = new StringBuilder("FFFFFFFFFFFF");
            startime = new StringBuilder("FFFFFFFF");
            cardnumber = new StringBuilder("FFFFFFFFFF");
            // Same port conversion as the other methods; a bad value throws before the port is
            // opened.
            int commPort = Convert.ToInt32(this._lockParam1);//端口ID

            int status;
            //初始化接口
            status = LockNameSpace.LockInterfaceInvoke.JK_XYOpenCom(commPort);
            // If the port fails to open, its status is returned directly and no close call is
            // made.
            if (status == 0)
            {
                int result = 0;
                result = LockInterfaceInvoke.JK_XYReadGuestCard(roomnumber, startime, ref p_nTimeUnit, ref p_nTimeLen, ref stopflag, cardnumber);
                if (result == 0)
                {
                    // Only the room number is passed back; start time, time unit, length, stop
                    // flag and card number are read but discarded.
                    cardData = roomnumber.ToString();
                }
                // The port is closed whether or not the read succeeded, so the next operation can
                // reopen it.
                LockInterfaceInvoke.JK_XYCloseCom();
                return ShowErr(result);
            }
            else
            {
                return ShowErr(status);
            }
        }

        /// <summary>
        /// 写卡
        /// </summary>
        /// <param name="paramInfo">参数列表</param>
        /// <param name="cardData">传出写卡对象</param>
        /// <returns>返回操作结果：Success，ErrMessage1，...</returns>
        public string MakeLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = "";
            // The room number is taken as given, with no formatting or check; a bad format is
            // reported by the native call.
            string lo_csRoomNo = this._lockNum; //必须和门锁的房间号相同
            string lo_csStartTime = this._lockBeginTime.ToString("yyMMddHH");
            // Stop flag comes from LockParam2; a null value becomes 0, and non-numeric text throws
            // before the port is opened.
            int stopflag = Convert.ToInt32(_lockParam2); //配置了 不匹配卡密码
            int timelength, timeunit;
            int commPort = Convert.ToInt32(this._lockParam1);//端口ID
            StringBuilder cardnumber = new StringBuilder();
            DateTime nowtime = DateTime.Now;
            // The card's start time written to the card is the current hour in yyMMddHH form, not
            // LockBeginTime.
            string n_starttime = nowtime.ToString("yyMMddHH");
            // Current time cut down to the whole hour; the hour-based length counts from here so a
            // partly used hour is included.
            DateTime hourStart = new DateTime(nowtime.Year, nowtime.Month, nowtime.Day, nowtime.Hour, 0, 0);
            //初始化接口
            int NRet = LockNameSpace.LockInterfaceInvoke.JK_XYOpenCom(commPort);
            if (NRet == 0)
            {
                int result = 0;
                //计算离开时间长度
                if ((_lockEndTime - hourStart).TotalHours <= 63)
                {
                    timeunit = 0;
                    timelength = (int)Math.Ceiling((_lockEndTime - hourStart).TotalHours);
                }
                else if ((_lockEndTime - nowtime).TotalDays <= 63)
                {
                    timeunit = 1;
                    timelength = (int)(_lockEndTime.Date - nowtime.Date).TotalDays;
                }
                else if ((_lockEndTime - nowtime).TotalDays <= 450)
                {
                    timeunit = 2;
                    timelength = (int)Math.Ceiling((_lockEndTime.Date - nowtime.Date).TotalDays / 30);
                }
                else
                {
                    // Example: an end date 500 days away gives unit 3 and length Ceiling(500 /
                    // 365) = 2.
                    timeunit = 3;
                    timelength = (int)Math.Ceiling((_lockEndTime.Date - nowtime.Date).TotalDays / 365);
                }

                // The card number buffer is created empty, and its contents are not passed back;
                // cardData stays empty.
                result = LockInterfaceInvoke.JK_XYWriteGuestCard(lo_csRoomNo, n_starttime, timeunit, timelength, stopflag, cardnumber);
                // Closed after the write whatever its result, but only on the path where the port
                // was opened.
                LockInterfaceInvoke.JK_XYCloseCom();
                return ShowErr(result);
            }
            else
            {
                return ShowErr(NRet);
            }
        }

        /// <summary>
        ///  清卡
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <returns></returns>
        public string ClearLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = "";
            int commPort = Convert.ToInt32(this._lockParam1);//端口ID
            //初始化接口
            int Nret = LockNameSpace.LockInterfaceInvoke.JK_XYOpenCom(commPort);
            if (Nret == 0)
            {
                int result;
                // Clears the card on the reader; the result is reported as text, and cardData
                // stays empty.
                result = LockInterfaceInvoke.JK_XYClearGuestCard();
                LockInterfaceInvoke.JK_XYCloseCom();
                return ShowErr(result);
            }
            else
            {
                return ShowErr(Nret);
            }
        }

        /// <summary>
        /// 注销设备
        /// </summary>
        /// <param name="paramInfo">参数列表</param>
        /// <param name="cardData">输出参数</param>
        /// <returns></returns>
        public string DisposeDevice(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = null;
            // Closes the port directly and reports its status; the card methods already close the
            // port after each of their own calls.
            int Nret = LockNameSpace.LockInterfaceInvoke.JK_XYCloseCom();
            return ShowErr(Nret);
        }
    }
}
