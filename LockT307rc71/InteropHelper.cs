/*
 * Declares the native library entry points for making, reading and clearing guest cards. Callers
 * treat any nonzero return as failure and then call GetLastErrno to obtain a number for their
 * error message.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace LockNameSpace
{
    //创宾客卡、读卡、清除卡对应的底层调用库
    internal class InteropHelper
    {
        [DllImport("libInvokeInterfaceT307V10.dll")]
        public extern static int CreateGuestCard(string PortName, byte[] agentId, ref CardInfo pInfo);
        [DllImport("libInvokeInterfaceT307V10.dll")]
        public extern static int ReadCardInfo(string PortName, ref CardInfo pInfo);
        [DllImport("libInvokeInterfaceT307V10.dll")]
        public extern static int DestroyGuestCard(string PortName, byte[] agentId);
        [DllImport("libInvokeInterfaceT307V10.dll")]
        public extern static int GetLastErrno();
        [DllImport("libInvokeInterfaceT307V10.dll", CharSet = CharSet.Ansi)]
        public extern static void StrErrno(int nErrno, StringBuilder Str, int lenOfStr);
    }
}
