/*
 * Wraps a native card-encoder library: each public operation loads its settings from a Hashtable
 * into private fields, then calls into the native library. Call order matters because the fields
 * persist across calls, so a key missing from one table keeps the value an earlier call stored.
 * Native calls return an int where 0 means success. On a nonzero result, GetLastErrno supplies a
 * code that GetErrorString turns into message text. Every operation returns "Success" or that
 * message, and writes any card data to an out string.
 */
using System;
using System.Text;

using System.Runtime.InteropServices;
using System.Collections;

namespace LockNameSpace
{
	public class LockInterfaceInvoke
	{
        /// <summary>
        /// The port string is marshalled as ANSI by default. agentId is passed as a pointer to the
        /// four bytes built in MakeLockCard. pInfo passes by reference a CardInfo filled from the
        /// parameter fields.
        /// </summary>
        [DllImport("libInvokeInterfaceT307V10.dll", EntryPoint = "CreateGuestCard")]
        public extern static int CreateGuestCard(String PortName, System.Byte[] agentId, ref CardInfo pInfo);
        
        /// <summary>
        /// pInfo is passed by reference so the native side can fill the struct. ReadLockCard uses
        /// only its nRoomID afterwards.
        /// </summary>
        [DllImport("libInvokeInterfaceT307V10.dll", EntryPoint = "ReadCardInfo")]
        public extern static int ReadCardInfo(String PortName, ref CardInfo pInfo);

        [DllImport("libInvokeInterfaceT307V10.dll", EntryPoint = "DestroyGuestCard")]
        public extern static int DestroyGuestCard(String PortName, System.Byte[] agentId);

        /// <summary>
        /// Queried right after a nonzero result from another import, so the code it returns
        /// describes that failed call.
        /// </summary>
        [DllImport("libInvokeInterfaceT307V10.dll", EntryPoint = "GetLastErrno")]
        public extern static int GetLastErrno();

        [DllImport("libInvokeInterfaceT307V10.dll", EntryPoint = "StrErrno", CharSet = CharSet.Ansi)]
        public extern static void StrErrno(int nErrno, StringBuilder Str, int lenOfStr);
       
        private String _lockInterfaceCode;
        private String _lockUnlock;
        /// <summary>
        /// Nullable so an unset card count stays null; Convert.ToInt32 on the boxed null yields 0
        /// when MakeLockCard copies it.
        /// </summary>
        private System.Nullable<int> _lockCardNum;
        private String _lockBuild;
        private String _lockFloor;
        private String _lockNum;
        private String _lockCom;
        private String _lockInfo;
        private String _lockParam1;
        private String _lockParam2;
        private String _lockParam3;
        private String _lockParam4;
        private String _lockParam5;
        /// <summary>
        /// Until a table supplies them, both times stay at DateTime.MinValue, so MakeLockCard would
        /// send year 1, month 1, day 1.
        /// </summary>
        private DateTime _lockBeginTime;
        private DateTime _lockEndTime;
        /// <summary>
        /// Each entry is matched by key against the known names, and unrecognised keys are ignored.
        /// Fields whose keys are absent keep their previous values. A null value makes ToString
        /// throw for every key except LockCardNum and the two time keys.
        /// </summary>
        public void Assignment(System.Collections.Hashtable paramInfo)
        {
            foreach(DictionaryEntry deParam in paramInfo)
            {
                if (deParam.Key.Equals("LockInterfaceCode") == true)
                {
                    _lockInterfaceCode = deParam.Value.ToString();
                }
                else if (deParam.Key.Equals("LockUnlock") == true)
                {
                    _lockUnlock = deParam.Value.ToString();
                }
                else if (deParam.Key.Equals("LockCardNum") == true)
                {
                    // The null fallback boxes 0, so a null value stores 0 rather than throwing.
                    _lockCardNum = Convert.ToInt32(deParam.Value ?? 0);
                }
                else if (deParam.Key.Equals("LockBuild") == true)
                {
                    _lockBuild = deParam.Value.ToString();
                }
                else if (deParam.Key.Equals("LockFloor") == true)
                {
                    _lockFloor = deParam.Value.ToString();
                }
                else if (deParam.Key.Equals("LockNum") == true)
                {
                    _lockNum = deParam.Value.ToString();
                }
                else if (deParam.Key.Equals("LockCom") == true)
                {
                    _lockCom = deParam.Value.ToString();
                }
                else if (deParam.Key.Equals("LockInfo") == true)
                {
                    _lockInfo = deParam.Value.ToString();
                }
                else if (deParam.Key.Equals("LockParam1") == true)
                {
                    _lockParam1 = deParam.Value.ToString();
                }
                else if (deParam.Key.Equals("LockParam2") == true)
                {
                    _lockParam2 = deParam.Value.ToString();
                }
                else if (deParam.Key.Equals("LockParam3") == true)
                {
                    _lockParam3 = deParam.Value.ToString();
                }
                else if (deParam.Key.Equals("LockParam4") == true)
                {
                    _lockParam4 = deParam.Value.ToString();
                }
                else if (deParam.Key.Equals("LockParam5") == true)
                {
                    _lockParam5 = deParam.Value.ToString();
                }
                else if (deParam.Key.Equals("LockBeginTime") == true)
                {
                    // The value can be a DateTime or a string that parses as a date. A string that
                    // does not parse throws FormatException.
                    _lockBeginTime = Convert.ToDateTime(deParam.Value);
                }
                else if (deParam.Key.Equals("LockEndTime") == true)
                {
                    _lockEndTime = Convert.ToDateTime(deParam.Value);
                }
            }
       }

        /// <summary>
        /// Only loads the parameters into the fields; no native call is made and the result is
        /// always "Success".
        /// </summary>
        public string InitDevice(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
           
            string strinvokeresult = "Success";
            cardData = null;
            return strinvokeresult;

        }

        /// <summary>
        /// On success cardData receives the room number read from the card as a decimal string. On
        /// failure it stays null and the error text is returned.
        /// </summary>
        public string ReadLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            string strinvokeresult = "Success";
            cardData = null;
            int nInvokeResult;
            CardInfo stPInfo = new CardInfo();        
            // The LockParam1 value is used as the port name for every native call.
            string strPorName = this._lockParam1;
            nInvokeResult = ReadCardInfo(strPorName, ref stPInfo); 

            if (nInvokeResult != 0)
            {
                int nError = GetLastErrno();
                strinvokeresult = GetErrorString(nError);
            }
            else
            {
                cardData = Convert.ToString(stPInfo.nRoomID);
            }

            return strinvokeresult;
            
        }

        /// <summary>
        /// Builds a CardInfo and a four-byte agent id from the stored fields, then asks the native
        /// library to write a guest card. cardData is always left null.
        /// </summary>
        public string MakeLockCard(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            string strinvokeresult = "Success";
            int nInvokeResult;
 	        
            //发卡参数
        	String Param1 = this._lockParam1;

            CardInfo CardInfo1 = new CardInfo();
            Byte[] Param2 = new Byte[4];

            String strInfo = this._lockInfo;
            cardData = null;

            // Splits the numeric LockInfo string into four bytes, least significant first. For
            // example "305419896" (0x12345678) gives 0x78, 0x56, 0x34, 0x12. A non-numeric or
            // negative string throws before any native call.
            Param2[0] = (Byte)Convert.ToUInt32(strInfo);
            Param2[1] = (Byte)(Convert.ToUInt32(strInfo) >> 8);
            Param2[2] = (Byte)(Convert.ToUInt32(strInfo) >> 16);
            Param2[3] = (Byte)(Convert.ToUInt32(strInfo) >> 24);

            //入住开始时间
            CardInfo1.BeginYear = Convert.ToInt32(this._lockBeginTime.Year);
            CardInfo1.BeginMonth = Convert.ToInt32(this._lockBeginTime.Month);
            CardInfo1.BeginDay = Convert.ToInt32(this._lockBeginTime.Day);
            CardInfo1.BeginHour = Convert.ToInt32(this._lockBeginTime.Hour);
            CardInfo1.BeginMinute = Convert.ToInt32(this._lockBeginTime.Minute);
            // The count comes from LockCardNum and becomes 0 if that key was never supplied or was
            // null.
            CardInfo1.BeginNum = Convert.ToInt32(this._lockCardNum);

            //楼号，楼层号
            CardInfo1.nBuildingID = Convert.ToInt32(this._lockBuild);
            CardInfo1.nFloorID = Convert.ToInt32(this._lockFloor);
            //房间编号
            CardInfo1.nRoomID = Convert.ToInt32(this._lockNum);
            // LockParam2 is parsed as an integer and sent as the isReportLost flag.
            CardInfo1.isReportLost = Convert.ToInt32(this._lockParam2);

            //入住结束时间
            CardInfo1.EndYear = Convert.ToInt32(this._lockEndTime.Year);
            CardInfo1.EndMonth = Convert.ToInt32(this._lockEndTime.Month);
            CardInfo1.EndDay = Convert.ToInt32(this._lockEndTime.Day);
            CardInfo1.EndHour = Convert.ToInt32(this._lockEndTime.Hour);
            CardInfo1.EndMinute = Convert.ToInt32(this._lockEndTime.Minute);

            CardInfo1.Reserved1 = 0;
            CardInfo1.Reserved2 = 0;
            CardInfo1.Reserved3 = 0;                          
            
            // nCardType is never assigned here, so it goes to the native side as 0.
            nInvokeResult = CreateGuestCard(Param1, Param2, ref CardInfo1);
            if (nInvokeResult != 0)
            {
                int nError = GetLastErrno();
                strinvokeresult = GetErrorString(nError);
            }

            return strinvokeresult;	

        }

        /// <summary>
        /// Uses the same port and agent-id encoding as MakeLockCard, but sends no CardInfo.
        /// cardData is always null.
        /// </summary>
        public string ClearLockCard(Hashtable paramInfo, out string cardData)
       {
            Assignment(paramInfo);
            string strinvokeresult = "Success";
            int nInvokeResult;
 	        
            //发卡参数
        	String Param1 = this._lockParam1;

            Byte[] Param2 = new Byte[4];

            String strInfo = this._lockInfo;
            cardData = null;

            // Same little-endian split as in MakeLockCard, so the agent id must be supplied
            // identically for both operations.
            Param2[0] = (Byte)Convert.ToUInt32(strInfo);
            Param2[1] = (Byte)(Convert.ToUInt32(strInfo) >> 8);
            Param2[2] = (Byte)(Convert.ToUInt32(strInfo) >> 16);
            Param2[3] = (Byte)(Convert.ToUInt32(strInfo) >> 24);


            nInvokeResult = DestroyGuestCard(Param1, Param2);
            if (nInvokeResult != 0)
            {
                int nError = GetLastErrno();
                strinvokeresult = GetErrorString(nError);
            }

            return strinvokeresult;	

        }        

        /// <summary>
        /// Like InitDevice, this only loads parameters and returns "Success" without touching the
        /// device.
        /// </summary>
        public string DisposeDevice(Hashtable paramInfo, out string cardData)
        {
            Assignment(paramInfo);
            string strinvokeresult = "Success";
            cardData = null;
            return strinvokeresult;
 
        }

        /// <summary>
        /// Maps codes 1 through 7 to fixed messages that the native side can report, such as bad
        /// parameters, port open failure, read or write timeouts, bad card format, wrong agent id,
        /// and no card. Any other code, including 0 or negative values, gets a generic failure
        /// message.
        /// </summary>
        public string GetErrorString( int error)
        {
            string strinvokeresult;
            int nInvokeResult = error;
            switch (nInvokeResult)
            {                
                    case 1:
                        strinvokeresult = "无效参数";
                        break;
                    case 2:
                        strinvokeresult = "打开串口错误";
                        break;
                    case 3:
                        strinvokeresult = "写卡超时";
                        break;
                    case 4:
                        strinvokeresult = "读卡超时";
                        break;
                    case 5:
                        strinvokeresult = "卡数据格式错误";
                        break;
                    case 6:
                        strinvokeresult = "代理商识别号错误";
                        break;
                    case 7:
                        strinvokeresult = "无卡";
                        break;
                    default:
                        strinvokeresult = "操作失败";
                        break;
            }
            return strinvokeresult;

        }

        /// <summary>
        /// Sequential layout of 19 four-byte ints (76 bytes). Field order and count must match what
        /// the native library expects, because the struct is passed by reference and read or
        /// written in place.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]  
        public struct CardInfo  
        {  
          public int nCardType;  

          public int BeginYear;  
          public int BeginMonth;  
          public int BeginDay;  
          public int BeginHour;  
          public int BeginMinute;  
          public int BeginNum;      

          public int nBuildingID;  
          public int nFloorID;  
          public int nRoomID;  
          public int isReportLost;  

          public int EndYear;  
          public int EndMonth;  
          public int EndDay;  
          public int EndHour;  
          public int EndMinute;  

          public int Reserved1;  
          public int Reserved2;  
          public int Reserved3;  
        };  
                
    }
}
