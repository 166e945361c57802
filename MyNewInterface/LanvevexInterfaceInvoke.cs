/*
 * Drives a native lock-card encoder library to set up a reader and to read, issue and erase room
 * key cards. Each public operation takes a Hashtable of named settings and copies it into instance
 * fields through Assignment. It then maps those fields onto the arguments of one native call and
 * turns the integer result into "Success" or an error-code string, beeping the reader on success.
 * InitDevice is the method that calls the native Init with the port and encoder settings; the card
 * methods do not call Init themselves. Fields persist between calls, so a key missing from a later
 * Hashtable keeps its earlier value.
 */
using System;
using System.Collections;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;

namespace LockNameSpace
{
    public class LockInterfaceInvoke
    {
        #region Variable
        /// <summary>
        /// These fields are set only by Assignment, from Hashtable keys spelled like the field name
        /// without the underscore and with a capital first letter.
        /// </summary>
        String _lockInterfaceCode;             //系统接口代码
        String _lockUnlock;                    //锁具锁开代码
        int? _lockCardNum;                     //锁具卡序号/Int
        string _lockBuild;                     //锁具楼栋代码
        string _lockFloor;                     //锁具楼层代码
        string _lockNum;                       //锁具房号
        string _lockCom;                       //锁具通讯端口
        string _lockInfo;                      //锁具通讯IP
        string _lockParam1;                    //锁具附加参数1
        string _lockParam2;                    //锁具附加参数2
        string _lockParam3;                    //锁具附加参数3
        string _lockParam4;                    //锁具附加参数4
        string _lockParam5;                    //锁具附加参数5
        /// <summary>
        /// A time that is never assigned stays DateTime.MinValue, which MakeLockCard formats as
        /// 000101010000.
        /// </summary>
        DateTime _lockBeginTime;               //锁具附加开始时间
        DateTime _lockEndTime;                 //锁具附加结束时间
        #endregion

        #region DllMethodInit
        //初始化端口
        //machineno 机器代码
        //server 服务器地址
        //username 设备用户(固定值)
        //port 端口
        //Encoder 编码器(USB端口固定为-1,COM1端口为0……COM8端口为7
        //TMEncoder 另外卡刷机用，固定为-1即可
        [DllImport("MainDll.DLL", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern int Init(int software, string server, string username, int port, int Encoder, int TMEncoder);

        //开锁/新建IC卡
        //room：房号,长７位,不足用前零补,如0200001
        //gate：通道号(楼栋号+楼层号),前楼后层,各补２位,不足用前零补
        //stime：有效时间,年＋月＋日＋时＋分,如201202102200
        //guestname：客人姓名，如："张三"
        //guestid：证件号码，如："123456789012345678"
        //overflag：新建IC卡时有效，可选值1-7，风格与房卡一致。（此用法基于锁具开锁规则）
        //cardno：一个ＩＣ卡编号及晚７１７２　9秒写卡时此项返回卡片内码
        //track1： 如果有2细磁条时，此项返回第1细磁条编码
        //track2： 如果有2细磁条时，此项返回第2细磁条编码
        [DllImport("MainDll.DLL", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern int NewKey(string room, string gate, string stime, string guestname, string guestid, int overflag, ref int cardno, string track1, string track2);

        //读卡
        //room：传入房号参数,长度不足用空格填充//gate：传入楼号楼层参数，长度不足用空格填充
        //stime：传入截止时间//guestname：客人姓名
        //guestid：客人证件号码
        //track1： 第１细磁条编码
        //track2： 第２细磁条编码
        //cardno： 卡片内码
        //st   ：读卡状态
        [DllImport("MainDll.DLL", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern int ReadCard(StringBuilder room, StringBuilder gate, StringBuilder stime, StringBuilder guestname, StringBuilder guestid, StringBuilder track1, StringBuilder track2, ref int cardno, ref int st);

        //清卡
        //CardNo    : 输入卡片内码
        //track1       : 第1磁道
        //track2       : 第2磁道
        [DllImport("MainDll.DLL", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern int EraseCard(int cardno, string track1, string track2);
        /// <summary>
        /// 蜂鸣器说
        /// </summary>
        /// <param name="Sound">类型 - 11 </param>
        [DllImport("MainDll.DLL", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern int Reader_Beep(int Sound);

        [DllImport("MainDll.DLL", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern int SetPort(int software,int port, int encoder, int tmencoder); 


        #endregion
        
        //赋值
        public void Assignment(Hashtable paramInfo)
        {
            // Keys are matched with Equals against exact strings, so matching is case-sensitive
            // and unknown keys are silently ignored.
            foreach (DictionaryEntry entry in paramInfo)
            {
                if (entry.Key.Equals("LockInterfaceCode"))
                {
                    // ToString on a null value throws NullReferenceException for every
                    // string-typed key here.
                    _lockInterfaceCode = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockUnlock"))
                {
                    _lockUnlock = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockCardNum"))
                {
                    // Here a null value is replaced by 0 before conversion, so it yields 0 instead
                    // of throwing; a non-numeric string still throws FormatException.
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
                    // Convert.ToDateTime turns null into DateTime.MinValue and parses strings
                    // using the current culture, so the same text can give different times on
                    // different machines.
                    _lockBeginTime = Convert.ToDateTime(entry.Value);
                }
                else if (entry.Key.Equals("LockEndTime"))
                {
                    _lockEndTime = Convert.ToDateTime(entry.Value);
                }
            }
        }

        /// <summary>
        /// Recursively copies every file and subfolder of source into destination, overwriting
        /// existing files. Each subfolder is created before recursing into it, but the top-level
        /// destination must already exist. A missing source throws DirectoryNotFoundException.
        /// </summary>
        public static void CopyDirectory(string source, string destination)
        {
            var dir = new DirectoryInfo(source);
            var dirs = dir.GetFileSystemInfos();

            foreach (var file in dirs)
            {
                string destinationFileName = System.IO.Path.Combine(destination, file.Name);
                if (file is FileInfo)
                {
                    File.Copy(file.FullName, destinationFileName,true);
                }
                else
                {
                    Directory.CreateDirectory(destinationFileName);
                    CopyDirectory(file.FullName, destinationFileName);
                }
            }
        }

        /// <summary>
        /// 初始化接口
        /// </summary>
        public string InitDevice(Hashtable paramInfo, out string cardData)
        {
            // The settings are loaded first because the conversions below read the fields that
            // Assignment fills; cardData is always null for this operation.
            this.Assignment(paramInfo);
            cardData = null;

            //* 初始化
            int software = Convert.ToInt32(this._lockParam2);
            string server = this._lockInfo;
            // Convert.ToInt32 returns 0 for a null string, so missing LockParam1 to LockParam4
            // become 0 rather than an error, while non-numeric text throws.
            int comport = Convert.ToInt32(this._lockParam1);
            int encoder = Convert.ToInt32(this._lockParam3);
            int TMEncoder = Convert.ToInt32(this._lockParam4);

            String gstrdBaseDirectory = System.AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
            String srcDirectory = gstrdBaseDirectory + @"LockReader\Quatenix.3";
            //如果目标目录不存在，则生成目标目录，并从程序目录copy资料
            if (!Directory.Exists(@"C:\MelrevioLockDll"))
            {
                // The copy happens only when the folder is absent. If the folder already exists,
                // even empty, nothing is copied. The source is the LockReader subfolder under the
                // application base directory.
                Directory.CreateDirectory(@"C:\MelrevioLockDll");
                CopyDirectory(srcDirectory, @"C:\MelrevioLockDll");
            }


            // The native call returns 0 on success; any other value is passed back verbatim, so a
            // return of 5 becomes "错误代码：5".
            int ret = Init(software, server, "TestUser", comport, encoder, TMEncoder);
            if (ret == 0)
            {
                // Beep type 11 is used after init and read, and 12 after issuing and erasing a
                // card.
                Reader_Beep(11);
                return ("Success");
            }
            else
            {
                return ("错误代码：" + ret.ToString());
            }
        }

        public string ReadLockCard(Hashtable paramInfo, out string cardData)
        {
            this.Assignment(paramInfo);
            string strMethodReturn = null;
            cardData = null;

            // Each buffer is preallocated with capacity 256 so the native side has room to write
            // its ANSI result into it.
            StringBuilder room = new StringBuilder(256);
            StringBuilder gate = new StringBuilder(256);
            StringBuilder stime = new StringBuilder(256);
            StringBuilder guestname = new StringBuilder(256);
            StringBuilder guestid = new StringBuilder(256);
            int cardno = 0;
            int st = 0;


            // The two track buffers are passed as null. The card number and read status come back
            // through ref, but this method does not return them to the caller.
            int ret = ReadCard(room, gate, stime, guestname, guestid, null, null, ref cardno, ref st);
            if (ret == 0)
            {
                Reader_Beep(11);
                // Only the room string goes back through cardData; gate, time and guest fields are
                // discarded.
                cardData = room.ToString();
                strMethodReturn = ("Success");
            }
            else
            {
                strMethodReturn = ("错误代码：" + ret.ToString());
            }
            return strMethodReturn;
        }

        public string MakeLockCard(Hashtable paramInfo, out string cardData)
        {
            this.Assignment(paramInfo);
            cardData = null;

            string strMethodReturn = "Success";
            //开锁/新建IC卡
            //room：房号,长７位,不足用前零补,如0200001
            //gate：通道号(楼栋号+楼层号),前楼后层,各补２位,不足用前零补
            //stime：有效时间,年＋月＋日＋时＋分,如201202102200
            //guestname：客人姓名，如："张三"
            //guestid：证件号码，如："123456789012345678"
            //overflag：新建IC卡时有效，可选值1-7，风格与房卡一致。（此用法基于锁具开锁规则）
            //cardno：一个ＩＣ卡编号及晚７１７２　9秒写卡时此项返回卡片内码
            //track1： 如果有2细磁条时，此项返回第1细磁条编码
            //track2： 如果有2细磁条时，此项返回第2细磁条编码
            string room = Convert.ToString(this._lockNum);

            // The gate is fixed at "00" no matter what LockBuild or LockFloor hold.
            string gate = "00";
            // The begin and end times are joined, each as year, month, day, hour and minute,
            // giving a 24-character string with the begin time first.
            string stime = this._lockBeginTime.ToString("yyyyMMddHHmm") + this._lockEndTime.ToString("yyyyMMddHHmm");
            string guestname = "";
            string guestid = "";

            // overflag comes from LockParam5; a null value gives 0.
            int overflag = Convert.ToInt32(this._lockParam5);
            int cardno = 0;
            string track1 = null;
            string track2 = null;

            int ret = NewKey(room, gate, stime, guestname, guestid, overflag, ref cardno, track1, track2);
            if (ret == 0)
            {
                Reader_Beep(12);
                // On success the card number that the native call wrote through ref is returned as
                // text in cardData.
                cardData = cardno.ToString();
                strMethodReturn = ("Success");
            }
            else
            {
                strMethodReturn = ("错误代码：" + ret.ToString());
            }
            return strMethodReturn;
        }

        public string ClearLockCard(Hashtable paramInfo, out string cardData)
        {
            this.Assignment(paramInfo);
            cardData = null;
            string strMethodReturn = "Success";

            int cardno = 0;
            string track1 = null;
            string track2 = null;

            // The erase is called with card number 0 and null tracks, so nothing from the
            // Hashtable reaches this call even though Assignment still runs.
            int ret = EraseCard(cardno, track1, track2);
            if (ret == 0)
            {
                Reader_Beep(12);
                strMethodReturn = ("Success");
            }
            else
            {
                // The failure result uses the same error-code format as the other operations, so
                // callers can treat every method alike.
                strMethodReturn = ("错误代码：" + ret.ToString());
            }
            return strMethodReturn;
        }

    }
}
