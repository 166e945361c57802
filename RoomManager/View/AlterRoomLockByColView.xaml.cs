/*
 * Dialog for changing room locks in bulk by column. The constructor makes the main window its
 * owner, binds a new AlterRoomLockByColViewModel as DataContext and then calls init on it. Save
 * closes the window only when SaveInfo reports success, so a failed save leaves the input in
 * place. Cancel closes without saving.
 */
using Telerik.Windows.Controls;
using System.Windows;
using System.Windows.Controls;
using RoomManager.ViewModel;
using System.Windows.Media.Animation;

namespace RoomManager.View
{
    /// <summary>
    /// 按列批量修改锁界面
    /// </summary>
    public partial class AlterRoomLockByColView : RadWindow
    {
        AlterRoomLockByColViewModel viewmodel;
        public AlterRoomLockByColView()
        {
            InitializeComponent();
            this.Owner = Application.Current.MainWindow;
            viewmodel = new AlterRoomLockByColViewModel();
            this.DataContext = viewmodel;
            viewmodel.init();
            
        }
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_Save_Click(object sender, RoutedEventArgs e)
        {
            bool flag = viewmodel.SaveInfo();
            if (flag)
            {
                this.Close();
            }
        }
        /// <summary>
        /// 取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }





    }
}
