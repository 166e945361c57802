/*
 * Wraps a native card-encoder DLL so lock cards can be written, read and cleared through
 * string-keyed parameter tables. Each public operation first passes its Hashtable to Assignment,
 * which copies recognised keys into private fields, then parses the port from LockParam1 and calls
 * one native export. Results come back as "Success" or an error text carrying the native return
 * code, with any card data handed out through the out parameter. Fields persist on the instance,
 * so a key missing from a later table keeps the value from an earlier call.
 */
using System;
using System.Collections;
using System.Text;
using System.Runtime.InteropServices;

namespace LockNameSpace
{
    /// <summary>
    /// 锁控操作类
    /// </summary>
    public class LockInterfaceInvoke
    {
        //门锁DLL接口文件，由锁厂提供 
        [DllImport("scRFwt8.dll", EntryPoint = "myRFGuestCard")]
        public extern static int myRFGuestCard(int port, String info);
        /// <summary>
        /// Called only by ClearLockCard, which passes the LockInfo value as the second argument.
        /// </summary>
        [DllImport("scRFwt8.dll", EntryPoint = "WriteCardXX")]
        public extern static int WriteCardXX(int port, String tsyspass);
        /// <summary>
        /// The caller supplies a StringBuilder with capacity 50 for the native code to fill with
        /// the card ID.
        /// </summary>
        [DllImport("scRFwt8.dll", EntryPoint = "ReadCardID")]
        public extern static int ReadCardID(int port, StringBuilder id);

        #region 公共属性
        private string _lockInterfaceCode;  //锁控服务器接口编码（返回）
        private string _lockUnlock;  //开锁标识，CheckLock检测锁头，ForceUnlock强开
        /// <summary>
        /// Assignment stores 0 here when the LockCardNum entry's value is null.
        /// </summary>
        private Nullable<int> _lockCardNum;  //发卡张数
        private string _lockBuild;  //楼栋号
        private string _lockFloor;  //楼层真实编号
        private string _lockNum;  //房间号
        private string _lockCom;  //连接方式，COM，TCP
        private string _lockInfo;  //附加参数，用户自定义()
        /// <summary>
        /// Each card method turns this into the port number with Convert.ToInt32, so null gives
        /// port 0 and non-numeric text throws FormatException.
        /// </summary>
        private string _lockParam1;  //接口参数1(COM=门锁型号和端口)
        private string _lockParam2;  //接口参数2
        private string _lockParam3;  //接口参数3
        private string _lockParam4;  //接口参数4
        private string _lockParam5;  //接口参数5
        /// <summary>
        /// Left at DateTime.MinValue if no LockBeginTime key was ever supplied.
        /// </summary>
        private DateTime _lockBeginTime;  //入住开始时间
        private DateTime _lockEndTime;    //入住结束时间
        #endregion

        #region 方法集合

        /// <summary>
        /// 获取参数
        /// </summary>
        /// <param name="paramInfo"></param>
        public void Assignment(Hashtable paramInfo)
        {
            // Keys are compared with Equals, so matching is exact and case-sensitive and unknown
            // keys are ignored. A null value throws on ToString for the plain string keys, while
            // null times become DateTime.MinValue.
            foreach (DictionaryEntry entry in paramInfo)
            {
                if (entry.Key.Equals("LockInterfaceCode")) this._lockInterfaceCode = entry.Value.ToString();
                else if (entry.Key.Equals("LockUnlock")) this._lockUnlock = entry.Value.ToString();
                else if (entry.Key.Equals("LockCardNum")) this._lockCardNum = Convert.ToInt32(entry.Value ?? 0);
                else if (entry.Key.Equals("LockBuild")) this._lockBuild = entry.Value.ToString();
                else if (entry.Key.Equals("LockFloor")) this._lockFloor = entry.Value.ToString();
                else if (entry.Key.Equals("LockNum")) this._lockNum = entry.Value.ToString();
                else if (entry.Key.Equals("LockCom")) this._lockCom = entry.Value.ToString();
                else if (entry.Key.Equals("LockInfo")) this._lockInfo = entry.Value.ToString();
                else if (entry.Key.Equals("LockParam1")) this._lockParam1 = entry.Value.ToString();
                else if (entry.Key.Equals("LockParam2")) this._lockParam2 = entry.Value.ToString();
                else if (entry.Key.Equals("LockParam3")) this._lockParam3 = entry.Value.ToString();
                else if (entry.Key.Equals("LockParam4")) this._lockParam4 = entry.Value.ToString();
                else if (entry.Key.Equals("LockParam5")) this._lockParam5 = entry.Value.ToString();
                else if (entry.Key.Equals("LockBeginTime")) this._lockBeginTime = Convert.ToDateTime(entry.Value);
                else if (entry.Key.Equals("LockEndTime")) this._lockEndTime = Convert.ToDateTime(entry.Value);
            }
        }
        /// <summary>
        /// 初始化设备
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <param name="cardData"></param>
        /// <returns></returns>
        public string InitDevice(Hashtable paramInfo, out string cardData)
        {
            // Only loads parameters; no native call is made.
            this.Assignment(paramInfo);
            cardData = null;
            return "Success";
        }

        /// <summary>
        /// 制卡
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <param name="cardData"></param>
        /// <returns></returns>
        public string MakeLockCard(Hashtable paramInfo, out string cardData)
        {
            this.Assignment(paramInfo);
            cardData = "";

            //卡数据样式：附加参数+房间号+入住时间+截卡时间+DEDEDE+DE
            string str;
            string _param1 = _lockInfo; //读取门锁的附加参数
            string _param2 = _lockNum;  //读取门锁的房间号
            // Gives ten digits: two each for year, month, day, hour and minute, so 09:05 ends the
            // string with "0905".
            string _param3 = _lockBeginTime.ToString("yyMMddHHmm");  //门锁入住时间
            string _param4 = _lockEndTime.ToString("yyMMddHHmm");    //门锁截卡时间
            string _param5 = "DE";
            // Parts are joined with no separators, so their lengths fix where each field sits.
            // Example: info "A1" and room "0301" give "A10301", then the twenty time digits, then
            // "DEDEDEDE", since "DEDEDE" plus "DE" is eight characters.
            str = _param1 + _param2 + _param3 + _param4 + "DEDEDE" + _param5;
            int port = Convert.ToInt32(_lockParam1);
            int num = myRFGuestCard(port, str);
            if (num == 0)
            {
                // On success the caller receives the room number, not the string written to the
                // card.
                cardData = _lockNum;
                return "Success";
            }
            else
            {
                // A nonzero native code such as -3 yields "错误代码:-3" and leaves cardData as an
                // empty string.
                return "错误代码:" + num.ToString();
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
            this.Assignment(paramInfo);
            cardData = null;

            // A 50-character buffer for ReadCardID to write into.
            StringBuilder info = new StringBuilder(50);
            int port = Convert.ToInt32(_lockParam1);
            int num = ReadCardID(port, info);
            if (num == 0)
            {
                cardData = info.ToString();
                return "Success";
            }
            else
            {
                return "错误代码:" + num.ToString();
            }
        }

        /// <summary>
        /// 清空校验锁卡
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <param name="cardData"></param>
        /// <returns></returns>
        public string ClearLockCard(Hashtable paramInfo, out string cardData)
        {
            this.Assignment(paramInfo);
            cardData = null;

            // The same LockInfo value that prefixes card data in MakeLockCard is passed here as
            // the password argument.
            string tsyspass = _lockInfo;
            int port = Convert.ToInt32(_lockParam1);
            int num = WriteCardXX(port, tsyspass);
            if (num == 0)
            {
                // cardData stays null even on success.
                return "Success";
            }
            else
            {
                return "错误代码:" + num.ToString();
            }
        }
        /// <summary>
        /// 关闭设备
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <param name="cardData"></param>
        /// <returns></returns>
        public string DisposeDevice(Hashtable paramInfo, out string cardData)
        {
            // Like InitDevice, this only refreshes fields and always reports "Success".
            this.Assignment(paramInfo);
            cardData = null;
            return "Success";
        }
        #endregion
    }
}
