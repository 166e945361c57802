/*
 * Each time ItemSource changes, resizes this grid and adds one centred, bordered label built from
 * a marked-up string. A leading "@@" or "@", plus optional trailing "@", "*", "**", "&" or "&&",
 * chooses the grid size, the label size and a leftward margin case. The markers are then stripped
 * and the rest is shown as text. The bare "@" and "@@" values only resize the grid and return
 * before any label is added. Later changes resize the grid again and append further labels.
 */
namespace Common.Control
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    public class GridOperationControl : Grid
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
        /// With an empty-string default, the callback fires only when a different string is
        /// assigned.
        /// </summary>
        public static readonly DependencyProperty ItemSourceProperty =
        DependencyProperty.Register(
            "ItemSource",
            typeof(string),
            typeof(GridOperationControl),
            new PropertyMetadata(string.Empty, new PropertyChangedCallback(OnItemSourceChanged)));

        /// <summary>
        /// The defaults give a 60 by 26 cell: widthSum and height size the grid, while width and
        /// height2 size the label.
        /// </summary>
        static void OnItemSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GridOperationControl grid = d as GridOperationControl;
            if (e.NewValue != null)
            {
                double widthSum = 60;
                double width = widthSum;
                double height = 26;
                double height2 = height;
                bool flag = false;
                bool flag1 = false;
                int leftOrRight = -1;
                string str = e.NewValue.ToString();
                if (e.NewValue.ToString().StartsWith("@@"))
                {
                    // Every "@@" value gets a 130-wide grid. The three listed names and "@@出租率"
                    // double the height to 52. That last value, and any value ending in "@", also
                    // take case 6.
                    if (e.NewValue.ToString() == "@@")
                    {
                        height2 = 0;
                        flag1 = true;
                        height = 0;
                    }
                    else if (e.NewValue.ToString() == "@@门店名称" || e.NewValue.ToString() == "@@总房数" || e.NewValue.ToString() == "@@在住")
                    {
                        height2 = 52;
                        height = 52;
                    }
                    else if (e.NewValue.ToString() == "@@出租率")
                    {
                        height2 = 52;
                        height = 52;
                        leftOrRight = 6;
                    }
                    else if (e.NewValue.ToString().EndsWith("@"))
                    {
                        leftOrRight = 6;
                        // Strips every "@", so the later "@@" replace finds nothing left in this
                        // case.
                        str = str.Replace("@", "");
                    }
                    else
                    {
                        height = 26;
                    }
                    widthSum = 130;
                    width = 130;
                    str = str.Replace("@@", "");
                }
                else if (e.NewValue.ToString().StartsWith("@"))
                {
                    if (e.NewValue.ToString() == "@客源")
                    {
                        width = 300;
                        widthSum = 300;
                    }
                    else if (e.NewValue.ToString() == "@入住方式")
                    {
                        width = 240;
                        widthSum = 240;
                        leftOrRight = 4;
                    }
                    else if (e.NewValue.ToString() == "@")
                    {
                        // The grid stays 60 wide while the label width is zero; the method returns
                        // before adding the label.
                        width = 0;
                        widthSum = 60;
                        flag = true;
                    }
                    else if (e.NewValue.ToString().EndsWith("*"))
                    {
                        leftOrRight = 3;
                        str = str.Replace("*", "");
                    }
                    else if (e.NewValue.ToString().EndsWith("&"))
                    {
                        leftOrRight = 4;
                        str = str.Replace("&", "");
                    }
                    // This check is separate from the chain above, so a double suffix overrides
                    // it. "@X**" first gets case 3 and loses both stars there, then switches to
                    // case 5 here. Likewise "@X&&" goes from case 4 to case 6.
                    if (e.NewValue.ToString().EndsWith("**"))
                    {
                        leftOrRight = 5;
                        str = str.Replace("**", "");
                    }
                    else if (e.NewValue.ToString().EndsWith("&&"))
                    {
                        leftOrRight = 6;
                        str = str.Replace("&&", "");
                    }

                    str = str.Replace("@", "");
                }
                else
                {
                    // Unmarked text selects case 2, which later clears the content and border,
                    // leaving an empty 60 by 26 cell.
                    leftOrRight = 2;
                }

                // The grid's own size is set before the early returns, so even the bare markers
                // resize it.
                grid.Width = widthSum;
                grid.Height = height;
                Label label1 = new Label();
                if (flag)
                {
                    label1.Width = 0;
                    label1.Visibility = Visibility.Collapsed;
                    label1.BorderThickness = new Thickness(0.1, 0.1, 0.1, 0.1);
                    return;
                }
                else if (flag1)
                {
                    label1.Height = 0;
                    label1.Visibility = Visibility.Collapsed;
                    label1.BorderThickness = new Thickness(0.1, 0.1, 0.1, 0.1);
                    return;
                }
                label1.Height = height2;
                label1.Width = width;

                label1.BorderThickness = new Thickness(0.1, 0.1, 0.1, 0.1);
                label1.BorderBrush = new SolidColorBrush(Colors.Red);
                label1.HorizontalContentAlignment = HorizontalAlignment.Center;
                label1.VerticalContentAlignment = VerticalAlignment.Center;
                // Content is set here for every case that gets this far; the switch below clears
                // it only for case 2.
                label1.Content = str;

                
                // Cases 3 to 6 shift the label 240, 480, 660 and 840 units left; cases 2 and the
                // default leave the margin at zero.
                switch (leftOrRight)
                {
                    case 2: label1.Content = null; label1.BorderThickness = new Thickness(0, 0, 0, 0); break;
                    case 3: label1.Margin = new Thickness(-240, 0, 0, 0); break;
                    case 4: label1.Margin = new Thickness(-480, 0, 0, 0); break;
                    case 5: label1.Margin = new Thickness(-660, 0, 0, 0); break;
                    case 6: label1.Margin = new Thickness(-840, 0, 0, 0); break;
                    default: label1.Content = str; break;
                }
                // Each label goes into column 0; this class creates no column definitions.
                label1.SetValue(Grid.ColumnProperty, 0);
                grid.Children.Add(label1);
            }
        }
    }
}
