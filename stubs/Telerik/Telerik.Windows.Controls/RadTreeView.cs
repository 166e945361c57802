// Stand-in for Telerik UI for WPF (not served), written from the project's callers: the tree view as the WPF TreeView,
// raising SelectionChanged (SelectionChangedEventArgs) when its selected item changes, as RoomManager's RoomAndLockView handles it.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Telerik.Windows.Controls
{
    public class RadTreeView : TreeView
    {
        public event SelectionChangedEventHandler SelectionChanged;

        protected override void OnSelectedItemChanged(RoutedPropertyChangedEventArgs<object> e)
        {
            base.OnSelectedItemChanged(e);
            SelectionChangedEventHandler handler = SelectionChanged;
            if (handler != null)
            {
                List<object> removed = new List<object>();
                List<object> added = new List<object>();
                if (e.OldValue != null) removed.Add(e.OldValue);
                if (e.NewValue != null) added.Add(e.NewValue);
                handler(this, new SelectionChangedEventArgs(Selector.SelectionChangedEvent, removed, added));
            }
        }
    }
}
