/*
 * Code-behind for the reservation order screen: it creates its own DestineOrderManagementVM, sets
 * it as DataContext and passes UI events on to it. Those events are the advanced-query toggle,
 * pager changes, Enter-key search, tab switches that load details for the selected grid row, and
 * row-detail expansion. Each handler first recasts DataContext if the field is null, and skips its
 * work when that cast also yields null.
 */
using Common.Control;
using Common.Event;
using DestineManagement.ViewModel;
using Model.UserModels;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace DestineManagement.View
{
	public partial class DestineOrderManagementView
	{
		private DestineOrderManagementVM _VM;

		public DestineOrderManagementView()
		{
			InitializeComponent();

			_VM = new DestineOrderManagementVM();
            DataContext = _VM;
		}

		/// <summary>
		/// Flips the expanded-query state and its button label. When the panel collapses (IsDestine
		/// becomes false), the extra filters are set to null, so a collapsed panel leaves no hidden
		/// criteria set.
		/// </summary>
		private void BtnHQuery_Click(object sender, System.Windows.RoutedEventArgs e)
		{
            if (_VM == null)
                _VM = this.DataContext as DestineOrderManagementVM;
            if (_VM != null) _VM.IsDestine = !_VM.IsDestine;
		    if (_VM != null) _VM.IsRemark = _VM.IsDestine ? "更多<<" : "更多>>";
		    if (_VM != null && !_VM.IsDestine)
		    {
		        _VM.InBeginTime = null;
		        _VM.InEndTime = null;
		        _VM.DestinePerson = null;//预订人
		        _VM.Mobile = null;
                _VM.GropName = null;
                _VM.BatchNum = null;//批次号
		    }
		}
        private void dataPager1_PageChanged(object sender, PageChangedEventArgs e)
        {
            if (_VM == null)
                _VM = DataContext as DestineOrderManagementVM;
            // Re-runs the order query with the current intime, check-state and destine-type
            // selections, the pager's new index and the shared page size from Common.Constants.
            if (_VM != null) _VM.SelectReseveOrderList(_VM.SelectedReserveIntime, _VM.SelectedCheckState, _VM.SelectedDestineType, true, e.CurrentPageIndex, Common.Constants.Pagesize);

        }

		private void btn_search_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
		{
			// Only Enter starts a search, and any other key returns at once.
			if (e.Key != System.Windows.Input.Key.Enter)
				return;
			if (_VM == null)
				_VM = this.DataContext as DestineOrderManagementVM;
			if (_VM != null) _VM.SearchRerserve();
		}

		private void AupdateReserve()
		{
		}
		private void RadTabControl1_OnSelectionChanged(object sender, RadSelectionChangedEventArgs e)
		{
            if (_VM == null)
                _VM = this.DataContext as DestineOrderManagementVM;
		    var radTabControl = sender as RadTabControl;
		    // Nothing happens if the sender is not a RadTabControl or no tab is selected (index
		    // -1).
		    if (radTabControl == null) return;
	        var selectedIndex = radTabControl.SelectedIndex;
            if (selectedIndex == -1)
                return;
            // Details come from the grid's selected row. With a row, QueryInfo gets the tab index.
            // Without one, only tab 1 shows the no-selection message, and other tabs do nothing.
            var selectedItem = RadGvOrder.SelectedItem as DestineManagementBusModel;
            if (_VM != null && selectedItem != null)
            {
                _VM.QueryInfo(selectedIndex, selectedItem);
            }
            else if (selectedIndex == 1 && selectedItem == null)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "无选中记录！" });
            }

        }

        private void RadGvOrder_RowDetailsVisibilityChanging(object sender, RowDetailsVisibilityChangingEventArgs e)
        {
            if (e.Row != null)
            {
                // Expanding or collapsing a row's details also selects that row, so
                // RadGvOrder.SelectedItem, which the tab handler reads, matches the row whose
                // details are shown.
                e.Row.IsSelected = true;
            }
           
        }

      

       
    }
}
