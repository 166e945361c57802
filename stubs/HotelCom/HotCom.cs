// Stand-in for the vendor HotelCom COM library (IHotCom/HotCom; not available): only the members lannevex_5n1D_hotelcom (part 039) calls.
// Results are strings as the COM object returns them: "1" = OK; GuestManage 1 = make, 2 = read, 3 = clear.
namespace HotelCom
{
    public interface IHotCom
    {
        object InitializeCom(string com, string factoryNo, int bitrate);

        object GuestManage(int operation, int build, int floor, int room, int cardKind, int guestKind, string begin, string end);
    }

    public class HotCom : IHotCom
    {
        private const string Tag = "HOTELCOM";
        private bool opened;

        public object InitializeCom(string com, string factoryNo, int bitrate)
        {
            opened = LockStore.PortOk(com);
            return opened ? "1" : "0";
        }

        // begin/end: yyMMddHHmmss; a read answers "1\r\nroom\r\nbegin hour\r\nend hour\r\nbuild\r\nfloor"
        public object GuestManage(int operation, int build, int floor, int room, int cardKind, int guestKind, string begin, string end)
        {
            if (!opened)
            {
                return "0";
            }
            switch (operation)
            {
                case 1:
                    return LockStore.Write(Tag, string.Join(",", room, begin.Substring(6, 2), end.Substring(6, 2), build, floor, cardKind, guestKind)) ? "1" : "0";
                case 2:
                    string data;
                    int r = LockStore.Read(Tag, out data);
                    if (r != 0)
                    {
                        return (r + 1).ToString();
                    }
                    string[] f = data.Split(',');
                    return "1\r\n" + f[0] + "\r\n" + int.Parse(f[1]) + "\r\n" + int.Parse(f[2]) + "\r\n" + f[3] + "\r\n" + f[4];
                case 3:
                    LockStore.Clear();
                    return "1";
                default:
                    return "0";
            }
        }
    }
}
