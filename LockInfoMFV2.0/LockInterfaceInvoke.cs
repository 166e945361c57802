using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.IO.Ports;
using System.Text;

namespace LockNameSpace
{
    /*MF小型锁酒店项目锁接口调用类。*/
    public class LockInterfaceInvoke
    {
        private String _lockInterfaceCode;
        private String _lockUnlock;
        private Int32? _lockCardNum;
        private String _lockBuild;
        private String _lockFloor;
        private String _lockNum;
        private String _lockCom;
        private String _lockInfo;
        private String _lockParam1;
        private String _lockParam2;
        private String _lockParam3;
        private String _lockParam4;
        private String _lockParam5;
        private DateTime _lockBeginTime;
        private DateTime _lockEndTime;

        /// <summary>
        /// 制作公用卡
        /// </summary>
        /// <param name="com">端口号</param>
        /// <param name="cardno">公卡卡号</param>
        /// <param name="nblock">数据块区</param>
        /// <param name="encrypt">加密标识0-不加密，1-加密</param>
        /// <param name="cardpass">卡密不分大小写（默认卡密：82A094FFFFFF）</param>
        /// <param name="systemcode">系统码（文字说明）</param>
        /// <param name="hotelcode">旅馆编号（默认门锁编号）</param>
        /// <param name="pass">房间号(2位)软件通讯串号(最小8位)</param>
        /// <param name="address">门禁网门地址(0-64)门内存放3位,比特0-5为门地址,最高2位无意义</param>
        /// <param name="sdin">区域进房起始日期</param>
        /// <param name="stin">区域进房起始时间</param>
        /// <param name="sdout">区域出房截止日期</param>
        /// <param name="stout">区域出房截止时间</param>
        /// <param name="level_pass">公用卡卡权限</param>
        /// <param name="passmode">权限模式 默认为3锁定模式</param>
        /// <param name="addressmode">门禁模式 默认为1单独门禁模式</param>
        /// <param name="addressqty">门禁数量 默认为0最大只支持8个门禁</param>
        /// <param name="timemode">时间模式 默认为0按时段内计时</param>
        /// <param name="v8">优先权码读取顺序0(高位)</param>
        /// <param name="v16">优先权码读取顺序1</param>
        /// <param name="v24">优先权码读取顺序2</param>
        /// <param name="alwaysopen">长开权码</param>
        /// <param name="openbolt">弹舌权码</param>
        /// <param name="terminateold">注销功能</param>
        /// <param name="validtimes">有效次数</param>
        /// <returns> 0 制卡成功；非0 发生错误。
        ///com口：请参考调用说明 cardno 卡号范围：0x000000H到0xF7FFFFH
        ///nblock 所有卡的存储块号要求一致 encrypt 加密标志 0-不加密 1-加密
        ///重庆实达(4)-默认 系统吉祥(12) -门禁备用(36)
        ///可用卡块： // castle 3 - 20; // sankuai 6 - 23 or 124 - 141
        ///cardpass 传多少控制器就认多少 不分大小写
        ///systemcode 制卡者自定义的系统编号，文字说明（1-8位）
        ///systemtype 自定义兼容类型 比如（ELVSiC/TKX/TZX/EMC/EkeyCard）
        ///hotelcode 旅馆编号 或标记用
        ///pass 密码区 房间号(2位)软件通讯串号(最小8位)
        ///若有门号 则密码区格式不同：//前2位为门号，接着是房间号(3位)和软件通讯串号(7位)。
        ///address 区域 0-255
        ///sdin 区域进房起始日期 格式：17-06-01 表示2017年(20可省略) 6月1日(必须 不能省略0) 为普通格式。
        ///如遇特殊情况需要时间提前 参考卡设计原理和通用卡制作功能
        ///stin 区域进房起始时间 格式：17:59:59
        ///sdout 区域出房截止日期 格式：17-06-01
        ///stout 区域出房截止时间 格式：23:59:59
        ///level_pass 通用卡卡权限-说明请查阅制卡核心参数
        ///passmode -说明请查阅制卡核心参数
        ///addressmode -说明请查阅制卡核心参数
        ///addressqty -说明请查阅制卡核心参数
        ///timemode -说明请查阅制卡核心参数
        ///v8 优先权码读取顺-说明请查阅制卡核心参数
        ///v16 -说明请查阅制卡核心参数
        ///v24 -说明请查阅制卡核心参数
        ///alwaysopen -说明请查阅制卡核心参数
        ///openbolt -说明请查阅制卡核心参数
        ///terminateold -说明请查阅制卡核心参数
        ///validtimes 有效次数</returns>
		[DllImport("HUNERF.dll", EntryPoint = "KeyCard", CallingConvention = CallingConvention.StdCall)]
        public static extern int KeyCard(Int32 com, Int32 cardno, Int32 nblock, Int32 encrypt,
            String cardpass, String systemcode, String hotelcode, String pass, String address,
            String sdin, String stin, String sdout, String stout, Int32 level_pass, Int32 passmode,
            Int32 addressmode, Int32 addressqty, Int32 timemode, Int32 v8, Int32 v16,
            Int32 v24, Int32 alwaysopen, Int32 openbolt, Int32 terminateold,
            Int32 validtimes);

        /// <summary>
        /// 读公用卡
        /// </summary>
        /// <param name="com">串口号 1-1代 7-2代</param>
        /// <param name="nblock">所有卡的存储块号要求一致</param>
        /// <param name="encrypt">加密标志 0-不加密；1-加密</param>
        /// <param name="dbcardno">卡号</param>
        /// <param name="dbcardtype">卡类型 大卡-2代卡类型（19-退房卡/9-入住卡）写有密码的卡 快卡-1代卡类型（34-万能退房卡/35-退房卡/25-入住卡）
        ///写密码卡 小卡-2代卡类型（2-入住卡/3-退房卡/4-身份卡/5-主管卡/6-通宵卡/7-万能退宵卡/8-退宵卡）写密码卡
        ///分卡-1代卡类型（4-入住卡/6-退房卡/10-身份卡/12-主管卡/13-通宵卡/17-万能退宵卡/19-退宵卡）写密码卡 
        ///吉祥卡-2代卡类型（37-退房卡/13-入住卡/16-公共区域卡）写有密码</param>
        /// <param name="dbpasslevel">公用卡权限 1-21</param>
        /// <param name="cardpass">卡密钥密码-默认为82A094FFFFFF 如：82A094FFFFFF </param>
        /// <param name="dbsystemcode">系统编号</param>
        /// <param name="dbaddress">区域</param>
        /// <param name="sdatetime">卡内写入的日期时间</param>
        /// <returns>0 读成功；非0 发生错误</returns>
		[DllImport("HUNERF.dll", EntryPoint = "ReadMessage", CallingConvention = CallingConvention.StdCall)]
        public static extern int ReadMessage(Int32 com,Int32 nblock,Int32 encrypt,ref Int32 dbcardno,
            ref Int32 dbcardtype,ref Int32 dbpasslevel,String cardpass, String dbsystemcode,String dbaddress,String sdatetime);

		/// <summary>
		/// Same entry point as the public ReadMessage, but with StringBuilder outputs so the DLL
		/// can write text back. ReadLockCard binds to this overload because it passes
		/// StringBuilders.
		/// </summary>
		[DllImport("HUNERF.dll", EntryPoint = "ReadMessage", CallingConvention = CallingConvention.StdCall)]
        private static extern int ReadMessage(Int32 com,Int32 nblock,Int32 encrypt,ref Int32 dbcardno,
            ref Int32 dbcardtype,ref Int32 dbpasslevel,String cardpass, StringBuilder dbsystemcode,StringBuilder dbaddress,StringBuilder sdatetime);
		
		/// <summary>
		/// A null value becomes "" for strings, 0 for the card number and DateTime.MinValue for the
		/// times. Unknown keys are ignored, and fields keep earlier values when a key is missing.
		/// </summary>
		public void Assignment(Hashtable paramInfo)
        {
            foreach (DictionaryEntry de in paramInfo) 
            {
                if (de.Key.Equals("LockInterfaceCode"))
                {
                    this._lockInterfaceCode = de.Value == null ? "" : de.Value.ToString();
                }
                else if (de.Key.Equals("LockUnlock"))
                {
                    this._lockUnlock = de.Value == null ? "" : de.Value.ToString();
                }
                else if (de.Key.Equals("LockCardNum"))
                {
                    this._lockCardNum = Convert.ToInt32(de.Value == null ? 0 : de.Value);
                }
                else if (de.Key.Equals("LockBuild"))
                {
                    this._lockBuild = de.Value == null ? "" : de.Value.ToString();
                }
                else if (de.Key.Equals("LockFloor"))
                {
                    this._lockFloor = de.Value == null ? "" : de.Value.ToString();
                }
                else if (de.Key.Equals("LockNum"))
                {
                    this._lockNum = de.Value == null ? "" : de.Value.ToString();
                }
                else if (de.Key.Equals("LockCom"))
                {
                    this._lockCom = de.Value == null ? "" : de.Value.ToString();
                }
                else if (de.Key.Equals("LockInfo"))
                {
                    this._lockInfo = de.Value == null ? "" : de.Value.ToString();
                }
                else if (de.Key.Equals("LockParam1"))
                {
                    this._lockParam1 = de.Value == null ? "" : de.Value.ToString();
                }
                else if (de.Key.Equals("LockParam2"))
                {
                    this._lockParam2 = de.Value == null ? "" : de.Value.ToString();
                }
                else if (de.Key.Equals("LockParam3"))
                {
                    this._lockParam3 = de.Value == null ? "" : de.Value.ToString();
                }
                else if (de.Key.Equals("LockParam4"))
                {
                    this._lockParam4 = de.Value == null ? "" : de.Value.ToString();
                }
                else if (de.Key.Equals("LockParam5"))
                {
                    this._lockParam5 = de.Value == null ? "" : de.Value.ToString();
                }
                else if (de.Key.Equals("LockBeginTime"))
                {
                    this._lockBeginTime = Convert.ToDateTime(de.Value);
                }
                else if (de.Key.Equals("LockEndTime"))
                {
                    this._lockEndTime = Convert.ToDateTime(de.Value);
                }
            }
        }

        /// <summary>
        /// 打包密码时间
        /// </summary>
        /// <returns></returns>
        public String CompactCipherTime()
        {
            // Packs the current local time, not the booking time, into one integer, printed as
            // uppercase hex without padding. Minute/4 (0-14) goes in bits 0-3, hour in bits 4-8,
            // day in bits 9-13, month in bits 14-17, and (year-8)%1000%63 from bit 18.
            DateTime time = DateTime.Now;
            Int32 int_time;

            //打包密码时间(15to UFFF) 省略年1bit 月（必须大于等于 1月 清3位/但1月可省略 进入房间时的日期必须小于31日4bit)
            //日 必须大于月而且不能大于31 否则程序提示不允许 时 时必须大于0而分钟可以等0无效 不可以大于59否则程序提示不允许
            UInt16 ui_year = Convert.ToUInt16(time.Year);
            UInt16 ui_month = Convert.ToUInt16(time.Month); 
			UInt16 ui_day = Convert.ToUInt16(time.Day); 
			UInt16 ui_hour = Convert.ToUInt16(time.Hour);
			UInt16 ui_minute = Convert.ToUInt16(time.Minute); 
            // ui_minute / 4 is integer division, so minutes 28-31 all give 7. The other terms are
            // doubles from Math.Pow and are truncated by the cast. Example: year 2024, month 3,
            // day 5, 14:30 gives 7 + 224 + 2560 + 49152 + 16*262144 = 4246247, which prints as
            // "40CAE7".
            int_time = (Int32)((ui_minute / 4) + (ui_hour * Math.Pow(0x02, 4)) + (ui_day * Math.Pow(0x02, 9)) + (ui_month * Math.Pow(0x02, 14)) + (((ui_year - 8) % 1000 % 63) * Math.Pow(0x02, 18)));
            string hex_time = int_time.ToString("x");
            hex_time = hex_time.ToUpper();

            return hex_time;
        }



        /// <summary>
        /// 初始化设备
        /// </summary>
        /// <param name="paramInfo">接口调用参数</param>
        /// <param name="cardData">返回卡数据</param>
        /// <returns>Success:成功 其他出错</returns>
        public String InitDevice(Hashtable paramInfo, out String cardData)
        {
            //设置后续调用参数
            Assignment(paramInfo);
            // No port or device is opened; this only stores the parameters, so it always reports
            // success.
            cardData = "";

            return "Success";
        }

        /// <summary>
        /// 制作卡
        /// </summary>
        /// <param name="paramInfo">接口调用参数</param>
        /// <param name="cardData">返回卡数据</param>
        /// <returns>Success:成功 其他出错</returns>
        public String MakeLockCard(Hashtable paramInfo, out String cardData)
        {
            //设置后续调用参数
            Assignment(paramInfo);
            cardData = "";
            
            // A key that was never set leaves the field null, which converts to 0. A key present
            // with a null value becomes "" in Assignment, which makes Convert.ToInt32 throw
            // FormatException. The same applies to cardno below.
            Int32 com = Convert.ToInt32(this._lockParam1); //串口号(0/7)
            Int32 cardno = Convert.ToInt32(this._lockNum); //卡号
            Int32 nblock = 4; //数据块区
            Int32 encrypt = 1; //加密标识0-不加密，1-加密
            String cardpass = "82A094FFFFFF"; //卡密（卡密不分大小写 默认82A094FFFFFF）
            String systemcode = this._lockParam2; //系统编号
            String hotelcode = this._lockParam3; //旅馆编号(卡号) 输入为设备编号
            // Derived from the clock at the moment of the call, so two cards made in different
            // 4-minute slots get different values.
            String pass = this.CompactCipherTime(); //密码
            String address = this._lockParam4; //区域0-255
            // "-" is a literal separator. The ":" in the time formats is the current culture's
            // time separator, so the strings depend on the culture the process runs under.
            String sdin = this._lockBeginTime.ToString("yy-MM-dd");//开始进入日期"15-12-07"
            String stin = this._lockBeginTime.ToString("HH:mm:ss");//开始进入时间"15:12:06"
            String sdout = this._lockEndTime.ToString("yy-MM-dd");//结束进出日期"15-12-08"
            String stout = this._lockEndTime.ToString("HH:mm:ss");//结束进出时间"15:12:07" 无效时置空

            Int32 level_pass = 3; //通用卡卡权限
            Int32 passmode = 1; //权限模式0不锁定1锁定
            Int32 addressmode = 0; //门禁模式0单门禁1宿舍楼
            Int32 addressqty = 1; //门禁数量0-最大只支持8个制卡器只支持0
            Int32 timemode = 0; //计时模式0按时段内计时1按自然天计时2按时段起点计时3按住宿日计时
            Int32 v8 = 255; //优先权码读取顺序0（高位）
            Int32 v16 = 255; //优先权码读取顺序1
            Int32 v24 = 255; //优先权码读取顺序2
            Int32 alwaysopen = 0; //长开权码 （0-交错开 | 1-长开 | 2-交错关） 长开/交错开/交错关
            Int32 openbolt = 0; //弹舌权码
            Int32 terminateold = 1; //注销功能
            Int32 validtimes = 255; //有效次数

            // 0 becomes "Success". Any other DLL code is returned as its decimal number, not as a
            // message.
            int result = KeyCard(com, cardno, nblock, encrypt, cardpass, systemcode, hotelcode, pass, address, sdin, stin, sdout, stout, level_pass, passmode, addressmode, addressqty, timemode, v8, v16, v24, alwaysopen, openbolt, terminateold, validtimes);
            if (result == 0)
            {
                return "Success";
            }

            return result.ToString();
        }

        /// <summary>
        /// 读卡数据
        /// </summary>
        /// <param name="paramInfo">接口调用参数</param>
        /// <param name="cardData">返回卡数据</param>
        /// <returns>Success:成功 其他出错</returns>
        public String ReadLockCard(Hashtable paramInfo, out String cardData)
        {
            //设置后续调用参数
            Assignment(paramInfo);
            cardData = "";

            Int32 com = Convert.ToInt32(this._lockParam1); //串口号
            Int32 nblock = 4; //数据块区
            Int32 encrypt = 1; //加密标识0-不加密，1-加密
            Int32 cardno = 0;//卡号          
            Int32 dbcardtype = 0; //卡类型大卡-2代卡类型（19-退房卡/9-入住卡）写有密码的卡 快卡-1代卡类型（34-万能退房卡/35-退房卡/25-入住卡）                                  
            Int32 dbpasslevel = 0; //权限级别  
            
            String cardpass = "82A094FFFFFF"; //卡密（卡密不分大小写 默认82A094FFFFFF）
            // Capacity 256 bounds how much text the DLL can write back into each output. Only
            // cardno is returned to the caller.
            StringBuilder dbsystemcode = new StringBuilder(256); //系统编号
            StringBuilder dbaddress = new StringBuilder(256); //区域
            StringBuilder sdatetime = new StringBuilder(256); //密码              
             
            int result = ReadMessage(com, nblock, encrypt, ref cardno, ref dbcardtype, ref dbpasslevel, cardpass, dbsystemcode, dbaddress, sdatetime);
            if (result == 0)
            {
                cardData = cardno.ToString();
                return "Success";
            }

            return result.ToString();
        }

        /// <summary>
        /// 清卡
        /// </summary>
        /// <param name="paramInfo">接口调用参数</param>
        /// <param name="cardData">返回卡数据</param>
        /// <returns>Success:成功 其他出错</returns>
        public String ClearLockCard(Hashtable paramInfo, out String cardData)
        {
            //设置后续调用参数
            Assignment(paramInfo);
            cardData = "";

            Int32 com = Convert.ToInt32(this._lockParam1); //串口号(0/7)
            // Card number 0 is written, regardless of LockNum.
            Int32 cardno = 0; //卡号
            Int32 nblock = 4; //数据块区
            Int32 encrypt = 1; //加密标识0-不加密，1-加密
            String cardpass = "82A094FFFFFF"; //卡密（卡密不分大小写 默认82A094FFFFFF）
            String systemcode = this._lockParam2; //系统编号
            String hotelcode = this._lockParam3; //旅馆编号(卡号) 输入为设备编号
            String pass = this.CompactCipherTime(); //密码
            String address = this._lockParam4; //区域0-255
            // Fixed validity window, independent of LockBeginTime and LockEndTime. The card is
            // cleared by overwriting it through KeyCard with these values.
            String sdin = "15-12-11";//开始进入日期"15-12-07"
            String stin = "12:12:12";//开始进入时间"15:12:06"
            String sdout = "15-12-13";//结束进出日期"15-12-08"
            String stout = "12:12:12";//结束进出时间"15:12:07" 无效时置空

            Int32 level_pass = 3; //通用卡卡权限
            Int32 passmode = 1; //权限模式0不锁定1锁定
            Int32 addressmode = 0; //门禁模式0单门禁1宿舍楼
            Int32 addressqty = 1; //门禁数量0-最大只支持8个制卡器只支持0
            Int32 timemode = 0; //计时模式0按时段内计时1按自然天计时2按时段起点计时3按住宿日计时
            Int32 v8 = 255; //优先权码读取顺序0（高位）
            Int32 v16 = 255; //优先权码读取顺序1
            Int32 v24 = 255; //优先权码读取顺序2
            Int32 alwaysopen = 0; //长开权码 （0-交错开 | 1-长开 | 2-交错关） 长开/交错开/交错关
            Int32 openbolt = 0; //弹舌权码
            Int32 terminateold = 1; //注销功能
            Int32 validtimes = 255; //有效次数

            int result = KeyCard(com, cardno, nblock, encrypt, cardpass, systemcode, hotelcode, pass, address, sdin, stin, sdout, stout, level_pass, passmode, addressmode, addressqty, timemode, v8, v16, v24, alwaysopen, openbolt, terminateold, validtimes);
            if (result == 0)
            {
                return "Success";
            }

            return result.ToString();
        }
		
		/// <summary>
        /// 释放设备资源
        /// </summary>
        /// <param name="paramInfo">接口调用参数</param>
        /// <param name="cardData">返回卡数据</param>
        /// <returns>Success:成功 其他出错</returns>
        public String DisposeDevice(Hashtable paramInfo, out String cardData)
        {
            //设置后续调用参数
            Assignment(paramInfo);
            // Nothing is closed or released, and cardData is null here, unlike the "" set by the
            // other operations.
            cardData = null;

            return "Success";
        }

    }
}
