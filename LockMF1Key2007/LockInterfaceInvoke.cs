/*
 * Wraps a native card-encoder library so a caller can write, read and clear lock cards by passing
 * a Hashtable of named parameters. Each public operation first runs Assignment to copy the table's
 * values into instance fields. The operations that touch the device then convert the string fields
 * they need to int or byte, call one native export, and turn its return value into "Success" or a
 * message string. Fields persist on the instance, so a key left out of a later table keeps the
 * value from an earlier call. InitDevice and DisposeDevice only load parameters.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Text;

namespace LockNameSpace
{
    public class LockInterfaceInvoke
    {
        private string _lockInterfaceCode;
        private string _lockUnlock;
        private int? _lockCardNum;
        private string _lockBuild;
        private string _lockFloor;
        private string _lockNum;
        private string _lockCom;
        private string _lockInfo;
        /// <summary>
        /// In the shown calls, LockParam1 is used as the port number, LockParam2 as the card type,
        /// LockParam3 as the byte area argument and LockParam4 as the sub-room number.
        /// </summary>
        private string _lockParam1;
        private string _lockParam2;
        private string _lockParam3;
        private string _lockParam4;
        private string _lockParam5;
        private DateTime _lockBeginTime;
        private DateTime _lockEndTime;

        [DllImport("MF1_Key2007.dll", EntryPoint = "UGA_ModiPSW")]
        public static extern int UGA_ModiPSW(int com, byte MFarea, string oldps, string newps);

        [DllImport("MF1_Key2007.dll", EntryPoint = "UGA_ReadCard")]
        public static extern int UGA_ReadCard(int Com, byte MFarea, string currps, StringBuilder cardno, StringBuilder cardinfo);

        [DllImport("MF1_Key2007.dll", EntryPoint = "UGA_WriteCard")]
        public static extern int UGA_WriteCard(int com, byte MFarea, StringBuilder currps, StringBuilder cardinfo);

        [DllImport("MF1_Key2007.dll", EntryPoint = "ReadCardInfo")]
        public static extern string ReadCardInfo(int com, int cardtype, byte MF1area);

        [DllImport("MF1_Key2007.dll", EntryPoint = "WriteGuestCard")]
        public static extern int WriteGuestCard(int com, int cardtype, int oldkey, int bakkey, int tsrigth, int floorcode, int floorlaycode, int roomcode, int isubroom, string stime, string etime, byte MF1area);

        [DllImport("MF1_Key2007.dll", EntryPoint = "ClearCardInfo")]
        public static extern int ClearCardInfo(int com, int cardtype, byte MF1area);

        /// <summary>
        /// 取出所有参数值
        /// </summary>
        public void Assignment(Hashtable paramInfo)
        {
            // Keys are matched with object Equals, so only string keys with exactly these
            // spellings and casing are taken, and any other key is ignored. A null value under a
            // string-field key throws NullReferenceException from ToString.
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
                    // A null value becomes 0 here instead of throwing. A non-numeric string throws
                    // FormatException.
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
                    // Convert.ToDateTime(null) yields DateTime.MinValue. A string is parsed with
                    // the current culture, so an unparseable value throws FormatException.
                    _lockBeginTime = Convert.ToDateTime(entry.Value);
                }
                else if (entry.Key.Equals("LockEndTime"))
                {
                    _lockEndTime = Convert.ToDateTime(entry.Value);
                }
            }
        }

        //-----------------------------------------门锁公共部分开始---------------------------------------
        ///<summary>
        /// 初始化通用参数
        /// </summary>
        /// <param name="paramInfo">
        /// paramInfo   为一个hashtable,包含对应的key
        /// </param>
        /// <param name="cardData">返回给调用程序的数据</param>
        public string InitDevice(Hashtable paramInfo, out string cardData)
        {

            #region 取出所有参数值
            // Nothing is sent to the device here. The parameters are only stored for later calls
            // on this instance.
            Assignment(paramInfo);
            #endregion
            cardData = null;
            return "Success";
        }
        ///<summary>
        /// 开房
        /// </summary>
        /// <param name="paramInfo">开房所需参数，格式类似InitDevice</param>
        /// <param name="cardData">返回给调用程序的数据</param>
        public string MakeLockCard(Hashtable paramInfo, out string cardData)
        {
            #region 取出所有参数值
            Assignment(paramInfo);
            #endregion
            cardData = null;
            string result = null;

            // Convert.ToInt32 on a null string returns 0, so a never-supplied LockParam1 gives
            // port 0. A non-numeric string throws FormatException, which is not caught and reaches
            // the caller.
            int com = Convert.ToInt32(_lockParam1);
            int cardtype = Convert.ToInt32(_lockParam2);
            int opentype = Convert.ToInt32(_lockUnlock);
            int buildno = Convert.ToInt32(_lockBuild);
            int floorno = Convert.ToInt32(_lockFloor);
            int roomno = Convert.ToInt32(_lockNum);
            int subroom = Convert.ToInt32(_lockParam4);
            // Values outside 0–255 throw OverflowException.
            byte MF1area = Convert.ToByte(_lockParam3);

            // Both key arguments are fixed constants rather than taken from paramInfo.
            int oldkey = 1;
            //发卡方 密钥   int bakkey

            int bakkey = 0;

            string stime = DateTime.Now.ToString("yyyy-MM-dd");
            string etime = _lockEndTime.ToString("yyyy-MM-dd");
            // The start time is the current local time, not LockBeginTime. HH is a 24-hour clock,
            // so 3 pm renders as 15:00:00. If LockEndTime was never supplied, the end string is
            // "0001-01-01 00:00:00" from DateTime.MinValue.
            string stimehour = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            string etimehour = _lockEndTime.ToString("yyyy-MM-dd HH:mm:ss");

            // Arguments map positionally: LockUnlock goes to tsrigth, LockBuild to floorcode,
            // LockFloor to floorlaycode, LockNum to roomcode and LockParam4 to isubroom.
            int back = WriteGuestCard(com, cardtype, oldkey, bakkey, opentype, buildno,
                                floorno, roomno, subroom, stimehour, etimehour, MF1area);

            // Only a return of 1 counts as success. Any other code, for example 0, produces
            // "错误代码0".
            if (back == 1)
            {
                result = "Success";
            }
            else
            {
                result = "错误代码" + back;
            }
            return result;
        }

        /// <summary>
        /// 读卡
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <param name="cardData">返回卡号</param>
        /// <returns></returns>
        public string ReadLockCard(Hashtable paramInfo, out string cardData)
        {
            #region 取出所有参数值
            Assignment(paramInfo);
            #endregion

            string result = "Success";
            cardData = "";

            int com = Convert.ToInt32(_lockParam1);
            int cardtype = Convert.ToInt32(_lockParam2);
            byte MF1area = Convert.ToByte(_lockParam3);


            // The native call reports status and data through one string. The four exact codes
            // below become messages, and any other string is treated as card data.
            string res = ReadCardInfo(com, cardtype, MF1area);

            // A null return from the native call would throw NullReferenceException at this
            // Equals.
            if (res.Equals("1"))
            {
                result = "分区未初始化";
            }
            else if (res.Equals("-1"))
            {
                result = "串口打开失败";
            }
            else if (res.Equals("0"))
            {
                result = "读数据失败";
            }
            else if (res.Equals("-2"))
            {
                result = "卡片无效";
            }
            else
            {

                result = "Success";

                string[] restable = res.Split(',');

                // The data is comma-separated and the fifth field is returned. For example,
                // "a,b,c,d,e" gives cardData "e". Fewer than five fields throws
                // IndexOutOfRangeException.
                cardData = restable[4];
            }


            return result;
        }


        ///<summary>
        /// 清卡
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <param name="cardData"></param>
        /// <returns></returns>
        public string ClearLockCard(Hashtable paramInfo, out string cardData)
        {
            #region 取出所有参数值
            Assignment(paramInfo);
            #endregion
            cardData = null;

            int com = Convert.ToInt32(_lockParam1);
            int cardtype = Convert.ToInt32(_lockParam2);
            byte MF1area = Convert.ToByte(_lockParam3);

            string result = null;

            // As in MakeLockCard, only a return of 1 is success. This message uses a full-width
            // colon, so a return of 0 gives "错误代码：0".
            int back = ClearCardInfo(com, cardtype, MF1area);

            if (back == 1)
            {
                result = "Success";
            }
            else
            {
                result = "错误代码：" + back;
            }
            return result;
        }
        ///<summary>
        /// 关闭设备
        /// </summary>
        public string DisposeDevice(Hashtable paramInfo, out string cardData)
        {
            #region 取出所有参数值
            // No native close is called. The parameters are only reloaded into the fields.
            Assignment(paramInfo);
            #endregion
            cardData = null;
            return "Success";
        }
        //-----------------------------------------门锁公共部分结束---------------------------------------
    }
}
