/*
 * Wraps a native lock-card encoder library, loaded by P/Invoke from a fixed path, behind four
 * operations that return strings: initialise the device, read a card, make a card and erase a
 * card. Each public operation first copies the caller's Hashtable into the private fields through
 * Assignment. It then converts the fields it needs to native argument types, calls one native
 * function and treats a return value of 0 as success. On success it sounds the reader beeper and
 * returns "Success"; otherwise it returns the Chinese error prefix followed by the native code.
 * Fields live on the instance, so a key left out of a later Hashtable keeps the value from an
 * earlier call.
 */
using System;
using System.Collections;
using System.Text;
using System.Runtime.InteropServices;

namespace LockType.LanveVex
{
    public class LanveVex
    {
        /// <summary>
        /// 锁接口措施
        /// </summary>
        private string _lockInterfaceCode;
        /// <summary>
        /// 锁方法
        /// </summary>
        private string _lockUnlock;
        /// <summary>
        /// 开卡数量
        /// </summary>
        private int? _lockCardNum;
        /// <summary>
        /// 楼号
        /// </summary>
        private string _lockBuild;
        /// <summary>
        /// 楼层
        /// </summary>
        private string _lockFloor;
        /// <summary>
        /// 房间号
        /// </summary>
        private string _lockNum;
        /// <summary>
        /// 端口
        /// </summary>
        private string _lockCom;
        /// <summary>
        /// 锁IP
        /// </summary>
        private string _lockInfo;
        /// <summary>
        /// 端口号
        /// </summary>
        private string _lockParam1;
        /// <summary>
        /// 厂商
        /// </summary>
        private string _lockParam2;
        /// <summary>
        /// 初始化路径
        /// </summary>
        private string _lockParam3;
        /// <summary>
        /// Converted to int in InitDevice and passed as the last argument of Init.
        /// </summary>
        private string _lockParam4;
        /// <summary>
        /// 1:开锁卡 2：消磁卡 3：编程卡 8：管理卡(02) 17：自编程（11H）. 24：总消磁卡（18H）32：读卡器明细卡（20H）48：报警控制（30H） 64：重置通讯参数（40H） 80：设置房态（50H） 87：存储卡（57H） 140：出厂测试（8CH） 145：修改RF卡密钥（91H）. 149：修改RF卡序列号（95H） 150：修改锁KEY（96H）0X97：写卡控制信息  193：传送门锁固件
        /// </summary>
        private string _lockParam5;
        /// <summary>
        /// 卡开始时间
        /// </summary>
        private DateTime _lockBeginTime;
        /// <summary>
        /// 卡截至时间
        /// </summary>
        private DateTime _lockEndTime;

        //初始化DLL
        [DllImport(@"C:\jtelockdll\MainDll.DLL", EntryPoint = "Init", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern int Init(int software,string server,string username,int port,int Encoder,int TMEncoder);

        //开卡
        [DllImport(@"C:\jtelockdll\MainDll.DLL", EntryPoint = "NewKey", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern int NewKey(string room, string gate, string stime,
            string guestname, string guestid, string lift, int overflag, int Breakfast,
            ref int cardno, string track1, string track2);

        //读卡
        [DllImport(@"C:\jtelockdll\MainDll.DLL", EntryPoint = "ReadCard", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern int ReadCard(StringBuilder room, StringBuilder gate, StringBuilder stime,
            StringBuilder guestname, StringBuilder guestid, StringBuilder lift, StringBuilder track1, StringBuilder track2,
            ref int cardno, ref int st, ref int breakfast);

        //消卡
        [DllImport(@"C:\jtelockdll\MainDll.DLL", EntryPoint = "EraseCard", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern int EraseCard(int cardno, string track1, string track2);

        //蜂鸣器
        [DllImport(@"C:\jtelockdll\MainDll.DLL", EntryPoint = "Reader_Beep", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern int Reader_Beep(int Sound);

        //设定端口
        [DllImport(@"C:\jtelockdll\MainDll.DLL", EntryPoint = "SetPort", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern int SetPort(int software, int port, int encoder, int tmencoder);

        //关闭端口
        [DllImport(@"C:\jtelockdll\MainDll.DLL", EntryPoint = "EndSession", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern int EndSession();
        

        /// <summary>
        /// get参数
        /// </summary>
        /// <param name="paramInfo"></param>
        public void Assignment(Hashtable paramInfo)
        {
            // Hashtable keys are unique, so the order in which entries are visited does not change
            // the result.
            foreach (DictionaryEntry de in paramInfo)
            {
                // Keys are matched with case-sensitive string equality. Unknown keys are ignored,
                // and a field whose key is absent keeps its previous value.
                if (de.Key.Equals("LockInterfaceCode"))
                {
                    // In this and the other ToString branches, a null value throws
                    // NullReferenceException, and fields handled earlier in the loop stay
                    // assigned.
                    _lockInterfaceCode = de.Value.ToString();
                }
                else if (de.Key.Equals("LockUnlock"))
                {
                    _lockUnlock = de.Value.ToString();
                }
                else if (de.Key.Equals("LockCardNum"))
                {
                    // A null value is replaced by 0 before conversion, so this key alone tolerates
                    // null. A non-numeric string still throws FormatException.
                    _lockCardNum = Convert.ToInt32(de.Value ?? 0);
                }
                else if (de.Key.Equals("LockBuild"))
                {
                    _lockBuild = de.Value.ToString();
                }
                else if (de.Key.Equals("LockFloor"))
                {
                    _lockFloor = de.Value.ToString();
                }
                else if (de.Key.Equals("LockNum"))
                {
                    _lockNum = de.Value.ToString();
                }
                else if (de.Key.Equals("LockCom"))
                {
                    _lockCom = de.Value.ToString();
                }
                else if (de.Key.Equals("LockInfo"))
                {
                    _lockInfo = de.Value.ToString();
                }
                else if (de.Key.Equals("LockParam1"))
                {
                    _lockParam1 = de.Value.ToString();
                }
                else if (de.Key.Equals("LockParam2"))
                {
                    _lockParam2 = de.Value.ToString();
                }
                else if (de.Key.Equals("LockParam3"))
                {
                    _lockParam3 = de.Value.ToString();
                }
                else if (de.Key.Equals("LockParam4"))
                {
                    _lockParam4 = de.Value.ToString();
                }
                else if (de.Key.Equals("LockParam5"))
                {
                    _lockParam5 = de.Value.ToString();
                }
                else if (de.Key.Equals("LockBeginTime"))
                {
                    // Convert.ToDateTime turns null into DateTime.MinValue and throws
                    // FormatException for text it cannot parse.
                    _lockBeginTime = Convert.ToDateTime(de.Value);
                }
                else if (de.Key.Equals("LockEndTime"))
                {
                    _lockEndTime = Convert.ToDateTime(de.Value);
                }
            }
        }

        /// <summary>
        /// 引用dll之后调用初始化的方法，保证开锁、读锁停留在锁程序里不能退出
        /// </summary>
        /// <returns></returns>
        public string InitDevice(Hashtable paramInfo, out string cardData)
        {
            // Refreshes the fields from this call's Hashtable before they are converted below.
            Assignment(paramInfo);
            cardData = null;
            // Convert.ToInt32 turns a null field into 0 and throws FormatException on non-numeric
            // text. Either way this happens before any native call is made.
            int port = Convert.ToInt32(_lockParam2);
            string info = _lockInfo;
            int software = Convert.ToInt32(_lockParam1);
            int readerOP = Convert.ToInt32(_lockParam3);
            int readerDll = Convert.ToInt32(_lockParam4);
            // The user name is the fixed literal "TestUser". The other five arguments all come
            // from the fields assigned just above.
            int initCode = Init(port, info, "TestUser", software, readerOP, readerDll);

            if (initCode == 0)
            {
                // Init uses beep code 11, while the read, make and erase paths use 12.
                Reader_Beep(11);
                return "Success";
            }
            else
            {
                return "错误代码：" + initCode.ToString();
            }
        }

        /// <summary>
        /// 读锁卡
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <param name="cardData"></param>
        /// <returns></returns>
        public string ReadLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            string returnMessage = null;
            cardData = null;

            int cardNum = 0;

            int st = 0;
            int br = 0;
            // Each StringBuilder is marshaled as a writable ANSI buffer sized by its capacity, 256
            // characters here, which ReadCard fills.
            StringBuilder room = new StringBuilder(256);
            StringBuilder gate = new StringBuilder(256);
            StringBuilder stime = new StringBuilder(256);
            StringBuilder name = new StringBuilder(256);
            StringBuilder id = new StringBuilder(256);
            StringBuilder lift = new StringBuilder(256);
            StringBuilder track1 = new StringBuilder(256);
            StringBuilder track2 = new StringBuilder(256);
            try
            {
                // cardNum, st and br are passed by reference and receive values from the native
                // call, but this method does not use them afterwards.
                int iRet = ReadCard(room, gate, stime,name, id, lift, track1, track2,
            ref cardNum, ref st, ref br);
                if (iRet == 0)
                {
                    Reader_Beep(12);
                    // Only the room text is handed back. Gate, times, guest fields, lift and track
                    // buffers are discarded.
                    cardData = room.ToString();
                    returnMessage = "Success";
                }
                else
                {
                    returnMessage = "错误代码：" + iRet.ToString();
                }
            }
            catch (Exception)
            {
                // Rethrows the exception unchanged, so errors such as a missing DLL or a
                // marshaling failure reach the caller.
                throw;
            }

            return returnMessage;
        }

        /// <summary>
        /// 制锁卡
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <param name="cardData"></param>
        /// <returns></returns>
        public string MakeLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = null;
            string returnMessage = "Success";

            string roomno = _lockNum;
            string gate = "00";
            string lift = "00";

            // _lockParam5 is converted to int and passed as NewKey's overflag argument. A null
            // field becomes 0, and non-numeric text throws before NewKey is called.
            int cardnum = Convert.ToInt32(_lockParam5);
            string track1 = null;
            string track2 = null;
            // Both times are formatted as yyyyMMddHHmm, 12 characters each, and joined
            // begin-then-end into 24 characters, so seconds are dropped. A time key that was never
            // supplied formats as DateTime.MinValue.
            string stime = _lockBeginTime.ToString("yyyyMMddHHmm") + _lockEndTime.ToString("yyyyMMddHHmm");

            int ncardnum = 0;
            // Guest name and guest id are passed as null, Breakfast as 0, and gate and lift as the
            // fixed "00".
            int ret = NewKey(roomno, gate, stime,
                null, null, lift, cardnum, 0,
                ref ncardnum, track1, track2);
            if (ret == 0)
            {
                Reader_Beep(12);
                // ncardnum holds the number NewKey wrote through its ref parameter. It becomes
                // cardData only on success; otherwise cardData stays null.
                cardData = ncardnum.ToString();
                returnMessage = "Success";
            }
            else
            {
                returnMessage = "错误代码：" + ret.ToString();
            }
            return returnMessage;
        }

        /// <summary>
        /// Erases the card on the reader by calling EraseCard with card number 0 and null tracks.
        /// The fields loaded by Assignment are not passed to the native call.
        /// </summary>
        public string ClearLockCard(Hashtable paramInfo, out string cardData)
        {
            string returnMessage = null;
            Assignment(paramInfo);
            cardData = null;

            int ret = EraseCard(0, null, null);
            if (ret == 0)
            {
                Reader_Beep(12);
                // EndSession runs only after a successful erase. A failed erase returns the error
                // text without ending the session.
                EndSession();
                returnMessage = "Success";
            }
            else
            {
                returnMessage = "错误代码：" + ret.ToString();
            }

            return returnMessage;
        }
    }
}
