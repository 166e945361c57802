/*
 * Changes the charge standard of a room state. The constructor fills the name, price and type
 * radio button from the current model. It then hands the same model to a view model, which is
 * initialized before it becomes the DataContext. OK closes the dialog only if the view model's
 * save succeeds.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Telerik.Windows.Controls;
using RoomManager.ViewModel;
using Model;

namespace RoomManager.ChildWindow
{
    public partial class ChangedStandardView : RadWindow
    {
        private ChangedStandardViewModel _changedStandardVm;
        public ChangedStandardView(RoomMaxStateModel maxmodel)
        {
            InitializeComponent();

            this.StandardName.Text = maxmodel._standard_name;
            this.PriceTb.Text = maxmodel._price.ToString();
            // Type codes 1, 2 and 4 select the standard, hour and free buttons. Any other code,
            // null included, falls through to the special button.
            if (maxmodel._standard_type == "1")
            {
                this.StandardRb.IsChecked = true;
            }
            else if (maxmodel._standard_type == "2")
            {
                this.HourRb.IsChecked = true;
            }
            else if (maxmodel._standard_type == "4")
            {
                this.FreeRb.IsChecked = true;
            }
            else
            {
                this.SpecialRb.IsChecked = true;
            }
            this._changedStandardVm = new ChangedStandardViewModel(maxmodel);
            this._changedStandardVm.Init();
            this.DataContext = this._changedStandardVm;
        }

        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void RadButton_Click_Ok(object sender, RoutedEventArgs e)
        {
            // On a failed save the dialog stays open so the entered values can be corrected.
            if (this._changedStandardVm.Save())
            {
                this.Close();
            }
            else
            {
                return;
            }
        }
    }
}
