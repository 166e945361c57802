/*
 * Declares int-returning calls, each addressed by build, floor and room number, that pass data
 * back through either a ref int or a caller-supplied IntPtr.
 */
using System;

namespace MELREVIO.Server.Business.GuestControl
{
    public interface ITangSan
    {
        /// <summary>
        /// This is the only member that returns status through a ref int; the others take an
        /// IntPtr, so the caller must supply memory the implementation can write through.
        /// </summary>
        int QueryDND(int build,int floor, int roomnum, ref int status);

        int QueryClean(int build,
                                 int floor,
                                 int roomnum,
                                 IntPtr status);

        int QueryCheckOut(int build,
                                 int floor,
                                 int roomnum, IntPtr status);

        int QuerySevice(int build,
                         int floor,
                         int roomnum, IntPtr status);

        /// <summary>
        /// Takes the requested status as a plain int input and also takes a result pointer, on top
        /// of the int return value.
        /// </summary>
        int SetRoomState(int build,
                                 int floor,
                                 int roomnum,
                                   int status, IntPtr result);

        int StartAirControl(         int build,
                                 int floor,
                                 int roomnum,
                                   int status, IntPtr result);
    }
}
