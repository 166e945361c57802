// Stand-in plumbing (no vendor code): the managed lock stand-ins (IssueTCrd, HotelCom, HotelLock) keep their card in the
// same store as liblockdevice.so (stubs/LockDevice/lockdevice.c), reached through the dllmap for "lockdevice".
using System.Runtime.InteropServices;
using System.Text;

internal static class LockStore
{
    [DllImport("lockdevice")]
    private static extern int ld_port(string port);

    [DllImport("lockdevice")]
    private static extern int ld_write(string tag, string data);

    [DllImport("lockdevice")]
    private static extern int ld_read(string tag, StringBuilder buf, int len);

    [DllImport("lockdevice")]
    private static extern int ld_clear();

    // true when the reader sits on this port ("COM1", "1")
    internal static bool PortOk(string port)
    {
        return ld_port(port) != 0;
    }

    internal static bool Write(string tag, string data)
    {
        return ld_write(tag, data) == 0;
    }

    // 0 = card read, 1 = blank card, 2 = card of another system
    internal static int Read(string tag, out string data)
    {
        var sb = new StringBuilder(512);
        int r = ld_read(tag, sb, 512);
        data = sb.ToString();
        return r;
    }

    internal static void Clear()
    {
        ld_clear();
    }
}
