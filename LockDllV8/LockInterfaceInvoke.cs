/*
 * Wraps functions exported by the native LockDll.dll behind a string-result interface driven by
 * Hashtable parameters. Each public operation first runs Assignment to copy recognised entries
 * into private fields, then reads the fields it needs, makes one native call, and maps return code
 * 0 to "Success" and any other code to an error message containing that code. The fields persist
 * on the instance, so a key left out of a later call keeps the value from an earlier call.
 * InitDevice opens the library session with StartSession; the other operations do not check
 * whether that has happened.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Collections;

namespace LockNameSpace
{
    /// <summary>
    /// 酒店门锁接口调用
    /// </summary>
    public class LockInterfaceInvoke
    {
        #region Itm{锁参数}
        /// <summary>
        /// 门锁接口代码
        /// </summary>
        private string _lockInterfaceCode;

        /// <summary>
        /// 门锁开锁
        /// </summary>
        private string _lockUnlock;
        /// <summary>
        /// 门锁发卡数量
        /// </summary>
        private int? _lockCardNum;
        /// <summary>
        /// 门锁楼幢信息
        /// </summary>
        private string _lockBuild;
        /// <summary>
        /// 门锁楼层信息
        /// </summary>
        private string _lockFloor;
        /// <summary>
        /// 门锁房间信息
        /// </summary>
        private string _lockNum;
        /// <summary>
        /// 门锁串口
        /// </summary>
        private string _lockCom;
        /// <summary>
        /// 门锁IP信息
        /// </summary>
        private string _lockInfo;
        /// <summary>
        /// 门锁参数1
        /// </summary>
        private string _lockParam1;
        /// <summary>
        /// 门锁参数2
        /// </summary>
        private string _lockParam2;
        /// <summary>
        /// 门锁参数3
        /// </summary>
        private string _lockParam3;
        /// <summary>
        /// 门锁参数4
        /// </summary>
        private string _lockParam4;
        /// <summary>
        /// 门锁参数5
        /// </summary>
        private string _lockParam5;
        /// <summary>
        /// 门锁开始时间
        /// </summary>
        private DateTime _lockBeginTime;
        /// <summary>
        /// 门锁结束时间
        /// </summary>
        private DateTime _lockEndTime;

        #endregion
        #region Imd{默认的动态链接库方法}
        /// <summary>
        /// Returns a status code; InitDevice treats 0 as success and reports any other value as an
        /// error code.
        /// </summary>
        [DllImport("LockDll.dll", CharSet = CharSet.Ansi)]
        public static extern uint StartSession(int Software, string DBServer, string LogUser, int DBFlag);
        [DllImport("LockDll.dll", CharSet = CharSet.Ansi)]
        public static extern uint EndSession();
        [DllImport("LockDll.dll", CharSet = CharSet.Ansi)]
        public static extern uint ChangeLogUser(string LogUser);
        /// <summary>
        /// CardNo is passed by reference so the library can write a value back; MakeLockCard passes
        /// 0 and does not read it afterwards.
        /// </summary>
        [DllImport("LockDll.dll", CharSet = CharSet.Ansi)]
        public static extern uint NewKey(int Port, string RoomNo, string CommonDoor, string LiftFloor, string TimeStr, string Holder, string IDNo, int Breakfast, int overflag, ref int CardNo);
        [DllImport("LockDll.dll", CharSet = CharSet.Ansi)]
        public static extern uint AddKey(int Port, string RoomNo, string CommonDoor, string LiftFloor, string TimeStr, string Holder, string IDNo, int Breakfast, int overflag, ref int CardNo);
        [DllImport("LockDll.dll", CharSet = CharSet.Ansi)]
        public static extern uint DupKey(int Port, string RoomNo, string CommonDoor, string LiftFloor, string TimeStr, string Holder, string IDNo, int Breakfast, int overflag, ref int CardNo);
        /// <summary>
        /// The native side writes into each StringBuilder, so each builder's capacity sets the
        /// largest buffer the marshaller hands over; ReadLockCard allocates 64 or 128 characters
        /// per field.
        /// </summary>
        [DllImport("LockDll.dll", CharSet = CharSet.Ansi)]
        public static extern uint ReadKeyCard(int Port, StringBuilder RoomNo, StringBuilder CommonDoor, StringBuilder LiftFloor, StringBuilder TimeStr, StringBuilder Holder, StringBuilder IDNo, ref int CardNo, ref int CardStatus, ref int Breakfast);
        [DllImport("LockDll.dll", CharSet = CharSet.Ansi)]
        public static extern uint EraseKeyCard(long Port, int CardNo);
        /// <summary>
        /// EntryPoint binds this private declaration to the same EraseKeyCard export with an int
        /// port; ClearLockCard calls this one, not the public long-typed declaration.
        /// </summary>
        [DllImport("LockDll.dll", CharSet = CharSet.Ansi, EntryPoint = "EraseKeyCard")]
        private static extern uint EraseKeyCardPort(int Port, int CardNo);
        [DllImport("LockDll.dll", CharSet = CharSet.Ansi)]
        public static extern uint CheckOut(string RoomNO, int CardNo);
        [DllImport("LockDll.dll", CharSet = CharSet.Ansi)]
        public static extern uint ReadCardID(int Port, ref uint CardNo);
        #endregion
        #region Mtd{默认的方法}
        /// <summary>
        /// 赋值
        /// </summary>
        /// <param name="paramInfo">传入参数</param>
        public void Assignment(Hashtable paramInfo)
        {
            // Keys are compared with object.Equals against string literals, so matching is
            // case-sensitive, non-string keys never match, and unrecognised keys are ignored
            // without error.
            foreach (DictionaryEntry entry in paramInfo)
            {
                if (entry.Key.Equals("LockInterfaceCode"))
                {
                    // A null value for any string key throws NullReferenceException here, and the
                    // remaining entries are not processed.
                    this._lockInterfaceCode = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockUnlock"))
                {
                    this._lockUnlock = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockCardNum"))
                {
                    // A null value becomes 0 through the ?? operator, while a non-numeric string
                    // makes Convert.ToInt32 throw FormatException.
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
                    // Convert.ToDateTime returns DateTime.MinValue for null and parses strings
                    // with the current culture, so the accepted date text depends on the machine's
                    // locale.
                    this._lockBeginTime = Convert.ToDateTime(entry.Value);
                }
                else if (entry.Key.Equals("LockEndTime"))
                {
                    this._lockEndTime = Convert.ToDateTime(entry.Value);
                }
            }
        }
        /// <summary>
        /// 初使化设备
        /// </summary>
        /// <param name="paramInfo">参数</param>
        /// <param name="cardData">卡数据</param>
        /// <returns></returns>
        public string InitDevice(Hashtable paramInfo, out string cardData)
        {
            // Fields are refreshed before reading, so callers must pass LockParam2, LockParam3 and
            // LockParam4 here or in an earlier call.
            Assignment(paramInfo);
            cardData = null;

            //门锁的第三方DLL处理
            int Software = Convert.ToInt32(this._lockParam2);
            string DBServer = this._lockParam3;
            string LogUser = "";
            // LockParam2 and LockParam4 go through Convert.ToInt32, which yields 0 for a null
            // field and throws for text that is not an integer.
            int DBFlag = Convert.ToInt32(this._lockParam4);

            // The session is opened with the software type from LockParam2, the server from
            // LockParam3 and the flag from LockParam4.
            uint result = StartSession(Software, DBServer, LogUser, DBFlag);

            if (result == 0)
            {
                //成功
                return "Success";
            }
            else
            {
                // MakeLockCard builds the same message with an ASCII colon instead of this
                // full-width one, so callers parsing the text must accept both.
                return "错误代码：" + result.ToString();
            }
        }
        /// <summary>
        /// 读锁卡
        /// </summary>
        /// <param name="paramInfo">参数</param>
        /// <param name="cardData">卡数据</param>
        /// <returns></returns>
        public string ReadLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = "";

            //门锁的第三方DLL处理
            uint result;
            int Port, intValue, intValue4, intValue5;
            // Each buffer starts empty with a fixed capacity; ReadKeyCard fills them, and only the
            // first is read back.
            StringBuilder poRoom = new StringBuilder("", 64), pdCommDoor = new StringBuilder("", 64), plevel = new StringBuilder("", 64),
                pBeginEndTime = new StringBuilder("", 64),
                pmsHostName = new StringBuilder("", 128), plastinfo = new StringBuilder("", 128);

            // The port comes from LockParam1, the same field MakeLockCard and ClearLockCard use.
            Port = Convert.ToInt32(this._lockParam1);
            int num = 0;
            intValue4 = num;
            intValue5 = num;
            intValue = num;
            // Buffers go in by position: poRoom fills RoomNo, pmsHostName CommonDoor, plastinfo
            // LiftFloor, pBeginEndTime TimeStr, pdCommDoor Holder, plevel IDNo; intValue receives
            // CardNo, intValue5 CardStatus and intValue4 Breakfast.
            result = ReadKeyCard(Port, poRoom, pmsHostName, plastinfo, pBeginEndTime, pdCommDoor, plevel, ref intValue, ref intValue5, ref intValue4);
            if (result == 0)
            {
                //成功
                cardData =   poRoom.ToString();
                // Only the room text reaches cardData; the other buffers and the returned card
                // number, status and breakfast values are discarded.
                return "Success";
            }
            else
            {
                return "错误代码：" + result.ToString();
            }
        }
        /// <summary>
        /// 在指定锁上，生成一张锁卡
        /// </summary>
        /// <param name="paramInfo">参数</param>
        /// <param name="cardData">卡数据</param>
        /// <returns></returns>
        public string MakeLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = "";

            //门锁的第三方DLL处理
            uint result;
            int Port = Convert.ToInt32(this._lockParam1);
            int breakfast = 1;
            int overFlag = 0;
            // The room number comes from LockNum, so that key must be supplied for the card to
            // name a room.
            string RoomNo = this._lockNum;
            string CommonDoor = null;
            string LiftFloor = null;
            // Begin and end times are each formatted as twelve digits and joined into 24
            // characters; a time never assigned is DateTime.MinValue and formats as 000101010000.
            string TimeStr = this._lockBeginTime.ToString("yyyyMMddHHmm") + this._lockEndTime.ToString("yyyyMMddHHmm");
            int CardNo = 0;

            // The null strings for CommonDoor, LiftFloor, Holder and IDNo are marshalled as null
            // pointers, with breakfast fixed at 1 and overflag at 0.
            result = NewKey(Port, RoomNo, CommonDoor, LiftFloor, TimeStr,
                            null, null, breakfast, overFlag, ref CardNo);

            if (result == 0)
            {
                //成功
                return "Success";
            }
            else
            {
                // On failure cardData stays an empty string, as on success, because no card data
                // is produced here.
                return "错误代码:" + result.ToString();
            }
        }
        /// <summary>
        /// 清卡
        /// </summary>
        /// <param name="paramInfo">参数</param>
        /// <param name="cardData">卡数据</param>
        /// <returns></returns>
        public string ClearLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = null;

            //门锁的第三方DLL处理
            uint result = 0;
            int Port = Convert.ToInt32(this._lockParam1);
            // The card number argument is always 0, so no specific card number is passed to the
            // erase call.
            result = EraseKeyCardPort(Port, 0);

            if (result == 0)
            {
                //成功
                return "Success";
            }
            else
            {
                return "错误代码：" + result.ToString();
            }
        }
        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="paramInfo">参数</param>
        /// <param name="cardData">卡数据</param>
        /// <returns></returns>
        public string DisposeDevice(Hashtable paramInfo, out string cardData)
        {
            // Only updates the fields and reports success; no native function is called, so any
            // open session stays as it was.
            Assignment(paramInfo);
            cardData = null;
            //成功
            return "Success";
        }
        #endregion
    }
}
