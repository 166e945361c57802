/*
 * Dialog for editing one room's lock: the RoomModel given to the constructor is handed to a new
 * AlterRoomLockViewModel, which becomes the DataContext, and the window is owned by the main
 * window. Cancel just closes; Save closes only when save returns true.
 */
using Telerik.Windows.Controls;
using System.Windows;
using System.Windows.Controls;
using RoomManager.ViewModel;
using RoomManager.Bussiness;

namespace RoomManager.View
{
    /// <summary>
    /// 修改锁的信息窗口
    /// </summary>
    public partial class AlterRoomLockView : RadWindow
    {
        AlterRoomLockViewModel viewmodel;
        public AlterRoomLockView(RoomModel rm)
        {
            InitializeComponent();
            this.Owner = Application.Current.MainWindow;
            viewmodel = new AlterRoomLockViewModel(rm);
            this.DataContext = viewmodel;
        }
            /// <summary>
        /// 取消修改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();

        }
        /// <summary>
        /// 修改保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_Save_Click(object sender, RoutedEventArgs e)
        {
            // Re-reads the view model from DataContext, so save runs on whatever view model is
            // bound when the button is clicked.
            viewmodel = this.DataContext as AlterRoomLockViewModel;
            if (viewmodel.save())
            {
                this.Close();
            }
        }
    }
}
