/*
 * Picks the badge image shown for a check-in type label.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Common.Utils
{
    public class StandardTypeConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            ImageSource img = null;
            switch ((string)value)
            {
                // 正常入住, unlisted labels and null all yield null, so only hour rooms and special
                // check-ins show an image. A value that is not a string throws
                // InvalidCastException.
                case "正常入住":
                    
                    break;
                case "钟点房":
                    img = new BitmapImage(new Uri("/ResoureAndStyle;component/ImageNew/HourRoom.png", UriKind.Relative));
                    break;
                case "特殊入住":
                    img = new BitmapImage(new Uri("/ResoureAndStyle;component/ImageNew/SpecialRoom.png", UriKind.Relative));
                    break;
            }
            return img;
        }

        /// <summary>
        /// The converter is one-way, so binding back throws NotImplementedException.
        /// </summary>
        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
