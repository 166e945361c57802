/*
 * Wraps a HotelCom.IHotCom card device behind string-returning operations to initialise it, read,
 * issue and clear a card, and release it. Each public operation first copies recognised keys from
 * a Hashtable into private fields through Assignment. It then calls the shared device object with
 * values from those fields and turns the reply into "Success" or an error string. Fields persist
 * on the instance, so a key left out of a later call keeps its earlier value. Every operation sets
 * the out cardData, but only ReadLockCard gives it content.
 */
using System;
using System.Collections;

namespace LockNameSpace
{
    public class LockInterfaceInvoke
    {
        // 成员变量
        private HotelCom.IHotCom obj = new HotelCom.HotCom();
        private string _lockInterfaceCode;
        private string _lockUnlock;
        /// <summary>
        /// Starts as null, but once the LockCardNum key has been seen it holds a number, because a
        /// null value becomes 0.
        /// </summary>
        private Nullable<int> _lockCardNum;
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
        /// Stays DateTime.MinValue until a LockBeginTime key is supplied, and MakeLockCard formats
        /// whatever value is here.
        /// </summary>
        private DateTime _lockBeginTime;
        private DateTime _lockEndTime;
        
        // 赋值参数。（注：一进来就要先对参数进行赋值）
        public void Assignment(Hashtable paramInfo)
        {
            // Keys are matched with object Equals, so only exact, case-sensitive string keys are
            // picked up and others are ignored. A null value throws at ToString for every key
            // except LockCardNum and the two time keys.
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
                    this._lockCardNum = Convert.ToInt32(de.Value ?? 0);
                }
                else if (de.Key.Equals("LockBuild"))
                {
                    this._lockBuild =de.Value.ToString();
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
                    this._lockCom =  de.Value.ToString();
                }
                else if (de.Key.Equals("LockInfo"))
                {
                    this._lockInfo =  de.Value.ToString();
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
                    this._lockParam3 =  de.Value.ToString();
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
                    // Convert.ToDateTime turns a null value into DateTime.MinValue instead of
                    // throwing.
                    this._lockBeginTime = Convert.ToDateTime(de.Value);
                }
                else if (de.Key.Equals("LockEndTime"))
                {
                    this._lockEndTime =  Convert.ToDateTime(de.Value);
                }
            }
        }

        // 初始化
        public string InitDevice(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = null;
            // LockParam1 goes to the device as the port string and LockParam3 is parsed as the
            // bitrate. A missing LockParam3 is null, which Convert.ToInt32 turns into 0.
            string comStr = this._lockParam1;
            string factoryNo = "FACTORY-NO-PLACEHOLDER";
            int bitrate = Convert.ToInt32(this._lockParam3);
            string readInfo = obj.InitializeCom(comStr, factoryNo, bitrate) as string;
            // Only the exact reply "1" counts as success. Any other reply is returned after
            // "ERROR:".
            if (readInfo.Equals("1"))
            {
                return "Success";
            }
            else
            {
                return "ERROR:" + readInfo;
            }
        }

        // 读卡
        public string ReadLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = "";
            // Operation code 2 reads a card. Only this first argument differs from the clear call.
            string readInfo = obj.GuestManage(2, 1, 1, 1, 1, 1, "", "") as string;
            // Success is judged by the first character only, because the rest of the reply carries
            // data lines separated by CRLF.
            if (readInfo.Substring(0,1).Equals("1"))
            {
                string[] strArr;

                // CRLF is turned into '@' so a single-character Split breaks the reply into
                // fields. For example, "1\r\n0305\r\n8\r\n12" gives room "0305" and the values 8
                // and 12, which are padded to "08" and "12", so cardData is "03050812".
                string readInfono1 = readInfo.Replace("\r\n", "@");
                strArr = readInfono1.Split('@');
                string insertCardRoomno = strArr[1];
                string insertCardbgnTm = "00";
                string insertCardendTm = "00";
                if (Convert.ToInt32(strArr[2])<10)
                {
                    insertCardbgnTm = "0" + strArr[2];
                }
                else
                {
                    insertCardbgnTm = strArr[2];
                }
                if (Convert.ToInt32(strArr[3]) < 10)
                {
                    insertCardendTm = "0" + strArr[3];
                }
                else
                {
                    insertCardendTm = strArr[3];
                }
                cardData = insertCardRoomno + insertCardbgnTm + insertCardendTm;
                return "Success";
            }
            else
            {
                // Returns a bare "ERROR" without the device reply, unlike the other operations.
                return "ERROR";
            }
        }

        // 发卡
        public string MakeLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = "";
            int build = Convert.ToInt32(this._lockBuild);
            int floor = Convert.ToInt32(this._lockFloor);
            // The room number comes from LockParam4, not from LockNum.
            int room = Convert.ToInt32(this._lockParam4);
            int cardKind = 0;
            int guestKind = 2;
            // Format yyMMddHHmm plus "00" gives twelve digits, with the seconds always zero.
            string dtBgn = this._lockBeginTime.ToString("yyMMddHHmm")+"00";
            string dtEnd = this._lockEndTime.ToString("yyMMddHHmm")+"00";
            // Operation code 1 issues a card with card kind 0 and guest kind 2, neither of which
            // any input can change.
            string makeCardInfo = obj.GuestManage(1, build, floor, room, cardKind, guestKind, dtBgn, dtEnd) as string;
            if (makeCardInfo.Equals("1"))
            {
                return "Success";
            }
            else
            {
                // The reply is appended straight after "ERROR" with no separator.
                return "ERROR"+makeCardInfo;
            }
        }

        // 清卡
        public string ClearLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = "";
            // Operation code 3 clears the card in the encoder.
            string clearInfo = obj.GuestManage(3, 1, 1, 1, 1, 1, "", "") as string;
            if (clearInfo.Equals("1"))
            {
                return "Success";
            }
            else
            {
                return "ERROR" + clearInfo;
            }
        }

        // 释放
        public string DisposeDevice(Hashtable paramInfo, out string cardData)
        {
            // Assignment still updates the fields, but no device call is made and the shared
            // object stays in use.
            Assignment(paramInfo);
            cardData = null;
            return "Success";
        }
    }
}
