/*
 * Dialog for editing a list of TUGuest entries through a TogetherNewViewModel, with add, delete
 * and ID-read handlers forwarded to the view model. Instead of calling a save method, it records
 * the outcome in the view model's iscancel flag. Cancel sets the flag to true, and OK sets it to
 * false only after every entry passes the checks.
 */
using System.Windows;
using System.Windows.Controls;
using Common.Event;
using Model.UserModels;
using Model.UserService;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using CheckIn.ViewModel;

namespace CheckIn.ChildWindow
{
    public partial class TogetherNew
    {
   
        TogetherNewViewModel _togetherViewModel;
        /// <summary>
        /// The read button passes this value unchanged to ReadID; it stays 0 unless assigned from
        /// outside.
        /// </summary>
        public int rowIndex = 0;

        public TogetherNew(TUGuest[] tuTogethers)
        {
            InitializeComponent();
            _togetherViewModel = new TogetherNewViewModel(tuTogethers);
            this.DataContext = _togetherViewModel;
        }

        private void DelButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            var thisButton = sender as RadButton;
            if (thisButton == null) return;
            var dataContext = thisButton.DataContext as TogetherModel;
            _togetherViewModel.DeltTogether(dataContext);
        }

        private void AddButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            _togetherViewModel.AddTogether();
        }

        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            _togetherViewModel.iscancel = true;
            Close();
        }

        private void RadButton_Click_1(object sender, RoutedEventArgs e)
        {
            foreach (var source in _togetherViewModel.TogetherObc)
            {
                // Each entry's certificate type is copied from its CertModel into its TuGuest
                // before that entry is checked, so entries ahead of a failing one already carry
                // the copied value.
                source.TuGuest._cert_type = source.CertModel.CertType;

                // The first entry with an empty name or certificate number shows a message and
                // returns, leaving the window open and iscancel unchanged. An empty TogetherObc
                // skips the loop and closes with iscancel false.
                if (string.IsNullOrEmpty(source.TuGuest._name))
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "姓名不能为空" });
                    return;
                }

                if (string.IsNullOrEmpty(source.TuGuest._cert_no))
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "身份证号不能为空" });
                    return;
                }
            }

            _togetherViewModel.iscancel = false;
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

        private void RadWindow_Closed(object sender, WindowClosedEventArgs e)
        {
        }
    }
}
