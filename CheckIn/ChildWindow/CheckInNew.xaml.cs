/*
 * Code-behind for the check-in window, which opens in three ways: from a check-in type, from a
 * reservation, or from an existing room stay. Each way builds a CheckInNewVM from that input and
 * binds it as DataContext. Every constructor runs Init first, so the XAML controls exist before
 * any of them is touched, and then registers for a "Close" string message that closes the window.
 * The handlers pass user actions on the guest search box, guest grid, standard and event combo
 * boxes and room list to the view model. The Closed handler stops the view model's timers.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Common.Control;
using CheckIn.ViewModel;
using Model.UserModels;
using Model.UserService;
using GalaSoft.MvvmLight.Messaging;
namespace CheckIn.ChildWindow
{
    public partial class CheckInNew : RadWindow
    {
        /// <summary>
        /// Set by whichever constructor runs; every handler below dereferences it without a null
        /// check.
        /// </summary>
        CheckInNewVM _checkInVM;    //当前的页面
        /// <summary>
        /// checkType goes straight to the view model; unlike the reservation constructor, this one
        /// leaves isshowSearchTextBoxchange at whatever value the view model sets.
        /// </summary>
        public CheckInNew(int checkType)
        {
            Init();
            _checkInVM = new CheckInNewVM(checkType);
            this.DataContext = _checkInVM;
            RegisteClose();
        }
        /// <summary>
        /// 初始化
        /// </summary>
        void Init()
        {
            // Must run before any named control such as btnCheckIn or GuestGridView is used, which
            // is why every constructor calls Init first.
            InitializeComponent();
            this.Owner = Application.Current.MainWindow;
        }
        /// <summary>
        /// 预抵办理入住
        /// </summary>
        /// <param name="busModel">预定入住信息</param>
        public CheckInNew(Model.UserModels.DestineManagementBusModel busModel)
        {
            Init();
            btnCheckIn.Content = "全部入住";
            _checkInVM = new CheckInNewVM(busModel);
            // With the counter at zero, the first TextChanged after binding only increments it and
            // does not reach the view model; later changes do.
            _checkInVM.isshowSearchTextBoxchange = 0;
            this.DataContext = _checkInVM;
            //针对钟点房预订单，钟点房入住按钮不可用
            if (busModel._Reserve._order_type == "8")
            {
                ((RadioButton)(this.FindName("BtnHourStandard"))).IsEnabled = false;
                ((RadioButton)(this.FindName("BtnPreferentialStandard"))).IsEnabled = false;
                ((RadioButton)(this.FindName("BtnFreeStandard"))).IsEnabled = false; 
            }
            RegisteClose();
        }
        /// <summary>
        /// 续住办理入住
        /// </summary>
        /// <param name="chenkInRoom"></param>
        public CheckInNew(Model.UserModels.CheckInRoomModel chenkInRoom)
        {
            Init();
            _checkInVM = new CheckInNewVM(chenkInRoom);
            this.DataContext = _checkInVM;
            RegisteClose();
        }
        /// <summary>
        /// 注册关闭窗体的消息
        /// </summary>
        void RegisteClose()
        {
            // The current window is the recipient, and any string message equal to "Close" closes
            // it, whoever sends it.
            Messenger.Default.Register<string>(this, cmdSring =>
            {
                if (cmdSring == "Close")
                {
                    this.Close();
                }
            });
        }
        //选择入住客人key键
        private void SearchTextBox_OnKeyUp(object sender, KeyEventArgs e)
        {
            //客人名称文本框
            if (GuestGridView.Items.Count > 0)
            {
                int selectIndex = 0;
              
                if (e.Key == Key.Down)
                {
                    // Down moves the selection one row forward; with no selection (index -1) this
                    // selects the first row.
                    GuestGridView.SelectedIndex = GuestGridView.SelectedIndex + 1;
                }
                else if (e.Key == Key.Up)
                {
                    // With no selection, Up does nothing; from row 0 it sets index -1, which
                    // clears the selection.
                    if (GuestGridView.SelectedIndex < 0)
                    {
                        return;
                    }
                    GuestGridView.SelectedIndex = GuestGridView.SelectedIndex - 1;
                }
                else if(e.Key==Key.Return)
                {
                    selectIndex = GuestGridView.SelectedIndex;
                }
                // After any key, including keys other than Up, Down and Return, the selected row,
                // if there is one, is scrolled into view.
                if (GuestGridView.SelectedItem != null)
                {
                    GuestGridView.ScrollIntoView(GuestGridView.SelectedItem);
                }
            }
        }
        /// <summary>
        /// 客人名称失去焦点时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SearchTextBox_OnLostFocus(object sender, RoutedEventArgs e)
        {
        }
        /// <summary>
        /// 文本改变的时候
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FieldTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            //判断开板时是否修改窗体大小
            if (_checkInVM.isshowSearchTextBoxchange > 0)
            {
                FieldTextBox source = sender as FieldTextBox;
                string newValue = source.Text;
                _checkInVM.TextChanged(newValue); 
                
            }
            // Incremented on every change, so only a change made while the counter is zero is
            // skipped. For example, after the reservation constructor sets 0, the first change
            // raises it to 1 without calling TextChanged, and the second change calls it.
            _checkInVM.isshowSearchTextBoxchange++;
        }
        /// <summary>
        /// 鼠标选择客人
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GuestGridView_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // If nothing is selected, or the item is not a TUGuest, ResetBind receives null; the 0
            // marks this mouse path, and the lost-focus path uses -1.
            TUGuest model = GuestGridView.SelectedItem as TUGuest;
            _checkInVM.ResetBind(model, 0);
        }
        /// <summary>
        /// 失去焦点的时候
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FieldTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Writes the typed name, certificate number, certificate type and sex into the guest
            // returned by MainGuest before deciding whether to rebind.
            TUGuest model = _checkInVM.MainGuest;
            model._name = this.SearchTextBox.Text;
            model._cert_no = this.TxtCert_No.Text;
            model._cert_type = _checkInVM.SelectedCertType.CertType;
            model._sex = Convert.ToInt16(_checkInVM.SelectedSex.Id);
            // Rebinds only when both name and certificate number have non-blank text; otherwise
            // the values are written but no rebind happens.
            if (!string.IsNullOrWhiteSpace(model._name) && !string.IsNullOrWhiteSpace(model._cert_no))
            {
                _checkInVM.ResetBind(model, -1);
            }
        }
        /// <summary>
        /// 窗体关闭之后
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadWindow_Closed(object sender, WindowClosedEventArgs e)
        {
            // Both stops run after the window has closed, whether it closed through the "Close"
            // message or some other way.
            _checkInVM.StopTimerBeforeClosed();
            _checkInVM.StopTimer();
        }
        /// <summary>
        /// 下拉菜单关闭，切换标准
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadComboBox_DropDownClosed(object sender, EventArgs e)
        {
            _checkInVM.CheckInStandardChange();
        }

        private void StandardOutTime_KeyDown(object sender, KeyEventArgs e)
        {
            // Marks each key-down event in the out-time field as handled, so it is not routed any
            // further.
            e.Handled = true;
        }

        //天数改变，重算预离
        private void DayNum_LostFocus(object sender, RoutedEventArgs e)
        {
            _checkInVM.OutDateChangCommand.Execute(null);
        }

        //房间活动切换，重算房价
        private void EventComboBox_DropDownClosed(object sender, EventArgs e)
        {
            // The sender's DataContext is expected to be a CTUCheckIn row; if it is not, nothing
            // runs. The row's room number tells the command which room's event changed.
            var row = ((FrameworkElement)sender).DataContext as CTUCheckIn;
            if (row != null) _checkInVM.SelectEventCommand.Execute(row._trRoomField._room_no);
        }

        //选中的房间行
        private void CheckInList_SelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            // Replaces the collection with a new snapshot on every selection change instead of
            // editing it; OfType drops any selected item that is not a CTUCheckIn.
            _checkInVM.SelectCheckInLists = new ObservableCollection<CTUCheckIn>(((RadGridView)sender).SelectedItems.OfType<CTUCheckIn>());
        }

    }
}
