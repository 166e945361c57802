/*
 * Wraps a card library for hotel lock operations. Each public entry point copies the named values
 * from its Hashtable into private fields through Assignment, then calls the library and turns its
 * reply into "Success" or a message from ShowErr. The fields persist on the instance, so a key
 * left out of a later call keeps the value from an earlier call. InitDevice calls Open_com and
 * DisposeDevice calls Clsoe_com. MakeLockCard and ClearLockCard share DealCard and differ only in
 * the flag string they pass.
 */
using System;
using System.Collections;

namespace LockNameSpace
{
    /// <summary>
    /// 采用函数传参的方式并不是最漂亮的方式，不过这个方式无法避免
    /// </summary>    
    public class LockInterfaceInvoke
    {

        #region 字段
        //传入的参数列表
        private string _lockInterfaceCode;  //锁接口运行方式
        private string _lockUnlock; //开锁指令
        private Nullable<int> _lockCardNum; //卡号
        private string _lockBuild;  //楼栋
        private string _lockFloor;  //楼层
        private string _lockNum;    //房间号
        private string _lockCom;    //端口号或IP
        private string _lockInfo;   //备注
        private string _lockParam1; //参数1
        private string _lockParam2; //参数2
        private string _lockParam3; //参数3
        private string _lockParam4; //参数4
        private string _lockParam5; //参数5
        private DateTime _lockBeginTime;    //开始时间
        private DateTime _lockEndTime;  //结束时间
        #endregion

        /// <summary>
        /// One instance is created per LockInterfaceInvoke and shared by every method below.
        /// </summary>
        HotelLock.Class1 cl = new HotelLock.Class1();

        /// <summary>
        /// 给参数赋值
        /// </summary>
        /// <param name="paramInfo">参数注入Hashtable</param>
        public void Assignment(Hashtable paramInfo)
        {
            // Keys are matched with Equals against exact string literals, so matching is
            // case-sensitive and unrecognised keys are ignored. An empty table leaves every field
            // as it was.
            foreach (DictionaryEntry de in paramInfo)
            {
                if (de.Key.Equals("LockInterfaceCode"))
                {
                    this._lockInterfaceCode = de.Value.ToString();
                }
                else if (de.Key.Equals("LockUnlock"))
                {
                    this._lockUnlock = de.Value.ToString();
                }
                else if (de.Key.Equals("LockCardNum"))
                {
                    // A null value becomes 0 through the ?? before conversion. A non-numeric
                    // string makes Convert.ToInt32 throw FormatException.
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
                    // Convert.ToDateTime parses strings using the current culture and returns
                    // DateTime.MinValue for a null value.
                    this._lockBeginTime = Convert.ToDateTime(de.Value);
                }
                else if (de.Key.Equals("LockEndTime"))
                {
                    this._lockEndTime = Convert.ToDateTime(de.Value);
                }
            }
        }

        /// <summary>
        /// Maps a library reply code to display text. Codes "0" to "7" have fixed messages, with
        /// "1" meaning "Success". Any other string is appended to an error-code prefix, so "9"
        /// gives the prefix followed by "9".
        /// </summary>
        public string ShowErr(string ret)
        {
            String strResult = null;
            switch (ret)
            {
                case "0":
                    strResult = "操作失败";
                    break;
                case "1":
                    strResult = "Success";
                    break;
                case "2":
                    strResult = "没有检测到卡,卡没有放好,请重试";
                    break;
                case "3":
                    strResult = "注册不成功,软件注册失败,请重新注册您的软件";
                    break;
                case "4":
                    strResult = "退房时间不能大于备注日期";
                    break;
                case "5":
                    strResult = "读出的数据校验失败";
                    break;
                case "6":
                    strResult = "卡中读写器编号与本系统的读写器编号不一致";
                    break;
                case "7":
                    strResult = "没有这种类型的卡";
                    break;
                default:
                    strResult = "錯誤代碼：" + ret.ToString();
                    break;
            }
            return strResult;
        }

        /// <summary>
        /// Builds the argument set for wirte_card from the stored fields and returns the library's
        /// reply string unchanged. Callers treat "1" as success.
        /// </summary>
        private string DealCard(string sFlag)
        {
            String strResult;
            string sFlag1 = sFlag;
            string sKey1 = this._lockUnlock;
            string sExpendNumber = this._lockParam2;
            string sStartDate = this._lockParam3;
            string sStartTime = this._lockParam4;
            string nRoomNumber = this._lockNum;
            // Begin and end times are joined as year-month-day-hour-minute-second with hyphens.
            // Every part except the year is padded to two digits, so month 3 with hour 9 appears
            // as "03" and "09".
            string sClientDate = string.Concat(new string[]
			{
				this._lockBeginTime.Year.ToString(),
				"-",
				this._lockBeginTime.Month.ToString().PadLeft(2, '0'),
				"-",
				this._lockBeginTime.Day.ToString().PadLeft(2, '0'),
				"-",
				this._lockBeginTime.Hour.ToString().PadLeft(2, '0'),
				"-",
				this._lockBeginTime.Minute.ToString().PadLeft(2, '0'),
				"-",
				this._lockBeginTime.Second.ToString().PadLeft(2, '0')
			});
            string sEndDate = string.Concat(new string[]
			{
				this._lockEndTime.Year.ToString(),
				"-",
				this._lockEndTime.Month.ToString().PadLeft(2, '0'),
				"-",
				this._lockEndTime.Day.ToString().PadLeft(2, '0'),
				"-",
				this._lockEndTime.Hour.ToString().PadLeft(2, '0'),
				"-",
				this._lockEndTime.Minute.ToString().PadLeft(2, '0'),
				"-",
				this._lockEndTime.Second.ToString().PadLeft(2, '0')
			});
            // Every argument is passed by ref through local copies, so anything the library writes
            // back lands in the locals and never reaches the fields.
            strResult = cl.wirte_card(ref sFlag1, ref sKey1, ref sExpendNumber, ref sStartDate, ref sStartTime, ref nRoomNumber, ref sClientDate, ref sEndDate);
            return strResult;
        }

            

        /// <summary>
        /// Stores the parameters, then calls Open_com and ShengYin with 3. It returns "Success"
        /// without inspecting anything either call produced.
        /// </summary>
        public string InitDevice(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = null;
            cl.Open_com();
            short num = 3;
            cl.ShengYin(ref num);
            return "Success";
        }

        public string ReadLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = "";
            short num = 3;
            // Flag "1" is the only read mode used here and is passed by ref.
            string sFlag1 = "1";
            String strResult = cl.read(ref sFlag1);
            // A reply counts as a card read only if it is longer than 20 characters and starts
            // with "3". In that case the six characters from index 15 become cardData, so a
            // 21-character reply yields characters 15 through 20. Any other reply, such as a short
            // numeric code, goes through ShowErr.
            if ((strResult.Length > 20) && (strResult.Substring(0, 1) == "3"))
            {
                cl.ShengYin(ref num);
                cardData = strResult.Substring(15, 6);
                return "Success";
            }
            return ShowErr(strResult);
        }

        public string MakeLockCard(Hashtable paramInfo, out string cardData)
        {

            Assignment(paramInfo);
            cardData = "";
            // Flag "3" is passed to DealCard. Only the reply "1" means success; any other reply is
            // mapped through ShowErr.
            String strResult = DealCard("3");
            if (strResult == "1")
            {
                return "Success";
            }
            return ShowErr(strResult);
        }

        public string ClearLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = "";
            // Uses the same path as MakeLockCard but passes flag "0".
            string strResult = DealCard("0");
            if (strResult == "1")
            {
                return "Success";
            }
            return ShowErr(strResult);
        }

        public string DisposeDevice(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = null;
            // Unlike the read and write methods, which set cardData to an empty string, this
            // method and InitDevice leave cardData null.
            cl.Clsoe_com();
            return "Success";
        }
    }
}
