// Stand-in for Telerik UI for WPF (not served), written from the project's callers: the docking layout as a DockPanel
// (DocumentHost fills the middle, each RadSplitContainer docks at its InitialPosition), pane groups as tab controls.
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Telerik.Windows.Controls.Docking;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Panes here stay where they were docked. Nothing lets the user drag, float, pin or auto-hide
    /// them, which Telerik's RadDocking supports.
    /// </summary>
    [ContentProperty("Items")]
    public class RadDocking : ContentControl
    {
        public static readonly DependencyProperty DocumentHostProperty = DependencyProperty.Register("DocumentHost", typeof(object), typeof(RadDocking),
            new PropertyMetadata(null, (d, e) => ((RadDocking)d).OnDocumentHostChanged(e.OldValue as UIElement, e.NewValue as UIElement)));

        private readonly DockPanel panel = new DockPanel();
        private readonly ObservableCollection<UIElement> items = new ObservableCollection<UIElement>();

        public RadDocking()
        {
            Content = panel;
            items.CollectionChanged += (s, e) =>
            {
                if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    foreach (UIElement item in e.NewItems)
                    {
                        var host = DocumentHost as UIElement;
                        panel.Children.Insert(host == null ? panel.Children.Count : panel.Children.IndexOf(host), item);
                    }
                }
                if (e.OldItems != null)
                {
                    foreach (UIElement item in e.OldItems)
                    {
                        panel.Children.Remove(item);
                    }
                }
            };
        }

        public object DocumentHost
        {
            get { return GetValue(DocumentHostProperty); }
            set { SetValue(DocumentHostProperty, value); }
        }

        public ObservableCollection<UIElement> Items
        {
            get { return items; }
        }

        private void OnDocumentHostChanged(UIElement oldHost, UIElement newHost)
        {
            if (oldHost != null)
            {
                panel.Children.Remove(oldHost);
            }
            if (newHost != null)
            {
                panel.Children.Add(newHost);
            }
        }
    }

    public class RadSplitContainer : ItemsControl
    {
        public static readonly DependencyProperty InitialPositionProperty = DependencyProperty.Register("InitialPosition", typeof(DockState), typeof(RadSplitContainer),
            new PropertyMetadata(DockState.DockedLeft, (d, e) => DockPanel.SetDock((UIElement)d, ToDock((DockState)e.NewValue))));

        public DockState InitialPosition
        {
            get { return (DockState)GetValue(InitialPositionProperty); }
            set { SetValue(InitialPositionProperty, value); }
        }

        private static Dock ToDock(DockState state)
        {
            switch (state)
            {
                case DockState.DockedRight:
                    return Dock.Right;
                case DockState.DockedTop:
                    return Dock.Top;
                case DockState.DockedBottom:
                    return Dock.Bottom;
                default:
                    return Dock.Left;
            }
        }
    }

    public class RadPaneGroup : RadTabControl
    {
        public static readonly DependencyProperty AllowMinimizeProperty = DependencyProperty.Register("AllowMinimize", typeof(bool), typeof(RadPaneGroup), new PropertyMetadata(true));

        public bool AllowMinimize
        {
            get { return (bool)GetValue(AllowMinimizeProperty); }
            set { SetValue(AllowMinimizeProperty, value); }
        }
    }

    public class RadPane : RadTabItem
    {
        /// <summary>
        /// CanUserClose is only stored here, so panes show no close button. Telerik's RadPane shows
        /// one while this is true.
        /// </summary>
        public static readonly DependencyProperty CanUserCloseProperty = DependencyProperty.Register("CanUserClose", typeof(bool), typeof(RadPane), new PropertyMetadata(true));

        public bool CanUserClose
        {
            get { return (bool)GetValue(CanUserCloseProperty); }
            set { SetValue(CanUserCloseProperty, value); }
        }
    }
}

namespace Telerik.Windows.Controls.Docking
{
    public enum DockState
    {
        DockedLeft,
        DockedRight,
        DockedTop,
        DockedBottom
    }
}
