/*
 * List of repair records with a collapsible panel of extra filters and a pager, bound to a
 * RepairRecordViewModel created in the constructor. Hiding the panel clears its date range and
 * room number filters on the view model. Page changes are passed on to PageChangedCommand as the
 * new page index.
 */
using System;
using Telerik.Windows.Controls;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using RoomManager.ViewModel;
using RoomManager.Bussiness;


namespace RoomManager.View
{
    /// <summary>
    /// RepairRecordView.xaml 的交互逻辑
    /// </summary>
    public partial class RepairRecordView : UserControl
    {
        RepairRecordViewModel _vm;
        public RepairRecordView()
        {
            InitializeComponent();
            _vm = new RepairRecordViewModel();
            this.DataContext = _vm;
        }

        private void moreBtn_Click(object sender, RoutedEventArgs e)
        {
            if (this.moreContent.Visibility.Equals(Visibility.Collapsed))
            {
                this.moreContent.Visibility = Visibility.Visible;
            }
            else if (this.moreContent.Visibility.Equals(Visibility.Visible))
            {
                // Opening the panel leaves the filter values alone; only collapsing resets them.
                this.moreContent.Visibility = Visibility.Collapsed;
                if (_vm == null)
                {
                    _vm = this.DataContext as RepairRecordViewModel;
                }
                _vm.BeginDate = null;
                _vm.EndDate = null;
                _vm.RoomNoContion = null;
                
            }
        }

        private void dataPager_PageChanged(object sender, Common.Control.PageChangedEventArgs e)
        {
            _vm.PageChangedCommand.Execute(e.CurrentPageIndex);
        }

    }
}
