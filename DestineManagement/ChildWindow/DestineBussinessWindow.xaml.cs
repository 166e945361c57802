/*
 * Code-behind for a WPF reservation window that binds to a DestineBussinessViewModel and passes
 * most control events on to it, re-reading the view model from DataContext in several handlers.
 * Both constructors build the view model, set the owner to the application's main window, and
 * register with the MvvmLight messenger so that a "Close" string message closes the window. Room
 * assignment starts in Btn_SelectRoom_Click. It stamps the row with the reservation's arrival
 * time, records the night count in _days and hands a one-row list to the view model.
 * SelctRoomMethod opens the SelectRoom dialog for a row and spreads the chosen rooms over that row
 * and the list it is given. A key-up handler shows a tip popup, and a two-second timer hides it
 * again on the UI thread.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using CheckIn.ChildWindow;
using CheckIn.ViewModel;
using GalaSoft.MvvmLight.Messaging;
using Model.RoomService;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;
using Telerik.Windows.Controls;
using Action = System.Action;

// ReSharper disable InconsistentNaming
namespace DestineManagement.ChildWindow
{
    /// <summary> 预定业务窗口 </summary>
    public partial class DestineBussinessWindow
    {
        /// <summary>
        /// View model behind the window. Several handlers reassign it from DataContext before use,
        /// so it follows whatever DataContext currently holds.
        /// </summary>
        private ViewModel.DestineBussinessViewModel _vm;
        /// <summary>
        /// Interval is 2000 ms; it is only started by the key-up handler and stops itself on its
        /// first tick, so each start hides the popup once.
        /// </summary>
        private readonly Timer timer = new Timer(2000);
        // ReSharper disable once RedundantNameQualifier
        public DestineBussinessWindow(Model.UserModels.DestineManagementBusModel dmb, string hotelcode)
        {
            InitializeComponent();
            Owner = Application.Current.MainWindow;
            // This constructor builds the view model from an existing reservation bus model and a
            // hotel code, and the window binds to it through DataContext.
            _vm = new ViewModel.DestineBussinessViewModel(dmb, hotelcode);
            DataContext = _vm;
            //补充小时房、会议房
            if (dmb != null && dmb._Reserve._order_type == "8")
            {
                // For order type "8" the hour-rate and preferential-rate buttons stay disabled for
                // the window's lifetime; no other code here turns them back on.
                BtnHourStandard.IsEnabled = false;
                BtnPreferentialStandard.IsEnabled = false;
            }
            // Any string message "Close" sent through the default messenger closes this window;
            // other strings are ignored.
            Messenger.Default.Register<string>(this, cmdSring =>
            {
                if (cmdSring == "Close")
                {
                    Close();
                }
            });
        }

        /// <summary>
        /// Night count passed to the room dialog in SelctRoomMethod; starts at 1 and is overwritten
        /// from the reservation's _daynum each time Btn_SelectRoom_Click runs.
        /// </summary>
        private int _days = 1;

        // ReSharper disable once RedundantNameQualifier
        public DestineBussinessWindow(Model.RoomMinStateModel u_model)
        {
            InitializeComponent();
            Owner = Application.Current.MainWindow;
            // This constructor starts the view model from a room state model instead of a
            // reservation, and it applies no order-type button rule.
            _vm = new ViewModel.DestineBussinessViewModel(u_model);
            DataContext = _vm;

            Messenger.Default.Register<string>(this, cmdSring =>
            {
                if (cmdSring == "Close")
                {
                    Close();
                }
            });
        }

        // ReSharper disable once UnusedParameter.Local
        private void Tb_GroupName_TextChanged(object sender, TextChangedEventArgs e)
        {
            
        }

        private void UIElement_OnKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Each key-up reopens the popup and restarts the two-second timer that closes it.
            tipPopup.IsOpen = true;
            // The handler is attached again on every key-up, not once in the constructor.
            timer.Elapsed += timer_Elapsed;
            timer.Start();
            e.Handled = true;
        }
        
        private void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Stopping first makes the timer fire once per start instead of every two seconds.
            timer.Stop();
            // System.Timers.Timer raises Elapsed on a thread-pool thread, so closing the popup is
            // marshalled onto the window's dispatcher; touching tipPopup directly from here would
            // throw a cross-thread exception.
            Dispatcher.Invoke(DispatcherPriority.Normal, new Action(ClosePopup));
        }

        private void ClosePopup()
        {
            tipPopup.IsOpen = false;
        }
        /// <summary>  选择客户  </summary>
        private void BtnSelectCustormer_Click(object sender, RoutedEventArgs e)
        {
            // Customer selection is handled entirely by the view model's method of the same name.
            _vm.BtnSelectCustormer_Click(sender, e);
        }

        /// <summary>  标准选择事件  </summary>
        private void StandardName_SelectionChanged(object sender, EventArgs e)
        {
            // The selected item is cast to CheckInStandard; a non-standard or cleared selection
            // reaches StandarSelectChang as null.
            _vm = DataContext as ViewModel.DestineBussinessViewModel;
            var combobox = sender as RadComboBox;
            if (combobox != null)
            {
                var standardSelect = combobox.SelectedItem as CheckInStandard;
                _vm.StandarSelectChang(standardSelect);
            }
        }
        /// <summary>
        /// 预定选择客户
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void selectVm_SelectCustormerSelect(object sender, EventArgs e)
        {
            // _vm is taken from DataContext only if it has not been set yet.
            if (_vm == null)
            {
                _vm = DataContext as ViewModel.DestineBussinessViewModel;
            }
            if (_vm != null)
            {
                // The chosen customer comes from the SelectKY control's own view model.
                // ChangedCust runs even when the sender is not a SelectKY, using whatever
                // SelectCustomer already holds.
                var selectKy = sender as SelectKY;
                if (selectKy != null)
                {
                    var selectCustom = selectKy.DataContext as SelectKyViewMode;
                    if (selectCustom != null) _vm.SelectCustomer = selectCustom.SelectCustomer;
                }
                _vm.ChangedCust();
            }
        }

        private void Days_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            var numericUpDown = sender as RadNumericUpDown;
            // The departure date is derived as arrival plus the day count, e.g. arrival on the
            // 10th with a value of 3 gives the 13th.
            var inDate = StandardInTime.SelectedValue;
            var outDate = StandardOutTime;
            if (numericUpDown != null)
            {
                double? day = numericUpDown.Value;
                if (day != null)
                {
                    // Nothing is changed when either the day value or the arrival date is empty.
                    if (inDate != null) outDate.SelectedValue = inDate.Value.AddDays(day.Value);
                }
                // Focus moves to the departure picker whenever the sender is a numeric box, even
                // if the date was not updated.
                outDate.Focus();
            }
        }

        /// <summary>
        /// 预定快速保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_FastSave_Click(object sender, RoutedEventArgs e)
        {
        }

        private void Btn_FastCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        //预约房选择房间
        private void Btn_SelectRoom_Click(object sender, EventArgs e)
        {
            _vm = DataContext as ViewModel.DestineBussinessViewModel;
            // The clicked button's DataContext is the grid row being assigned a room.
            ResserveRoomModel resserveRoomModel = (sender as RadButton).DataContext as ResserveRoomModel;
            // The row takes the reservation's arrival time, which SelctRoomMethod later sends to
            // the dialog as BookTime.
            resserveRoomModel._in_time = _vm._uReserve._in_time;
            // _daynum is truncated to int, so a fractional day count loses its fraction.
            _days = (int)_vm._uReserve._daynum;
            ObservableCollection<ResserveRoomModel> distineroomlist = new ObservableCollection<ResserveRoomModel>();
            // A fresh one-element list is passed on, so duplicate checks and added rows in the
            // room-selection logic see only this row, not the whole grid.
            distineroomlist.Add(resserveRoomModel);
            _vm.BatchSelctRoomMethod(resserveRoomModel, distineroomlist);
        }

        //选中的预订房间（删除、排房、改价、制卡用）
        private void DataGrid2_SelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            _vm = DataContext as ViewModel.DestineBussinessViewModel;
            // The view model gets a new collection of the grid's currently selected reservation
            // rows on every selection change; non-ResserveRoomModel items are filtered out by
            // OfType.
            _vm.SelectDestineRoomLists = new ObservableCollection<ResserveRoomModel>(DataGrid2.SelectedItems.OfType<ResserveRoomModel>());
        }

        //预约房选择房价码
        private void Btn_SelectEvent_Click(object sender, EventArgs e)
        {
            _vm = DataContext as ViewModel.DestineBussinessViewModel;
            var item = (sender as RadComboBox).DataContext as ResserveRoomModel;
            // The rate-code handler runs only when the row's _is_handprice is not 1.
            if (item._ReserveRoom._is_handprice != 1)
            {
                _vm.Btn_SelectEvent_Click(item);
            }
        }

        //批量选房方法
        public void SelctRoomMethod(ResserveRoomModel item, ObservableCollection<ResserveRoomModel> _distineroomlist)
        {
            if (_vm == null)
            {
                _vm = DataContext as ViewModel.DestineBussinessViewModel;
            }
            // The dialog is opened in booking mode for the row's current room type, arrival time
            // and the _days night count. ShowDialog blocks until the user closes it.
            SelectRoom roomselectmodel = new SelectRoom(new SelectRoomPar()
            {
                Roomtype_code = item._SelectrRoomType._room_type_code,
                SelectBoxType = true,
                IsBook = true,
                BookTime = item._in_time,
                Days = _days,
                SelectRoomType ="1"
            });
            roomselectmodel.ShowDialog();

            // The rooms the user picked are read back from the dialog's view model after it
            // closes.
            var selectroomlist = (roomselectmodel.DataContext as SelectRoomViewModel).SelectRoomClientObc;
            foreach (var room in selectroomlist)
            {
                // The "(预离)" suffix is removed from room numbers so the number stored on
                // reservation rows is the plain room number.
                if (room.Room._room_no.Contains("(预离)"))
                {
                    room.Room._room_no = room.Room._room_no.Replace("(预离)", "");
                }
            }
            
            if (selectroomlist != null && selectroomlist.Count > 0)
            {
                // Every room type is loaded, using an empty filter object, and the same collection
                // is shared by the row and every row created below.
                var roomTypes = RoomConnect.SearchRRoomType(new TRRoomType());
                ObservableCollection<TRRoomType> _rrtroomtypelist = new ObservableCollection<TRRoomType>();
                foreach (TRRoomType r in roomTypes)
                {
                    _rrtroomtypelist.Add(r);
                }
                item._rRoomTypeList = _rrtroomtypelist;
                item._SelectrRoomType = _rrtroomtypelist.FirstOrDefault(r => r._room_type_code.Equals(selectroomlist[0].TRoomType._room_type_code));
                item._RoomTypeTitle = selectroomlist[0].RoomType;
                item._ReserveRoom._roomtype_code = selectroomlist[0].TRoomType._room_type_code;
                // The row's standard is reset to the first entry of the view model's standard
                // list, and its FullPrice becomes the price for new rows, falling back to the
                // row's original _price when FullPrice is null.
                item._SelectStandard = _vm.CheckInStandardObc.FirstOrDefault();
                float? reserveprice = item._ReserveRoom._price;
                int reserveamount = (int)item._ReserveRoom._amount;
                // The first picked room is assigned to the row itself only if enough rooms were
                // picked to cover its amount and no row in the list already has that number.
                var result = _distineroomlist.Where(p => p._RoomNumber == selectroomlist[0].Room._room_no);
                if (selectroomlist.Count >= reserveamount && result.Count() <= 0)
                {
                    item._RoomNumber = selectroomlist[0].Room._room_no;
                    item.IsAmount = false;
                    item._ReserveRoom._room_code = selectroomlist[0].Room._room_code;
                }
                // For order type "6" only the first room is applied and the amount is left
                // unchanged.
                if (_vm._uReserve._order_type == "6") return;
                // The amount becomes what is still unassigned, with a floor of 1. Example: amount
                // 5 with 2 rooms picked gives 3; amount 3 with 3 or 4 picked gives 1.
                item._ReserveRoom._amount = (reserveamount - selectroomlist.Count) > 0 ? (reserveamount - selectroomlist.Count) : 1;
                if (selectroomlist.Count < reserveamount)
                {
                    // Fewer rooms than the amount: the row itself got no room above, so every
                    // picked room, index 0 included, becomes its own new row of amount 1.
                    for (int i = 0; i < selectroomlist.Count; i++)
                    {
                        ResserveRoomModel rrm = new ResserveRoomModel();
                        rrm._rRoomTypeList = _rrtroomtypelist;
                        rrm._ReserveRoom = new TUReserveRoom();
                        rrm._RoomTypeTitle = selectroomlist[0].RoomType;
                        rrm._SelectrRoomType = _rrtroomtypelist.FirstOrDefault(r => r._room_type_code.Equals(selectroomlist[i].TRoomType._room_type_code));
                        rrm._SelectStandard = new CheckInStandard();
                        rrm._SelectStandard.StandardCode = item._SelectStandard.StandardCode;
                        rrm._SelectStandard.StandardName = item._SelectStandard.StandardName;
                        rrm._SelectHousePlan = item._SelectHousePlan;
                        rrm._SelectStandard.RoomCode = item._SelectStandard.RoomCode;
                        rrm._SelectStandard.FullPrice = item._SelectStandard.FullPrice ?? reserveprice;
                        rrm._RoomNumber = selectroomlist[i].Room._room_no;
                        rrm.IsAmount = false;
                        rrm._ReserveRoom._room_code = selectroomlist[i].Room._room_code;
                        rrm._ReserveRoom._roomtype_code = selectroomlist[i].TRoomType._room_type_code;
                        rrm._ReserveRoom._price = item._SelectStandard.FullPrice ?? reserveprice;
                        rrm._ReserveRoom._amount = 1;
                        _distineroomlist.Add(rrm);
                    }
                }
                else if (selectroomlist.Count > reserveamount)
                {
                    // More rooms than the amount: room 0 went to the row itself, so new rows start
                    // at index 1. A row is added only when its room number is not already in the
                    // list.
                    for (int i = 1; i < selectroomlist.Count; i++)
                    {
                        ResserveRoomModel selectmodel = new ResserveRoomModel();
                        selectmodel._rRoomTypeList = _rrtroomtypelist;
                        selectmodel._ReserveRoom = new TUReserveRoom();
                        selectmodel._RoomTypeTitle = selectroomlist[0].RoomType;
                        selectmodel._SelectrRoomType = _rrtroomtypelist.FirstOrDefault(r => r._room_type_code.Equals(selectroomlist[i].TRoomType._room_type_code));
                        selectmodel._SelectStandard = new CheckInStandard();
                        selectmodel._SelectStandard.StandardCode = item._SelectStandard.StandardCode;
                        selectmodel._SelectStandard.StandardName = item._SelectStandard.StandardName;
                        selectmodel._SelectHousePlan = item._SelectHousePlan;
                        selectmodel._SelectStandard.RoomCode = item._SelectStandard.RoomCode;
                        selectmodel._SelectStandard.FullPrice = item._SelectStandard.FullPrice ?? reserveprice;
                        selectmodel._ReserveRoom._price = item._SelectStandard.FullPrice ?? reserveprice;
                        if (i < selectroomlist.Count)
                        {
                            selectmodel._RoomNumber = selectroomlist[i].Room._room_no;
                            selectmodel.IsAmount = false;
                            selectmodel._ReserveRoom._room_code = selectroomlist[i].Room._room_code;
                            selectmodel._ReserveRoom._roomtype_code = selectroomlist[i].TRoomType._room_type_code;
                            selectmodel._ReserveRoom._amount = 1;
                        }
                        var distinelist = _distineroomlist.Where(p => p._RoomNumber == selectmodel._RoomNumber);
                        var roomlist = _distineroomlist.Where(x => x._SelectrRoomType._room_type_code == selectmodel._SelectrRoomType._room_type_code && x._RoomNumber == selectmodel._RoomNumber);
                        if (distinelist.Count() <= 0)
                        {
                            if (roomlist.Count() > selectroomlist.Count)
                            {
                                if (_distineroomlist[i+1]._RoomNumber == null && _distineroomlist[i+1]._SelectrRoomType._room_type_code == selectmodel._SelectrRoomType._room_type_code)
                                {
                                    _distineroomlist[i + 1] = selectmodel;
                                }
                            }
                            else
                            {
                                _distineroomlist.Add(selectmodel);
                            }
                        }
                    }
                }
                else if (selectroomlist.Count == reserveamount)
                {
                    // Exactly the amount: room 0 went to the row, and each remaining room becomes
                    // a new single-room row unless its number is already in the list. Example:
                    // amount 3 with rooms A, B, C gives the row A with amount 1, plus new rows B
                    // and C.
                    for (int i = 1; i < selectroomlist.Count; i++)
                    {
                        ResserveRoomModel selectmodel = new ResserveRoomModel();
                        selectmodel._rRoomTypeList = _rrtroomtypelist;
                        selectmodel._ReserveRoom = new TUReserveRoom();
                        selectmodel._RoomTypeTitle = selectroomlist[0].RoomType;
                        selectmodel._SelectrRoomType = _rrtroomtypelist.FirstOrDefault(r => r._room_type_code.Equals(selectroomlist[i].TRoomType._room_type_code));
                        selectmodel._SelectStandard = new CheckInStandard();
                        selectmodel._SelectStandard.StandardCode = item._SelectStandard.StandardCode;
                        selectmodel._SelectStandard.StandardName = item._SelectStandard.StandardName;
                        selectmodel._SelectStandard.RoomCode = item._SelectStandard.RoomCode;
                        selectmodel._SelectHousePlan = item._SelectHousePlan;
                        selectmodel._SelectStandard.FullPrice = item._SelectStandard.FullPrice ?? reserveprice;
                        selectmodel._RoomNumber = selectroomlist[i].Room._room_no;
                        selectmodel.IsAmount = false;
                        selectmodel._ReserveRoom._room_code = selectroomlist[i].Room._room_code;
                        selectmodel._ReserveRoom._roomtype_code = selectroomlist[i].TRoomType._room_type_code;
                        selectmodel._ReserveRoom._amount = 1;
                        selectmodel._ReserveRoom._price = item._SelectStandard.FullPrice ?? reserveprice;
                        var distinelist = _distineroomlist.Where(p => p._RoomNumber == selectmodel._RoomNumber);
                        if (distinelist.Count() <= 0)
                        {
                            _distineroomlist.Add(selectmodel);
                        }
                    }
                }
            }
        }
    }
}
