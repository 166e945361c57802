/*
 * Wraps the CYRF32.dll card functions behind methods that read, issue and clear lock cards, each
 * returning a status string. Each public operation first copies recognised entries from a
 * Hashtable into instance fields through Assignment. It then builds the native arguments from
 * those fields and calls WriteCard or ReadCard. A native return of 0 is reported as "Success", and
 * any other code is returned as "错误：" followed by the number. Fields persist between calls on the
 * same instance, so a key left out of a later Hashtable keeps the value an earlier call set.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Text;
namespace LockNameSpace
{
    public class LockInterfaceInvoke
    {
        //锁控制信息
        private string _lockInterfaceCode;
        /// <summary>
        /// Of these fields, the shown operations read only _lockParam2 as the hotel id,
        /// _lockParam3, _lockNum and the two times; the rest are only stored.
        /// </summary>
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
        /// <summary>
        /// These stay at DateTime.MinValue until Assignment sees the matching key.
        /// </summary>
        private DateTime _lockBeginTime;
        private DateTime _lockEndTime;

        #region 锁厂家提供的dll方法
        /// <summary>
        /// 写卡方法
        /// </summary>
        [DllImport("CYRF32.dll")]
        public static extern int WriteCard(string hotelid, string cardtype, string cardid, string normalopenclose, string roomcd, string begintime, string endtime);
        /// <summary>
        /// 读卡方法
        /// </summary>
        [DllImport("CYRF32.dll")]
        public static extern int ReadCard(string hotelid,
            StringBuilder cardtype, StringBuilder cardid, StringBuilder normalopenclose, StringBuilder roomcd, StringBuilder begintime, StringBuilder endtime);
        #endregion

        #region 静态数据成员

        private static int count = 0;

        #endregion


        #region 对外公开的方法
        /// <summary>
        /// 初始化门锁内部参数
        /// </summary>
        public void Assignment(Hashtable paramInfo)
        {
            // Keys are compared with Equals against string literals, so matching is case-sensitive
            // and unknown keys are skipped; a table with no recognised keys changes nothing.
            foreach (DictionaryEntry item in paramInfo)
            {
                if (item.Key.Equals("LockInterfaceCode"))
                {
                    // A null value here, and for every key except LockCardNum, throws
                    // NullReferenceException from ToString.
                    this._lockInterfaceCode = item.Value.ToString();
                }
                else if (item.Key.Equals("LockUnlock"))
                {
                    this._lockUnlock = item.Value.ToString();
                }
                else if (item.Key.Equals("LockCardNum"))
                {
                    // A null value becomes 0; a non-numeric string throws FormatException.
                    this._lockCardNum = Convert.ToInt32((item.Value == null ? "0" : item.Value));
                }
                else if (item.Key.Equals("LockBuild"))
                {
                    this._lockBuild = item.Value.ToString();
                }
                else if (item.Key.Equals("LockFloor"))
                {
                    this._lockFloor = item.Value.ToString();
                }
                else if (item.Key.Equals("LockNum"))
                {
                    this._lockNum = item.Value.ToString();
                }
                else if (item.Key.Equals("LockCom"))
                {
                    this._lockCom = item.Value.ToString();
                }
                else if (item.Key.Equals("LockInfo"))
                {
                    this._lockInfo = item.Value.ToString();
                }
                else if (item.Key.Equals("LockParam1"))
                {
                    this._lockParam1 = item.Value.ToString();
                }
                else if (item.Key.Equals("LockParam2"))
                {
                    this._lockParam2 = item.Value.ToString();
                }
                else if (item.Key.Equals("LockParam3"))
                {
                    this._lockParam3 = item.Value.ToString();
                }
                else if (item.Key.Equals("LockParam4"))
                {
                    this._lockParam4 = item.Value.ToString();
                }
                else if (item.Key.Equals("LockParam5"))
                {
                    this._lockParam5 = item.Value.ToString();
                }
                else if (item.Key.Equals("LockBeginTime"))
                {
                    // Convert.ToDateTime accepts a DateTime or a parseable string; a null value
                    // yields DateTime.MinValue.
                    this._lockBeginTime = Convert.ToDateTime(item.Value);
                }
                else if (item.Key.Equals("LockEndTime"))
                {
                    this._lockEndTime = Convert.ToDateTime(item.Value);
                }
            }
        }
        public string InitDevice(Hashtable paramInfo, out string cardData)
        {
            this.Assignment(paramInfo);
            // No device work happens here; the parameters are only stored for later calls.
            cardData = null;
            return "Success";
        }
        public string ReadLockCard(Hashtable paramInfo, out string cardData)
        {

            this.Assignment(paramInfo);
            cardData = "";
            //逻辑锁代码
            string hotelid = _lockParam2; StringBuilder cardtype = new StringBuilder("F"); StringBuilder cardid = new StringBuilder("FF"); StringBuilder normalopenclose = new StringBuilder("F");
            // Each StringBuilder is pre-filled so it already has room for the text the native call
            // writes back. The two time buffers are ten characters, the same length as the
            // yyMMddHHmm strings that MakeLockCard sends.
            StringBuilder roomcd = new StringBuilder("FFFFFF"); StringBuilder begintime = new StringBuilder("FFFFFFFFFF"); StringBuilder endtime = new StringBuilder("FFFFFFFFFF"); int result = LockInterfaceInvoke.ReadCard(hotelid, cardtype, cardid, normalopenclose, roomcd, begintime, endtime);
            if (result == 0)
            {
                // Only the room field is handed back to the caller; the other values read from the
                // card are discarded.
                cardData = roomcd.ToString(); return "Success";
            }
            else
            {
                // On failure cardData stays as the empty string.
                return "错误：" + result.ToString();
            }
        }
        public string MakeLockCard(Hashtable paramInfo, out string cardData)
        {
            this.Assignment(paramInfo);
            cardData = "";
            // Issues a card of type G with the fixed id 10 for the room in LockNum, using
            // LockParam3 as the normal-open setting.
            string hotelid = _lockParam2; string cardType = "G"; string cardId = "10"; string normalopenclose = _lockParam3; string roomcd = _lockNum;
            // Each time becomes ten digits: two-digit year, month, day, hour and minute, so 9:05
            // in the morning ends the string with 0905.
            string begintime = _lockBeginTime.ToString("yyMMddHHmm"); string endtime = _lockEndTime.ToString("yyMMddHHmm");
            int result = LockInterfaceInvoke.WriteCard(hotelid, cardType, cardId, normalopenclose, roomcd, begintime, endtime);
            if (result == 0)
            {
                return "Success";
            }
            else
            {
                return "错误：" + result.ToString();
            }
        }

        public string ClearLockCard(Hashtable paramInfo, out string cardData)
        {
            this.Assignment(paramInfo);
            cardData = "";
            // Clearing writes card type Q with every field but the hotel id empty, so only
            // LockParam2 from the table affects this call.
            string hotelid = _lockParam2; string cardType = "Q"; string cardId = "";
            string normalopenclose = ""; string roomcd = ""; string begintime = ""; string endtime = "";
            int result = LockInterfaceInvoke.WriteCard(hotelid, cardType, cardId, normalopenclose, roomcd, begintime, endtime);
            if (result == 0)
            {
                return "Success";
            }
            else
            {
                return "错误：" + result.ToString();
            }
        }
        #endregion
    }
}
