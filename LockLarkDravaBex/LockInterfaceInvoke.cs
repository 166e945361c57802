/*
 * Wraps a native card-encoder library for door locks behind methods that each take a Hashtable of
 * settings and return a status string. Every public operation first runs Assignment to copy
 * recognised keys into private fields, then calls one native function. It maps that function's
 * integer result to "Success" or a Chinese error message. The fields persist on the instance
 * between calls, so a key left out of a later Hashtable keeps the value from an earlier call.
 * Every operation sets cardData, but only a successful ReadLockCard leaves it non-null.
 */
using System;

using System.Text;
using System.Collections;
using System.Runtime.InteropServices;


namespace LockNameSpace
{
    /// <summary>
    /// 钥匙卡对象
    /// </summary>
    public class LockInterfaceInvoke
    {
        /// <summary>
        /// 接口代码
        /// </summary>
        private string _lockInterfaceCode;
        /// <summary>
        /// 操作类型 1开锁 2退卡
        /// </summary>
        private string _lockUnlock;
        /// <summary>
        /// 卡号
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
        /// 房间
        /// </summary>
        private string _lockNum;
        /// <summary>
        /// 所属锁体
        /// </summary>
        private string _lockCom;
        /// <summary>
        /// 预留信息
        /// </summary>
        private string _lockInfo;
        /// <summary>
        /// 预留参数1
        /// </summary>
        private string _lockParam1;
        /// <summary>
        /// 预留参数2
        /// </summary>
        private string _lockParam2;
        /// <summary>
        /// 预留参数3
        /// </summary>
        private string _lockParam3;
        /// <summary>
        /// 预留参数4
        /// </summary>
        private string _lockParam4;
        /// <summary>
        /// 预留参数5
        /// </summary>
        private string _lockParam5;
        /// <summary>
        /// 开始时间
        /// </summary>
        private DateTime _lockBeginTime;
        /// <summary>
        /// 结束时间
        /// </summary>
        private DateTime _lockEndTime;

        /// <summary>
        /// 打开设备
        /// </summary>
        /// <param name="com"></param>
        /// <returns></returns>
        [DllImport("Larkdll.dll")]
        public static extern int opencomm(int com);

        /// <summary>
        /// 关闭设备
        /// </summary>
        /// <returns></returns>
        [DllImport("Larkdll.dll")]
        public static extern int closecomm();

        /// <summary>
        /// 发卡
        /// </summary>
        /// <returns></returns>
        [DllImport("Larkdll.dll")]
        public static extern int makecard(string a1, string a2, string a3, string a4, string a5, string a6, string a7);

        /// <summary>
        /// 读卡
        /// </summary>
        /// <param name="buffer"></param>
        /// <returns></returns>
        [DllImport("Larkdll.dll")]
        public static extern int readcard(byte[] buffer, string a7);

        /// <summary>
        /// 清除卡
        /// </summary>
        /// <returns></returns>
        [DllImport("Larkdll.dll")]
        public static extern int deletecard(string a7);

        /// <summary>
        /// 对象赋值
        /// </summary>
        /// <param name="paramInfo"></param>
        public void Assignment(Hashtable paramInfo)
        {
            // Keys are matched by exact, case-sensitive equality, and unrecognised keys are
            // silently skipped. A field is overwritten only when its key is present, so this
            // merges into the existing state rather than resetting it.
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
                    // A null value becomes 0 through the ?? operator, so the card number ends up
                    // as 0 and not null. Convert.ToInt32 throws on a string that is not numeric.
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
                    // Convert.ToDateTime returns DateTime.MinValue for a null value and throws on
                    // a string it cannot parse as a date.
                    this._lockBeginTime = Convert.ToDateTime(entry.Value);
                }
                else if (entry.Key.Equals("LockEndTime"))
                {
                    this._lockEndTime = Convert.ToDateTime(entry.Value);
                }
            }
        }

        /// <summary>
        /// 初始化装置
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <param name="cardData"></param>
        /// <returns></returns>
        public string InitDevice(Hashtable paramInfo, out string cardData)
        {
            //对象赋值
            Assignment(paramInfo);
            //执行结果
            cardData = null;
            string result;
            //打开端口
            int com = System.Convert.ToInt32(this._lockParam1);
            // The port number comes from LockParam1. Convert.ToInt32 turns a null string into port
            // 0.
            int icheck = opencomm(com);
            // The native call reports success with 0. Any other value is treated as failure to
            // open the port.
            if (icheck == 0)
            {
                result = "Success";
            }
            else
            {
                result = "打开端口失败";
            }
            return result;
        }

        /// <summary>
        /// 发钥匙卡
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <param name="cardData"></param>
        /// <returns></returns>
        public string MakeLockCard(Hashtable paramInfo, out string cardData)
        {
            //对象赋值
            Assignment(paramInfo);
            //执行结果
            string result = "Success";
            //房间号
            string roomnum = this._lockNum; //"99999"
            //起始日期时间
            string beDate; //"201904150000"
            string endDate; //"201904150100"

            //起始日期时间
            DateTime date1 = DateTime.Now;
            // The card's start time is 30 minutes before the current time, and the supplied
            // LockBeginTime is not used. For example, a call at 14:10 on a given day produces a
            // start string ending in "1340".
            DateTime date2 = date1.AddMinutes(-30);
            // The "yyyyMMddHHmm" format always yields 12 digits, for example "201904151340".
            beDate = date2.ToString("yyyyMMddHHmm");
            // If LockEndTime was never supplied, the field is still DateTime.MinValue and this
            // formats as "000101010000".
            endDate = this._lockEndTime.ToString("yyyyMMddHHmm");

            //只支持单房间预约  预约类型 1开锁  2退卡
            string block;
            // Only the exact string "1" selects "01". Every other value, including null or "2",
            // selects "00".
            if (this._lockUnlock == "1")
            {
                block = "01";
            }
            else
            {
                block = "00";
            }

            //卡ID
            string ID;
            // A null card number fails the < 10 test and falls to the else branch. Values 1 to 9
            // become zero-padded two-digit strings, and 0 or any negative number takes the default
            // "01". Values of 10 or more ignore the card number and use LockParam4 instead.
            if (this._lockCardNum < 10 && this._lockCardNum != null)
            {
                switch (this._lockCardNum)
                {
                    case 1:
                        ID = "01";
                        break;
                    case 2:
                        ID = "02";
                        break;
                    case 3:
                        ID = "03";
                        break;
                    case 4:
                        ID = "04";
                        break;
                    case 5:
                        ID = "05";
                        break;
                    case 6:
                        ID = "06";
                        break;
                    case 7:
                        ID = "07";
                        break;
                    case 8:
                        ID = "08";
                        break;
                    case 9:
                        ID = "09";
                        break;
                    // This branch catches 0, which is also what a null LockCardNum value turns
                    // into inside Assignment, and all negative numbers.
                    default:
                        ID = "01";
                        break;
                }
            }
            else
            {
                ID = this._lockParam4.ToString();
            }
            //注册号
            string topNum = this._lockParam2;
            //aor
            string aor = this._lockParam3;

            //执行结果
            cardData = null;
            //创建卡
            int icheck = makecard(roomnum, beDate, endDate, block, ID, topNum, aor);
            // Any code without a listed case keeps the initial "Success" result. That covers 0, 5,
            // 6 and 7, and also every unlisted value. Codes 3, 4 and 8 share one message, as do
            // 100 and 101.
            switch (icheck)
            {
                case 0:
                    break;
                case 1:
                    result = "非57卡";
                    break;
                case 2:
                    result = "未加密卡";
                    break;
                case 3:
                case 4:
                case 8:
                    result = "AOR错误";
                    break;
                case 100:
                case 101:
                    result = "注册号错误";
                    break;
                case 5:
                case 6:
                case 7:
                    break;
            }
            return result;
        }

        /// <summary>
        /// Reads the inserted card using LockParam3 as the aor argument. On success, cardData holds
        /// six characters taken from the returned bytes.
        /// </summary>
        public string ReadLockCard(Hashtable paramInfo, out string cardData)
        {
            //对象赋值
            Assignment(paramInfo);
            //执行结果
            string result = "Success";
            //执行结果
            cardData = null;
            //卡数据
            byte[] buffer = new byte[100];  
            //AOR
            string aor =this._lockParam3;
            //读卡
            int icheck = readcard(buffer, aor);
            // The 100-byte buffer is filled by the native call. After decoding with the platform
            // default encoding, Substring(5, 6) takes characters at indexes 5 through 10. For
            // example, a decoded "ABCDE123456..." yields "123456". Unused trailing zero bytes
            // decode as '\0' characters, but the fixed length keeps the string long enough for
            // this slice.
            if (icheck == 0)
            {
                //转换
                string str = Encoding.Default.GetString(buffer);
                //卡ID
                cardData =str.Substring(5, 6);
            }
            else
            {
                //返回错误消息
                result = "读卡错误";
            }
            // On failure, cardData stays null and the result carries the read-error message.
            return result;
        }

        /// <summary>
        /// Erases the card through deletecard, passing LockParam3 as the aor argument. A nonzero
        /// return code is reported as a clear failure.
        /// </summary>
        public string ClearLockCard(Hashtable paramInfo, out string cardData)
        {
            //对象赋值
            Assignment(paramInfo);
            //执行结果
            string result = "Success";
            //执行结果
            cardData = null;
            //AOR
            string aor = this._lockParam3;
            //执行
            int icheck = deletecard(aor);
            //返回
            if (icheck != 0)
            {
                result = "清卡失败";
            }
            return result;
        }

        /// <summary>
        /// Closes the port opened by InitDevice. Assignment still runs first, so the supplied keys
        /// update the stored fields even though closecomm uses none of them.
        /// </summary>
        public string DisposeDevice(Hashtable paramInfo, out string cardData)
        {
            //对象赋值
            Assignment(paramInfo);
            //执行结果
            string result = "Success";
            //执行结果
            cardData = null;
            //执行
            int icheck = closecomm();
            //返回
            if (icheck != 0)
            {
                // Any nonzero code from closecomm is reported with this single message, and the
                // specific code is discarded.
                result = "关闭通讯设备错误";
            }
            return result;
        }
    }
}
