/*
 * Adapts a hashtable of lock settings to the card reader functions exported by Sqmicc.dll. Each
 * public operation first runs Assignment to copy recognised keys into private fields, then builds
 * a data string or buffer and calls WriteCard or ReadCard on the port number held in LockParam1. A
 * DLL result of 1 yields "Success"; any other result returns the error text the DLL wrote into the
 * caller's buffer. Fields persist between calls, so a key missing from a later hashtable keeps the
 * value from an earlier call.
 */
namespace LockNameSpace
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Text;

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
        private string _lockParam1;
        private string _lockParam2;
        private string _lockParam3;
        private string _lockParam4;
        private string _lockParam5;
        private DateTime _lockBeginTime;
        private DateTime _lockEndTime;
        /// <summary>
        /// Ansi marshalling passes strings as single-byte text, and each StringBuilder is an output
        /// buffer whose capacity sets how much the DLL may write.
        /// </summary>
        [DllImport("Sqmicc.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern byte WriteCard(byte com, string data, StringBuilder err, int inte);
        [DllImport("Sqmicc.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern byte ReadCard(byte com, StringBuilder data, StringBuilder err);
        /// <summary>
        /// Keys are compared with object Equals, so only string keys that match exactly and
        /// case-sensitively are applied; other keys are ignored.
        /// </summary>
        public void Assignment(Hashtable paramInfo)
        {
            foreach (DictionaryEntry entry in paramInfo)
            {
                if (entry.Key.Equals("LockInterfaceCode"))
                {
                    this._lockInterfaceCode = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockUnlock"))
                {
                    this._lockUnlock = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockCardNum"))
                {
                    // A null value is converted from "0", giving 0; a value such as "12" gives 12.
                    this._lockCardNum = new int?(Convert.ToInt32((entry.Value == null) ? "0" : entry.Value));
                }
                else if (entry.Key.Equals("LockBuild"))
                {
                    this._lockBuild = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockFloor"))
                {
                    this._lockFloor = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockNum"))
                {
                    this._lockNum = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockCom"))
                {
                    this._lockCom = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockInfo"))
                {
                    this._lockInfo = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockParam1"))
                {
                    this._lockParam1 = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockParam2"))
                {
                    this._lockParam2 = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockParam3"))
                {
                    this._lockParam3 = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockParam4"))
                {
                    this._lockParam4 = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockParam5"))
                {
                    this._lockParam5 = entry.Value.ToString();
                }
                else if (entry.Key.Equals("LockBeginTime"))
                {
                    // Convert.ToDateTime turns a null value into DateTime.MinValue rather than
                    // throwing.
                    this._lockBeginTime = Convert.ToDateTime(entry.Value);
                }
                else if (entry.Key.Equals("LockEndTime"))
                {
                    this._lockEndTime = Convert.ToDateTime(entry.Value);
                }
            }
        }

        public string ClearLockCard(Hashtable paramInfo, out string cardData)
        {
            this.Assignment(paramInfo);
            cardData = null;
            // LockParam1 is read as the port number and must parse to 0–255, or Convert.ToByte
            // throws before any card call.
            byte com = Convert.ToByte(this._lockParam1);
            // Only the lock number varies; everything after it is a fixed suffix written as-is.
            string s = "00" + this._lockNum + "001199901101000199901101010050000000";
            StringBuilder err = new StringBuilder(256);
            if (WriteCard(com, s, err, 0) == 1)
            {
                return "Success";
            }
            return err.ToString();
        }

        /// <summary>
        /// Loads parameters into the fields without calling the DLL, so it always reports success.
        /// </summary>
        public string InitDevice(Hashtable paramInfo, out string cardData)
        {
            this.Assignment(paramInfo);
            cardData = null;
            return "Success";
        }

        public string MakeLockCard(Hashtable paramInfo, out string cardData)
        {
            this.Assignment(paramInfo);
            cardData = null;
            byte com = Convert.ToByte(this._lockParam1);
            StringBuilder err = new StringBuilder(256);
            // Each time is formatted as 12 digits, so with a 4-character lock number the string is
            // 2 + 4 + 3 + 12 + 12 + 13 = 46 characters.
            string s = "00" + this._lockNum + "001" + this._lockBeginTime.ToString("yyyyMMddHHmm") + this._lockEndTime.ToString("yyyyMMddHHmm") + "5000000000000";
            if (WriteCard(com, s, err, 0) == 1)
            {
                return "Success";
            }
            return err.ToString();
        }

        public string ReadLockCard(Hashtable paramInfo, out string cardData)
        {
            this.Assignment(paramInfo);
            cardData = null;
            byte com = Convert.ToByte(this._lockParam1);
            // The DLL writes at most into a 50-character capacity for both data and error text.
            StringBuilder data = new StringBuilder(50);
            StringBuilder err = new StringBuilder(50);
            if (ReadCard(com, data, err) == 1)
            {
                // Returns the six characters starting at index 2; read data shorter than 8
                // characters makes Substring throw ArgumentOutOfRangeException.
                cardData = data.ToString().Substring(2, 6);
                return "Success";
            }
            return err.ToString();
        }

        private int sound = 11;
    }
}
