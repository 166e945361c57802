/*
 * Wraps a native card-reader library to write, read and clear lock cards through a device port,
 * and reports each outcome as a status string. Every public operation first calls Assignment,
 * which copies recognised Hashtable keys into private fields. Fields whose keys are absent from a
 * call keep the values an earlier call on the same instance set. MakeLockCard and ClearLockCard
 * build a payload with setword, write it with writeblock, confirm it with readblock and beep on
 * success. ReadLockCard decodes building, floor and room from the bytes it reads. Every card
 * operation uses the LockParam1 value as the port.
 */
using System;

namespace LockNameSpace
{
    /// <summary>
    /// 锁控接口
    /// </summary>
    public class LockInterfaceInvoke
    {
        #region 私有变量

        /// <summary>
        /// 锁控接口代码
        /// </summary>
        private String _lockInterfaceCode;

        /// <summary>
        /// 开锁/关锁
        /// </summary>
        private String _lockUnlock;

        /// <summary>
        /// 制卡数量
        /// </summary>
        private Nullable<int> _lockCardNum;

        /// <summary>
        /// 楼栋
        /// </summary>
        private String _lockBuild;

        /// <summary>
        /// 楼层
        /// </summary>
        private String _lockFloor;

        /// <summary>
        /// 编号
        /// </summary>
        private String _lockNum;

        /// <summary>
        /// 车位位置
        /// </summary>
        private String _lockCom;

        /// <summary>
        /// 备注
        /// </summary>
        private String _lockInfo;

        /// <summary>
        /// 业务参数1
        /// </summary>
        private String _lockParam1;

        /// <summary>
        /// 业务参数2
        /// </summary>
        private String _lockParam2;

        /// <summary>
        /// 业务参数3
        /// </summary>
        private String _lockParam3;

        /// <summary>
        /// 业务参数4
        /// </summary>
        private String _lockParam4;

        /// <summary>
        /// 业务参数5
        /// </summary>
        private String _lockParam5;

        /// <summary>
        /// 开始日期
        /// </summary>
        private DateTime _lockBeginTime;

        /// <summary>
        /// 截止日期
        /// </summary>
        private DateTime _lockEndTime;

        #endregion 私有变量

        #region 导出接口

        /// <summary>
        /// 蜂鸣
        /// </summary>
        /// <param name="s">自定义字符</param>
        /// <returns>true or false</returns>
        [System.Runtime.InteropServices.DllImport("icreader.dll", EntryPoint = "beeps", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern bool beeps(string s);

        /// <summary>
        /// 蜂鸣
        /// </summary>
        /// <param name="s">自定义字符</param>
        /// <returns>true or false</returns>
        [System.Runtime.InteropServices.DllImport("icreader.dll", EntryPoint = "beep3s", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern bool beep3s(string s);

        /// <summary>
        /// 时效数据打包
        /// </summary>
        /// <param name="s1">类型</param>
        /// <param name="s2">入住状态</param>
        /// <param name="s3">退房状态</param>
        /// <param name="s4">进出楼宇锁</param>
        /// <param name="s5">是否传递现在时间</param>
        /// <param name="s6">楼栋号</param>
        /// <param name="s7">层号</param>
        /// <param name="s8">房间号</param>
        /// <param name="s9">入住时长</param>
        /// <param name="s10">开始日期</param>
        /// <param name="s11">开始时间</param>
        /// <param name="s12">结束日期</param>
        /// <param name="s13">结束时间</param>
        /// <returns>返回卡内容</returns>
        [System.Runtime.InteropServices.DllImport("icreader.dll", EntryPoint = "setword", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern string setword(string s1, string s2, string s3, string s4, string s5, string s6, string s7, string s8, string s9, string s10, string s11, string s12, string s13);

        /// <summary>
        /// 读卡
        /// </summary>
        /// <param name="commport">设备</param>
        /// <param name="data">返回数据</param>
        /// <returns>true or false</returns>
        [System.Runtime.InteropServices.DllImport("icreader.dll", EntryPoint = "readblock", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern bool readblock(string commport, System.Text.StringBuilder data);

        /// <summary>
        /// 写卡
        /// </summary>
        /// <param name="commport">设备</param>
        /// <param name="data">数据要求</param>
        /// <returns>true or false</returns>
        [System.Runtime.InteropServices.DllImport("icreader.dll", EntryPoint = "writeblock", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern bool writeblock(string commport, string data);

        /// <summary>
        /// 管理加密
        /// </summary>
        /// <param name="str1">参数1</param>
        /// <param name="str2">参数2</param>
        /// <returns>true or false</returns>
        [System.Runtime.InteropServices.DllImport("icreader.dll", EntryPoint = "regthis", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern bool regthis(string str1, string str2);

        #endregion 导出接口

        /// <summary>
        /// 对象赋值
        /// </summary>
        /// <param name="paramInfo">传入参数</param>
        public void Assignment(System.Collections.Hashtable paramInfo)
        {
            //遍历输入参数
            foreach (System.Collections.DictionaryEntry item in paramInfo)
            {
                //锁控接口代码
                if (item.Key.Equals("LockInterfaceCode"))
                {
                    // Keys are matched by exact, case-sensitive string comparison, and keys that
                    // match no branch are ignored. A null value becomes an empty string, so the
                    // field is not left null.
                    _lockInterfaceCode = item.Value == null ? "" : item.Value.ToString();
                }
                //开锁/关锁
                else if (item.Key.Equals("LockUnlock"))
                {
                    _lockUnlock = item.Value == null ? "" : item.Value.ToString();
                }
                //制卡数量
                else if (item.Key.Equals("LockCardNum"))
                {
                    // A null value is converted as 0, so the count becomes 0 rather than null.
                    // Text that is not a number throws from Convert.ToInt32.
                    _lockCardNum = Convert.ToInt32(item.Value ?? 0);
                }
                //楼栋
                else if (item.Key.Equals("LockBuild"))
                {
                    _lockBuild = item.Value == null ? "" : item.Value.ToString();
                }
                //楼层
                else if (item.Key.Equals("LockFloor"))
                {
                    _lockFloor = item.Value == null ? "" : item.Value.ToString();
                }
                //编号
                else if (item.Key.Equals("LockNum"))
                {
                    // MakeLockCard slices this value into two-character building, floor and room
                    // parts, so it needs at least six characters.
                    _lockNum = item.Value == null ? "" : item.Value.ToString();
                }
                //车位位置
                else if (item.Key.Equals("LockCom"))
                {
                    _lockCom = item.Value == null ? "" : item.Value.ToString();
                }
                //备注
                else if (item.Key.Equals("LockInfo"))
                {
                    _lockInfo = item.Value == null ? "" : item.Value.ToString();
                }
                //业务参数1
                else if (item.Key.Equals("LockParam1"))
                {
                    // This value is the device port string passed to writeblock, readblock and
                    // beeps by every card operation.
                    _lockParam1 = item.Value == null ? "" : item.Value.ToString();
                }
                //业务参数2
                else if (item.Key.Equals("LockParam2"))
                {
                    // LockParam2 and LockParam3 are passed unchanged as the tenth and eleventh
                    // setword arguments, both when making and when clearing a card.
                    _lockParam2 = item.Value == null ? "" : item.Value.ToString();
                }
                //业务参数3
                else if (item.Key.Equals("LockParam3"))
                {
                    _lockParam3 = item.Value == null ? "" : item.Value.ToString();
                }
                //业务参数4
                else if (item.Key.Equals("LockParam4"))
                {
                    _lockParam4 = item.Value == null ? "" : item.Value.ToString();
                }
                //业务参数5
                else if (item.Key.Equals("LockParam5"))
                {
                    _lockParam5 = item.Value == null ? "" : item.Value.ToString();
                }
                //开始日期
                else if (item.Key.Equals("LockBeginTime"))
                {
                    // Convert.ToDateTime turns null into DateTime.MinValue and throws on text it
                    // cannot parse. Only the date part is used later, to count the length of the
                    // stay.
                    _lockBeginTime = Convert.ToDateTime(item.Value);
                }
                //截止日期
                else if (item.Key.Equals("LockEndTime"))
                {
                    _lockEndTime = Convert.ToDateTime(item.Value);
                }
            }
        }

        /// <summary>
        /// 初始锁控设备
        /// </summary>
        /// <param name="paramInfo">传入参数</param>
        /// <param name="cardData">卡数据</param>
        /// <returns>处理结果</returns>
        public String InitDevice(System.Collections.Hashtable paramInfo, out String cardData)
        {
            //对象赋值
            Assignment(paramInfo);
            // No device call is made here. Initialisation only stores the parameters on the
            // instance for later calls.
            cardData = "";
            // "Success" is returned regardless of the values. An exception from Assignment, such
            // as an unparseable date, propagates to the caller instead.
            return "Success";
        }

        /// <summary>
        /// 制作锁控卡
        /// </summary>
        /// <param name="paramInfo">传入参数</param>
        /// <param name="cardData">卡数据</param>
        /// <returns>处理结果</returns>
        public String MakeLockCard(System.Collections.Hashtable paramInfo, out String cardData)
        {
            //对象赋值
            this.Assignment(paramInfo);
            // cardData stays empty on every path of this method, and only the returned status
            // reports the outcome.
            cardData = "";
            string commport = this._lockParam1;
            string data = "";
            string type = "3";
            string inroomstatus = "0";
            string outroomstatus = "0";
            string lockutypye = "0";
            string unkeynow = "0";

            //cardnum
            string build = _lockNum.Substring(0, 2);
            string floor = _lockNum.Substring(2, 2);
            string room = _lockNum.Substring(4, 2);

            // The time of day is dropped before subtracting. A stay from 23:00 one day to 01:00
            // two days later gives "2". With both dates unset the result is "0", and an end date
            // before the start gives a negative count.
            string inroomtimelen = (_lockEndTime.Date - _lockBeginTime.Date).Days.ToString();
            string begintime = this._lockParam2;
            string lock123 = this._lockParam3;
            // The last two setword arguments are fixed and match those in ClearLockCard, so the
            // two payloads differ only in the room code and the stay length.
            string duadlockpa = "30";
            string dup987lockinfo = "110112112141";

            // setword returns the encoded card content as a string, which goes straight to
            // writeblock.
            data = setword(type, inroomstatus, outroomstatus, lockutypye, unkeynow, build, floor, room, inroomtimelen, begintime, lock123, duadlockpa, dup987lockinfo);
            //写卡
            bool res = writeblock(commport, data);
            if (res)
            {
                // The StringBuilder capacity of 512 sets the size of the buffer the native read
                // fills. Only the success flag of the read-back matters; its content is never
                // compared with what was written.
                System.Text.StringBuilder data1 = new System.Text.StringBuilder(512);
                //dataReadBackMessage
                bool read = readblock(commport, data1);

                // A failed read-back returns the same text as a failed write, so the result alone
                // cannot show which step failed.
                if (read)
                {
                    // beeps receives the port string, and its return value is ignored.
                    beeps(commport);
                    return "Success";

                }
                else
                {
                    return "Write Card Error";
                }


            }
            return "Write Card Error";
        }

        /// <summary>
        /// 读取锁控卡
        /// </summary>
        /// <param name="paramInfo">传入参数</param>
        /// <param name="cardData">卡数据</param>
        /// <returns>处理结果</returns>
        public String ReadLockCard(System.Collections.Hashtable paramInfo, out String cardData)
        {
            //对象赋值
            this.Assignment(paramInfo);
            cardData = "";
            // The same LockParam1 port is used for the read and for the beep that follows.
            string commport = this._lockParam1;
            System.Text.StringBuilder data = new System.Text.StringBuilder(512);
            //读卡
            bool read = readblock(commport, data);
            if (read)
            {
                string c =data.ToString();
                string build = "";
                string floor = "";
                string room = "";
                 // Building, floor and room are seven-bit values packed across the hex byte pairs
                 // at character offsets 2, 4 and 6. The building takes the low five bits of the
                 // first byte and the top two bits of the second. The floor takes the low six bits
                 // of the second byte and the top bit of the third. The room is the low seven bits
                 // of the third byte. Fewer than eight characters, or non-hex text, makes
                 // Substring or the base-16 conversion throw.
                 int a1 = (Convert.ToInt32(c.Substring(2, 2), 16) & Convert.ToInt32("1f", 16)) << 2;
                 int a2 = (Convert.ToInt32(c.Substring(4, 2), 16) & Convert.ToInt32("c0", 16)) >> 6;
                // For bytes 05, 4A and B3 the building is (5<<2)+1 = 21, the floor is (0x0A<<1)+1
                // = 21 and the room is 0x33 = 51, giving "212151". PadLeft only widens values
                // under 10, so values from 100 to 127 come out with three digits.
                build = (a1 + a2).ToString().PadLeft(2, '0');
                int b1 = (Convert.ToInt32(c.Substring(4, 2), 16) & Convert.ToInt32("3f", 16)) << 1;
                int b2 = (Convert.ToInt32(c.Substring(6, 2), 16) & Convert.ToInt32("80", 16)) >> 7;
                floor = (b1 + b2).ToString().PadLeft(2, '0');
                room = (Convert.ToInt32(c.Substring(6, 2), 16) & Convert.ToInt32("7f", 16)).ToString().PadLeft(2, '0');
                // The result uses the same building, floor and room order that MakeLockCard takes
                // from LockNum. It is six digits long unless one of the parts exceeds 99.
                cardData = build + floor + room;
                beeps(commport);
                return "Success";

            }
            // After a failed read, cardData is left as the empty string set above.
            return "Read Card Error";
        }

        /// <summary>
        /// 清除锁控卡
        /// </summary>
        /// <param name="paramInfo">传入参数</param>
        /// <param name="cardData">卡数据</param>
        /// <returns>处理结果</returns>
        public String ClearLockCard(System.Collections.Hashtable paramInfo, out String cardData)
        {
            //对象赋值
            this.Assignment(paramInfo);
            cardData = "";
            string commport = this._lockParam1;
            string data = "";
            string type = "3";
            string inroomstatus = "0";
            string outroomstatus = "0";
            string lockutypye = "0";
            string unkeynow = "0";
            //卡号为99
            string build = "99";
            string floor = "99";
            string room = "99";

            string inroomtimelen = "0";
            string begintime = this._lockParam2;
            string lock123 = this._lockParam3;
            string duadlockpa = "30";
            string dup987lockinfo = "110112112141";
            data = setword(type, inroomstatus, outroomstatus, lockutypye, unkeynow, build, floor, room, inroomtimelen, begintime, lock123, duadlockpa, dup987lockinfo);
            //写卡
            bool res = writeblock(commport, data);
            if (res)
            {
                System.Text.StringBuilder data1 = new System.Text.StringBuilder(512);
                //读卡
                bool read = readblock(commport, data1);
                if (read)
                {
                    beeps(commport);
                    return "Success";
                }
                else
                {
                    // "Clean Card Error" is returned both for a failed write and for a failed
                    // read-back.
                    return "Clean Card Error";
                }
            }
            return "Clean Card Error";
        }

        /// <summary>
        /// 销毁锁控设备
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <param name="cardData"></param>
        public String DisposeDevice(System.Collections.Hashtable paramInfo, out String cardData)
        {
            //对象赋值
            this.Assignment(paramInfo);
            // Unlike the other operations, this sets cardData to null rather than an empty string.
            // No device call is made; only the parameters are stored.
            cardData = null;
            return "Success";
        }
    }
}
