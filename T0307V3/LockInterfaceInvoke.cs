/*
 * Puts the native lock driver behind string-returning operations. Each operation takes a parameter
 * table, copies it into fields through Assignment, and then acts on one shared driver handle.
 * InitDevice must run first to obtain the handle, MakeLockCard, ReadLockCard and ClearLockCard use
 * it, and DisposeDevice releases it. Every operation returns "Success" or a message, and any card
 * result comes back through the out parameter.
 */
using System;
using System.Collections;

namespace LockNameSpace
{
    /// <summary>
    /// 门锁接口模式的调用类
    /// </summary>
    public class LockInterfaceInvoke
    {
        //门锁的接口模式代号
        private string _lockInterfaceCode;
        //指示开启还是关闭门锁
        private string _lockUnlock;
        //锁卡数量，write操作时用到
        private int? _lockCardNum;
        //源门锁参数信息
        //栋
        private string _lockBuild;
        //层
        private string _lockFloor;
        //房间号
        private string _lockNum;
        //com口
        private string _lockCom;
        private string _lockInfo;

        private string _lockParam1;
        private string _lockParam2;
        private string _lockParam3;
        private string _lockParam4;
        private string _lockParam5;
        //参数信息里含有的门锁开始时间于结束时间
        private DateTime _lockBeginTime;
        private DateTime _lockEndTime;
        /// <summary>
        /// 系统传入参数赋值
        /// </summary>
        /// <param name="paramInfo"></param>
        public void Assignment(Hashtable paramInfo)
        {
            // Only keys present in the table overwrite fields, so values from earlier calls carry
            // into later ones. Keys match by exact, case-sensitive comparison, and unknown keys
            // are ignored. A null value throws NullReferenceException for the string keys, while
            // LockCardNum falls back to 0 and the time keys to DateTime.MinValue.
            foreach (DictionaryEntry paraInfo in paramInfo)
            {
                if (paraInfo.Key.Equals("LockInterfaceCode"))
                {
                    _lockInterfaceCode = paraInfo.Value.ToString();
                }
                else if (paraInfo.Key.Equals("LockUnlock"))
                {
                    _lockUnlock = paraInfo.Value.ToString();
                }
                else if (paraInfo.Key.Equals("LockCardNum"))
                {
                    _lockCardNum = Convert.ToInt32(paraInfo.Value ?? 0);
                }
                else if (paraInfo.Key.Equals("LockBuild"))
                {
                    _lockBuild = paraInfo.Value.ToString();
                }
                else if (paraInfo.Key.Equals("LockFloor"))
                {
                    _lockFloor = paraInfo.Value.ToString();
                }
                else if (paraInfo.Key.Equals("LockNum"))
                {
                    _lockNum = paraInfo.Value.ToString();
                }
                else if (paraInfo.Key.Equals("LockCom"))
                {
                    _lockCom = paraInfo.Value.ToString();
                }
                else if (paraInfo.Key.Equals("LockInfo"))
                {
                    _lockInfo = paraInfo.Value.ToString();
                }
                else if (paraInfo.Key.Equals("LockParam1"))
                {
                    _lockParam1 = paraInfo.Value.ToString();
                }
                else if (paraInfo.Key.Equals("LockParam2"))
                {
                    _lockParam2 = paraInfo.Value.ToString();
                }
                else if (paraInfo.Key.Equals("LockParam3"))
                {
                    _lockParam3 = paraInfo.Value.ToString();
                }
                else if (paraInfo.Key.Equals("LockParam4"))
                {
                    _lockParam4 = paraInfo.Value.ToString();
                }
                else if (paraInfo.Key.Equals("LockParam5"))
                {
                    _lockParam5 = paraInfo.Value.ToString();
                }
                else if (paraInfo.Key.Equals("LockBeginTime"))
                {
                    _lockBeginTime = Convert.ToDateTime(paraInfo.Value);
                }
                else if (paraInfo.Key.Equals("LockEndTime"))
                {
                    _lockEndTime = Convert.ToDateTime(paraInfo.Value);
                }
            }
        }
        /// <summary>
        /// Driver handle shared by all operations. Zero means no driver; InitDevice sets it and
        /// DisposeDevice resets it.
        /// </summary>
        private IntPtr dref = IntPtr.Zero;
        public string InitDevice(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);

            cardData = null;

            string v3 = _lockParam3;
            string v2 = _lockParam2;
            string v1 = _lockParam1;

            // The arguments go in reverse order: LockParam3 is the PIN code, LockParam2 the
            // registration code and LockParam1 the port name.
            dref = InteropHelper.DriverCreate(v3, v2, v1, 0);
            // On failure the field stays zero, so later calls pass a zero handle to the driver.
            if (dref == IntPtr.Zero)
            {
                return "加载接口失败";
            }

            return "Success";
        }
        /// <summary>
        /// 制作门锁
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <param name="cardData"></param>
        /// <returns></returns>
        public string MakeLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);

            cardData = "";
            // nCardType is never assigned below and keeps 0 from the struct's default.
            CardInfo cardInfo = new CardInfo();
            // Each time is sent as year, month, day, hour and minute, so seconds are not carried
            // onto the card.
            cardInfo.BeginYear = _lockBeginTime.Year;
            cardInfo.BeginMonth = _lockBeginTime.Month;
            cardInfo.BeginDay = _lockBeginTime.Day;
            cardInfo.BeginHour = _lockBeginTime.Hour;
            cardInfo.BeginMinute = _lockBeginTime.Minute;
            // BeginNum is always 10; no parameter sets it.
            cardInfo.BeginNum = 10;
            // A missing key leaves the string null and Convert.ToInt32 gives 0, while non-numeric
            // text throws FormatException out of this method.
            cardInfo.nBuildingID = Convert.ToInt32(_lockBuild);
            cardInfo.nFloorID = Convert.ToInt32(_lockFloor);
            cardInfo.nRoomID = Convert.ToInt32(_lockNum);
            // LockUnlock must also be numeric text, and its value goes into isReportLost.
            cardInfo.isReportLost = Convert.ToInt32(_lockUnlock);
            cardInfo.EndYear = _lockEndTime.Year;
            cardInfo.EndMonth = _lockEndTime.Month;
            cardInfo.EndDay = _lockEndTime.Day;
            cardInfo.EndHour = _lockEndTime.Hour;
            cardInfo.EndMinute = _lockEndTime.Minute;

            cardInfo.Reserved1 = 0;
            cardInfo.Reserved2 = 0;
            cardInfo.Reserved3 = 0;

            // A negative return means failure. The message carries the numeric code from
            // GetLastErrno, not its text from StrErrno.
            if (InteropHelper.CreateGuestCard(dref, ref cardInfo) < 0)
            {
                return "错误：" + InteropHelper.GetLastErrno();
            }

            return "Success";
        }
        /// <summary>
        /// 读门锁信息
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <param name="cardData"></param>
        /// <returns></returns>
        public string ReadLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);

            cardData = ""; 
            CardInfo cardInfo = new CardInfo();

            if (InteropHelper.ReadCardInfo(dref, ref cardInfo) < 0)
            {
                return "错误：" + InteropHelper.GetLastErrno();
            }
            // The struct starts zeroed and the driver fills it. Only the room number is returned,
            // as a decimal string; on failure cardData stays empty.
            cardData = cardInfo.nRoomID.ToString();
            return "Success";
        }
        /// <summary>
        /// 清锁
        /// </summary>
        /// <param name="paramInfo"></param>
        /// <param name="cardData"></param>
        /// <returns></returns>
        public string ClearLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            cardData = null;
            // Erases the card through the shared handle, and cardData stays null whatever the
            // outcome.
            if (InteropHelper.DestroyGuestCard(dref) < 0)
            {
                return "错误:" + InteropHelper.GetLastErrno();
            }

            return "Success";
        }
        /// <summary>
        /// 销毁
        /// </summary>
        /// <param name="paramInfo"></param>
        public string DisposeDevice(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);

            cardData = null;
            // The zero check and reset turn a second DisposeDevice call into a no-op. A call
            // before InitDevice also returns Success without touching the driver.
            if (dref != IntPtr.Zero)
            {
                InteropHelper.DriverRefDeallocate(dref);
                dref = IntPtr.Zero;
            }

            return "Success";
        }
    }
}
