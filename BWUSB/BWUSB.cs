/*
 * Wraps a native USB card reader/writer library behind Hashtable-driven methods that return status
 * text. Each public operation first runs Assignment to copy recognised keys into private fields,
 * then, where it touches the card, calls a native function and turns its integer result into a
 * message through ShowWrInfo. The card type passed to every native call is the static cType, which
 * only InitDevice sets from the LockInfo entry, so InitDevice must run before reading, writing or
 * clearing, and its value is shared by every instance. Buff is replaced by freshly encoded bytes
 * before each read or write call.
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
        /// Native entry points take the card type as their first argument; for the buffer calls,
        /// ReadLockCard reads Buff back after a zero return, so it relies on the native side
        /// filling the array it is given.
        /// </summary>
        [DllImport("bwusbapi.dll", CharSet = CharSet.Auto)]
        public static extern Int32 dev_openbuzz(int cardType);

        //写卡数据

        [DllImport("bwusbapi.dll", CharSet = CharSet.Auto)]
        public static extern Int32 st_wrkeycard(int cardType, byte[] Buff);

        //读取卡中数据

        [DllImport("bwusbapi.dll", CharSet = CharSet.Auto)]
        public static extern Int32 st_rdkeycard(int cardType, byte[] Buff);

        [DllImport("bwusbapi.dll", CharSet = CharSet.Auto)]
        public static extern int st_cancelkey(int cardType, int cAddress);

        [DllImport("bwusbapi.dll", CharSet = CharSet.Auto)]
        public static extern int bw50x_wrcard(int cardType, byte[] Buff, byte[] CID);

        [DllImport("bwusbapi.dll", CharSet = CharSet.Auto)]
        public static extern int bw50x_rdcard(int cardType, byte[] Buff, byte[] CID);


        [DllImport("bwusbapi.dll", CharSet = CharSet.Auto)]
        public static extern int bw50x_getid(int cardType, byte[] CID);

        [DllImport("bwusbapi.dll", CharSet = CharSet.Auto)]
        public static extern int bw50x_cancel_card(int cardType, byte[] CID);

        /// <summary>
        /// 写卡后提示信息
        /// </summary>
        public string ShowWrInfo(int Bak)
        {
            // Every branch of the switch below, including default, assigns werr, so this initial
            // value is never what is returned.
            string werr = "Success";

            // Codes 0 to 14, 40, 41, 51, 52 and a scattered set from 230 to 255 have messages; any
            // other value, for example 15, 243, 249 or a negative number, falls to default. Only 0
            // yields "Success", the same text that InitDevice and DisposeDevice return, so callers
            // can test for that string.
            switch (Bak)
            {
                case 0:
                    werr = "Success";
                    break;
                case 1:
                    werr = "操作状态：失败.";
                    break;
                case 2:
                    werr = "操作状态：卡类型错误.";
                    break;
                case 3:
                    werr = "操作状态：无卡.";
                    break;
                case 4:
                    werr = "操作状态：通讯错误 .";
                    break;
                case 5:
                    werr = "操作状态：地址错 .";
                    break;
                case 6:
                    werr = "操作状态：长度错误.";
                    break;
                case 7:
                    werr = "操作状态：数据错误(如以ASCII码方式写入时字符.";
                    break;
                case 8:
                    werr = "操作状态：密码错.";
                    break;
                case 9:
                    werr = "操作状态：本接口不支持本卡类型.";
                    break;
                case 10:
                    werr = "操作状态：数据校验错.";
                    break;
                case 11:
                    werr = "操作状态：非本系统卡片.";
                    break;
                case 12:
                    werr = "操作状态：无法获得USB设备参数，需安装设备及驱动.";
                    break;
                case 13:
                    werr = "操作状态：无法获得USB设备路径参数.";
                    break;
                case 14:
                    werr = "操作状态：打开USB设备错误.";
                    break;
                case 51:
                    werr = "操作状态：非空白卡";
                    break;
                case 52:
                    werr = "操作状态：空白卡";
                    break;
                case 40:
                    werr = "操作状态：非注销卡,无法写柜锁卡.";
                    break;
                case 41:
                    werr = "操作状态：注销卡.";
                    break;
                case 255:
                    werr = "操作状态：无卡!";
                    break;
                case 254:
                    werr = "操作状态：CRC校验错!";
                    break;
                case 253:
                    werr = "操作状态：值溢出!";
                    break;
                case 252:
                    werr = "操作状态：验证密码失败!";
                    break;
                case 251:
                    werr = "操作状态：奇偶校验错!";
                    break;
                case 250:
                    werr = "操作状态：通信出错!";
                    break;
                case 248:
                    werr = "操作状态：错误的序列号!";
                    break;
                case 247:
                    werr = "操作状态：密码错误!";
                    break;
                case 246:
                    werr = "操作状态：未验证密码!";
                    break;
                case 245:
                    werr = "操作状态：接收的数据位错误!";
                    break;
                case 244:
                    werr = "操作状态：接收的数据字节错误 !";
                    break;
                case 242:
                    werr = "操作状态：Transfer错误!";
                    break;
                case 241:
                    werr = "操作状态：写失败!";
                    break;
                case 240:
                    werr = "操作状态：加值失败!";
                    break;
                case 239:
                    werr = "操作状态：减值失败!";
                    break;
                case 238:
                    werr = "操作状态：读失败!";
                    break;
                case 237:
                    werr = "操作状态：FIFO溢出!";
                    break;
                case 235:
                    werr = "操作状态：数据帧错误!";
                    break;
                case 232:
                    werr = "操作状态：通信失败!";
                    break;
                case 231:
                    werr = "操作状态：初始错误!";
                    break;
                case 230:
                    werr = "操作状态：接口错误!";
                    break;
                default:
                    werr = "操作状态：其他错误!";
                    break;
            }
            return werr;
        }
        /// <summary>
        /// The initial 100-byte array is discarded by ReadLockCard and MakeLockCard, which assign
        /// the encoded send string instead, so the buffer length handed to the native call is that
        /// string's byte count.
        /// </summary>
        byte[] Buff = new byte[100];
        byte[] CID = new byte[50];
        /// <summary>
        /// Static, so one InitDevice call sets the card type for all instances, and later calls on
        /// any instance keep using it until InitDevice runs again.
        /// </summary>
        private static int cType;
        private string _lockInterfaceCode;//锁具接口代码，详细参照“gs_设备接口参数表”
        private string _lockUnlock;//开锁方式参数
        private int? _lockCardNum;//卡编号
        private string _lockBuild;//建筑物编码
        private string _lockFloor;//楼层
        private string _lockNum;//柜号
        private string _lockCom;//COM口
        private string _lockInfo;//报警设备代码
        private string _lockParam1;//预留接口字段
        private string _lockParam2;//预留接口字段
        private string _lockParam3;//预留接口字段
        private string _lockParam4;//预留接口字段
        private string _lockParam5;//预留接口字段
        private DateTime _lockBeginTime;//卡有效期起始时间
        private DateTime _lockEndTime;//卡有效期结束时间
        /// <summary>
        /// Keys are compared with Equals, so matching is exact and case-sensitive, and unknown keys
        /// are ignored. A key that is absent leaves its field at its previous value. A null value
        /// for a string field throws on ToString, a null LockCardNum becomes 0, and
        /// Convert.ToDateTime turns a null time into DateTime.MinValue.
        /// </summary>
        public void Assignment(Hashtable paramInfo)
        {
            foreach (DictionaryEntry item in paramInfo)
            {
                if (item.Key.Equals("LockInterfaceCode")) _lockInterfaceCode = item.Value.ToString();
                else if (item.Key.Equals("LockUnlock")) _lockUnlock = item.Value.ToString();
                else if (item.Key.Equals("LockCardNum")) _lockCardNum = Convert.ToInt32(item.Value ?? 0);
                else if (item.Key.Equals("LockBuild")) _lockBuild = item.Value.ToString();
                else if (item.Key.Equals("LockFloor")) _lockFloor = item.Value.ToString();
                else if (item.Key.Equals("LockNum")) _lockNum = item.Value.ToString();
                else if (item.Key.Equals("LockCom")) _lockCom = item.Value.ToString();
                else if (item.Key.Equals("LockInfo")) _lockInfo = item.Value.ToString();
                else if (item.Key.Equals("LockParam1")) _lockParam1 = item.Value.ToString();
                else if (item.Key.Equals("LockParam2")) _lockParam2 = item.Value.ToString();
                else if (item.Key.Equals("LockParam3")) _lockParam3 = item.Value.ToString();
                else if (item.Key.Equals("LockParam4")) _lockParam4 = item.Value.ToString();
                else if (item.Key.Equals("LockParam5")) _lockParam5 = item.Value.ToString();
                else if (item.Key.Equals("LockBeginTime")) _lockBeginTime = Convert.ToDateTime(item.Value);
                else if (item.Key.Equals("LockEndTime")) _lockEndTime = Convert.ToDateTime(item.Value);
            }
        }

        public string InitDevice(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = "";
            // Convert.ToInt16 gives 0 for a null LockInfo, throws FormatException for non-numeric
            // text, and throws OverflowException above 32767. The result is widened into the int
            // field.
            cType = Convert.ToInt16(_lockInfo);
            return "Success";
        }
        public string ReadLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = "";
            string myr = "";
            // The string is plain ASCII, so gb2312 encodes it one byte per character. It is longer
            // than the 41 bytes read back below, which keeps the loop inside the array.
            string strSend = "111111110000000000000000000000000000000000000000000";
            Encoding Sendenv = Encoding.GetEncoding("gb2312");
            Buff = Sendenv.GetBytes(strSend);

            int Bak = st_rdkeycard(cType, Buff);

            if (Bak == 0)
            {
                // Convert.ToChar on a byte yields the character with that code, so each byte
                // becomes one character and multi-byte gb2312 text is not decoded.
                for (int i = 0; i < 41; i++)
                {
                    myr = myr + Convert.ToChar(Buff[i]);
                }
                // Takes the six characters at indices 9 to 14. That is the position where
                // MakeLockCard places _lockNum, after "A" at index 0 and eight "1" characters at
                // indices 1 to 8. Reading stops at 41 characters, so this substring always fits.
                cardData = myr.Substring(9, 6);
            }

            return ShowWrInfo(Bak);
        }
        public string MakeLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = "";
            String strSend;
            // Each time becomes ten digits: two-digit year, month, day, hour and minute. A time
            // that never reached Assignment is DateTime.MinValue and is still formatted.
            string mybegin = string.Format("{0:yyMMddHHmm}", _lockBeginTime);
            string myend = string.Format("{0:yyMMddHHmm}", _lockEndTime);
            strSend = "A";
            string myb = "000001";
            // Layout is "A", eight "1" characters, _lockNum, end time, begin time, "000001", then
            // zeros. _lockNum has no fixed width, and null concatenates as empty. Its length
            // therefore shifts every later field. With a six-character number the end time sits at
            // 15 to 24, the begin time at 25 to 34 and "000001" at 35 to 40.
            strSend = strSend + "11111111" + _lockNum + myend + mybegin + myb + "0000000000000000000000000000000000000000000";
            Encoding Sendenv = Encoding.GetEncoding("gb2312");
            Buff = Sendenv.GetBytes(strSend);
            int Bak = st_wrkeycard(cType, Buff);
            return ShowWrInfo(Bak);
        }
        public string ClearLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = "";
            // Passes the fixed value 15 as the second argument regardless of the parameters just
            // assigned.
            int Bak = st_cancelkey(cType, 15);
            return ShowWrInfo(Bak);
        }
        /// <summary>
        /// Makes no native call and leaves cType unchanged. Unlike the other methods, it sets
        /// cardData to null rather than an empty string.
        /// </summary>
        public string DisposeDevice(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = null;
            return "Success";
        }
    }
}
