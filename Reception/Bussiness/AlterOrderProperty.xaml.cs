/*
 * Lets the user change an order's properties in a modal window, through a view model that it
 * creates, binds as its data context and initialises from the room state passed in. Saving calls
 * Confirm on that view model and closes the window only if the view model then reports success. A
 * key press in the bound text box opens a tip popup and starts a two-second timer; the timer's
 * Elapsed handler stops it and closes the popup on the UI thread. Choosing a customer source opens
 * a customer picker, copies the choice into the view model and tells it the customer changed.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Common;
using Common.CommonView;
using Model;
using Model.UserModels;
using Reception.Properties;
using System.Timers;
using Telerik.Windows.Controls;

namespace Reception.Bussiness
{
    /// <summary>
    /// AlterOrderProperty.xaml 的交互逻辑
    /// </summary>
    public partial class AlterOrderProperty : RadWindow
    {
        #region 字段

        private ViewModel.AlterOrderPropertyVm orderPropertyVm;

        #endregion

        #region 构造函数
        public AlterOrderProperty(RoomMaxStateModel _maxmodel)
        {
            InitializeComponent();
            this.Owner = Application.Current.MainWindow;
            orderPropertyVm = new ViewModel.AlterOrderPropertyVm();
            this.DataContext = orderPropertyVm;
            // Init runs after DataContext is set, so bindings pick up whatever it loads from the
            // room state.
            orderPropertyVm.Init(_maxmodel);
        }
        #endregion

        #region 事件

        #region 关闭
        /// <summary>
        /// 关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        #endregion

        #region 保存
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
           
            if (orderPropertyVm != null)
            {
                orderPropertyVm.Confirm();
                // IsOk is read straight after Confirm, so the window stays open whenever Confirm
                // leaves it false.
                if (orderPropertyVm.IsOk)
                {
                    this.Close();
                }
            }
        }
        #endregion

        #region 文本框事件

        private void UIElement_OnKeyUp(object sender, KeyEventArgs e)
        {
            tipPopup.IsOpen = true;
            timer.Elapsed += timer_Elapsed;
            timer.Start();
            e.Handled = true;
        }
        private void timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            timer.Stop();
            // Elapsed fires on a thread-pool thread, so the popup must be closed through the
            // Dispatcher; setting tipPopup directly from here would throw a cross-thread
            // exception.
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(ClosePopup));
        }
        private void ClosePopup()
        {
            tipPopup.IsOpen = false;
        }
        /// <summary>
        /// 2000 ms keeps the tip visible for two seconds after the last key press that started the
        /// timer.
        /// </summary>
        System.Timers.Timer timer = new System.Timers.Timer(2000);
        #endregion
        #region 选择客源
        /// <summary>
        /// 选择客源
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadButton_Click_SelectKy(object sender, RoutedEventArgs e)
        {
            // The picker opens in LitteleSingle state with single selection, limited to the three
            // listed guest states.
            SelectCustomer winCustomer = new SelectCustomer(new GuestState { State = (int)EnumGuestState.LitteleSingle, SelectionMode = System.Windows.Controls.SelectionMode.Single, 
                StateList = {(int)EnumGuestState.LitteleSingle,(int)EnumGuestState.ScanSingle,(int)EnumGuestState.ReservedScan}
            });
            winCustomer.Owner = Application.Current.MainWindow;
            winCustomer.ShowDialog();
           
            if (winCustomer != null && winCustomer._Customer != null)
            {
                // Each pass overwrites SelectCustomer, so only the last returned item stays; with
                // single selection that is the one chosen row.
                foreach (var item in  winCustomer._Customer)
	            {
		            orderPropertyVm.SelectCustomer=item;
	            }
            }
            // Runs even when the picker returned nothing, in which case the earlier SelectCustomer
            // is kept.
            orderPropertyVm.ChangedCust();
        }

        void selectVm_ReturnSelect(object sender, EventArgs e)
        {
            
            var win = sender as CheckIn.ChildWindow.SelectKY;
            if (win!=null)
            {
                var vm = win.DataContext as CheckIn.ViewModel.SelectKyViewMode;
                if (vm != null)
                {
                    // Takes the customer from the SelectKY window's view model; ChangedCust below
                    // still runs if the sender is some other window.
                    orderPropertyVm.SelectCustomer = vm.SelectCustomer;
                }
            }
            orderPropertyVm.ChangedCust();
        }
        #endregion
        #endregion
    }
}
