/*
 * Wraps a native door-lock card library so callers can create a driver handle, write, read and
 * clear guest cards, and then release the handle. Every public method of LockInterfaceInvoke first
 * copies recognised keys from the passed Hashtable into its fields through Assignment, then calls
 * InteropHelper with the shared handle dref. InitDevice has to succeed before the card methods,
 * because they pass dref as it stands, and DisposeDevice sets it back to zero. Each method returns
 * "Success" or a message containing the native error number. MakeLockCard fills a CardInfo whose
 * expiry unit and count depend on how far away the end time is.
 */
using System;
using System.Collections;
using System.Text;
using System.Runtime.InteropServices;

namespace LockNameSpace
{
    /// <summary>
    /// Keeps its settings between calls, so a key left out of a later Hashtable keeps the value an
    /// earlier call gave it.
    /// </summary>
    public class LockInterfaceInvoke
    {
        #region 参数

        /// <summary>门锁接口代码</summary>
        private string _lockInterfaceCode;
        /// <summary>开锁方式</summary>
        private string _lockUnlock;
        /// <summary>卡号</summary>
        private Nullable<int> _lockCardNum;
        /// <summary>第几栋</summary>
        private string _lockBuild;
        /// <summary>第几层</summary>
        private string _lockFloor;
        /// <summary>房间号</summary>
        private string _lockNum;
        /// <summary>串口号</summary>
        private string _lockCom;
        /// <summary>信息</summary>
        private string _lockInfo;
        /// <summary>参数1</summary>
        private string _lockParam1;
        /// <summary>参数2</summary>
        private string _lockParam2;
        /// <summary>参数3</summary>
        private string _lockParam3;
        /// <summary>参数4</summary>
        private string _lockParam4;
        /// <summary>参数5</summary>
        private string _lockParam5;
        /// <summary>开始时间</summary>
        private DateTime _lockBeginTime;
        /// <summary>结束时间</summary>
        private DateTime _lockEndTime;
        #endregion

        /// <summary>
        /// 赋值
        /// </summary>
        /// <param name="paramInfo"></param>
        public void Assignment(Hashtable paramInfo)
        {
            // Keys are compared by value and are case-sensitive, and keys matching none of the
            // names below are ignored.
            foreach (DictionaryEntry entry in paramInfo)
            {
                if (entry.Key.Equals("LockInterfaceCode"))
                {
                    // A null value for any string key throws NullReferenceException here or in the
                    // matching branches below.
                    this._lockInterfaceCode = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockUnlock"))
                {
                    this._lockUnlock = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockCardNum"))
                {
                    // A null card number falls back to "0" and becomes 0, while a non-numeric
                    // string throws FormatException.
                    this._lockCardNum = Convert.ToInt32(entry.Value ?? "0");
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
                    // Convert.ToDateTime turns a null value into DateTime.MinValue instead of
                    // throwing.
                    this._lockBeginTime = Convert.ToDateTime(entry.Value);
                }
                else if (entry.Key.Equals("LockEndTime"))
                {
                    this._lockEndTime = Convert.ToDateTime(entry.Value);
                }
            }
        }
        /// <summary>
        /// 初始化锁具资源
        /// </summary>
        /// <param name="cardData">输出原卡数据</param>
        /// <returns></returns>
        public string InitDevice(Hashtable paramInfo, out string cardData)
        {
            // The handle is built from three generic parameters: LockParam2 is the platform PIN,
            // LockParam3 the registration code and LockParam1 the serial port name, such as com1.
            this.Assignment(paramInfo);
            cardData = null;
            string pinCode = this._lockParam2;//平台PIN固定值
            string regCode = this._lockParam3;//注册码
            string portName = this._lockParam1;//com1  com2
            dref = InteropHelper.DriverCreate(pinCode, regCode, portName, 0);

            // A zero handle means the native driver could not be created, so nothing later has a
            // usable dref.
            if (dref == (IntPtr)0)
            {
                return "加载接口失败";
            }

            return "Success";
        }
        /// <summary>
        /// 制卡
        /// </summary>
        /// <param name="cardData">输出原卡数据</param>
        /// <returns></returns>
        public string MakeLockCard(Hashtable paramInfo, out string cardData)
        {
            this.Assignment(paramInfo);
            cardData = "";
            CardInfo cardinfo = new CardInfo();

            // The room number must parse as an unsigned integer, and a null string gives room 0.
            cardinfo.RoomAddr = Convert.ToUInt32(_lockNum);
            cardinfo.Year = Convert.ToUInt16(DateTime.Now.Year);//年份	Rev. 2000～2099之间
            cardinfo.Mon = Convert.ToUInt16(DateTime.Now.Month);//月份	Rev. 0～12之间
            cardinfo.Day = Convert.ToUInt16(DateTime.Now.Day);//日期	Rev. 0～30之间 （不同月份有不同的日期，30是程序中的最大天数）
            cardinfo.Hour = Convert.ToUInt16(DateTime.Now.Hour);//时	Rev. 0～23之间
            cardinfo.Num = 50;//数量
            cardinfo.ExpireMode = 1;
            cardinfo.ExpireValue = 0;//结束时间字段
            // LockParam4 must be a number between 0 and 65535, or Convert throws.
            cardinfo.isDisable = Convert.ToUInt16(_lockParam4);
            cardinfo.isEmpty = 0;
            //寄存器	数值范围	描述
            //Attr.ExpireMode	0	Rev. . 按年方式计数：属年子段拷贝的是年份。		
            //Attr.ExpireMode	1	Rev. . 按月方式计数：属年子段拷贝的是月份。
            //Attr.ExpireMode	2	Rev. . 按日方式计数：属年子段拷贝的是日期。
            //Attr.ExpireMode	3	Rev. . 按小时方式计数：年子段拷贝的是小时。


            if ((_lockEndTime - DateTime.Now.Date.AddHours(DateTime.Now.Hour)).TotalHours <= 23)
            {
                // Hours are counted from the start of the current hour, so at 10:40 with an end
                // time of 18:15 the gap is 8.25 hours. This gives mode 3 with value
                // Math.Ceiling(8.25) = 9. An end time well in the past makes the value negative,
                // and ToUInt16 then throws OverflowException.
                cardinfo.ExpireMode = 3;
                cardinfo.ExpireValue = Convert.ToUInt16(Math.Ceiling((_lockEndTime - DateTime.Now.Date.AddHours(DateTime.Now.Hour)).TotalHours));
            }
            else if ((_lockEndTime - DateTime.Now).TotalDays <= 26)
            {
                // From 23 hours up to 26 days the card counts whole calendar days, so now on the
                // 1st with an end on the 20th gives 19.
                cardinfo.ExpireMode = 2;
                cardinfo.ExpireValue = Convert.ToUInt16((_lockEndTime.Date - DateTime.Now.Date).TotalDays);
            }
            else if ((_lockEndTime - DateTime.Now).TotalDays <= 330)
            {
                // Up to 330 days the card counts months as 30-day blocks rounded up, so 100 days
                // gives Math.Ceiling(3.33) = 4.
                cardinfo.ExpireMode = 1;
                cardinfo.ExpireValue = Convert.ToUInt16(Math.Ceiling((_lockEndTime.Date - DateTime.Now.Date).TotalDays / 30));
            }
            else
            {
                // Beyond 330 days the card counts 365-day years rounded up, so 400 days gives 2.
                cardinfo.ExpireMode = 0;
                cardinfo.ExpireValue = Convert.ToUInt16(Math.Ceiling((_lockEndTime.Date - DateTime.Now.Date).TotalDays / 365));
            }



            // A negative return means failure, and the detail comes from GetLastErrno, which is
            // read right after the failed call.
            if (InteropHelper.CreateGuestCard(dref, ref cardinfo) < 0)
            {
                StringBuilder builder = new StringBuilder(256);
                builder.AppendFormat("制宾客错误({0})", InteropHelper.GetLastErrno());
                return builder.ToString();
            }
            return "Success";
        }

        /// <summary>
        /// 读卡
        /// </summary>
        /// <param name="cardData">输出原卡数据</param>
        /// <returns></returns>

        public string ReadLockCard(Hashtable paramInfo, out string cardData)
        {
            this.Assignment(paramInfo);
            cardData = "";
            CardInfo cardinfo = new CardInfo();
            if (InteropHelper.ReadGuestCardInfo(dref, ref cardinfo) < 0)
            {
                StringBuilder builder = new StringBuilder(256);
                builder.AppendFormat("读卡错误({0})", InteropHelper.GetLastErrno());
                return builder.ToString();
            }

            // Only the room address read from the card is returned to the caller. The other
            // CardInfo fields filled by the driver are dropped.
            cardData = Convert.ToString(cardinfo.RoomAddr);
            return "Success";
        }
        /// <summary>
        /// 清除卡
        /// </summary>
        /// <param name="cardData">输出原卡数据</param>
        /// <returns></returns>
        public string ClearLockCard(Hashtable paramInfo, out string cardData)
        {
            this.Assignment(paramInfo);
            cardData = null;

            // Erases the guest card through the open handle, and as elsewhere a negative result is
            // reported with the native error number.
            if (InteropHelper.DestroyGuestCard(dref) < 0)
            {
                StringBuilder builder = new StringBuilder(256);
                builder.AppendFormat("清除卡内容错误({0})", InteropHelper.GetLastErrno());
                return builder.ToString();
            }
            return "Success";
        }

        /// <summary>
        /// 释放锁具资源
        /// </summary>
        /// <returns></returns>
        public string DisposeDevice(Hashtable paramInfo, out string cardData)
        {
            this.Assignment(paramInfo);
            cardData = null;
            // Resetting dref to zero makes a second DisposeDevice call skip deallocation, and card
            // calls after it get a zero handle.
            if (dref != IntPtr.Zero)
            {
                InteropHelper.DriverRefDeallocate(dref);
                dref = IntPtr.Zero;
            }
            return "Success";
        }

        /// <summary>
        /// The driver handle shared by all the methods. It is set by InitDevice and cleared by
        /// DisposeDevice.
        /// </summary>
        IntPtr dref = System.IntPtr.Zero;
    }
    /// <summary>
    /// P/Invoke declarations for the native library. Each int-returning card call reports failure
    /// with a negative value.
    /// </summary>
    internal class InteropHelper
    {
        //接口定义
        [DllImport("libInterfaceT307V9.dll", EntryPoint = "DriverCreate")]
        public static extern IntPtr DriverCreate(String pinCode, String regCode, String portName, uint flags);

        /// <summary>
        /// Releases a handle obtained from DriverCreate, and the handle must not be used after this
        /// call.
        /// </summary>
        [DllImport("libInterfaceT307V9.dll", EntryPoint = "DriverRefDeallocate")]
        public static extern void DriverRefDeallocate(IntPtr dref);

        /// <summary>
        /// The struct is passed by reference, so the native side reads the fields that MakeLockCard
        /// filled in.
        /// </summary>
        [DllImport("libInterfaceT307V9.dll", EntryPoint = "CreateGuestCard")]
        public static extern int CreateGuestCard(IntPtr dref, ref CardInfo pInfo);

        /// <summary>
        /// The driver fills the passed CardInfo in place from the card it reads.
        /// </summary>
        [DllImport("libInterfaceT307V9.dll", EntryPoint = "ReadGuestCardInfo")]
        public static extern int ReadGuestCardInfo(IntPtr dref, ref CardInfo pInfo);

        [DllImport("libInterfaceT307V9.dll", EntryPoint = "DestroyGuestCard")]
        public static extern int DestroyGuestCard(IntPtr dref);

        [DllImport("libInterfaceT307V9.dll", EntryPoint = "GetLastErrno")]
        public static extern int GetLastErrno();

        /// <summary>
        /// The caller supplies a StringBuilder and its capacity as lenOfStr, and the text is
        /// marshalled as ANSI.
        /// </summary>
        [DllImport("libInterfaceT307V9.dll", EntryPoint = "StrErrno", CharSet = CharSet.Ansi)]
        public static extern void StrErrno(int nErrno, StringBuilder Str, int lenOfStr);
    }

    //结构体定义
    internal struct CardInfo
    {
        /// <summary>
        /// The field order and the uint/ushort sizes define the memory layout passed by reference
        /// to the native calls, so reordering or retyping any field changes what the library reads.
        /// </summary>
        public uint RoomAddr;
        public ushort isEmpty;//判断是否为宾客卡，如果属于家庭卡，则该字段为空。 
        public ushort Year;    //年份 
        public ushort Mon;     //月份 
        public ushort Day;     //日 
        public ushort Hour;    //时间 
        public ushort Num;     //数量 
        /// <summary>
        /// MakeLockCard sets 3 for hours, 2 for days, 1 for 30-day months and 0 for 365-day years.
        /// </summary>
        public ushort ExpireMode;//失效方式 
        /// <summary>
        /// The number of ExpireMode units, counted from the issue time in Year, Mon, Day and Hour.
        /// </summary>
        public ushort ExpireValue;//失效时间 
        public ushort isDisable;//允许禁用 
        public ushort Reserved1;//留空 
        public ushort Reserved2;//留空 
        public ushort Reserved3;//留空 

    }
}
