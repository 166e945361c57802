/*
 * Wraps a native door-lock card library for card operations in a text-keyed interface. Each public
 * operation first runs Assignment to copy values from a Hashtable into the instance fields, then
 * calls into the native library. It turns the integer result into "Success" for zero or "错误码："
 * plus the code otherwise. Fields persist between calls, so a value set once is reused by later
 * calls that omit that key. InitDevice passes LockParam3 as the connection path; the card calls
 * assume that connection exists.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Text;

namespace LockNameSpace
{
    /// <summary>
    /// 门锁调用MF接口
    /// </summary>
    public class LockInterfaceInvoke
    {
        #region "属性"

        /// <summary>
        /// Filled only by Assignment. A field whose key is absent keeps its value from an earlier
        /// call, or its default (null, or DateTime.MinValue for the two times).
        /// </summary>
        private string _lockInterfaceCode;                    //关联编号
        private string _lockUnlock;                           //解挂标志
        private int? _lockCardNum;                              //卡数量
        private string _lockBuild;                            //楼栋编号
        private string _lockFloor;                            //楼层编号
        private string _lockNum;                             //门锁编号
        private string _lockCom;                              //门锁COM口
        private string _lockInfo;                             //COM口描述
        private string _lockParam1;                            //参数1
        private string _lockParam2;                            //参数2
        private string _lockParam3;                            //参数3
        private string _lockParam4;                            //参数4
        private string _lockParam5;                            //参数5
        private DateTime _lockBeginTime;                          //开始时间
        private DateTime _lockEndTime;                           //结束时间

        #endregion

        #region "外部函数"
        /// <summary>
        /// 初始化连接
        /// </summary>
        [DllImport("MFDLL.dll", CharSet = CharSet.Ansi)]
        public static extern int initconnect(string path);

       
        /// <summary>
        /// 写卡接口
        /// </summary>
        [DllImport("MFDLL.dll", CharSet = CharSet.Ansi)]
        public static extern int IssueGuestCard(string room, string moreroom, string subroom, string tloss, string cbbndate, string cenddate, string cnum);







        /// <summary>
        /// 读卡接口
        /// </summary>
        [DllImport("MFDLL.dll", CharSet = CharSet.Ansi)]
        public static extern int ReadGuestCard(StringBuilder room, StringBuilder moreroom, StringBuilder subroom, StringBuilder tloss, StringBuilder cbgndate, StringBuilder cenddate, StringBuilder cnum); //门锁读卡

        /// <summary>
        /// 取得卡号
        /// </summary>
        [DllImport("MFDLL.dll", CharSet = CharSet.Ansi)]
        public static extern int GetCardNo(StringBuilder cardno); //取得卡号
        #endregion

        #region "赋值"
        /// <summary>
        /// 赋值
        /// </summary>
        /// <param name="paramInfo"></param>
        public void Assignment(Hashtable paramInfo)
        {
            // Unknown keys are skipped. A Hashtable cannot hold a duplicate key, so each field is
            // written at most once per call.
            foreach (DictionaryEntry item in paramInfo)
            {
                // Keys match by exact, case-sensitive equality, so "lockNum" would be ignored. For
                // string fields a null value throws NullReferenceException from ToString.
                if (item.Key.Equals("LockInterfaceCode"))
                    _lockInterfaceCode = item.Value.ToString();
                else if (item.Key.Equals("LockUnlock"))
                    _lockUnlock = item.Value.ToString();
                else if (item.Key.Equals("LockCardNum"))
                    _lockCardNum = Convert.ToInt32(item.Value ?? 0);
                else if (item.Key.Equals("LockBuild"))
                    _lockBuild = item.Value.ToString();
                else if (item.Key.Equals("LockFloor"))
                    _lockFloor = item.Value.ToString();
                else if (item.Key.Equals("LockNum"))
                    _lockNum = item.Value.ToString();
                else if (item.Key.Equals("LockCom"))
                    _lockCom = item.Value.ToString();
                else if (item.Key.Equals("LockInfo"))
                    _lockInfo = item.Value.ToString();
                else if (item.Key.Equals("LockParam1"))
                    _lockParam1 = item.Value.ToString();
                else if (item.Key.Equals("LockParam2"))
                    _lockParam2 = item.Value.ToString();
                else if (item.Key.Equals("LockParam3"))
                    _lockParam3 = item.Value.ToString();
                else if (item.Key.Equals("LockParam4"))
                    _lockParam4 = item.Value.ToString();
                else if (item.Key.Equals("LockParam5"))
                    _lockParam5 = item.Value.ToString();
                else if (item.Key.Equals("LockBeginTime"))
                    _lockBeginTime =Convert.ToDateTime(item.Value);
                else if (item.Key.Equals("LockEndTime"))
                    _lockEndTime = Convert.ToDateTime(item.Value);
            }
        }
        #endregion

        #region "门锁接口实现"
        /// <summary>
        /// 门锁--初始化连接
        /// </summary>
        /// <param name="paramInfo">K-V参数</param>
        /// <returns>Success:成功，否则返回错误码</returns>
        public string InitDevice(Hashtable paramInfo, out string cardData)
        {
            // Loads LockParam3 before it is read as the connection path.
            Assignment(paramInfo);
            cardData = null;
            // Convert.ToString keeps a null string as null, so a missing LockParam3 reaches
            // initconnect as a null path.
            string path = Convert.ToString(_lockParam3);
            int iRet = initconnect(path);
            // The native code 0 means success; any other value, such as -3, becomes "错误码：-3".
            if (iRet == 0)
                return "Success";
            return "错误码：" + iRet;
        }

        /// <summary>
        /// 门锁--读房卡
        /// </summary>
        /// <param name="paramInfo">K-V参数</param>
        /// <param name="cardData">读卡数据</param>
        /// <returns>Success:成功，否则返回错误码</returns>
        public string ReadLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = "";
            // Seven buffers fill the seven positional outputs of ReadGuestCard. Only the first
            // (room) is handed back to the caller.
            StringBuilder strroom = new StringBuilder();
            StringBuilder strmoreroom = new StringBuilder();
            StringBuilder strsubroom = new StringBuilder();
            StringBuilder strtloss = new StringBuilder();
            StringBuilder strcbgndate = new StringBuilder();
            StringBuilder strcenddate = new StringBuilder();
            StringBuilder strcnum = new StringBuilder();

            int iRet = ReadGuestCard(strroom, strmoreroom, strsubroom, strtloss, strcbgndate, strcenddate, strcnum);
            // Copied before the return code is checked, so a failed read can still return whatever
            // the native call left in the room buffer.
            cardData = strroom.ToString();
            
            if (iRet == 0)
                return "Success";
            return "错误码：" + iRet;
        }



        /// <summary>
        /// 门锁制卡
        /// </summary>
        /// <param name="paramInfo">参数信息</param>
        /// <param name="cardData">结果信息</param>
        /// <returns>Success:成功，否则返回错误码</returns>
        public string MakeLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = "";
            // LockNum becomes the room argument, and LockParam2 becomes the tloss argument, by
            // parameter position in IssueGuestCard.
            string hotelLock = _lockNum;
            string once = null;
            string cokey = "0";
            //开始和结束日期时间
            string cjdate = _lockBeginTime.ToString("yyMMddHHmm");
            string lsdate = _lockEndTime.ToString("yyMMddHHmm");
            StringBuilder strcpackey = new StringBuilder();
            string doorNum = _lockParam2;
            // Reads the card number before writing. Its return code is ignored, so an empty number
            // can still be passed as cnum.
            GetCardNo(strcpackey);
            string cardno = strcpackey.ToString();
            // Arguments map by position: room, moreroom (null), subroom ("0"), tloss, begin date,
            // end date, card number.
            int iRet = IssueGuestCard(hotelLock, once, cokey, doorNum, cjdate, lsdate, cardno);      //写卡
            if (iRet == 0)
                return "Success";
            return "错误码：" + iRet;
        }

        /// <summary>
        /// 门锁清卡
        /// </summary>
        /// <param name="paramInfo">参数信息</param>
        /// <param name="cardData">结果信息</param>
        /// <returns>Success:成功，否则返回错误码</returns>
        public string ClearLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = null;
            string hotelLock = _lockNum;
            string once = null;
            string cokey = "0";
            // The format string has only digit characters, which .NET custom formats copy
            // literally. The result is that fixed text whatever _lockBeginTime holds; the same
            // holds for lsdate on the next line.
            string cjdate = _lockBeginTime.ToString("1602261230");
            string lsdate = _lockEndTime.ToString("1602261255");
            StringBuilder strcpackey = new StringBuilder();
            string doorNum = _lockParam2;
            // Same card-number lookup as MakeLockCard, with the return code likewise unused.
            GetCardNo(strcpackey);      //读取卡号
            string cardno = strcpackey.ToString();
            // Uses the same write call as MakeLockCard. It differs only in the fixed begin and end
            // strings.
            int iRet = IssueGuestCard(hotelLock, once, cokey, doorNum, cjdate, lsdate, cardno);      //写卡
            if (iRet == 0)
                return "Success";
            return "错误码：" + iRet;
        }

        /// <summary>
        /// 门锁--释放连接
        /// </summary>
        /// <param name="paramInfo">K-V参数</param>
        /// <returns>Success:成功</returns>
        public string DisposeDevice(Hashtable paramInfo, out string cardData)
        {
            // Still updates the stored fields, but makes no native call and always reports
            // success.
            Assignment(paramInfo);
            cardData = null;
            return "Success";
        }
        #endregion
    }
}
