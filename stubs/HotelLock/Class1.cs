// Stand-in for the vendor HotelLock card writer (Class1; not available): only the members HotelLockDocking (part 040) calls.
// wirte_card answers "1" when written; flag "0" clears the card. read answers flag + begin (14 digits) + room (6) + end,
// "2" when no card is found.
namespace HotelLock
{
    public class Class1
    {
        private const string Tag = "HOTELLOCKCLASS";

        public void Open_com()
        {
        }

        public void Clsoe_com()
        {
        }

        public void ShengYin(ref short count)
        {
        }

        // dates come as yyyy-MM-dd-HH-mm-ss
        public string wirte_card(ref string flag, ref string key, ref string expendNumber, ref string startDate, ref string startTime,
            ref string roomNumber, ref string clientDate, ref string endDate)
        {
            if (flag == "0")
            {
                LockStore.Clear();
                return "1";
            }
            string room = roomNumber.Length >= 6 ? roomNumber.Substring(roomNumber.Length - 6) : roomNumber.PadLeft(6, '0');
            return LockStore.Write(Tag, flag + clientDate.Replace("-", "") + room + endDate.Replace("-", "") + key) ? "1" : "0";
        }

        public string read(ref string flag)
        {
            string data;
            return LockStore.Read(Tag, out data) == 0 ? data : "2";
        }
    }
}
