/*
 * Code-behind for the breakfast management view. It creates a BreakfastManagementVM as its
 * DataContext and forwards pager and button events to it. A page change re-runs the view model's
 * search for the new page, using the shared page size and the current search type. The query
 * button toggles the extended filter state and clears the date and room filters when that state is
 * turned off.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Model;
using CheckIn.ViewModel;
using Common.ShowWindow;
using Model.UserModels;
using Telerik.Windows.Controls;
using Common.Event;
using Common.Control;
using Model.ServiceConnect;
using Model.UserService;

namespace CheckIn.View
{
    /// <summary>
    /// BreakfastManagement.xaml 的交互逻辑
    /// </summary>
    public partial class BreakfastManagement : UserControl
    {
        BreakfastManagementVM _breakVM;
        public BreakfastManagement()
        {
            InitializeComponent();
            _breakVM = new BreakfastManagementVM();
            this.DataContext = _breakVM;
        }

        private void dataPager1_PageChanged(object sender, PageChangedEventArgs e)
        {
            // Falls back to the DataContext when the field is null. If neither is available, the
            // event does nothing.
            if (_breakVM == null)
                _breakVM = this.DataContext as BreakfastManagementVM;
            if (_breakVM != null)
            {
                _breakVM.BreakfastSearch(e.CurrentPageIndex, Common.Constants.Pagesize, _breakVM._SearchType);
            }
        }

        private void BtnHQuery_Click(object sender, RoutedEventArgs e)
        {
            if (_breakVM == null)
                _breakVM = this.DataContext as BreakfastManagementVM;
            if(_breakVM!=null)
              _breakVM.IsBreakfast = !_breakVM.IsBreakfast;
            // The label text follows the new IsBreakfast value: true shows "更多<<" and false shows
            // "更多>>".
            if (_breakVM != null)
                _breakVM.IsRemark = _breakVM.IsBreakfast ? "更多<<" : "更多>>";
            // When the extended filters are switched off, BeginTime, EndTime and Roomno are reset
            // to null, so no hidden criteria stay on the view model.
            if (_breakVM != null && _breakVM.IsBreakfast == false)
            {
                _breakVM.BeginTime = null;
                _breakVM.EndTime = null;
                _breakVM.Roomno = null;
            }
        }

    }
}
