/*
 * Issues, reads and erases guest cards for a lock through functions exported by a native
 * card-encoder library. Each public operation first copies settings from a Hashtable into instance
 * fields through Assignment. It then reads the device number from LockParam2, calls one native
 * function, and returns "Success" or an error string that includes the native return code. The
 * static cardcount is shared by every instance and is passed as the card number when a card is
 * issued.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace LockNameSpace
{
    public class LockInterfaceInvoke
    {
        /// <summary>
        /// Set only by Assignment. A key that is missing from a later table leaves the value from
        /// an earlier call on the same instance in place.
        /// </summary>
        private string _lockInterfaceCode;
        private string _lockUnlock;
        /// <summary>
        /// Holds 0 when the supplied value is null, because Assignment substitutes 0 before
        /// converting.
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
        /// <summary>
        /// Stays DateTime.MinValue until a LockEndTime entry is assigned. MakeLockCard formats it
        /// into the card's expiry.
        /// </summary>
        private DateTime _lockEndTime;

        private static int  daicount = 0;
        /// <summary>
        /// Shared across all instances. It cycles through 0 to 15, so it always fits the byte card
        /// number passed to WriteGuestCard.
        /// </summary>
        private static int  cardcount = 0;
        /// <summary>
        /// 蜂鸣。sc-蜂鸣时间单位是毫秒
        /// </summary>
        [System.Runtime.InteropServices.DllImport("K9RF.dll", EntryPoint = "Buzzer")]
        public static extern int Buzzer(int sc);

        /// <summary>
        /// 获取动态库版本。aType-版本信息
        /// </summary>
        [System.Runtime.InteropServices.DllImport("K9RF.dll", EntryPoint = "GetDLLVersionA")]
        public static extern int GetDLLVersionA(byte[] aType);

        /// <summary>
        /// 设备id。dlscoid-设备号
        /// </summary>

        [System.Runtime.InteropServices.DllImport("K9RF.dll", EntryPoint = "Getcoid")]
        public static extern int Getcoid(byte[] dlscoid);

        /// <summary>
        /// 读卡。carddata-读到的卡数据
        /// </summary>
        [System.Runtime.InteropServices.DllImport("K9RF.dll", EntryPoint = "ReadCard")]
        public static extern int ReadCard(byte[] carddata);

        /// <summary>
        /// 销卡。coid-设备号，carddata-卡内容
        /// </summary>
        [System.Runtime.InteropServices.DllImport("K9RF.dll", EntryPoint = "CardErase")]
        public static extern int CardErase(int coid, byte[] carddata);

        /// <summary>
        /// 发卡
        /// </summary>
        [System.Runtime.InteropServices.DllImport("K9RF.dll", EntryPoint = "WriteGuestCard")]
        public static extern int WriteGuestCard(int dlscoid, byte cardno, byte dai, byte llock, char[] EDate, char[] RoomNo, byte[] cardhexstr);

        /// <summary>
        /// 查卡
        /// </summary>
        [System.Runtime.InteropServices.DllImport("K9RF.dll", EntryPoint = "GetGuestCardinfo")]
        public static extern int GetGuestCardinfo(int dlscoid, byte[] carddata, byte[] lockno);

        /// <summary>
        /// Keys are matched with exact, case-sensitive string equality, and unknown keys are
        /// ignored. A null value under a string key makes ToString throw a NullReferenceException.
        /// A date value that cannot be parsed makes Convert.ToDateTime throw.
        /// </summary>
        public void Assignment(Hashtable paramInfo)
        {
            foreach (DictionaryEntry de in paramInfo)
            {
                if (de.Key.Equals("LockInterfaceCode"))
                {
                    _lockInterfaceCode = de.Value.ToString();
                }
                else if (de.Key.Equals("LockUnlock"))
                {
                    _lockUnlock = de.Value.ToString();
                }
                else if (de.Key.Equals("LockCardNum"))
                {
                    // A null value is replaced by 0, and a value such as "12" becomes 12.
                    _lockCardNum = Convert.ToInt32(de.Value ?? 0);
                }
                else if (de.Key.Equals("LockBuild"))
                {
                    _lockBuild = de.Value.ToString();
                }
                else if (de.Key.Equals("LockFloor"))
                {
                    _lockFloor = de.Value.ToString();
                }
                else if (de.Key.Equals("LockNum"))
                {
                    _lockNum = de.Value.ToString();
                }
                else if (de.Key.Equals("LockCom"))
                {
                    _lockCom = de.Value.ToString();
                }
                else if (de.Key.Equals("LockInfo"))
                {
                    _lockInfo = de.Value.ToString();
                }
                else if (de.Key.Equals("LockParam1"))
                {
                    _lockParam1 = de.Value.ToString();
                }
                else if (de.Key.Equals("LockParam2"))
                {
                    _lockParam2 = de.Value.ToString();
                }
                else if (de.Key.Equals("LockParam3"))
                {
                    _lockParam3 = de.Value.ToString();
                }
                else if (de.Key.Equals("LockParam4"))
                {
                    _lockParam4 = de.Value.ToString();
                }
                else if (de.Key.Equals("LockParam5"))
                {
                    _lockParam5 = de.Value.ToString();
                }
                else if (de.Key.Equals("LockBeginTime"))
                {
                    _lockBeginTime = Convert.ToDateTime(de.Value);
                }
                else if (de.Key.Equals("LockEndTime"))
                {
                    _lockEndTime = Convert.ToDateTime(de.Value);
                }
            }
        }

        /// <summary>
        /// 初始化锁
        /// </summary>
        /// <param name="paramInfo">参数</param>
        /// <param name="cardData">卡数据</param>

        public string InitDevice(Hashtable paramInfo , out string cardData)
        {
            // Only loads the parameters. No native call is made here.
            Assignment(paramInfo);
            cardData = null;
            return "Success";
        }

        /// <summary>
        /// 查卡
        /// </summary>
        /// <param name="paramInfo">参数</param>
        /// <param name="carddata">锁号</param>
        public string ReadLockCard(Hashtable paramInfo , out string carddata)
        {
            Assignment(paramInfo);
            carddata = "";
            byte[] lockno = new byte[50];
            byte[] datain = new byte[128];
            int i;
            string s = "";
            // LockParam2 is the device number for the native call. A null string converts to 0,
            // and a non-numeric string throws a FormatException.
            int comno = Convert.ToInt32(_lockParam2);
            int result = GetGuestCardinfo(comno, datain, lockno);
            if (result == 0)
            {
                // The lock number is the first nine bytes the native call wrote into lockno. Each
                // byte value becomes one char with the same code.
                for (i = 0; i < 9; i++)
                {
                    s = s + ((char)lockno[i]).ToString();
                }
                carddata = s;
                return "Success";
            }
            else
            {
                // Any non-zero native result is treated as a failure and reported with its code.
                return "错误代码：" + result.ToString();
            }
        }

        /// <summary>
        /// 发锁卡
        /// </summary>
        /// <param name="paramInfo">参数</param>
        /// <param name="cardData">锁卡数据</param>
        public string MakeLockCard(Hashtable paramInfo ,  out string cardData )
        {
            Assignment(paramInfo);
            cardData = "";
            int i;
            String roomno = this._lockNum;
            byte[] cardhexstr = new byte[128];

            // LockUnlock must parse to a number from 0 to 255, or Convert.ToByte throws an
            // OverflowException. A null string gives 0.
            byte llock = Convert.ToByte(_lockUnlock);
            byte cardno =Convert.ToByte(cardcount);
            char[] RoomNo = new char[9];
            char[] EDate = new char[10];

            int comno = Convert.ToInt32(_lockParam2);
            // The room number needs at least nine characters. Only the first nine are sent, so
            // "0102030015" sends "010203001".
            if (roomno == null || roomno.Length < 9)
            {
                return "房号长度错误";
            }
            for (i = 0; i < 9; i++)
            {
              RoomNo[i] = Convert.ToChar(roomno.Substring(i, 1));
            }
            // This format always yields ten digits: two each for year, month, day, hour and
            // minute. That exactly fills EDate.
            String endDataTime = this._lockEndTime.ToString("yyMMddHHmm");
            for (i = 0; i < 10; i++)
            {
              EDate[i] = Convert.ToChar(endDataTime.Substring(i, 1));
            }
           
            // The third argument is always 0 here. cardhexstr is a 128-byte buffer for the native
            // function to fill.
            int result = WriteGuestCard(comno, cardno, 0, llock, EDate, RoomNo, cardhexstr);
            if (result == 0)
            {
              // The counter advances only after a card is written successfully. It wraps from 15
              // back to 0, so after a successful write at 15 the next card number is 0.
              cardcount++;
              if (cardcount > 15)
              {
                cardcount = 0;
              }
                return "Success";
            }
            else
            {
                return "错误代码:" + result.ToString();
            }
        }

        /// <summary>
        /// 退房
        /// </summary>
        /// <param name="paramInfo">参数</param>
        /// <param name="cardData">卡数据</param>
        public string ClearLockCard(Hashtable paramInfo ,  out string cardData)
        {
            Assignment(paramInfo);
            cardData = "";
            // A 128-byte buffer passed to CardErase together with the device number from
            // LockParam2.
            byte[] carddata = new byte[128];
            int comno = Convert.ToInt32(_lockParam2);
            int result = CardErase(comno, carddata);
            if (result == 0)
            {
                // A 50 ms beep signals a successful erase. A failure produces no beep.
                Buzzer(50);
                return "Success";
            }
            else
            {
                return "错误代码：" + result.ToString();
            }
        }

    }
}
