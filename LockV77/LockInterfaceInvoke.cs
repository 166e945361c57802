/*
 * Wraps a native card-encoder library behind methods that each take a Hashtable of parameters and
 * return "Success" or "错误代码:" followed by the native return code. Every public operation first
 * calls Assignment, which copies recognised keys into private fields that stay set across calls on
 * the same instance, so a key left out keeps its earlier value. InitDevice opens the port given by
 * LockParam1. MakeLockCard joins LockInfo, LockNum and the two times into one string for the card
 * writer. ReadLockCard parses building, floor and room from the reader's text, and ClearLockCard
 * writes LockInfo to a card.
 */
using System;
using System.Collections;
using System.Text;
using System.Runtime.InteropServices;

namespace LockNameSpace
{
    public class LockInterfaceInvoke
    {
        #region Dll详细

        [DllImport("scRFwt7.dll", EntryPoint = "OPEN_COM")]
        public static extern int OPEN_COM(int port);

        [DllImport("scRFwt7.dll", EntryPoint = "myRFGuestCard")]
        public static extern int myRFGuestCard(string info);

        [DllImport("scRFwt7.dll", EntryPoint = "WriteCardXX")]
        public static extern int WriteCardXX(string tsyspass);

        /// <summary>
        /// The native call fills the supplied StringBuilder; ReadLockCard passes one with capacity
        /// 50.
        /// </summary>
        [DllImport("scRFwt7.dll", EntryPoint = "ReadCardXX")]
        public static extern int ReadCardXX(System.Text.StringBuilder info);


        #endregion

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
        /// <summary>
        /// Until a LockBeginTime or LockEndTime key is assigned, these hold DateTime.MinValue,
        /// which formats as "0101010000" in MakeLockCard.
        /// </summary>
        private DateTime _lockBeginTime;
        private DateTime _lockEndTime;
        /// <summary>
        /// 赋值参数到变量
        /// </summary>
        /// <param name="paramInfo"></param>
        public void Assignment(Hashtable paramInfo)
        {
            // Keys are matched by exact, case-sensitive string equality, and unrecognised keys are
            // skipped. A null value throws on ToString for the string fields. LockCardNum falls
            // back to 0, and the two time keys become DateTime.MinValue through
            // Convert.ToDateTime.
            foreach (DictionaryEntry item in paramInfo)
            {
                if (item.Key.Equals("LockInterfaceCode"))
                {
                    this._lockInterfaceCode = item.Value.ToString();
                }
                else if (item.Key.Equals("LockUnlock"))
                {
                    this._lockUnlock = item.Value.ToString();
                }
                else if (item.Key.Equals("LockCardNum"))
                {
                    // A non-numeric value such as "abc" throws FormatException here and stops the
                    // loop, leaving later keys unassigned.
                    this._lockCardNum = Convert.ToInt32(item.Value ?? 0);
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
                    this._lockBeginTime = Convert.ToDateTime(item.Value);
                }
                else if (item.Key.Equals("LockEndTime"))
                {
                    this._lockEndTime = Convert.ToDateTime(item.Value);
                }
            }
        }

        /// <summary>
        /// 打开设备函数
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <returns></returns>
        public string InitDevice(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = null;
            // If LockParam1 was never supplied, the null string converts to port 0.
            int port = Convert.ToInt32(this._lockParam1);
            OPEN_COM(port);
            return "Success";
        }



        /// <summary>
        /// 制卡接口
        /// </summary>
        /// <param name="paramInfo">参数</param>
        /// <returns></returns>
        public string MakeLockCard(Hashtable paramInfo, out string cardData)
        { 
            Assignment(paramInfo);
            cardData = "";

            string strSend;
            string pass = this._lockInfo;
            string num = this._lockNum;
            // Each time contributes exactly ten digits (year, month, day, hour, minute), so the
            // fields sit at fixed offsets after pass and num.
            string okTime = this._lockBeginTime.ToString("yyMMddHHmm");
            string lockOutTime = this._lockEndTime.ToString("yyMMddHHmm");
            string addinfo = "DE";
            int rt;
            // For example, pass "P" and num "101" give "P101", then the twenty time digits, then
            // "DEDEDEDE", because the literal and addinfo together add eight characters.
            strSend = pass + num + okTime + lockOutTime + "DEDEDE" + addinfo;

            rt = myRFGuestCard(strSend);
            // The native library signals success with 0; any other value is passed back inside the
            // error text.
            if (rt == 0)
            { return "Success"; }
            else
            { return "错误代码:" + rt.ToString(); }
        }


        /// <summary>
        /// 读卡得到楼栋、楼层、房号
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <returns></returns>
        public string ReadLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = null;
            StringBuilder cno = new StringBuilder(50);
            int rt = ReadCardXX(cno);
            if (rt == 0)
            {
                string strBuild;
                string strFloor;
                string strRoom;
                // Trimming and removing line feeds turn the reader's text into one line before the
                // labels are searched.
                string cnoOut = cno.ToString().Trim();
                cnoOut = cnoOut.Replace("\n", "");
                int iBuild = cnoOut.IndexOf("楼栋");
                // The start index skips the two-character label and the one character after it,
                // then takes two characters. If a label is absent, IndexOf gives -1, so the start
                // index is 2. If fewer than two characters follow, Substring throws.
                strBuild = cnoOut.Substring(iBuild + 3, 2);
                int iFloor = cnoOut.IndexOf("楼层");
                strFloor = cnoOut.Substring(iFloor + 3, 2);
                int iRoom = cnoOut.IndexOf("房号");
                strRoom = cnoOut.Substring(iRoom + 3, 2);
                // cardData is six characters: two each for building, floor and room.
                cardData = strBuild + strFloor + strRoom;
                return "Success";
            }
            return "错误代码:" + rt.ToString();
        }


        /// <summary>
        /// 消卡
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <returns></returns>
        public string ClearLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = null;
            // The same LockInfo value that begins the string in MakeLockCard is the only argument
            // here.
            string pass = this._lockInfo;

            int rt = WriteCardXX(pass);
            if (rt == 0)
            { return "Success"; }
            else
            { return "错误代码:" + rt.ToString(); }

        }



        #region 关闭设备

        /// <summary>
        /// 关闭设备函数
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <returns></returns>
        public string DisposeDevice(Hashtable paramInfo, out string cardData)
        {
            // No native call is made; only the stored fields are refreshed from paramInfo.
            Assignment(paramInfo);
            cardData = null;
            return "Success";
        }

        #endregion
    }
}
