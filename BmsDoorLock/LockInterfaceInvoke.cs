/*
 * Adapts a door-lock card writer to a Hashtable-in, string-out calling convention. Each public
 * operation first copies recognised keys into private fields, then, for card operations, converts
 * those fields and calls a DigiCard instance. Making and clearing a card both call WriteCard with
 * building, floor and room values and differ only in the expiry string. Reading calls ReadCard and
 * hands back its card string.
 */
using System;
using System.Collections;
using IssueTCrd;

namespace LockNameSpace
{
    /// <summary>
    /// Fields persist between calls on one instance, so a key left out of a later Hashtable keeps
    /// the value set by an earlier call.
    /// </summary>
    public class LockInterfaceInvoke
    {
        /// <summary>
        /// One DigiCard per instance, shared by the read and write operations below.
        /// </summary>
        private DigiCard digi = new DigiCard();


        private string _lockInterfaceCode;
        private string _lockUnlock;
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
        private DateTime _lockBeginTime;
        private DateTime _lockEndTime;


        /// <summary>
        /// Walks every entry once and compares keys with fixed names, so matching is case-sensitive
        /// for string keys and unrecognised keys are ignored. String-valued fields need a non-null
        /// value, because ToString is called on it.
        /// </summary>
        public void Assignment(Hashtable paramInfo)
        {
            foreach (DictionaryEntry entry in paramInfo)
            {
                if (entry.Key.Equals("LockInterfaceCode"))
                {
                    _lockInterfaceCode = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockUnlock"))
                {
                    _lockUnlock = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockCardNum"))
                {
                    // A null value becomes 0 and a value such as "12" becomes 12; text that is not
                    // an integer throws FormatException out of the calling operation.
                    _lockCardNum = Convert.ToInt32(entry.Value ?? 0);
                }
                else if (entry.Key.Equals("LockBuild"))
                {
                    _lockBuild = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockFloor"))
                {
                    _lockFloor = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockNum"))
                {
                    _lockNum = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockCom"))
                {
                    _lockCom = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockInfo"))
                {
                    _lockInfo = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockParam1"))
                {
                    _lockParam1 = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockParam2"))
                {
                    _lockParam2 = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockParam3"))
                {
                    _lockParam3 = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockParam4"))
                {
                    _lockParam4 = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockParam5"))
                {
                    _lockParam5 = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockBeginTime"))
                {
                    // Strings are parsed using the current culture; a null value gives
                    // DateTime.MinValue.
                    _lockBeginTime = Convert.ToDateTime(entry.Value);
                }
                else if (entry.Key.Equals("LockEndTime"))
                {
                    _lockEndTime = Convert.ToDateTime(entry.Value);
                }
            }
        }

        /// <summary>
        /// 初始化设备
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <param name="cardData"></param>
        /// <returns>Success  执行成功  其他返回值为失败</returns>
        public string InitDevice(Hashtable paramInfo, out string cardData)
        {
            // Only loads the parameters and makes no device call, so the result is always
            // "Success" and cardData is null.
            Assignment(paramInfo);
            cardData = null;
            return "Success";
        }

        /// <summary>
        /// 制作门锁卡
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <param name="cardData"></param>
        /// <returns>Success  执行成功  其他返回值为失败</returns>
        public string MakeLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);

            cardData = "";
            string cardID = "";
            // Produces twelve digits: a four-digit year, then two digits each for month, day,
            // 24-hour hour and minute.
            string fileDate = _lockEndTime.ToString("yyyyMMddHHmm");//时间格式 年月日时分
            // If LockParam1 was never supplied, the field is null and Convert.ToInt32 turns it
            // into 0 rather than throwing.
            int icdev = Convert.ToInt32(_lockParam1);
            // Building and floor must fit in a short; a value above 32767 throws OverflowException
            // before any card is written.
            short buildNum = Convert.ToInt16(_lockBuild);
            short floorNum = Convert.ToInt16(_lockFloor);
            string roomNum = _lockNum;
            // cardID is filled by reference but not returned, and cardData stays empty whether the
            // write succeeds or fails.
            int retCode = digi.WriteCard(icdev, fileDate, ref cardID, buildNum, floorNum, roomNum, " ");//写卡函数返回0执行成功 非0执行失败
            if (retCode == 0)
            {
                return "Success";
            }
            else
            {
                // Any non-zero code collapses to an empty string, so the caller cannot tell which
                // code WriteCard reported.
                return "";
            }
        }


        /// <summary>
        /// 读取门锁卡信息
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <param name="cardData"></param>
        /// <returns>Success  执行成功  其他返回值为失败</returns>
        public string ReadLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = "";
            string unLockDate = "";
            string cardID = "";
            int icdev = Convert.ToInt32(_lockParam1);
            string lockCardStr = "";
            // Three outputs come back by reference, but only lockCardStr reaches the caller;
            // unLockDate and cardID are dropped.
            int retCode = digi.ReadCard(icdev, ref unLockDate, ref lockCardStr, ref cardID);
            if (retCode == 0)
            {
                cardData = lockCardStr;
                return "Success";
            }
            else
            {
                return "";
            }
        }


        /// <summary>
        /// 清除门锁卡（写入已过期的时间）
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <param name="cardData"></param>
        /// <returns>Success  执行成功  其他返回值为失败</returns>
        public string ClearLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = null;
            string cardID = "";
            // The format string contains only literal digits, so ToString emits exactly those
            // twelve characters whatever _lockEndTime holds. LockEndTime therefore has no effect
            // when clearing.
            string fileDate = _lockEndTime.ToString("200612311200");//固定的过期时间 年月日时分
            int icdev = Convert.ToInt32(_lockParam1);
            short buildNum = Convert.ToInt16(_lockBuild);
            short floorNum = Convert.ToInt16(_lockFloor);
            string roomNum = _lockNum;
            int retCode = digi.WriteCard(icdev, fileDate, ref cardID, buildNum, floorNum, roomNum, " ");//写卡函数返回0执行成功 非0执行失败
            if (retCode == 0)
            {
                return "Success";
            }
            else
            {
                return "";
            }
        }


        /// <summary>
        /// 释放连接
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <param name="cardData"></param>
        /// <returns>Success  执行成功  其他返回值为失败</returns>
        public string DisposeDevice(Hashtable paramInfo, out string cardData)
        {
            // Like InitDevice, this only reloads the parameters, makes no DigiCard call and always
            // reports "Success".
            Assignment(paramInfo);
            cardData = null;
            return "Success";
        }
    }
}
