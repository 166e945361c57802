/*
 * Drives a card reader/writer through a native SDK library so that door-lock cards can be written,
 * read and cleared over a serial port. Each public method first copies a Hashtable of named
 * settings into private fields through Assignment. The card operations then open the port with
 * openport, make one SDK call and close the port, returning "Success" or a message carrying the
 * numeric SDK code. The port comes from LockParam1, the area from LockParam2 and the card number
 * from LockNum. Fields persist on the instance, so a key left out of a later table keeps its
 * earlier value.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Collections;


namespace LockNameSpace
{
    /// <summary>
    ///铜门锁接口调用类用来实现锁的实际操作
    /// </summary>
    ///
    public class LockInterfaceInvoke
    {

        /// <summary>
        /// 锁接口编号
        /// </summary>
        private string _lockInterfaceCode;
        /// <summary>
        /// 锁开锁类型0：只开8JKFJ(不分配区) 1：只开8JKCD（分配区域）另外同意分配区域 分配成功是0，分配失败是1游标1位置 2：分配成功是1
        /// </summary>
        private string _lockUnlock;
        /// <summary>
        /// 分配卡个数
        /// </summary>
        private int? _lockCardNum;

        private string _lockBuild;
        private string _lockFloor;
        /// <summary>
        /// 门锁编号
        /// </summary>
        private string _lockNum;
        private string _lockCom;
        private string _lockInfo;
        /// <summary>
        /// com端口
        /// </summary>
        private string _lockParam1;
        /// <summary>
        ///区域
        /// </summary>
        private string _lockParam2;
        /// <summary>
        /// MakeLockCard converts this value to an integer and passes it as the gs argument of the
        /// write call.
        /// </summary>
        private string _lockParam3;
        private string _lockParam4;
        private string _lockParam5;
        /// <summary>
        /// 开始时间
        /// </summary>
        private DateTime _lockBeginTime;
        /// <summary>
        /// 结束时间
        /// </summary>
        private DateTime _lockEndTime;


        /// <summary>
        /// 铜门锁打开串口函数
        /// </summary>
        /// <param name="com">端口号</param>
        /// <param name="baud">波特率</param>
        /// <returns>0  成功,其它错误代码</returns>
        [DllImport(@"LCRFRW_SDK.dll", EntryPoint = "mif_selecom", CallingConvention = CallingConvention.StdCall)]
        public static extern int mif_selecom(int com, int baud);


        /// <summary>
        /// 铜门锁读门卡
        /// </summary>
        /// <param name="BH">卡号bit16 </param>
        /// <param name="buff">凭证 bit8</param>
        /// <param name="p_nLockAP">安排号bit8</param>
        /// <returns>0 成功翻其他都是失败，6 读卡异常 其它参考错误代码说明文件</returns>
        [DllImport(@"LCRFRW_SDK.dll", EntryPoint = "tem_readdoorcard_sdk", CallingConvention = CallingConvention.StdCall)]
        public static extern int tem_readdoorcard_sdk(
                    System.Text.StringBuilder BH,
                    System.Text.StringBuilder buff,
                    Int32 p_nLockAP
                    );

        /// <summary>
        /// 构造门卡
        /// </summary>
        /// <param name="BH">卡号</param>
        /// <param name="fksj">发卡时间,例如:11082114表示2011年8月21日 14时</param>
        /// <param name="xh">锁序号: 一把锁允许的最大用户卡数量,从1开始能代表是第几个分配卡</param>
        /// <param name="sjdw">时间单位: 0按小时算，1按天算，2按月算，3按年算</param>
        /// <param name="sjlength">有效时长</param>
        /// <param name="gs">概数，0准确，1概数</param>
        /// <param name="p_nLockAP">plcID 区域 一般是用区域编号或者安排号 关系到第几次构造锁</param>
        /// <param name="tfzd">指定 11 标示</param>
        /// <param name="fs">fs开锁类型0：只开8JKFJ(不分配区) 1：只开8JKCD（分配区域）另外同意分配区域 分配成功是0，分配失败是1游标1位置 2：分配成功是1</param>
        /// <returns></returns>
        [DllImport(@"LCRFRW_SDK.dll", EntryPoint = "tem_writedoorcard13_sdk", CallingConvention = CallingConvention.StdCall)]
        public static extern int tem_writedoorcard13_sdk(

                  string BH,          //  1                  '门卡ID
                string fksj,        //  2                '发卡时间,例如:11082114表示2011年8月21日 14时
                Int32 xh,            // 3                 '锁序号: 一把锁允许的最大用户卡数量,从1开始，0xFF为写无效卡
                Int32 sjdw,         //  4                '时间单位: 0按小时算，1按天算，2按月算，3按年算
                Int32 sjlength,     //  5                '有效时长
                Int32 gs,           // 6                 '概数，0准确，1概数
                Int32 p_nLockAP,    // 7                 '当地plcID
                 Int32 tfzd,         // 8                 '指定标示
                Int32 fs);         //  9                 'fs开锁类型0：只开8JKFJ(不分配区) 1：只开8JKCD（分配区域）另外同意分配区域 分配成功是0，分配失败是1游标1位置 2：分配成功是1


        /// <summary>
        /// 铜门锁关闭串口函数
        /// </summary>
        /// <returns>0  成功,其它错误代码</returns>
        [DllImport(@"LCRFRW_SDK.dll", EntryPoint = "mif_closecom", CallingConvention = CallingConvention.StdCall)]
        public static extern int mif_closecom();

        /// <summary>
        /// 给参数赋值
        /// </summary>
        /// <param name="paramInfo">参数</param>
        public void Assignment(Hashtable paramInfo)
        {
            // Keys are matched with object Equals, so only string keys spelled exactly as below
            // take effect. Other keys are ignored, and fields whose keys are absent keep whatever
            // they held before.
            foreach (DictionaryEntry Item in paramInfo)
            {

                if (Item.Key.Equals("LockInterfaceCode"))
                {
                    // A null value becomes an empty string rather than null. Methods that later
                    // run Convert.ToInt32 on such a field throw FormatException on "", whereas a
                    // field never assigned (still null) converts to 0.
                    _lockInterfaceCode = (Item.Value == null) ? "" : Item.Value.ToString();
                }



                else if (Item.Key.Equals("LockUnlock"))
                {
                    _lockUnlock = (Item.Value == null) ? "" : Item.Value.ToString();
                }
                else if (Item.Key.Equals("LockCardNum"))
                {
                    // A null value is replaced by 0. A non-numeric string throws FormatException.
                    _lockCardNum = Convert.ToInt32(Item.Value ?? 0);
                }

                else if (Item.Key.Equals("LockBuild"))
                {
                    _lockBuild = (Item.Value == null) ? "" : Item.Value.ToString();
                }

                else if (Item.Key.Equals("LockFloor"))
                {
                    _lockFloor = (Item.Value == null) ? "" : Item.Value.ToString();
                }
                else if (Item.Key.Equals("LockNum"))
                {
                    _lockNum = (Item.Value == null) ? "" : Item.Value.ToString();
                }
                else if (Item.Key.Equals("LockCom"))
                {
                    _lockCom = (Item.Value == null) ? "" : Item.Value.ToString();
                }
                else if (Item.Key.Equals("LockInfo"))
                {
                    _lockInfo = (Item.Value == null) ? "" : Item.Value.ToString();
                }
                else if (Item.Key.Equals("LockParam1"))
                {
                    _lockParam1 = (Item.Value == null) ? "" : Item.Value.ToString();
                }
                else if (Item.Key.Equals("LockParam2"))
                {
                    _lockParam2 = (Item.Value == null) ? "" : Item.Value.ToString();
                }
                else if (Item.Key.Equals("LockParam3"))
                {
                    _lockParam3 = (Item.Value == null) ? "" : Item.Value.ToString();
                }
                else if (Item.Key.Equals("LockParam4"))
                {
                    _lockParam4 = (Item.Value == null) ? "" : Item.Value.ToString();
                }
                else if (Item.Key.Equals("LockParam5"))
                {
                    _lockParam5 = (Item.Value == null) ? "" : Item.Value.ToString();
                }
                else if (Item.Key.Equals("LockBeginTime"))
                {
                    
                    // Convert.ToDateTime turns null into DateTime.MinValue and throws on a string
                    // it cannot parse.
                    _lockBeginTime = Convert.ToDateTime(Item.Value);
                }

                else if (Item.Key.Equals("LockEndTime"))
                {
                    _lockEndTime = Convert.ToDateTime(Item.Value);
                }

            }
        }

        /// <summary>
        /// 初始化读写器
        /// </summary>
        /// <param name="paramInfo">传入参数</param>
        /// <param name="cardData">返回参数</param>
        /// <returns>成功或者是错误信息</returns>
        public String InitDevice(Hashtable paramInfo, out string cardData)
        {
            // Only stores the settings. No port is opened here, because each card operation opens
            // and closes the port itself.
            Assignment(paramInfo);

            cardData = "";
            return "Success";
        }

        public string openport(int port)
        {
            //begin 打开端口
            int intbaud = 9600;

            // nNew_port appears only in the failure text. The SDK receives the port number
            // unchanged.
            int nNew_port = port - 1;
            // The baud rate is fixed at 9600, and a return of 0 means the port opened.
            int i = mif_selecom(port, intbaud);
            if (i == 0)
            {
                return "Success";

            }
            else
            {

                return "打开端口失败,错误代码" + i + "port=" + nNew_port;
            }
        }

        /// <summary>
        /// 构造铜门卡
        /// </summary>
        /// <param name="paramInfo">传入参数</param>
        /// <param name="cardData">返回数据</param>
        /// <returns>成功或者是错误信息</returns>
        public String MakeLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            string message = "";
            cardData = "";
            string BH = _lockNum;
            DateTime DT2;
            Int32 indexNum = 1;
            int unlockingType;
            int ITime;
            // Missing keys yield 0 here, but an explicit null stored as "" throws.
            Int32 overFlow = Convert.ToInt32(_lockParam3); //溢出
            Int32 inApID = Convert.ToInt32(_lockParam2); //收费区
            DT2 = DateTime.Now;

            int nRun_port = Convert.ToInt32(_lockParam1);//端口

            Int32 unlockType = Convert.ToInt32(_lockUnlock);
            // Issue time in yyMMddHH form, eight digits whose last two are the hour, so 14 at 2
            // pm.
            string fksj = DateTime.Now.ToString("yyMMddHH");

            // If the port fails to open, its message is returned and mif_closecom is not called.
            string strmessage = openport(nRun_port);
            if (strmessage.Equals("Success"))
            {

                //计算时间差
                if ((_lockEndTime - DT2.Date.AddHours(DT2.Hour)).TotalHours <= 63)//63个小时
                {
                    unlockingType = 0;
                    // Partial hours round up, so 30.17 becomes 31.
                    ITime = (int)Math.Ceiling((_lockEndTime - DT2.Date.AddHours(DT2.Hour)).TotalHours);

                }

                else if ((_lockEndTime - DT2).TotalDays <= 63)  //63天
                {
                    unlockingType = 1;
                    // Whole calendar days between the two dates. The 10-day 4-hour example gives
                    // 10, or 11 if the end falls past midnight on that tenth day.
                    ITime = (int)(_lockEndTime.Date - DT2.Date).TotalDays;
                }

                else if ((_lockEndTime - DT2).TotalDays <= 450)  //450天
                {
                    unlockingType = 2;
                    //计算月份数
                    ITime = (int)Math.Ceiling((_lockEndTime.Date - DT2.Date).TotalDays / 30);
                }
                else
                {
                    unlockingType = 3;
                    // Years are taken as 365 days and rounded up, so 500 days gives 2.
                    ITime = (int)Math.Ceiling((_lockEndTime.Date - DT2.Date).TotalDays / 365);
                }

                int msg = 0;
                // Positional mapping: 1 goes to xh, the chosen unit to sjdw, the length to
                // sjlength, overFlow to gs, the area to p_nLockAP, 11 to tfzd and LockUnlock to
                // fs.
                msg = tem_writedoorcard13_sdk(BH, fksj, indexNum, unlockingType, ITime, overFlow, inApID, 11, unlockType);
                if (msg == 0)
                {
                    message = "Success";
                    // The port is closed on both outcomes, so the next operation can open it
                    // again.
                    mif_closecom();
                }
                else
                {
                    message = "错误代码：" + msg;
                    mif_closecom();
                }
                return message;
            }
            return strmessage;
        }


        /// <summary>
        /// 读门卡
        /// </summary>
        /// <param name="cardData">返回门卡数据</param>
        /// <returns>成功返回Success,错误返回错误信息</returns>
        public String ReadLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            string message = "";
            cardData = "";
            // Buffers of capacity 1024 that the native read call fills in place.
            StringBuilder CardIdStr = new StringBuilder(1024);
            StringBuilder newSnStr = new StringBuilder(1024);


            Int32 inApID = Convert.ToInt32(_lockParam2);
            int nRun_port = Convert.ToInt32(_lockParam1);//端口
            string strmessage = openport(nRun_port);

            //begin 读卡
            if (strmessage.Equals("Success"))
            {
                // The second buffer is also filled, but only the card number from the first
                // reaches cardData.
                int i = tem_readdoorcard_sdk(CardIdStr, newSnStr, inApID);
                if (i == 0)
                {
                    message = "Success";

                    cardData = CardIdStr.ToString();
                    mif_closecom();
                }
                else
                {
                    message = "错误代码" + i;
                    mif_closecom();
                }
                return message;
            }
            return strmessage;
        }

        /// <summary>
        /// 清除铜门卡
        /// </summary>
        /// <returns>清除成功返回Success，不成功返回错误信息</returns>
        public String ClearLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            string message = "";
            cardData = "";
            string BH = _lockNum;
            // A clear reuses the write call with an all-zero issue time, xh 0 and area 0, and
            // writes the card number from LockNum.
            string fksj = "00000000";
            int indexNum = 0;
            int period = 0;
            int unlockingType = 1;
            Int32 overFlow = 0;
            Int32 inApID = 0;
            int nRun_port = Convert.ToInt32(_lockParam1);//端口
            // The fs value still comes from LockUnlock, as in MakeLockCard.
            Int32 unlockType = Convert.ToInt32(_lockUnlock);
            string strmessage = openport(nRun_port);
            if (strmessage.Equals("Success"))
            {

                int msg = 0;
                // By position, period (0) goes to sjdw and unlockingType (1) goes to sjlength.
                msg = tem_writedoorcard13_sdk(BH, fksj, indexNum, period, unlockingType, overFlow, inApID, 11, unlockType);
                if (msg == 0)
                {
                    message = "Success";
                    mif_closecom();
                }
                else
                {
                    message = "错误代码" + msg;
                    mif_closecom();
                }
                return message;
            }
            return strmessage;
        }

        /// <summary>
        /// 关闭读卡器
        /// </summary>
        /// <param name="cardData">返回数据</param>
        /// <returns>成功或者是错误信息</returns>
        public string DisposeDevice(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            // Only stores the settings and does not call mif_closecom. cardData is set to null
            // here, unlike the empty string the other methods return.
            cardData = null;
            return "Success";
        }
    }

}
