/*
 * WPF binding converter between numeric 0/1 flags and check box booleans.
 */
using System;
using System.Windows.Data;

namespace Common.Utils
{
    /// <summary>
    /// 0/1 标志（int?、short?）与复选框的 bool 互转：1 为选中
    /// </summary>
    public class IntBoolConverter : IValueConverter
    {
        /// <summary>
        /// Only a value equal to 1 counts as checked, so null, 0 and 2 all give false. A value that
        /// Convert.ToInt32 cannot convert throws.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value != null && System.Convert.ToInt32(value) == 1;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The result is converted to the underlying type of a nullable target, so a short?
            // property receives an Int16 of 1 or 0.
            return System.Convert.ChangeType(true.Equals(value) ? 1 : 0, Nullable.GetUnderlyingType(targetType) ?? targetType);
        }
    }
}
