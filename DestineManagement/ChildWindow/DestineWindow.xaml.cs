/*
 * Runs a reservation dialog that creates a DestineViewModel in one of three constructors, sets it
 * as DataContext, and hands save, delete and customer changes to it, closing the window when a
 * save succeeds. A fast form and a standard form share the window; switching between them swaps
 * the header text and which of two grids is visible. Room selection opens a SelectRoom dialog, and
 * SelctRoomMethod copies the picked rooms into the given reservation list, filling the clicked row
 * and adding one-room rows for the rest. The _vm field is re-read from DataContext in most
 * handlers, and _days is set by the select-room click handlers just before SelctRoomMethod reads
 * it. A two-second timer closes a tip popup opened on key up, marshalling back to the UI thread
 * through the Dispatcher.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using CheckIn.ChildWindow;
using CheckIn.ViewModel;
using Common;
using Common.Control;
using Common.Event;
using Model;
using Model.RoomService;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;
using Telerik.Windows.Controls;
using Timer = System.Timers.Timer;

namespace DestineManagement.ChildWindow
{
    public partial class DestineWindow : RadWindow
    {

        /// <summary>
        /// Cached view model; most handlers re-read it from DataContext before use, while others
        /// only fill it when it is still null.
        /// </summary>
        DestineManagement.ViewModel.DestineViewModel _vm = null;
        /// <summary>
        /// Stay length passed to the room picker; set from the fast or standard reservation's
        /// _daynum right before SelctRoomMethod runs, starting at 1.
        /// </summary>
        int _days = 1;

        /// <summary>
        /// Starts in standard mode with no way to switch: the fast checkbox is hidden and the
        /// standard checkbox disabled. Unlike the other constructors it installs a localization
        /// manager and leaves the make-card buttons untouched.
        /// </summary>
        public DestineWindow(Model.UserModels.DestineManagementBusModel _destinebusmodel)
        {
            InitializeComponent();
            Owner = Application.Current.MainWindow;
            // LocalizationManager.Manager is static, so this swaps the Telerik string source for
            // every Telerik control created afterwards, not only for this window.
            LocalizationManager.Manager = new LocalizationManager()
              {
                  ResourceManager = Properties.GridViewResources.ResourceManager
              };
            _vm = new ViewModel.DestineViewModel(_destinebusmodel);
            DataContext = _vm;
            // Each date picker refuses days before the moment the window is constructed.
            FastInTime.DisplayDateStart = DateTime.Now;
            FastKeepTime.DisplayDateStart = DateTime.Now;
            StandardInTime.DisplayDateStart = DateTime.Now;
            StandardKeepTime.DisplayDateStart = DateTime.Now;
            StandardOutTime.DisplayDateStart = DateTime.Now;
            //快速预定
            FastDestineCheck.Visibility = Visibility.Collapsed;
            StandardDestineCheck.IsEnabled = false;
            DestineView.Header = "标准预定";
            // A reservation that already carries a group name gets its group-name box locked.
            if (!string.IsNullOrEmpty(_vm._uReserve._groupname))
            {
                Tb_GroupName.IsEnabled = false;
            }
            // Shows the standard grid and hides the fast one, matching the header set above.
            if (FastDestineGrid != null && StandardDestineGrid != null)
            {
                FastDestineGrid.Visibility = Visibility.Collapsed;
                StandardDestineGrid.Visibility = Visibility.Visible;
            }


        }

        /// <summary>
        /// Placeholder handler that only shows a "功能待开发" message.
        /// </summary>
        private void BtnNull_Click(object sender, RoutedEventArgs e)
        {
            CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "功能待开发" });
        }

       

        /// <summary>
        /// Builds an empty view model; both make-card buttons are enabled only when the current
        /// user holds the TSQX0051 role permission.
        /// </summary>
        public DestineWindow()
        {
            InitializeComponent();
            FastInTime.DisplayDateStart = DateTime.Now;
            FastKeepTime.DisplayDateStart = DateTime.Now;
            StandardInTime.DisplayDateStart = DateTime.Now;
            StandardKeepTime.DisplayDateStart = DateTime.Now;
            StandardOutTime.DisplayDateStart = DateTime.Now;
            Owner = Application.Current.MainWindow;
            if (User.VerifyRolePerm(Constants.TSQX0051))
            {
                Btn_FastMakeCard.IsEnabled = true;
                Btn_SMakeCard.IsEnabled = true;
            }
            else
            {
                Btn_FastMakeCard.IsEnabled = false;
                Btn_SMakeCard.IsEnabled = false;
            }
            _vm = new DestineManagement.ViewModel.DestineViewModel();
            DataContext = _vm;
        }
        /// <summary>
        /// Same setup as the parameterless constructor, but the view model is seeded from the given
        /// RoomMinStateModel.
        /// </summary>
        public DestineWindow(RoomMinStateModel _minmodel)
        {
            InitializeComponent();
            FastInTime.DisplayDateStart = DateTime.Now;
            FastKeepTime.DisplayDateStart = DateTime.Now;
            StandardInTime.DisplayDateStart = DateTime.Now;
            StandardKeepTime.DisplayDateStart = DateTime.Now;
            StandardOutTime.DisplayDateStart = DateTime.Now;
            Owner = Application.Current.MainWindow;
            if (User.VerifyRolePerm(Constants.TSQX0051))
            {
                Btn_FastMakeCard.IsEnabled = true;
                Btn_SMakeCard.IsEnabled = true;
            }
            else
            {
                Btn_FastMakeCard.IsEnabled = false;
                Btn_SMakeCard.IsEnabled = false;
            }
            _vm = new DestineManagement.ViewModel.DestineViewModel(_minmodel);
            DataContext = _vm;


        }

        /// <summary>
        /// The button is disabled while FastSave runs so a second click cannot submit twice; on
        /// failure it is re-enabled so the user can correct the form and retry.
        /// </summary>
        private void Btn_FastSave_Click(object sender, RoutedEventArgs e)
        {
            Btn_FastSave.IsEnabled = false;
            _vm = (DataContext as ViewModel.DestineViewModel);
            if (_vm.FastSave())
            {
                this.Close();

            }
            else
            {
                Btn_FastSave.IsEnabled = true;
            }


        }

        private void Btn_FastCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Btn_FastMakeCard_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Same pattern as the fast save, using StandardDestineSave.
        /// </summary>
        private void Btn_StandardSave_Click(object sender, RoutedEventArgs e)
        {
            Btn_StandardSave.IsEnabled = false;
            _vm = (DataContext as ViewModel.DestineViewModel);
            if (_vm.StandardDestineSave())
            {
                this.Close();

            }
            else
            {
                Btn_StandardSave.IsEnabled = true;
            }

        }

        private void Btn_StandardCancel_Click(object sender, RoutedEventArgs e)
        {

            this.Close();
        }

        private void Btn_SMakeCard_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Switches to fast mode; StandardDestineCheck_OnChecked below reverses exactly these
        /// changes.
        /// </summary>
        private void FastDestineCheck_OnChecked(object sender, RoutedEventArgs e)
        {
            DestineView.Header = "快速预定";
            if (FastDestineGrid != null && StandardDestineGrid != null)
            {
                FastDestineGrid.Visibility = Visibility.Visible;
                StandardDestineGrid.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// The delete button lives in a row template, so its DataContext is that row's
        /// ResserveRoomModel, handed to DeleteRoom for the fast list.
        /// </summary>
        private void DelFastButton_OnClick(object sender, RoutedEventArgs e)
        {
            RadButton _Btn = sender as RadButton;
            _vm = (DataContext as ViewModel.DestineViewModel);
            _vm.DeleteRoom(_Btn.DataContext as Model.UserModels.ResserveRoomModel);
        }

        /// <summary>
        /// Standard-list counterpart of the fast delete, passing the row to DeleteStandarRoom.
        /// </summary>
        private void DelStandarButton_OnClick(object sender, RoutedEventArgs e)
        {
            RadButton _Btn = sender as RadButton;
            _vm = (DataContext as ViewModel.DestineViewModel);
            _vm.DeleteStandarRoom(_Btn.DataContext as Model.UserModels.ResserveRoomModel);
        }

        private void StandardDestineCheck_OnChecked(object sender, RoutedEventArgs e)
        {
            DestineView.Header = "标准预定";
            if (FastDestineGrid != null && StandardDestineGrid != null)
            {
                FastDestineGrid.Visibility = Visibility.Collapsed;
                StandardDestineGrid.Visibility = Visibility.Visible;
            }
        }

        private void BtnSelectCustormer_Click(object sender, RoutedEventArgs e)
        {
            // Opens the guest picker modally with State 1; the chosen guest arrives through the
            // ReturnSelect event handled below.
            SelectKY selectVm = new SelectKY(new GuestState { State = 1 });
            selectVm.ReturnSelect += selectVm_SelectCustormerSelect;
            selectVm.ShowDialog();
        }

        /// <summary>
        /// Copies the picked customer into the view model; when neither the hour nor the
        /// preferential standard is set, the normal standard is switched on before ChangedCust is
        /// called.
        /// </summary>
        void selectVm_SelectCustormerSelect(object sender, EventArgs e)
        {
            if (_vm == null)
            {
                _vm =
           (this.DataContext as DestineManagement.ViewModel.DestineViewModel);
            }
            _vm.SelectCustomer = ((sender as SelectKY).DataContext as SelectKyViewMode).SelectCustomer;
            if (!_vm.HourStandard && !_vm.PreferentialStandard)
            {
                _vm.NormalStandard = true;
            }
            _vm.ChangedCust();


        }

        private void Btn_AddRoom_Click(object sender, EventArgs e)
        {
            _vm =
            (this.DataContext as DestineManagement.ViewModel.DestineViewModel);

             // New fast rows start with amount 1 and the FJFASK house plan; the standard add
             // handler below sets no house plan.
             var r = new TUReserveRoom { _amount = 1 };
            _vm._UReserveRoomList.Add(new ResserveRoomModel()
            {
                _ReserveRoom = r,
                _SelectHousePlan=Common.Constants.FJFASK

            });

            _vm.ChangedCust();
            
        }

        private void Btn_AddStandardRoom_Click(object sender, EventArgs e)
        {
            _vm =
            (this.DataContext as DestineManagement.ViewModel.DestineViewModel);

            var r = new TUReserveRoom { _amount = 1 };
            _vm._StandardDestineRoomList.Add(new ResserveRoomModel()
            {
                _ReserveRoom = r

            });
            _vm.ChangedCust();
        }

        /// <summary>
        /// Customer and group name exclude each other: typing a customer locks the group box, and
        /// clearing it unlocks the box again.
        /// </summary>
        private void BtnCustormer_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(TbCustormer.Text))
            {
                Tb_GroupName.IsEnabled = false;
            }
            else
            {
                Tb_GroupName.IsEnabled = true;
            }
        }

        private void Tb_GroupName_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Typing a group name locks both the customer box and its select button; clearing the
            // name unlocks them.
            if (!string.IsNullOrWhiteSpace(Tb_GroupName.Text))
            {
                TbCustormer.IsEnabled = false;
                BtnSelectCustormer.IsEnabled = false;
            }
            else
            {
                TbCustormer.IsEnabled = true;
                BtnSelectCustormer.IsEnabled = true;
            }
        }

        //单个房间预定
        private void Btn_SelectRoom_Click(object sender, EventArgs e)
        {
            _vm =
               (this.DataContext as DestineManagement.ViewModel.DestineViewModel);

            // Row comes from the button's DataContext; it takes the fast reservation's check-in
            // time, and _daynum must have a value here, since .Value on an empty nullable throws.
            var item = (sender as RadButton).DataContext as ResserveRoomModel;
            item._in_time = _vm._FastuReserve._in_time;
            _days = _vm._FastuReserve._daynum.Value;
            SelctRoomMethod(item, _vm._UReserveRoomList);
        }
        //单个房间预定
        private void Btn_Standard_SelectRoom_Click(object sender, EventArgs e)
        {
            _vm =
            (this.DataContext as DestineManagement.ViewModel.DestineViewModel);

            // Standard-form counterpart: check-in time and day count come from _uReserve instead
            // of _FastuReserve.
            var item = (sender as RadButton).DataContext as ResserveRoomModel;
            item._in_time = _vm._uReserve._in_time;
            _days = _vm._uReserve._daynum.Value;
            SelctRoomMethod(item, _vm._StandardDestineRoomList);
        }
        /// <summary>
        /// Opens the picker for the row's room type, then binds the first picked room to item,
        /// adjusts its amount and appends a row per remaining room, choosing the branch by whether
        /// fewer, more or exactly as many rooms were picked as item's amount.
        /// </summary>
        public void SelctRoomMethod(ResserveRoomModel item, ObservableCollection<ResserveRoomModel> _distineroomlist)
        {

            if (_vm == null)
            {
                _vm =
              (this.DataContext as DestineManagement.ViewModel.DestineViewModel);
            }

            // item._SelectrRoomType must be set, since its code filters the picker; the booking
            // time and _days limit the picker to that stay.
            var selectroomvm = new SelectRoom(new SelectRoomPar { Roomtype_code = item._SelectrRoomType._room_type_code, SelectBoxType = true, IsBook = true, BookTime = item._in_time, Days = _days,SelectRoomType="1" });

            // ShowDialog blocks until the picker closes, so the selection read below is final.
            selectroomvm.ShowDialog();



            var selectroomlist = (selectroomvm.DataContext as SelectRoomViewModel).SelectRoomClientObc;

            // Removes the "(预离)" tag from each picked room number on the picker's own objects
            // before the numbers are compared or stored below.
            foreach (var roomClient in selectroomlist)
            {
                if (roomClient.Room._room_no.Contains("(预离)"))
                {
                    roomClient.Room._room_no = roomClient.Room._room_no.Replace("(预离)", "");
                }

            }
            if (selectroomlist != null && selectroomlist.Count > 0)
            {


                //绑定roomtype
                #region RoomType

                var allRtype = RoomConnect.SearchRRoomType(new TRRoomType());
                // Every room type is copied into one ObservableCollection that item and every row
                // created below share as their combo-box source.
                var allrtyps = new ObservableCollection<TRRoomType>();
                foreach (var tr in allRtype)
                {
                    allrtyps.Add(tr);
                }
                item._rRoomTypeList = allrtyps;
                // item's room type follows the first picked room, whatever type the row had
                // before.
                item._SelectrRoomType = allrtyps.FirstOrDefault(r => r._room_type_code.Equals(selectroomlist[0].TRoomType._room_type_code));
                item._RoomTypeTitle = selectroomlist[0].RoomType;
                item._ReserveRoom._roomtype_code = selectroomlist[0].TRoomType._room_type_code;
                // The row takes the view model's first check-in standard; the new rows below copy
                // its code, name, room code and price from it.
                item._SelectStandard = _vm.CheckInStandardObc.FirstOrDefault();
                //项目添加价格
                var price = item._ReserveRoom._price;
                var count = item._ReserveRoom._amount.Value;


                var roomdistinct = _distineroomlist.Where(p => p._RoomNumber == selectroomlist[0].Room._room_no);
                // The first picked room goes on item only when enough rooms were picked and no row
                // already holds that number; e.g. amount 1, picked 101 and 102, neither listed,
                // gives item room 101.
                if (selectroomlist.Count >= count && roomdistinct.Count() <= 0)
                {
                    item._RoomNumber = selectroomlist[0].Room._room_no;

                    item.IsAmount = false;
                    item._ReserveRoom._room_code = selectroomlist[0].Room._room_code;

                }

                // For order type "6" processing stops here, so the amount stays unchanged and no
                // further rows are added.
                if (_vm._uReserve._order_type == "6")
                {
                    return;
                }
                // New amount is the unpicked remainder, never below 1: amount 5 with 2 picked
                // gives 3; amount 2 with 3 picked gives -1, stored as 1.
                item._ReserveRoom._amount = count - selectroomlist.Count > 0 ? count - selectroomlist.Count : 1;
                // Fewer rooms than requested: item got no room at 356 and stays a pending row for
                // the remainder, while each picked room, index 0 included, gets its own row;
                // amount 5 with 2 picked leaves item at 3 plus two new rows.
                if (selectroomlist.Count < count)
                {

                    for (int i = 0; i < selectroomlist.Count; i++)
                    {
                        var selectmodel = new ResserveRoomModel
                        {
                            _rRoomTypeList = allrtyps,
                            _ReserveRoom = new TUReserveRoom(),
                            _RoomTypeTitle = selectroomlist[0].RoomType,
                            _SelectrRoomType = allrtyps.FirstOrDefault(r => r._room_type_code.Equals(selectroomlist[i].TRoomType._room_type_code)),
                            _SelectStandard = new CheckInStandard()
                        };

                        // Each new row gets its own CheckInStandard holding copies of item's
                        // values, so later edits to one row's standard don't reach the others.
                        selectmodel._SelectStandard.StandardCode = item._SelectStandard.StandardCode;
                        selectmodel._SelectStandard.StandardName = item._SelectStandard.StandardName;
                        selectmodel._SelectHousePlan = item._SelectHousePlan;
                        selectmodel._SelectStandard.RoomCode = item._SelectStandard.RoomCode;
                        selectmodel._RoomNumber = selectroomlist[i].Room._room_no;
                        selectmodel.IsAmount = false;
                        selectmodel._ReserveRoom._room_code = selectroomlist[i].Room._room_code;
                        // Standard's full price wins; otherwise the row inherits item's price
                        // captured above.
                        selectmodel._SelectStandard.FullPrice = item._SelectStandard.FullPrice ?? price;
                        selectmodel._ReserveRoom._price = item._SelectStandard.FullPrice ?? price;
                        selectmodel._ReserveRoom._roomtype_code = selectroomlist[i].TRoomType._room_type_code;
                        selectmodel._ReserveRoom._amount = 1;
                        _distineroomlist.Add(selectmodel);
                    }


                }
                else if (selectroomlist.Count > count)
                {
                    for (var i = 1; i < selectroomlist.Count; i++)
                    {
                        var selectmodel = new ResserveRoomModel
                            {
                                _rRoomTypeList = allrtyps,
                                _ReserveRoom = new TUReserveRoom(),
                                _RoomTypeTitle = selectroomlist[0].RoomType,
                                _SelectrRoomType =
                                    allrtyps.FirstOrDefault(
                                        r => r._room_type_code.Equals(selectroomlist[i].TRoomType._room_type_code)),
                                _SelectStandard = new CheckInStandard()
                            };
                        selectmodel._SelectStandard.StandardCode = item._SelectStandard.StandardCode;
                        selectmodel._SelectStandard.StandardName = item._SelectStandard.StandardName;
                        selectmodel._SelectStandard.RoomCode = item._SelectStandard.RoomCode;
                        selectmodel._SelectHousePlan = item._SelectHousePlan;
                        selectmodel._SelectStandard.FullPrice = item._SelectStandard.FullPrice ?? price;
                        selectmodel._ReserveRoom._price = item._SelectStandard.FullPrice ?? price;


                        if (i < selectroomlist.Count)
                        {
                            selectmodel._RoomNumber = selectroomlist[i].Room._room_no;
                            selectmodel.IsAmount = false;
                            selectmodel._ReserveRoom._room_code = selectroomlist[i].Room._room_code;
                            selectmodel._ReserveRoom._roomtype_code = selectroomlist[i].TRoomType._room_type_code;
                            selectmodel._ReserveRoom._amount = 1;

                        }


                        // p holds rows with the same room number; x narrows that to rows that also
                        // share the room type.
                        var p = _distineroomlist.Where(room => room._RoomNumber == selectmodel._RoomNumber);
                        var x = _distineroomlist.Where(room => room._SelectrRoomType._room_type_code == selectmodel._SelectrRoomType._room_type_code && room._RoomNumber == selectmodel._RoomNumber);

                        // Only a room number not yet listed leads to a row being placed in the
                        // list.
                        if (p.Count() <= 0)
                        {
                            if (x.Count() > selectroomlist.Count)
                            {
                                if (_distineroomlist[i + 1]._RoomNumber == null && _distineroomlist[i + 1]._SelectrRoomType._room_type_code == selectmodel._SelectrRoomType._room_type_code)
                                {
                                    _distineroomlist[i + 1] = selectmodel;
                                }
                                continue;
                            }
                            else
                            {
                                _distineroomlist.Add(selectmodel);
                            }


                        }

                    }
                }
                else if (selectroomlist.Count == count)
                {

                    for (var i = 1; i < selectroomlist.Count; i++)
                    {

                        var selectmodel = new ResserveRoomModel
                        {
                            _rRoomTypeList = allrtyps,
                            _ReserveRoom = new TUReserveRoom(),
                            _RoomTypeTitle = selectroomlist[0].RoomType,
                            _SelectrRoomType = allrtyps.FirstOrDefault(r => r._room_type_code.Equals(selectroomlist[i].TRoomType._room_type_code)),
                            _SelectStandard = new CheckInStandard()
                        };
                        selectmodel._SelectStandard.StandardCode = item._SelectStandard.StandardCode;
                        selectmodel._SelectStandard.StandardName = item._SelectStandard.StandardName;
                        selectmodel._SelectStandard.RoomCode = item._SelectStandard.RoomCode;
                        selectmodel._SelectHousePlan = item._SelectHousePlan;
                        selectmodel._SelectStandard.FullPrice = item._SelectStandard.FullPrice ?? price;
                        selectmodel._RoomNumber = selectroomlist[i].Room._room_no;
                        selectmodel.IsAmount = false;
                        selectmodel._ReserveRoom._room_code = selectroomlist[i].Room._room_code;
                        selectmodel._ReserveRoom._roomtype_code = selectroomlist[i].TRoomType._room_type_code;
                        selectmodel._ReserveRoom._amount = 1;
                        selectmodel._ReserveRoom._price = item._SelectStandard.FullPrice ?? price;
                        var distinct = _distineroomlist.Where(p => p._RoomNumber == selectmodel._RoomNumber);



                        if (distinct.Count() <= 0)
                        {

                            _distineroomlist.Add(selectmodel);
                        }

                    }
                    
                }
                #endregion

            }

        }
        //绑定房型的控件
        public void RoomType_SelectChanged(object sender, EventArgs e)
        {

            // Standard-row room type change: the price is recomputed only for credit check-in,
            // while roomNoChanged always runs for the row.
            if (_vm == null)
            {
                _vm =
            (this.DataContext as DestineManagement.ViewModel.DestineViewModel);
            }
            var item = (sender as RadComboBox).DataContext as ResserveRoomModel;
            if (_vm.IsCreditCheckIn)
            {
                _vm.PriceChanged(item);
            }
            _vm.roomNoChanged(item);
        }
        //绑定房型的控件

        public void FastRoomType_SelectionChanged(object sender, EventArgs e)
        {
            // Fast-row room type change; sender's DataContext is the row whose combo box fired.
            if (_vm == null)
            {
                _vm =
            (this.DataContext as DestineManagement.ViewModel.DestineViewModel);
            }

            var item = (sender as RadComboBox).DataContext as ResserveRoomModel;

            if (item != null)
            {
                // A row without a room type is rejected with a message before any price work.
                if (item._SelectrRoomType == null)
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "房型没设置请设置房型" });
                    return;
                }
                _vm.FastPriceChanged(item);
                _vm.roomNoChanged(item);
                // Price editing on the row is allowed only when its house plan is FJFASGFJ; any
                // other plan locks it.
                if (item._SelectHousePlan != Common.Constants.FJFASGFJ)
                {
                    item.IsChangedPrice = false;
                    
                }
                else {
                    item.IsChangedPrice = true; 
                }
               

            }
        }

        /// <summary>
        /// Standard check-out becomes check-in plus the typed days; e.g. check-in on the 10th with
        /// 3 gives the 13th, and nothing happens if either value is missing.
        /// </summary>
        private void Days_KeyUp(object sender, KeyEventArgs e)
        {
            var day = (sender as RadNumericUpDown).Value;
            if (day == null || StandardInTime.SelectedValue == null) return;
            StandardOutTime.SelectedValue= StandardInTime.SelectedValue.Value.AddDays(day.Value);
            StandardOutTime.Focus();
        }
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, which is why the handler
        /// below goes through the Dispatcher; the interval is 2000 ms.
        /// </summary>
        Timer timer = new Timer(2000);
        /// <summary>
        /// Opens the tip popup and starts the timer that closes it about two seconds later; marking
        /// the event handled stops the key-up from bubbling to parent elements.
        /// </summary>
        private void UIElement_OnKeyUp(object sender, KeyEventArgs e)
        {
            tipPopup.IsOpen = true;
            timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
            timer.Start();
            e.Handled = true;
        }

        private void timer_Elapsed(object sender, ElapsedEventArgs e)
        {

            // Stopping first makes each start fire once; Invoke then runs ClosePopup on the UI
            // thread, the only thread allowed to touch the popup.
            timer.Stop();

            this.Dispatcher.Invoke(
              DispatcherPriority.Normal,
              new Action(ClosePopup));
        }
        private void ClosePopup()
        {
            tipPopup.IsOpen = false;
        }


    }
}
