/*
 * Turns a hashtable of lock parameters into calls on the native card library. Each card operation
 * first runs Assignment to copy recognised keys into instance fields, then maps LockParam1 to a
 * serial port name. For making and clearing a card, it also packs LockParam2 into a four-byte
 * agent id. Making a card fills a CardInfo from the location, the times and a static issue
 * counter, while reading passes back only the room number. Every operation returns "Success" or a
 * message carrying the native error number.
 */
using System;
using System.Collections;
using System.Text;

namespace LockNameSpace
{
    public class LockInterfaceInvoke
    {
        /// <summary>
        /// These fields keep their values between calls on the same instance, so a key left out of
        /// a later parameter table keeps its earlier value.
        /// </summary>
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
        /// Shared by all instances because it is static; MakeLockCard advances it and stores it as
        /// the card's BeginNum.
        /// </summary>
        private static int count = 0;


        /// <summary>
        /// Keys are matched by string equality and unknown keys are ignored. A null value makes
        /// ToString throw for every key except three: LockCardNum falls back to 0, and the two time
        /// keys become DateTime.MinValue through Convert.ToDateTime.
        /// </summary>
        public void Assignment(Hashtable paramInfo)
        {
            foreach (DictionaryEntry param in paramInfo)
            {
                if (param.Key.Equals("LockInterfaceCode"))
                {
                    _lockInterfaceCode = param.Value.ToString();
                }
                else if (param.Key.Equals("LockUnlock"))
                {
                    _lockUnlock = param.Value.ToString();
                }
                else if (param.Key.Equals("LockCardNum"))
                {
                    _lockCardNum = Convert.ToInt32(param.Value ?? 0);
                }
                else if (param.Key.Equals("LockBuild"))
                {
                    _lockBuild = param.Value.ToString();
                }
                else if (param.Key.Equals("LockFloor"))
                {
                    _lockFloor = param.Value.ToString();
                }
                else if (param.Key.Equals("LockNum"))
                {
                    _lockNum = param.Value.ToString();
                }
                else if (param.Key.Equals("LockCom"))
                {
                    _lockCom = param.Value.ToString();
                }
                else if (param.Key.Equals("LockInfo"))
                {
                    _lockInfo = param.Value.ToString();
                }
                else if (param.Key.Equals("LockParam1"))
                {
                    _lockParam1 = param.Value.ToString();
                }
                else if (param.Key.Equals("LockParam2"))
                {
                    _lockParam2 = param.Value.ToString();
                }
                else if (param.Key.Equals("LockParam3"))
                {
                    _lockParam3 = param.Value.ToString();
                }
                else if (param.Key.Equals("LockParam4"))
                {
                    _lockParam4 = param.Value.ToString();
                }
                else if (param.Key.Equals("LockParam5"))
                {
                    _lockParam5 = param.Value.ToString();
                }
                else if (param.Key.Equals("LockBeginTime"))
                {
                    _lockBeginTime = Convert.ToDateTime(param.Value);
                }
                else if (param.Key.Equals("LockEndTime"))
                {
                    _lockEndTime = Convert.ToDateTime(param.Value);
                }
            }
        }

        //初始化设备
        public string InitDevice(Hashtable paramInfo, out string cardData)
        {
            // Does no device work: the parameters are ignored and the call reports success with a
            // null cardData.
            cardData = null;
            return "Success";
        }

        //创建门锁卡
        public string MakeLockCard(Hashtable paramInfo, out string cardData)
        {
            // Must run first, because the port, agent id, location and times below are all read
            // from the fields it sets.
            Assignment(paramInfo);
            cardData = "";
            CardInfo pInfo = new CardInfo();

            byte[] agentId = new byte[4];

            string com = "COM1";
            string _com = _lockParam2;

            // Only "1" through "8" change the port; any other value, including null, leaves the
            // COM1 default.
            switch (_lockParam1)
            {
                case "1":
                    com = "COM1";
                    break;
                case "2":
                    com = "COM2";
                    break;
                case "3":
                    com = "COM3";
                    break;
                case "4":
                    com = "COM4";
                    break;
                case "5":
                    com = "COM5";
                    break;
                case "6":
                    com = "COM6";
                    break;
                case "7":
                    com = "COM7";
                    break;
                case "8":
                    com = "COM8";
                    break;
                default:
                    break;
            }

            // The counter runs 1, 2, … 16 and then wraps. When it holds 15 the test fails and it
            // becomes 16; on the next call 16 passes the test and it resets to 1.
            if (count > 15)
            {
                count = 1;
            }
            else
            {
                count++;
            }


            // Packs LockParam2 as an unsigned 32-bit number, least significant byte first; for
            // example, "258" (0x102) gives bytes 2, 1, 0, 0. A null string converts to 0, while
            // negative or non-numeric text throws before any hardware call.
            agentId[0] = (byte)(Convert.ToUInt32(_com));
            agentId[1] = (byte)(Convert.ToUInt32(_com) >> 8);
            agentId[2] = (byte)(Convert.ToUInt32(_com) >> 16);
            agentId[3] = (byte)(Convert.ToUInt32(_com) >> 24);

            // Only year through minute reach the card, so the seconds of both the begin and end
            // times are dropped.
            pInfo.BeginYear = _lockBeginTime.Year;
            pInfo.BeginMonth = _lockBeginTime.Month;
            pInfo.BeginDay = _lockBeginTime.Day;
            pInfo.BeginHour = _lockBeginTime.Hour;
            pInfo.BeginMinute = _lockBeginTime.Minute;
            pInfo.BeginNum = count;
            // The building, floor, room and LockParam3 flag are parsed as integers; null yields 0,
            // and non-numeric text throws before the card is written.
            pInfo.nBuildingID = Convert.ToInt32(_lockBuild);
            pInfo.nFloorID = Convert.ToInt32(_lockFloor);
            pInfo.nRoomID = Convert.ToInt32(_lockNum);
            pInfo.isReportLost = Convert.ToInt32(_lockParam3);
            pInfo.EndYear = _lockEndTime.Year;
            pInfo.EndMonth = _lockEndTime.Month;
            pInfo.EndDay = _lockEndTime.Day;
            pInfo.EndHour = _lockEndTime.Hour;
            pInfo.EndMinute = _lockEndTime.Minute;
            pInfo.Reserved1 = 0;
            pInfo.Reserved2 = 0;
            pInfo.Reserved3 = 0;



            // A nonzero result means failure. GetLastErrno is queried immediately after the
            // failing call and its number is embedded in the returned message instead of
            // "Success".
            if (InteropHelper.CreateGuestCard(com, agentId, ref pInfo) != 0)
            {
                StringBuilder Str = new StringBuilder(256);
                Str.AppendFormat("制宾客错误({0})", InteropHelper.GetLastErrno());
                return Str.ToString();
            }
            return "Success";
        }

        //读取门锁卡，获取房间号
        public string ReadLockCard(Hashtable paramInfo, out string cardData)
        {
            // LockParam1 is the only assigned field read here, and it serves to pick the port; no
            // agent id is built for reading.
            Assignment(paramInfo);
            cardData = "";
            string com = "COM1";

            switch (_lockParam1)
            {
                case "1":
                    com = "COM1";
                    break;
                case "2":
                    com = "COM2";
                    break;
                case "3":
                    com = "COM3";
                    break;
                case "4":
                    com = "COM4";
                    break;
                case "5":
                    com = "COM5";
                    break;
                case "6":
                    com = "COM6";
                    break;
                case "7":
                    com = "COM7";
                    break;
                case "8":
                    com = "COM8";
                    break;
                default:
                    break;
            }
            // Starts zeroed and is filled by the native call through the ref parameter.
            CardInfo pInfo = new CardInfo();
            if (InteropHelper.ReadCardInfo(com, ref pInfo) != 0)
            {
                StringBuilder Str = new StringBuilder(256);
                Str.AppendFormat("读卡错误({0})", InteropHelper.GetLastErrno());
                return Str.ToString();
            }
            // Only the room number is passed back to the caller; the other card fields read from
            // the device are discarded.
            cardData = Convert.ToString(pInfo.nRoomID);
            return "Success";

        }

        //清除门锁卡内数据
        public string ClearLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            // cardData stays null whether or not clearing succeeds, unlike MakeLockCard and
            // ReadLockCard, which set it to an empty string.
            cardData = null;

            byte[] agentId = new byte[4];

            string com = "COM1";
            string _com = _lockParam2;

            switch (_lockParam1)
            {
                case "1":
                    com = "COM1";
                    break;
                case "2":
                    com = "COM2";
                    break;
                case "3":
                    com = "COM3";
                    break;
                case "4":
                    com = "COM4";
                    break;
                case "5":
                    com = "COM5";
                    break;
                case "6":
                    com = "COM6";
                    break;
                case "7":
                    com = "COM7";
                    break;
                case "8":
                    com = "COM8";
                    break;
                default:
                    break;
            }

            // Uses the same least-significant-first packing of LockParam2 as MakeLockCard;
            // clearing needs only the port and this agent id.
            agentId[0] = (byte)(Convert.ToUInt32(_com));
            agentId[1] = (byte)(Convert.ToUInt32(_com) >> 8);
            agentId[2] = (byte)(Convert.ToUInt32(_com) >> 16);
            agentId[3] = (byte)(Convert.ToUInt32(_com) >> 24);


            // Follows the same failure rule as the other calls: a nonzero return yields a message
            // with the number from GetLastErrno.
            if (InteropHelper.DestroyGuestCard(com, agentId) != 0)
            {
                StringBuilder Str = new StringBuilder(256);
                Str.AppendFormat("清除卡内容错误({0})", InteropHelper.GetLastErrno());
                return Str.ToString();
            }

            return "Success";
        }
    }
}
