/*
 * Picks the badge image shown for a guest's market type label.
 */
using System;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using System.Windows.Media;

namespace Common.Utils
{
    public class MarketTypeConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            ImageSource img = null;
            // A value that is not a string throws InvalidCastException.
            switch ((string)value)
            {
                // 散客, unlisted labels and null all yield null, so no image is shown. Each other
                // label loads its image by relative pack URI from the ResoureAndStyle assembly,
                // with a new BitmapImage created on each call.
                case "散客":
                    break;
                case "会员":
                    img = new BitmapImage(new Uri("/ResoureAndStyle;component/ImageNew/Vip.png", UriKind.Relative));
                    break;
                case "单位":
                    img = new BitmapImage(new Uri("/ResoureAndStyle;component/ImageNew/Unit.png", UriKind.Relative));
                    break;
                case "中介":
                    img = new BitmapImage(new Uri("/ResoureAndStyle;component/ImageNew/Medi.png", UriKind.Relative));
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
