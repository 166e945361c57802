using System;
using System.Globalization;
using System.Windows.Data;

namespace RoomManager.Bussiness
{
    /// <summary>
    /// 0/1 标志（如门锁反开 _reverse_open）与复选框的勾选互转
    /// </summary>
    public class ShortToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value != null && System.Convert.ToInt16(value) == 1;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (short?)(value is bool && (bool)value ? 1 : 0);
        }
    }
}
