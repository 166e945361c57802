/*
 * Declares the native entry points of the card library that LockInterfaceInvoke calls, using
 * stdcall and ANSI string marshaling. Callers treat a nonzero result from the card calls as
 * failure and then ask GetLastErrno for the error number.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace LockNameSpace
{
    class InteropHelper //封装DLL方法
    {
        #region DLL方法
        /// <summary>
        /// CardInfo goes by ref, so the library works on the caller's struct directly, and the port
        /// name is passed as an ANSI string.
        /// </summary>
        [DllImport("libInvokeInterfaceMF308V3.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern int CreateGuestCard(string PortName, int sector, byte[] agentId, ref CardInfo pInfo);

        [DllImport("libInvokeInterfaceMF308V3.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern int ReadCardInfo(string PortName, int sector, ref CardInfo pInfo);

        [DllImport("libInvokeInterfaceMF308V3.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern int DestroyGuestCard(string PortName, int sector, byte[] agentId);

        [DllImport("libInvokeInterfaceMF308V3.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern int GetLastErrno();

        [DllImport("libInvokeInterfaceMF308V3.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern void StrErrno(int nErrno, StringBuilder Str, int lenOfStr);
        #endregion
    }
}
