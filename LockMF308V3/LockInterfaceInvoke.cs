/*
 * Turns a hashtable of lock parameters into calls on the native card library that write, read or
 * wipe a guest card. Each public operation first runs Assignment to copy the recognized keys into
 * instance fields. It then maps LockParam1 to a serial port name and, for writing and wiping,
 * splits LockParam2 into a four-byte agent ID. Every operation returns "Success" or an error text
 * that carries the library's last error number, and puts any card output in cardData. A static
 * counter shared by all instances numbers each card that is written.
 */
using System;
using System.Collections;
using System.Text;

namespace LockNameSpace
{
    public class LockInterfaceInvoke
    {

        private string _lockInterfaceCode;
        private string _lockUnlock;
        /// <summary>
        /// Nullable, and set only when a LockCardNum key is present; a null value for that key
        /// becomes 0.
        /// </summary>
        private int? _lockCardNum;
        //楼栋号
        private string _lockBuild;
        //楼层号
        private string _lockFloor;
        //房间号
        private string _lockNum;
        private string _lockCom;
        private string _lockInfo;
        private string _lockParam1;
        private string _lockParam2;
        private string _lockParam3;
        private string _lockParam4;
        private string _lockParam5;
        /// <summary>
        /// These stay DateTime.MinValue until a LockBeginTime or LockEndTime key is seen;
        /// MakeLockCard copies their date and time parts onto the card.
        /// </summary>
        private DateTime _lockBeginTime;
        private DateTime _lockEndTime;



        /// <summary>
        /// Copies recognized keys into fields; a key matches only as an exact, case-sensitive
        /// string, and other keys are skipped. Fields are never reset, so a key left out keeps its
        /// value from an earlier call on the same instance. A null value throws on ToString for the
        /// string keys, but LockCardNum treats null as 0.
        /// </summary>
        public void Assignment(Hashtable paramInfo)
        {
            foreach (DictionaryEntry de in paramInfo)
            {
                if (de.Key.Equals("LockInterfaceCode"))
                {
                    _lockInterfaceCode = de.Value.ToString();
                }
                else if (de.Key.Equals("LockUnlock"))
                {
                    _lockUnlock = de.Value.ToString();
                }
                else if (de.Key.Equals("LockCardNum"))
                {
                    _lockCardNum = Convert.ToInt32(de.Value ?? 0);
                }
                else if (de.Key.Equals("LockBuild"))
                {
                    _lockBuild = de.Value.ToString();
                }
                else if (de.Key.Equals("LockFloor"))
                {
                    _lockFloor = de.Value.ToString();
                }
                else if (de.Key.Equals("LockNum"))
                {
                    _lockNum = de.Value.ToString();
                }
                else if (de.Key.Equals("LockCom"))
                {
                    _lockCom = de.Value.ToString();
                }
                else if (de.Key.Equals("LockInfo"))
                {
                    _lockInfo = de.Value.ToString();
                }
                else if (de.Key.Equals("LockParam1"))
                {
                    _lockParam1 = de.Value.ToString();
                }
                else if (de.Key.Equals("LockParam2"))
                {
                    _lockParam2 = de.Value.ToString();
                }
                else if (de.Key.Equals("LockParam3"))
                {
                    _lockParam3 = de.Value.ToString();
                }
                else if (de.Key.Equals("LockParam4"))
                {
                    _lockParam4 = de.Value.ToString();
                }
                else if (de.Key.Equals("LockParam5"))
                {
                    _lockParam5 = de.Value.ToString();
                }
                else if (de.Key.Equals("LockBeginTime"))
                {
                    // Convert.ToDateTime accepts a DateTime or a parsable string; text that cannot
                    // be parsed throws.
                    _lockBeginTime = Convert.ToDateTime(de.Value);
                }
                else if (de.Key.Equals("LockEndTime"))
                {
                    _lockEndTime = Convert.ToDateTime(de.Value);
                }
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public string InitDevice(Hashtable paramInfo, out string cardData)
        {
            // Nothing is set up here: the method returns success at once without reading
            // paramInfo.
            cardData = null;
            return "Success";
        }

        /// <summary>
        /// 制卡
        /// </summary>
        public string MakeLockCard(Hashtable paramInfo, out string cardData)
        {
            // Must run first, because every value below comes from the fields it sets.
            Assignment(paramInfo);
            cardData = "";
            CardInfo pInfo = new CardInfo();

            byte[] agentId = new byte[4];

            // COM1 is the default when LockParam1 is anything other than "1" to "8", for example
            // "9" or null.
            string PortName = "COM1";
            string param1 = _lockParam2;
            // Every card call in this class uses sector 2.
            int sector = 2;

            switch (_lockParam1)
            {
                case "1":
                    {
                        PortName = "COM1";
                        break;
                    }
                case "2":
                    {
                        PortName = "COM2";
                        break;
                    }
                case "3":
                    {
                        PortName = "COM3";
                        break;
                    }
                case "4":
                    {
                        PortName = "COM4";
                        break;
                    }
                case "5":
                    {
                        PortName = "COM5";
                        break;
                    }
                case "6":
                    {
                        PortName = "COM6";
                        break;
                    }
                case "7":
                    {
                        PortName = "COM7";
                        break;
                    }
                case "8":
                    {
                        PortName = "COM8";
                        break;
                    }
            }
            // Cycles the shared counter through 1 to 16: starting from 0 it gives 1, and after 16
            // it goes back to 1. The result is stored as BeginNum on the card.
            count = count > 15 ? 1 : count + 1;

            // Reads LockParam2 as an unsigned number and splits it into four bytes, lowest first;
            // for example "258" (0x102) gives 2, 1, 0, 0. A negative or non-numeric value throws
            // here.
            agentId[0] = (byte)(Convert.ToUInt32(param1));
            agentId[1] = (byte)(Convert.ToUInt32(param1) >> 8);
            agentId[2] = (byte)(Convert.ToUInt32(param1) >> 16);
            agentId[3] = (byte)(Convert.ToUInt32(param1) >> 24);

            pInfo.BeginYear = _lockBeginTime.Year;
            pInfo.BeginMonth = _lockBeginTime.Month;
            pInfo.BeginDay = _lockBeginTime.Day;
            pInfo.BeginHour = _lockBeginTime.Hour;
            pInfo.BeginMinute = _lockBeginTime.Minute;
            pInfo.BeginNum = count;
            // Building, floor and room must be integer strings, or Convert.ToInt32 throws before
            // any card is touched.
            pInfo.nBuildingID = Convert.ToInt32(_lockBuild);
            pInfo.nFloorID = Convert.ToInt32(_lockFloor);
            pInfo.nRoomID = Convert.ToInt32(_lockNum);
            // LockParam3 supplies the report-lost flag as an integer.
            pInfo.isReportLost = Convert.ToInt32(_lockParam3);
            pInfo.EndYear = _lockEndTime.Year;
            pInfo.EndMonth = _lockEndTime.Month;
            pInfo.EndDay = _lockEndTime.Day;
            pInfo.EndHour = _lockEndTime.Hour;
            pInfo.EndMinute = _lockEndTime.Minute;
            pInfo.Reserved1 = 0;
            pInfo.Reserved2 = 0;
            pInfo.Reserved3 = 0;

            // A nonzero return is a failure; the error number is read before any other library
            // call, so it belongs to this one.
            if (InteropHelper.CreateGuestCard(PortName, sector, agentId, ref pInfo) != 0)
            {
                StringBuilder message = new StringBuilder(256); message.AppendFormat("制宾客错误({0})", InteropHelper.GetLastErrno());
                return message.ToString();
            }
            return "Success";
        }

        /// <summary>
        /// 读卡
        /// </summary>
        public string ReadLockCard(Hashtable paramInfo, out string cardData)
        {
            // Assignment still runs so that LockParam1 can pick the port; no other field is read
            // in this method.
            Assignment(paramInfo);
            cardData = "";

            string PortName = "COM1";
            int sector = 2;

            switch (_lockParam1)
            {
                case "1":
                    {
                        PortName = "COM1";
                        break;
                    }
                case "2":
                    {
                        PortName = "COM2";
                        break;
                    }
                case "3":
                    {
                        PortName = "COM3";
                        break;
                    }
                case "4":
                    {
                        PortName = "COM4";
                        break;
                    }
                case "5":
                    {
                        PortName = "COM5";
                        break;
                    }
                case "6":
                    {
                        PortName = "COM6";
                        break;
                    }
                case "7":
                    {
                        PortName = "COM7";
                        break;
                    }
                case "8":
                    {
                        PortName = "COM8";
                        break;
                    }
            }

            // Starts zeroed; ReadCardInfo fills it in through the ref parameter.
            CardInfo pInfo = new CardInfo();

            if (InteropHelper.ReadCardInfo(PortName, sector, ref pInfo) != 0)
            {
                StringBuilder message = new StringBuilder(256);
                message.AppendFormat("读卡错误({0})", InteropHelper.GetLastErrno());
                return message.ToString();
            }
            // Only the room ID comes back, as decimal text such as "305"; the other card fields
            // are dropped.
            cardData = Convert.ToString(pInfo.nRoomID);
            return "Success";
        }

        /// <summary>
        /// 清卡
        /// </summary>
        public string ClearLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            // cardData stays null on this path, whereas MakeLockCard and ReadLockCard set it to
            // empty text.
            cardData = null;

            byte[] agentId = new byte[4];

            string PortName = "COM1";
            string param1 = _lockParam2;
            int sector = 2;
            switch (_lockParam1)
            {
                case "1":
                    {
                        PortName = "COM1";
                        break;
                    }
                case "2":
                    {
                        PortName = "COM2";
                        break;
                    }
                case "3":
                    {
                        PortName = "COM3";
                        break;
                    }
                case "4":
                    {
                        PortName = "COM4";
                        break;
                    }
                case "5":
                    {
                        PortName = "COM5";
                        break;
                    }
                case "6":
                    {
                        PortName = "COM6";
                        break;
                    }
                case "7":
                    {
                        PortName = "COM7";
                        break;
                    }
                case "8":
                    {
                        PortName = "COM8";
                        break;
                    }
            }

            // Uses the same lowest-byte-first split of LockParam2 as MakeLockCard.
            agentId[0] = (byte)(Convert.ToUInt32(param1));
            agentId[1] = (byte)(Convert.ToUInt32(param1) >> 8);
            agentId[2] = (byte)(Convert.ToUInt32(param1) >> 16);
            agentId[3] = (byte)(Convert.ToUInt32(param1) >> 24);

            // Zero means the card was wiped; otherwise the last error number goes into the
            // message.
            if (InteropHelper.DestroyGuestCard(PortName, sector, agentId) != 0)
            {
                StringBuilder message = new StringBuilder(256);
                message.AppendFormat("清除卡内容错误({0})", InteropHelper.GetLastErrno());
                return message.ToString();
            }
            return "Success";
        }
        /// <summary>
        /// Static, so the numbering carries on across instances for the life of the process; it is
        /// not saved, so it starts again from 0 on each run.
        /// </summary>
        private static int count = 0;
    }
}
