/*
 * Each time ItemSource changes, appends one grid column and usually one bordered label, both built
 * from a marked-up string. The leading "@" markers set the column width, the label width and a
 * left-margin case. The markers are then stripped. The remaining text either matches one of five
 * fixed words or becomes the label's content. Nothing added by earlier changes is removed.
 */
namespace Common.Control
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    public class GridControlNew : Grid
    {
        public string ItemSource
        {
            get { return (string)GetValue(ItemSourceProperty); }
            set
            {
                this.SetValue(ItemSourceProperty, value);
            }
        }

        /// <summary>
        /// The default is an empty string, so the callback runs only when the new value differs
        /// from the current one; assigning the same string again adds nothing.
        /// </summary>
        public static readonly DependencyProperty ItemSourceProperty =
        DependencyProperty.Register(
            "ItemSource",
            typeof(string),
            typeof(GridControlNew),
            new PropertyMetadata(string.Empty, new PropertyChangedCallback(OnItemSourceChanged)));

        /// <summary>
        /// width sizes the new column, width2 the label and leftOrRight picks the margin case
        /// below; flag marks the bare "@@" value, whose label is never added to the grid.
        /// </summary>
        private static void OnItemSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GridControlNew grid = d as GridControlNew;
            if (e.NewValue != null)
            {
                double width = 45;
                double width2 = width;
                bool flag = false;
                int leftOrRight = -1;
                string str = e.NewValue.ToString();
                // Example: "@@A" gives an 80 column, an 80 label and case 2; the bare "@@" keeps
                // the 80 column but gives a zero label width.
                if (e.NewValue.ToString().StartsWith("@@"))
                {
                    if (e.NewValue.ToString() == "@@")
                    {
                        width2 = 0;
                        flag = true;
                    }
                    else
                    {
                        leftOrRight = 2;
                        width2 = 80;
                    }
                    width = 80;
                    // Removes every "@", not only the prefix, so an "@" inside the text also
                    // disappears.
                    str = str.Replace("@", "");
                }
                else if (e.NewValue.ToString().StartsWith("@"))
                {
                    // The four listed names get a 180 column and label; any other single-"@" value
                    // gets 100 and case 1.
                    if (e.NewValue.ToString() == "@日期" || e.NewValue.ToString() == "@星期" || e.NewValue.ToString() == "@可售间数" || e.NewValue.ToString() == "@预订间数")
                    {
                        width2 = 180;
                        width = 180;
                    }
                    else
                    {
                        width2 = 100;
                        width = 100;
                        leftOrRight = 1;
                    }

                    str = str.Replace("@", "");
                }
                else
                {
                    // Unmarked text keeps the 45 default for column and label and takes case 3.
                    leftOrRight = 3;
                }
                ColumnDefinition column = new ColumnDefinition();
                column.Width = new GridLength(width);
                grid.ColumnDefinitions.Add(column);//添加列，只需实例化ColumnDefinition类，再赋值相应属性即可。
                Label label1 = new Label();
                if (!flag)
                {
                    label1.Width = width2;
                    label1.BorderThickness = new Thickness(0.1, 0.1, 0.1, 0.1);
                    label1.BorderBrush = new SolidColorBrush(Colors.Red);
                    label1.HorizontalContentAlignment = HorizontalAlignment.Center;
                    // None of the five fixed words becomes label text; three of them set a
                    // background colour instead.
                    switch (str)
                    {
                        case "预订未排房": break;
                        case "空": break;
                        case "在住": label1.Background = new SolidColorBrush(Colors.Blue); break;
                        case "维修": label1.Background = new SolidColorBrush(Colors.Gray); break;
                        case "预订且排房": label1.Background = new SolidColorBrush(Colors.Green); break;
                        default:
                            if (str.Contains("KSS"))
                            {
                                // Contains matches "KSS" anywhere, but the first three characters
                                // are what gets dropped; e.g. "KSS101" shows "101" on grey.
                                label1.Content = str.Substring(3, str.Length - 3); label1.Background = new SolidColorBrush(Colors.Gray);
                            }
                            else
                            {
                                label1.Content = str;
                            }
                            break;
                    }
                    // Cases 2 and 3 pull the label 160 units left; case 1 and the default leave it
                    // in place.
                    switch (leftOrRight)
                    {

                        case 1: label1.Margin = new Thickness(0, 0, 0, 0); break;
                        case 2: label1.Margin = new Thickness(-160, 0, 0, 0); break;
                        case 3: label1.Margin = new Thickness(-160, 0, 0, 0); break;
                        default: break;
                    }

                    // Every label goes into column 0, however many columns earlier changes have
                    // added.
                    label1.SetValue(Grid.ColumnProperty, 0);
                    grid.Children.Add(label1);
                }
                else
                {
                    label1.Width = 0;
                    label1.Visibility = Visibility.Collapsed;
                    label1.BorderThickness = new Thickness(0, 0.1, 0.1, 0.1);

                }
            }

        }
    }

}
