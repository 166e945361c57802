/*
 * Binds radio buttons to one check-in type value; each button carries a type number string as its
 * converter parameter.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace CheckIn.ChildWindow
{
    /// <summary>
    /// 入住类型单选: CheckInType 等于参数时选中, 选中时写回参数
    /// </summary>
    public class CheckInTypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value != null && value.ToString() == (string)parameter;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // With parameter "2", checking the button writes 2. Unchecking writes nothing, so the
            // button that loses the selection does not overwrite the value.
            return true.Equals(value) ? int.Parse((string)parameter) : Binding.DoNothing;
        }
    }
}
