/*
 * Forward room-state view with two toggle buttons that switch between a room-type grid and a
 * per-room grid, refreshing the matching data in the view model. It reads the view model from
 * DataContext instead of creating one, so each handler retries the cast while the field is still
 * null. Date and room-type list selections trigger the same refreshes, and a generic helper
 * searches the visual tree for a named descendant.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DestineManagement.ViewModel;

namespace DestineManagement.View
{
    public partial class ForWardRoomStateView
    {
        private ForWardRommStateViewModel _vm;
        public ForWardRoomStateView()
        {
            InitializeComponent();
            // If DataContext is not yet a ForWardRommStateViewModel this stays null, and the
            // handlers cast again later.
            _vm = this.DataContext as ForWardRommStateViewModel;
            var t = FindVisualChildByName<ItemsControl>(GridRoomType, "RoomTypeItemsControl");
        }
        /// <summary>
        /// Depth-first search: each child's Name is checked before descending into it, then its
        /// siblings follow. It returns null when no element matches.
        /// </summary>
        public T FindVisualChildByName<T>(DependencyObject parent, string name) where T : DependencyObject
        {
            var childrenCount = VisualTreeHelper.GetChildrenCount(parent);

            for (int i = 0; i < childrenCount; i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                var currentName = child.GetValue(FrameworkElement.NameProperty) as string;

                if (currentName == name)
                {
                    // The first name match ends the search even if it is not a T, in which case
                    // the result is null.
                    return child as T;
                }

                var foundChild = FindVisualChildByName<T>(child, name);

                if (foundChild != null)
                    return foundChild;
            }

            return null;
        }
        private void ToggleButton_OnChecked(object sender, RoutedEventArgs e)
        {
            // The room-type button is checked first. Hidden keeps the other grid's layout space
            // while making it invisible.
            if (rTypeCheckButton.IsChecked == true)
            {
                 if (GridRoomType!=null) GridRoomType.Visibility = Visibility.Visible;
                if (GridRooms != null) GridRooms.Visibility = Visibility.Hidden;
                if (_vm == null)
                    _vm = this.DataContext as ForWardRommStateViewModel;
                if (_vm != null) _vm.Refresh();
            }

            else if (rRoomCheckButton.IsChecked == true)
            {
                if (GridRoomType != null) GridRoomType.Visibility = Visibility.Hidden;
                if (GridRooms != null) GridRooms.Visibility = Visibility.Visible;
                if (_vm == null)
                    _vm = this.DataContext as ForWardRommStateViewModel;
                if (_vm != null) _vm.RefrshRoooms();
            }

        }
        private void RadList_SelectOrderDate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_vm == null)
                _vm = this.DataContext as ForWardRommStateViewModel;
 	        _vm.Refresh();
        }

        private void RadList_RoomOrderDate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_vm == null)
                _vm = this.DataContext as ForWardRommStateViewModel;

            // Rooms reload only when both an order date and a room type are selected.
            if (RoomOrderDate.SelectedItem == null || RoomTypeItem.SelectedItem == null)
                return;
            _vm.RefrshRoooms();
        }

        private void RadList_RoomTypeItem_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_vm == null)
                _vm = this.DataContext as ForWardRommStateViewModel;
            // A room-type change reloads rooms without the both-selected check that the date
            // handler applies.
            _vm.RefrshRoooms();
        }
        

    }
}
