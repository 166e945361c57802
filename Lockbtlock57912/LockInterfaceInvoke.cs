/*
 * Drives a native card-encoder library through P/Invoke to write, read and blank guest door cards.
 * Each public operation first calls Assignment to copy its Hashtable into private fields. It then
 * builds native arguments from those fields and maps the native integer result to a string:
 * "Success" for 0, otherwise a message ending in the code. MakeLockCard chains three writes on one
 * card (door, lift, power switch) and stops at the first non-zero result. A static counter shared
 * by every instance supplies the guest index and cycles through 1 to 255.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Text;

namespace LockNameSpace
{
    public class LockInterfaceInvoke
    {
        /// <summary>
        /// Shared by all instances of the class. MakeLockCard passes it as the guest index and
        /// advances it only after a successful door write, going from 255 back to 1.
        /// </summary>
        private static int count = 1;
        private string _lockInterfaceCode;

        /// <summary>
        /// These fields change only in Assignment, which overwrites just the keys present. A key
        /// missing from a later call's Hashtable therefore leaves the value from an earlier call in
        /// place on the same instance.
        /// </summary>
        private string _lockUnlock;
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

        /// <summary>
        /// CharSet.Ansi sends the string arguments as single-byte strings. HotelPwd is a
        /// StringBuilder, so the native side receives a writable buffer.
        /// </summary>
        [DllImport("btlock57L.dll", EntryPoint = "Write_Guest_Card", CharSet = CharSet.Ansi)]
        public static extern int Write_Guest_Card(int Port, int ReaderType, int SectorNo, StringBuilder HotelPwd, int CardNo, int GuestSN, int GuestIdx, string DoorID, string SuitDoor, string PubDoor, string BeginTime, string EndTime);

        /// <summary>
        /// Results come back through the ref ints and the StringBuilder buffers; each buffer's
        /// capacity sets how many characters the native code may write into it.
        /// </summary>
        [DllImport("btlock57L.dll", EntryPoint = "Read_Guest_Card", CharSet = CharSet.Ansi)]
        public static extern int Read_Guest_Card(int Port, int ReaderType, int SectorNo, StringBuilder HotelPwd, ref int CardNo, ref int GuestSN, ref int GuestIdx, StringBuilder DoorID, StringBuilder SuitDoor, StringBuilder PubDoor, StringBuilder BeginTime, StringBuilder EndTime);

        /// <summary>
        /// Each argument is marshalled as a single unsigned byte, so callers must keep values
        /// within 0–255.
        /// </summary>
        [DllImport("btlock57L.dll", EntryPoint = "Reader_Alarm", CharSet = CharSet.Ansi)]
        public static extern int Reader_Alarm([MarshalAs(UnmanagedType.U1)] byte Port, [MarshalAs(UnmanagedType.U1)] byte ReaderType, [MarshalAs(UnmanagedType.U1)] byte AlarmCount);

        /// <summary>
        /// Returns an int serial that MakeLockCard and ClearLockCard use as card number and guest
        /// serial.
        /// </summary>
        [DllImport("btlock57L.dll", EntryPoint = "SerialNo_FromNow", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern int SerialNo_FromNow();

        [DllImport("btlock57L.dll", EntryPoint = "Write_Guest_PowerSwitch", CharSet = CharSet.Ansi)]
        public static extern int Write_Guest_PowerSwitch(int port, int readertype, int sectorno, string powerswitchpwd, int cardno, int guestsex, string doorid, string guestname, string begintime, string endtime, int powerswitchtype, string powerswitchsysemid);

        /// <summary>
        /// liftdata is a StringBuilder so the native side receives a writable buffer.
        /// </summary>
        [DllImport("btlock57L.dll", EntryPoint = "Write_Guest_Lift", CharSet = CharSet.Ansi)]
        public static extern int Write_Guest_Lift(int port, int readertype, int sectorno, StringBuilder hotelpwd, int cardno, int beginaddr, int endaddr, int maxliftaddr, string begintime, string endtime, StringBuilder liftdata);

        [DllImport("btlock57L.dll", EntryPoint = "Read_Guest_PowerSwitch", CharSet = CharSet.Ansi)]
        public static extern int Read_Guest_PowerSwitch(int port, int readertype, int sectorno, StringBuilder powerswitchpwd, ref int cardno, int guestsex, string guestname, string begintime, string endtime, int powerswitchtype);

        [DllImport("btlock57L.dll", EntryPoint = "Read_Guest_Lift", CharSet = CharSet.Ansi)]
        public static extern int Read_Guest_Lift(int port, int readertype, int sectorno, string hotelpwd, int beginaddr, int endaddr, ref int cardno, StringBuilder begintime, StringBuilder endtime, StringBuilder liftdata);

        /// <summary>
        /// 参数赋值
        /// </summary>
        /// <param name="paramInfo"></param>
        public void Assignment(Hashtable paramInfo)
        {
            // Keys are matched with Equals against exact, case-sensitive strings; a key of another
            // type or spelling matches nothing and is ignored. A null value throws
            // NullReferenceException for every string field, because ToString is called on it.
            foreach (DictionaryEntry param in paramInfo)
            {
                if (param.Key.Equals("LockInterfaceCode"))
                {
                    _lockInterfaceCode = param.Value.ToString();
                }
                else if (param.Key.Equals("LockUnlock"))
                {
                    _lockUnlock = param.Value.ToString();
                }
                else if (param.Key.Equals("LockCardNum"))
                {
                    // A null value becomes "0" and so 0; non-numeric text throws FormatException.
                    _lockCardNum = Convert.ToInt32(param.Value ?? "0");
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
                    // Convert.ToDateTime turns null into DateTime.MinValue and parses strings with
                    // the current culture; the same holds for LockEndTime below.
                    _lockBeginTime = Convert.ToDateTime(param.Value);
                }
                else if (param.Key.Equals("LockEndTime"))
                {
                    _lockEndTime = Convert.ToDateTime(param.Value);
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
            // Only loads settings into the fields; no native call is made and the card is not
            // touched.
            Assignment(paramInfo);
            cardData = "";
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
            Assignment(paramInfo);
            cardData = "";

            // Convert.ToInt32 on a null string gives 0, so a missing LockParam1 or LockParam2
            // yields port or reader type 0 rather than an exception.
            int Port = Convert.ToInt32(_lockParam1);
            int ReaderType = Convert.ToInt32(_lockParam2);
            int SectorNo = 0;
            int CardNo;
            int GuestSN;
            int GuestIdx;
            string DoorID = _lockNum;
            string SuitDoor = "0000"; //管理房间组不可用0000
            string PubDoor = "00000000";
            // Both times become ten digits, two each for year, month, day, hour and minute, with
            // no separators.
            string BeginTime = _lockBeginTime.ToString("yyMMddHHmm");
            string EndTime = _lockEndTime.ToString("yyMMddHHmm");

            //取电请求参数
            int PowerSwitch_SectorNo = 15;
            string PowerSwitchPwd = _lockParam5;
            // The door and lift writes share this buffer built from LockParam4, while the
            // power-switch write uses LockParam5 as its password.
            StringBuilder HotelPwd = new StringBuilder(_lockParam4);
            int PowerSwitch_CardNo = 1;
            int PowerSwitch_GuestSex = 0;
            string Date = "1003121200";
            string PowerSwitch_DoorId = _lockNum;
            string PowerSwitch_GuestName = "abcdefgh";
            // LockInfo must hold an integer power-switch type; null gives 0 and other non-numeric
            // text throws FormatException.
            int powerswitchtype = Convert.ToInt32(_lockInfo);
            string powerswitchsysemid = "BTPSW";
            string Data = "FFFF";
            StringBuilder LiftData = new StringBuilder(Data);
            // One serial feeds both variables before the door write.
            GuestSN = GuestIdx = SerialNo_FromNow();

            // Argument expressions run left to right. CardNo takes the serial, GuestSN keeps the
            // serial from GuestIdx, then GuestIdx takes the counter. With serial 500 and count 3,
            // the card gets number 500, guest serial 500 and index 3. The assignment also gives
            // CardNo the value the lift call needs.
            int strrtn = Write_Guest_Card(Port, ReaderType, SectorNo, HotelPwd, CardNo = GuestSN, GuestSN = GuestIdx, GuestIdx = count, DoorID, SuitDoor, PubDoor, BeginTime, EndTime);
            if (strrtn == 0)
            {
                // The counter moves as soon as the door write succeeds, before the lift and power
                // writes, so it advances even when a later stage fails. A count of 255 becomes 256
                // and is reset to 1.
                count++;
                if (count > 255)
                {
                    count = 1;
                }

                //梯控
                int liftResult = Write_Guest_Lift(Port, ReaderType, SectorNo, HotelPwd, CardNo, 96, 97, 97, BeginTime, EndTime, LiftData);
                if (liftResult == 0)
                {
                    //取电
                    int powerSwitchResult = Write_Guest_PowerSwitch(Port, ReaderType, PowerSwitch_SectorNo, PowerSwitchPwd, PowerSwitch_CardNo, PowerSwitch_GuestSex, PowerSwitch_DoorId, PowerSwitch_GuestName, Date, EndTime, powerswitchtype, powerswitchsysemid);
                    if (powerSwitchResult == 0)
                        return "Success";
                    // Each stage returns its own prefix with the code, so the caller can tell
                    // which write failed; the earlier stages are already on the card by then.
                    return "取电错误码：" + powerSwitchResult;
                }
                return "电梯错误码：" + liftResult;
            }
            return "错误代码：" + strrtn;
        }

        /// <summary>
        /// 读卡
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <param name="cardData"></param>
        /// <returns></returns>
        public string ReadLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = "";

            #region 读卡
            int Port = Convert.ToInt32(_lockParam1);
            int ReaderType = Convert.ToInt32(_lockParam2);
            int SectorNo = 0;
            string HotelPwd = _lockParam4;
            int CardNo = 0;
            int GuestSN = 0;
            int GuestIdx = 0;
            // The SuitDoor and PubDoor capacities are one larger than the four and eight
            // characters MakeLockCard writes for them.
            StringBuilder DoorID = new StringBuilder(7);
            StringBuilder SuitDoor = new StringBuilder(5);
            StringBuilder PubDoor = new StringBuilder(9);
            StringBuilder BeginTime = new StringBuilder(13);
            StringBuilder EndTime = new StringBuilder(13);

            // Only DoorID leaves the method, as cardData; the card number, serials, other door
            // fields and times read back are dropped.
            int strrtn = Read_Guest_Card(Port, ReaderType, SectorNo, new StringBuilder(HotelPwd), ref CardNo, ref GuestSN, ref GuestIdx,
                DoorID, SuitDoor, PubDoor, BeginTime, EndTime);
            if (strrtn == 0)
            {
                cardData = DoorID.ToString();
                return "Success";
            }
            else
            {
                // cardData stays empty on failure.
                return "错误代码:" + strrtn;
            }
            #endregion 读卡
        }

        /// <summary>
        /// 清卡
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <param name="cardData"></param>
        /// <returns></returns>
        public string ClearLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = "";

            #region 清卡
            // Convert.ToByte throws OverflowException outside 0–255 and FormatException on
            // non-numeric text. The bytes widen back to int for Write_Guest_Card.
            byte Port = Convert.ToByte(_lockParam1);
            byte ReaderType = Convert.ToByte(_lockParam2);
            byte SectorNo = 0;
            string HotelPwd = _lockParam4;
            StringBuilder HotelPwdStr = new StringBuilder(HotelPwd);
            int CardNo;
            int GuestSN;
            // Clearing writes index 0 and never reads or advances the shared counter.
            const int GuestIdx = 0;

            //房间号
            string DoorId = _lockNum;
            string SubDoor = "0000";
            string PubDoor = "00000000";
            // In a custom .NET format string, digits are copied literally, so both strings are
            // always "9912121210" whatever the LockBeginTime and LockEndTime values.
            string BeginTime = _lockBeginTime.ToString("9912121210");
            string EndTime = _lockEndTime.ToString("9912121210");
            int nowserialno = SerialNo_FromNow();
            // Clearing is done by writing a new guest record whose card number and guest serial
            // are both this fresh serial.
            GuestSN = CardNo = nowserialno;

            int strrtn = LockNameSpace.LockInterfaceInvoke.Write_Guest_Card(Port, ReaderType, SectorNo, HotelPwdStr, CardNo, GuestSN, GuestIdx,
                DoorId, SubDoor, PubDoor, BeginTime, EndTime);
            if (strrtn == 0)
            {
                return "Success";
            }
            else
            {
                return "错误代码：" + strrtn;
            }
            #endregion 清卡
        }
    }
}
