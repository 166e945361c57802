/*
 * Encodes and reads hotel door-lock cards through a native card-reader SDK, keyed by room number
 * and validity period. Every public operation first calls Assignment to copy its Hashtable into
 * the private fields. Hardware operations then open the serial port with openport, make one read
 * or write call, close the port and return "Success" or an error text; InitDevice and
 * DisposeDevice touch no hardware. Fields keep their values between calls on the same instance.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Collections;
namespace LockNameSpace
{
  /// <summary>
  /// Because the fields outlive each call, a key left out of a later Hashtable keeps the value
  /// stored by an earlier call.
  /// </summary>
  public  class LockInterfaceInvoke
    {
        private string _lockInterfaceCode;
        /// <summary>
        /// 操作类型[0：开房，1：验证，2：续住，3：挂失，4：退房，5：楼栋权限，6：楼层权限，7：开房户外第一次刷卡，其余1]
        /// </summary>
        private string _lockUnlock;
        /// <summary>
        /// 卡数量[值为1]
        /// </summary>
        private int? _lockCardNum;
        /// <summary>
        /// 栋号[A值为1]
        /// </summary>
        private string _lockBuild;
        /// <summary>
        /// 楼层号[1值为1]
        /// </summary>
        private string _lockFloor;
        /// <summary>
        /// 房间号[101值为101]
        /// </summary>
        private string _lockNum;
        /// <summary>
        /// 串口/通道
        /// </summary>
        private string _lockCom;
        /// <summary>
        /// IP地址
        /// </summary>
        private string _lockInfo;
        /// <summary>
        /// 端口号
        /// </summary>
        private string _lockParam1;
        /// <summary>
        /// 机房号
        /// </summary>
        private string _lockParam2;
        /// <summary>
        /// 转接卡编号
        /// </summary>
        private string _lockParam3;
        /// <summary>
        /// 是否高级适配器标识[1：不是高级适配器，0：是高级适配器]
        /// </summary>
        private string _lockParam4;
        /// <summary>
        /// 预留
        /// </summary>
        private string _lockParam5;
        /// <summary>
        /// 锁卡开始时间:yyMMddHHmm
        /// </summary>
        private DateTime _lockBeginTime;
        /// <summary>
        /// 锁卡结束时间yyMMddHHmm
        /// </summary>
        private DateTime _lockEndTime;

        //打开端口
        [DllImport("LCRFRW_SDK.dll")]
        public static extern int mif_selecom(int com, int baud);
       
        //读卡
        [DllImport("LCRFRW_SDK.dll")]
        public static extern int tem_readdoorcard_sdk(StringBuilder BH, StringBuilder buff, int p_nLockAP);

        //写卡
        [DllImport("LCRFRW_SDK.dll")]
        public static extern int tem_writedoorcard_sdk(string BH, string fksj, int xh, int sjdw, int sjlength, int gs, int p_nLockAP);

        //关闭端口
        [DllImport("LCRFRW_SDK.dll")]
        public static extern int mif_closecom();

        /// <summary>
        /// API传值
        /// </summary>
        /// <param name="paramInfo"></param>
        public void Assignment(System.Collections.Hashtable paramInfo)
        {
            // Each entry is matched by key; string keys compare case-sensitively, and keys
            // matching no branch are ignored.
            foreach (System.Collections.DictionaryEntry item in paramInfo)
            {
                if (item.Key.Equals("LockInterfaceCode"))
                {
                    // A null value becomes "" rather than null. This matters for fields later
                    // passed to Convert.ToInt32: "" throws FormatException, while a field never
                    // set (still null) converts to 0.
                    this._lockInterfaceCode = item.Value == null ? "" : item.Value.ToString();
                }
                else if (item.Key.Equals("LockUnlock"))
                {
                    this._lockUnlock = item.Value == null ? "" : item.Value.ToString();
                }
                else if (item.Key.Equals("LockCardNum"))
                {
                    // A null value becomes boxed 0, so the count is 0; a non-numeric string throws
                    // here and stops the loop.
                    this._lockCardNum = (Convert.ToInt32(item.Value ?? 0));
                }
                else if (item.Key.Equals("LockBuild"))
                {
                    this._lockBuild = item.Value == null ? "" : item.Value.ToString();
                }
                else if (item.Key.Equals("LockFloor"))
                {
                    this._lockFloor = item.Value == null ? "" : item.Value.ToString();
                }
                else if (item.Key.Equals("LockNum"))
                {
                    this._lockNum = item.Value == null ? "" : item.Value.ToString();
                }
                else if (item.Key.Equals("LockCom"))
                {
                    this._lockCom = item.Value == null ? "" : item.Value.ToString();
                }
                else if (item.Key.Equals("LockInfo"))
                {
                    this._lockInfo = item.Value == null ? "" : item.Value.ToString();
                }
                else if (item.Key.Equals("LockParam1"))
                {
                    this._lockParam1 = item.Value == null ? "" : item.Value.ToString();
                }
                else if (item.Key.Equals("LockParam2"))
                {
                    this._lockParam2 = item.Value == null ? "" : item.Value.ToString();
                }
                else if (item.Key.Equals("LockParam3"))
                {
                    this._lockParam3 = item.Value == null ? "" : item.Value.ToString();
                }
                else if (item.Key.Equals("LockParam4"))
                {
                    this._lockParam4 = item.Value == null ? "" : item.Value.ToString();
                }
                else if (item.Key.Equals("LockParam5"))
                {
                    this._lockParam5 = item.Value == null ? "" : item.Value.ToString();
                }
                else if (item.Key.Equals("LockBeginTime"))
                {
                    // Convert.ToDateTime(null) gives DateTime.MinValue; a string is parsed with
                    // the current culture.
                    this._lockBeginTime = Convert.ToDateTime(item.Value);
                }
                else if (item.Key.Equals("LockEndTime"))
                {
                    this._lockEndTime = Convert.ToDateTime(item.Value);
                }

            }
        }

        /// <summary>
        /// 解码接口：初始化设备
        /// </summary>
        /// <param name="paramInfo">API参数对象</param>
        /// <param name="cardData">写卡参数.可为空</param>
        /// <returns></returns>
        public string InitDevice(System.Collections.Hashtable paramInfo, out string cardData)
        {
            // Only stores the parameters; no port is opened.
            Assignment(paramInfo);

            cardData = "";
            return "Success";
        }


        /// <summary>
        /// 打开串口
        /// </summary>
        /// <param name="port"></param>
        /// <returns></returns>
        public string openport(int port)
        {
            // The baud rate is fixed; only the port number varies.
            int baudrate = 9600;
            //串口 
            int mkport = port - 1;
            // The SDK receives the port number unchanged; mkport, one less, appears only in the
            // failure text.
            int i = mif_selecom(port, baudrate);
            // The SDK reports success as 0; any other value is returned inside the error text.
            if (i == 0)
                 return "Success";
            else 
                return "打开端口失败,错误代码" + i.ToString()+"port="+mkport.ToString();
        }


        /// <summary>
        /// 解码接口：开房
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <param name="cardData"></param>
        /// <returns></returns>
        public string MakeLockCard(System.Collections.Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            string result = "";
            cardData = "";
            //房号
            string roomNo = _lockNum;
            string _lockbjsj = "";
            int xuhao =1;//写单门锁，默认序号为1
            int sjdw, sjlength;
            // The adapter number comes from LockParam3 and the machine room from LockParam2; "" in
            // either throws FormatException, while an absent key gives 0.
            int zjkbh = Convert.ToInt32(_lockParam3);//转接卡编号=6  lockparam3
            int p_nLockAP = Convert.ToInt32(_lockParam2); //机房号
            //写卡标记
            System.DateTime setdate = System.DateTime.Now.AddHours(-0.5);  //设置教室时间减半小时
            _lockbjsj = setdate.ToString("yyMMddHH");  

		    int iPort =Convert.ToInt32(_lockParam1);
            // On failure the error text is returned at once, and mif_closecom is not called
            // because the port never opened.
            string open=openport(iPort);
            if (open.Equals("Success"))
                {
            //判断时间
            if ((_lockEndTime - setdate.Date.AddHours(setdate.Hour)).TotalHours <= 63)  //小于小时
            {
                // The validity is sent as a unit code plus a count. Hours are counted from the
                // start of setdate's hour and rounded up: setdate 09:50, end next day 12:00 gives
                // 27 hours, unit 0.
                sjdw = 0;
                sjlength = (int)Math.Ceiling((_lockEndTime - setdate.Date.AddHours(setdate.Hour)).TotalHours);
            }
            else if ((_lockEndTime - System.DateTime.Now).TotalDays <= 63)//小于天
            {
                // Beyond 63 hours but within 63 days from now, the count is whole calendar days
                // between the two dates: an end ten days ahead at any time gives 10, unit 1.
                sjdw = 1;
                sjlength = (int)(_lockEndTime.Date- System.DateTime.Now.Date).TotalDays;
            }
            else if ((_lockEndTime - System.DateTime.Now).TotalDays <= 450) //小于月
            {
                // Up to 450 days, months are taken as 30 days, rounded up: 100 days gives 4, unit
                // 2.
                sjdw = 2;
                sjlength = (int)Math.Ceiling((_lockEndTime.Date - System.DateTime.Now.Date).TotalDays / 30);
            }
            else
            {
                // Beyond 450 days, years are taken as 365 days, rounded up: 500 days gives 2, unit
                // 3.
                sjdw = 3;
                sjlength = (int)Math.Ceiling((_lockEndTime.Date - System.DateTime.Now.Date).TotalDays / 365);
            }
            int retw;
            // Argument order is room number, mark, sequence, unit, count, adapter number, machine
            // room; sequence 1 is the single-door default.
            retw = tem_writedoorcard_sdk(roomNo, _lockbjsj, xuhao, sjdw, sjlength, zjkbh, p_nLockAP);
            if (retw == 0)
            {
                result = "Success";
                // The port is closed on both outcomes, so each later call can open it again.
                mif_closecom();
            }
            else
            {
                result = "错误代码：" + retw.ToString();
                mif_closecom();
            }
               return result;
                }
            else
                return open;
            
            
        }
        /// <summary>
        /// 解码接口：读卡
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <param name="cardData"></param>
        /// <returns></returns>
        public string ReadLockCard(System.Collections.Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            string result = "";
            cardData = "";
            // Both buffers are preallocated at 1024 characters for the native call to fill.
            System.Text.StringBuilder Ch_Code = new System.Text.StringBuilder(1024);
            System.Text.StringBuilder p_strRece = new System.Text.StringBuilder(1024);
            // The machine room from LockParam2 is passed as p_nLockAP; "" throws FormatException,
            // an absent key gives 0.
            int p_nLockAP = Convert.ToInt32(_lockParam2);
            int iPort =Convert.ToInt32(_lockParam1);
            string open = openport(iPort);
            if (open.Equals("Success"))
            {
                // On success only Ch_Code is copied to cardData; p_strRece is not returned.
                int red = tem_readdoorcard_sdk(Ch_Code, p_strRece, p_nLockAP);
            if (red == 0)
            {
                result = "Success";
                cardData = Ch_Code.ToString();
                mif_closecom();
            }
            else
            {
                result = "错误代码" + red.ToString();
                mif_closecom();
            }
            return result;
            }else
            return open;
        }
        /// <summary>
        /// 解码接口：清退卡
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <param name="cardData"></param>
        /// <returns></returns>
        public string ClearLockCard(System.Collections.Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            string result = "";
            cardData = "";
            string roomNo = _lockNum;
            // Clearing writes fixed values instead of the stored ones: an all-zero mark, sequence
            // 0, a one-hour period, adapter 0 and machine room 0. Only the room number and port
            // come from the parameters.
            string _lockbjsj = "00000000";
            int sjdw, sjlength, zjkbh;
            int p_nLockAP = 0;
            int xuhao = 0;
            sjdw = 0;//写时间  设置单位为小时，
            sjlength = 1;
            zjkbh = 0;
            int iPort =Convert.ToInt32(_lockParam1);
            string open = openport(iPort);
            if (open.Equals("Success"))
            {
            int retw;
            // Same SDK call as in MakeLockCard, so the argument order is the same.
            retw = tem_writedoorcard_sdk(roomNo, _lockbjsj, xuhao, sjdw, sjlength, zjkbh, p_nLockAP);
            if (retw == 0)
            {
                result = "Success";
                mif_closecom();
            }
            else
            {
                result = "错误代码" + retw.ToString();
                mif_closecom();
            }
            return result;
            }else
            return open;
        }

        /// <summary>
        /// 解码接口：关闭设备
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <param name="cardData"></param>
        /// <returns></returns>
        public string DisposeDevice(System.Collections.Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            // Unlike the other operations, cardData is null here rather than "".
            cardData =null;
            return "Success";
        }
    }
}
