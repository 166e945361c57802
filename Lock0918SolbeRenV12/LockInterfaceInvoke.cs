/*
 * Drives a native card encoder through proRFL.dll to read, write and erase guest lock cards and to
 * open and close the device. Each of the five operation methods first runs Assignment to copy a
 * Hashtable of settings into private fields. It then calls the native functions with a fixed
 * device argument of 0x01 and turns their integer codes into a message, where "Success" means the
 * step worked and any other text describes the failure. Card data comes back through an out
 * string. The settings fields and the shared 128-byte buffer live on the instance and carry over
 * between calls.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Text;

namespace LockNameSpace
{
    public class LockInterfaceInvoke
    {
        /// <summary>
        /// These settings are filled only by Assignment and never reset, so a key missing from a
        /// later Hashtable keeps the value set by an earlier call.
        /// </summary>
        private string _lockInterfaceCode= null;
        private string _lockUnlock= null;
        /// <summary>
        /// Nullable so it can stay unset; MakeLockCard converts it with Convert.ToInt32, which
        /// turns a null into 0.
        /// </summary>
        private  int? _lockCardNum = null;
        private string _lockBuild = null;
        private string _lockFloor = null;
        private string _lockNum = null;
        private  string _lockCom = null;
        private string _lockInfo = null;
        private string _lockParam1 = null;
        private string _lockParam2 = null;
        private string _lockParam3 = null;
        private string _lockParam4 = null;
        private string _lockParam5 = null;
        /// <summary>
        /// If no time key is ever passed these stay DateTime.MinValue, which MakeLockCard formats
        /// as "0101010000".
        /// </summary>
        private DateTime _lockBeginTime;
        private DateTime _lockEndTime;

        /// <summary>
        /// The callers here treat a return of 0 from these native functions as success and any
        /// other value as an error code.
        /// </summary>
        [DllImport("proRFL.dll")]
        public static extern int GetDLLVersion(StringBuilder bufVer);
        [DllImport("proRFL.dll")]
        public static extern int initializeUSB(byte d12);
        [DllImport("proRFL.dll")]
        public static extern void CloseUSB(byte d12);
        [DllImport("proRFL.dll")]
        public static extern int Buzzer(int d12, byte t);
        [DllImport("proRFL.dll")]
        public static extern int GuestCard(int d12, int dlsCosID, int CardNo, int dai, byte LLock, byte pdoors, string BDate, string EDate, string LockNo, StringBuilder cardHexStr);
        [DllImport("proRFL.dll")]
        public static extern int GuestCard1(int d12, int dlsCosID, int CardNo, int dai, byte LLock, byte pdoors, string BDate, string EDate, string LockNo, StringBuilder cardHexStr);
        [DllImport("proRFL.dll")]
        public static extern int ReadCard(int d12, byte[] buffData );
        [DllImport("proRFL.dll")]
        public static extern int CardErase(int d12,int dlsCoID, byte[] cardHexStr);
        [DllImport("proRFL.dll")]
        public static extern int LimitCard(int d12, int dlsCoID, byte CardNo, byte dai, byte[] BDate, byte[] LCard, StringBuilder cardHexStr);
        [DllImport("proRFL.dll")]
        public static extern int GetCardTypeByCardDataStr(byte[] cardHexStr, byte[] CardType);
        [DllImport("proRFL.dll")]
        public static extern int GetGuestLockNoByCardDataStr(int dlsCoID, byte[] cardHexStr, byte[] LockNo);
        [DllImport("proRFL.dll")]
        public static extern int GetGuestETimeByCardDataStr(int dlsCoID, string cardHexStr, string ETime);



        /// <summary>
        /// ReadCard fills this card buffer, and ReadLockCard and ClearLockCard then pass the same
        /// array to the decode and erase calls. MakeLockCard uses its length as the output
        /// capacity.
        /// </summary>
        private byte[] buffData = new byte[128];


        /// <summary>
        /// Copies recognised keys into fields; the order of entries doesn't matter because each key
        /// sets its own field, and unknown keys are ignored.
        /// </summary>
        public void Assignment(Hashtable paramInfo)
        {
            foreach (DictionaryEntry de in paramInfo)
            {
                // Object.Equals on a string key is an exact, case-sensitive match, so "lockinfo"
                // would be skipped.
                if (de.Key.Equals("LockInterfaceCode"))
                {
                    this._lockInterfaceCode = de.Value.ToString();
                }
                else if (de.Key.Equals("LockUnlock"))
                {
                    this._lockUnlock = de.Value.ToString();
                }
                else if (de.Key.Equals("LockCardNum"))
                {
                    // A null value becomes 0 through the ?? operator; a string such as "12"
                    // converts to 12.
                    this._lockCardNum = Convert.ToInt32(de.Value ?? 0); ;
                }
                else if (de.Key.Equals("LockBuild"))
                {
                    this._lockBuild = de.Value.ToString(); ;
                }
                else if (de.Key.Equals("LockFloor"))
                {
                    this._lockFloor = de.Value.ToString(); ;
                }
                else if (de.Key.Equals("LockNum"))
                {
                    this._lockNum = de.Value.ToString(); ;
                }
                else if (de.Key.Equals("LockCom"))
                {
                    this._lockCom = de.Value.ToString(); ;
                }
                else if (de.Key.Equals("LockInfo"))
                {
                    this._lockInfo = de.Value.ToString(); ;
                }
                else if (de.Key.Equals("LockParam1"))
                {
                    this._lockParam1 = de.Value.ToString(); ;
                }
                else if (de.Key.Equals("LockParam2"))
                {
                    this._lockParam2 = de.Value.ToString(); ;
                }
                else if (de.Key.Equals("LockParam3"))
                {
                    this._lockParam3 = de.Value.ToString(); ;
                }
                else if (de.Key.Equals("LockParam4"))
                {
                    this._lockParam4 = de.Value.ToString(); ;
                }
                else if (de.Key.Equals("LockParam5"))
                {
                    this._lockParam5 = de.Value.ToString(); ;
                }
                else if (de.Key.Equals("LockBeginTime"))
                {
                    // Convert.ToDateTime parses a string using the current culture's date formats.
                    this._lockBeginTime = Convert.ToDateTime(de.Value);
                }
                else if (de.Key.Equals("LockEndTime"))
                {
                    this._lockEndTime = Convert.ToDateTime(de.Value);
                }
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

            this.Assignment(paramInfo);
            string resMsg = "Success";
            int res;
            byte d12 = 0x01;
            cardData = null;
            // A null _lockInfo converts to 0, and non-numeric text throws FormatException before
            // the card is touched.
            int dlsCoID = Convert.ToInt32(_lockInfo);
            // The library writes the guest lock number into these eight bytes.
            byte[] LockNo = new byte[8];

            // The card must be read first because the lock number is decoded from the raw data in
            // buffData.
            res = ReadCard(d12, this.buffData);

            if (res == 0)
            {
                int err = GetGuestLockNoByCardDataStr(dlsCoID, buffData, LockNo);
                if (err == 0)
                {
                    // All eight bytes are decoded with the system default code page, so bytes the
                    // library leaves at zero stay in the string as '\0' characters.
                    string strLockNo = System.Text.Encoding.Default.GetString(LockNo);
                    cardData = strLockNo;
                    resMsg = "Success";
                }
                else
                {
                    // Only codes 1 to 3 have messages; any other nonzero code leaves resMsg at
                    // "Success" and cardData null.
                    if (err == 1)
                    {
                        resMsg = "数据串无效";
                    }
                    else if (err == 2)
                    {
                        resMsg = "非本酒店卡";

                    }
                    else if (err == 3)
                    {
                        resMsg = "不是宾客卡";
                    }
                }

            }
            else
            {
                // The read error code is appended so the caller can tell it apart from decode
                // failures.
                resMsg = "读卡失败,错误代码" + res.ToString();
            };
            return resMsg;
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
            int res;
            byte d12 = 0x01;

            int dlsCoID = Convert.ToInt32(_lockInfo);
            string roomNo, mbeginTime, mendTime;
            string resMsg = "Success";

          


            roomNo = _lockNum;
            // The times become ten digits, two each for year, month, day, hour and minute; 14:05
            // on the 3rd of a month gives day "03", hour "14" and minute "05" in positions five to
            // ten.
            mbeginTime = _lockBeginTime.ToString("yyMMddHHmm");
            mendTime = _lockEndTime.ToString("yyMMddHHmm");


            // The native call writes the encoded card data into this builder, so its capacity is
            // taken from the 128-byte buffer.
            StringBuilder cardHexStr = new StringBuilder(this.buffData.Length);
            cardData = null;
            // A missing LockCardNum reaches here as null and becomes card number 0.
            int CardNo = Convert.ToInt32(_lockCardNum);
            // dai, LLock and pdoors are always passed as 0, so these options can't be set from
            // paramInfo.
            int dai = 0;
            byte LLock = 0;  //内部锁住标志
            byte pdoors = 0;
            res = GuestCard(d12, dlsCoID, CardNo, dai, LLock, pdoors,  mbeginTime, mendTime, roomNo, cardHexStr);
            if (res == 0)
            {
                // The buzzer sounds only after a card has been written.
                Buzzer(d12, 20);
                cardData = cardHexStr.ToString();
                resMsg = "Success";
            }
            else
            {
                resMsg = "制卡失败,错误代码" + res.ToString();
            };



            return resMsg;
        }
        /// <summary>
        /// 清卡
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <param name="cardData"></param>
        /// <returns></returns>
        public string ClearLockCard(Hashtable paramInfo, out string cardData)
        {
            this.Assignment(paramInfo);
            string resMsg = "Success";
            byte d12 = 0x01;
            // Unlike the other methods this returns an empty string rather than null, and erasing
            // never fills it.
            cardData = "";
            int dlsCoID = Convert.ToInt32(_lockInfo);

            // CardErase takes the card's current data, so a failed read stops before any erase is
            // tried.
            int res = ReadCard(d12, this.buffData);
            if (res == 0)
            {
                int err = CardErase(d12,  dlsCoID, this.buffData);
                if (err == 0)
                {
                    Buzzer(d12, 20);
                    resMsg = "Success";
                }
                else
                {
                    // The erase code and the read code in the else branch get different messages,
                    // so a caller can tell which step failed.
                    resMsg = "清卡失败,错误代码" + err.ToString();
                }
            }
            else
            {
                resMsg = "清卡失败,获取卡片数据失败错误代码" + res.ToString();

            };
            return resMsg;
        }
        /// <summary>
        /// 初始化设备
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <param name="cardData"></param>
        /// <returns></returns>
        public string InitDevice(Hashtable paramInfo, out string cardData)
        {
            this.Assignment(paramInfo);
            byte d12 = 0x01;

            cardData = null;

            // Opens the device with the same 0x01 argument that DisposeDevice later passes to
            // CloseUSB.
            int res = initializeUSB(d12);
            if (res != 0)
            {
                return  "打开USB失败";
            }
            return "Success";
        }
        /// <summary>
        /// 释放设备 退出时需要释放
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <param name="cardData"></param>
        /// <returns></returns>
        public string DisposeDevice(Hashtable paramInfo, out string cardData)
        {
            // Assignment still runs, so settings passed here persist into later calls even though
            // closing uses none of them.
            this.Assignment(paramInfo);   
            cardData = null;
            byte d12 = 0x01;
            // CloseUSB returns nothing, so this method reports "Success" whatever happens in the
            // library.
            CloseUSB(d12);
            return "Success";
        }




    }
}
