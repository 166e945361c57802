/*
 * Drives a native hotel-lock encoder library through a set of card operations. Each operation
 * takes a Hashtable of settings and returns a status string. Each public operation first calls
 * Assignment to copy recognised keys into private fields. It then builds the Int16 arguments and
 * fixed-size arrays the native entry point expects and makes the call. A native return of 1 maps
 * to "Success" and any other value to text carrying that code. Fields persist on the instance
 * between calls, so a key missing from a later Hashtable keeps the value an earlier call stored.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace LockNameSpace
{
    public class LockInterfaceInvoke
    {
        /// <summary>
        /// Settings copied in by Assignment, each from the key that has the same name without the
        /// underscore. The card methods read only _lockNum, _lockParam2, _lockParam3,
        /// _lockBeginTime and _lockEndTime.
        /// </summary>
        string _lockInterfaceCode;
        string _lockUnlock = null;
        /// <summary>
        /// Nullable, but Assignment stores 0 rather than null when the entry's value is null.
        /// </summary>
        int? _lockCardNum;
        string _lockBuild = null;
        string _lockFloor = null;
        string _lockNum = null;
        string _lockCom = null;
        string _lockInfo = null;
        string _lockParam1 = null;
        string _lockParam2 = null;
        string _lockParam3 = null;
        string _lockParam4 = null;
        string _lockParam5 = null;
        /// <summary>
        /// If no matching key was ever supplied, these stay at DateTime.MinValue, so the card
        /// methods send year 1, month 1, day 1, hour 0, minute 0.
        /// </summary>
        DateTime _lockBeginTime;
        DateTime _lockEndTime;

        /// <summary>
        /// 释放内存
        /// </summary>
        [DllImport("Hotellock.dll", EntryPoint = "EncodeExit")]
        public extern static Int16 EncodeExit();

        /// <summary>
        /// function   制作客人卡
        /// </summary>
        /// <param name="rom">房间内有人标志</param>
        /// <param name="pass">本卡允许保留在房内</param>
        /// <param name="district">区域标志</param>
        /// <param name="room">需要通过此卡开门的房间号列表</param>
        /// <param name="enoverride">允许克服双锁用</param>
        /// <param name="timewindow">启用时间标志</param>
        /// <param name="starttime">开始时间</param>
        /// <param name="endtime">结束时间</param>
        [DllImport("Hotellock.dll", EntryPoint = "MakeGuestCard")]
        public extern static Int16 MakeGuestCard(ref Int16 rom, ref Int16 pass, ref Int16 building, ref Int16 floor,
           ref Int16 district,
           [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I2, SizeConst = 4)]Int16[] room,
           ref Int16 enoverride,
            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I2, SizeConst = 1)] Int16[] flatbit,
           ref Int16 timewindow,
            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I2, SizeConst = 5)] Int16[] starttime,
           [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I2, SizeConst = 5)] Int16[] endtime);

        /// <summary>
        /// 读卡
        /// </summary>
        [DllImport("Hotellock.dll", EntryPoint = "ReadCard")]
        public extern static Int16 ReadCard(ref Int16 rom, ref Int16 pass, ref Int16 building, ref Int16 floor,
           ref Int16 district,
           [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I2, SizeConst = 4)] Int16[] room,
           ref Int16 enoverride,
            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I2, SizeConst = 1)] Int16[] flatbit,
           ref Int16 timewindow,
            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I2, SizeConst = 5)] Int16[] starttime,
           [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I2, SizeConst = 5)] Int16[] endtime);


        /// <summary>
        /// 清除卡
        /// </summary>
        [DllImport("Hotellock.dll", EntryPoint = "ClearCardData")]
        public extern static Int16 ClearCardData(ref Int16 rom);

        /// <summary>
        ///          初始化参数文件编写程序
        /// </summary>
        /// <param name="pathname">参数文件名</param>
        [DllImport("Hotellock.dll", EntryPoint = "EncodeInit")]
        public extern static Int16 EncodeInit([MarshalAs(UnmanagedType.LPStr)]string pathname);

        /// <summary>
        ///          酒店代码设置初始化卡
        /// </summary>
        /// <param name="sn">酒店代码</param>
        [DllImport("Hotellock.dll", EntryPoint = "EncodeA0")]
        public extern static Int16 EncodeA0([MarshalAs(UnmanagedType.LPStr)]string sn);


        /// <summary>
        /// 从Hashtable中获取ini的所有设置
        /// </summary>
        public void Assignment(Hashtable paramInfo)
        {
            // Keys are matched with Equals, so a string key must match exactly, including case.
            // Entries with unrecognised keys are skipped without error.
            foreach (DictionaryEntry item in paramInfo)
            {
                if (item.Key.Equals("LockInterfaceCode"))
                {
                    _lockInterfaceCode = (item.Equals(null)) ? "" : item.Value.ToString();
                }
                else if (item.Key.Equals("LockUnlock"))
                {
                    _lockUnlock = (item.Equals(null)) ? "" : item.Value.ToString();
                }
                else if (item.Key.Equals("LockCardNum"))
                {
                    // A null value becomes 0 through the ?? operator. A non-numeric string makes
                    // Convert.ToInt32 throw FormatException, which stops the loop and leaves any
                    // later entries unassigned.
                    _lockCardNum = Convert.ToInt32(item.Value ?? 0);
                }
                else if (item.Key.Equals("LockBuild"))
                {
                    _lockBuild = (item.Equals(null)) ? "" : item.Value.ToString();
                }
                else if (item.Key.Equals("LockFloor"))
                {
                    _lockFloor = (item.Equals(null)) ? "" : item.Value.ToString();
                }
                else if (item.Key.Equals("LockNum"))
                {
                    _lockNum = (item.Equals(null)) ? "" : item.Value.ToString();
                }
                else if (item.Key.Equals("LockCom"))
                {
                    _lockCom = (item.Equals(null)) ? "" : item.Value.ToString();
                }
                else if (item.Key.Equals("LockInfo"))
                {
                    _lockInfo = (item.Equals(null)) ? "" : item.Value.ToString();
                }
                else if (item.Key.Equals("LockParam1"))
                {
                    _lockParam1 = (item.Equals(null)) ? "" : item.Value.ToString();
                }
                else if (item.Key.Equals("LockParam2"))
                {
                    _lockParam2 = (item.Equals(null)) ? "" : item.Value.ToString();
                }
                else if (item.Key.Equals("LockParam3"))
                {
                    _lockParam3 = (item.Equals(null)) ? "" : item.Value.ToString();
                }
                else if (item.Key.Equals("LockParam4"))
                {
                    _lockParam4 = (item.Equals(null)) ? "" : item.Value.ToString();
                }
                else if (item.Key.Equals("LockParam5"))
                {
                    _lockParam5 = (item.Equals(null)) ? "" : item.Value.ToString();
                }
                else if (item.Key.Equals("LockBeginTime"))
                {
                    // Convert.ToDateTime returns DateTime.MinValue for a null value and parses a
                    // string with the current culture. An unparsable string throws
                    // FormatException.
                    _lockBeginTime = Convert.ToDateTime(item.Value);
                }
                else if (item.Key.Equals("LockEndTime"))
                {
                    _lockEndTime = Convert.ToDateTime(item.Value);
                }
            }
        }

        /// <summary>
        /// 初始化酒店锁设备
        /// </summary>
        public string InitDevice(Hashtable paramInfo, out string cardData)
        {
            // Settings must be loaded before _lockParam2 is read, because that field is the hotel
            // code handed to EncodeA0.
            Assignment(paramInfo);
            cardData = "";
            string sn = _lockParam2; 
            Int16 flag = EncodeA0(sn);
            if (flag == 1)
            {
                return "Success";
            }
            // Any native result other than 1 is returned as the Chinese label followed by the
            // numeric code, for example the label then "5" for a return of 5.
            return "错误代码：" + flag;
        }

        /// <summary>
        /// 制作客人卡
        /// </summary>
        public string MakeLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = "";

            // These flags are passed by reference, so the native side can write to them. The card
            // is requested with all of them at zero.
            Int16 rom = 0, pass = 0, building = 0, floor = 0, district = 0;//有人标志，保留标志，楼宇标志，楼层标志，区域标志
            Int16 enoverride, timewindow;//允许克服双锁，启用时间窗口标志

            // The native signature fixes room at four entries. Only room[0] is filled, from
            // _lockNum, and the rest stay 0. Convert.ToInt16 turns a null _lockNum into 0, throws
            // FormatException for non-numeric text and throws OverflowException above 32767.
            Int16[] room = new Int16[4];
            Int16[] starttime = new Int16[5];//开始时间
            Int16[] endtime = new Int16[5];//结束时间
            Int16[] stoptag = new Int16[1];

            // Sent in the flatbit slot as a one-element array holding a fixed value.
            stoptag[0] = 4;
            room[0] = Convert.ToInt16(_lockNum);
            enoverride = Convert.ToInt16(_lockParam3);
            // The time-window flag is sent as 0 even though both time arrays are filled below.
            timewindow = 0;

            #region 生成时间
            // Each time array holds five Int16 values in the order year, month, day, hour, minute,
            // matching SizeConst = 5. The start is taken from the local clock. For example, 14:05
            // puts 14 and 5 in the last two slots.
            starttime[0] = Convert.ToInt16(DateTime.Now.Year);//年
            starttime[1] = Convert.ToInt16(DateTime.Now.Month);//月
            starttime[2] = Convert.ToInt16(DateTime.Now.Day);//日
            starttime[3] = Convert.ToInt16(DateTime.Now.Hour);//时
            starttime[4] = Convert.ToInt16(DateTime.Now.Minute);//分

            // The end of the guest card comes from the LockEndTime setting.
            endtime[0] = Convert.ToInt16(_lockEndTime.Year);//年
            endtime[1] = Convert.ToInt16(_lockEndTime.Month);//月
            endtime[2] = Convert.ToInt16(_lockEndTime.Day);//日
            endtime[3] = Convert.ToInt16(_lockEndTime.Hour);//时
            endtime[4] = Convert.ToInt16(_lockEndTime.Minute);//分
            #endregion

            // The card is cleared before it is written. If clearing does not return 1,
            // MakeGuestCard is not called at all and the method returns "clearcardfailed". Because
            // rom goes to both calls by reference, whatever ClearCardData writes into it is what
            // MakeGuestCard receives.
            Int16 clearFlag = ClearCardData(ref rom);
            if (clearFlag == 1)
            {
                Int16 flag = MakeGuestCard(ref rom, ref pass, ref building, ref floor, ref district, room, ref enoverride, stoptag, ref timewindow, starttime, endtime);
                if (flag == 1)
                {
                    return "Success";
                }
                // Failure text is a colon followed by the native code, so a return of 3 yields
                // ":3".
                return ":" + flag;
            }
            return "clearcardfailed";
        }

        /// <summary>
        /// 读锁卡
        /// </summary>
        public string ReadLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = "";

            Int16 rom = 0, pass = 0, building = 0, floor = 0, district = 0;//有人标志，保留标志，楼宇标志，楼层标志，区域标志
            Int16 enoverride, timewindow;//允许克服双锁，启用时间窗口标志

            Int16[] room = new Int16[4];
            Int16[] starttime = new Int16[5];//开始时间
            Int16[] endtime = new Int16[5];//结束时间
            Int16[] stoptag = new Int16[1];

            stoptag[0] = 4;
            room[0] = Convert.ToInt16(_lockNum);
            enoverride = Convert.ToInt16(_lockParam3);
            timewindow = 0;

            #region 生成时间
            // Unlike MakeLockCard, the start comes from the LockBeginTime setting rather than the
            // clock.
            starttime[0] = Convert.ToInt16(_lockBeginTime.Year);//年
            starttime[1] = Convert.ToInt16(_lockBeginTime.Month);//月
            starttime[2] = Convert.ToInt16(_lockBeginTime.Day);//日
            starttime[3] = Convert.ToInt16(_lockBeginTime.Hour);//时
            starttime[4] = Convert.ToInt16(_lockBeginTime.Minute);//分

            endtime[0] = Convert.ToInt16(_lockEndTime.Year);//年
            endtime[1] = Convert.ToInt16(_lockEndTime.Month);//月
            endtime[2] = Convert.ToInt16(_lockEndTime.Day);//日
            endtime[3] = Convert.ToInt16(_lockEndTime.Hour);//时
            endtime[4] = Convert.ToInt16(_lockEndTime.Minute);//分
            #endregion
            // ReadCard gets the same pre-filled arguments as card creation. Int16 arrays are
            // blittable and pinned during the call, so native writes to them are visible
            // afterwards.
            Int16 flag = ReadCard(ref rom, ref pass, ref building, ref floor, ref district, room, ref enoverride, stoptag, ref timewindow, starttime, endtime);
            if (flag == 1)
            {
                // Only the first room number is reported. It is whatever the native call left in
                // room[0], or the _lockNum value if the call did not change it.
                cardData = room[0].ToString();
                return "Success";
            }
            return ":" + flag;
        }

        /// <summary>
        /// 清空锁卡
        /// </summary>
        public string ClearLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = "";
            // The local is named pass, but it fills the single rom parameter of ClearCardData.
            Int16 pass = 0;
            Int16 flag = ClearCardData(ref pass);
            if (flag == 1)
            {
                return "Success";
            }
            return ":" + flag;
        }

        /// <summary>
        /// 释放锁设备
        /// </summary>
        public string DisposeDevice(Hashtable paramInfo, out string cardData)
        {
            // Assignment still runs, although no setting is used here. The EncodeExit result is
            // not examined, so this method returns "Success" whatever the native code reports. It
            // also sets cardData to null, where the other operations use "".
            Assignment(paramInfo);
            cardData = null;
            Int16 flag = EncodeExit();
            return "Success";
        }

    }
}
