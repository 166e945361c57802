/*
 * Instance adapter that implements ITangSan by forwarding each call, with its arguments unchanged,
 * to the matching static extern in BaseTangSan and returning the native int result. It adds no
 * checks, so room numbers and pointers reach the native code exactly as given.
 */
using System;

namespace MELREVIO.Server.Business.GuestControl.Impl
{
    public class TangSan : BusinessDataAccessFacade, ITangSan
    {
        public int QueryDND(int build, int floor, int roomnum, ref int status)
        {
            return BaseTangSan.QueryDND(build, floor, roomnum, ref status);
        }

        /// <summary>
        /// status must point to unmanaged memory that the caller provides and owns, because this
        /// wrapper neither allocates nor reads it.
        /// </summary>
        public int QueryClean(int build, int floor, int roomnum, IntPtr status)
        {
            return BaseTangSan.QueryClean(build, floor, roomnum, status);
        }

        public int QueryCheckOut(int build, int floor, int roomnum, IntPtr status)
        {
            return BaseTangSan.QueryCheckOut(build, floor, roomnum, status);
        }

        public int QuerySevice(int build, int floor, int roomnum, IntPtr status)
        {
            return BaseTangSan.QuerySevice(build, floor, roomnum, status);
        }

        public int SetRoomState(int build, int floor, int roomnum, int status, IntPtr result)
        {
            return BaseTangSan.SetRoomState(build, floor, roomnum, status, result);
        }

        public int StartAirControl(int build, int floor, int roomnum, int status, IntPtr result)
        {
            return BaseTangSan.StartAirControl(build, floor, roomnum, status, result);
        }

    }
}
