/*
 * Code-behind for a user control that creates its own view model, binds it as DataContext and
 * routes button, key and pager events into it. The query button toggles an expanded filter state
 * and its label, and page changes go to the view model's page command.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MarketingManagement.View
{
    public partial class PointsExchRoomsEvent : UserControl
    {
        private MarketingManagement.ViewModel.PointsExchRoomsEventVM _pointEventVm;

        public PointsExchRoomsEvent()
        {
            InitializeComponent();
            _pointEventVm = new ViewModel.PointsExchRoomsEventVM();
            this.DataContext = _pointEventVm;
        }
        /// <summary>
        /// Each click flips IsQueryEvent and sets IsRemark to "更多&lt;&lt;" when expanded or
        /// "更多&gt;&gt;" when collapsed. Collapsing also sets BeginTime, EndTime and EventName to
        /// null, so the hidden filter fields are empty. If the field is null, the view model is
        /// first read back from DataContext.
        /// </summary>
        private void BtnHQuery_Click(object sender, RoutedEventArgs e)
        {

            if (_pointEventVm == null)
            {
                _pointEventVm = this.DataContext as MarketingManagement.ViewModel.PointsExchRoomsEventVM;
            }
            if (_pointEventVm != null)
            {
                _pointEventVm.IsQueryEvent = !_pointEventVm.IsQueryEvent;
            }
            if (_pointEventVm != null)
            {
                _pointEventVm.IsRemark = _pointEventVm.IsQueryEvent ? "更多<<" : "更多>>";
            }
            if (_pointEventVm != null && !_pointEventVm.IsQueryEvent)
            {
                _pointEventVm.BeginTime = null;
                _pointEventVm.EndTime = null;
                _pointEventVm.EventName = null;
            }
        }

        /// <summary>
        /// Any key other than Return ends the handler at once.
        /// </summary>
        private void btn_search_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key != System.Windows.Input.Key.Return)
                return;

            if (_pointEventVm == null)
                _pointEventVm = this.DataContext as MarketingManagement.ViewModel.PointsExchRoomsEventVM;
        }

        /// <summary>
        /// Relies on the constructor having set _pointEventVm. The new page index is passed as the
        /// command parameter.
        /// </summary>
        private void dataPager_PageChanged(object sender, Common.Control.PageChangedEventArgs e)
        {
            _pointEventVm.PageChangedCommand.Execute(e.CurrentPageIndex);
        }
    }
}
