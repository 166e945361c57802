/*
 * Drives a card encoder on a serial port through native functions in rfwrcom32.dll. Each public
 * operation takes a Hashtable of named parameters, and each one first calls Assignment, which
 * copies the recognized keys into private fields. Those fields persist on the instance between
 * calls. Issuing, reading and clearing a card each follow the same steps: open the port at 9600
 * baud with LockParam1 minus one, make one native call, close the port on every returned path, and
 * return "Success" or a text carrying the native error code. InitDevice and DisposeDevice only
 * load parameters.
 */
using System;
using System.Text;
using System.Collections;
using System.Runtime.InteropServices;

namespace LockNameSpace
{
    public class LockInterfaceInvoke
    {
        //入参
        private string _lockInterfaceCode;       //类型                  
        private string _lockUnlock;               //随机码           
        /// <summary>
        /// Nullable, so it stays null until a LockCardNum key is supplied.
        /// </summary>
        private int? _lockCardNum;               //卡片数量      
        private string _lockBuild;                //楼栋号        
        private string _lockFloor;                 //楼层号        
        private string _lockNum;                  //房号         
        private string _lockCom;                  //串口号        
        private string _lockInfo;                   //锁参数信息    
        private string _lockParam1;                //参数名1        
        private string _lockParam2;                 //预留参数名2     
        private string _lockParam3;                   // 预留参数名3     
        private string _lockParam4;                    //预留参数名4     
        private string _lockParam5;                  //备注           
        /// <summary>
        /// Unless a LockBeginTime key is supplied, this stays DateTime.MinValue, and both the card
        /// start string and the duration are based on it.
        /// </summary>
        private DateTime _lockBeginTime;              //这对于锁机械特性的卡片而言，验证码字段包括了“房号”和“卡片起始时间”（年月日时）
        private DateTime _lockEndTime;                //这对于锁机械特性的卡片而言，验证码字段包括了“房号”和“卡片截止时间”（年月日时）

        //引用dll
        [DllImport("rfwrcom32.dll", EntryPoint = "mif_selecom")]
        public static extern int mif_selecom(int com, int baud);     //初始化串口              
        [DllImport("rfwrcom32.dll", EntryPoint = "tem_readmsdata1")]
        public static extern int tem_readmsdata1(StringBuilder BH, StringBuilder buff);     //读卡       
        [DllImport("rfwrcom32.dll", EntryPoint = "tem_writemsdata1")]
        public static extern int tem_writemsdata1(string BH, string fksj, int xh, int sjdw, int sjlength, int gs);   //发卡
        [DllImport("rfwrcom32.dll", EntryPoint = "mif_closecom")]
        public static extern int mif_closecom();  //关闭串口            

        //入参
        public void Assignment(Hashtable paramInfo)
        {
            // Keys are matched by exact, case-sensitive string equality and unknown keys are
            // ignored. A key that is absent leaves whatever an earlier call stored.
            foreach (DictionaryEntry item in paramInfo)
            {
                if (item.Key.Equals("LockInterfaceCode"))      //接口类型编码
                {
                    this._lockInterfaceCode = item.Value.ToString();
                }
                else if (item.Key.Equals("LockUnlock"))      //随机码
                {
                    this._lockUnlock = item.Value.ToString();
                }
                else if (item.Key.Equals("LockCardNum"))        //卡片数量
                {
                    // A null value becomes 0 through the ?? fallback; a string value is parsed as
                    // an integer.
                    this._lockCardNum = Convert.ToInt32(item.Value ?? 0);
                }
                else if (item.Key.Equals("LockBuild"))          //楼栋号
                {
                    this._lockBuild = item.Value.ToString();
                }
                else if (item.Key.Equals("LockFloor"))
                {
                    this._lockFloor = item.Value.ToString();
                }
                else if (item.Key.Equals("LockNum"))          //房号
                {
                    this._lockNum = item.Value.ToString();
                }
                else if (item.Key.Equals("LockCom"))          //串口号
                {
                    this._lockCom = item.Value.ToString();
                }
                else if (item.Key.Equals("LockInfo"))           //锁参数信息
                {
                    this._lockInfo = item.Value.ToString();
                }
                else if (item.Key.Equals("LockParam1"))          //参数名1
                {
                    this._lockParam1 = item.Value.ToString();
                }
                else if (item.Key.Equals("LockParam2"))          //参数名2
                {
                    this._lockParam2 = item.Value.ToString();
                }
                else if (item.Key.Equals("LockParam3"))         //参数名3
                {
                    this._lockParam3 = item.Value.ToString();
                }
                else if (item.Key.Equals("LockParam4"))          //参数名4
                {
                    this._lockParam4 = item.Value.ToString();
                }
                else if (item.Key.Equals("LockParam5"))         //备注
                {
                    this._lockParam5 = item.Value.ToString();
                }
                else if (item.Key.Equals("LockBeginTime"))          //卡起始日期
                {
                    // Convert.ToDateTime parses string values with the current culture's date
                    // format.
                    this._lockBeginTime = Convert.ToDateTime(item.Value);
                }
                else if (item.Key.Equals("LockEndTime"))          //卡截止日期
                {
                    this._lockEndTime = Convert.ToDateTime(item.Value);
                }
            }
        }

        //出参
        public string InitDevice(Hashtable paramInfo, out string cardData)
        {
            this.Assignment(paramInfo);
            // No device I/O happens here; the port is opened per operation instead.
            cardData = null;   //用于设备初始化取值        


            return "Success";
        }

        //发卡
        public string MakeLockCard(Hashtable paramInfo, out string cardData)
        {
            this.Assignment(paramInfo);
            cardData = "";   //用于锁卡写卡取值,表示发卡结果

            // The room number is both what gets written to the card and what is returned in
            // cardData on success.
            string verifyCode = _lockNum; //房号
            string cdateTime;
            int CardNo = 1;           //卡号
            int Flag;      //判断
            int Sjlength;  //时间
            // Convert.ToInt32 gives 0 for a null string, but an empty or non-numeric string throws
            // before the port is opened.
            int GS = System.Convert.ToInt32(this._lockParam3);   //公式
            int Comm;
            // LockParam1 is read as a one-based port number, so "3" passes 2 to mif_selecom.
            Comm = System.Convert.ToInt32(this._lockParam1) - 1;
            int Bound = 9600;
            // Only the hour is kept, so the minutes of the begin time are dropped from what the
            // card receives.
            cdateTime = _lockBeginTime.ToString("yyMMddHH");
            //结束时间与起始时间差
            if ((_lockEndTime - _lockBeginTime.Date.AddHours(_lockBeginTime.Hour)).TotalHours <= 63)
            {
                // Hours are measured from the begin time truncated to its whole hour, matching
                // cdateTime. For example, begin 14:30 and end 16:10 count from 14:00, giving 2.17
                // h, rounded up to 3. An end time at or before that hour also lands here and
                // yields zero or a negative length.
                Flag = 0;  //将开锁时长换算成小时
                Sjlength = (int)Math.Ceiling((_lockEndTime - _lockBeginTime.Date.AddHours(_lockBeginTime.Hour)).TotalHours);
            }
            else if ((_lockEndTime - _lockBeginTime).TotalDays <= 63)
            {
                // The range test uses full timestamps, but the count uses calendar dates,
                // truncated. For example, 10 days and 5 hours across dates gives 10.
                Flag = 1;
                Sjlength = (int)(_lockEndTime.Date - _lockBeginTime.Date).TotalDays;
            }
            else if ((_lockEndTime - _lockBeginTime).TotalDays <= 450)
            {
                Flag = 2;
                // Months are approximated as 30-day blocks rounded up, so 100 days gives 4.
                Sjlength = (int)Math.Ceiling((_lockEndTime.Date - _lockBeginTime.Date).TotalDays / 30);
            }
            else 
            {
                Flag = 3;           //将开锁时长换算成年 
                // Years are 365-day blocks rounded up, so 500 days gives 2.
                Sjlength = (int)Math.Ceiling((_lockEndTime.Date - _lockBeginTime.Date).TotalDays / 365);
            }
            int b1;
            int writech;
            b1 = mif_selecom(Comm, Bound);
            if (b1 == 0)
            {
                // The arguments are room code, start time string, card number 1, unit flag, length
                // and the formula value from LockParam3.
                writech = tem_writemsdata1(verifyCode, cdateTime, CardNo, Flag, Sjlength, GS);
                if (writech == 0)            //判断是否写卡成功
                {
                    // cardData is filled only here; any failure leaves it as an empty string.
                    cardData = verifyCode;
                    mif_closecom();
                    return "Success";
                }
                else
                {
                    mif_closecom();
                    return "错误代码：" + writech.ToString();
                }
            }
            else
            {
                // Close is called even though opening the port failed.
                mif_closecom();
                return "错误代码;" + b1.ToString();
            }
        }

        //读卡
        public string ReadLockCard(Hashtable paramInfo, out string cardData)
        {
            this.Assignment(paramInfo);
            cardData = null;   //用于判断卡是否能够解锁  

            // Capacity 1024 gives the native reader room to write into both buffers.
            StringBuilder verifyCode = new StringBuilder(1024);
            StringBuilder gz = new StringBuilder(1024);
            int Bound = 9600;
            int Comm;
            Comm = System.Convert.ToInt32(this._lockParam1) - 1;

            int b1;
            int readch;
            b1 = mif_selecom(Comm, Bound);
            if (b1 == 0)
            {
                readch = tem_readmsdata1(verifyCode, gz);
                if (readch == 0)
                {
                    // Only the first 8 characters are returned. A result shorter than 8 makes
                    // ToString throw, after the port was opened and before it is closed.
                    cardData = verifyCode.ToString(0, 8);  //输出的卡号为8位数，即99999999
                    mif_closecom();
                    return "Success";
                }
                else
                {
                    // cardData stays null on any read failure.
                    mif_closecom();
                    return "错误代码" + readch.ToString();
                }
            }
            else
            {
                mif_closecom();
                return "错误代码:" + b1.ToString();
            }
        }

        //清卡
        public string ClearLockCard(Hashtable paramInfo, out string cardData)
        {
            this.Assignment(paramInfo);
            cardData = null;   //用于锁卡重置取值，表示清卡结果

            // The room number is still written, but the card data is otherwise reset with fixed
            // values.
            string verifyCode = _lockNum; //房号       
            string c;
            int CardNo = 0;
            int Flag = 0;   //标志
            int Sjlength = 1;   //时间
            int GS = 0;
            int Bound = 9600;   //通信波特率
            int Comm;
            Comm = System.Convert.ToInt32(this._lockParam1) - 1;
            // An all-zero time string with card number 0, flag 0, length 1 and formula 0.
            // LockParam3 and both dates are ignored here.
            c = "00000000";

            int b1;
            int writech;
            b1 = mif_selecom(Comm, Bound);
            if (b1 == 0)
            {
                writech = tem_writemsdata1(verifyCode, c, CardNo, Flag, Sjlength, GS);
                if (writech == 0)            //判断是否写卡成功
                {
                    // Unlike MakeLockCard, success leaves cardData null.
                    mif_closecom();
                    return "Success";
                }
                else
                {
                    mif_closecom();
                    return "错误代码" + writech.ToString();
                }
            }
            else
            {
                mif_closecom();
                return "错误代码:" + b1.ToString();
            }
        }

        //关闭连接,释放内存
        public string DisposeDevice(Hashtable paramInfo, out string cardData)
        {
            // Nothing is released here, because each card operation already closes the port before
            // returning.
            this.Assignment(paramInfo);
            cardData = null;


            return "Success";
        }
    }
}
