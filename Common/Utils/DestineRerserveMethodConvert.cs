/*
 * Maps reservation channel codes to display labels and labels back to codes. The binding parameter
 * refines the label for two of the channels.
 */
using Model;
using System;
using System.Windows.Data;


namespace Common.Utils
{
    public class DestineRerserveMethodConvert : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                string intype = (string)value;
                // The converter parameter is cast to string, so a parameter that is not a string
                // throws InvalidCastException.
                string orderstate = (string)parameter;
                switch (intype)
                {
                    case "0":
                        return "本地";
                    case "1":
                        return "微网";
                    case "2":
                        return "携程";
                    case "3":
                        return "艺龙";
                    case "4":
                        // For example, code "4" with parameter "1" gives 去哪儿预付 and with "2" gives
                        // 去哪儿现付. Any other parameter, including null, gives 去哪儿.
                        switch (orderstate)
                        {
                            case "1":
                                return "去哪儿预付";
                            case "2":
                                return "去哪儿现付";
                            default:
                                return "去哪儿";
                        }
                    case "5":
                        return "其他";
                    case "6":
                        // Code "6" gives 阿里旅行信用住 only when the parameter is "6". Every other
                        // parameter, null included, gives 阿里旅行非信用住.
                        switch (orderstate)
                        {
                            case "6":
                                return "阿里旅行信用住";
                        }
                        return "阿里旅行非信用住";
                    // Unknown codes give an empty string, not null.
                    default:
                        return string.Empty;
                }
            }
            else
            {
                return string.Empty;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // ConvertBack accepts only the seven base labels. Any other text, including the
            // combined labels Convert produces for "4" and "6", yields an empty string.
            if (value != null)
            {
                string type = (string)value;
                switch (type)
                {
                    case "本地":
                        return "0";
                    case "微网":
                        return "1";
                    case "携程":
                        return "2";
                    case "艺龙":
                        return "3";
                    case "去哪儿":
                        return "4";
                    case "其他":
                        return "5";
                    case "阿里":
                        return "6";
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
