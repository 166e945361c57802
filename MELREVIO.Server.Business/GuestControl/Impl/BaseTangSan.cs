/*
 * Declares P/Invoke entry points into the native RMControl.dll for room status queries, setting
 * room state and starting air control, each addressed by build, floor and room number. The methods
 * are static and hold no state, and TangSan forwards to them.
 */
using System;
using System.Runtime.InteropServices;

namespace MELREVIO.Server.Business.GuestControl.Impl
{
    public class BaseTangSan
    {
        /// <summary>
        /// This query returns its status through a ref int, whereas the other queries write into
        /// unmanaged memory that the caller supplies as an IntPtr.
        /// </summary>
        [DllImport("RMControl.dll", EntryPoint = "QueryDND", CharSet = CharSet.Ansi,
            CallingConvention = CallingConvention.Winapi)]
        public static extern int QueryDND(int build, int floor, int roomnum, ref int status);

        [DllImport("RMControl.dll", EntryPoint = "QueryClean")]
        public static extern int QueryClean(int build, int floor, int roomnum, IntPtr status);


        [DllImport("RMControl.dll", EntryPoint = "QueryCheckOut")]
        public static extern int QueryCheckOut(int build, int floor, int roomnum, IntPtr status);


        [DllImport("RMControl.dll", EntryPoint = "QuerySevice")]
        public static extern int QuerySevice(int build, int floor, int roomnum, IntPtr status);

        [DllImport("RMControl.dll", EntryPoint = "SetRoomState")]
        public static extern int SetRoomState(int build, int floor, int roomnum, int status, IntPtr result);

        [DllImport("RMControl.dll", EntryPoint = "StartAirControl")]
        public static extern int StartAirControl(int build, int floor, int roomnum, int status, IntPtr result);
    }
}
