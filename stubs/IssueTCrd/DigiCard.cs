// Stand-in for the vendor IssueTCrd.DigiCard card writer (not available): only the members BmsDoorLock (part 035) and
// LockIssueTcrd (part 043) call. The card holds "building#floor#room#endTime#name#serial"; 0 = OK.
namespace IssueTCrd
{
    public class DigiCard
    {
        private const string Tag = "DIGICARD";
        private static int serial = 5000;

        // port: the reader's COM number; endTime: yyyyMMddHHmm
        public short WriteCard(int port, string endTime, ref string serialNumber, short building, short floor, string room, string name)
        {
            if (!LockStore.PortOk(port.ToString()))
            {
                return 1;
            }
            serialNumber = (++serial).ToString();
            return LockStore.Write(Tag, building + "#" + floor + "#" + room + "#" + endTime + "#" + name + "#" + serialNumber) ? (short)0 : (short)5;
        }

        // endTime gets the card's expiry, userInfo the card record, serialNumber the card number
        public short ReadCard(int port, ref string endTime, ref string userInfo, ref string serialNumber)
        {
            if (!LockStore.PortOk(port.ToString()))
            {
                return 1;
            }
            string data;
            int r = LockStore.Read(Tag, out data);
            if (r != 0)
            {
                return (short)(r + 1);
            }
            string[] fields = data.Split('#');
            userInfo = data;
            endTime = fields[3];
            serialNumber = fields[5];
            return 0;
        }
    }
}
