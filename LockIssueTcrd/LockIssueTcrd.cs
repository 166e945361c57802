/*
 * Adapts a key/value Hashtable into calls on an IssueTCrd.DigiCard object to read, write and blank
 * lock cards, reporting each outcome as a string. Every public operation first runs Assignment,
 * which copies recognised table entries into private fields; the card operations then convert
 * those fields into the arguments DigiCard expects. A return code of 0 becomes "Success", and any
 * other code becomes a prefixed message carrying the number. Because the fields live on the
 * instance, values set by one call remain for later calls on the same object unless a later table
 * replaces them.
 */
using System;
using System.Collections;

namespace LockNameSpace
{
    public class LockInterfaceInvoke
    {
        #region Variables

        /// <summary>
        /// These fields are written only by Assignment and are never reset, so a key left out of a
        /// later table keeps its earlier value.
        /// </summary>
        string _lockInterfaceCode;
        string _lockUnlock;
        int? _lockCardNum;
        string _lockBuild;
        string _lockFloor;
        string _lockNum;
        string _lockCom;
        string _lockInfo;
        string _lockParam1;
        string _lockParam2;
        string _lockParam3;
        string _lockParam4;
        string _lockParam5;
        DateTime _lockBeginTime;
        DateTime _lockEndTime;

        #endregion

        #region 功能函数

        /// <summary>
        /// 分配值
        /// </summary>
        public void Assignment(Hashtable paramInfo)
        {
            // Keys are matched by exact string equality, so a key in different case or with an
            // unknown name is silently ignored.
            foreach (DictionaryEntry paramItem in paramInfo)
            {
                // String values are taken with ToString, so a null value for any of these keys
                // throws before the remaining entries are copied.
                if (paramItem.Key.Equals("LockInterfaceCode"))
                {
                    _lockInterfaceCode = paramItem.Value.ToString();
                }
                else if (paramItem.Key.Equals("LockUnlock"))
                {
                    _lockUnlock = paramItem.Value.ToString();
                }
                else if (paramItem.Key.Equals("LockCardNum"))
                {
                    // A null value is swapped for 0 before conversion, so this field becomes 0
                    // rather than throwing.
                    _lockCardNum = Convert.ToInt32(paramItem.Value ?? (object)0);
                }
                else if (paramItem.Key.Equals("LockBuild"))
                {
                    _lockBuild = paramItem.Value.ToString();
                }
                else if (paramItem.Key.Equals("LockFloor"))
                {
                    _lockFloor = paramItem.Value.ToString();
                }
                else if (paramItem.Key.Equals("LockNum"))
                {
                    _lockNum = paramItem.Value.ToString();
                }
                else if (paramItem.Key.Equals("LockCom"))
                {
                    _lockCom = paramItem.Value.ToString();
                }
                else if (paramItem.Key.Equals("LockInfo"))
                {
                    _lockInfo = paramItem.Value.ToString();
                }
                else if (paramItem.Key.Equals("LockParam1"))
                {
                    _lockParam1 = paramItem.Value.ToString();
                }
                else if (paramItem.Key.Equals("LockParam2"))
                {
                    _lockParam2 = paramItem.Value.ToString();
                }
                else if (paramItem.Key.Equals("LockParam3"))
                {
                    _lockParam3 = paramItem.Value.ToString();
                }
                else if (paramItem.Key.Equals("LockParam4"))
                {
                    _lockParam4 = paramItem.Value.ToString();
                }
                else if (paramItem.Key.Equals("LockParam5"))
                {
                    _lockParam5 = paramItem.Value.ToString();
                }
                else if (paramItem.Key.Equals("LockBeginTime"))
                {
                    // Convert.ToDateTime turns a null value into DateTime.MinValue instead of
                    // throwing.
                    _lockBeginTime = Convert.ToDateTime(paramItem.Value);
                }
                else if (paramItem.Key.Equals("LockEndTime"))
                {
                    _lockEndTime = Convert.ToDateTime(paramItem.Value);
                }
            }
        }

        /// <summary>
        /// 初始化发卡机
        /// </summary>
        public string InitDevice(Hashtable paramInfo, out string cardData)
        {
            // Only loads the parameters; no DigiCard call is made and the result is always
            // "Success".
            Assignment(paramInfo);
            cardData = "";
            return "Success";
        }

        /// <summary>
        /// 读取锁卡
        /// </summary>
        public string ReadLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            string stsRet = "";
            cardData = null;

            // Convert.ToInt32 on a null string yields 0, so a missing LockParam1 selects flag 0.
            int flag = Convert.ToInt32(_lockParam1);
            string strTemp = null, strUserInfo = null, strModifyTime = null;
            IssueTCrd.DigiCard objIssueCrd = new IssueTCrd.DigiCard();
            short retcode = objIssueCrd.ReadCard(flag, ref strTemp, ref strUserInfo, ref strModifyTime);

            switch (retcode)
            {
                case 0:

                    // The card data is the third '#'-separated field of the user info; for "a#b#c"
                    // it is "c". Fewer than three fields throws here.
                    string[] temp = strUserInfo.Split('#');
                    cardData = temp[2];

                    objIssueCrd = null;
                    stsRet = "Success";
                    break;

                // On failure cardData stays null and the caller receives the numeric code in the
                // message.
                default:
                    objIssueCrd = null;
                    stsRet = "错误代码：" + retcode.ToString();
                    break;
            }

            return stsRet;

        }
              
        /// <summary>
        /// 制作锁卡
        /// </summary>
        public string MakeLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = "";
            int flag = Convert.ToInt32(_lockParam1);
            string strEndTime;
            string strSerialNumber = "";
            // short.Parse throws on a null or non-numeric building or floor, unlike the
            // Convert.ToInt16 calls in ClearLockCard.
            short schBuilding = short.Parse(_lockBuild);
            short schFloor = short.Parse(_lockFloor);
            string strRoom = _lockNum;
            // A single space is passed as the name.
            string strName = " ";
            IssueTCrd.DigiCard objIssueCrd = new IssueTCrd.DigiCard();

            // The end time is sent as twelve digits: four-digit year, then month, day, hour and
            // minute, each two digits.
            strEndTime = _lockEndTime.ToString("yyyyMMddHHmm");

            // strSerialNumber is passed by reference but is not returned to the caller.
            short retcode = objIssueCrd.WriteCard(flag, strEndTime, ref strSerialNumber, schBuilding, schFloor, strRoom, strName);

            switch (retcode)
            {
                case 0:
                    objIssueCrd = null;
                    return "Success";

                default:
                    objIssueCrd = null;
                    return "错误代码：" + retcode.ToString();
            }

        }
        
        /// <summary>
        /// 清理锁卡
        /// </summary>
        public string ClearLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = "";
            int flag = Convert.ToInt32(_lockParam1);
            string strEndTime;
            string strSerialNumber = "";
            // Convert.ToInt16 turns a missing building or floor into 0 instead of throwing.
            short schBuilding = Convert.ToInt16(_lockBuild);
            short schFloor = Convert.ToInt16(_lockFloor);
            // Clearing uses the same WriteCard call as MakeLockCard but with room "0000" in place
            // of LockNum.
            string strRoom = "0000";
            string strName = " ";
            IssueTCrd.DigiCard objIssueCrd = new IssueTCrd.DigiCard();

            strEndTime = _lockEndTime.ToString("yyyyMMddHHmm");

            short retcode = objIssueCrd.WriteCard(flag, strEndTime, ref strSerialNumber, schBuilding, schFloor, strRoom, strName);

            switch (retcode)
            {
                case 0:
                    objIssueCrd = null;
                    return "Success";

                default:
                    objIssueCrd = null;
                    return "错误代码：" + retcode.ToString();
            }

        }
        
        /// <summary>
        /// 释放发卡机
        /// </summary>
        public string DisposeDevice(Hashtable paramInfo, out string cardData)
        {
            // Like InitDevice, this only loads the parameters; it never touches a DigiCard and
            // always reports "Success".
            Assignment(paramInfo);
            cardData = null;
            return "Success";
        }

        #endregion//功能函数
                
    }
}
