/*
 * Customer picker window whose SelectKyViewMode, built from a GuestState, holds the chosen
 * customer and the paged member list. Confirming raises ReturnSelect before closing, so
 * subscribers can read SelectCustomer from the DataContext that is still set. Cancelling clears
 * SelectCustomer and closes without raising the event.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Model.UserService;
using CheckIn.ViewModel;
using Common.CommonView;
using Model.UserModels;
using Common.Event;
using Common.Control;
using Common;

namespace CheckIn.ChildWindow
{
    public partial class SelectKY : RadWindow
    {
        public SelectKY(GuestState guestState)
        {
            InitializeComponent();
            SelectKyViewMode model = new SelectKyViewMode(guestState);
            this.DataContext = model;
        }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            var model = this.DataContext as SelectKyViewMode;
            model.SelectCustomer = null;
            this.Close();
        }

        private void RadButton_Click(object sender, RoutedEventArgs e)
        {   
            OnReturnSelect();
            this.Close();
        }

        public event EventHandler ReturnSelect;
        protected virtual void OnReturnSelect()
        {
            if (ReturnSelect != null)
            {
                ReturnSelect(this, EventArgs.Empty);
            }
        }

        private void DataPager_PageChanged(object sender, PageChangedEventArgs e)
        {
            var model = this.DataContext as SelectKyViewMode;
            // Reloads members for the new page index, using the shared Constants.Pagesize as the
            // page size.
            model.GetMember(e.CurrentPageIndex, Constants.Pagesize);
        }
    }
}
