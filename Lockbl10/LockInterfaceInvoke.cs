/*
 * Wraps a native card-encoder library so that callers can drive it through string-keyed Hashtable
 * parameters and get back a status string. Each public operation first copies the table into
 * private fields through Assignment and then calls the native functions. InitDevice registers the
 * software path and opens the serial port. MakeLockCard and ClearLockCard build a pipe-delimited
 * card string and write it with makecard. ReadLockCard decodes a card and returns one field of it.
 * DisposeDevice closes the port whose number comes from the same LockParam1 value.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections;
using System.Runtime.InteropServices;

namespace LockNameSpace
{
  /// <summary>
  /// The fields persist across calls on one instance, so a key left out of a later Hashtable keeps
  /// the value from an earlier call.
  /// </summary>
  public  class LockInterfaceInvoke
    {
        #region  私有变量

        private string _lockInterfaceCode;

        private string _lockUnlock;

        /// <summary>
        /// This is the only nullable field, and no method here reads it after Assignment sets it.
        /// </summary>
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

        private DateTime _lockBeginTime;

        private DateTime _lockEndTime;

        #endregion

       /// <summary>
       /// Each native function signals success by returning 1; any other value is passed back to
       /// the caller inside an error string. The StringBuilder arguments are buffers the library
       /// reads from or writes into.
       /// </summary>
       [DllImport("MFDLL.dll")]

       public static extern int makecard(int CardType, System.Text.StringBuilder CardData);

       [DllImport("MFDLL.dll")]

       public static extern int decodedata(System.Text.StringBuilder CardData);

       //InitSoft() 函数用于将正确的MFDLL.INI路径传送给DLL，因此每一个使用这个DLL的软件都应确保能传送正确的路径，软件路径为INI所在的路径(包含INI名称的路径将导致操作失败)。
       [DllImport("MFDLL.dll")]
       public static extern int MakeCardOpenPort(int port);

       [DllImport("MFDLL.dll")]
       public static extern int MakeCardClosePort(int port);

       /// <summary>
       /// This returns a bool rather than a status code, so InitDevice reports a failure with a
       /// fixed message and no code.
       /// </summary>
       [DllImport("MFDLL.dll")]
       public static extern bool InitSoft(string SoftPath);

       [DllImport("MFDLL.dll")]
       public static extern int GetCardNo(System.Text.StringBuilder CardNo);

       [DllImport("MFDLL.dll")]
       public static extern int CancleCard(System.Text.StringBuilder CardNo);

        /// <summary>
        /// 给内部属性赋值
        /// </summary>
        /// <param name="paramInfo"></param>
        public void Assignment(Hashtable paramInfo)
        {
            // Unknown keys are ignored. Apart from LockCardNum, a null value makes ToString throw,
            // and the fields handled before it have already been overwritten.
            foreach (DictionaryEntry kvp in paramInfo)
            {
                if (kvp.Key.Equals("LockInterfaceCode"))
                {
                    this._lockInterfaceCode = kvp.Value.ToString();
                    continue;
                }
                if (kvp.Key.Equals("LockUnlock"))
                {
                    this._lockUnlock = kvp.Value.ToString();
                    continue;
                }
                if (kvp.Key.Equals("LockCardNum"))
                {
                    // A null value becomes 0 here. A non-numeric string makes Convert.ToInt32
                    // throw.
                    this._lockCardNum = Convert.ToInt32((kvp.Value == null ? 0 : kvp.Value));
                    continue;
                }
                if (kvp.Key.Equals("LockBuild"))
                {
                    this._lockBuild = kvp.Value.ToString();
                    continue;
                }
                if (kvp.Key.Equals("LockFloor"))
                {
                    this._lockFloor = kvp.Value.ToString();
                    continue;
                }
                if (kvp.Key.Equals("LockNum"))
                {
                    this._lockNum = kvp.Value.ToString();
                    continue;
                }
                if (kvp.Key.Equals("LockCom"))
                {
                    this._lockCom = kvp.Value.ToString();
                    continue;
                }
                if (kvp.Key.Equals("LockInfo"))
                {
                    this._lockInfo = kvp.Value.ToString();
                    continue;
                }
                if (kvp.Key.Equals("LockParam1"))
                {
                    this._lockParam1 = kvp.Value.ToString();
                    continue;
                }
                if (kvp.Key.Equals("LockParam2"))
                {
                    this._lockParam2 = kvp.Value.ToString();
                    continue;
                }
                if (kvp.Key.Equals("LockParam3"))
                {
                    this._lockParam3 = kvp.Value.ToString();
                    continue;
                }
                if (kvp.Key.Equals("LockParam4"))
                {
                    this._lockParam4 = kvp.Value.ToString();
                    continue;
                }
                if (kvp.Key.Equals("LockParam5"))
                {
                    this._lockParam5 = kvp.Value.ToString();
                    continue;
                }
                if (kvp.Key.Equals("LockBeginTime"))
                {
                    // Convert.ToDateTime turns a null into DateTime.MinValue. An unparsable string
                    // throws.
                    this._lockBeginTime = Convert.ToDateTime(kvp.Value);
                    continue;
                }
                if (kvp.Key.Equals("LockEndTime"))
                {
                    this._lockEndTime = Convert.ToDateTime(kvp.Value);
                    continue;
                }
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

            // This is an out parameter, so it must be assigned even though nothing is returned
            // through it.
            cardData = null;
            Assignment(paramInfo);
            //获取软件路径
            string swpath = this._lockInfo;
            //获取串口号
            int port = Convert.ToInt32(this._lockParam1);
            int retu1;
            bool flag = LockInterfaceInvoke.InitSoft(swpath);
            if (flag)
            {
                retu1 = MakeCardOpenPort(port);
                if (retu1 == 1)
                {
                    return "Success";
                }
                return "错误代码：" + retu1.ToString();
            }
            else
            {
                return "软件路径不对";
            }
        }


        /// <summary>
        /// 制卡思路，设置公共信息， 初始化初始信息
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <param name="cardData"></param>
        /// <returns></returns>
        public string MakeLockCard(Hashtable paramInfo, out string cardData)
        {
            //申明参数  初始化数据 其他内部方法
            //调用接口方法  返回数据
            Assignment(paramInfo);
            cardData = null;

            // The buffer starts with capacity 16 for the card number that GetCardNo writes into
            // it.
            System.Text.StringBuilder cardno = new System.Text.StringBuilder(16);
            string Base1;
            string Base3 = this._lockFloor;
            string Base4 = this._lockBuild;
            string Base5 = this._lockNum;
            string Base6 = this._lockParam2;
            //获取卡号
            GetCardNo(cardno);
            // The "yyMMddHHmm" format gives ten digits, for example 2506011430 for 14:30 on 1 June
            // of year 25.
            string Base7 = this._lockBeginTime.ToString("yyMMddHHmm");
            string Base8 = this._lockEndTime.ToString("yyMMddHHmm");

            Base1 = "B" + Base4 + "|F" + Base3 + "|R" + Base5;
            Base1 = Base1 + "|S" + Base6 + "|A0|Y0|C" + cardno;
            Base1 = Base1 + "|I" + Base7 + "|O" + Base8;

            System.Text.StringBuilder sttCardData = new StringBuilder(150);
            sttCardData.Append(Base1);
            //制卡
            int retu1 = makecard(0, sttCardData);

            if (retu1 == 1)
            {
                return "Success";
            }
            else
            {
                return "错误代码：" + retu1.ToString();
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
            //读取卡参数与制卡时候的参数格式一样
            Assignment(paramInfo);

            string RetString = "Success";
            cardData = "";
            int retu1;
            // The decoded text is written into this buffer, which starts with capacity 100.
            System.Text.StringBuilder stt = new System.Text.StringBuilder(100);
            string[] s;
            retu1 = decodedata(stt);
            if (retu1 == 1)
            {
                string s1 = stt.ToString();
                s = s1.Split('|');
                // Only the third pipe-separated field is returned, minus its one-letter tag. For a
                // card written as B2|F3|R0301|..., this yields "0301", which is the room value.
                // Fewer than three fields would throw IndexOutOfRangeException, and an empty third
                // field would make Substring throw.
                cardData = s[2].Substring(1);
                RetString = "Success";
            }
            else
            {
                RetString = "错误代码：" + retu1.ToString();
            }
            return RetString;
        }

        /// <summary>
        /// 清卡
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <param name="cardData"></param>
        /// <returns></returns>
        public string ClearLockCard(Hashtable paramInfo, out string cardData)
        {
            cardData = null;
            Assignment(paramInfo);

            cardData = null;
            System.Text.StringBuilder cardno = new System.Text.StringBuilder(16);
            string Base1;
            // Clearing rewrites the card in the same layout as MakeLockCard, using zero building,
            // floor, room and LockParam2 values and identical fixed begin and end times. It still
            // appends the card's own number.
            string Base3 = "0";
            string Base4 = "0";
            string Base5 = "0000";
            string Base6 = "0";
            //获取卡号
            GetCardNo(cardno);
            string Base7 = "1212120000";
            string Base8 = "1212120000";

            Base1 = "B" + Base4 + "|F" + Base3 + "|R" + Base5;
            Base1 = Base1 + "|S" + Base6 + "|A0|Y0|C" + cardno;
            Base1 = Base1 + "|I" + Base7 + "|O" + Base8;

            System.Text.StringBuilder sttCardData = new StringBuilder(150);
            sttCardData.Append(Base1);
            //制卡
            int retu1 = makecard(0, sttCardData);

            if (retu1 == 1)
            {
                return "Success";
            }
            else
            {
                // Unlike the other methods, this failure message does not include the native
                // return code.
                return "清卡失败！";
            }
        }

        /// <summary>
        /// This closes the port number parsed from LockParam1. A port opened by InitDevice is
        /// closed only when the same value is supplied again or is still held in the field.
        /// </summary>
        public string DisposeDevice(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = null;
            int port = Convert.ToInt32(this._lockParam1);
            int retu2 = MakeCardClosePort(port);
            if (retu2 == 1)
            {
                return "Success";
            }
            return "错误代码：" + retu2.ToString();
        }
    }
}
