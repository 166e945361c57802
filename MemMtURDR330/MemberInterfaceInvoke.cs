/*
 * Reads or writes one block of a contactless card as text through the native reader library
 * mwrf32.dll. Each public operation first calls init, which opens the reader on port 0 at 9600
 * baud and loads a key for sectors 0 through 15. Only when init returns exactly "Success" does the
 * operation select a card, authenticate sector 3 and transfer block 0x0D. It then beeps on
 * success, halts the card and closes the reader. The reader handle lives in icdev between init and
 * the later calls, so init must run before any card call.
 */
using System;


using System.Linq;

using System.Text;

using System.Runtime.InteropServices;



namespace MemMtURDR330

{
    public class MemberInterfaceInvoke

    {

        /// <summary>
        /// Reader handle from rf_init. A positive value means the port opened, and every later
        /// native call passes it.
        /// </summary>
        public int icdev;

        /// <summary>
        /// Last status from rf_get_status or rf_load_key. In the key loop, zero means the key
        /// loaded.
        /// </summary>
        private int st;

        /// <summary>
        /// Five-byte buffer that rf_card fills with the selected card's serial number.
        /// </summary>
        private byte[] snr = new byte[5];

        private byte[] key = new byte[6] { 0xff, 0xff, 0xff, 0xff, 0xff, 0xff };



        public MemberInterfaceInvoke()

        {



        }

        /// <summary>
        /// Native entry points use the StdCall convention. Where the code checks their Int16
        /// results, zero means success.
        /// </summary>
        [DllImport("mwrf32.dll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]

        public static extern Int16 rf_card(int icdev, int mode, byte[] snr);



        [DllImport("mwrf32.dll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]

        public static extern Int16 rf_read(int icdev, int blocknr, byte[] databuff);



        [DllImport("mwrf32.dll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]

        public static extern Int16 rf_authentication(int icdev, int mode, int secnr);



        [DllImport("mwrf32.dll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]

        public static extern Int16 hex_a(byte[] hex, byte[] asc, int len);



        [DllImport("mwrf32.dll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]

        public static extern Int16 rf_load_key(int icdev, int mode, int secnr, byte[] keybuff);



        [DllImport("mwrf32.dll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]

        public static extern Int16 rf_get_status(int icdev, byte[] state);



        [DllImport("mwrf32.dll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]

        public static extern Int16 rf_beep(int icdev, int msec);



        [DllImport("mwrf32.dll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]

        public static extern Int32 rf_init(Int16 port, int baud);



        [DllImport("mwrf32.dll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]

        public static extern Int16 rf_exit(int icdev);



        [DllImport("mwrf32.dll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]

        public static extern Int16 rf_write(int icdev, int blocknr, byte[] databuff);



        [DllImport("mwrf32.dll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]

        public static extern Int16 rf_halt(int icdev);



        /// <summary>
        /// Returns "Success" or an error text, and callers test the exact string "Success" to
        /// decide whether to touch the card.
        /// </summary>
        private string init()

        {

            string message = "Success";

            icdev = rf_init(Convert.ToInt16(0), 9600);



            if (icdev > 0)
            {

                byte[] state = new byte[30];

                this.st = rf_get_status(icdev, state);

            }

            else
            {

                message = "Com Connect failed!";

            }





            byte[] passwd_A = new byte[6] { 0xff, 0xff, 0xff, 0xff, 0xff, 0xff };



            int passwd_type = 0;



            int x = 0;

            // Runs 16 times, with i from 0 to 0x0f, and x follows the same value as the sector
            // number. The loop stops at the first failure: if sector 4 fails, the result is "4
            // sector rf_load_key error!" and sectors 5 to 15 are not loaded.
            for (int i = 0; i <= 0x0f; i++)

            {

                this.st = rf_load_key(icdev, passwd_type, x, passwd_A);

                if (this.st != 0)

                {

                    string mtmp = Convert.ToString(x);

                    message = mtmp + " sector rf_load_key error!";

                    break;

                }

                x = x + 1;



            }

            return message;

        }



        /// <summary>
        /// On success cardData holds the block's text and the result is "Success"; otherwise
        /// cardData stays empty and an error message is returned.
        /// </summary>
        public string ReadCardNo(out string cardData, string com)

        {

            cardData = "";

            string message = init();

            byte[] databuff = new byte[32];

            if (message == "Success")
            {



                rf_card(icdev, 0, this.snr);

                // With four blocks per sector, block 0x0D (13) lies in sector 3 (13 / 4 = 3), so
                // this authentication covers the block read below.
                rf_authentication(icdev, 0, 0x03);

                //read A block

                 int readResult = rf_read(icdev, 0x0D, databuff);





                if (readResult == 0)
                {

                    // Decodes with the system default code page and removes NUL characters, so the
                    // zeroed tail of the 32-byte buffer adds nothing; "AB" followed by zeros gives
                    // "AB".
                    cardData = System.Text.Encoding.Default.GetString(databuff).Replace("\0", "");

                    rf_beep(icdev, 1);

                    rf_halt(icdev);

                    rf_exit(icdev);

                }

                else
                {

                    rf_halt(icdev);

                    rf_exit(icdev);

                    return "读卡失败!";

                }



            }

            else
            {

                // The reader is closed even when init failed.
                rf_exit(icdev);

                return message;

            }

            return "Success";

        }







        public string MakeNewCard(string cardData, string com)
        {
            string msg = "Success";

            string chk = init();

            byte[] databuff = new byte[16];
            // Text longer than 16 encoded bytes is cut to its first 16 bytes. Shorter text is
            // padded with the zeros of the new array, so a 20-byte text keeps bytes 0 to 15.
            byte[] cardBytes = System.Text.Encoding.Default.GetBytes(cardData);
            Array.Copy(cardBytes, databuff, Math.Min(cardBytes.Length, databuff.Length));

            if (chk == "Success")
            {
                rf_card(icdev, 0, this.snr);



                rf_authentication(icdev, 0, 0x03);



                int writeResult = rf_write(icdev, 0x0D, databuff);



                if (writeResult == 0)
                {

                    rf_beep(icdev, 1);

                    rf_halt(icdev);

                    rf_exit(icdev);
                }

                else
                {

                    rf_halt(icdev);

                    rf_exit(icdev);

                    msg = "写卡失败!";
                }
            }
            else
            {
                rf_exit(icdev);
                return chk;
            }
            // Returns "Success" or the write-failure message after the reader has been closed.
            return msg;
        }

    }

}
