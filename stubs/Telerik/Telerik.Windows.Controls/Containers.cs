// Stand-in for Telerik UI for WPF (not served), written from the project's callers: busy indicator, expander,
// tile view and tree-view item as their WPF counterparts.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Threading;

namespace Telerik.Windows.Controls
{
    // 忙碌提示：IsBusy 为真且过了 DisplayAfter 后，在内容上盖一层进度条和 BusyContent
    public class RadBusyIndicator : ContentControl
    {
        public static readonly DependencyProperty IsBusyProperty = DependencyProperty.Register("IsBusy", typeof(bool), typeof(RadBusyIndicator),
            new PropertyMetadata(false, (d, e) => ((RadBusyIndicator)d).OnIsBusyChanged()));
        public static readonly DependencyProperty BusyContentProperty = DependencyProperty.Register("BusyContent", typeof(object), typeof(RadBusyIndicator));
        public static readonly DependencyProperty DisplayAfterProperty = DependencyProperty.Register("DisplayAfter", typeof(TimeSpan), typeof(RadBusyIndicator),
            new PropertyMetadata(TimeSpan.Zero));
        private static readonly DependencyProperty OverlayVisibilityProperty = DependencyProperty.Register("OverlayVisibility", typeof(Visibility), typeof(RadBusyIndicator),
            new PropertyMetadata(Visibility.Collapsed));

        private DispatcherTimer timer;

        public RadBusyIndicator()
        {
            var root = new FrameworkElementFactory(typeof(Grid));
            root.AppendChild(new FrameworkElementFactory(typeof(ContentPresenter)));
            var overlay = new FrameworkElementFactory(typeof(Border));
            overlay.SetValue(Border.BackgroundProperty, new SolidColorBrush(Color.FromArgb(0x80, 0xFF, 0xFF, 0xFF)));
            overlay.SetBinding(VisibilityProperty, new Binding("OverlayVisibility") { RelativeSource = RelativeSource.TemplatedParent });
            var stack = new FrameworkElementFactory(typeof(StackPanel));
            stack.SetValue(HorizontalAlignmentProperty, HorizontalAlignment.Center);
            stack.SetValue(VerticalAlignmentProperty, VerticalAlignment.Center);
            var bar = new FrameworkElementFactory(typeof(ProgressBar));
            // The bar is always indeterminate in this stub, and there is no property to change
            // that. Telerik's busy indicator can also show a given progress through its
            // IsIndeterminate and ProgressValue properties.
            bar.SetValue(ProgressBar.IsIndeterminateProperty, true);
            bar.SetValue(WidthProperty, 120.0);
            bar.SetValue(HeightProperty, 12.0);
            stack.AppendChild(bar);
            var busyContent = new FrameworkElementFactory(typeof(ContentPresenter));
            busyContent.SetValue(ContentPresenter.ContentProperty, new TemplateBindingExtension(BusyContentProperty));
            stack.AppendChild(busyContent);
            overlay.AppendChild(stack);
            root.AppendChild(overlay);
            Template = new ControlTemplate(typeof(RadBusyIndicator)) { VisualTree = root };
        }

        public bool IsBusy
        {
            get { return (bool)GetValue(IsBusyProperty); }
            set { SetValue(IsBusyProperty, value); }
        }

        public object BusyContent
        {
            get { return GetValue(BusyContentProperty); }
            set { SetValue(BusyContentProperty, value); }
        }

        public TimeSpan DisplayAfter
        {
            get { return (TimeSpan)GetValue(DisplayAfterProperty); }
            set { SetValue(DisplayAfterProperty, value); }
        }

        private void OnIsBusyChanged()
        {
            if (timer != null)
            {
                timer.Stop();
                timer = null;
            }
            if (!IsBusy)
            {
                SetValue(OverlayVisibilityProperty, Visibility.Collapsed);
            }
            else if (DisplayAfter <= TimeSpan.Zero)
            {
                SetValue(OverlayVisibilityProperty, Visibility.Visible);
            }
            else
            {
                timer = new DispatcherTimer { Interval = DisplayAfter };
                timer.Tick += (s, e) =>
                {
                    ((DispatcherTimer)s).Stop();
                    SetValue(OverlayVisibilityProperty, IsBusy ? Visibility.Visible : Visibility.Collapsed);
                };
                timer.Start();
            }
        }
    }

    // 折叠面板：Collapsed 以 RadRoutedEventArgs 触发
    public class RadExpander : Expander
    {
        public static new readonly RoutedEvent CollapsedEvent = EventManager.RegisterRoutedEvent("Collapsed",
            RoutingStrategy.Bubble, typeof(EventHandler<RadRoutedEventArgs>), typeof(RadExpander));

        public new event EventHandler<RadRoutedEventArgs> Collapsed
        {
            add { AddHandler(CollapsedEvent, value); }
            remove { RemoveHandler(CollapsedEvent, value); }
        }

        protected override void OnCollapsed()
        {
            base.OnCollapsed();
            RaiseEvent(new RadRoutedEventArgs(CollapsedEvent, this));
        }
    }

    // 磁贴视图：按 ColumnsCount 列排布 RadTileViewItem，标题用 ItemTemplate，内容用 ContentTemplate
    public class RadTileView : ItemsControl
    {
        public static readonly DependencyProperty ColumnsCountProperty = DependencyProperty.Register("ColumnsCount", typeof(int), typeof(RadTileView), new PropertyMetadata(0));
        public static readonly DependencyProperty ContentTemplateProperty = DependencyProperty.Register("ContentTemplate", typeof(DataTemplate), typeof(RadTileView));
        public static readonly DependencyProperty ItemWidthProperty = DependencyProperty.Register("ItemWidth", typeof(double), typeof(RadTileView), new PropertyMetadata(double.NaN));
        public static readonly DependencyProperty ItemHeightProperty = DependencyProperty.Register("ItemHeight", typeof(double), typeof(RadTileView), new PropertyMetadata(double.NaN));
        /// <summary>
        /// MinimizedItemWidth and MinimizedItemHeight are only stored in this stub, because no tile
        /// is ever maximized or minimized here. In Telerik's tile view, maximizing one tile shrinks
        /// the others to these sizes.
        /// </summary>
        public static readonly DependencyProperty MinimizedItemWidthProperty = DependencyProperty.Register("MinimizedItemWidth", typeof(double), typeof(RadTileView), new PropertyMetadata(double.NaN));
        public static readonly DependencyProperty MinimizedItemHeightProperty = DependencyProperty.Register("MinimizedItemHeight", typeof(double), typeof(RadTileView), new PropertyMetadata(double.NaN));
        public static readonly DependencyProperty UndockedContainerHeaderStyleProperty = DependencyProperty.Register("UndockedContainerHeaderStyle", typeof(Style), typeof(RadTileView));
        public static readonly DependencyProperty UndockedContainerHeaderTemplateProperty = DependencyProperty.Register("UndockedContainerHeaderTemplate", typeof(DataTemplate), typeof(RadTileView));
        public static readonly DependencyProperty GroupHeaderTemplateProperty = DependencyProperty.Register("GroupHeaderTemplate", typeof(DataTemplate), typeof(RadTileView));

        public RadTileView()
        {
            var grid = new FrameworkElementFactory(typeof(UniformGrid));
            grid.SetBinding(UniformGrid.ColumnsProperty, new Binding("ColumnsCount") { RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(RadTileView), 1) });
            ItemsPanel = new ItemsPanelTemplate(grid);
        }

        public int ColumnsCount
        {
            get { return (int)GetValue(ColumnsCountProperty); }
            set { SetValue(ColumnsCountProperty, value); }
        }

        public DataTemplate ContentTemplate
        {
            get { return (DataTemplate)GetValue(ContentTemplateProperty); }
            set { SetValue(ContentTemplateProperty, value); }
        }

        public double ItemWidth
        {
            get { return (double)GetValue(ItemWidthProperty); }
            set { SetValue(ItemWidthProperty, value); }
        }

        public double ItemHeight
        {
            get { return (double)GetValue(ItemHeightProperty); }
            set { SetValue(ItemHeightProperty, value); }
        }

        public double MinimizedItemWidth
        {
            get { return (double)GetValue(MinimizedItemWidthProperty); }
            set { SetValue(MinimizedItemWidthProperty, value); }
        }

        public double MinimizedItemHeight
        {
            get { return (double)GetValue(MinimizedItemHeightProperty); }
            set { SetValue(MinimizedItemHeightProperty, value); }
        }

        public Style UndockedContainerHeaderStyle
        {
            get { return (Style)GetValue(UndockedContainerHeaderStyleProperty); }
            set { SetValue(UndockedContainerHeaderStyleProperty, value); }
        }

        public DataTemplate UndockedContainerHeaderTemplate
        {
            get { return (DataTemplate)GetValue(UndockedContainerHeaderTemplateProperty); }
            set { SetValue(UndockedContainerHeaderTemplateProperty, value); }
        }

        public DataTemplate GroupHeaderTemplate
        {
            get { return (DataTemplate)GetValue(GroupHeaderTemplateProperty); }
            set { SetValue(GroupHeaderTemplateProperty, value); }
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is RadTileViewItem;
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new RadTileViewItem();
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            var tile = element as RadTileViewItem;
            if (tile != null && tile != item)
            {
                tile.Content = item;
                tile.ContentTemplate = ContentTemplate;
                if (!double.IsNaN(ItemWidth))
                {
                    tile.Width = ItemWidth;
                }
                if (!double.IsNaN(ItemHeight))
                {
                    tile.Height = ItemHeight;
                }
            }
        }
    }

    public class RadTileViewItem : HeaderedContentControl
    {
        /// <summary>
        /// Setting RestoredWidth or RestoredHeight sets the tile's Width or Height at once, because
        /// tiles in this stub stay in one state. Telerik's tiles also have maximized and minimized
        /// states that use other sizes.
        /// </summary>
        public static readonly DependencyProperty RestoredWidthProperty = DependencyProperty.Register("RestoredWidth", typeof(double), typeof(RadTileViewItem),
            new FrameworkPropertyMetadata(double.NaN, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((FrameworkElement)d).Width = (double)e.NewValue));
        public static readonly DependencyProperty RestoredHeightProperty = DependencyProperty.Register("RestoredHeight", typeof(double), typeof(RadTileViewItem),
            new FrameworkPropertyMetadata(double.NaN, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((FrameworkElement)d).Height = (double)e.NewValue));
        public static readonly DependencyProperty WindowHeaderStyleProperty = DependencyProperty.Register("WindowHeaderStyle", typeof(Style), typeof(RadTileViewItem));
        public static readonly DependencyProperty WindowHeaderTemplateProperty = DependencyProperty.Register("WindowHeaderTemplate", typeof(DataTemplate), typeof(RadTileViewItem));

        public double RestoredWidth
        {
            get { return (double)GetValue(RestoredWidthProperty); }
            set { SetValue(RestoredWidthProperty, value); }
        }

        public double RestoredHeight
        {
            get { return (double)GetValue(RestoredHeightProperty); }
            set { SetValue(RestoredHeightProperty, value); }
        }

        public Style WindowHeaderStyle
        {
            get { return (Style)GetValue(WindowHeaderStyleProperty); }
            set { SetValue(WindowHeaderStyleProperty, value); }
        }

        public DataTemplate WindowHeaderTemplate
        {
            get { return (DataTemplate)GetValue(WindowHeaderTemplateProperty); }
            set { SetValue(WindowHeaderTemplateProperty, value); }
        }
    }

    /// <summary>
    /// Adds nothing to WPF's TreeViewItem, so Telerik's own tree-item members, such as CheckState
    /// and IsLoadOnDemandEnabled, do not exist here.
    /// </summary>
    public class RadTreeViewItem : TreeViewItem
    {
    }
}
