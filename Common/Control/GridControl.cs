/*
 * An attached string property on a Grid builds bordered, centred label columns from its value.
 * When the value changes, the callback splits it on '|': two or more parts give two 50-wide
 * columns labelled with the first two parts, and a single part gives one 100-wide column. A null
 * value gives one empty label. Nothing is cleared first, so each change adds more columns and
 * labels to those already present.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
namespace Common.Control
{
    public class GridControl : System.Windows.Controls.Grid
    {
        /// <summary>
        /// Starts as string.Empty, and only changes away from that value run OnItemSourceChanged.
        /// </summary>
        public static readonly DependencyProperty ItemSourceProperty = DependencyProperty.RegisterAttached("ItemSource", typeof(string), typeof(GridControl), new PropertyMetadata(string.Empty, OnItemSourceChanged));

        public static string GetItemSource(DependencyObject obj)
        {
            return (string)obj.GetValue(ItemSourceProperty);
        }

        /// <summary>
        /// Takes an int and stores its string form, which holds no '|' and so always takes the
        /// single-column path.
        /// </summary>
        public static void SetItemSource(DependencyObject obj, int value)
        {
            obj.SetValue(ItemSourceProperty, value.ToString());
        }

        private static void OnItemSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GridControl gd = d as GridControl;
            if (e.NewValue != null)
            {
                string[] arrString = e.NewValue.ToString().Split('|');
                // Example: "A|B|C" gives labels "A" and "B"; "C" is not shown.
                if (arrString.Length > 1)
                {
                    ColumnDefinition dColumn0 = new ColumnDefinition();
                    dColumn0.Name = "Column1";
                    dColumn0.Width = new GridLength(50);
                    ColumnDefinition dColumn1 = new ColumnDefinition();
                    gd.ColumnDefinitions.Add(dColumn0);
                    gd.ColumnDefinitions.Add(dColumn1);
                    dColumn1.Width = new GridLength(50);
                    Label lbl = new Label();
                    lbl.Content = arrString[0];
                    lbl.BorderThickness = new Thickness(1, 1, 1, 1);
                    lbl.BorderBrush = new SolidColorBrush(System.Windows.Media.Colors.Gray);
                    lbl.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                    lbl.SetValue(Grid.ColumnProperty, 0);
                    gd.Children.Add(lbl);

                    Label lbl1 = new Label();
                    lbl1.Content = arrString[1];
                    // The left border is 0 so the edge shared with the first label is not drawn
                    // twice.
                    lbl1.BorderThickness = new Thickness(0, 1, 1, 1);
                    lbl1.BorderBrush = new SolidColorBrush(System.Windows.Media.Colors.Gray);
                    lbl1.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                    lbl1.SetValue(Grid.ColumnProperty, 1);
                    gd.Children.Add(lbl1);
                }
                else
                {
                    // No separator: the whole value fills one 100-wide label.
                    ColumnDefinition dColumn0 = new ColumnDefinition();
                    dColumn0.Name = "Column1";
                    dColumn0.Width = new GridLength(100);
                    gd.ColumnDefinitions.Add(dColumn0);
                    Label lbl = new Label();
                    lbl.Width = 100;
                    lbl.Content = arrString[0];
                    lbl.BorderThickness = new Thickness(1, 1, 1, 1);
                    lbl.BorderBrush = new SolidColorBrush(System.Windows.Media.Colors.Gray);
                    lbl.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                    lbl.SetValue(Grid.ColumnProperty, 0);
                    gd.Children.Add(lbl);
                }
            }
            else
            {
                // Null value: the same one-column layout with empty content.
                ColumnDefinition dColumn0 = new ColumnDefinition();
                dColumn0.Name = "Column1";
                dColumn0.Width = new GridLength(100);
                gd.ColumnDefinitions.Add(dColumn0);
                Label lbl = new Label();
                lbl.Width = 100;
                lbl.Content = string.Empty;
                lbl.BorderThickness = new Thickness(1, 1, 1, 1);
                lbl.BorderBrush = new SolidColorBrush(System.Windows.Media.Colors.Gray);
                lbl.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                lbl.SetValue(Grid.ColumnProperty, 0);
                gd.Children.Add(lbl);
            }
        }

        public GridControl()
        {
        }
    }
}
