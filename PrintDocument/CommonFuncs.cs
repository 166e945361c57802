/*
 * Provides helpers for WPF visual trees and for filling a deposit print model with Chinese
 * uppercase money digits. One searches depth first down the tree by element name, and another
 * walks up through parents to the first exact type match. The third splits an amount string into
 * uppercase digits, one per place, and sets them on the model's fields.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Markup;
using System.Windows.Controls;
using PrintDocument.PrintModel;

namespace PrintDocument
{
    public class CommonFuncs
    {
        /// <summary>
        /// 根据控件name查找
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="parent"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static T FindVisualChildByName<T>(DependencyObject parent, string name) where T : DependencyObject
        {
            // Searches depth first in child order, so the first name match along that order wins;
            // a leaf or an empty parent yields null.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                string controlName = child.GetValue(System.Windows.FrameworkElement.NameProperty) as string;
                if (controlName == name)
                {
                    // If the named child is not a T, the cast gives null, and that null is
                    // returned at once, ending the search.
                    return child as T;
                }
                else
                {
                    T result = FindVisualChildByName<T>(child, name);
                    if (result != null)
                        return result;
                }
            }
            return null;
        }

        /// <summary>
        /// 在可视化树中向上搜索
        /// </summary>
        /// <typeparam name="T">The <see cref="DependencyObject"/> type to be searched</typeparam>
        /// <param name="source">The source <see cref="DependencyObject"/> instance to search in</param>
        /// <returns>An instance of the requested object if found, null otherwise</returns>
        public static DependencyObject VisualUpwardSearch<T>(DependencyObject source)
        {
            // Compares exact types, so a subclass of T does not match; source itself is checked
            // first, and passing the root gives null.
            while (source != null && source.GetType() != typeof(T))
                source = VisualTreeHelper.GetParent(source);

            return source;
        }
            
        public static void GetNumInMoney(String money, DepositPrintModel printModel){
            String sd = "零壹贰叁肆伍陆柒捌玖";
            //将输入数据以小数点分搁，分搁以前的整数部分为str[0]，小数部分为str[1]
            String[] str = money.Split('.');
            //定义个整型Rmbint存储str[0]的整数
            Int32 Rmbint = Convert.ToInt32(str[0]);
            //创建一个字符串数组用于存放数据
            String[] arr = new String[12];
            // Slots 0 and 1 hold fen and jiao, so integer digits start at slot 2, ones first.
            Int32 i = 2;

            //假定小数部分为0，即arr[0]＝零，arr[1]＝零
            arr[0] = "零";
            arr[1] = "零";
            //如果money中有小数点，处理小数部分
            if (str.Length > 1)
            {
                //如果小数部分有两位，则将两位分别以大写方式存入arr[1]与arr[0]中
                if (str[1].Length > 1)
                {
                    arr[1] = sd.Substring(Convert.ToInt32(str[1].Substring(0, 1)), 1);
                    arr[0] = sd.Substring(Convert.ToInt32(str[1].Substring(1, 1)), 1);
                }
                //如果小数部分只有一位，则直接存入arr[1]
                else if (str[1].Length == 1)
                {
                    arr[1] = sd.Substring(Convert.ToInt32(str[1].Substring(0, 1)), 1);
                }
                //如果小数部分为空，则arr[0]=零，arr[1]=零
                else
                {
                    // Covers input such as "12." whose fraction part is empty.
                    arr[1] = sd.Substring(0, 1);
                    arr[0] = sd.Substring(0, 1);
                }
            }
            do
            {
                arr[i] = sd.Substring(Rmbint % 10, 1);
                // The highest digit pads the slots up to 6 with 零, so short amounts still fill
                // every place field.
                if (Rmbint < 10)
                {
                    for (int j = i + 1; j <= 6; j++)
                    {
                        arr[j] = "零";
                    }
                    break;
                }
                else
                {
                    Rmbint = Rmbint /= 10;
                    i++;
                }
            } while (Rmbint > 0);
            printModel.Second = arr[0];
            printModel.Jiao = arr[1];
            printModel.Yuan = arr[2];
            printModel.Ten = arr[3];
            printModel.Hundred = arr[4];
            printModel.Thousand = arr[5];
            // Slot 6 upward holds ten-thousands and higher, ones first; reversing puts the highest
            // digit first, and unset null slots add nothing. For 123456, slots 6 and 7 are 贰 and
            // 壹, giving 壹贰; for 1234.5 it is 零, with Thousand 壹 and Jiao 伍.
            printModel.Tenthousand = string.Concat(arr.Skip(6).Reverse());
        }
    }
}
