/*
 * Shows a window over a caller-supplied collection of THSettlement items, bound through a
 * SelectMaleViewModel. The OK button saves through the view model, raises ReturnSelect and then
 * closes. The cancel button only closes, without raising the event.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using CheckIn.ViewModel;
using System.Collections.ObjectModel;
using Model.HotelService;


namespace CheckIn.ChildWindow
{
    public partial class SelectMale : RadWindow
    {
        public event EventHandler ReturnSelect;

        SelectMaleViewModel _selectMaleViewModel;

        public SelectMale(ObservableCollection<THSettlement> thSettlements)
        {
            InitializeComponent();
            _selectMaleViewModel = new SelectMaleViewModel();
            _selectMaleViewModel.SelectSysTypeObc = thSettlements;
            // Refresh runs after the caller's collection is assigned, so it works on those items;
            // DataContext is set last.
            _selectMaleViewModel.Refresh();
            DataContext = _selectMaleViewModel;
        }


        protected virtual void OnReturnSelect()
        {
            if (ReturnSelect != null)
                ReturnSelect(this, new EventArgs());
        }

        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void RadButton_Click_Ok(object sender, RoutedEventArgs e)
        {
            // Save runs before the event, so ReturnSelect subscribers see the saved state.
            this._selectMaleViewModel.Save();
            OnReturnSelect();
            Close();
        }
    }

}
