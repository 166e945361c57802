/*
 * Wraps a native card-lock library so callers can open a serial port and then read, issue and
 * delete lock cards, passing their settings as a Hashtable of named values. InitDevice,
 * MakeLockCard and ClearLockCard first copy that table into private fields through Assignment.
 * Each then passes selected fields to a native call and turns its integer result into "Success"
 * for zero, or "错误代码：" followed by the code otherwise. The fields persist on the instance, so
 * ReadLockCard, which skips Assignment, relies on the password stored by an earlier call. The
 * intended sequence is InitDevice to open the port, then reads or issues, then ClearLockCard,
 * which deletes and closes the port.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Text;

namespace LockNameSpace
{
    /// <summary>
    /// 电子锁接口调用类(动态库)
    /// </summary>
    /// 
    public class LockInterfaceInvoke
    {
        #region 需要使用的变量

        //门锁接口代码
        private string _lockInterfaceCode;

        //开锁还是关锁
        private string _lockUnlock;

        //门锁卡号
        private Nullable<int> _lockCardNum;

        //门禁楼栋
        private string _lockBuild;

        //门禁楼层
        private string _lockFloor;

        //门锁编号
        private string _lockNum;

        //门锁串口
        private string _lockCom;

        //门锁信息
        private string _lockInfo;

        //门锁端口参数
        private string _lockParam1;

        //门锁密码参数
        private string _lockParam2;

        //门锁4参数
        private string _lockParam3;

        //门锁5参数
        private string _lockParam4;

        //门锁6参数
        private string _lockParam5;

        //开始时间
        private DateTime _lockBeginTime;

        //结束时间
        private DateTime _lockEndTime;

        #endregion

        #region 变量赋值
        //发卡计数
        private static int count;

        /// <summary>
        /// Copies recognised keys into fields. Keys are compared with Equals, so string keys must
        /// match exactly, including case. Unknown keys are ignored, and fields whose keys are
        /// absent keep their earlier values.
        /// </summary>
        public void Assignment(Hashtable paramInfo)
        {
            // Each key sets a different field, so the unspecified Hashtable enumeration order does
            // not change the outcome.
            foreach (DictionaryEntry param in paramInfo)
            {
                if (param.Key.Equals("LockInterfaceCode"))
                {
                    // Calling ToString on a null value throws NullReferenceException here and in
                    // the other string branches; only LockCardNum falls back on null.
                    _lockInterfaceCode = param.Value.ToString();
                }
                else if (param.Key.Equals("LockUnlock"))
                {
                    _lockUnlock = param.Value.ToString();
                }
                else if (param.Key.Equals("LockCardNum"))
                {
                    // A null value becomes 0 through the ?? fallback, while a non-numeric string
                    // throws FormatException.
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
                    // Convert.ToDateTime gives DateTime.MinValue for null and throws on an
                    // unparsable string; the same holds for LockEndTime.
                    _lockBeginTime = Convert.ToDateTime(param.Value);
                }
                else if (param.Key.Equals("LockEndTime"))
                {
                    _lockEndTime = Convert.ToDateTime(param.Value);
                }
            }
        }
        #endregion

        #region   使用dll动态库


        /// <summary>
        /// 门锁DLL需要调用的方法
        /// </summary>
        [DllImport("larkdll.dll", EntryPoint = "opencomm")]

        //初始化串口
        public static extern Int32 opencomm(Int32 com);

        /// <summary>
        /// Releases the port opened by opencomm; ClearLockCard calls it whether or not deletion
        /// succeeds.
        /// </summary>
        [DllImport("larkdll.dll", EntryPoint = "closecomm")]

        public static extern Int32 closecomm();

        //门锁删卡
        [DllImport("larkdll.dll", EntryPoint = "deletecard")]

        public static extern Int32 deletecard(string a);

        //门锁发卡
        [DllImport("larkdll.dll", EntryPoint = "makecard")]

        public static extern Int32 makecard(string a1, string a2, string a3, string a4, string a5, string a6, string a7);
        //门锁读卡
        [DllImport("larkdll.dll", EntryPoint = "readcard")]
        public static extern Int32 readcard(StringBuilder buffer, string a7);
        #endregion

        #region 门锁实现
        /// <summary>
        /// 门锁初始化
        /// </summary>
        /// <param name="paramInfo">入参</param>
        /// <param name="cardData">出参，返回卡数据</param>
        /// <returns>处理结果</returns>
        public string InitDevice(Hashtable paramInfo, out String cardData)
        {
            //初始化传入参数
            Assignment(paramInfo);
            // This method never produces card data, so callers always get null back.
            cardData = null;
            string ret = "Success";

            // LockParam1 carries the port number as text, so "3" opens port 3. Null converts to 0,
            // and a non-numeric string throws FormatException before opencomm runs.
            Int32 com = Convert.ToInt32(_lockParam1);//设备端口
            int result = opencomm(com);
            if (result == 0)
            {
                ret = "Success";
            }
            else
            {
                // A native result of 5, for example, yields "错误代码：5".
                ret = "错误代码：" + result;
            }
            return ret;
        }
        /// <summary>
        /// 读卡
        /// </summary>
        /// <param name="paramInfo">入参</param>
        /// <param name="cardData">出参，返回卡数据</param>
        /// <returns>处理结果</returns>
        public string ReadLockCard(Hashtable paramInfo, out String cardData)
        {
            String ret = null;
            cardData = "";
            // The password is not refreshed from paramInfo here, so it is whatever the last
            // Assignment stored, or null if none has run.
            string a7 = _lockParam2;//a7密码
            // The capacity of 100 is the buffer space handed to the native reader to fill.
            StringBuilder buffer = new StringBuilder(100);
            int result = readcard(buffer, a7);
            string res = Convert.ToString(buffer);
            // The reader fills the buffer with a ';'-separated record, and the third field is
            // returned as the card data.
            string[] a = res.Split(';');
            if (result == 0)
            {
                ret = "Success";
                // The record needs at least three fields; otherwise indexing throws
                // IndexOutOfRangeException.
                cardData = a[2];
            }
            else
            {
                ret = "错误代码：" + result;
            }
            return ret;
        }
        /// <summary>
        /// 签发锁卡
        /// </summary>
        /// <param name="paramInfo">入参</param>
        /// <param name="cardData">出参，返回卡数据</param>
        /// <returns>处理结果</returns>
        public string MakeLockCard(Hashtable paramInfo, out String cardData)
        {
            //初始化传入参数
            Assignment(paramInfo);
            String ret = null;
            cardData = "";
            // The lock number, not LockCardNum, is sent as the card-number argument.
            string a1 = _lockNum; //卡号
            // Both times are sent as 12 digits: a four-digit year, then two digits each for month,
            // day, hour and minute.
            string a2 = _lockBeginTime.ToString("yyyyMMddHHmm"); //起始时间
            string a3 = _lockEndTime.ToString("yyyyMMddHHmm"); //截止时间
            //a4 类型 
            string a4 = "01";
            //a5 通行类型
            string a5 = "01";
            //a6 授权楼层
            string a6 = "ABCDEF";
            string a7 = _lockParam2;//密码

            // Card type, pass type and floor arguments are fixed above; only the number, validity
            // window and password come from the parameters.
            int result = makecard(a1, a2, a3, a4, a5, a6, a7);
            if (result == 0)
            {
                // The counter is static, so it is shared by all instances. It counts successful
                // issues and wraps to 0 once it passes 16777215.
                count++;
                if (count > 16777215) {
                    count = 0;
                }

                ret = "Success";
            }
            else
            {
                ret = "错误代码：" + result;
            }
            return ret;
        }
        /// <summary>
        /// 删卡并关闭串口
        /// </summary>
        /// <param name="paramInfo">入参</param>
        /// <param name="cardData">出参，返回卡数据</param>
        /// <returns>处理结果</returns>
        public string ClearLockCard(Hashtable paramInfo, out String cardData)
        {
            //初始化传入参数
            Assignment(paramInfo);
            String ret = null;
            cardData = "";
            string a7 = _lockParam2;//a7密码
            // Deletion sends only the password to the native call.
            int result = deletecard(a7);
            if (result == 0)
            {
                ret = "Success";
                // The port is closed on both branches, so further card operations need InitDevice
                // to reopen it.
                closecomm();
            }
            else
            {
                ret = "错误代码：" + result;
                closecomm();
            }
            return ret;
        }
        #endregion
    }
}
