/*
 * Wraps a native card-key driver behind string-returning methods that take a Hashtable of
 * settings. Each public method of LockInterfaceInvoke first runs Assignment, which copies the
 * recognised keys into private fields. The read, write and clear methods then pass the port from
 * LockParam1, sector 0 and a filled struct to the P/Invoke declarations in InvokeInterface. A
 * driver return of 0 becomes "Success", and any other value becomes a message carrying that code.
 * Fields persist on the instance, so a key left out of a later call keeps the value from an
 * earlier call.
 */
using System;
using System.Collections;
using System.Text;
using System.Runtime.InteropServices;

namespace LockNameSpace
{
    /// <summary>
    /// 卡钥匙客户端类
    /// </summary>
    public class LockInterfaceInvoke
    {
        #region 门锁属性
        /// <summary>
        /// 门锁接口代码
        /// </summary>
        private string _lockInterfaceCode;
        /// <summary>
        /// 门锁开锁关锁
        /// </summary>
        private string _lockUnlock;
        /// <summary>
        /// 门锁的发卡签出数量
        /// </summary>
        private int? _lockCardNum;           
        /// <summary>
        /// 门锁所在栋地址	
        /// </summary>
        private string _lockBuild;       
        /// <summary>
        /// 门锁所在楼层
        /// </summary>
        private string _lockFloor;      
        /// <summary>
        /// 门锁所在室号
        /// </summary>
        private string _lockNum;        
        /// <summary>
        /// 门锁端口	
        /// </summary>
        private string _lockCom;         
        /// <summary>
        /// 门锁信息
        /// </summary>
        private string _lockInfo;        
        /// <summary>
        /// 卡钥匙参数1 设备端口
        /// </summary>
        private string _lockParam1;       
        /// <summary>
        /// 卡钥匙参数2	
        /// </summary>
        private string _lockParam2;       
        /// <summary>
        /// 卡钥匙参数3
        /// </summary>
        private string _lockParam3;      
        /// <summary>
        /// 卡钥匙参数4
        /// </summary>
        private string _lockParam4;    
        /// <summary>
        /// 卡钥匙参数5
        /// </summary>
        private string _lockParam5;         
        /// <summary>
        /// 开始时间(COS时段)
        /// </summary>
        private DateTime _lockBeginTime;      
        /// <summary>
        /// 结束时间（COS时段)
        /// </summary>
        private DateTime _lockEndTime;
        #endregion 门锁属性		
        /// <summary>
        /// 属性赋值
        /// </summary>
        /// <param name="paramInfo"></param>
        public void Assignment(Hashtable paramInfo)
        {
            // Each entry is matched against fixed key names, and entries with unrecognised keys
            // are ignored. When keys are strings the match is ordinal and case-sensitive, so
            // "lockbuild" would not set _lockBuild.
            foreach (DictionaryEntry entry in paramInfo)
            {				
                if (entry.Key.Equals("LockInterfaceCode")) // 门锁接口代码
                {
                    // For the string fields, a null Value throws NullReferenceException from
                    // ToString, which stops the loop partway through the table.
                    _lockInterfaceCode = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockUnlock")) // 门锁开锁关锁
                {
                    _lockUnlock = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockCardNum")) // 门锁的发卡签出数量
                {
                    // Convert.ToInt32 turns a null value into 0 and accepts numbers or numeric
                    // strings. A non-numeric string throws FormatException.
                    _lockCardNum =Convert.ToInt32(entry.Value);
                }
                else if (entry.Key.Equals("LockBuild")) // 门锁所在栋号
                {
                    _lockBuild = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockFloor")) // 门锁所在楼层
                {
                    _lockFloor = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockNum")) // 门锁所在室号
                {
                    _lockNum = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockCom")) // 门锁串口
                {
                    _lockCom = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockInfo")) // 门锁信息
                {
                    _lockInfo = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockParam1")) // 门锁参数1  设备端口
                {
                    _lockParam1 = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockParam2")) // 门锁参数2
                {
                    _lockParam2 = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockParam3")) // 门锁参数3  可挂失 0(可挂失),1(不可挂失)
                {
                    _lockParam3 = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockParam4")) // 门锁参数4
                {
                    _lockParam4 = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockParam5")) // 门锁参数5 HotelID	 酒店编号
                {
                    _lockParam5 = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockBeginTime")) // 开始时间
                {
                    // A null value becomes DateTime.MinValue, and strings are parsed with the
                    // current culture. MakeLockCard later subtracts an hour from this value, so it
                    // must be later than MinValue.
                    _lockBeginTime = Convert.ToDateTime(entry.Value);
                }
                else if (entry.Key.Equals("LockEndTime")) // 结束时间
                {
                    _lockEndTime = Convert.ToDateTime(entry.Value);
                }
            }
        }        
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <param name="cardData"></param>
        /// <returns></returns>
        public string InitDevice(Hashtable paramInfo, out string cardData)
        {
            // Only stores the parameters and makes no driver call, so there is nothing that can
            // fail here and cardData stays null.
            Assignment(paramInfo);
            cardData = null;
            return "Success";
        }
        /// <summary>
        /// 读门锁卡,返回卡数据
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <param name="cardData"></param>
        /// <returns></returns>
        public string ReadLockCard(Hashtable paramInfo, out string cardData)
        {
            
            Assignment(paramInfo);
            cardData = "";
            // The device port is read from LockParam1, not from LockCom.
            string comName = _lockParam1;
            CardInfo cardInfo = new CardInfo();
            // The zeroed struct is filled in place by the driver, and its fields are only
            // meaningful when the return value is 0.
            int ret = InvokeInterface.ReadCard(comName, 0, ref cardInfo);
            if (ret == 0)
            {
                //若小于10即为单号,+0数字
                if(cardInfo.RoomID < 10){
                    // A single-digit room is padded so the floor and room read as one number.
                    // Floor 3 with room 5 gives "305", while floor 3 with room 12 gives "312".
                    // BuildingID is not part of the result.
                    cardData = cardInfo.FloorID.ToString() + "0" + cardInfo.RoomID.ToString();
                }else{
                    cardData = cardInfo.FloorID.ToString() + cardInfo.RoomID.ToString();	
		}
                return "Success";
            }
            else
            {
                // Callers can tell success only by comparing the result with "Success", because
                // failures return the driver code after a text prefix.
                return "错误代码:" + ret.ToString();
            }            			
        }
        /// <summary>
        /// 制作门锁卡
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <param name="cardData"></param>
        /// <returns></returns>
        public string MakeLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            
            cardData = "";
            // The port string is wrapped in a StringBuilder because WriteCard declares its port
            // parameter that way.
            StringBuilder p = new StringBuilder(_lockParam1);                         
            CardInfo c = new CardInfo();
	    
            // Each location field is parsed from text. A null value gives 0, and a non-numeric
            // string throws FormatException before any write reaches the card.
            c.BuildingID=Convert.ToInt32(_lockBuild);
	    c.RoomID=Convert.ToInt32(_lockNum);
	    c.FloorID=Convert.ToInt32(_lockFloor);
	    // As the LockParam3 comment in Assignment notes, 0 means the card can be reported lost and
	    // 1 means it cannot.
	    c.ReportLost=Convert.ToInt32(_lockParam3);
        
        // The start fields are set one hour before the requested begin time, and DateTime
        // arithmetic carries the change across day, month and year. A begin time of 00:20 becomes
        // 23:20 of the previous day. If the begin time was never set, it is MinValue and AddHours
        // throws ArgumentOutOfRangeException.
        DateTime beginTime = _lockBeginTime.AddHours(-1);
        c.Now_Day = beginTime.Day;
        c.Now_Hour = beginTime.Hour;
        c.Now_Min = beginTime.Minute;
        c.Now_Mon = beginTime.Month;
        c.Now_Year = beginTime.Year;
	    // The hotel number comes from LockParam5, as the Assignment comment for that key states.
	    c.HotelID = Convert.ToInt32(_lockParam5);
	    
	    // The end time is copied unchanged, only down to the minute, so seconds are dropped.
	    c.End_Year = _lockEndTime.Year;
        c.End_Mon = _lockEndTime.Month;
        c.End_Day = _lockEndTime.Day;
        c.End_Hour = _lockEndTime.Hour;
        c.End_Min = _lockEndTime.Minute;
        c.CardType = 1;
	    
	    // These driver fields are set to fixed constants whatever parameters are passed in.
	    c.SubRoomID=15;
        c.Now_SeqId=14;
        c.Ext0=255;
        c.Ext1=255;
        c.Ext2=255;
        c.Ext3=15;
        c.Ext4=255;
        c.Ext5=255;
        c.Ext6=255;
        c.Ext7=15;
        // The struct is passed by reference, and success is signalled only by a return of 0.
        int ret = InvokeInterface.WriteCard(p, 0, ref c);
        
            
            if (ret == 0)
            {
                return "Success";
            }
            else
            {
                return "错误代码：" + ret.ToString();
            }            
        }
        /// <summary>
        /// 清除锁里卡记录
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <param name="cardData"></param>
        /// <returns></returns>
        public string ClearLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
           
            cardData = "";
            StringBuilder p = new StringBuilder(_lockParam1); 
            CheckOutInfo c = new CheckOutInfo();
            // Non-numeric LockBuild or LockParam4 makes these conversions throw FormatException
            // before ClearCard is reached.
            c.BuildingID=Convert.ToInt32(_lockBuild);
            StringBuilder d = new StringBuilder(_lockParam2);
            int sector=Convert.ToInt32(_lockParam4);
            StringBuilder u = new StringBuilder(_lockParam5);
            StringBuilder r = new StringBuilder(_lockInfo);
        
            // Only the port and sector 0 are handed to the driver, which clears the record by port
            // alone.
            int ret = InvokeInterface.ClearCard(p, 0);
            if (ret == 0)
            {
                return "Success";
            }
            else
            {
                return "错误代码:" + ret.ToString();
            }
        }
        /// <summary>
        /// 释放设备资源
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <param name="cardData"></param>
        /// <returns></returns>
        public string DisposeDevice(Hashtable paramInfo, out string cardData)
        {
            // Like InitDevice, this only refreshes the stored parameters and reports success.
            Assignment(paramInfo);
            cardData = null;
            return "Success";
        }
    }


    /// <summary>
    /// 调用驱动接口
    /// </summary>
    public class InvokeInterface
    {
        /// <summary>
        /// 加锁写卡。Port设备端口号，Sector扇区号 pCard写入内容结构
        /// </summary>
        /// <param name="PortName"></param>
        /// <param name="Sector"></param>
        /// <param name="pCard"></param>
        /// <returns></returns>
        [DllImport("libDriver_T5557-0.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int CheckInV2(StringBuilder PortName, int Sector,
            StringBuilder RemoteAddr, int RemotePort,StringBuilder UserName, StringBuilder Password,
            ref CheckInInfoV2 pCard);
        /// <summary>
        /// 读卡。Port设备端口号，Sector扇区号 pCard读出内容结构
        /// </summary>
        /// <param name="portName"></param>
        /// <param name="Sector"></param>
        /// <param name="pCard"></param>
        /// <returns></returns>
        [DllImport("libDriver_T5557-0.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ReadCard(string portName, int Sector,
            ref CardInfo pCard);
        /// <summary>
        /// 离开退房
        /// </summary>
        /// <param name="PortName"></param>
        /// <param name="Sector"></param>
        /// <param name="RemoteAddr"></param>
        /// <param name="RemotePort"></param>
        /// <param name="UserName"></param>
        /// <param name="Password"></param>
        /// <param name="pInfo"></param>
        /// <returns></returns>
        [DllImport("libDriver_T5557-0.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int CheckOut(StringBuilder PortName, int Sector,
            StringBuilder RemoteAddr, int RemotePort, StringBuilder UserName,StringBuilder Password,
            ref CheckOutInfo pInfo);
        /// <summary>
        /// 清除锁内的进出记录
        /// </summary>
        /// <param name="PortName"></param>
        /// <param name="Sector"></param>
        /// <returns></returns>
        [DllImport("libDriver_T5557-0.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int ClearCard(StringBuilder PortName, int Sector);
        /// <summary>
        /// 直接写卡/创建卡
        /// </summary>
        /// <param name="PortName"></param>
        /// <param name="Sector"></param>
        /// <param name="pCard"></param>
        /// <returns></returns>
        [DllImport("libDriver_T5557-0.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int WriteCard(StringBuilder PortName, int Sector,
            ref CardInfo pCard);
    }
    /// <summary>
    /// Passed by reference to ReadCard and WriteCard. A C# struct defaults to sequential layout, so
    /// these 32-bit int fields are marshalled in declaration order, and reordering, adding or
    /// removing a field changes which value the driver sees in each slot.
    /// </summary>
    public struct CardInfo
    {
        /// <summary>
        /// Set from LockParam5 in MakeLockCard.
        /// </summary>
        public int HotelID;
        /// <summary>
        /// MakeLockCard always writes 1 here.
        /// </summary>
        public int CardType;
        /// <summary>
        /// 栋号
        /// </summary>
        public int BuildingID;
        /// <summary>
        /// 楼层
        /// </summary>
        public int FloorID;
        /// <summary>
        /// 客房号
        /// </summary>
        public int RoomID;
        /// <summary>
        /// 子房号
        /// </summary>
        public int SubRoomID;
        /// <summary>
        /// MakeLockCard writes the fixed value 14 here.
        /// </summary>
        public int Now_SeqId;
        /// <summary>
        /// The Now_ fields carry the card's start time, which MakeLockCard sets to the begin time
        /// minus one hour.
        /// </summary>
        public int Now_Year;
        public int Now_Mon;
        public int Now_Day;
        public int Now_Hour;
        public int Now_Min;
        /// <summary>
        /// The End_ fields carry the expiry time, down to the minute.
        /// </summary>
        public int End_Year;
        public int End_Mon;
        public int End_Day;
        public int End_Hour;
        public int End_Min;
        /// <summary>
        /// MakeLockCard sets Ext0 through Ext7 to fixed constants.
        /// </summary>
        public int Ext0;
        public int Ext1;
        public int Ext2;
        public int Ext3;
        public int Ext4;
        public int Ext5;
        public int Ext6;
        public int Ext7;
        /// <summary>
        /// Because this is the last field, any field inserted above it shifts its position in the
        /// native struct.
        /// </summary>
        public int ReportLost;
    }
    
    /// <summary>
    /// Passed by reference to CheckInV2. Its twelve int fields are laid out sequentially, so their
    /// order must match what the driver expects.
    /// </summary>
    public struct CheckInInfoV2
    {
        public int BuildingID;
        public int FloorID;
        public int RoomID;
        public int ReportLost;
        public int End_Year;
        public int End_Mon;
        public int End_Day;
        public int End_Hour;
        public int End_Min;
        public int SeqNo;
        public int GroupMask;
        public int Reserved1;
    }

    /// <summary>
    /// Passed by reference to CheckOut, with one int field laid out as declared.
    /// </summary>
    public struct CheckOutInfo
    {
        /// <summary>
        /// ClearLockCard fills this from LockBuild.
        /// </summary>
        public int BuildingID;		//楼栋编号
    }
}
