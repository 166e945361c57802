using System.Windows.Controls;
using DestineManagement.ViewModel;

namespace LinkManagement.LS_LinkView
{
    /// <summary>
    /// 连锁远期房态：按日期（今天、下周或所选日期）与所选门店查远期房态
    /// </summary>
    public partial class LinkForwardRoomStateView : UserControl
    {
        private readonly LinkForwardRoomStateVM _vm;

        public LinkForwardRoomStateView(LinkForwardRoomStateVM vm)
        {
            InitializeComponent();
            _vm = vm;
            DataContext = _vm;
        }

        //预计到店日期改变
        private void RadListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.RemovedItems.Count == 0) return;
            // Only switching from one date item to another queries. The initial selection removes
            // nothing, so it is skipped.
            _vm.SelectDateCommand.Execute(null);
        }
    }
}
