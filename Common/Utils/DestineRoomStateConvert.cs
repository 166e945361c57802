/*
 * Translates a reservation state code into its label for display, and a label back into its code.
 */
using Model;
using System;
using System.Windows.Data;

namespace Common.Utils
{
    public class DestineRoomStateConvert : IValueConverter
    {
        /// <summary>
        /// Model->UI
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value gives an empty string. A value that is not a string throws
            // InvalidCastException at the cast.
            if (value != null)
            {
                string intype = (string)value;
                switch (intype)
                {
                    // Codes run from "0" to "5". For example, "3" shows NoShow, while anything
                    // outside that range, such as "6" or "", shows an empty string.
                    case "0":
                        return "正常";
                    case "1":
                        return "取消";
                    case "2":
                        return "已入住";
                    case "3":
                        return "NoShow";
                    case "4":
                        return "待确认";
                    case "5":
                        return "拒单";
                    default:
                        return string.Empty;
                }
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// UI->Model
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only five labels map back to codes. Any other text, and null, returns an empty
            // string.
            if (value != null)
            {
                string type = (string)value;
                switch (type)
                {
                    case "正常":
                        return "0";
                    case "取消":
                        return "1";
                    case "已入住":
                        return "2";
                    case "NoShow":
                        return "3";
                    case "拒单":
                        return "5";
                    default:
                        return string.Empty;
                }
            }
            else
            {
                return string.Empty;
            }
        }

    }
}
