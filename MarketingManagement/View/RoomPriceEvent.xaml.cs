/*
 * Code-behind for a room price event control that builds its view model and binds it as
 * DataContext, then forwards button, key and pager events to it. The query button switches the
 * expanded filter state and its label. Collapsing clears the begin time, end time and event name
 * filters.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MarketingManagement.View
{
    public partial class RoomPriceEvent : UserControl
    {
        private MarketingManagement.ViewModel.RoomPriceEventVM _roomPriceEventVm;

        public RoomPriceEvent()
        {
            InitializeComponent();
            _roomPriceEventVm = new ViewModel.RoomPriceEventVM();
            this.DataContext = _roomPriceEventVm;
        }
        /// <summary>
        /// The flip of IsQueryEvent runs first, and IsRemark and the clearing step read the new
        /// value. Each click therefore alternates between the "更多&lt;&lt;" label and the
        /// "更多&gt;&gt;" label with emptied BeginTime, EndTime and EventName.
        /// </summary>
        private void BtnHQuery_Click(object sender, RoutedEventArgs e)
        {

            if (_roomPriceEventVm == null)
            {
                _roomPriceEventVm =  this.DataContext as MarketingManagement.ViewModel.RoomPriceEventVM;
            }
            if (_roomPriceEventVm != null)
            {
                _roomPriceEventVm.IsQueryEvent = !_roomPriceEventVm.IsQueryEvent;
            }
            if (_roomPriceEventVm != null)
            {
                _roomPriceEventVm.IsRemark = _roomPriceEventVm.IsQueryEvent ? "更多<<" : "更多>>";
            }
            if (_roomPriceEventVm != null && !_roomPriceEventVm.IsQueryEvent)
            {
                _roomPriceEventVm.BeginTime = null;
                _roomPriceEventVm.EndTime = null;
                _roomPriceEventVm.EventName = null;
            }
        }

        /// <summary>
        /// Only Return gets past the first check.
        /// </summary>
        private void btn_search_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key != System.Windows.Input.Key.Return)
                return;

            if (_roomPriceEventVm == null)
                _roomPriceEventVm = this.DataContext as MarketingManagement.ViewModel.RoomPriceEventVM;
        }

        /// <summary>
        /// The pager's CurrentPageIndex is handed straight to PageChangedCommand. This depends on
        /// _roomPriceEventVm set in the constructor.
        /// </summary>
        private void dataPager_PageChanged(object sender, Common.Control.PageChangedEventArgs e)
        {
            _roomPriceEventVm.PageChangedCommand.Execute(e.CurrentPageIndex);
        }
    }
}
