/*
 * Credit check-in dialog owned by the main window. It wraps the room state model in a
 * CreditCheckInVm; the submit button runs DealwithOrder and closes only when the view model
 * reports IsOk, while cancel closes directly.
 */
using Model;
using RoomManager.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace RoomManager.ChildWindow
{
    /// <summary>
    /// 诚信办理
    /// </summary>
    public partial class CreditCheckIn : Telerik.Windows.Controls.RadWindow
    {
        private CreditCheckInVm _creditVm;
        public CreditCheckIn(RoomMaxStateModel _maxmodel)
        {
            this.Owner = Application.Current.MainWindow;
            InitializeComponent();
            _creditVm = new CreditCheckInVm(_maxmodel);
            this.DataContext = _creditVm;
        }

        /// <summary>
        /// 点击取消按钮关闭弹出框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 提交按钮处理订单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OrderBtn_Click(object sender, RoutedEventArgs e)
        {
            if (_creditVm!=null)
            {
                _creditVm.DealwithOrder();
                // IsOk is read after DealwithOrder returns; when it is false, the window stays
                // open with its input still in place.
                if (_creditVm.IsOk)
                {
                    this.Close();
                }              
            }
        }        
    }
}
