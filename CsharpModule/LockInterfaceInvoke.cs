/*
 * Loads call parameters into private fields and drives three native functions from bwusbapi.dll
 * that write, read and cancel a card through a USB device. Every public operation first passes its
 * Hashtable to Assignment, and the fields it sets stay on the instance for later calls. Those
 * fields are then used to build a byte buffer or choose a card type. The integer status from the
 * native call is turned into a string by ShowWrInfo, where "Success" marks success and any other
 * value is a Chinese error message. InitDevice and DisposeDevice only load the parameters and make
 * no device call.
 */
using System.Collections;              
using System;                          
using System.Runtime.InteropServices;  

namespace LockNameSpace
{
    /// <summary>
    /// 调用锁接口类【必须跟同步客户端放在同一目录下】
    /// </summary>
    public class LockInterfaceInvoke
    {
        //锁接口代码
        private string _lockInterfaceCode;

        ///<summary>
        /// 方法签名
        ///</summary>
        private string _lockUnlock;

        ///<summary>
        /// 卡号
        ///</summary>
        private int? _lockCardNum;

        //建筑 === 楼宇代码===
        private string _lockBuild;

        ///<summary>
        /// 楼层
        ///</summary>
        private string _lockFloor;

        ///<summary>
        /// 编号
        ///</summary>
        private string _lockNum;

        ///<summary>
        /// 部门代码
        ///</summary>
        private string _lockCom;

        ///<summary>
        /// 产权单位信息
        ///</summary>
        private string _lockInfo;

        ///<summary>
        /// 参数1 === USB序号 ===
        ///</summary>
        private string _lockParam1;

        ///<summary>
        /// 参数2
        ///</summary>
        private string _lockParam2;

        ///<summary>
        /// 参数3
        ///</summary>
        private string _lockParam3;

        ///<summary>
        /// 参数4
        ///</summary>
        private string _lockParam4;

        ///<summary>
        /// 参数5
        ///</summary>
        private string _lockParam5;

        ///<summary>
        /// 开始时间
        ///</summary>
        private DateTime _lockBeginTime;

        ///<summary>
        /// 结束时间
        ///</summary>
        private DateTime _lockEndTime;

        ///<summary>
        /// 写柜锁卡
        ///</summary>
        [DllImport("bwusbapi.dll", EntryPoint = "st_wrkeycard", CharSet = CharSet.Auto)]
        public static extern int st_wrkeycard(int cardType, byte[] Buff);
        ///<summary>
        /// 读柜锁卡信息
        ///</summary>
        [DllImport("bwusbapi.dll", EntryPoint = "st_rdkeycard", CharSet = CharSet.Auto)]
        public static extern int st_rdkeycard(int cardType, byte[] Buff);

        ///<summary>
        /// 注销锁卡
        ///</summary>
        [DllImport("bwusbapi.dll", EntryPoint = "st_cancelkey", CharSet = CharSet.Auto)]
        public static extern int st_cancelkey(int cardType, int cAddress);

        /// <summary>
        /// 赋值参数
        /// </summary>
        /// <param name="paramInfo"></param>
        public void Assignment(Hashtable paramInfo)
        {
            // Each entry is matched against fixed key names, and unknown keys are ignored. Only
            // matched fields are written, so a field keeps whatever an earlier call stored when
            // its key is absent from this table. Keys are compared with object.Equals, so only
            // string keys with exactly matching case are recognised.
            foreach (DictionaryEntry entry in paramInfo)
            {
                //锁接口代码
                if (entry.Key.Equals("LockInterfaceCode"))
                {
                    // A null value throws NullReferenceException from ToString. The same holds for
                    // every string field assigned below.
                    this._lockInterfaceCode = entry.Value.ToString();
                }
                //方法名
                else if (entry.Key.Equals("LockUnlock"))
                {
                    this._lockUnlock = entry.Value.ToString();
                }
                //卡号
                else if (entry.Key.Equals("LockCardNum"))
                {
                    // A null value becomes 0, so the nullable field is set to 0 rather than left
                    // null. A non-numeric string throws FormatException.
                    this._lockCardNum = Convert.ToInt32(entry.Value ?? 0);
                }
                //楼宇
                else if (entry.Key.Equals("LockBuild"))
                {
                    this._lockBuild = entry.Value.ToString();
                }
                //楼层
                else if (entry.Key.Equals("LockFloor"))
                {
                    this._lockFloor = entry.Value.ToString();
                }
                //房号
                else if (entry.Key.Equals("LockNum"))
                {
                    this._lockNum = entry.Value.ToString();
                }
                //部门
                else if (entry.Key.Equals("LockCom"))
                {
                    this._lockCom = entry.Value.ToString();
                }
                //权属信息
                else if (entry.Key.Equals("LockInfo"))
                {
                    this._lockInfo = entry.Value.ToString();
                }
                //参数1 === USB序号 ===
                else if (entry.Key.Equals("LockParam1"))
                {
                    this._lockParam1 = entry.Value.ToString();
                }
                //参数2
                else if (entry.Key.Equals("LockParam2"))
                {
                    this._lockParam2 = entry.Value.ToString();
                }
                //参数3
                else if (entry.Key.Equals("LockParam3"))
                {
                    this._lockParam3 = entry.Value.ToString();
                }
                //参数4
                else if (entry.Key.Equals("LockParam4"))
                {
                    this._lockParam4 = entry.Value.ToString();
                }
                //参数5
                else if (entry.Key.Equals("LockParam5"))
                {
                    this._lockParam5 = entry.Value.ToString();
                }
                //起始时间
                else if (entry.Key.Equals("LockBeginTime"))
                {
                    // Convert.ToDateTime returns DateTime.MinValue for null and throws
                    // FormatException for a string it cannot parse.
                    this._lockBeginTime = Convert.ToDateTime(entry.Value);
                }
                //结束时间
                else if (entry.Key.Equals("LockEndTime"))
                {
                    this._lockEndTime = Convert.ToDateTime(entry.Value);
                }
            }
        }

        ///<summary>
        /// 初始化时
        ///</summary>
        public string InitDevice(Hashtable paramInfo, out string cardData)
        {
            // Makes no device call. It only loads the parameters and always reports "Success".
            cardData = null;
            Assignment(paramInfo);
            return "Success";
        }

        ///<summary>
        /// 操作业发卡 === 做柜锁卡 ===
        ///</summary>
        ///<param name="paramInfo">入参</param>
        ///<param name="cardData">返回卡序列号</param>
        public string MakeLockCard(Hashtable paramInfo, out string cardData)
        {
            // Parameters must be loaded before anything else, because every value below is read
            // from the fields rather than from paramInfo.
            Assignment(paramInfo);
            //清空数据
            cardData = null;
            //做卡数组
            byte[] Buff = new byte[50];
            //卡类型
            int cardType = Convert.ToInt32(this._lockParam2);

            //北京^DEAA~19-07-01~用户~卡号
            string _REGION = this._lockParam3;
            // The payload is a plain concatenation with no separators: param3, param4, the LockNum
            // field, both validity times as 12-character yyyyMMddHHmm strings, the 6-digit stamp
            // and a fixed run of '0' characters. The length of each field therefore decides where
            // every later part lands in the buffer.
            string _REGIONMANAGER = this._lockParam4;
            //卡号
            string _LOCKNUM = this._lockNum;
            //卡有效期开始时间
            string _startTime = this._lockBeginTime.ToString("yyyyMMddHHmm");
            //卡有效期结束时间
            string _endTime = this._lockEndTime.ToString("yyyyMMddHHmm");
            //时间戳 => 唯一性
            string nowTime = DateTime.Now.ToString("ddmmss");
            // The format "ddmmss" gives day, minute and second. For example, day 05 at minute 07
            // and second 09 gives "050709", then 50709 + 100000 = 150709. The day is at least 01,
            // so the sum lies between 110000 and 415959. The stamp is therefore always six digits,
            // even after ToInt32 drops a leading zero.
            string zi = Convert.ToInt32(nowTime) + 100000 + "";

            //1、做卡数据【是有关联关系的数据才可以做柜锁卡】
            string str = _REGION + _REGIONMANAGER + _LOCKNUM + _startTime + _endTime + zi + "0000000000000000000000000000000000000000000";

            //2、字符串编码，得到数组
            Buff = System.Text.Encoding.GetEncoding("gb2312").GetBytes(str);
            // The GB2312 bytes are passed as they are, so the buffer length follows the string.
            // ASCII characters take one byte each. Status 0 maps to "Success", and cardData stays
            // null on every path.
            int i = st_wrkeycard(cardType, Buff);
            return ShowWrInfo(i);
        }

        ///<summary>
        /// 读锁卡信息
        ///</summary>
        ///<param name="paramInfo">入参</param>
        ///<param name="cardData">返回卡序列号</param>
        public string ReadLockCard(Hashtable paramInfo, out string cardData)
        {
            //清空数据
            Assignment(paramInfo);
            // cardData is an empty string, not null, when the read fails.
            cardData = "";

            // A missing or null LockParam2 gives card type 0. A non-numeric one throws before any
            // device call is made.
            int cardType = Convert.ToInt32(this._lockParam2);
            byte[] Buff = new byte[50];
            string lockData = "";
            string str = "111111110000000000000000000000000000000000000000000";
            // The fixed template is encoded and handed to st_rdkeycard, which fills the same array
            // in place. Its contents are parsed only when the call returns 0.
            Buff = System.Text.Encoding.GetEncoding("gb2312").GetBytes(str);
            int r = st_rdkeycard(cardType, Buff);
            if (r == 0)
            {
                // Only the first 41 bytes are read. The encoded template must be at least that
                // long, or Buff[i] throws IndexOutOfRangeException.
                for (int i = 0; i < 41; i++)
                {
                    // Each byte becomes one char directly, so no GB2312 multi-byte decoding
                    // happens here. A byte above 127 turns into a single char with the same code
                    // value.
                    lockData += Convert.ToChar(Buff[i]);
                }

                // Takes 14 characters starting at index 9, which covers byte positions 9 through
                // 22 of the buffer the device returned.
                cardData = lockData.Substring(9, 14);
                return "Success";
            }
            else
            {
                // Any nonzero status is turned into its message, and cardData stays empty.
                return ShowWrInfo(r);
            }
        }

        ///<summary>
        /// 清卡
        ///</summary>
        ///<param name="paramInfo">入参</param>
        ///<param name="cardData">返回卡序列号</param>
        public string ClearLockCard(Hashtable paramInfo, out string cardData)
        {
            //清空数据
            cardData = null;
            // As in the other operations, the fields are reloaded from paramInfo first, so
            // LockParam2 must be present here or left over from an earlier call.
            Assignment(paramInfo);
            cardData = null;
            int cardType = Convert.ToInt32(this._lockParam2);
            // The second argument is the constant 15; only the card type comes from the
            // parameters. The status is mapped in the same way as for writing.
            int i = st_cancelkey(cardType, 15);
            return ShowWrInfo(i);
        }

        ///<summary>
        /// 释放设备时
        ///</summary>
        public string DisposeDevice(Hashtable paramInfo, out string cardData)
        {
            //无操作
            Assignment(paramInfo);
            // Like InitDevice, it makes no native call. It only loads the parameters and returns
            // "Success".
            cardData = null;
            return "Success";
        }

        /// <summary>
        /// Maps a native status code to the text returned to callers. Only 0 yields "Success", the
        /// same string the methods without a device call return, so callers can test for that one
        /// value. Codes not listed, such as 15 or 236, fall to the default message. Some conditions
        /// appear under two codes, for example no card as both 3 and 255, and a password error as
        /// both 8 and 247.
        /// </summary>
        public string ShowWrInfo(int Bak)
        {
            string sReturn = "";
            switch (Bak)
            {
                #region a
                // 0 is the only code treated as success; every other case, listed or not, produces
                // a message beginning with "操作状态".
                case 0:
                    sReturn = "Success";
                    break;
                case 1:
                    sReturn = "操作状态：失败.";
                    break;
                case 2:
                    sReturn = "操作状态：卡类型错误.";
                    break;
                case 3:
                    sReturn = "操作状态：无卡.";
                    break;
                case 4:
                    sReturn = "操作状态：通讯错误 .";
                    break;
                case 5:
                    sReturn = "操作状态：地址错 .";
                    break;
                case 6:
                    sReturn = "操作状态：长度错误.";
                    break;
                case 7:
                    sReturn = "操作状态：数据错误(如以ASCII码方式写入时字符.";
                    break;
                case 8:
                    sReturn = "操作状态：密码错.";
                    break;
                case 9:
                    sReturn = "操作状态：本接口不支持本卡类型.";
                    break;
                case 10:
                    sReturn = "操作状态：数据校验错.";
                    break;
                case 11:
                    sReturn = "操作状态：非本系统卡片.";
                    break;
                case 12:
                    sReturn = "操作状态：无法获得USB设备参数，需安装设备及驱动.";
                    break;
                case 13:
                    sReturn = "操作状态：无法获得USB设备路径参数.";
                    break;
                case 14:
                    sReturn = "操作状态：打开USB设备错误.";
                    break;
                case 40:
                    sReturn = "操作状态：非注销卡,无法写柜锁卡.";
                    break;
                case 41:
                    sReturn = "操作状态：注销卡.";
                    break;
                case 51:
                    sReturn = "操作状态：非空白卡";
                    break;
                case 52:
                    sReturn = "操作状态：空白卡";
                    break;
                case 255:
                    sReturn = "操作状态：无卡!";
                    break;
                case 254:
                    sReturn = "操作状态：CRC校验错!";
                    break;
                case 253:
                    sReturn = "操作状态：值溢出!";
                    break;
                case 252:
                    sReturn = "操作状态：验证密码失败!";
                    break;
                case 251:
                    sReturn = "操作状态：奇偶校验错!";
                    break;
                case 250:
                    sReturn = "操作状态：通信出错!";
                    break;
                case 248:
                    sReturn = "操作状态：错误的序列号!";
                    break;
                case 247:
                    sReturn = "操作状态：密码错误!";
                    break;
                case 246:
                    sReturn = "操作状态：未验证密码!";
                    break;
                case 245:
                    sReturn = "操作状态：接收的数据位错误!";
                    break;
                case 244:
                    sReturn = "操作状态：接收的数据字节错误 !";
                    break;
                case 242:
                    sReturn = "操作状态：Transfer错误!";
                    break;
                case 241:
                    sReturn = "操作状态：写失败!";
                    break;
                case 240:
                    sReturn = "操作状态：加值失败!";
                    break;
                case 239:
                    sReturn = "操作状态：减值失败!";
                    break;
                case 238:
                    sReturn = "操作状态：读失败!";
                    break;
                case 237:
                    sReturn = "操作状态：FIFO溢出!";
                    break;
                case 235:
                    sReturn = "操作状态：数据帧错误!";
                    break;
                case 232:
                    sReturn = "操作状态：通信失败!";
                    break;
                case 231:
                    sReturn = "操作状态：初始错误!";
                    break;
                case 230:
                    sReturn = "操作状态：接口错误!";
                    break;
                #endregion a
                // Catches every code not listed above, including negative values and gaps in the
                // ranges such as 243 or 249.
                default:
                    sReturn = "操作状态：其他错误!";
                    break;
            }

            // Never null or empty, because the switch assigns a string on every branch, including
            // the default.
            return sReturn;
        }
    }
}
