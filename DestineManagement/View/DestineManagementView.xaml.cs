/*
 * Shows the reservation management list and keeps it in step with the view model, which holds the
 * loaded reservations, the time-slot filter list and the chosen date-range option. Each button or
 * selection handler first gets the view model from DataContext, then acts on it. The action is
 * either a modal dialog or a view-model call for the row's DestineManagementBusModel. Afterwards
 * the list is reloaded: CheckTimeRefresh when any time slot is ticked, otherwise a query chosen by
 * the selected date range. When a system constant parses to 1, the constructor also starts a
 * background thread that polls every 500 ms on the UI dispatcher. Each pass auto-cancels
 * reservations whose keep time has passed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using DestineManagement.ViewModel;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Prism.Regions;
using Common;
using Common.Control;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using System.Threading;
using System.Windows.Threading;
using Model.UserModels;
using DestineManagement.Bussiness;
using DestineManagement.ChildWindow;
using Model.ServiceConnect;
using Common.ShowWindow;
using Model.UserService;
using Model.HotelService;
using Common.Event;

namespace DestineManagement.View
{
    /// <summary>
    /// DestineManagementView.xaml 的交互逻辑
    /// </summary>
    public partial class DestineManagementView : UserControl
    {
        /// <summary>
        /// Cached view model; most handlers overwrite it from DataContext on entry, and the polling
        /// thread reassigns it on every pass.
        /// </summary>
        DestineManagementViewModel _vm = null;
        RadButton _rab = null;

        /// <summary>
        /// Builds the view model before InitializeComponent and assigns it as DataContext
        /// afterwards, so the XAML bindings resolve against it once loaded.
        /// </summary>
        public DestineManagementView(IUnityContainer container, IRegionManager regionManager)
        {
            _vm = new DestineManagementViewModel(container, regionManager);
            InitializeComponent();
            DataContext = _vm;
            // Reads the auto-cancel constant through HotelConnect; First() throws when the search
            // returns nothing and int.Parse throws when the value is not an integer, so
            // construction fails in either case.
            _ydtime = int.Parse((HotelConnect.SearchHSysConstant(new THSysConstant(){_name="客房预订自动取消"})).First()._first_value);
            // The polling thread runs only when the value is exactly 1, so AupdateReserve always
            // adds 1 minute to each keep time; any other value disables auto-cancel.
            if (_ydtime == 1)
            {
                _thread = new Thread(AupdateReserve);
                // As a background thread it does not keep the process alive after the UI exits,
                // since its loop never ends on its own.
                _thread.IsBackground = true;
                _thread.Start();
            }
        }

        /// <summary>
        /// 离店预订弹出窗体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_Destine_Click(object sender, RoutedEventArgs e)
        {
            // Re-reads the view model so the handler uses whatever DataContext currently holds.
            _vm = this.DataContext as DestineManagementViewModel;
            // The parameterless DestineWindow is used for a new reservation, unlike the edit
            // handlers, which pass an existing row.
            DestineWindow ds = new DestineWindow();
            // ShowDialog blocks until the window closes, so the reload below sees any reservation
            // saved in it.
            ds.ShowDialog();
            // Ticked time slots take priority over the date-range option when deciding how to
            // reload.
            if (_vm._DestineTimeList.Where(o => o._IsChecked).Count() > 0)
            {
                _vm.CheckTimeRefresh(Constants.PageIndex, Constants.Pagesize);
            }
            else
            {
                DateTime time1 = DateTime.Now;
                DateTime time2 = DateTime.Now.AddDays(15);
                // Only three option texts are handled; any other value matches no case and skips
                // the reload.
                switch (_vm.SelectOrderDate.OrderDate)
                {
                    case "最近15天":
                        _vm.Refresh(Constants.PageIndex, Constants.Pagesize);
                        break;
                    case "前15天":
                        // Range runs from 15 days ago through yesterday, so today is excluded.
                        time1 = DateTime.Now.AddDays(-15);
                        time2 = DateTime.Now.AddDays(-1);
                        // Resets the pager to the first page so results are not shown from a page
                        // that may no longer exist after the range changes.
                        DataPager1.PageIndex = Constants.PageIndex;
                        if(_vm!=null)
                                _vm.QueryReserveList(time1, time2, DataPager1.PageIndex, Constants.Pagesize);
                        break;
                    case "15天后":
                        // Range runs from 16 to 196 days ahead, a 180-day window that starts the
                        // day after the 15-day default ends.
                        time1 = DateTime.Now.AddDays(16);
                        time2 = DateTime.Now.AddDays(196);
                        DataPager1.PageIndex = Constants.PageIndex;
                        if(_vm!=null)
                            _vm.QueryReserveList(time1, time2, DataPager1.PageIndex, Constants.Pagesize);
                        break;
                }
            }
        }

        /// <summary>
        /// 点击全选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ck_allselect_Click(object sender, RoutedEventArgs e)
        {
            _vm = this.DataContext as DestineManagementViewModel;

            // Tick or untick every time slot to match the select-all box; nothing is changed when
            // the list is null or empty.
            if (_vm._DestineTimeList != null && _vm._DestineTimeList.Count > 0)
            {
                if (ck_allselect.IsChecked == true)
                {
                    foreach (DestineTimeBusModel _item in _vm._DestineTimeList)
                    {
                        _item._IsChecked = true;
                    }
                }
                else
                {
                    foreach (DestineTimeBusModel _item in _vm._DestineTimeList)
                    {
                        _item._IsChecked = false;
                    }
                    //点击 选择日期设置默认值
                    _vm.SelectOrderDate = _vm.OrderDateList.FirstOrDefault(x => x.OrderDate == "最近15天");
                }
            }
            // Reloads with the time-slot filter whether the box was ticked or cleared, after
            // unticking has also reset the date option to the default 15-day range.
            _vm.CheckTimeRefresh(Constants.PageIndex, Constants.Pagesize);
        }
        
        /// <summary>
        /// 分时段上的每个checkbox的点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ck_ckroom_Click(object sender, RoutedEventArgs e)
        {
            CheckBox c = sender as CheckBox;
            _vm = this.DataContext as DestineManagementViewModel;
            // The checkbox's DataContext is the time-slot row it belongs to; the handler does
            // nothing if that is not a DestineTimeBusModel.
            DestineTimeBusModel d = c.DataContext as DestineTimeBusModel;
            if (d != null)
            {
                // The handler treats d._IsChecked as the box's state after the click.
                if (d._IsChecked)
                {
                    // Ticks select-all only once no slot is left unticked, e.g. ticking the last
                    // of 4 unticked slots leaves a count of 0.
                    if (_vm._DestineTimeList.Where(o => !o._IsChecked).Count() == 0)
                    {
                        ck_allselect.IsChecked = true;
                    }
                }
                else
                {
                    // Any unticked slot clears the select-all box.
                    if (_vm._DestineTimeList.Where(o => !o._IsChecked).Count() > 0)
                    {
                        ck_allselect.IsChecked = false;
                    }
                    // Unticking a slot also restores the default date option, as the select-all
                    // handler does.
                    _vm.SelectOrderDate = _vm.OrderDateList.FirstOrDefault(x => x.OrderDate == "最近15天");
                }
                // With no slot ticked, the plain Refresh reloads the default list instead of the
                // time-slot query.
                if (_vm._DestineTimeList.Where(o => o._IsChecked).Count() > 0)
                {
                    _vm.CheckTimeRefresh(Constants.PageIndex, Constants.Pagesize);
                }
                else
                {
                    _vm.Refresh(Constants.PageIndex, Constants.Pagesize);
                }
            }
        }

        #region 修改预定信息的3个按钮的事件
        /// <summary>
        /// 点击确认
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_Update_Click(object sender, RoutedEventArgs e)
        {
            _vm = this.DataContext as DestineManagementViewModel;
            RadButton rab = sender as RadButton;
            DestineManagementBusModel d = rab.DataContext as DestineManagementBusModel;
            // Fetches the reservation again by order number so the dialog edits current data
            // rather than the grid's possibly stale copy.
            ObservableCollection<TUReserve> list1 = UserConnect.SearchUReserve(new TUReserve(){_order_no = d._Reserve._order_no});
            if (list1.Count > 0)
            {
                // The row keeps its old reservation when the search finds nothing.
                d._Reserve = list1.First();
            }
            // Room lines are loaded the same way and replace the row's list only when at least one
            // is returned.
            ObservableCollection<ResserveRoomModel> list = UserConnect.SelectDestineRoom(new TUReserve() { _order_no = d._Reserve._order_no });
            if (list.Count > 0)
            {
                d._ReserveRoomList = list;
            }
            // Passing the row opens the dialog on this existing reservation instead of a new one.
            DestineWindow da = new DestineWindow(d);
            da.ShowDialog();

            // Same reload rule as after creating a reservation: ticked slots first, otherwise the
            // selected date range.
            if (_vm._DestineTimeList.Where(o => o._IsChecked).Count() > 0)
            {
                _vm.CheckTimeRefresh(Constants.PageIndex, Constants.Pagesize);
            }
            else
            {
                DateTime time1 = DateTime.Now;
                DateTime time2 = DateTime.Now.AddDays(15);
                switch (_vm.SelectOrderDate.OrderDate)
                {
                    case "最近15天":
                        _vm.Refresh(Constants.PageIndex, Constants.Pagesize);
                        break;
                    case "前15天":
                        time1 = DateTime.Now.AddDays(-15);
                        time2 = DateTime.Now.AddDays(-1);
                        DataPager1.PageIndex = Constants.PageIndex;
                        if(_vm!=null)
                                _vm.QueryReserveList(time1, time2, DataPager1.PageIndex, Constants.Pagesize);
                        break;
                    case "15天后":
                        time1 = DateTime.Now.AddDays(16);
                        time2 = DateTime.Now.AddDays(196);
                        DataPager1.PageIndex = Constants.PageIndex;
                        if(_vm!=null)
                                _vm.QueryReserveList(time1, time2, DataPager1.PageIndex, Constants.Pagesize);
                        break;
                }
            }
        }
        
        /// <summary>
        /// 联房
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_TownHouse_Click(object sender, RoutedEventArgs e)
        {
            _vm = this.DataContext as DestineManagementViewModel;
            RadButton rab = sender as RadButton;
            DestineManagementBusModel d = rab.DataContext as DestineManagementBusModel;
            ObservableCollection<TUReserve> list1 = UserConnect.SearchUReserve(new TUReserve() { _order_no = d._Reserve._order_no });
            if (list1.Count > 0)
            {
                d._Reserve = list1.First();
            }
            ObservableCollection<ResserveRoomModel> list = UserConnect.SelectDestineRoom(new TUReserve() { _order_no = d._Reserve._order_no });
            if (list.Count > 0)
            {
                d._ReserveRoomList = list;
            }
            // Identical to the confirm handler: refresh the row from the service, edit it modally,
            // then reload.
            DestineWindow da = new DestineWindow(d);
            da.ShowDialog();

            if (_vm._DestineTimeList.Where(o => o._IsChecked).Count() > 0)
            {
                _vm.CheckTimeRefresh(Constants.PageIndex, Constants.Pagesize);
            }
            else
            {
                DateTime time1 = DateTime.Now;
                DateTime time2 = DateTime.Now.AddDays(15);
                switch (_vm.SelectOrderDate.OrderDate)
                {
                    case "最近15天":
                        _vm.Refresh(Constants.PageIndex, Constants.Pagesize);
                        break;
                    case "前15天":
                        time1 = DateTime.Now.AddDays(-15);
                        time2 = DateTime.Now.AddDays(-1);
                        DataPager1.PageIndex = Constants.PageIndex;
                        if(_vm!=null)
                                _vm.QueryReserveList(time1, time2, DataPager1.PageIndex, Constants.Pagesize);
                        break;
                    case "15天后":
                        time1 = DateTime.Now.AddDays(16);
                        time2 = DateTime.Now.AddDays(196);
                        DataPager1.PageIndex = Constants.PageIndex;
                        if(_vm!=null)
                                _vm.QueryReserveList(time1, time2, DataPager1.PageIndex, Constants.Pagesize);
                        break;
                }
            }
        }

        /// <summary>
        /// 点取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_Cancel_Click(object sender, RoutedEventArgs e)
        {
            _vm = this.DataContext as DestineManagementViewModel;
            RadButton rab = sender as RadButton;
            DestineManagementBusModel d = rab.DataContext as DestineManagementBusModel;
            // Toggles the reservation state: YDZT0 becomes YDZT1, and any other state is set back
            // to YDZT0.
            if (d._Reserve._state.Equals(Constants.YDZT0))
            {
                _vm.CanCelDestine(d, Constants.YDZT1);
            }
            else
            {
                _vm.CanCelDestine(d, Constants.YDZT0);
            }
            // Reloads with the time-slot filter unconditionally, even when no slot is ticked.
            _vm.CheckTimeRefresh(Constants.PageIndex, Constants.Pagesize);

            // A second reload by date range always follows, so both queries run after every cancel
            // click, in this order.
            DateTime time1 = DateTime.Now;
            DateTime time2 = DateTime.Now.AddDays(15);
            switch (_vm.SelectOrderDate.OrderDate)
            {
                case "最近15天":
                    _vm.Refresh(Constants.PageIndex, Constants.Pagesize);
                    break;
                case "前15天":
                    time1 = DateTime.Now.AddDays(-15);
                    time2 = DateTime.Now.AddDays(-1);
                    DataPager1.PageIndex = Constants.PageIndex;
                    if(_vm!=null)
                                _vm.QueryReserveList(time1, time2, DataPager1.PageIndex, Constants.Pagesize);
                    break;
                case "15天后":
                    time1 = DateTime.Now.AddDays(16);
                    time2 = DateTime.Now.AddDays(196);
                    DataPager1.PageIndex = Constants.PageIndex;
                    if(_vm!=null)
                                _vm.QueryReserveList(time1, time2, DataPager1.PageIndex, Constants.Pagesize);
                    break;
            }
        }

        /// <summary>
        /// 点NoShow
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_NoShow_Click(object sender, RoutedEventArgs e)
        {
            _vm = this.DataContext as DestineManagementViewModel;
            RadButton rab = sender as RadButton;
            // Order type 6 with no guarantee amount (null or 0) is refused with a message and no
            // reload; the check below then needs a non-null amount and a last-arrival time.
            DestineManagementBusModel d = rab.DataContext as DestineManagementBusModel;
            //支付宝、微信线上信用住订单 弹出提示提示“该线上信用住订单为无担保订单,不允许NoShow!” , 不允许noshow 操作
            if (d._Reserve._order_type == "6" && (d._Reserve._guarantee_amount == null || d._Reserve._guarantee_amount == 0))
            {
                EventHandlerArgs args;
                CustomShowMessage.ShowMessage(null, args = new EventHandlerArgs() { Message = "该线上信用住订单为无担保订单,不允许NoShow!" });
                return;
            }

            //支付宝线上信用住订单
            //如果小于今天的则   提示
            if (d._Reserve._order_type == "6" && d._Reserve._last_arrival_datetime.HasValue && d._Reserve._guarantee_amount != null)
            {
                // Only a last-arrival date before today goes on to NoShow; for type 6 with arrival
                // today or later, no NoShow call is made and the list is only reloaded.
                if (d._Reserve._last_arrival_datetime.Value.Date < DateTime.Now.Date)
                {
                    EventHandlerArgs args;
                    // The confirmation shows the guarantee amount; closing the box (null) counts
                    // the same as declining.
                    bool? returnResult = UMessageBox.Show(Constants.TOOLTIPTITLE, "该订单为线上信用住订单,担保费:" + d._Reserve._guarantee_amount + "元,确定要NoShow吗?");

                    if (returnResult == null || !(bool)returnResult)
                    {
                        return;
                    }

                    // Type-6 orders go through HotelConnect.SaveNoShowAliCreditOrder instead of
                    // the view model's ChangedStateNoShow.
                    string result = HotelConnect.SaveNoShowAliCreditOrder(d._Reserve._order_no);

                    // Success is detected only by an exact match with Constants.SUCCESS.
                    if (result == Constants.SUCCESS)
                        CustomShowMessage.ShowMessage(null, args = new EventHandlerArgs() { Message = "线上信用住订单NoShow操作成功" });
                    else
                    {
                        CustomShowMessage.ShowMessage(null, args = new EventHandlerArgs() { Message = "操作失败,请检查" });
                        // On failure the method returns before reloading, so the grid keeps its
                        // current rows.
                        return;
                    }
                }
            }
            else
            {
                // Reached for every order that is not type 6, and for type 6 without a
                // last-arrival time.
                _vm.ChangedStateNoShow(d);
            }

            // Reloads by date range only; ticked time slots are not consulted here.
            DateTime time1 = DateTime.Now;
            DateTime time2 = DateTime.Now.AddDays(15);
            switch (_vm.SelectOrderDate.OrderDate)
            {
                case "最近15天":
                    _vm.Refresh(Constants.PageIndex, Constants.Pagesize);
                    break;
                case "前15天":
                    time1 = DateTime.Now.AddDays(-15);
                    time2 = DateTime.Now.AddDays(-1);
                    DataPager1.PageIndex = Constants.PageIndex;
                    if(_vm!=null)
                                _vm.QueryReserveList(time1, time2, DataPager1.PageIndex, Constants.Pagesize);
                    break;
                case "15天后":
                    time1 = DateTime.Now.AddDays(16);
                    time2 = DateTime.Now.AddDays(196);
                    DataPager1.PageIndex = Constants.PageIndex;
                    if(_vm!=null)
                                _vm.QueryReserveList(time1, time2, DataPager1.PageIndex, Constants.Pagesize);
                    break;
            }
        }
        #endregion

        #region 设置房间
        /// <summary>
        /// 双击展开回调事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadGv_DestineDetailed_RowDetailsVisibilityChanged(object sender, GridViewRowDetailsEventArgs e)
        {
            _vm = this.DataContext as DestineManagementViewModel;
            // Room lines are loaded only when details are expanded, not when they collapse.
            if (e.Visibility == Visibility.Visible)
            {
                DestineManagementBusModel d =
                   ((GridViewRow)e.Row).DataContext as DestineManagementBusModel;
                // Fills the expanded row's room list from the view model.
                _vm.GetReserveRoomList(d);
            }
        }

        /// <summary>
        /// 切换单据展示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadTabControl_SelectionChanged(object sender, RadSelectionChangedEventArgs e)
        {
            _vm = this.DataContext as DestineManagementViewModel;
            RadTabControl rtc = sender as RadTabControl;
            // Reloads room lines for the grid's selected row only when the first tab becomes
            // active and a row is selected.
            if (rtc.SelectedIndex == 0)
            {
                DestineManagementBusModel d
                    = RadGv_DestineDetailed.SelectedItem as DestineManagementBusModel;
                if (d != null)
                {
                    _vm.GetReserveRoomList(d);
                }
            }

        }
        #endregion

        #region 分页事件
        private void dataPager1_PageChanged(object sender, PageChangedEventArgs e)
        {
            // The view model is fetched only when none is cached, unlike most other handlers.
            if(_vm==null)
                _vm = this.DataContext as DestineManagementViewModel;
            if (_vm != null)
            {
                // Follows the same filter priority as the other reloads but uses the pager's new
                // page index.
                if (_vm._DestineTimeList.Where(o => o._IsChecked).Count() > 0)
                {
                    // The pager is not reset here; the requested page is passed straight through.
                    _vm.CheckTimeRefresh(e.CurrentPageIndex, Constants.Pagesize);
                }
                else
                {
                    DateTime time1 = DateTime.Now;
                    DateTime time2 = DateTime.Now.AddDays(15);
                    switch (_vm.SelectOrderDate.OrderDate)
                    {
                        case "最近15天":
                            // For the default range, Refresh loads the requested page of the
                            // standard list.
                            _vm.Refresh(e.CurrentPageIndex, Constants.Pagesize);
                            break;
                        case "前15天":
                            time1 = DateTime.Now.AddDays(-15);
                            time2 = DateTime.Now.AddDays(-1);
                            if(_vm!=null)
                                _vm.QueryReserveList(time1, time2, e.CurrentPageIndex, Constants.Pagesize);
                            break;
                        case "15天后":
                            time1 = DateTime.Now.AddDays(16);
                            time2 = DateTime.Now.AddDays(196);
                            if(_vm!=null)
                            _vm.QueryReserveList(time1, time2, e.CurrentPageIndex, Constants.Pagesize);
                            break;
                    }
                }
            }
        }
        #endregion

        #region 删除预订房间和自动取消预订单
        /// <summary>
        /// 删除预订房间
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_ReserveRoomCancel_Click(object sender, RoutedEventArgs e)
        {
            // Fetches the view model only when none is cached.
            if (_vm == null)
                _vm = this.DataContext as DestineManagementViewModel;
            RadButton rab = sender as RadButton;
            ResserveRoomModel d =
                rab.DataContext as ResserveRoomModel;
            // Deletes the clicked room line, whose DataContext is its ResserveRoomModel.
            _vm.DeleteReserveRoom(d);

            // Reloads by date range without checking ticked time slots.
            DateTime time1 = DateTime.Now;
            DateTime time2 = DateTime.Now.AddDays(15);
            switch (_vm.SelectOrderDate.OrderDate)
            {
                case "最近15天":
                    _vm.Refresh(Constants.PageIndex, Constants.Pagesize);
                    break;
                case "前15天":
                    time1 = DateTime.Now.AddDays(-15);
                    time2 = DateTime.Now.AddDays(-1);
                    DataPager1.PageIndex = Constants.PageIndex;
                    if(_vm!=null)
                                _vm.QueryReserveList(time1, time2, DataPager1.PageIndex, Constants.Pagesize);
                    break;
                case "15天后":
                    time1 = DateTime.Now.AddDays(16);
                    time2 = DateTime.Now.AddDays(196);
                    DataPager1.PageIndex = Constants.PageIndex;
                    if(_vm!=null)
                                _vm.QueryReserveList(time1, time2, DataPager1.PageIndex, Constants.Pagesize);
                    break;
            }
        }
        #endregion

        #region 自动取消预订单
        /// <summary>
        /// 自动取消预订单的线程
        /// </summary>
        #region
        Thread _thread = null;
        /// <summary>
        /// Loops forever; each pass runs on the UI thread through the Dispatcher and then sleeps
        /// 500 ms on this worker thread.
        /// </summary>
        void AupdateReserve()
        {
            while (true)
            {
                // Invoke is synchronous, so the worker waits while the UI thread scans the list
                // and makes the HotelConnect calls below.
                this.Dispatcher.Invoke(new Action(delegate
                    {
                        _vm = this.DataContext as DestineManagementViewModel;
                        if (_vm != null)
                        {
                            // Rows whose reservation has no keep time are never auto-cancelled.
                            var oo = _vm._ReserveBusList.Where(p => p._Reserve._keep_time == null);
                            // Stops this pass when no row has a keep time, including when the list
                            // is empty (0 equals 0).
                            if (oo.Count() == _vm._ReserveBusList.Count())
                                return;

                            // A row is due once keep time plus _ydtime minutes has passed; e.g. a
                            // keep time of 18:00 with _ydtime 1 becomes due at 18:01.
                            IEnumerable<DestineManagementBusModel> a
                                = _vm._ReserveBusList.Where(item => item._Reserve._keep_time.HasValue && item._Reserve._keep_time.Value.AddMinutes(_ydtime) <= DateTime.Now);
                            foreach (DestineManagementBusModel d in a)
                            {
                                // Looks up account entries under the reservation's order number;
                                // this search runs even for type-6 orders, which are skipped next.
                                ObservableCollection<THAccounts> list = HotelConnect.SearchHAccounts(new THAccounts() { _no = d._Reserve._order_no });
                                // Type-6 orders are never auto-cancelled.
                                if (d._Reserve._order_type == "6")
                                    continue;
                                if (list.Count <= 0)
                                {
                                    if (d._Reserve._state.Equals(Constants.YDZT0))
                                    {
                                        // Cancels only when there are no account entries, the
                                        // reservation is in state YDZT0, and every room line has
                                        // state "0"; e.g. 3 rooms with 2 in state "0" are kept.
                                        if (d._ReserveRoomList.Count ==
                                           d._ReserveRoomList.Where(x => x._ReserveRoom._state == "0").Count())
                                        {
                                            // Cancels by setting YDZT1, the same state the cancel
                                            // button sets for a YDZT0 reservation, and then clears
                                            // IsAlter on the row.
                                            _vm.CanCelDestine(d, Constants.YDZT1);
                                            d.IsAlter = false;
                                        }
                                    }
                                }
                            }
                        }
                    }));
                // Sleeps on the worker thread, so the UI thread stays free between passes.
                Thread.Sleep(500);
            }
        }
        /// <summary>
        /// Minutes added to each keep time before auto-cancel; read in the constructor, and the
        /// thread runs only when it equals 1.
        /// </summary>
        int _ydtime;
        #endregion

        #endregion

        #region 扩展按钮 
        /// <summary>
        /// 点击订单状态 扩展 不同状态 弹出的界面不一样
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_DJ_Click(object sender, RoutedEventArgs e)
        {
            // Fetches the view model only when none is cached.
            if (_vm == null)
                _vm = this.DataContext as DestineManagementViewModel;
            // Opens the payment window for the reservation the view model marks as selected, not
            // necessarily the clicked row.
            PayReservationWindow a = new PayReservationWindow(_vm._SelectReserveBusItem);
            a.ShowDialog();
            // Reloads by date range once the window closes; ticked time slots are ignored.
            DateTime time1 = DateTime.Now;
            DateTime time2 = DateTime.Now.AddDays(15);
            switch (_vm.SelectOrderDate.OrderDate)
            {
                case "最近15天":
                    _vm.Refresh(Constants.PageIndex, Constants.Pagesize);
                    break;
                case "前15天":
                    time1 = DateTime.Now.AddDays(-15);
                    time2 = DateTime.Now.AddDays(-1);
                    DataPager1.PageIndex = Constants.PageIndex;
                    if(_vm!=null)
                                _vm.QueryReserveList(time1, time2, DataPager1.PageIndex, Constants.Pagesize);
                    break;
                case "15天后":
                    time1 = DateTime.Now.AddDays(16);
                    time2 = DateTime.Now.AddDays(196);
                    DataPager1.PageIndex = Constants.PageIndex;
                    if(_vm!=null)
                                _vm.QueryReserveList(time1, time2, DataPager1.PageIndex, Constants.Pagesize);
                    break;
            }
        }
        /// <summary>
        /// 点击订单 来源
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LBoxOrderDate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_vm == null)
                _vm = this.DataContext as DestineManagementViewModel;
            // Nothing is queried when the selection is cleared.
            if (LBoxOrderDate.SelectedItem == null)
                return;
            OrderInquiryDate oid = LBoxOrderDate.SelectedItem as OrderInquiryDate;

            DateTime time1 = DateTime.Now;
            DateTime time2 = DateTime.Now.AddDays(15);
            // Maps the chosen option to a date range; any unmatched option keeps the default of
            // now to 15 days ahead.
            switch (oid.OrderDate)
            {
                case "最近15天":
                    time1 = DateTime.Now;
                    time2 = DateTime.Now.AddDays(15);
                    break;
                case "前15天":
                    time1 = DateTime.Now.AddDays(-15);
                    time2 = DateTime.Now.AddDays(-1);
                    break;
                case "15天后":
                    time1 = DateTime.Now.AddDays(16);
                    time2 = DateTime.Now.AddDays(196);
                    break;
            }
            //点 时间 查询
            if (_vm._DestineTimeList.Where(o => o._IsChecked).Count() > 0)
            {
                // Unticks every time slot so the date range alone decides the query; the
                // select-all box is not updated here.
                _vm._DestineTimeList.ToList().ForEach(x => { x._IsChecked = false; });
            }
            // Resets to the first page before querying the new range.
            DataPager1.PageIndex = Constants.PageIndex;
            // Unlike the other handlers, even the default 15-day option is loaded through
            // QueryReserveList with explicit dates rather than Refresh.
            if (_vm != null)
                _vm.QueryReserveList(time1, time2, DataPager1.PageIndex, Constants.Pagesize);

        }

        /// <summary>
        /// 确认去哪儿APP在线支付订单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_ConfirmOrder_Click(object sender, RoutedEventArgs e)
        {
            if (_vm == null)
                _vm = this.DataContext as DestineManagementViewModel;
            // Opens the order confirmation dialog for the view model's selected reservation.
            ConfirmQunarOrder a = new ConfirmQunarOrder(_vm._SelectReserveBusItem);
            a.ShowDialog();
            // Reloads by date range after the dialog closes, with the same three cases as the
            // other handlers.
            DateTime time1 = DateTime.Now;
            DateTime time2 = DateTime.Now.AddDays(15);
            switch (_vm.SelectOrderDate.OrderDate)
            {
                case "最近15天":
                    _vm.Refresh(Constants.PageIndex, Constants.Pagesize);
                    break;
                case "前15天":
                    time1 = DateTime.Now.AddDays(-15);
                    time2 = DateTime.Now.AddDays(-1);
                    DataPager1.PageIndex = Constants.PageIndex;
                    if (_vm != null)
                        _vm.QueryReserveList(time1, time2, DataPager1.PageIndex, Constants.Pagesize);
                    break;
                case "15天后":
                    time1 = DateTime.Now.AddDays(16);
                    time2 = DateTime.Now.AddDays(196);
                    DataPager1.PageIndex = Constants.PageIndex;
                    if (_vm != null)
                        _vm.QueryReserveList(time1, time2, DataPager1.PageIndex, Constants.Pagesize);
                    break;
            }
        }
        #endregion
    }
}
