/*
 * Wraps a native hotel-lock card library so that guest cards can be written, read and cleared
 * through a card reader. Each public operation first passes a Hashtable of settings through
 * Assignment into instance fields. It then builds the native arguments from those fields and calls
 * Write_Guest_Card or Read_Guest_Card; on a zero result it sounds the reader once through
 * Reader_Alarm. Results come back as the text "Success" or an error text carrying the native code,
 * and any card content comes back through the out parameter. Fields persist between calls, so a
 * key left out of a later Hashtable keeps its earlier value.
 */
using System;
using System.Collections;
using System.Text;
using System.Runtime.InteropServices;

namespace LockNameSpace
{
    /// <summary>
    /// The extern methods bind to btlock57L.dll when one of them is first called, not when the
    /// class is built. A DLL that cannot be loaded shows up as a DllNotFoundException inside a card
    /// operation, while InitDevice never touches it.
    /// </summary>
    public class LockInterfaceInvoke
    {
       //所有接口方法里面可以使用的全局参数

        private String _lockInterfaceCode;
        private String _lockUnlock;

        private Nullable<int> _lockCardNum;
        private String _lockBuild;
        private String _lockFloor;
        /// <summary>
        /// Sent as DoorID when a card is written by MakeLockCard or ClearLockCard.
        /// </summary>
        private String _lockNum;
        private String _lockCom;
        private String _lockInfo;
        /// <summary>
        /// Every card operation parses this as the reader port: Convert.ToInt32 in most methods,
        /// Convert.ToByte in ClearLockCard. A null value parses as 0, and non-numeric text throws
        /// FormatException.
        /// </summary>
        private String _lockParam1;
        /// <summary>
        /// Parsed the same way as the port to give the reader type; the native docs above list 0
        /// and 3.
        /// </summary>
        private String _lockParam2;
        private String _lockParam3;
        /// <summary>
        /// Hotel password text, wrapped in a new StringBuilder before each native call. A null
        /// value gives an empty builder.
        /// </summary>
        private String _lockParam4;
        private String _lockParam5;
        /// <summary>
        /// Stays DateTime.MinValue until a LockBeginTime key arrives. MakeLockCard formats it as
        /// "yyMMddHHmm", so MinValue would be written as "0101010000".
        /// </summary>
        private DateTime _lockBeginTime;
        private DateTime _lockEndTime;
        /// <summary>
        /// Static, so one counter serves every instance. It supplies the guest index for new cards
        /// and cycles from 1 to 255.
        /// </summary>
        private static int count = 1;



        /// <summary>
        /// 01 写入卡
        /// </summary>
        /// <param name="Port">端口号</param> 
        /// <param name="ReaderType">读卡器类型，0代表RF3，3代表ER200</param> 
        /// <param name="SectorNo">扇区号</param> 
        /// <param name="HotelPwd">酒店密码，最大8字节</param> 
        /// <param name="CardNo">卡片序列号</param> 
        /// <param name="GuestSN">住客序列号</param> 
        /// <param name="GuestIdx">住客顺序号</param> 
        /// <param name="DoorID">房间号，如"0601"</param> 
        /// <param name="SuitDoor">套房号，6016个字节，2字节1个房间号，最多16个门</param> 
        /// <param name="PubDoor">公共区域，3003个字节，1字节1个区域号，最多30个区域</param> 
        /// <param name="BeginTime">开始时间，如"0901011200"</param> 
        /// <param name="EndTime">结束时间，如"0915121200"</param> 
        /// <returns>成 功返回0 失 败返回负值，具体错误信息见</returns> 
        [DllImport("btlock57L.dll", EntryPoint = "Write_Guest_Card", CharSet = CharSet.Ansi)]
        public static extern int Write_Guest_Card(int Port, int ReaderType, int SectorNo, StringBuilder HotelPwd, int CardNo, int GuestSN, int GuestIdx, string DoorID, string SuitDoor, string PubDoor, string BeginTime, string EndTime);

        /// <summary>
        /// 02 读卡
        /// </summary>
        /// <param name="Port">端口号</param> 
        /// <param name="ReaderType">读卡器类型，0代表RF3，3代表ER200</param> 
        /// <param name="SectorNo">扇区号</param> 
        /// <param name="HotelPwd">酒店密码，最大8字节</param> 
        /// <param name="CardNo">卡片序列号</param> 
        /// <param name="GuestSN">住客序列号</param> 
        /// <param name="GuestIdx">住客顺序号</param> 
        /// <param name="DoorID">房间号，若读到一个6位长的字符串，则为当前刷卡房间；否则为6016位长的字符串，表示前16个房间号，用于离线操作</param>
        /// <param name="SuitDoor">套房号，2字节1个房间号，最多16个门</param> 
        /// <param name="PubDoor">公共区域，1字节1个区域号，最多30个区域</param> 
        /// <param name="BeginTime">开始时间，如果传入字符串不是13位如9912121210，则调用相应操作</param> 
        /// <param name="EndTime">结束时间，如果传入字符串不是13位如9912121210，则调用相应操作</param> 
        /// <returns>成 功返回0 失 败返回负值，具体错误信息见</returns> 
        [DllImport("btlock57L.dll", EntryPoint = "Read_Guest_Card", CharSet = CharSet.Ansi)]
        public static extern int Read_Guest_Card(int Port, int ReaderType, int SectorNo, StringBuilder HotelPwd, ref int CardNo, ref int GuestSN, ref int GuestIdx, StringBuilder DoorID, StringBuilder SuitDoor, StringBuilder PubDoor, StringBuilder BeginTime, StringBuilder EndTime);


        /// <summary>
        /// 13 读写器报警
        /// </summary>
        /// <param name="Port">端口号</param>
        /// <param name="ReaderType">读卡器类型，0代表RF3，3代表ER200</param>
        /// <param name="AlarmCount">报警次数</param>
        /// <returns>成 功返回0 失 败返回负值，具体错误信息见</returns>
        [DllImport("btlock57L.dll", EntryPoint = "Reader_Alarm", CharSet = CharSet.Ansi)]
        public static extern int Reader_Alarm(int Port, int ReaderType, int AlarmCount);

        /// <summary>
        /// 14 获取当前日期的偏移天的序列号
        /// </summary>
        /// <returns>序列号</returns>
        [DllImport("btlock57L.dll", EntryPoint = "SerialNo_FromNow", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Auto)]
        public static extern int SerialNo_FromNow();

        /// <summary>
        /// 54 写入取电锁电源开关卡
        /// </summary>
        /// <param name="port">端口号</param>
        /// <param name="readertype">读卡器类型，0代表RF3，3代表ER200</param>
        /// <param name="sectorno">扇区号</param>
        /// <param name="powerswitchpwd">取电开关锁密码，必须大于6位</param>
        /// <param name="cardno">卡序列号</param>
        /// <param name="guestsex">住客性别</param>
        /// <param name="doorid">门锁号</param>
        /// <param name="guestname">住客名</param>
        /// <param name="begintime">开始时间</param>
        /// <param name="endtime">结束时间</param>
        /// <param name="powerswitchtype">取电开关卡类型01生效 02失效 03 延时 的卡，目前只支持延时卡</param>
        /// <returns>成功返回0，失败返回负值，具体错误信息见1.7</returns>
        [DllImport("btlock57L.dll", EntryPoint = "Write_Guest_PowerSwitch", CharSet = CharSet.Ansi)]
        public static extern int Write_Guest_PowerSwitch(int port, int readertype, int sectorno, string powerswitchpwd, int cardno, int guestsex, string doorid, string guestname, string begintime, string endtime, int powerswitchtype);

        /// <summary>
        /// 60 写入梯控卡
        /// </summary>
        /// <param name="port">端口号</param>
        /// <param name="readertype">读卡器类型，0代表RF3，3代表ER200</param>
        /// <param name="sectorno">扇区号</param>
        /// <param name="hotelpwd">酒店密码</param> 
        /// <param name="cardno">卡片序列号</param> 
        /// <param name="beginaddr">起始地址</param> 
        /// <param name="endaddr">结束地址</param> 
        /// <param name="maxliftaddr">物理最大地址单位，梯控卡的地址单位，地址单位指的是一个大的地址下面有多少个可读取的返小地址段，目前规定是0-9(地址单位数)且地址是从0到255共计二十五个单位</param>
        /// <param name="begintime">开始时间</param> 
        /// <param name="endtime">结束时间</param> 
        /// <param name="liftdata">梯控数据</param> 
        /// <returns>成功返回0 失败返回负值，具体错误信息见1.7</returns> 
        [DllImport("btlock57L.dll", EntryPoint = "Write_Guest_Lift", CharSet = CharSet.Ansi)]
        public static extern int Write_Guest_Lift(int port, int readertype, int sectorno, StringBuilder hotelpwd, int cardno, int beginaddr, int endaddr, int maxliftaddr, string begintime, string endtime, StringBuilder liftdata);

        /// <summary>
        /// 61 读取取电锁电源开关卡
        /// </summary>
        /// <param name="port">端口号</param>
        /// <param name="readertype">读卡器类型，0代表RF3，3代表ER200</param>
        /// <param name="sectorno">扇区号</param>
        /// <param name="powerswitchpwd">取电开关锁密码，必须大于6位</param>
        /// <param name="cardno">卡序列号</param>
        /// <param name="begintime">开始时间</param>
        /// <param name="endtime">结束时间</param>
        /// <param name="powerswitchtype">取电开关卡类型01生效 02失效 03 延时 的卡，目前只支持延时卡</param>
        /// <returns>成功返回0，失败返回负值，具体错误信息见1.7</returns>
        [DllImport("btlock57L.dll", EntryPoint = "Read_Guest_PowerSwitch", CharSet = CharSet.Ansi)]
        public static extern int Read_Guest_PowerSwitch(int port, int readertype, int sectorno, StringBuilder powerswitchpwd, ref int cardno, int guestsex, string guestname, string begintime, string endtime, int powerswitchtype);

        /// <summary>
        /// 62 读取梯控数据
        /// </summary>
        /// <param name="port">端口号</param>
        /// <param name="readertype">读卡器类型，0代表RF3，3代表ER200</param>
        /// <param name="sectorno">扇区号</param>
        /// <param name="hotelpwd">酒店密码</param> 
        /// <param name="beginaddr">起始地址</param> 
        /// <param name="endaddr">结束地址</param> 
        /// <param name="cardno">卡片序列号</param> 
        /// <param name="begintime">开始时间</param> 
        /// <param name="endtime">结束时间</param> 
        /// <param name="liftdata">梯控数据</param> 
        /// <returns>成功返回0 失败返回负值，具体错误信息见1.7</returns> 
        [DllImport("btlock57L.dll", EntryPoint = "Read_Guest_Lift", CharSet = CharSet.Ansi)]
        public static extern int Read_Guest_Lift(int port, int readertype, int sectorno, string hotelpwd, int beginaddr, int endaddr, ref int cardno, StringBuilder begintime, StringBuilder endtime, StringBuilder liftdata);


        /// <summary>
        /// 给类中全局字段赋值
        /// </summary>
        /// <param name="paramInfo"></param>
        public void Assignment(Hashtable paramInfo)
        {
            // Keys are compared with object.Equals against string literals, so a match must be
            // exact and case-sensitive. Keys that match none of the names are skipped without
            // error.
            foreach (DictionaryEntry Item in paramInfo)
            {
                if (Item.Key.Equals("LockInterfaceCode"))
                {
                    // ToString on a null value throws NullReferenceException, which stops the loop
                    // with only part of the fields assigned; the same holds for every text branch.
                    _lockInterfaceCode = Item.Value.ToString();
                }
                else if (Item.Key.Equals("LockUnlock"))
                {
                    _lockUnlock = Item.Value.ToString();
                }
                else if (Item.Key.Equals("LockCardNum"))
                {
                    // The ?? turns a null value into 0, so this field ends up 0 rather than null;
                    // non-numeric text throws.
                    _lockCardNum = Convert.ToInt32(Item.Value ?? 0);
                }
                else if (Item.Key.Equals("LockBuild"))
                {
                    _lockBuild = Item.Value.ToString();
                }
                else if (Item.Key.Equals("LockFloor"))
                {
                    _lockFloor = Item.Value.ToString();
                }
                else if (Item.Key.Equals("LockNum"))
                {
                    _lockNum = Item.Value.ToString();
                }
                else if (Item.Key.Equals("LockCom"))
                {
                    _lockCom = Item.Value.ToString();
                }
                else if (Item.Key.Equals("LockInfo"))
                {
                    _lockInfo = Item.Value.ToString();
                }
                else if (Item.Key.Equals("LockParam1"))
                {
                    _lockParam1 = Item.Value.ToString();
                }
                else if (Item.Key.Equals("LockParam2"))
                {
                    _lockParam2 = Item.Value.ToString();
                }
                else if (Item.Key.Equals("LockParam3"))
                {
                    _lockParam3 = Item.Value.ToString();
                }
                else if (Item.Key.Equals("LockParam4"))
                {
                    _lockParam4 = Item.Value.ToString();
                }
                else if (Item.Key.Equals("LockParam5"))
                {
                    _lockParam5 = Item.Value.ToString();
                }
                else if (Item.Key.Equals("LockBeginTime"))
                {
                    // Convert.ToDateTime accepts a DateTime or parseable text. A null value yields
                    // DateTime.MinValue, and unparseable text throws FormatException.
                    _lockBeginTime = Convert.ToDateTime(Item.Value);
                }
                else if (Item.Key.Equals("LockEndTime"))
                {
                    _lockEndTime = Convert.ToDateTime(Item.Value);
                }
            }
        }




        /// <summary>
        /// 初始化门锁设备操作
        /// </summary>
        /// <param name="paramInfo">配置信息</param>
        /// <param name="cardData">硬件返回数据</param>
        /// <returns></returns>
        public string InitDevice(Hashtable paramInfo, out string cardData)
        {
            // Only loads settings into fields. No reader or DLL call happens, so "Success" says
            // nothing about the hardware.
            Assignment(paramInfo);
            cardData = "";
            return "Success";
        }

        /// <summary>
        /// 制作门锁卡
        /// </summary>
        /// <param name="paramInfo">配置信息</param>
        /// <param name="cardData">硬件返回数据</param>
        /// <returns></returns>
        public string MakeLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = "";

            //0代表成功，非0则是错误 ，1代表失败
            cardData = "";
            //  传入端口号
            int Port = Convert.ToInt32(this._lockParam1);
            // 传入读写器类型
            int ReaderType = Convert.ToInt32(this._lockParam2);
            //  传入扇区号
            int SectorNo = 0;
            // 传入酒店密码
            string pwdParam = _lockParam4;
            // The extern signature takes the password as a StringBuilder, so the text is wrapped
            // rather than passed as a string.
            StringBuilder HotelPwd = new StringBuilder(pwdParam);
            Convert.ToInt32(this._lockInfo);
            //  传入卡片序列号
            int CardNo=SerialNo_FromNow();//使用当前日期的偏移天作为序列号用

            // The same guest serial is sent for every card this method makes.
            int GuestSN = 912345678;
            // The index is read before the write and advanced only after a successful one. A
            // failed write therefore leaves the next attempt using the same index.
            int GuestIdx=count;
            // 传入房间号
            string DoorID = this._lockNum;
            // 传入套房号
            string SuitDoor = "0000";
            // 传入公共区域
            string PubDoor = "00000000";
            // 传入开始时间
            string BeginTime = this._lockBeginTime.ToString("yyMMddHHmm");
            // 传入结束时间
            string EndTime = this._lockEndTime.ToString("yyMMddHHmm"); 

            // Both times are formatted as "yyMMddHHmm", so 2009-01-01 12:00 becomes "0901011200",
            // the form shown in the Write_Guest_Card docs. Suite and public area are fixed
            // all-zero strings, and CardNo comes from SerialNo_FromNow.
            int Flag = Write_Guest_Card(Port, ReaderType, SectorNo, HotelPwd, CardNo, GuestSN, GuestIdx, DoorID, SuitDoor, PubDoor, BeginTime, EndTime);

            if (Flag == 0)
            {
                count++;
                // Keeps the index within 1 to 255: with count at 255 a success makes it 256, and
                // this resets it to 1.
                if (count > 255)
                    count=1;
                // Returns the room number that was sent, not data read back from the card.
                cardData = DoorID;
                // 蜂鸣器报警1次提示制卡成功    
                Reader_Alarm(Port, ReaderType, 1);

                // The return value of Reader_Alarm is ignored, so the result is "Success" whether
                // or not the beep succeeds.
                return "Success";
            }
            else
            {
                // Any non-zero native code is reported as text, and count stays unchanged.
                return "错误代码：" + Flag.ToString();
            }
        }

        /// <summary>
        /// 读取门锁卡
        /// </summary>
        /// <param name="paramInfo">配置信息</param>
        /// <param name="cardData">硬件返回数据</param>
        /// <returns></returns>
        public string ReadLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = "";

            cardData = "";
            //0代表成功，非0则是错误 ，1代表失败

            //  传入端口号
            int Port =Convert.ToInt32(_lockParam1);
            // 传入读写器类型
            int ReaderType = Convert.ToInt32(_lockParam2);
            //  传入扇区号
            int SectorNo = 0;
            // 传入酒店密码
            string pwdParam = _lockParam4;
            // Built the same way as in MakeLockCard. Here the builder is only an input, while the
            // empty builders below receive output.
            StringBuilder HotelPwd = new StringBuilder(pwdParam);

            // These start at 0 and are filled through ref by a successful read. Only DoorID is
            // returned to the caller; these three values are dropped.
            int CardNo=0;
            int GuestSN=0;
            int GuestIdx=0;
            // The capacity of each builder sets how many characters the native call may write
            // back: 7 for the room, 5 for the suite, 9 for the public area and 13 for each time.
            StringBuilder DoorID=new StringBuilder(7);
            StringBuilder SuitDoor=new StringBuilder(5);
            StringBuilder PubDoor=new StringBuilder(9);
            StringBuilder BeginTime=new StringBuilder(13);//传入开始时间
            StringBuilder EndTime=new StringBuilder(13);//传入结束时间

            // Outputs are valid only when Flag is 0. On failure the builders' contents are never
            // used.
            int Flag = Read_Guest_Card(Port, ReaderType, SectorNo, HotelPwd, ref CardNo, ref GuestSN, ref GuestIdx, DoorID ,SuitDoor ,PubDoor ,BeginTime ,EndTime);

            if (Flag == 0)
            {
                // Only the room number leaves this method, as text in cardData.
                cardData = DoorID.ToString();
                // 蜂鸣器报警1次提示读卡成功    
                Reader_Alarm(Port, ReaderType, 1);
                return "Success";
            }
            else
            {
                // A non-zero native code becomes the error text, and cardData stays empty.
                return "错误代码:" + Flag.ToString();
            }
        }

        /// <summary>
        /// 清除门锁卡
        /// </summary>
        /// <param name="paramInfo">配置信息</param>
        /// <param name="cardData">硬件返回数据</param>
        /// <returns></returns>
        public string ClearLockCard(Hashtable paramInfo, out string cardData)
        {
            // Same setup as the other card methods, but the port and reader type below are parsed
            // as bytes.
            Assignment(paramInfo);
            cardData = "";

            cardData = "";
            //0代表成功，非0则是错误 ，1代表失败
            
                // 传入端口号
                byte Port = Convert.ToByte( this._lockParam1);
                // 传入读写器类型
                byte ReaderType = Convert.ToByte(_lockParam2);

            //  传入扇区号
                byte SectorNo = 0;
                // 传入酒店密码
                string pwdParam = _lockParam4;
                // The hotel password is passed exactly as in MakeLockCard.
                StringBuilder HotelPwd = new StringBuilder(pwdParam);

                //使用当前日期的偏移天作为序列号用
                int CardNo = SerialNo_FromNow();
                // 传入卡片序列号
                int GuestSN=CardNo;

                // GuestSN reuses the day-based CardNo, and the index is fixed at 0 rather than
                // taken from count. Clearing a card therefore never advances the shared counter.
                int GuestIdx = 0;

                // 传入房间号
                string DoorID =_lockNum;
                // 传入套房号
                string SuitDoor = "0000";
                // 传入公共区域
                string PubDoor = "00000000";
                // 传入开始时间
                string BeginTime = _lockBeginTime.ToString("9912121210");
                // 传入结束时间
                string EndTime = _lockEndTime.ToString("9912121210");
                // 写卡
                int Flag = Write_Guest_Card(Port, ReaderType, SectorNo,HotelPwd, CardNo, GuestSN, GuestIdx, DoorID, SuitDoor, PubDoor, BeginTime, EndTime);

                // Every character of "9912121210" is a digit, and .NET custom date formats copy
                // digits literally. Both times were therefore that fixed text whatever the fields
                // held, so the card is rewritten for the configured room with those times.
                // Convert.ToByte above throws OverflowException for port values outside 0–255; the
                // bytes widen to int in the native call.
                if (Flag == 0)
                {
                    // 蜂鸣器报警1次提示制卡成功 
                    Reader_Alarm(Port, ReaderType, 1);
                    // The beep result is not checked, so this reports "Success" once the write
                    // succeeds.
                    return "Success";
                }
                else
                {
                    // The native code is reported with the same full-width colon prefix that
                    // MakeLockCard uses.
                    return "错误代码：" + Flag.ToString();
                }
        }


    }
}
