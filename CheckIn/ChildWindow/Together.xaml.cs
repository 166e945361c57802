/*
 * Dialog for editing guests who share a room. It is built from either an array or an
 * ObservableCollection of TUTogether, plus a check-in flag, order number and room number, all
 * handed to a TogetherViewModel that serves as DataContext. The button handlers forward to the
 * view model: add, delete the clicked row, read an ID for the row at rowIndex, cancel, or save.
 * Cancel always closes, while closing after OK depends on Save's result.
 */
using System.Windows;
using System.Windows.Controls;
using Common.Event;
using System.Collections.ObjectModel;
using Model.UserModels;
using Model.UserService;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using CheckIn.ViewModel;

namespace CheckIn.ChildWindow
{
    /// <summary>
    /// 同住客人编辑
    /// </summary>
    public partial class Together
    {
     
        TogetherViewModel _togetherViewModel;
        /// <summary>
        /// Public so it can be set from outside; the read button passes its current value to
        /// ReadID, and it is 0 unless reassigned.
        /// </summary>
        public int rowIndex = 0;
        public Together(TUTogether[] tuTogethers, bool isCheckIn, string orderNo,string roomno)
        {
            InitializeComponent();
            _togetherViewModel = new TogetherViewModel(tuTogethers, isCheckIn, orderNo, roomno);
            this.DataContext = _togetherViewModel;
        }

        public Together(ObservableCollection<TUTogether> tuTogethers,bool isCheckIn,string orderNo,string roomno)
        {
            InitializeComponent();
            _togetherViewModel = new TogetherViewModel(tuTogethers,isCheckIn,orderNo,roomno);
            this.DataContext = _togetherViewModel;
        }

        private void DelButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            var thisButton = sender as RadButton;
            if (thisButton == null) return;
            // The clicked button's DataContext is the entry handed to DeltTogether for removal.
            var dataContext = thisButton.DataContext as TogetherModel;
            _togetherViewModel.DeltTogether(dataContext);
        }

        private void AddButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            _togetherViewModel.AddTogether();
        
        }

        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            _togetherViewModel.Cancel();
            Close();
        }


        private void RadButton_Click_1(object sender, RoutedEventArgs e)
        {
            // A false result from Save keeps the window open so the entries can be corrected.
            if (!_togetherViewModel.Save())
            {
                return;
            }
            Close();
        }

        private void RoomGridView_GotFocus(object sender, RoutedEventArgs e)
        {
            
        }

        private void readBtn_OnClick(object sender, RoutedEventArgs e)
        {
            _togetherViewModel.ReadID(rowIndex);
        }

        private void RoomGridView_BeginningEdit(object sender, GridViewBeginningEditRoutedEventArgs e)
        {
          
        }

        private void RoomGridView_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
        {
            
        }


    }
}
