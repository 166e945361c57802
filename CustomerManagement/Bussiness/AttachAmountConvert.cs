/*
 * Converts a float credit limit into display text for WPF bindings and back. The value -1 and the
 * value 0 each map to a fixed label, and any other number passes through unchanged. ConvertBack
 * turns the two labels back into -1 and 0, and otherwise parses the text as a float.
 */
using System;
using System.Windows.Data;

namespace CustomerManagement.Bussiness
{
    public class AttachAmountConvert : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value!=null)
            {
                // The unboxing cast needs value to be a boxed float, so a boxed double, decimal or
                // int throws here.
                float temp = (float)value;
                if (temp==-1)
                {
                    return "无限制";
                }
                else if (temp==0)
                {
                    return "不允许挂账";
                }
                else
                {
                    return value;
                }
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                string temp = (string)value;
                if (temp.Equals("无限制"))
                {
                    return -1;
                }
                else if (temp.Equals("不允许挂账"))
                {
                    return 0;
                }
                else
                {
                    float amount;
                    // Text that matches neither label and does not parse as a float gives null.
                    if (float.TryParse(temp, out amount))
                    {
                        return amount;
                    }
                    return null;
                }
            }
            return null;
        }
    }
}
