/*
 * Wraps a native hotel-lock card library: stores a Hashtable of lock settings in fields, converts
 * them into the short arrays the native calls take, and turns each numeric status into text. Every
 * public operation runs Assignment first, so later calls reuse values from earlier calls on the
 * same instance unless the new table replaces them. InitDevice selects the lock type, opens the
 * port from LockParam1 and writes the password. ReadLockCard, MakeLockCard and ClearLockCard do
 * not open a port themselves, and DisposeDevice closes that port. A status of 1 becomes "Success";
 * other codes go through ShowError.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace LockNameSpace
{
    /// <summary>
    /// 锁相关的接口
    /// </summary>
    public class LockInterfaceInvoke
    {
        #region 参数定义
        /// <summary>
        /// 锁接口所完成的功能
        /// </summary>
        private String _lockInterfaceCode;
        /// <summary>
        /// 锁卡功能表示
        /// </summary>
        private String _lockUnlock;
        /// <summary>
        /// 锁卡对应的编号
        /// </summary>
        private int? _lockCardNum;
        /// <summary>
        /// 楼
        /// </summary>
        private String _lockBuild;
        /// <summary>
        /// 楼成
        /// </summary>
        private String _lockFloor;
        /// <summary>
        /// 房间号
        /// </summary>
        private String _lockNum;
        /// <summary>
        /// COM口
        /// </summary>
        private String _lockCom;
        /// <summary>
        /// 锁类型
        /// </summary>
        private String _lockInfo;   
        /// <summary>
        /// 参数一
        /// </summary>
        private String _lockParam1;
        /// <summary>
        /// 参数二
        /// </summary>
        private String _lockParam2;
        /// <summary>
        /// 参数三
        /// </summary>
        private String _lockParam3;
        /// <summary>
        /// 初始化密码
        /// </summary>
        private String _lockParam4;
        /// <summary>
        /// 参数五
        /// </summary>
        private String _lockParam5;

        /// <summary>
        /// 锁卡有效期开始时间
        /// </summary>
        private DateTime _lockBeginTime;
        /// <summary>
        /// 锁卡有效期结束时间
        /// </summary>
        private DateTime _lockEndTime;
        #endregion

        #region 金智维接口调用
        /// <summary>
        /// Each import returns a short status that the methods below treat as success only when it
        /// equals 1; any other value is passed to ShowError.
        /// </summary>
        [DllImport("HotelLock.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern short SelectDoorLockType(short doortype);

        [DllImport("HotelLock.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern short MakeCardOpenPort(short port);

        [DllImport("HotelLock.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern short SystemInitialization([In][Out] short[] password);

        [DllImport("HotelLock.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern short MakeCardClosePort(short port);

        /// <summary>
        /// The [In][Out] arrays are marshalled both ways, so values the native side writes into
        /// them are visible to the caller after the call; building and enoverride come back through
        /// ref.
        /// </summary>
        [DllImport("HotelLock.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern short ReadCard([In][Out] short[] rom, 
            [In][Out] short[] pass
            , ref short building, [In][Out] short[] floor, [In][Out] short[] district, [In][Out] short[] room, 
            ref short enoverride,[In][Out] short[] flatbit, 
            [In][Out] short[] timewindow, 
            [In][Out] short[] starttime, 
            [In][Out] short[] endtime
            );

        /// <summary>
        /// Same parameter layout as ReadCard, but building and enoverride are passed by value
        /// because they are only inputs here.
        /// </summary>
        [DllImport("HotelLock.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern short MakeGuestCard(
            [In][Out] short[] rom
            , [In][Out] short[] pass
            , short building
            , [In][Out] short[] floor
            , [In][Out] short[] district
            , [In][Out] short[] room
            , short enoverride
            , [In][Out] short[] flatbit
            , [In][Out] short[] timewindow
            , [In][Out] short[] starttime
            , [In][Out] short[] endtime
            );

        /// <summary>
        /// Takes a single eight-element buffer, matching the rom array sizes used by the other
        /// calls.
        /// </summary>
        [DllImport("HotelLock.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern short ClearCardData([In][Out] short[] rom);
        #endregion

        /// <summary>
        /// 默认的处理对象
        /// </summary>
        /// <param name="paramInfo">传入的参数</param>
        public void Assignment(Hashtable paramInfo)
        {
            // Only keys present in the table overwrite fields; missing keys leave the value from
            // any earlier call, and unknown keys are ignored. Keys must match the exact,
            // case-sensitive strings below.
            foreach (DictionaryEntry entry in paramInfo)
            {
                // LockCardNum maps a null value to 0 before conversion; LockBeginTime and
                // LockEndTime go through Convert.ToDateTime, and the remaining keys are stored as
                // strings.
                if (entry.Key.Equals("LockInterfaceCode"))
                { _lockInterfaceCode = entry.Value.ToString(); }
                else if (entry.Key.Equals("LockUnlock"))
                { _lockUnlock = entry.Value.ToString(); }
                else if (entry.Key.Equals("LockCardNum"))
                { _lockCardNum = Convert.ToInt32(entry.Value ?? 0); }
                else if (entry.Key.Equals("LockBuild"))
                { _lockBuild = entry.Value.ToString(); }
                else if (entry.Key.Equals("LockFloor"))
                { _lockFloor = entry.Value.ToString(); }
                else if (entry.Key.Equals("LockNum"))
                { _lockNum = entry.Value.ToString(); }
                else if (entry.Key.Equals("LockCom"))
                { _lockCom = entry.Value.ToString(); }
                else if (entry.Key.Equals("LockInfo"))
                { _lockInfo = entry.Value.ToString(); }
                else if (entry.Key.Equals("LockParam1"))
                { _lockParam1 = entry.Value.ToString(); }
                else if (entry.Key.Equals("LockParam2"))
                { _lockParam2 = entry.Value.ToString(); }
                else if (entry.Key.Equals("LockParam3"))
                { _lockParam3 = entry.Value.ToString(); }
                else if (entry.Key.Equals("LockParam4"))
                { _lockParam4 = entry.Value.ToString(); }
                else if (entry.Key.Equals("LockParam5"))
                { _lockParam5 = entry.Value.ToString(); }
                else if (entry.Key.Equals("LockBeginTime"))
                { _lockBeginTime = Convert.ToDateTime(entry.Value); }
                else if (entry.Key.Equals("LockEndTime"))
                { _lockEndTime = Convert.ToDateTime(entry.Value); }
            }
        }
        /// <summary>
        /// 金智维返回报错的处理办法
        /// </summary>
        /// <param name="flag"></param>
        /// <returns></returns>
        public string ShowError(int flag)
        {
            string error = null;

            // Codes 1 and -1 to -15 have fixed texts; the labels on -7 and -13 describe card state
            // rather than a device fault.
            switch (flag)
            {
                case 1://成功
                    error = "Success";
                    break;
                case -1://请检查IC卡是否正确放置!
                    error = "请检查IC卡是否正确放置!";
                    break;
                case -2://请检查发卡机是否正确连接!
                    error = "请检查发卡机是否正确连接!";
                    break;
                case -3://该IC卡不能在本系统使用!
                    error = "该IC卡不能在本系统使用!";
                    break;
                case -4://卡类型不对
                    error = "卡类型不对";
                    break;
                case -5://IC卡读写失败!
                    error = "IC卡读写失败!";
                    break;
                case -6://串口未打开
                    error = "串口未打开";
                    break;
                case -7://数据卡读取完成!
                    error = "数据卡读取完成!";
                    break;
                case -8://无效的参数!
                    error = "无效的参数!";
                    break;
                case -9://不支持该操作
                    error = "不支持该操作";
                    break;
                case -10://其他错误
                    error = "其他错误";
                    break;
                case -11://端口正在使用!
                    error = "端口正在使用!";
                    break;
                case -12://通信错误!
                    error = "通信错误!";
                    break;
                case -13://卡片内容不为空!
                    error = "卡片内容不为空!";
                    break;
                case -14:
                    error = "密码不对";
                    break;
                case -15:
                    error = "操作失败";
                    break;
                // Any code outside this set leaves error null, so callers such as InitDevice can
                // return null for an unlisted status.
                default:
                    break;
            }
            return error;
        }


        /// <summary>
        /// 金智维接口进行锁初始化的操作
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <param name="cardData"></param>
        /// <returns></returns>
        public string InitDevice(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);

            cardData = null;

            // Convert.ToInt16 turns a null string into 0, so an unset LockParam1 gives port 0 and
            // an unset LockParam2 gives lock type 0; text outside the short range throws
            // OverflowException.
            short hardType = Convert.ToInt16(_lockParam2);
            short port = Convert.ToInt16(_lockParam1);

            short passFirst = 0;
            short passSecond = 0;
            short passThird = 0;

            // The password is used only when it is exactly six characters after trimming; for any
            // other length all three bytes stay 0. For example "A1B2C3" splits into A1, B2 and C3,
            // giving 161, 178 and 195.
            if (_lockParam4.Trim().Length == 6)
            {
                // Convert.ToInt16 with base 16 accepts the "0x" prefix, so the prefixed
                // two-character pair parses as one hex byte.
                passFirst = Convert.ToInt16("0x" + _lockParam4.Trim().Substring(0, 2), 16);
                passSecond = Convert.ToInt16("0x" + _lockParam4.Trim().Substring(2, 2), 16);
                passThird = Convert.ToInt16("0x" + _lockParam4.Trim().Substring(4, 2), 16);
            }

            short[] pass = new short[3] {passFirst,passSecond,passThird};

            // The steps are chained: the port is opened only after the lock type returns 1, and
            // the password is written only after the port opens. The first status other than 1 is
            // the one reported.
            short doorType = SelectDoorLockType(hardType);
            if (doorType == 1)
            {
                short flag = MakeCardOpenPort(port);
                if (flag == 1)
                {
                    // 初始化
                    short initFlag = SystemInitialization(pass);
                    if (initFlag == 1) 
                    {
                        return "Success";
                    }
                    else
                    {
                        return ShowError(initFlag);
                    }
                }
                else
                {
                    return ShowError(flag);
                }
            }
            else
            {
                return ShowError(doorType);              
            }
        }


        /// <summary>
        /// 金智维接口读卡操作
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <returns></returns>
        public string ReadLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);

            cardData = null;

            // The buffers are zero-filled and sized for the native call, which fills them in
            // place; building and enoverride are initial values that ReadCard may overwrite
            // through ref.
            short[] rom = new short[8];
            short[] pass = new short[4];
            short[] floorNo = new short[8];
            short[] houseNo = new short[4];
            short[] room = new short[6];
            short[] flagNo = new short[8];
            short building = 0;
            short enoverride = 1;
            short[] startTimeNo = new short[5];
            short[] endTimeNo = new short[5];
            short[] timeNoWindow = new short[5];

            // Of all the outputs, only the room array is turned into a result; the other buffers
            // are filled but not returned.
            short flag = ReadCard(rom, pass, ref building, floorNo, houseNo, room, ref enoverride, flagNo, timeNoWindow, startTimeNo, endTimeNo);
            if (flag == 1)
            {
                string roomAndFloorNo = "";
                // Each of the six room values is appended as decimal text with no separator. For
                // example {3, 0, 5, 0, 0, 0} gives "305000", and a negative value keeps its minus
                // sign.
                for (int i = 0; i < room.Length; i++)
                {
                    roomAndFloorNo += room[i].ToString();
                }
                // cardData is set only when the joined text is not blank, so callers must allow
                // cardData to be null even when the result is "Success".
                if (!String.IsNullOrWhiteSpace(roomAndFloorNo))
                {
                    cardData = roomAndFloorNo;
                }            
                return "Success";
            }
            else
            {
                return ShowError(flag);
            }
        }


        /// <summary>
        /// 金智维接口写卡操作
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <returns></returns>
        public string MakeLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);

            cardData = null;

            short[] rom = new short[8];
            short[] pass = new short[4];
            short[] floorNo = new short[8];
            short[] houseNo = new short[4];
            short[] room = new short[6];
            short[] flagNo = new short[8];
            short building = 0;
            short enoverride = 1;
            // The flag array and the room number are the only card fields set here; rom, pass,
            // floor and district buffers are sent as zeros.
            flagNo[0] = 4;
            // LockNum is converted as one decimal number into the first room slot. For example
            // "305" gives room {305, 0, 0, 0, 0, 0}. Non-numeric text throws FormatException.
            room[0] = Convert.ToInt16(_lockNum);

            short[] startTimeNo = new short[5];            
            // The start and end times are sent as five shorts: year, month, day, hour and minute.
            // Seconds are dropped. For example 14:30:59 is sent as hour 14 and minute 30. If
            // LockBeginTime was never supplied, the field keeps DateTime's default, so year 1,
            // month 1, day 1 is sent.
            startTimeNo[0] = Convert.ToInt16(_lockBeginTime.Year);
            startTimeNo[1] = Convert.ToInt16(_lockBeginTime.Month);
            startTimeNo[2] = Convert.ToInt16(_lockBeginTime.Day);
            startTimeNo[3] = Convert.ToInt16(_lockBeginTime.Hour);
            startTimeNo[4] = Convert.ToInt16(_lockBeginTime.Minute);

            
            short[] endTimeNo = new short[5];
            endTimeNo[0] = Convert.ToInt16(_lockEndTime.Year);
            endTimeNo[1] = Convert.ToInt16(_lockEndTime.Month);
            endTimeNo[2] = Convert.ToInt16(_lockEndTime.Day);
            endTimeNo[3] = Convert.ToInt16(_lockEndTime.Hour);
            endTimeNo[4] = Convert.ToInt16(_lockEndTime.Minute);
            // The time window is sent as all zeros.
            short[] timeNoWindow =new short[5]{0,0,0,0,0};

            // The written data comes only from the fields filled above, so cardData stays null on
            // success.
            short flag = MakeGuestCard(rom, pass, building, floorNo, houseNo, room, enoverride, flagNo, timeNoWindow, startTimeNo, endTimeNo);
            if (flag == 1)
            {
                return "Success";
            }
            else
            {
                return ShowError(flag);
            }
        }


        /// <summary>
        /// 金智维接口清除卡接口
        /// </summary>
        /// <returns></returns>
        public string ClearLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);

            cardData = null;

            // The zeroed eight-element buffer is the only argument. None of the values stored by
            // Assignment are passed to the clear call.
            short[] rom = new short[8];
            short flag = ClearCardData(rom);
            if (flag == 1)
            {
                return "Success";
            }
            else
            {
                return ShowError(flag);
            }
        }


        /// <summary>
        /// 金智维接口 释放端口、关闭端口操作
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <returns></returns>
        public string DisposeDevice(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);

            cardData = null;

            // The port is read again from LockParam1 of the current table or an earlier one, so it
            // should match the port InitDevice opened.
            short port = Convert.ToInt16(_lockParam1);
           
            // The status from the close call is discarded, so this method returns "Success"
            // whatever the native side reports.
            MakeCardClosePort(port);           
           
            return "Success";
        }
    }
}
