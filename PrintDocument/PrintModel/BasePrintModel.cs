/*
 * Holds the header fields shared by every print model in this namespace. All are plain properties
 * with no checks. DepositModel's constructor shows how they are filled: the logos and QR image are
 * BitmapImage objects, and the opening image is a WPF pack resource path string.
 */
using System.Windows.Media.Imaging;

namespace PrintDocument.PrintModel
{
    public class BasePrintModel
    {
        public string SoftOpeningSourceA4
        {
            get;
            set;
        }
        public BitmapImage LogoSourceA4
        {
            get;
            set;

        }
        public BitmapImage LogoSource76
        {
            get;
            set;
        }
        public BitmapImage QRSource76{get;set;}
        public string HotelName
        {
            get;
            set;
        }
        public string InvoiceName
        {
            get;
            set;
        }
        public string PrintTime
        {
            get;
            set;
        }
        public string InvoiceNo
        {
            get;
            set;
        }
    }
}
