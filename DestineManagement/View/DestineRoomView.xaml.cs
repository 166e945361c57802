/*
 * Code-behind for the room reservation search: it creates DestineRoomVM as DataContext, asks it
 * for each page the pager moves to, and toggles an expanded filter panel, resetting those filters
 * when the panel collapses.
 */
using System.Linq;
using DestineManagement.ViewModel;
using Common.Control;
using Telerik.Windows.Controls;

namespace DestineManagement.View
{
    public partial class DestineRoomView
    {
        private DestineRoomVM _VM;

        public DestineRoomView()
        {
            InitializeComponent();
            _VM = new DestineRoomVM();

            DataContext = _VM;
        }

        private void dataPager1_PageChanged(object sender, PageChangedEventArgs e)
        {
            if (_VM == null)
                _VM = DataContext as DestineRoomVM;
            // Asks for the pager's new page index at the shared page size.
            if (_VM != null) _VM.ReserveRoomSearch(e.CurrentPageIndex, Common.Constants.Pagesize);

        }
        private void BtnHQuery_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (_VM == null)
                _VM = this.DataContext as DestineRoomVM;
            if (_VM != null) _VM.IsDestineRoom = !_VM.IsDestineRoom;
            if (_VM != null) _VM.IsRemark = _VM.IsDestineRoom ? "更多<<" : "更多>>";
            // Collapsing clears every extra filter, so searches run after the panel is hidden
            // don't use criteria the user can no longer see.
            if (_VM != null && !_VM.IsDestineRoom)
            {
                _VM.InTime = null;
                _VM.InEndTime = null;
                _VM.DestinePerson = null;//预订人
                _VM.Mobile = null;
                _VM.Roomno = null;
                _VM.GroupName = null;
                _VM.BatchNo = null;//批次号
                // The room type filter goes back to the list's first entry. First() throws if
                // RoomTypeList is empty.
                _VM.RoomTypeConditon = _VM.RoomTypeList.First();
            }
        }
       
    }
}
