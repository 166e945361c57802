/*
 * Dialog for batch editing one row. It binds a new EditByRowVm and is owned by the main window. OK
 * runs BatchSaveByRow and closes on success; on failure it shows a message that the batch row edit
 * failed and stays open. Close leaves without saving.
 */
using Telerik.Windows.Controls;
using System.Windows;
using System.Windows.Controls;
using RoomManager.ViewModel;
using System.Windows.Media.Animation;
using Model.RoomService;
using RoomManager.Bussiness;

namespace RoomManager.View
{
    /// <summary>
    /// 批量修改一行
    /// </summary>
    public partial class EditByRow : RadWindow
    {
        EditByRowVm _vm;
        public EditByRow()
        {
            InitializeComponent();
            this.Owner = Application.Current.MainWindow;
            _vm = new EditByRowVm();
            this.DataContext = _vm;
        }
        /// <summary>
        /// 批量锁定行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            if (_vm.BatchSaveByRow())
            {
                this.Close();
            }
            else
            {
                Common.Event.CustomShowMessage.ShowMessage(null, new Common.Event.EventHandlerArgs() { Message = "批量修改行失败" });
            }
        }
        /// <summary>
        /// 关闭界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
