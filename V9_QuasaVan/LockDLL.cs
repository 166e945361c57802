/*
 * Adapts a Hashtable of named parameters to calls into the native V9RF.dll card encoder. Each
 * public operation first calls Assignment to copy the table into private fields. It then builds
 * buffers from those fields and calls one DLL export. A zero return becomes "Success", and any
 * other return becomes an error string carrying the code. _lockParam2 is parsed as the integer
 * passed first to the read, write and erase exports, and a static counter shared by every instance
 * supplies the card number for each written card.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace LockNameSpace
{
    public class LockInterfaceInvoke
    {
        private string _lockInterfaceCode;
        private string _lockUnlock;      
        /// <summary>
        /// Nullable, so it stays null until a "LockCardNum" entry arrives.
        /// </summary>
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
        static int daicount;
        /// <summary>
        /// Static, so every instance in the process shares one sequence of card numbers.
        /// MakeLockCard keeps it between 0 and 15.
        /// </summary>
        static int cardcount;

        [DllImport("V9RF.dll", EntryPoint = "Buzzer")]
        public static extern int Buzzer(int sc);

        [DllImport("V9RF.dll", EntryPoint = "GetDLLVersionA")]
        public static extern int GetDLLVersionA(byte[] aType);

        [DllImport("V9RF.dll", EntryPoint = "Getcoid")]
        public static extern int Getcoid(byte[] dlscoid);

        [DllImport("V9RF.dll", EntryPoint = "ReadCard")]
        public static extern int ReadCard(byte[] carddata);

        [DllImport("V9RF.dll", EntryPoint = "CardEraseA")]
        public static extern int CardEraseA(int coid, byte[] carddata);

        /// <summary>
        /// The room goes in as exactly 6 chars and the end time as exactly 10 chars. The 128-byte
        /// array is an output buffer.
        /// </summary>
        [DllImport("V9RF.dll", EntryPoint = "WriteGuestCardA")]
        public static extern int WriteGuestCardA(int dlscoid, byte cardno, byte dai, byte llock, char[] EDate, char[] RoomNo, byte[] cardhexstr);

        [DllImport("V9RF.dll", EntryPoint = "GetGuestCardinfoA")]
        public static extern int GetGuestCardinfoA(int dlscoid, byte[] carddata, byte[] lockno);

        ///  <summary>
        ///  输入参数
        ///  </summary>
        ///  <param name="paramInfo">
        ///  "LockInterfaceCode"  //锁接口代码
        ///  "LockUnlock"//锁类型码,0是退房（注销卡),1-13是开房
        ///  "LockCardNum"//发卡张数
        ///  "LockBuild"  //楼栋
        ///  "LockFloor"  //楼层
        ///  "LockNum"    //房间
        ///  "LockCom"    //端口号
        ///  "LockInfo"   //备用
        ///  "LockParam1"      //备用1
        ///  "LockParam2"      //备用2
        ///  "LockParam3"      //备用3
        ///  "LockParam4"      //备用4
        ///  "LockParam5"      //备用5
        ///  "LockBeginTime"      //入住时间
        ///  "LockEndTime"      //离店时间
        ///  </param>
        public void Assignment(Hashtable paramInfo)
        {
            //拆分参数
            foreach (DictionaryEntry deItem in paramInfo)
            {
                // Keys that match none of these names are ignored. Fields are only overwritten by
                // entries that are present, so values from an earlier call on the same instance
                // remain in use.
                if (deItem.Key.Equals("LockInterfaceCode"))
                {
                    // Every entry handled with ToString must carry a non-null value, or a
                    // NullReferenceException is thrown.
                    this._lockInterfaceCode = deItem.Value.ToString();
                }
                else if (deItem.Key.Equals("LockUnlock"))
                {
                    this._lockUnlock = deItem.Value.ToString();
                }
                else if (deItem.Key.Equals("LockCardNum"))
                {
                    // A null value becomes 0. A value of "2" becomes 2, and a non-numeric string
                    // throws FormatException.
                    this._lockCardNum = Convert.ToInt32(deItem.Value == null ? 0 : deItem.Value);
                }
                else if (deItem.Key.Equals("LockBuild"))
                {
                    this._lockBuild = deItem.Value.ToString();
                }
                else if (deItem.Key.Equals("LockFloor"))
                {
                    this._lockFloor = deItem.Value.ToString();
                }
                else if (deItem.Key.Equals("LockNum"))
                {
                    this._lockNum = deItem.Value.ToString();
                }
                else if (deItem.Key.Equals("LockCom"))
                {
                    this._lockCom = deItem.Value.ToString();
                }
                else if (deItem.Key.Equals("LockInfo"))
                {
                    this._lockInfo = deItem.Value.ToString();
                }
                else if (deItem.Key.Equals("LockParam1"))
                {
                    this._lockParam1 = deItem.Value.ToString();
                }
                else if (deItem.Key.Equals("LockParam2"))
                {
                    this._lockParam2 = deItem.Value.ToString();
                }
                else if (deItem.Key.Equals("LockParam3"))
                {
                    this._lockParam3 = deItem.Value.ToString();
                }
                else if (deItem.Key.Equals("LockParam4"))
                {
                    this._lockParam4 = deItem.Value.ToString();
                }
                else if (deItem.Key.Equals("LockParam5"))
                {
                    this._lockParam5 = deItem.Value.ToString();
                }
                else if (deItem.Key.Equals("LockBeginTime"))
                {
                    // String values are parsed with the current culture. A null value yields
                    // DateTime.MinValue, which is also the field's value if the key never appears.
                    this._lockBeginTime = Convert.ToDateTime(deItem.Value);
                }
                else if (deItem.Key.Equals("LockEndTime"))
                {
                    this._lockEndTime = Convert.ToDateTime(deItem.Value);
                }
            }
        }

        /// <summary>
        /// 初始化设备
        /// </summary>
        public string InitDevice(Hashtable paramInfo, out string cardData)
        {
            // Only stores the parameters. No DLL function is called, and cardData is returned as
            // null.
            this.Assignment(paramInfo);
            cardData = null;
            return "Success";
        }

        /// <summary>
        /// 读卡
        /// </summary>
        /// <returns>结果</returns>
        public string ReadLockCard(Hashtable paramInfo, out string carddata)
        {
            this.Assignment(paramInfo);
            carddata = "";
            byte[] cardRoomNoData = new byte[50];
            byte[] cardhexstr = new byte[128];
            int retVal;
            string i_resp1 = "";
            string i_resp2 = "";
            string i_resp3 = "";
            string i_resp4 = "";
            string i_resp5 = "";
            // A missing _lockParam2 converts to 0, while a non-numeric one throws FormatException
            // before any DLL call.
            int dlscoid = Convert.ToInt32(_lockParam2);

            // The DLL fills the 50-byte room buffer that is sliced below. The 128-byte card buffer
            // is not read afterwards.
            retVal = GetGuestCardinfoA(dlscoid, cardhexstr, cardRoomNoData);
            if (retVal == 0)
            {
                // Each byte is cast straight to a char. Bytes 0-5, 6-17 and 18-29 fill the first
                // three strings, byte 30 fills the fourth, and bytes 32-39 fill the fifth.
                for (int index = 0; index < 6; index++)
                {
                    i_resp1 += ((char)cardRoomNoData[index]).ToString();
                }
                for (int index = 6; index < 18; index++)
                {
                    i_resp2 += ((char)cardRoomNoData[index]).ToString();
                }
                for (int index = 18; index < 30; index++)
                {
                    i_resp3 += ((char)cardRoomNoData[index]).ToString();
                }
                for (int index = 32; index < 40; index++)
                {
                    i_resp5 += ((char)cardRoomNoData[index]).ToString();
                }
                i_resp4 += ((char)cardRoomNoData[30]).ToString();

                // Only the first six characters, from bytes 0-5, are returned to the caller. For
                // example, room bytes '1','2','0','3','0','5' give "120305".
                carddata = i_resp1;
                return "Success";
            }
            else
            {
                // The message is the error prefix followed by the DLL's non-zero return value.
                return "错误代码：" + retVal.ToString();
            }
        }

        /// <summary>
        /// 制卡
        /// </summary>
        /// <returns>结果</returns>
        public string MakeLockCard(Hashtable paramInfo, out string cardData)
        {
            this.Assignment(paramInfo);
            cardData = "";
            int f;
            // The room number must have at least 6 characters, or Substring throws. Characters
            // past the sixth are not sent.
            string room = _lockNum;
            byte[] cardhex = new byte[128];
            // The value must parse to 0-255, or an exception is raised before the card is written.
            byte unLock = Convert.ToByte(_lockUnlock);
            // Takes the current shared counter as this card's number.
            byte cardno = (byte)cardcount;
            char[] RoomNo = new char[6];
            char[] EDate = new char[10];
            int dlscoid = Convert.ToInt32(_lockParam2);
            for (f = 0; f < 6; f++)
            {
                RoomNo[f] = Convert.ToChar(room.Substring(f, 1));
            }
            // Formats as two-digit year, month, day, hour and minute, giving exactly the 10
            // characters copied into EDate.
            string End = _lockEndTime.ToString("yyMMddHHmm");
            for (f = 0; f < 10; f++)
            {
                EDate[f] = Convert.ToChar(End.Substring(f, 1));
            }
            // The third argument is always passed as 0.
            int retVal = WriteGuestCardA(dlscoid, cardno, 0, unLock, EDate, RoomNo, cardhex);
            if (retVal == 0)
            {
                // The counter advances only after a successful write. It goes from 15 to 16 and is
                // then reset to 0, so card numbers cycle through 0-15.
                cardcount = cardcount + 1;
                if (cardcount > 15)
                {
                    cardcount = 0;
                }
                return "Success";
            }
            else
            {
                // Uses an ASCII colon, whereas the read and erase failures use a full-width colon.
                return "错误代码:" + retVal.ToString();
            }
        }

        /// <summary>
        /// 清空卡中数据。
        /// </summary>
        /// <returns>
        /// 结果。
        /// </returns>
        public string ClearLockCard(Hashtable paramInfo, out string cardData)
        {
            this.Assignment(paramInfo);
            cardData = "";
            byte[] cardhex = new byte[128];
            // Parsed the same way as in ReadLockCard, so a missing value becomes 0.
            int dlscoid = Convert.ToInt32(_lockParam2);
            // The 128-byte buffer is passed for the DLL to fill and is not read afterwards.
            int retVal = CardEraseA(dlscoid, cardhex);
            if (retVal == 0)
            {
                // The buzzer sounds only after a successful erase, never on failure.
                Buzzer(50);
                return "Success";
            }
            else
            {
                return "错误代码：" + retVal.ToString();
            }
        }

    }
}
