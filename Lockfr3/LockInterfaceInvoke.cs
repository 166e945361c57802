/*
 * Wraps a native card-writing library for door-lock key cards behind methods that each take a
 * Hashtable of named settings and return a status string. Every public method first calls
 * Assignment, which copies recognized entries into instance fields, so values from an earlier call
 * stay in place when a later table omits them. InitDevice selects the lock type, opens the port
 * given by LockParam1 and runs system initialization. MakeLockCard and ClearLockCard initialize a
 * card and write a guest record, ReadLockCard parses the card's info string, and DisposeDevice
 * closes the port. The native calls report success as 1, and the callers wrap any other value in
 * an error string.
 */
using System;
using System.Text;
using System.Collections;
using System.Runtime.InteropServices;

namespace LockNameSpace
{
    public class LockInterfaceInvoke
    {
        #region Fields (15)

        /// <summary>
        /// Each field holds the last value Assignment copied from a settings table and is
        /// overwritten only when a later table carries the same key.
        /// </summary>
        private string _lockInterfaceCode;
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

        #endregion Fields

        #region Methods (12)

        /// <summary>
        /// Each import returns a 16-bit status that the methods below compare with 1 for success;
        /// Int16 arrays are passed as blocks of 16-bit values.
        /// </summary>
        [DllImport("MakeCard.dll", CharSet = CharSet.Ansi)]
        public static extern Int16 SelectDoorLockType(Int16 DoorType);

        [DllImport("MakeCard.dll", CharSet = CharSet.Ansi)]
        public static extern Int16 MakeGuestCard(Int16[] Rom, Int16 Building, Int16[] Room, Int16[] SDateTime, Int16[] EDateTime);

        [DllImport("MakeCard.dll", CharSet = CharSet.Ansi)]
        public static extern Int16 MakeCardOpenPort(Int16 Port);

        [DllImport("MakeCard.dll", CharSet = CharSet.Ansi)]
        public static extern Int16 SystemInitialization(Int16[] Password);

        [DllImport("MakeCard.dll", CharSet = CharSet.Ansi)]
        public static extern Int16 NewCardInit(Int16[] Rom, Int16 CardType);

        /// <summary>
        /// The native call writes the card description into the StringBuilder; the caller passes
        /// the builder's capacity as bufLen so both sides agree on the buffer size.
        /// </summary>
        [DllImport("MakeCard.dll", CharSet = CharSet.Ansi)]
        public static extern Int16 GetCardInfoStr(StringBuilder info, Int16 bufLen);

        [DllImport("MakeCard.dll", CharSet = CharSet.Ansi)]
        public static extern Int16 MakeCardClosePort(Int16 type);

        [DllImport("MakeCard.dll", CharSet = CharSet.Ansi)]
        public static extern Int16 MakeGuestCard_EX(Int16[] Rom, Int16 Building, Int16[] Room, Int16[] SDateTime, Int16[] EDateTime, bool mastercard, bool aircondition);

        /// <summary>
        /// Matches keys by exact, case-sensitive equality with string literals and ignores any
        /// unrecognized key; calling ToString on a null value throws NullReferenceException for the
        /// string fields.
        /// </summary>
        public void Assignment(Hashtable paramInfo)
        {
            foreach (DictionaryEntry entry in paramInfo)
            {
                if (entry.Key.Equals("LockInterfaceCode"))
                {
                    _lockInterfaceCode = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockUnlock"))
                {
                    _lockUnlock = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockCardNum"))
                {
                    // A null value becomes 0, so the card number field is never left null once
                    // this key is present.
                    _lockCardNum = Convert.ToInt32(entry.Value ?? 0);
                }
                else if (entry.Key.Equals("LockBuild"))
                {
                    _lockBuild = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockFloor"))
                {
                    _lockFloor = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockNum"))
                {
                    _lockNum = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockCom"))
                {
                    _lockCom = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockInfo"))
                {
                    _lockInfo = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockParam1"))
                {
                    _lockParam1 = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockParam2"))
                {
                    _lockParam2 = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockParam3"))
                {
                    _lockParam3 = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockParam4"))
                {
                    _lockParam4 = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockParam5"))
                {
                    _lockParam5 = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockBeginTime"))
                {
                    // Convert.ToDateTime turns null into DateTime.MinValue and throws
                    // FormatException for text it cannot parse as a date.
                    _lockBeginTime = Convert.ToDateTime(entry.Value);
                }
                else if (entry.Key.Equals("LockEndTime"))
                {
                    _lockEndTime = Convert.ToDateTime(entry.Value);
                }
            }
        }

        /// <summary>
        /// Runs three native steps in order, selecting the lock type, opening the port and then
        /// initializing with the password, and returns the status of the first step that does not
        /// return 1.
        /// </summary>
        public string InitDevice(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = null;

            Int16 DoorType=Convert.ToInt16(_lockParam2);
            Int16 runDoorType = SelectDoorLockType(DoorType);
            Int16 ComOrUsb = Convert.ToInt16(_lockParam1);
            Int16[] mPwd = new Int16[9];
            // LockParam3 is a comma-separated list of numbers, e.g. "1,2,3" fills mPwd with
            // {1,2,3,0,0,0,0,0,0}, and slots past the list stay 0.
            string[] temp = _lockParam3.Split(',');
            int i;
            for (i = 0; i < temp.Length; i++)
            {
                mPwd[i] = Convert.ToInt16(temp[i]);
            }
    
            // The port is opened only after the lock type is accepted, and initialization runs
            // only on an open port.
            if (runDoorType == 1)
            {
        
                Int16 xRtnRc = MakeCardOpenPort(ComOrUsb);
                if (xRtnRc == 1)
                {
          
                    Int16 rtnRc = SystemInitialization(mPwd);
                    if (rtnRc == 1)
                    {
                        return "Success";
                    }
                    else
                    {
                        return "错误代码：" + rtnRc.ToString();
                    }
                }
                else
                {
                    return "错误代码：" + xRtnRc.ToString();
                }
            }
            else
            {
                return "错误代码：" + runDoorType.ToString();
            }
        }

        /// <summary>
        /// Reads the card currently on the device and returns one field of its info string through
        /// cardData; on failure cardData stays empty and the raw status is returned.
        /// </summary>
        public string ReadLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);

            cardData = "";
            var sbLockBuffer = new StringBuilder(1000);
            var rst = GetCardInfoStr(sbLockBuffer, 1000);
            if (rst == 1)
            {
                // The info string is backslash-separated, and the sixth segment (index 5) is taken
                // as the card data.
                string[] bufDatas = sbLockBuffer.ToString().Split('\\');
                cardData = bufDatas[5];
                return "Success";
            }
            return rst.ToString()??"";
        }

        /// <summary>
        /// Builds a guest card for the room in LockNum and building in LockBuild, valid from half
        /// an hour ago until LockEndTime.
        /// </summary>
        public string MakeLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);

            cardData = "";
            var lockIn=Convert.ToInt16(_lockBuild);
            Int16[] sdt = new Int16[5];
            Int16[] edt = new Int16[5];
            Int16[] Pass = new Int16[8];
            Int16[] Room = new Int16[6];
            var asciiChar = new ASCIIEncoding();
            // The room number is sent as ASCII codes, e.g. "101" becomes {49,48,49,0,0,0}.
            var roomNumCharList = asciiChar.GetBytes(_lockNum);
            int i;
            for (i = 0; i < roomNumCharList.Length; i++)
            {
                Room[i] = roomNumCharList[i];
            }
            // Slot 5 is set to 0 after the copy, ending the room code with a zero.
            Room[5] = 0;
            // Backdating the start by 30 minutes means that at 10:15 the card's start is written
            // as 09:45.
            var tmpBeginTime = DateTime.Now.AddHours(-0.5);
            sdt[0] = Convert.ToInt16(tmpBeginTime.Year);
            sdt[1] = Convert.ToInt16(tmpBeginTime.Month);
            sdt[2] = Convert.ToInt16(tmpBeginTime.Day);
            sdt[3] = Convert.ToInt16(tmpBeginTime.Hour);
            sdt[4] = Convert.ToInt16(tmpBeginTime.Minute);

            // The end time is split into year, month, day, hour and minute in that order, matching
            // sdt.
            edt[0] = Convert.ToInt16(_lockEndTime.Year);
            edt[1] = Convert.ToInt16(_lockEndTime.Month);
            edt[2] = Convert.ToInt16(_lockEndTime.Day);
            edt[3] = Convert.ToInt16(_lockEndTime.Hour);
            edt[4] = Convert.ToInt16(_lockEndTime.Minute);

            bool mastercard = true;
            bool aircondition = true;

            // The same Pass array is handed to NewCardInit and then to MakeGuestCard_EX, so the
            // card is written only after initialization reports 1.
            var rtnTempMark = NewCardInit(Pass, 1);
            if (rtnTempMark == 1)
            {
                var lockOutTemp = MakeGuestCard_EX(Pass, lockIn, Room, sdt, edt, mastercard, aircondition);
                if (lockOutTemp == 1)
                {
                    return "Success";
                }
                return "错误代码:" + lockOutTemp.ToString();
            }
            return "初始化卡错误";
        }

        /// <summary>
        /// Writes a guest card through the same two native calls as MakeLockCard, but with a zeroed
        /// room code, a start time of now and a fixed end time.
        /// </summary>
        public string ClearLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);

            cardData = null;
            var lockIn = Convert.ToInt16(_lockBuild);
            Int16[] sdt = new Int16[5];
            Int16[] edt = new Int16[5];
            Int16[] Pass = new Int16[8];
            Int16[] Room = new Int16[6];
            for (int i = 0; i < _lockNum.Length; i++)
            {
                Room[i] = 0;
            }
            // DateTime.Now is read separately for each part.
            sdt[0] = Convert.ToInt16(DateTime.Now.Year);
            sdt[1] = Convert.ToInt16(DateTime.Now.Month);
            sdt[2] = Convert.ToInt16(DateTime.Now.Day);
            sdt[3] = Convert.ToInt16(DateTime.Now.Hour);
            sdt[4] = Convert.ToInt16(DateTime.Now.Minute);
            edt[0] = Convert.ToInt16(2016);
            edt[1] = Convert.ToInt16(07);
            edt[2] = Convert.ToInt16(16);
            edt[3] = Convert.ToInt16(12);
            edt[4] = Convert.ToInt16(12);
            var rtnTempMark = NewCardInit(Pass, 1);
            if (rtnTempMark == 1)
            {
                var lockOutTemp = MakeGuestCard_EX(Pass, lockIn, Room, sdt, edt, true, true);
                if (lockOutTemp == 1)
                {
                    return "Success";
                }
                return "错误代码:" + lockOutTemp.ToString();
            }
            return "初始化卡错误";
        }

        /// <summary>
        /// Closes the port whose number comes from LockParam1, the same setting InitDevice uses to
        /// open it.
        /// </summary>
        public string DisposeDevice(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = null;
            Int16 ComOrUsb = Convert.ToInt16(_lockParam1);
            // The close status is stored but not checked, so this method returns "Success"
            // whatever the native call reports.
            var Close = MakeCardClosePort(ComOrUsb);
            
            return "Success";
        }

        #endregion Methods
    }
}
