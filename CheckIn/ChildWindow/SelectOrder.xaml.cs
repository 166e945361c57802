/*
 * Order picker window bound to a new SelectOrderModel. The confirm button raises ReturnSelect and
 * then closes, while the other button only closes, so subscribers hear only about confirmed
 * choices.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using CheckIn.ViewModel;

namespace CheckIn.ChildWindow
{
    public partial class SelectOrder : RadWindow
    {
        public SelectOrder()
        {
            InitializeComponent();
            SelectOrderModel model = new SelectOrderModel();
            this.DataContext = model;
        }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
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
            // Raised with this window as sender, so handlers can reach its DataContext.
            if (ReturnSelect != null)
            {
                ReturnSelect(this, EventArgs.Empty);
            }
        }
    }
}
