/*
 * Shows a bound element only for four specific bill codes and collapses it for everything else.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows;

namespace Common.Utils
{
    public class BillPrintVisibilityConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Collapsed is the starting value, so null, unknown codes or a change in letter case
            // all collapse the element. A value that is not a string throws InvalidCastException
            // at the cast.
            Visibility data = Visibility.Collapsed;
            switch ((string)value)
            {
                case "YW-JS-YJ-XJ":
                    data = Visibility.Visible;
                    break;
                case "YW-JS-YJ-YHK":
                    data = Visibility.Visible;
                    break;
                case "YW-JS-YJ-HYDB":
                    data = Visibility.Visible;
                    break;
                case "YW-JS-YJ-YSQ":
                    data = Visibility.Visible;
                    break;
            }
            return data;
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
