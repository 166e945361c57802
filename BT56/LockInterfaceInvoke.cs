using System;
using System.Text;
using System.Collections;
using System.Runtime.InteropServices;
namespace LockNameSpace
{
    public class LockInterfaceInvoke
    {
        [DllImport("btLock56.dll")]
        public static extern Int32 Read_Guest_Card(Int32 AReaderType, Int32 ACardType, Int32 APort, Int32 ASector, Int32 ABlock, StringBuilder AHotelPwd, ref Int32 ALockNo, ref Int32 AStartSuite, ref Int32 AEndSuite, ref Int32
           ACardID, ref Int32 ASubCardID, StringBuilder ATime);
        [DllImport("btLock56.dll")]
        public static extern Int32 Write_Guest_Card(Int32 AReaderType, Int32 ACardType, Int32 APort, Int32 ASector, Int32 ABlock, StringBuilder AHotelID, StringBuilder AHotelPwd, Int32 ALockNo, Int32 AStartSuite, Int32
           AEndSuite, Int32 ACardID, Int32 ASubCardID, StringBuilder ATime);
        [DllImport("btLock56.dll")]
        public static extern Int32 Read_Card(Int32 AReaderType, Int32 ACardType, Int32 APort, Int32 ASector, Int32 ABlock, StringBuilder AHotelPwd, StringBuilder AReceive);
        [DllImport("btLock56.dll")]
        public static extern Int32 Write_Card(Int32 AReaderType, Int32 ACardType, Int32 APort, Int32 ASector, Int32 ABlock, StringBuilder AHotelPwd, StringBuilder ASend);
        [DllImport("btLock56.dll")]
        public static extern Int32 Write_Card(Int32 Aport, Int32 ABaud, Int32 ShortBeep, Int32 LongBeep);
        /// <summary>
        /// These fields hold state between calls: a key missing from a later hashtable leaves the
        /// value from the previous Assignment in place.
        /// </summary>
        string _lockInterfaceCode;  //接口编码；
        string _lockUnlock;  // 门锁开锁方式
        /// <summary>
        /// A null value under LockCardNum is stored as 0 through the ?? 0 fallback, not as null.
        /// </summary>
        int? _lockCardNum;   // 发卡数量
        string _lockBuild; // 楼号
        string _lockFloor; //层号
        string _lockNum; //房间号
        string _lockCom; // 门锁串口
        /// <summary>
        /// The card methods parse this as the room number and pass it in the sector position of the
        /// native call.
        /// </summary>
        string _lockInfo;  // 门锁扩展接口信息
        string _lockParam1; //参数1 com串口
        string _lockParam2; // 参数2 发卡器型号
        string _lockParam3; // 参数3 卡类型
        string _lockParam4; // 参数4酒店密码
        string _lockParam5; // 参数5系统授权号或用户组号
        DateTime _lockBeginTime;
        /// <summary>
        /// MakeLockCard formats this as the expiry. If LockEndTime was never supplied it stays
        /// DateTime.MinValue, which formats as "0101010000".
        /// </summary>
        DateTime _lockEndTime;
        /// <summary>
        /// Copies known keys from the hashtable into the fields that the card methods read. Keys
        /// are compared by object Equals, so only exact, case-sensitive strings match, and unknown
        /// keys are ignored. A null value under a string key throws NullReferenceException on
        /// ToString, while Convert.ToDateTime turns a null value into DateTime.MinValue.
        /// </summary>
        public void Assignment(Hashtable paramInfo)
        {
            foreach (DictionaryEntry objParam in paramInfo)
            {
                if (objParam.Key.Equals("LockInterfaceCode"))
                {
                    _lockInterfaceCode = objParam.Value.ToString();
                }
                else if (objParam.Key.Equals("LockUnlock"))
                {
                    _lockUnlock = objParam.Value.ToString();
                }
                else if (objParam.Key.Equals("LockCardNum"))
                {
                    _lockCardNum = Convert.ToInt32(objParam.Value ?? 0);
                }
                else if (objParam.Key.Equals("LockBuild"))
                {
                    _lockBuild = objParam.Value.ToString();
                }
                else if (objParam.Key.Equals("LockFloor"))
                {
                    _lockFloor = objParam.Value.ToString();
                }
                else if (objParam.Key.Equals("LockNum"))
                {
                    _lockNum = objParam.Value.ToString();
                }
                else if (objParam.Key.Equals("LockCom"))
                {
                    _lockCom = objParam.Value.ToString();
                }
                else if (objParam.Key.Equals("LockInfo"))
                {
                    _lockInfo = objParam.Value.ToString();
                }
                else if (objParam.Key.Equals("LockParam1"))
                {
                    _lockParam1 = objParam.Value.ToString();
                }
                else if (objParam.Key.Equals("LockParam2"))
                {
                    _lockParam2 = objParam.Value.ToString();
                }
                else if (objParam.Key.Equals("LockParam3"))
                {
                    _lockParam3 = objParam.Value.ToString();
                }
                else if (objParam.Key.Equals("LockParam4"))
                {
                    _lockParam4 = objParam.Value.ToString();
                }
                else if (objParam.Key.Equals("LockParam5"))
                {
                    _lockParam5 = objParam.Value.ToString();
                }
                else if (objParam.Key.Equals("LockBeginTime"))
                {
                    _lockBeginTime = Convert.ToDateTime(objParam.Value);
                }
                else if (objParam.Key.Equals("LockEndTime"))
                {
                    _lockEndTime = Convert.ToDateTime(objParam.Value);
                }
            }
        }
        /// <summary>
        /// Makes no device call and ignores paramInfo. It only returns "Success" with an empty
        /// cardData.
        /// </summary>
        public string InitDevice(Hashtable paramInfo, out string cardData)
        {
            cardData = "";
            return "Success";
        }
        /// <summary>
        /// Static, so every instance shares it. It is incremented after each successful write in
        /// MakeLockCard and ClearLockCard.
        /// </summary>
        private static int count = 1;
        /// <summary>
        /// Runs Assignment first so the fields reflect this call's hashtable, then converts them.
        /// Convert.ToInt32 on a string gives 0 for null and throws FormatException for text that is
        /// not a number, so bad parameters surface as exceptions rather than as a return string.
        /// </summary>
        public string MakeLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = "";
            int port = Convert.ToInt32(_lockParam1);//串口
            int readerType = Convert.ToInt32(_lockParam2);//发卡器型号
            int room = Convert.ToInt32(_lockInfo);//房间号
            int cardType = Convert.ToInt32(_lockParam3);//卡类型
            StringBuilder hotelPWD = new StringBuilder(_lockParam4);//酒店密码
            StringBuilder suitPassWord = new StringBuilder(_lockParam5);//系统授权号
            int baseBuildID = Convert.ToInt32(_lockBuild);//地址码
            int lockArea;//门锁区
            // Maps the card type to the value passed as ACardType. Type 1 gives 0 and then 0x41;
            // type 2 gives 1 and then 0x44. Any other type, including 0 or 3, falls to the default
            // 0x41.
            switch (cardType - 1)
            {
                case 0:
                    lockArea = 0x41;
                    break;
                case 1:
                    lockArea = 0x44;
                    break;
                default:
                    lockArea = 0x41;
                    break;
            }
            int lockNumber = Convert.ToInt32(_lockNum);//门锁号
            // These bytes widen to Int32 for the call. Positionally, onLineWarning fills
            // ASubCardID, baseBuildID fills ACardID, and suitPassWord fills AHotelID.
            byte suiteStart = 0;
            byte suiteEnd = 0;
            byte onLineWarning = 0;
            // The pattern "yyMMddHHmm" produces ten digits, two each for year, month, day, hour
            // and minute, in that order.
            StringBuilder expiryDate = new StringBuilder(_lockEndTime.ToString("yyMMddHHmm"));//时间
            // The block argument is always 0. The room number goes in the sector slot.
            int result = Write_Guest_Card(readerType, lockArea, port, room, 0, suitPassWord, hotelPWD, lockNumber, suiteStart, suiteEnd, baseBuildID, onLineWarning, expiryDate);
            if (result == 0)
            {
                count++;
                return "Success";
            }
            // Any nonzero native code comes back after the prefix "W：", which uses a full-width
            // colon. Reads use "R:" with an ASCII colon and clears use "C：".
            return "W：" + result.ToString();
        }
        /// <summary>
        /// Unlike the write paths, this does not convert _lockBuild, _lockNum or _lockParam5. The
        /// ref variables start at 0 and are filled by the native call.
        /// </summary>
        public string ReadLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = "";
            int port = Convert.ToInt32(_lockParam1);//串口
            int readerType = Convert.ToInt32(_lockParam2);//发卡器型号
            int room = Convert.ToInt32(_lockInfo);//房间号
            StringBuilder hotelPWD = new StringBuilder(_lockParam4);//酒店密码
            int baseBuildId = 0;
            int cardType = Convert.ToInt32(_lockParam3);//卡类型
            int lockArea;//门锁区
            switch (cardType - 1)
            {
                case 0:
                    lockArea = 0x41;
                    break;
                case 1:
                    lockArea = 0x44;
                    break;
                default:
                    lockArea = 0x41;
                    break;
            }
            int lockNumber = 0;
            int suiteStart = 0;
            int suiteEnd = 0;
            int onLineWarning = 0;
            // An empty buffer with the default StringBuilder capacity receives the card time. Its
            // contents are not returned.
            StringBuilder expiryDate = new StringBuilder();
            int result = Read_Guest_Card(readerType, lockArea, port, room, 0, hotelPWD, ref lockNumber, ref suiteStart, ref suiteEnd, ref baseBuildId, ref  onLineWarning, expiryDate);
            if (result == 0)
            {
                // Only the lock number reaches the caller. The suite bounds, card ID, sub-card ID
                // and time read from the card are discarded.
                cardData = lockNumber.ToString();
                return "Success";
            }
            else
            {
                return "R:" + result.ToString();
            }
        }
        /// <summary>
        /// Same argument layout as MakeLockCard, except that a fixed ten-digit time string replaces
        /// _lockEndTime as the expiry. A clear is therefore a guest-card write with that constant.
        /// </summary>
        public string ClearLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = "";
            int port = Convert.ToInt32(_lockParam1);//串口
            int readerType = Convert.ToInt32(_lockParam2);//发卡器型号
            int room = Convert.ToInt32(_lockInfo);//房间号
            int cardType = Convert.ToInt32(_lockParam3);//卡类型
            StringBuilder hotelPWD = new StringBuilder(_lockParam4);//酒店密码
            StringBuilder suitPassWord = new StringBuilder(_lockParam5);//系统授权号
            int baseBuildID = Convert.ToInt32(_lockBuild); //地址码
            int lockArea;//门锁区
            switch (cardType - 1)
            {
                case 0:
                    lockArea = 0x41;
                    break;
                case 1:
                    lockArea = 0x44;
                    break;
                default:
                    lockArea = 0x41;
                    break;
            }
            int lockNumber = Convert.ToInt32(_lockNum);//门锁号
            byte suiteStart = 0;
            byte suiteEnd = 0;
            byte onLineWarning = 0;
            StringBuilder expiryDate = new StringBuilder("1212121200");//时间
            int result = Write_Guest_Card(readerType, lockArea, port, room, 0, suitPassWord, hotelPWD, lockNumber, suiteStart, suiteEnd, baseBuildID, onLineWarning, expiryDate);
            if (result == 0)
            {
                count++;
                return "Success";
            }
            // Failures are prefixed "C：" so callers can tell them apart from write failures.
            return "C：" + result.ToString();
        }
        /// <summary>
        /// Runs Assignment, so the fields change, but makes no device call. It sets cardData to
        /// null, whereas the other methods set an empty string.
        /// </summary>
        public string DisposeDevice(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = null;
            return "Success";
        }
    }
}
