/*
 * Code-behind that creates ForwardRoomStateVM as DataContext and has it reload when the expected
 * arrival date or the room type list selection changes.
 */
using System.Windows.Controls;
using DestineManagement.ViewModel;

namespace DestineManagement.View
{
    public partial class ForwardRoomStateNew
    {
        private ForwardRoomStateVM _VM;
        public ForwardRoomStateNew()
        {
            InitializeComponent();
            _VM = new ForwardRoomStateVM();
            DataContext = _VM;
        }

        //预计到店日期改变
        private void RadListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A selection with nothing removed, such as the first one, is ignored. Only a change
            // away from an earlier choice reloads.
            if (e.RemovedItems.Count == 0) return;
            _VM.ExecSelectDate();
        }

        //房型发生改变
        private void RadListBox_SelectionChanged_1(object sender, SelectionChangedEventArgs e)
        {
            if (e.RemovedItems.Count == 0) return;

            _VM.ExecSelectRoomType();
        }
       
    }
}
