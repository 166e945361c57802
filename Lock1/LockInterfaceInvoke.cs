/*
 * Wraps a native door-lock card library behind methods that return status strings. Each public
 * operation first copies settings from a Hashtable into private fields through Assignment, then
 * builds StringBuilder buffers from those fields and calls the native functions. A native return
 * code of 0 maps to "Success", and other codes map to message text or code text. The fields are
 * shared instance state, so values from an earlier call stay until a later Hashtable supplies the
 * same key.
 */
using System;
using System.Text;
using System.Collections;
using System.Runtime.InteropServices;

namespace LockNameSpace
{
    /// <summary>
    /// 门锁接口
    /// </summary>
    public class LockInterfaceInvoke
    {
        #region DLL函数
        /// <summary>
        /// The native entry points take StringBuilder arguments, which the marshaller passes as
        /// writable ANSI character buffers (the default CharSet), so each buffer's capacity limits
        /// what native code may write back.
        /// </summary>
        [DllImport("MFDLL.dll")]
        public static extern int IssueGuestCard(
         StringBuilder room,
         StringBuilder moreroom,
         StringBuilder subroom,
         StringBuilder loss,
         StringBuilder bgndate,
         StringBuilder enddate,
         StringBuilder num);

        [DllImport("MFDLL.dll")]
        public static extern int initconnect(string path);

        [DllImport("MFDLL.dll")]
        public static extern int ReadGuestCard(
            StringBuilder room,
            StringBuilder moreroom,
         StringBuilder subroom,
         StringBuilder loss,
         StringBuilder bgndate,
         StringBuilder enddate,
         StringBuilder num);

        /// <summary>
        /// Writes the card number as text into cardno; callers give it capacity 10 before the call.
        /// </summary>
        [DllImport("MFDLL.dll")]
        public static extern int GetCardNo(StringBuilder cardno);
        #endregion

        #region 属性
        /// <summary>
        /// Set only by Assignment; each field keeps its value until a later Hashtable carries the
        /// matching key.
        /// </summary>
        private string _lockInterfaceCode;

        private string _lockUnlock;

        /// <summary>
        /// Nullable, but Assignment turns a null LockCardNum value into 0 rather than null.
        /// </summary>
        private int? _lockCardNum;

        private string _lockBuild;

        private string _lockFloor;

        private string _lockNum;

        private string _lockCom;

        private string _lockInfo;

        private string _lockParam1;

        private string _lockParam2;

        private string _lockParam3;

        private string _lockParam4;

        private string _lockParam5;

        /// <summary>
        /// Stays DateTime.MinValue until assigned; the card methods format it into a ten-character
        /// string.
        /// </summary>
        private DateTime _lockBeginTime;

        private DateTime _lockEndTime;
        #endregion

        #region 参数赋值
        /// <summary>
        /// Compares each entry's key with fixed names through object.Equals, so keys must be
        /// strings in exact case. Unknown keys are ignored, and absent keys leave their field
        /// unchanged.
        /// </summary>
        public void Assignment(Hashtable paramInfo)
        {
            foreach (DictionaryEntry item in paramInfo)
            {
                if (item.Key.Equals("LockInterfaceCode"))
                {
                    // A null value throws NullReferenceException here and in the other ToString
                    // branches, which stops the loop with the earlier fields already set.
                    _lockInterfaceCode = item.Value.ToString();
                }
                else if (item.Key.Equals("LockUnlock"))
                {
                    _lockUnlock = item.Value.ToString();
                }
                else if (item.Key.Equals("LockCardNum"))
                {
                    // The ?? applies only to a null value; a non-numeric string makes
                    // Convert.ToInt32 throw.
                    _lockCardNum = Convert.ToInt32(item.Value ?? 0);
                }
                else if (item.Key.Equals("LockBuild"))
                {
                    _lockBuild = item.Value.ToString();
                }
                else if (item.Key.Equals("LockFloor"))
                {
                    _lockFloor = item.Value.ToString();
                }
                else if (item.Key.Equals("LockNum"))
                {
                    _lockNum = item.Value.ToString();
                }
                else if (item.Key.Equals("LockCom"))
                {
                    _lockCom = item.Value.ToString();
                }
                else if (item.Key.Equals("LockInfo"))
                {
                    _lockInfo = item.Value.ToString();
                }
                else if (item.Key.Equals("LockParam1"))
                {
                    _lockParam1 = item.Value.ToString();
                }
                else if (item.Key.Equals("LockParam2"))
                {
                    _lockParam2 = item.Value.ToString();
                }
                else if (item.Key.Equals("LockParam3"))
                {
                    _lockParam3 = item.Value.ToString();
                }
                else if (item.Key.Equals("LockParam4"))
                {
                    _lockParam4 = item.Value.ToString();
                }
                else if (item.Key.Equals("LockParam5"))
                {
                    _lockParam5 = item.Value.ToString();
                }
                else if (item.Key.Equals("LockBeginTime"))
                {
                    // Convert.ToDateTime accepts a DateTime or a parsable string; a null value
                    // yields DateTime.MinValue.
                    _lockBeginTime = Convert.ToDateTime(item.Value);
                }
                else if (item.Key.Equals("LockEndTime"))
                {
                    _lockEndTime = Convert.ToDateTime(item.Value);
                }
            }
        }
        #endregion
        
        #region 设备初始化
        /// <summary>
        /// 开锁器初始化
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <param name="cardData"></param>
        /// <returns></returns>
        public string InitDevice(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = null;
            string com = _lockParam2;
            // The path comes from the LockParam2 entry. A return of 0 counts as success, and any
            // other value gives the fixed failure message.
            int flag2 = initconnect(com);
            if (flag2 == 0)
            {
                return "Success";
            }
            else
            {
                return "初始化失败";
            }
        }
        #endregion        
                
        #region 房卡
        /// <summary>
        /// 发卡
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <param name="cardData"></param>
        /// <returns></returns>
        public string MakeLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = "";
            StringBuilder room = new StringBuilder(_lockNum);
            StringBuilder moreroom = new StringBuilder("0");
            StringBuilder subroom = new StringBuilder("");
            StringBuilder loss = new StringBuilder("0");

            // yyMMddHHmm gives a two-digit year, month, day, hour and minute: ten digits with no
            // separators.
            StringBuilder bgndate = new StringBuilder(_lockBeginTime.ToString("yyMMddHHmm"));
            StringBuilder enddate = new StringBuilder(_lockEndTime.ToString("yyMMddHHmm"));
            StringBuilder num = new StringBuilder(10);
            // Fills num with the card number, which then goes to IssueGuestCard as its last
            // argument.
            GetCardNo(num);
            // Arguments are positional: the second slot gets null and the third gets moreroom, so
            // the subroom buffer built above is not passed.
            int i = IssueGuestCard(room, null, moreroom, loss, bgndate, enddate, num);
            if (i == 0)
            {
                return "Success";
            }
            else
            {
                // On failure this returns the raw code after a colon, such as ":4" for code 4, not
                // the ErrorShow text.
                return ":" + i.ToString();
            }
        }

        /// <summary>
        /// 读卡
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <param name="cardData"></param>
        /// <returns></returns>
        public string ReadLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = null;
            // Capacity 10 is the room buffer the native code writes into; on success its text
            // becomes cardData.
            StringBuilder room = new StringBuilder(10);//房号
            StringBuilder moreroom = new StringBuilder("0"); //更多房号,"0"
            StringBuilder subroom = new StringBuilder("0"); //子房号,"0"
            StringBuilder loss = new StringBuilder("0"); //挂失标记

            StringBuilder bgndate = new StringBuilder(_lockBeginTime.ToString("yyMMddHHmm"));; //开始时间
            StringBuilder enddate = new StringBuilder(_lockEndTime.ToString("yyMMddHHmm")); //结束时间
            StringBuilder num = new StringBuilder(10); //卡号
            // Here subroom fills the second slot and moreroom the third. The date and num buffers
            // are passed in, but only room is read back afterwards.
            int i = ReadGuestCard(room, subroom, moreroom, loss, bgndate, enddate, num);
            if (i == 0)
            {
                // cardData is set only on this path; on any failure it stays null.
                cardData=room.ToString();
                return "Success";
            }
            else
            {
                return ErrorShow(i);
            }
        }

        /// <summary>
        /// 清卡
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <param name="cardData"></param>
        /// <returns></returns>
        public string ClearLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = null;
            StringBuilder room = new StringBuilder(_lockNum);
            StringBuilder moreroom = new StringBuilder("0");
            StringBuilder subroom = new StringBuilder("1");
            StringBuilder loss = new StringBuilder("0");
            // DateTime.ToString copies digits in a custom format string literally, so both dates
            // come out as fixed text whatever the field times are.
            StringBuilder bgndate = new StringBuilder(_lockBeginTime.ToString("9202241010"));
            StringBuilder enddate = new StringBuilder(_lockEndTime.ToString("9902211010"));
            StringBuilder num = new StringBuilder(10);
            GetCardNo(num);
            // Clearing reuses the issue call, with subroom "1" in the second slot and moreroom "0"
            // in the third.
            int i = IssueGuestCard(room, subroom, moreroom, loss, bgndate, enddate, num);
            if (i == 0)
            {
                return "Success";
            }
            else {
                return ErrorShow(i);
            }
        }
        #endregion

        #region 提示信息
        /// <summary>
        /// 提示信息
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        public string ErrorShow(int num)
        {
            // Starts as null; += on a null string yields just the appended text. Codes without a
            // case, such as 0 or 5, therefore return null, and ReadLockCard and ClearLockCard pass
            // that null on as their result.
            string strerror = null;
            switch (num)
            {
                case 1:
                    strerror += "通讯错误";
                    break;
                case 2:
                    strerror += "密码长度错误";
                    break;
                case 3:
                    strerror += "密码错误";
                    break;
                case 4:
                    strerror += "无卡";
                    break;
                case 6:
                    strerror += "不是客人卡";
                    break;
                case 7:
                    strerror += "更多房号错误";
                    break;
                case 8:
                    strerror += "房号空";
                    break;
                case 9:
                    strerror += "房号错误";
                    break;
                case 10:
                    strerror += "未知错误";
                    break;
            }
            return strerror;
        }
        #endregion

        /// <summary>
        /// 卸载设备
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <param name="cardData"></param>
        /// <returns></returns>
        public string DisposeDevice(Hashtable paramInfo, out string cardData)
        {
            // Only refreshes the fields from paramInfo; no native function is called, and it
            // returns "Success" unless Assignment throws.
            Assignment(paramInfo);
            cardData = null;
            return "Success";
        }
        
    }
}
