/*
 * Reads, writes and clears lock cards through the native LCRFRW32 library over a serial port.
 * ReadLockCard, MakeLockCard and ClearLockCard first copy a Hashtable of named parameters into the
 * private fields through Assignment. They then open the port given by LockParam1 at 9600 baud,
 * make one native read or write call, and close the port whatever that call returned. Every
 * operation returns either the literal "Success" or a message holding the native return code, and
 * callers have to compare the result against "Success". The fields keep their values between
 * calls, so a key missing from a later table leaves the earlier value in place.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Collections;

namespace LockNameSpace
{
    public class LockInterfaceInvoke
    {
        private string _lockInterfaceCode;
        private string _lockUnlock;
        private Int32? _lockCardNum;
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
        [DllImport("LCRFRW32.dll")]
        public static extern Int32 mif_selecom(Int32 com, Int32 baud);
        [DllImport("LCRFRW32.dll")]
        public static extern Int32 tem_readmsdata1(StringBuilder BH, StringBuilder buff);
        [DllImport("LCRFRW32.dll")]
        public static extern Int32 tem_writemsdata1(string BH, string fksj, Int32 xh, Int32 sjdw, Int32 sjlength, Int32 gs);
        [DllImport("LCRFRW32.dll")]
        public static extern Int32 mif_closecom();

        /// <summary>
        /// Keys are matched by exact string equality, and unknown keys are ignored. A null value
        /// throws on ToString for the string fields. For LockCardNum a null value is turned into 0
        /// first, and for the two time keys Convert.ToDateTime turns null into DateTime.MinValue.
        /// </summary>
        public void Assignment(Hashtable paramInfo)
        {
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
                    this._lockBeginTime = Convert.ToDateTime(entry.Value);
                }
                else if (entry.Key.Equals("LockEndTime"))
                {
                    this._lockEndTime = Convert.ToDateTime(entry.Value);
                }
            }
        }

        /// <summary>
        /// Touches neither paramInfo nor the port; it only reports "Success" and hands back a null
        /// cardData.
        /// </summary>
        public string InitDevice(Hashtable paramInfo, out string cardData)
        {
            string result = "Success";
            cardData = null;
            return result;
        }

        /// <summary>
        /// mif_selecom reports success with 0. Any other value is put into the returned message,
        /// and the port is not closed on that path.
        /// </summary>
        private string openport(int port)
        {
            string result = null;
            Int32 baud = 9600;
            Int32 openResult = mif_selecom(port, baud);
            if (openResult == 0)
            {
                result = "Success";
            }
            else
            {
                result = "打开端口失败,错误代码" + openResult.ToString();
            }
            return result;
        }

        public string ReadLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            string result = null;
            cardData = "";
            // The native read fills the card number into ka_HAO. Only its first eight characters
            // are returned, and ToString(0, 8) throws ArgumentOutOfRangeException if fewer than
            // eight were written.
            StringBuilder ka_HAO = new StringBuilder(9);
            StringBuilder date_buf = new StringBuilder(1024);
            // LockParam1 holds the port number as text: null converts to 0, and non-numeric text
            // throws FormatException before any port is opened.
            string commResult = openport(Convert.ToInt32(this._lockParam1));
            if (commResult.Equals("Success"))
            {

                Int32 readResult = tem_readmsdata1(ka_HAO, date_buf);
                if (readResult == 0)
                {
                    result = "Success";
                    cardData = ka_HAO.ToString(0, 8);
                    // The port is closed on both the success and the failure branch, so the next
                    // operation can open it again.
                    mif_closecom();
                }
                else
                {
                    result = "错误代码" + readResult.ToString();
                    mif_closecom();
                }
                return result;
            }
            else
                return commResult;
        }

        public string MakeLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            string result = null;
            cardData = "";

            // The card is written for the group held in LockNum and for the validity window
            // running from LockBeginTime to LockEndTime.
            string BH = this._lockNum;     //组别号码
            string fksj;     //开门时间
            // The card serial number is fixed at 50 for every card made here.
            Int32 xh = 50;      //卡序号
            Int32 sjdw;         //0小时 1天 2月 3年
            Int32 sjlength;     //有效使用时间
            // gs is read from LockParam3 and is passed to the native write unchanged.
            Int32 gs = Convert.ToInt32(this._lockParam3);
            // The start time is cut to the hour in the yyMMddHH form, so minutes and seconds of
            // LockBeginTime are dropped.
            fksj = this._lockBeginTime.ToString("yyMMddHH");
            string commresult = openport(Convert.ToInt32(this._lockParam1));
            if (commresult.Equals("Success"))
            {
                //选择有效单位
                if ((this._lockEndTime - this._lockBeginTime.Date.AddHours(this._lockBeginTime.Hour)).TotalHours <= 63)
                {
                    sjdw = 0;
                    sjlength = (Int32)Math.Ceiling((this._lockEndTime - this._lockBeginTime.Date.AddHours(this._lockBeginTime.Hour)).TotalHours);
                }
                else if ((this._lockEndTime - this._lockBeginTime).TotalDays <= 63)
                {
                    sjdw = 1;
                    sjlength = (Int32)(this._lockEndTime.Date - this._lockBeginTime.Date).TotalDays;
                }
                else if ((this._lockEndTime - this._lockBeginTime).TotalDays <= 450)
                {
                    sjdw = 2;
                    sjlength = (Int32)Math.Ceiling((this._lockEndTime.Date - this._lockBeginTime.Date).TotalDays / 30);
                }
                else
                {
                    sjdw = 3;
                    sjlength = (Int32)Math.Ceiling((this._lockEndTime.Date - this._lockBeginTime.Date).TotalDays / 365);
                }
                //控制器返回结果
                Int32 writeResult = tem_writemsdata1(BH, fksj, xh, sjdw, sjlength, gs);
                if (writeResult == 0)
                {
                    result = "Success";
                    mif_closecom();
                }
                else
                {
                    result = "错误代码：" + writeResult.ToString();
                    mif_closecom();
                }
                return result;
            }
            else
                return commresult;
        }

        public string ClearLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            string result = null;
            cardData = null;

            string BH = this._lockNum;	//组别号码
            // Clearing writes fixed values to the LockNum group: an all-zero start time, serial 0,
            // an hour unit with length 1, and gs 0.
            string fksj = "00000000";
            int xh = 0;
            int sjdw = 0;
            int sjlength = 1;
            int gs = 0;
            string commResult = openport(Convert.ToInt32(this._lockParam1));
            if (commResult.Equals("Success"))
            {
                Int32 writeResult = tem_writemsdata1(BH, fksj, xh, sjdw, sjlength, gs);
                if (writeResult == 0)
                {
                    result = "Success";
                    mif_closecom();
                }
                else
                {
                    result = "错误代码" + writeResult.ToString();
                    mif_closecom();
                }
                return result;
            }
            else
                return commResult;
        }

        /// <summary>
        /// Only loads the parameters into the fields; it does not call the native library.
        /// </summary>
        public string DisposeDevice(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = null;
            return "Success";
        }
    }
}
