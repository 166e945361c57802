/*
 * Wraps a native card-encoder library for hotel lock cards behind operations that each take a
 * Hashtable of parameters and return a string. Every operation except InitDevice first runs
 * Assignment, which copies recognised keys into private fields that persist on the instance. It
 * then converts those fields into the numeric arguments of a native call. LockParam1, LockParam2
 * and LockParam3 carry the port number, card type and area for reading, writing and clearing. Each
 * operation returns "Success" or a message built from the native result, and passes any card data
 * back through its out parameter.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace LockNameSpace
{
    /// <summary>
    /// 描    述：酒店锁处理模块。
    /// </summary>
    public class LockInterfaceInvoke
    {

        #region 成员变量

        /// <summary>
        /// These fields change only in Assignment and keep their values across calls, so a key left
        /// out of a later table reuses whatever an earlier call stored.
        /// </summary>
        private String _lockInterfaceCode;     // 锁接口代码。
        private String _lockUnlock;            // 开锁方式。
        private int? _lockCardNum;            // 发卡次数。
        private String _lockBuild;            // 楼栋号。
        private String _lockFloor;            // 楼层号。
        private String _lockNum;               // 房间号。
        private String _lockCom;               // COM或者USB。
        private String _lockInfo;              // 备注。
        private String _lockParam1;            // 预留参数一。
        private String _lockParam2;            // 预留参数二。
        private String _lockParam3;            // 预留参数三。
        private String _lockParam4;            // 预留参数四。
        private String _lockParam5;            // 预留参数五。
        private DateTime _lockBeginTime;   // 开始时间。
        private DateTime _lockEndTime;     // 结束时间。

        #endregion

        #region 动态链接库

        [DllImport("MF1_AnLock2009.dll")]
        public static extern int UGA_ModiPSW(int CommID, byte MF_Area, String OldPSW, String NewPSW);

        [DllImport("MF1_AnLock2009.dll")]
        public static extern int UGA_ReadCard(int CommID, byte MF_Area, String CurrPSW, String CardCode, String CardInfo);

        [DllImport("MF1_AnLock2009.dll")]
        public static extern int UGA_WriteCard(int CommID, byte MF_Area, String CurrPSW, String CardInfo);

        /// <summary>
        /// Returns either a short status string or a comma-separated record. ReadLockCard tells
        /// these apart by exact comparison with "1", "-1", "0" and "-2".
        /// </summary>
        [DllImport("MF1_AnLock2009.dll")]
        public static extern string ReadCardInfo(int CommID, int CardType, byte MF1_Area);

        // CardType
        // 1: 贵宾房卡
        // 2: 取消超级用户卡
        // 3: 总控卡
        // 4: 楼层巡查卡
        // 5: 客房房卡
        // 6: 区域控制卡
        // 7: 楼层房间级联总控卡
        // 8: 系统放弃房卡

        // MF1_Area分区
        // 1为扇区2

        [DllImport("MF1_AnLock2009.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int ClearCardInfo(int CommID, int CardType, byte MF1_Area);

        /// <summary>
        /// MakeLockCard passes dates as whole days since 1899-12-30 and times as seconds since
        /// midnight, and reads a return value of 1 as success.
        /// </summary>
        [DllImport("MF1_AnLock2009.dll")]
        public static extern int WriteGuestCard(int CommID, int CardType, int OldKeyEnd, int BAKKey, int TSRight,
            int FloorCode, int FloorLayCode, int RoomCode, int iSubRoomCode,
            int StartDate, int StartTime, int EndDate, int EndTime, byte MF1_Area);

        #endregion

        #region 从哈希表中赋值函数

        /// <summary>
        /// Matches keys with object Equals, so only string keys spelled exactly as below, including
        /// case, are picked up, and any other key is ignored. A key present in the table overwrites
        /// its field, and an absent key leaves its field unchanged.
        /// </summary>
        public void Assignment( Hashtable paramInfo)
        {
            foreach (DictionaryEntry entry in paramInfo)
            {
                if (entry.Key.Equals("LockInterfaceCode"))
                {
                    this._lockInterfaceCode = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockUnlock"))
                {
                    this._lockUnlock = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockCardNum"))
                {
                    // A null value becomes 0 here rather than leaving the nullable field empty.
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
                    // A string value is parsed under the current culture. An end time that is
                    // never supplied stays at DateTime.MinValue, the field default.
                    this._lockBeginTime = Convert.ToDateTime(entry.Value);
                }
                else if (entry.Key.Equals("LockEndTime"))
                {
                    this._lockEndTime = Convert.ToDateTime(entry.Value);
                }
            }
        }

        #endregion

        #region 初始化设备

        /// <summary>
        /// 描    述：开关机调用，用来启动制卡。
        /// </summary>
        /// <param name="paramInfo">传入参数</param>
        /// <param name="cardData">生成的卡数据</param>
        /// <returns>Success成功 或者出错信息</returns>
        public String InitDevice(Hashtable paramInfo, out String cardData)
        {
            // Reads no parameters and calls no native function, so the result is always the fixed
            // "Success".
            cardData = null;

            return "Success";
        }

        #endregion

        #region 读卡

        /// <summary>
        /// 描    述：读卡。
        /// </summary>
        /// <param name="paramInfo">传入参数</param>
        /// <param name="cardData">生成的卡数据</param>
        /// <returns>Success成功 或者出错信息</returns>
        public String ReadLockCard(Hashtable paramInfo, out String cardData)
        {
            this.Assignment(paramInfo);
            String flag = "Success";
            cardData = "";
            // Convert.ToInt32 and Convert.ToByte turn a null string into 0, so a missing LockParam
            // reaches the native call as port, type or area 0. An area above 255 throws
            // OverflowException.
            int CommID = Convert.ToInt32(this._lockParam1);     // 串口编号
            int CardType = Convert.ToInt32(this._lockParam2);   // 卡片类型
            byte MF1_Area = Convert.ToByte(this._lockParam3);   // 分区号

            String strReadCardInfo = ReadCardInfo(CommID, CardType, MF1_Area);

            // The status strings are checked before parsing, so a bare status code is never split
            // as card data.
            if (strReadCardInfo.Equals("1"))
            {
                flag = "分区未初始化";
            }
            else if (strReadCardInfo.Equals("-1"))
            {
                flag = "串口打开失败";
            }
            else if (strReadCardInfo.Equals("0"))
            {
                flag = "读数据失败";
            }
            else if (strReadCardInfo.Equals("-2"))
            {
                flag = "卡片无效";
            }
            else
            {
                flag = "Success";
                // Any other reply is split on commas and the fifth field, index 4, is returned as
                // the card data; for example "a,b,c,d,E,f" yields "E".
                String[] arrayAddress = strReadCardInfo.Split(',');
                cardData = arrayAddress[4];
            }

            return flag;
        }

        #endregion

        #region 制卡

        /// <summary>
        /// 描    述：制卡。
        /// </summary>
        /// <param name="paramInfo">传入参数</param>
        /// <param name="cardData">生成的卡数据</param>
        /// <returns>Success 或者 err出错信息</returns>
        public String MakeLockCard(Hashtable paramInfo, out String cardData)
        {
            this.Assignment(paramInfo);
            cardData = null;
            String flag = null;

            int CommID = Convert.ToInt32(this._lockParam1);     // 串口编号
            int CardType = Convert.ToInt32(this._lockParam2);   // 卡片类型
            // The unlock mode, building, floor and room strings must hold whole numbers, because a
            // non-numeric value makes Convert.ToInt32 throw FormatException before any native
            // call.
            int TSRight2 = Convert.ToInt32(this._lockUnlock);      // 开门方式
            int FloorCode_bit = Convert.ToInt32(this._lockBuild);     // 楼号
            int FloorLayCode_bit = Convert.ToInt32(this._lockFloor);  // 层号
            int RoomCode_bit = Convert.ToInt32(this._lockNum);       // 房间号
            int iSubRoomCode = Convert.ToInt32(this._lockParam4);       // 房间和门厅级联
            byte MF1_Area = Convert.ToByte(this._lockParam3);   // 分区号

            // These flags are fixed for every guest card write, whatever the parameter table
            // holds.
            int OldKeyEnd = 1;          // 清除卡中信息
            int BAKKey = 0;             // 备用锁

            // The start is always the current moment, not LockBeginTime. Both date texts drop the
            // time of day so the whole-day part and the seconds part can be computed separately.
            String StartDateText = System.DateTime.Now.ToString("yyyy-MM-dd");
            String EndDateText = this._lockEndTime.ToString("yyyy-MM-dd");

            // Subtracting the 1899-12-30 base gives the day count, and the time since midnight
            // gives the seconds. A current time of 14:30:00 yields a StartTime of 52200, and an
            // end at 12:00:00 yields an EndTime of 43200.
            int StartDate = Convert.ToInt32((Convert.ToDateTime(StartDateText) - Convert.ToDateTime("1899-12-30")).TotalDays);
            int StartTime = Convert.ToInt32((System.DateTime.Now - Convert.ToDateTime(StartDateText)).TotalSeconds);
            int EndDate = Convert.ToInt32((Convert.ToDateTime(EndDateText) - Convert.ToDateTime("1899-12-30")).TotalDays);
            int EndTime = Convert.ToInt32((this._lockEndTime - Convert.ToDateTime(EndDateText)).TotalSeconds);

            int flag_read = WriteGuestCard(CommID, CardType, OldKeyEnd, BAKKey, TSRight2, FloorCode_bit, FloorLayCode_bit, RoomCode_bit,
                  iSubRoomCode, StartDate, StartTime, EndDate, EndTime, MF1_Area);
           
            // Any result other than 1 is returned with its numeric code appended, so the caller
            // can show it.
            if (flag_read == 1)
            {
                flag = "Success";
            }
            else
            {
                flag = "错误代码" + flag_read.ToString();
            }
            return flag;
        }

        #endregion

        #region 清卡

        /// <summary>
        /// 描    述：清除卡的信息。
        /// </summary>
        /// <param name="paramInfo">传入参数</param>
        /// <param name="cardData">生成的卡数据</param>
        /// <returns>Success 成功 或者出错信息</returns>
        public String ClearLockCard(Hashtable paramInfo, out String cardData)
        {
            this.Assignment(paramInfo);
            cardData = null;
            int CommID = Convert.ToInt32(this._lockParam1);     // 串口编号
            int CardType = Convert.ToInt32(this._lockParam2);   // 卡片类型
            byte MF1_Area = Convert.ToByte(this._lockParam3);   // 分区号

            String flag = null;

            // Clears the card in the given area for the given card type. As with writing, only a
            // result of 1 counts as success, and this error text has a colon before the code.
            int flag_read = ClearCardInfo(CommID, CardType, MF1_Area);
            if (flag_read == 1)
            {
                flag = "Success";
            }
            else
            {
                flag = "错误代码：" + flag_read.ToString();
            }

            return flag;
        }

        #endregion

        #region 释放设备

        /// <summary>
        /// 描    述：关闭串口。
        /// </summary>
        /// <param name="paramInfo">传入参数</param>
        /// <param name="cardData">生成的卡数据</param>
        /// <returns>Success 成功 或者出错信息</returns>
        public String DisposeDevice(Hashtable paramInfo, out String cardData)
        {
            // Reads the table only to refresh the stored fields. No native call is made, so the
            // result is always "Success".
            this.Assignment(paramInfo);
            cardData = null;
            return "Success";
        }

        #endregion

    }
}
