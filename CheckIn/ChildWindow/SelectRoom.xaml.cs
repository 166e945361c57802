/*
 * Room-selection window built around a SelectRoomViewModel made from the caller's SelectRoomPar
 * and owned by the application's main window. Confirming raises ReturnSelect before closing.
 * Cancelling empties the view model's SelectRoomClientObc and closes without raising the event.
 */
using System;
using System.Windows;
using Model.UserModels;
using Telerik.Windows.Controls;
using CheckIn.ViewModel;

namespace CheckIn.ChildWindow
{
    public partial class SelectRoom
    {
        public event EventHandler ReturnSelect;
        SelectRoomViewModel _selectRoomViewModel;

        public SelectRoom(SelectRoomPar par)
        {
            InitializeComponent();
            _selectRoomViewModel = new SelectRoomViewModel(par);
            DataContext = _selectRoomViewModel;
            this.Owner = Application.Current.MainWindow;
        }

        private void ToggleButton_OnChecked(object sender, RoutedEventArgs e)
        {
            if (CheckButton.IsChecked == true)
            {
                // Returns early while either list element is still null, leaving all four
                // visibilities unchanged.
                if (TypeList == null || QTypeList == null)
                    return;

                TypeList.Visibility = Visibility.Visible;
                QTypeList.Visibility = Visibility.Collapsed;
                TRoomList.Visibility = Visibility.Visible;
                QTRoomList.Visibility = Visibility.Collapsed;
            }
        }



        protected virtual void OnReturnSelect()
        {
            if (ReturnSelect != null)
                ReturnSelect(this, new EventArgs());
        }

        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            // Because of this clear, anything still holding this collection sees no selected rooms
            // after a cancel.
            _selectRoomViewModel.SelectRoomClientObc.Clear();
            Close();
        }

        private void RadButton_Click_Ok(object sender, RoutedEventArgs e)
        {
            // The event fires before Close, while the view model still holds the selection.
            OnReturnSelect();
            Close();
        }


        private void TypeList_SelectionChanged(object sender, SelectionChangeEventArgs e)
        {

        }
    }
}
