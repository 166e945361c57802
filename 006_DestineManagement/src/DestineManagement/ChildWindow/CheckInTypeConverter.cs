using System;
using System.Globalization;
using System.Windows.Data;

namespace DestineManagement.ChildWindow
{
    /// <summary>
    /// 入住方式单选按钮：CheckInType 等于参数（1 标准 / 2 钟点 / 3 特惠）时选中，选中时写回该方式
    /// </summary>
    public class CheckInTypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return System.Convert.ToString(value) == System.Convert.ToString(parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return true.Equals(value) ? System.Convert.ToInt32(parameter) : Binding.DoNothing;
        }
    }
}
