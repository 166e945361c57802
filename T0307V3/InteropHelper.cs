/*
 * Declares the native lock library's entry points and the card record they exchange. A driver
 * handle is created and then passed to the calls that create, read and erase a card, and finally
 * released. Failures come back as an error number, which can be turned into text.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace LockNameSpace
{
    /// <summary>
    /// Card record passed by reference to the native calls. A C# struct is laid out sequentially,
    /// so these 19 ints must keep this order to match what the library reads and writes.
    /// </summary>
    struct CardInfo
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
    }
    class InteropHelper
    {
        /// <summary>
        /// Returns IntPtr.Zero when no driver could be created. The string arguments are marshaled
        /// as ANSI by default.
        /// </summary>
        [DllImport("libInterfaceT307V10.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr DriverCreate(string pinCode, string regCode, string portName, uint flags);
        [DllImport("libInterfaceT307V10.dll", CallingConvention=CallingConvention.StdCall)]
        public static extern void DriverRefDeallocate(IntPtr dref);
        [DllImport("libInterfaceT307V10.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int CreateGuestCard(IntPtr dref, ref CardInfo pInfo);
        [DllImport("libInterfaceT307V10.dll", CallingConvention=CallingConvention.StdCall)]
        public static extern int ReadCardInfo(IntPtr dref, ref CardInfo pInfo);
        [DllImport("libInterfaceT307V10.dll", CallingConvention=CallingConvention.StdCall)]
        public static extern int DestroyGuestCard(IntPtr dref);
        [DllImport("libInterfaceT307V10.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int GetLastErrno();
        [DllImport("libInterfaceT307V10.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern void StrErrno(int nErrno, StringBuilder Str, int lenOfStr);
    }
}
