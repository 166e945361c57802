/*
 * Wraps a native door-lock card library behind methods that each return "Success" or an error
 * string. Every public operation first passes its Hashtable to Assignment, which copies recognised
 * keys into private fields. It then opens the library's database using _lockInfo as the user name
 * and _lockParam2 as the password, and makes one card call. It closes the database on both the
 * success and failure branches. Fields persist between calls, because Assignment only overwrites
 * keys present in the latest table.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace LockNameSpace
{
    /************** 开卡处理类 *******************/
    public class LockInterfaceInvoke
    {

        private string _lockInterfaceCode;	//完整接口类名
        /// <summary>
        /// Only Assignment sets this field; no operation here reads it.
        /// </summary>
        private string _lockUnlock;	//IF|UNLOCK|CARD_NUM|LOCK_BUILD|LOCK_FLOOR|LOCK_NUM|LOCK_COM|LOCK_INFO|LOCK_PARAM1|LOCK_PARAM2|LOCK_PARAM3|LOCK_PARAM4|LOCK_PARAM5|BEGIN_TIME|END_TIME
        /// <summary>
        /// Nullable, so it stays null until a LockCardNum key arrives; a null value for that key
        /// becomes 0 rather than null.
        /// </summary>
        private int? _lockCardNum;	//门卡数量
        private string _lockBuild;	//楼宇号
        private string _lockFloor;	//楼层号
        private string _lockNum;	//门号（房间号）
        private string _lockCom;	//端口号
        private string _lockInfo;	//控制信息
        private string _lockParam1;	//控制参数1
        private string _lockParam2;	//控制参数2
        private string _lockParam3;	//控制参数3
        private string _lockParam4;	//控制参数4
        private string _lockParam5;	//控制参数5
        /// <summary>
        /// Written into card requests as yyMMddHHmm text, so seconds and finer precision are
        /// dropped.
        /// </summary>
        private DateTime _lockBeginTime;	//有效开始时间
        private DateTime _lockEndTime;	//有效结束时间

        /// <summary>
        /// These imports declare no calling convention, so the platform default (stdcall on
        /// Windows) is used, matching the __stdcall signatures noted beside them.
        /// </summary>
        [DllImport("es200601.dll")]
        public static extern int OpenDatabase(string username, string Password); // int __stdcall OpenDatabase(char *username, char *Password)

        [DllImport("es200601.dll")]
        public static extern int CloseDatabase(); // int __stdcall CloseDatabase()

        [DllImport("es200601.dll")]
        public static extern int WriteForbidCard(ref int GetCardNo); // int __stdcall WriteForbidCard(int * GetCardNo)

        [DllImport("es200601.dll")]
        public static extern int WriteGuestCard2(string pcGuestName, int GuestCardType, string pcRoomNo, string pcBeginTime, string pcEndTime, ref int GetCardNo); // int __stdcall WriteGuestCard2(char *GuestName, int GuestCardType, char *RoomNo, char *BeginTime, char *EndTime, int * GetCardNo)

        /// <summary>
        /// Begintime and Endtime are raw pointers, so any caller must supply buffers the native
        /// side can write into.
        /// </summary>
        [DllImport("es200601.dll", CharSet = CharSet.Auto)]
        public static extern int ReadCardData2(ref int GetCardType, ref int GetCardNo, ref int GuestBatchID, ref int RoomNo, [MarshalAs(UnmanagedType.LPArray)] IntPtr Begintime, [MarshalAs(UnmanagedType.LPArray)] IntPtr Endtime); // int __stdcall ReadCardData2(int * GetCardType, int * GetCardNo, int * GuestBatchID, int * RoomNo, char *Begintime, char *Endtime)			

        [DllImport("es200601.dll")]
        public static extern int ReadCardData(ref int GetCardType, ref int GetCardNo); // int __stdcall ReadCardData(int * GetCardType, int * GetCardNo)


        /// <summary>
        /// Copies values whose keys exactly match these case-sensitive names; unmatched keys are
        /// ignored. A null value throws on ToString for string fields. LockCardNum maps null to 0.
        /// The two time keys go through Convert.ToDateTime, which yields DateTime.MinValue for
        /// null.
        /// </summary>
        public void Assignment(Hashtable paramInfo)
        {
            // 参数赋值
            foreach (DictionaryEntry property in paramInfo)
            {
                // Key is an object, so this matches only string keys equal to the literal; keys of
                // any other type fall through every branch.
                if (property.Key.Equals("LockInterfaceCode"))
                {
                    _lockInterfaceCode = property.Value.ToString();
                }
                else if (property.Key.Equals("LockUnlock"))
                {
                    _lockUnlock = property.Value.ToString();
                }
                else if (property.Key.Equals("LockCardNum"))
                {
                    _lockCardNum = Convert.ToInt32(property.Value ?? 0);
                }
                else if (property.Key.Equals("LockBuild"))
                {
                    _lockBuild = property.Value.ToString();
                }
                else if (property.Key.Equals("LockFloor"))
                {
                    _lockFloor = property.Value.ToString();
                }
                else if (property.Key.Equals("LockNum"))
                {
                    _lockNum = property.Value.ToString();
                }
                else if (property.Key.Equals("LockCom"))
                {
                    _lockCom = property.Value.ToString();
                }
                else if (property.Key.Equals("LockInfo"))
                {
                    _lockInfo = property.Value.ToString();
                }
                else if (property.Key.Equals("LockParam1"))
                {
                    _lockParam1 = property.Value.ToString();
                }
                else if (property.Key.Equals("LockParam2"))
                {
                    _lockParam2 = property.Value.ToString();
                }
                else if (property.Key.Equals("LockParam3"))
                {
                    _lockParam3 = property.Value.ToString();
                }
                else if (property.Key.Equals("LockParam4"))
                {
                    _lockParam4 = property.Value.ToString();
                }
                else if (property.Key.Equals("LockParam5"))
                {
                    _lockParam5 = property.Value.ToString();
                }
                else if (property.Key.Equals("LockBeginTime"))
                {
                    _lockBeginTime = Convert.ToDateTime(property.Value);
                }
                else if (property.Key.Equals("LockEndTime"))
                {
                    _lockEndTime = Convert.ToDateTime(property.Value);
                }
            }
        }

        /// <summary>
        /// 初始化设备
        /// </summary>
        /// <returns>"Success"成功。其他失败</returns>
        public string InitDevice(Hashtable paramInfo, out string cardData)
        {
            // Only records the parameters; no native call is made here, so this always reports
            // success.
            Assignment(paramInfo);
            cardData = null;
            return "Success";
        }

        /// <summary>
        /// 读卡
        /// </summary>
        /// <returns>"Success"成功。其他失败</returns>
        public string ReadLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);

            cardData = "";

            // Both values are passed by reference, so the native call can overwrite them; only the
            // card number is reported back.
            int getCardType = 1;
            int getCardNo = 1;

            string username = _lockInfo;
            string Password = _lockParam2;
            // The open result is not checked, so a login failure shows up only as a nonzero code
            // from the following card call.
            OpenDatabase(username, Password);

            int iRet = ReadCardData(ref getCardType, ref getCardNo);  //这条语句可以读到客人卡卡号
            // The native library signals success with 0; any other value is treated as an error
            // code.
            if (iRet == 0)
            {
                cardData = getCardNo.ToString();
                CloseDatabase();
                return "Success";
            }
            else
            {
                CloseDatabase();
                // Reports the raw native code after the error prefix; for example, a return of 3
                // yields the prefix followed by "3".
                return "错误代码：" + iRet.ToString();
            }
        }

        /// <summary>
        /// 开卡
        /// </summary>
        /// <returns>"Success"成功。其他失败</returns>
        public string MakeLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);

            cardData = "";

            // The card does not store the guest name, so a fixed placeholder satisfies the
            // parameter.
            string pcGuestName = "111";             // 锁卡中不存储此字段数据
            // Per the inline note, 39 selects the hotel guest key type.
            int guestCardType = 39;                 // 39 酒店客人钥匙 1发卡器钥匙(无效) 42酒店卡
            // The room number is passed through as text, taken unchanged from LockNum.
            string pcRoomNo = _lockNum;             // 房间号
            string pcBeginTime = _lockBeginTime.ToString("yyMMddHHmm");
            string pcEndTime = _lockEndTime.ToString("yyMMddHHmm");

            // The native call fills in a card number, but cardData stays empty on both branches.
            int getCardNo = 0;

            string username = _lockInfo;
            string Password = _lockParam2;
            OpenDatabase(username, Password);
            // A card is written only for the time window in pcBeginTime and pcEndTime; unset time
            // fields fall back to DateTime.MinValue's formatting.
            int result = WriteGuestCard2(pcGuestName, guestCardType, pcRoomNo, pcBeginTime, pcEndTime, ref getCardNo);

            if (result == 0)
            {
                CloseDatabase();
                return "Success";
            }
            else
            {
                CloseDatabase();
                return "错误代码：" + result.ToString();
            }
        }

        /// <summary>
        /// 清卡
        /// </summary>
        /// <returns>"Success"成功。其他失败</returns>
        public string ClearLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);

            cardData = "";

            int getCardNo = 0;
            string username = _lockInfo;
            string Password = _lockParam2;
            OpenDatabase(username, Password);
            // Writes a forbid card to clear the lock card; the card number it produces is not
            // returned to the caller.
            int result = WriteForbidCard(ref getCardNo);
            if (result == 0)
            {
                CloseDatabase();
                return "Success";
            }
            else
            {
                CloseDatabase();
                return "错误代码：" + result.ToString();
            }
        }
    }
}
