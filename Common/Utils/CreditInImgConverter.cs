/*
 * Turns a credit-in source code into the badge image shown next to it.
 */
using Model.WebService;
using System;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Common.Utils
{
    public class CreditInImgConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            ImageSource img = null;
            // Each case label is a CreditInFrom constant compared with the value. Telephone,
            // unlisted values and null give no image. A value that is not a string throws
            // InvalidCastException.
            switch ((string)value)
            {
                case CreditInFrom.Telephone:
                    
                    break;
                case CreditInFrom.Online:
                    // Images load by relative pack URI from the ImageNew folder of the
                    // ResoureAndStyle assembly, and a new BitmapImage is created on every call.
                    img = new BitmapImage(new Uri("/ResoureAndStyle;component/ImageNew/CreditInOnline.png", UriKind.Relative));
                    break;                
                case CreditInFrom.Offline:
                    img = new BitmapImage(new Uri("/ResoureAndStyle;component/ImageNew/CreditInOffline.png", UriKind.Relative));
                    break;
                case CreditInFrom.QuNaEr:
                    img = new BitmapImage(new Uri("/ResoureAndStyle;component/ImageNew/QuNaEr.png", UriKind.Relative));
                    break;
                case CreditInFrom.ElongCrip:
                    // ElongCrip maps to Crip.png and Crip maps to CripE.png, so the file names do
                    // not match the constant names one to one.
                    img = new BitmapImage(new Uri("/ResoureAndStyle;component/ImageNew/Crip.png", UriKind.Relative));
                    break;
                case CreditInFrom.Crip:
                    img = new BitmapImage(new Uri("/ResoureAndStyle;component/ImageNew/CripE.png", UriKind.Relative));
                    break;
                case CreditInFrom.Elong:
                    img = new BitmapImage(new Uri("/ResoureAndStyle;component/ImageNew/Elong.png", UriKind.Relative));
                    break;
            }
            return img;
        }

        /// <summary>
        /// The converter is one-way, so binding back throws.
        /// </summary>
        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
