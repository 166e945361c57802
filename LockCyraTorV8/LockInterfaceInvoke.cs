/*
 * Wraps a native door-lock card library behind string-returning methods for initialising the
 * encoder, reading, issuing and blanking guest cards. Each public operation first copies a
 * Hashtable of parameters into private fields through Assignment and sets its cardData out value
 * to null. It then calls one native export and turns the result into "Success" or a message.
 * Integer codes from the card calls go through ErrorString. The fields live on the instance, so a
 * key left out of a later Hashtable keeps the value an earlier call stored. InitDevice takes its
 * native type and path only from LockParam2 and LockParam3.
 */
using System;
using System.Collections;
using System.Text;
using System.Runtime.InteropServices;
using System.Threading;


namespace LockNameSpace
{
    public class LockInterfaceInvoke
    {
        //入参
        private string _lockInterfaceCode;	//接口识别证号	SVN版本：v3.0
        private string _lockUnlock;	//开锁信息	
        /// <summary>
        /// Nullable so that a count never supplied stays null; MakeLockCard treats null the same as
        /// 0.
        /// </summary>
        private int? _lockCardNum;	//发卡数量	
        private string _lockBuild;	//栋座号	
        private string _lockFloor;	//楼层号	
        private string _lockNum;	//房间号	
        private string _lockCom;	//设备串口	
        private string _lockInfo;	//磁卡区域信息	
        private string _lockParam1;	//磁道选择	
        private string _lockParam2;	//SofterType参数	为8或9，由此识别V8和V9，分别代表智洁版V8和V9系统
        private string _lockParam3;	//SofterPath参数	对应智洁版的路径，智洁版是以exe方式启动的，其路径需要由接口传到dll中
        private string _lockParam4;
        private string _lockParam5;
        /// <summary>
        /// Left at default(DateTime) until a LockBeginTime key arrives; MakeLockCard formats it as
        /// yyMMddHHmm.
        /// </summary>
        private DateTime _lockBeginTime;	//发卡时间	
        private DateTime _lockEndTime;	//失效时间	

        /// <summary>
        /// 发卡
        /// </summary>
        [DllImport(@"ICDLL.dll", EntryPoint = "IssueCard")]
        public static extern int IssueCard(string CDate, string CGuest, string COperator, int TLoss, string CBgnDate, string CEndDate);

        /// <summary>
        /// (空白卡）
        /// </summary>
        [DllImport(@"ICDLL.dll", EntryPoint = "CancelCard")]
        public static extern int CancelCard(string COperator);


        /// <summary>
        /// 读卡
        /// </summary>
        /// <param name="CRoomno">房间号（6位）</param>
        /// <param name="CHolder">客人姓名（8位）</param>
        /// <param name="COperator">发卡人</param>
        /// <param name="Check_in">入住时间（YYMMDDHHMM）</param>
        /// <param name="Check_out">失效时间（YYMMDDHHMM）</param>
        /// <param name="nCardNumber">房间号（4-7位）</param>
        [DllImport(@"ICDLL.dll", EntryPoint = "ReadCard")]
        public static extern int ReadCard(StringBuilder CRoomno,StringBuilder CHolder,StringBuilder COperator,StringBuilder Check_in,StringBuilder Check_out,StringBuilder nCardNumber);


        /// <summary>
        /// 初始化
        /// </summary>
        [DllImport(@"ICDLL.dll", EntryPoint = "init")]
        public static extern bool init(int SoftType, string SoftPath);//初始化

        /// <summary>
        /// 管理设备组件参数
        /// </summary>
        /// <param name="paramInfo">参数</param>
        public void Assignment(Hashtable paramInfo)
        {
            // Keys are matched by exact, case-sensitive Equals against string literals, and any
            // key not listed is silently ignored.
            foreach (DictionaryEntry de in paramInfo)
            {
                if (de.Key.Equals("LockInterfaceCode"))
                {
                    // A null value under any key except LockCardNum throws NullReferenceException
                    // at ToString, ending the loop partway with earlier fields already set.
                    this._lockInterfaceCode = de.Value.ToString();
                }
                else if (de.Key.Equals("LockUnlock"))
                {
                    this._lockUnlock = de.Value.ToString();
                }
                else if (de.Key.Equals("LockCardNum"))
                {
                    // A null value becomes 0 here, while a non-numeric string makes
                    // Convert.ToInt32 throw FormatException.
                    this._lockCardNum = Convert.ToInt32(de.Value ?? 0);
                }
                else if (de.Key.Equals("LockBuild"))
                {
                    this._lockBuild = de.Value.ToString();
                }
                else if (de.Key.Equals("LockFloor"))
                {
                    this._lockFloor = de.Value.ToString();
                }
                else if (de.Key.Equals("LockNum"))
                {
                    this._lockNum = de.Value.ToString();
                }
                else if (de.Key.Equals("LockCom"))
                {
                    this._lockCom = de.Value.ToString();
                }
                else if (de.Key.Equals("LockInfo"))
                {
                    this._lockInfo = de.Value.ToString();
                }
                else if (de.Key.Equals("LockParam1"))
                {
                    this._lockParam1 = de.Value.ToString();
                }
                else if (de.Key.Equals("LockParam2"))
                {
                    this._lockParam2 = de.Value.ToString();
                }
                else if (de.Key.Equals("LockParam3"))
                {
                    this._lockParam3 = de.Value.ToString();
                }
                else if (de.Key.Equals("LockParam4"))
                {
                    this._lockParam4 = de.Value.ToString();
                }
                else if (de.Key.Equals("LockParam5"))
                {
                    this._lockParam5 = de.Value.ToString();
                }
                else if (de.Key.Equals("LockBeginTime"))
                {
                    // Convert.ToDateTime maps a null value to DateTime.MinValue and throws on an
                    // unparseable string.
                    this._lockBeginTime = Convert.ToDateTime(de.Value);
                }
                else if (de.Key.Equals("LockEndTime"))
                {
                    this._lockEndTime = Convert.ToDateTime(de.Value);
                }


            }

        }


        /// <summary>
        /// 初始化设备
        /// </summary>
        /// <param name="cardData">操作号</param>
        /// <returns>返回值</returns>
        public string InitDevice(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = null;

            string stSoftPath = this._lockParam3;
            // Convert.ToInt32 turns a null LockParam2 into 0 and throws on non-numeric text, so
            // the type must be supplied before this call.
            int stType = Convert.ToInt32(this._lockParam2);

            // The native init reports a bool rather than an error code, so its failure gets a
            // fixed message instead of going through ErrorString.
            bool result = init(stType ,stSoftPath);

            if (result)
            {
                // Both branches pause 100 ms before returning, so the delay applies whatever the
                // outcome.
                Thread.Sleep(100);
                return "Success";
            }
            else
            {
                Thread.Sleep(100);
                return "初始化失败";
            }
        }

        /// <summary>
        /// 读取设备卡
        /// </summary>
        /// <param name="cardData">操作号</param>
        /// <returns>返回值</returns>
        public string ReadLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = null;

            // StringBuilder arguments are marshaled as writable character buffers that ReadCard
            // fills.
            StringBuilder CRoomno = new StringBuilder();
            StringBuilder CHolder = new StringBuilder();
            StringBuilder COperator = new StringBuilder();
            StringBuilder Check_in = new StringBuilder();
            StringBuilder Check_out = new StringBuilder();
            StringBuilder nCardNumber = new StringBuilder();

            // Of the six values ReadCard fills, only the room number is passed back, through
            // cardData.
            int iResult = ReadCard(CRoomno, CHolder, COperator, Check_in, Check_out, nCardNumber);

            // Zero is the only success code, and every other value is translated by ErrorString.
            if (iResult == 0)
            {
                Thread.Sleep(100);
                cardData = CRoomno.ToString();
                return "Success";
            }
            else
            {
                Thread.Sleep(100);
                return "错误:" + ErrorString(iResult);

            }

        }
  
        /// <summary>
        /// 制作设备卡
        /// </summary>
        /// <param name="cardData">操作号</param>
        /// <returns>返回值</returns>
        public string MakeLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = null;

            //客房号
            string lockNums = this._lockNum;

            // Holder name and operator are fixed literals, so every issued card carries the same
            // two values whatever parameters were passed.
            string lockNames = "持卡人";
            string lockOperator = "Test";

            int TLoss;
            string CBgnDate;
            string CEndDate;

            // Example: LockCardNum absent, null or 0 gives TLoss 1; any other count, such as 2,
            // gives TLoss 0.
            if (_lockCardNum == null || _lockCardNum == 0) TLoss = 1;
            else TLoss = 0;

            // yyMMddHHmm yields ten digits (two-digit year, month, day, hour, minute), the same
            // layout the ReadCard parameter comments give for check-in and check-out.
            CBgnDate = _lockBeginTime.ToString("yyMMddHHmm");
            CEndDate = _lockEndTime.ToString("yyMMddHHmm");


            // The room number goes into the first native argument, the one declared as CDate,
            // because arguments bind by position.
            int iResult = IssueCard(lockNums, lockNames, lockOperator, TLoss, CBgnDate, CEndDate);

            if (iResult == 0)
            {
                Thread.Sleep(100);
                // cardData returns the room number that was sent to IssueCard; nothing is read
                // back from the card.
                cardData = lockNums.ToString();
                return "Success";
            }
            else
            {
                Thread.Sleep(100);
                return "错误:" + ErrorString(iResult);

            }

        }
 
        /// <summary>
        /// 清空设备卡
        /// </summary>
        /// <param name="cardData">操作号</param>
        /// <returns>返回值</returns>
        public string ClearLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = null;

            string lockOperator = null;
            // No operator name is passed to CancelCard, and unlike the read and issue paths there
            // is no 100 ms pause on either outcome.
            int iResult = CancelCard(lockOperator);

            if (iResult == 0)
            {
                return "Success";
            }
            else
            {
                return "错误:" + ErrorString(iResult);

            }

        }

        /// <summary>
        /// 释放设备资源
        /// </summary>
        /// <param name="cardData">操作号</param>
        /// <returns>返回值</returns>
        public string DisposeDevice(Hashtable paramInfo, out string cardData)
        {
            // Only stores the parameters; no native resource is released, so the result is always
            // "Success".
            Assignment(paramInfo);
            cardData = null;

            return "Success";
        }

        /// <summary>
        /// Translates native card-call codes into messages, and a code not listed, such as 5, falls
        /// through to the default text.
        /// </summary>
        public string ErrorString(int strno)
        {
            switch (strno)
            {
                case 1:
                    return "无卡";
                case 2:
                    return "非法卡";
                case 3:
                    return "授权错误";
                case 4:
                    return "串口通信错误";
                case 7:
                    return "新卡";
                case 9:
                    return "非客人卡";
                case 10:
                    return "调用错误";
                case 11:
                    return "房号不存在";
                case 15:
                    return "数据库连接错误";
                case 85:
                    return "系统日前错误";
                case 86:
                    return "未计算升迁号";
                case 87:
                    return "系统过期";
                case 89:
                    return "升迁号被破坏";
                default:
                    return "其他错误";
            }
        }

    }
}
