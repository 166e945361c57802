/*
 * Drives a room-status board in which each room is a tile bound to a RoomMinStateModel inside a
 * group of the view model's RoomStateList. Clicking a tile toggles it between a small size and a
 * medium or large size, and a BackgroundWorker loads the enlarged content. Menu buttons under an
 * enlarged tile open a popup kept in the shared editableGrid field. Most actions inside that popup
 * check a permission code, show a modal dialog, toggle the popup again and call InitializeMinState
 * to shrink the tile back. The static _vm field is filled from DataContext by handlers such as
 * ft_SizeChanged, so OpenRoomState, RefreshView and InitializeMinState need one of those to have
 * run first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Common;
using Common.Event;
using Common.Utils;
using DestineManagement.ChildWindow;
using GuestInformation.View;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using Model;
using Model.HotelModels;
using Model.RoomModels;
using Model.RoomService;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;
using Reception.AccountsProcessView;
using Reception.Bussiness;
using RoomManager.Bussiness;
using RoomManager.ChildWindow;
using RoomManager.ViewModel;
using Telerik.Windows;
using Telerik.Windows.Controls;
using CheckIn.ChildWindow;
using MsgPush.Contract;
using static MsgPush.Contract.Enums;
using MsgPush.Contract.Model;


namespace RoomManager.View
{
    /// <summary>
    /// RoomStateViewFW.xaml 的交互逻辑
    /// </summary>
    public partial class RoomStateViewFW : UserControl
    {
        /// <summary>
        /// Kept from the constructor argument; the view model receives the same container directly
        /// from that argument.
        /// </summary>
        private readonly IUnityContainer _container;
        /// <summary>
        /// Static, so one view model reference is shared by every instance of this control; most
        /// handlers reassign it from DataContext, while the tile-resize code reads it without doing
        /// so.
        /// </summary>
        private static RoomStateFWViewModel _vm;
        /// <summary>
        /// 结算页面数据
        /// </summary>
        public static AccountsOrder Accountsorder;
        #region 方法

        #region 初始化主页
        /// <summary>
        /// Builds its own view model, binds it as DataContext and loads the board at once with
        /// Refresh; the static _vm is not set here and is picked up later from DataContext inside
        /// the handlers.
        /// </summary>
        public RoomStateViewFW(IUnityContainer container, IRegionManager regionManager)
        {
            _container = container;
            InitializeComponent();
            var vm = new RoomStateFWViewModel(container, regionManager);
            DataContext = vm;
            vm.Refresh();
        }
        #endregion

        #region 最小化房态点击事件
        /// <summary>
        /// 最小化房态缩小、放大事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OpenRoomState_Click(object sender, RoutedEventArgs e)
        {
            // The click can come from any element inside a tile, so the visual tree is walked
            // upward to the enclosing RadTileViewItem, which VisualUpwardSearch matches by exact
            // type.
            var item = VisualUpwardSearch<RadTileViewItem>(e.OriginalSource as DependencyObject) as RadTileViewItem;
            OpenRoomState(item);
        }

        /// <summary>
        /// Toggles one tile between the small size from the view model and an enlarged size, and
        /// starts the background load for the enlarged content. A tile whose restored size equals
        /// neither the small size nor its computed enlarged size is left unchanged by both
        /// branches.
        /// </summary>
        public void OpenRoomState(RadTileViewItem item)
        {
            //中等房态选中第0个
            var tablControl = item.FindChildByType<RadTabControl>();
            // Resets an embedded tab control to its first tab so the enlarged tile opens on tab 0;
            // tiles without one skip this.
            if (tablControl != null)
                tablControl.SelectedIndex = 0;

            // The small size is common to all tiles and comes from the view model, so _vm must
            // already be set here.
            var smallWidth = _vm.SmallRoomItemWidth;
            var smallHeight = _vm.SmallRoomItemHeight;

            // The tile's DataContext must be a RoomMinStateModel; its _state decides both the
            // enlarged size and which refresh runs.
            var _minmodel = item.DataContext as RoomMinStateModel;

            // The six listed status codes get the larger 450 by 300 size, and any other status
            // gets 300 by 200.
            var maxWidth = (_minmodel._state.Equals(Constants.FTBZ1) || _minmodel._state.Equals(Constants.FTBZ2) ||
                            _minmodel._state.Equals(Constants.FTBZ3) || _minmodel._state.Equals(Constants.FTBZ4) ||
                            _minmodel._state.Equals(Constants.FTBZ5) || _minmodel._state.Equals(Constants.FTBZ14))
                ? 450
                : 300;

            // Uses the same six codes as maxWidth so width and height stay paired; the shrink
            // branch below recognises an enlarged tile only when both match.
            var maxHeight = (_minmodel._state.Equals(Constants.FTBZ1) || _minmodel._state.Equals(Constants.FTBZ2) ||
                             _minmodel._state.Equals(Constants.FTBZ3) || _minmodel._state.Equals(Constants.FTBZ4) ||
                             _minmodel._state.Equals(Constants.FTBZ5) || _minmodel._state.Equals(Constants.FTBZ14))
                ? 300
                : 200;

            //最大化
            if (item.RestoredWidth == smallWidth && item.RestoredHeight == smallHeight)
            {
                // Before enlarging this tile, every tile in every group that is not at the small
                // size is shrunk and marked closed, so at most one tile stays enlarged. For
                // example, with tile 101 open at 450 by 300, clicking tile 205 first returns 101
                // to the small size.
                foreach (var model in _vm.RoomStateList)
                {
                    for (var i = 0; i < model.RModelList.Count; i++)
                    {
                        var _item = model.RModelList[i];
                        if (_item.RestoredWidth != smallWidth || _item.RestoredHeight != smallHeight)
                        {
                            _item.RestoredWidth = smallWidth;
                            _item.RestoredHeight = smallHeight;
                            _item.Lived_Visibility = false;
                            _item.Not_Lived_Visibility = false;
                            _item.MinState_Visibility = true;
                            _item._IsOpen = false;
                            // Removing and re-inserting the same object at the same index makes
                            // the list report a change at that position, so the bound tile view
                            // rebuilds that item with its new size and visibility flags.
                            lock (model.RModelList)
                            {
                                var roommodel = _item;
                                model.RModelList.RemoveAt(i);
                                model.RModelList.Insert(i, roommodel);
                            }
                        }
                    }
                }

                // Status codes outside the six listed ones load the medium content through
                // RefreshMedium; the listed ones load the large content through RefreshMax.
                if (!_minmodel._state.Equals(Constants.FTBZ1) && !_minmodel._state.Equals(Constants.FTBZ2) &&
                    !_minmodel._state.Equals(Constants.FTBZ3) && !_minmodel._state.Equals(Constants.FTBZ4) &&
                    !_minmodel._state.Equals(Constants.FTBZ5) && !_minmodel._state.Equals(Constants.FTBZ14))
                {
                    // The worker runs the load off the UI thread; the visibility flag is set right
                    // after starting it, so the enlarged panel shows while data may still be
                    // loading.
                    BackgroundWorker worker2 = new BackgroundWorker();
                    worker2.DoWork += OnBackgroundWorkerDoWork2;
                    worker2.RunWorkerCompleted += OnBackgroundWorker2RunWorkerCompleted;
                    worker2.RunWorkerAsync(_minmodel);
                    _minmodel.Not_Lived_Visibility = true;
                }
                else
                {
                    BackgroundWorker worker = new BackgroundWorker();
                    worker.DoWork += OnBackgroundWorkerDoWork;
                    worker.RunWorkerCompleted += OnBackgroundWorkerRunWorkerCompleted;
                    worker.RunWorkerAsync(_minmodel);
                    _minmodel.Lived_Visibility = true;
                }

                // Hides the compact content and records the tile as open; the new restored size
                // reaches the view when RefreshView re-inserts the item.
                _minmodel.MinState_Visibility = false;
                _minmodel._IsOpen = true;
                item.RestoredWidth = maxWidth;
                item.RestoredHeight = maxHeight;

                RefreshView(_minmodel);
                // Returning here stops the shrink branch below from undoing the enlargement on the
                // same click.
                return;
            }

            //最小化
            if (item.RestoredWidth == maxWidth && item.RestoredHeight == maxHeight)
            {
                // Shrink path: the tile is exactly at its enlarged size, so it goes back to the
                // small size and all enlarged content is hidden.
                item.RestoredWidth = smallWidth;
                item.RestoredHeight = smallHeight;

                _minmodel.Lived_Visibility = false;
                _minmodel.Not_Lived_Visibility = false;
                _minmodel.MinState_Visibility = true;
                _minmodel._IsOpen = false;
                RefreshView(_minmodel);
            }
        }

        /// <summary>
        /// Completion handler for the medium load; it detaches both handlers from the worker so the
        /// finished worker keeps no delegates pointing at this control, and the model result is not
        /// used further.
        /// </summary>
        private void OnBackgroundWorker2RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            var _minmodel = e.Error == null ? e.Result as RoomMinStateModel : null;
            var worker = sender as BackgroundWorker;
            worker.DoWork -= OnBackgroundWorkerDoWork2;
            worker.RunWorkerCompleted -= OnBackgroundWorker2RunWorkerCompleted;
        }

        /// <summary>
        /// Runs on a worker thread. The model is stored as Result before the refresh so the
        /// completion handler receives it when RefreshMedium succeeds.
        /// </summary>
        private void OnBackgroundWorkerDoWork2(object sender, DoWorkEventArgs e)
        {
            var _minmodel = e.Argument as RoomMinStateModel;
            e.Result = _minmodel;
            _vm.RefreshMedium(_minmodel);
        }

        /// <summary>
        /// Completion for the large load, raised on the UI thread. Result is read only when Error
        /// is null, because reading Result after a failed DoWork rethrows the error.
        /// </summary>
        private void OnBackgroundWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            var _minmodel = e.Error == null ? e.Result as RoomMinStateModel : null;
            var worker = sender as BackgroundWorker;
            worker.DoWork -= OnBackgroundWorkerDoWork;
            worker.RunWorkerCompleted -= OnBackgroundWorkerRunWorkerCompleted;
            // On failure the model is null here; the catch in OnBackgroundWorkerDoWork has already
            // re-enabled the buttons.
            if (_minmodel == null)
                return;
            // Re-enables the two buttons that were disabled while RefreshMax ran.
            _minmodel.IsBtnSpEnbale = true;
            _minmodel.IsChkRoomBtnEnable = true;
        }

        /// <summary>
        /// Runs on a worker thread and disables the model's two action buttons for the duration of
        /// RefreshMax, so they cannot be used while the large content is still loading.
        /// </summary>
        private void OnBackgroundWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            var _minmodel = e.Argument as RoomMinStateModel;
            e.Result = _minmodel;
            _minmodel.IsBtnSpEnbale = false;
            _minmodel.IsChkRoomBtnEnable = false;

            try
            {
                _vm.RefreshMax(_minmodel);
            }
            catch
            {
                // The buttons are re-enabled before rethrowing because the completion handler
                // skips re-enabling when Error is set.
                _minmodel.IsBtnSpEnbale = true;
                _minmodel.IsChkRoomBtnEnable = true;
                throw;
            }
        }

        /// <summary>
        /// Finds every tile whose _room_code equals the given one, in every group, and re-inserts
        /// it in place so the view picks up a changed size or changed flags.
        /// </summary>
        private void RefreshView(RoomMinStateModel _minmodel)
        {
            foreach (var _model in _vm.RoomStateList)
            {
                for (var i = 0; i < _model.RModelList.Count; i++)
                {
                    if (_model.RModelList[i]._room_code == _minmodel._room_code)
                    {
                        lock (_model.RModelList)
                        {
                            var roommodel = _model.RModelList[i];
                            _model.RModelList.RemoveAt(i);
                            _model.RModelList.Insert(i, roommodel);
                        }
                        // Scrolls to the right end when the tile sits in the last or
                        // second-to-last column. With ColumnCountNow = 8, index 7 gives 8 % 8 = 0
                        // (last column) and index 6 gives 7 % 8 = 7 (second to last).
                        // ColumnCountNow comes from ft_SizeChanged and must be nonzero; with one
                        // column, ColumnCountNow - 1 is 0 and every tile matches.
                        if ((i + 1) % _vm.ColumnCountNow == 0 || (i + 1) % _vm.ColumnCountNow == _vm.ColumnCountNow - 1)
                        {
                            StateScrollView.ScrollToRightEnd();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 寻找某个子控件
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="parent"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public T FindVisualChildByName<T>(DependencyObject parent, string name)
            where T : DependencyObject
        {
            // Depth-first, pre-order search of the visual tree below parent for the first element
            // whose Name equals name.
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);

                var childName = child.GetValue(FrameworkElement.NameProperty) as string;

                if (childName == name)
                {
                    // A child with the right name but a different type yields null here, and the
                    // search ends without looking further.
                    return child as T;
                }

                // Recurses into the child's subtree before moving on to its next sibling.
                var result = FindVisualChildByName<T>(child, name);

                if (result != null)
                    return result;
            }
            return null;
        }

        /// <summary>
        /// 向上查找某父控件
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        static private DependencyObject VisualUpwardSearch<T>(DependencyObject source)
        {
            // Walks parent links until an element of exactly type T is found, so derived types do
            // not match. Returns null when the root is passed without a match or when source is
            // null.
            while (source != null && source.GetType() != typeof(T))
            {
                source = VisualTreeHelper.GetParent(source);
            }
            return source;
        }

        /// <summary>
        /// When a grid inside a tile loads, the first ToggleButton found in that tile is collapsed;
        /// a grid outside any tile gives a null item here.
        /// </summary>
        private void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            var item = VisualUpwardSearch<RadTileViewItem>(e.OriginalSource as DependencyObject) as RadTileViewItem;

            var toggleButton = item.FindChildByType<ToggleButton>();

            toggleButton.Visibility = Visibility.Collapsed;
        }
        #endregion
        /// <summary>
        /// 刷新最小化当前房间房态
        /// </summary>
        /// <param name="_minmodel"></param>
        public void InitializeMinState(RoomMinStateModel _minmodel)
        {
            // Returns a tile to the small size and compact content after an action's dialog
            // closes; _IsOpen is not changed here, unlike in the shrink path of OpenRoomState.
            _minmodel.RestoredWidth = _vm.SmallRoomItemWidth;
            _minmodel.RestoredHeight = _vm.SmallRoomItemHeight;
            _minmodel.Lived_Visibility = false;
            _minmodel.Not_Lived_Visibility = false;
            _minmodel.MinState_Visibility = true;
            RefreshView(_minmodel);
        }

        #region 房态菜单按钮-关闭当前打开房间
        /// <summary>
        /// Flips the open state of each Popup among the given children, so a closed popup opens and
        /// an open one closes. Menu buttons call it to open their popup, and action buttons call it
        /// again on the same editableGrid to close it, so the two calls must pair up.
        /// </summary>
        private void SetNotEditable(UIElementCollection uiControls)
        {
            foreach (UIElement ctl in uiControls)
            {
                if (ctl is Popup)
                {
                    var pop = (Popup)ctl;
                    if (!pop.IsOpen)
                    {
                        pop.IsOpen = true;
                    }
                    else
                    {
                        pop.IsOpen = false;
                    }
                }
            }
        }
        #endregion

        #region +宾客：大房态底部菜单按钮-宾客
        /// <summary>
        /// Content grid of the last menu button clicked, set by the menu handlers; action handlers
        /// later toggle the popups in it. It stays null until one of those menu buttons has been
        /// clicked.
        /// </summary>
        private Grid editableGrid;
        /// <summary>
        /// 大房态底部菜单按钮-宾客
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
            private void Btn_Guests_Click(object sender, RoutedEventArgs e)
        {
            // The button's Content must be a Grid holding the popup to toggle.
            RadButton Mybutton = sender as RadButton;
            editableGrid = Mybutton.Content as Grid;
            SetNotEditable(editableGrid.Children);
        }
        #endregion

        #region +账务:大房态底部菜单按钮-账务
        /// <summary>
        /// 大房态底部菜单按钮-账务
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_Orders_Click(object sender, RoutedEventArgs e)
        {
            RadButton Mybutton = sender as RadButton;
            // The clicked button's DataContext is the tile's model; its _group_mark selects which
            // account buttons are shown.
            var minmodel = (sender as RadButton).DataContext as RoomMinStateModel;
            editableGrid = Mybutton.Content as Grid;
            // Marks "0", empty and "1" show the Lf button and hide the payer-change and team
            // buttons, while "2" does the reverse. Any other mark leaves the three visibilities as
            // they were.
            switch (minmodel._group_mark)
            {
                case "0":
                case "":
                    minmodel.MaxStateModel.IsChangeMalePayBtnVisility = Visibility.Collapsed;
                    minmodel.MaxStateModel.IsTeamBtnVisibility = Visibility.Collapsed;
                    minmodel.MaxStateModel.IsLfBtnVisility = Visibility.Visible;
                    break;
                case "1":
                    minmodel.MaxStateModel.IsChangeMalePayBtnVisility = Visibility.Collapsed;
                    minmodel.MaxStateModel.IsTeamBtnVisibility = Visibility.Collapsed;
                    minmodel.MaxStateModel.IsLfBtnVisility = Visibility.Visible;
                    break;
                case "2":
                    minmodel.MaxStateModel.IsChangeMalePayBtnVisility = Visibility.Visible;
                    minmodel.MaxStateModel.IsTeamBtnVisibility = Visibility.Visible;
                    minmodel.MaxStateModel.IsLfBtnVisility = Visibility.Collapsed;
                    break;
                default:
                    break;
            }

            SetNotEditable(editableGrid.Children);
        }
        #endregion

        #region +账单：大房态底部菜单按钮-账单
        /// <summary>
        /// 大房态底部菜单按钮-账单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_Bills_Click(object sender, RoutedEventArgs e)
        {
            var _minmodel = (sender as RadButton).DataContext as RoomMinStateModel;
            // A null _rela_code stops here with a load-error message, and no settlement window
            // opens.
            if (_minmodel.MaxStateModel._rela_code == null)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "数据加载错误" });
                return;
            }
            // The window is modal, so the tile is reset only after it closes.
            var wnd = new AccountsProcessWindow(_minmodel.MaxStateModel, 0);
            wnd.ShowDialog();
            InitializeMinState(_minmodel);
        }
        #endregion

        #region 客房服务
        private void Btn_RoomService_Click(object sender, RoutedEventArgs e)
        {
            // Refreshes the shared _vm from DataContext and opens the room-service popup in the
            // button's content grid.
            _vm = DataContext as RoomStateFWViewModel;
            RadButton Mybutton = sender as RadButton;
            editableGrid = Mybutton.Content as Grid;
            SetNotEditable(editableGrid.Children);
        }
        #endregion

        #region 脏房
        /// <summary>
        /// 大房态底部菜单按钮-脏房
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_MaxRoomService_Click(object sender, RoutedEventArgs e)
        {
            // Returns quietly when the button carries no room model.
            var _minmodel = (sender as RadButton).DataContext as RoomMinStateModel;
            if (_minmodel == null)
            {
                return;
            }
            RadButton Mybutton = sender as RadButton;
            editableGrid = Mybutton.Content as Grid;
            // OC enables the dirty button and disables the neat one, and OD does the reverse;
            // other room-state codes leave both flags unchanged.
            if (_minmodel._room_state_code.Equals(Constants.OC))
            {
                _minmodel.MaxStateModel.IsDirtyBtn = true;
                _minmodel.MaxStateModel.IsNeatBtn = false;
            }
            else if (_minmodel._room_state_code.Equals(Constants.OD))
            {
                _minmodel.MaxStateModel.IsDirtyBtn = false;
                _minmodel.MaxStateModel.IsNeatBtn = true;
            }
            // Same _group_mark rule as in Btn_Orders_Click.
            switch (_minmodel._group_mark)
            {
                case "0":
                case "":
                    _minmodel.MaxStateModel.IsChangeMalePayBtnVisility = Visibility.Collapsed;
                    _minmodel.MaxStateModel.IsTeamBtnVisibility = Visibility.Collapsed;
                    _minmodel.MaxStateModel.IsLfBtnVisility = Visibility.Visible;
                    break;
                case "1":
                    _minmodel.MaxStateModel.IsChangeMalePayBtnVisility = Visibility.Collapsed;
                    _minmodel.MaxStateModel.IsTeamBtnVisibility = Visibility.Collapsed;
                    _minmodel.MaxStateModel.IsLfBtnVisility = Visibility.Visible;
                    break;
                case "2":
                    _minmodel.MaxStateModel.IsChangeMalePayBtnVisility = Visibility.Visible;
                    _minmodel.MaxStateModel.IsTeamBtnVisibility = Visibility.Visible;
                    _minmodel.MaxStateModel.IsLfBtnVisility = Visibility.Collapsed;
                    break;
                default:
                    break;
            }

            SetNotEditable(editableGrid.Children);
        }

        /// <summary>
        /// After the TSQX0011 check, marks the room dirty: OC becomes OD, and VC or OO becomes VD.
        /// Other codes change nothing, but the tile is still reset.
        /// </summary>
        private void Btn_Dirty_Click(object sender, RoutedEventArgs e)
        {
            var _minmodel = (sender as RadButton).DataContext as RoomMinStateModel;
            if (!User.VerifyAuthority(Constants.TSQX0011))
                return;

            _vm = DataContext as RoomStateFWViewModel;
            if (_minmodel._room_state_code.Equals(Constants.OC))
            {
                _vm.ChangedRoomState(_minmodel, Constants.OD);
            }
            else if (_minmodel._room_state_code.Equals(Constants.VC) || _minmodel._room_state_code.Equals(Constants.OO))
            {
                _vm.ChangedRoomState(_minmodel, Constants.VD);
            }
            InitializeMinState(_minmodel);
        }
        #endregion

        #region 扫房
        /// <summary>
        /// 大房态底部菜单按钮-扫房
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_Neat_Click(object sender, RoutedEventArgs e)
        {
            // Requires TSQX0011, looks up the room record by room number and opens BatchMakeClean
            // for that single room.
            var _minmodel = (sender as RadButton).DataContext as RoomMinStateModel;
            if (!User.VerifyAuthority(Constants.TSQX0011))
                return;

            _vm = DataContext as RoomStateFWViewModel;
            // FirstOrDefault takes the first room with this number; the lookup must find one,
            // since its fields are read below without a null check.
            var tRoom = RoomConnect.SearchRRoom(new TRRoom() { _room_no = _minmodel._room_no }).FirstOrDefault();

            var manager = new BatchMakeClean(new ObservableCollection<RoomManageInfoModel>()
            {
                new RoomManageInfoModel()
                {
                    // Room data comes from the freshly fetched record, while the management remark
                    // comes from the tile's model.
                    RoomCode = tRoom._room_code,
                    RoomID = tRoom._id.Value,
                    RoomComment = tRoom._remark,
                    RoomManageInfo = _minmodel._room_manage_remark,
                    RoomNo = tRoom._room_no,
                    RoomState = tRoom._room_state_code,
                    RoomType = tRoom._room_type_code
                }
            });
            manager.ShowDialog();
            InitializeMinState(_minmodel);
        }

        /// <summary>
        /// 菜单-扫房
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_Neat_Click_Menu(object sender, RoutedEventArgs e)
        {
            // Same as Btn_Neat_Click, and additionally toggles the popup in this button's own
            // content grid after the dialog closes.
            var _minmodel = (sender as RadButton).DataContext as RoomMinStateModel;
            if (!User.VerifyAuthority(Constants.TSQX0011))
                return;
            _vm = DataContext as RoomStateFWViewModel;
            var tRoom = RoomConnect.SearchRRoom(new TRRoom() { _room_no = _minmodel._room_no }).FirstOrDefault();

            var manager = new BatchMakeClean(new ObservableCollection<RoomManageInfoModel>()
            {
                new RoomManageInfoModel()
                {
                    RoomCode = tRoom._room_code,
                    RoomID = tRoom._id.Value,
                    RoomComment = tRoom._remark,
                    RoomManageInfo = _minmodel._room_manage_remark,
                    RoomNo = tRoom._room_no,
                    RoomState = tRoom._room_state_code,
                    RoomType = tRoom._room_type_code
                }
            });
            manager.ShowDialog();

            RadButton Mybutton = sender as RadButton;
            editableGrid = Mybutton.Content as Grid;
            SetNotEditable(editableGrid.Children);

            InitializeMinState(_minmodel);
        }
        #endregion

        #region 维修
        /// <summary>
        /// 大房态底部菜单按钮-维修
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_Maintain_Click(object sender, RoutedEventArgs e)
        {
            // Requires TSQX0011 and opens BatchRepairRoomWnd for this room alone, owned by the
            // main window; _id must have a value.
            var _minmodel = (sender as RadButton).DataContext as RoomMinStateModel;
            if (!User.VerifyAuthority(Constants.TSQX0011))
                return;

            _vm = DataContext as RoomStateFWViewModel;
            var infoModel = new RoomManageInfoModel()
            {
                RoomID = _minmodel._id.Value,
                RoomCode = _minmodel._room_code,
                RoomNo = _minmodel._room_no
            };
            var list = new ObservableCollection<RoomManageInfoModel>() { infoModel };
            var manager = new BatchRepairRoomWnd(list) { Owner = Application.Current.MainWindow };
            manager.ShowDialog();
            InitializeMinState(_minmodel);
        }
        #endregion

        #region 中等房态点击事件
        /// <summary>
        /// 中等房态维修
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_MediumMaintain_Click(object sender, RoutedEventArgs e)
        {
            // Opens the same repair dialog as Btn_Maintain_Click, then toggles the popup held in
            // editableGrid, which an earlier menu click must have set.
            var _minmodel = (sender as RadButton).DataContext as RoomMinStateModel;
            if (!User.VerifyAuthority(Constants.TSQX0011))
                return;

            _vm = DataContext as RoomStateFWViewModel;
            var infoModel = new RoomManageInfoModel()
            {
                RoomID = _minmodel._id.Value,
                RoomCode = _minmodel._room_code,
                RoomNo = _minmodel._room_no
            };
            var list = new ObservableCollection<RoomManageInfoModel>() { infoModel };
            var manager = new BatchRepairRoomWnd(list) { Owner = Application.Current.MainWindow };
            manager.ShowDialog();

            SetNotEditable(editableGrid.Children);
            InitializeMinState(_minmodel);
        }

        /// <summary>
        /// 中等房态可出租事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_Available_Click(object sender, RoutedEventArgs e)
        {
            // After the TSQX0011 check, asks the view model to make the room available and then
            // resets the tile.
            var _minmodel = (sender as RadButton).DataContext as RoomMinStateModel;
            if (!User.VerifyAuthority(Constants.TSQX0011))
                return;

            _vm = DataContext as RoomStateFWViewModel;
            _vm.AvailableRoom(_minmodel);
            InitializeMinState(_minmodel);
        }

        /// <summary>
        /// 中等房态锁房事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_Loack_Click(object sender, RoutedEventArgs e)
        {
            // After the TSQX0011 check, asks the view model to lock the room and then resets the
            // tile.
            var _minmodel = (sender as RadButton).DataContext as RoomMinStateModel;
            if (!User.VerifyAuthority(Constants.TSQX0011))
                return;

            _vm = DataContext as RoomStateFWViewModel;
            _vm.LockRoom(_minmodel);
            InitializeMinState(_minmodel);
        }
        #endregion

        #region 换房
        /// <summary>
        /// 大房态底部菜单按钮-换房
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_ChangeRoom_Click(object sender, RoutedEventArgs e)
        {
            // Changing rooms requires TSQX0008.
            var _minmodel = (sender as RadButton).DataContext as RoomMinStateModel;
            if (!User.VerifyAuthority(Constants.TSQX0008))
                return;

            _vm = DataContext as RoomStateFWViewModel;
            // Orders of the two credit-stay types are refused before the change-room window opens;
            // for other orders the order type is passed on to that window.
            if (_minmodel._order_type == "线上信用住" || _minmodel._order_type == "线下信用住")
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "信用住订单不能换房" });
                return;
            }
            var change = new ChangeRoomWindow(_minmodel.MaxStateModel, _minmodel._order_type);
            change.ShowDialog();
            InitializeMinState(_minmodel);
        }
        #endregion

        #region 印象
        /// <summary>
        /// Copies the view model's current order into the static Accountsorder, then opens the
        /// deposit window with an empty account list. If _vm is null, the previous Accountsorder is
        /// reused, and the RefreshMin call at the end still needs _vm.
        /// </summary>
        private void Btn_impress(object sender, RoutedEventArgs e)
        {
            var _minmodel = (sender as RadButton).DataContext as RoomMinStateModel;
            _vm = DataContext as RoomStateFWViewModel;
            if (_vm != null)
            {
                Accountsorder = _vm.AccountsOrders;
            }
            var impressWindow = new PayDepositCheckinWindow(Accountsorder, new ObservableCollection<Accounts>(), "", 0);
            impressWindow.ShowDialog();
            InitializeMinState(_minmodel);
            _vm.RefreshMin(_minmodel);
        }
        #endregion

        #region 物品

        /// <summary>
        /// 大房态菜单-物品
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_Goods_Click(object sender, RoutedEventArgs e)
        {
            // Opens the minibar window for the view model's current order. Afterwards the whole
            // board is refreshed only when the order's IsVerifyPassword flag is set, and the
            // single tile is reloaded in any case.
            var _minmodel = (sender as RadButton).DataContext as RoomMinStateModel;
            _vm = DataContext as RoomStateFWViewModel;
            if (_vm != null)
            {
                Accountsorder = _vm.AccountsOrders;
            }
            var goodsWindow = new MinibarsWindow(Accountsorder, new ObservableCollection<Accounts>(), "");
            goodsWindow.ShowDialog();
            if (_vm != null && Accountsorder.IsVerifyPassword)
            {
                _vm.Refresh();
            }
            
            InitializeMinState(_minmodel);
            _vm.RefreshMin(_minmodel);
        }
        #endregion

        #region 延长
        /// <summary>
        /// 延长
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_PLived_Click(object sender, RoutedEventArgs e)
        {
            // Extending a stay requires TSQX0007; after the dialog closes, the tile is reset and
            // its data reloaded with RefreshMin.
            var _minmodel = (sender as RadButton).DataContext as RoomMinStateModel;
            if (!User.VerifyAuthority(Constants.TSQX0007))
                return;

            _vm = DataContext as RoomStateFWViewModel;
            var prolong = new ProlongLivedWindow(_minmodel.MaxStateModel);
            prolong.ShowDialog();
            InitializeMinState(_minmodel);
            _vm.RefreshMin(_minmodel);
        }
        #endregion

        #region 调价
        /// <summary>
        /// 调价
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_ChangeRates_Click(object sender, RoutedEventArgs e)
        {
            // Opens the rate-change window with the current user, then closes the popup in
            // editableGrid and reloads the tile.
            var _minmodel = (sender as RadButton).DataContext as RoomMinStateModel;
            _vm = DataContext as RoomStateFWViewModel;

            var rates = new ChangeRatesWindow(_minmodel.MaxStateModel, User.GetUser());
            rates.ShowDialog();
            SetNotEditable(editableGrid.Children);

            InitializeMinState(_minmodel);
            _vm.RefreshMin(_minmodel);
        }
        #endregion

        #region 入住
        /// <summary>
        /// 大房态底部菜单按钮-入住
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_RoomLived_Click(object sender, RoutedEventArgs e)
        {
            // Check-in requires TSQX0006. A CheckInRoomModel is filled from the tile's room
            // fields, and CheckInNew opens modally over the main window.
            var _minmodel = (sender as RadButton).DataContext as RoomMinStateModel;
            if (!User.VerifyAuthority(Constants.TSQX0006))
            {
                return;
            }
            _vm = DataContext as RoomStateFWViewModel;
            // A null model is reported to the user instead of opening the check-in window.
            if (_minmodel == null)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "获取房态失败" });
                return;
            }
            var room = new CheckInRoomModel
            {
                RoomNo = _minmodel._room_no,
                RoomType = _minmodel._room_type_title,
                RoomCode = _minmodel._room_code,
                Id = _minmodel._id,
                RoomTypeCode = _minmodel._room_type_code
            };
            var window = new CheckInNew(room) { Owner = Application.Current.MainWindow };
            window.ShowDialog();
            InitializeMinState(_minmodel);
        }
        #endregion

        #region 排房
        /// <summary>
        /// 大房态底部菜单按钮-排房
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_RoomManager_Click(object sender, RoutedEventArgs e)
        {
            // Room arrangement requires TSQX0012 and works on the tile's MaxStateModel.
            var _minmodel = (sender as RadButton).DataContext as RoomMinStateModel;
            if (!User.VerifyAuthority(Constants.TSQX0012))
                return;

            var wnd = new RoomManagerWindow(_minmodel.MaxStateModel);
            wnd.ShowDialog();

            //房间小状态
            InitializeMinState(_minmodel);

        }
        #endregion

        #region 联房
        /// <summary>
        /// 大房态底部菜单按钮-联房
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_AllianceRoom_Click(object sender, RoutedEventArgs e)
        {
            // Linking rooms requires TSQX0009, and credit-stay orders are refused as in
            // Btn_ChangeRoom_Click. Here _vm is taken from DataContext only when it is still null.
            var _minmodel = (sender as RadButton).DataContext as RoomMinStateModel;
            if (!User.VerifyAuthority(Constants.TSQX0009))
                return;

            if (_vm == null)
            {
                _vm = DataContext as RoomStateFWViewModel;
            }
            if (_minmodel == null)
            {
                return;
            }
            if (_minmodel._order_type == "线上信用住" || _minmodel._order_type == "线下信用住")
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "信用住订单不能联房" });
                return;
            }

            var alliance = new AllianceRoomWindow(_minmodel.MaxStateModel);
            alliance.ShowDialog();
            SetNotEditable(editableGrid.Children);

            InitializeMinState(_minmodel);
        }
        #endregion

        #region 房态标题拖动(移除)
        private void RoomStateTitle_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        #endregion

        #region 备注
        //房态备注
        private void Btn_Remark_Click(object sender, RoutedEventArgs e)
        {
            // Opens the remark window for this room code, then closes the menu popup held in
            // editableGrid.
            var _minmodel = (sender as RadButton).DataContext as RoomMinStateModel;
            _vm = DataContext as RoomStateFWViewModel;

            var remark = new RoomStateRemark(_minmodel._room_code);

            remark.ShowDialog();
            SetNotEditable(editableGrid.Children);

            InitializeMinState(_minmodel);
        }

        /// <summary>
        /// Opens the same remark window as Btn_Remark_Click but toggles no popup.
        /// </summary>
        private void remark_Click(object sender, RoutedEventArgs e)
        {
            var _minmodel = (sender as RadButton).DataContext as RoomMinStateModel;
            _vm = DataContext as RoomStateFWViewModel;

            var remark = new RoomStateRemark(_minmodel._room_code);

            remark.ShowDialog();

            InitializeMinState(_minmodel);
        }
        #endregion

        #region 切换选项卡事件

        /// <summary>
        /// 切换选项卡事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RightPane_SelectionChanged(object sender, RadSelectionChangedEventArgs e)
        {
            // Right pane tabs: index 1 calls InitializeCondition and index 2 calls
            // RefreshCheckInLog; other indexes do nothing.
            var pane = sender as RadPaneGroup;
            _vm = DataContext as RoomStateFWViewModel;
            if (pane.SelectedIndex == 1)
            {
                _vm.InitializeCondition();
            }
            if (pane.SelectedIndex == 2)
            {
                _vm.RefreshCheckInLog();
            }
        }
        #endregion

        #region 黑名单
        /// <summary>
        /// 大房态底部菜单按钮-黑名单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_Black_Click(object sender, RoutedEventArgs e)
        {
            // Finds the guest by the order's archive number, converted to a string, and opens the
            // blacklist window only when a guest is found; the popup is toggled and the tile reset
            // either way.
            var _minmodel = (sender as RadButton).DataContext as RoomMinStateModel;

            var tUGuest = UserConnect.SearchUGuest(new TUGuest() { _archives_no = Convert.ToString(_minmodel.MaxStateModel._archives_no) }).FirstOrDefault();

            if (tUGuest != null)
            {
                var window = new Black(tUGuest);
                window.ShowDialog();
            }
            SetNotEditable(editableGrid.Children);

            InitializeMinState(_minmodel);
        }
        #endregion

        #region 宾客信息
        /// <summary>
        /// 大房态底部菜单按钮-宾客信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnGuest_Click(object sender, RoutedEventArgs e)
        {
            // Uses the first guest that matches the archive number. With no match the window is
            // skipped, but the popup toggle, tile reset and RefreshMin still run.
            var _minmodel = (sender as RadButton).DataContext as RoomMinStateModel;
            var tugList = UserConnect.SearchUGuest(new TUGuest() { _archives_no = Convert.ToString(_minmodel.MaxStateModel._archives_no) });
            if (tugList.Any())
            {
                var window = new MoreGuestInfo(tugList[0], _minmodel.MaxStateModel, false) { Owner = Application.Current.MainWindow };
                window.ShowDialog();
            }
            SetNotEditable(editableGrid.Children);
            InitializeMinState(_minmodel);
            _vm.RefreshMin(_minmodel);
        }
        #endregion

        #region 同住人信息
        /// <summary>
        /// 大房态底部菜单按钮-同住
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnTogther_Click(object sender, RoutedEventArgs e)
        {
            // Loads the co-residents for this order number and opens Together with them; the list
            // may be empty.
            var _minmodel = (sender as RadButton).DataContext as RoomMinStateModel;
            var list = UserConnect.SearchUTogether(new TUTogether() { _checkinno = _minmodel.MaxStateModel._order_no });
            var together = new Together(list, false, _minmodel.MaxStateModel._order_no, _minmodel.MaxStateModel._room_no);
            together.ShowDialog();
            SetNotEditable(editableGrid.Children);

            InitializeMinState(_minmodel);
        }
        #endregion

        #region 改牌价
        /// <summary>
        /// 大房态底部菜单按钮-改牌价
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnChangedStandard_Click(object sender, RoutedEventArgs e)
        {
            // Opens the rate-standard window over the main window for the tile's MaxStateModel,
            // then closes the popup and resets the tile.
            var _minmodel = (sender as RadButton).DataContext as RoomMinStateModel;
            _vm = DataContext as RoomStateFWViewModel;

            new ChangedStandardView(_minmodel.MaxStateModel) { Owner = Application.Current.MainWindow }.ShowDialog();
            SetNotEditable(editableGrid.Children);
            InitializeMinState(_minmodel);
        }
        #endregion

        #region 转会员

        /// <summary>
        /// 转会员
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnConvertMember_Click(object sender, RoutedEventArgs e)
        {
            CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "功能待开发" });
        }
        #endregion

        #region 无订单备注
        /// <summary>
        /// 无订单备注
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnNull_Click(object sender, RoutedEventArgs e)
        {
            // Opens OrderByRemark for the tile's order number, then closes the popup and resets
            // the tile.
            var _minmodel = (sender as RadButton).DataContext as RoomMinStateModel;
            _vm = DataContext as RoomStateFWViewModel;
            var remark = new OrderByRemark(_minmodel._order_no);

            remark.ShowDialog();
            SetNotEditable(editableGrid.Children);

            InitializeMinState(_minmodel);
        }
        #endregion

        #region 大房态窗体加载事件
        private void TileRoomState_Loaded(object sender, RoutedEventArgs e)
        {
        }
        #endregion

        #region 双击选项卡刷新客房服务


        /// <summary>
        /// Medium tile tabs: tab 1 loads room-state detail and tab 2 loads the room log, while tab
        /// 0 triggers no load. minModel is the tab control's DataContext, which is the tile's
        /// model.
        /// </summary>
        private void MediumContent_SelectionChanged(object sender, RadSelectionChangedEventArgs e)
        {
            var target = sender as RadTabControl;
            var minModel = ((FrameworkElement)target).DataContext as RoomMinStateModel;
            if (target != null && target.SelectedItem != null)
            {
                if (_vm == null)
                {
                    _vm = DataContext as RoomStateFWViewModel;
                }
                switch (target.SelectedIndex)
                {
                    case 1:
                        _vm.RefreshMediumFWardRoomState(minModel);
                        break;
                    case 2:
                        _vm.QueryRoomLog_Medium(minModel);
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Large tile tabs: 1 loads room-state detail, 2 the room log and 3 the order log; other
        /// indexes do nothing.
        /// </summary>
        private void MaxContent_SelectionChanged(object sender, RadSelectionChangedEventArgs e)
        {
            if (_vm == null)
            {
                _vm = DataContext as RoomStateFWViewModel;
            }
            var target = sender as RadTabControl;
            var minModel = ((FrameworkElement)target).DataContext as RoomMinStateModel;
            if (target == null)
            {
                return;
            }
            switch (target.SelectedIndex)
            {
                case 1:
                    _vm.RefreshMaxFWardRoomState(minModel);
                    break;
                case 2:
                    _vm.QueryRoomLog_Max(minModel);
                    break;
                case 3:
                    _vm.QueryOrderLog(minModel);
                    break;
                default:
                    break;
            }
        }

        #endregion

        #region 中等房态组队
        /// <summary>
        /// Opens the team window for the tile's order, then closes the popup in editableGrid and
        /// resets the tile.
        /// </summary>
        private void ButtonJionTeam_OnClick(object sender, RoutedEventArgs e)
        {
            var _minmodel = (sender as RadButton).DataContext as RoomMinStateModel;
            if (_vm == null)
            {
                _vm = DataContext as RoomStateFWViewModel;
            }

            var teamWindow = new TeamWindow(_minmodel.MaxStateModel) { Owner = Application.Current.MainWindow };
            teamWindow.ShowDialog();
            SetNotEditable(editableGrid.Children);

            InitializeMinState(_minmodel);
        }
        #endregion

        #region 中等房态预订功能
        /// <summary>
        /// Opens the booking window with the tile's model itself rather than its MaxStateModel.
        /// </summary>
        private void Btn_Destine_Click(object sender, RoutedEventArgs e)
        {
            var _minmodel = (sender as RadButton).DataContext as RoomMinStateModel;

            var destineWindow = new DestineWindow(_minmodel);
            destineWindow.ShowDialog();
            SetNotEditable(editableGrid.Children);

            InitializeMinState(_minmodel);
        }
        #endregion

        #region 付费方

        /// <summary>
        /// 付费方
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnMalePay_Click(object sender, RoutedEventArgs e)
        {
            // Opens the payer-change window keyed by the order's _rela_code.
            var _minmodel = (sender as RadButton).DataContext as RoomMinStateModel;

            var childWindow = new ChangeMalePayWindow(_minmodel.MaxStateModel._rela_code);

            childWindow.ShowDialog();

            SetNotEditable(editableGrid.Children);
            InitializeMinState(_minmodel);
        }
        #endregion

        /// <summary>
        /// Passes the measured height of the medium popup panel to the view model; _vm must already
        /// be set.
        /// </summary>
        private void FwPopup_medi_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            _vm.FwPopup_medi_Height = (sender as StackPanel).ActualHeight;
        }

        /// <summary>
        /// 重新发卡功能
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_ReissueDoorCard_Click(object sender, RoutedEventArgs e)
        {
            // Reissuing a door card requires TSQX0031. The room is looked up by code and the first
            // result is used, so at least one record must come back.
            var _minmodel = (sender as RadButton).DataContext as RoomMinStateModel;
            if (!User.VerifyAuthority(Constants.TSQX0031))
                return;
            //发卡
            DoorLockModel doorMode = new DoorLockModel();
            var trroomlist = RoomConnect.SearchRRoom(new TRRoom() { _room_code = _minmodel.MaxStateModel._room_code });
            doorMode.TrRoom = trroomlist[0];
            doorMode.CheckInTime = _minmodel.MaxStateModel._check_in_time;
            doorMode.DueCheckOutTime = _minmodel.MaxStateModel._due_check_out_time;
            // The door-lock window is shown only when the room has a non-blank _interface_code;
            // otherwise the click has no visible effect, and the popup and tile stay as they are.
            if (!string.IsNullOrWhiteSpace(trroomlist[0]._interface_code))
            {
                DoorLockProcess.ShowDoorLockUI(doorMode, 0);
                SetNotEditable(editableGrid.Children);
                InitializeMinState(_minmodel);
            }
        }
        /// <summary>
        /// 修改主单资料
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnOrder_Click(object sender, RoutedEventArgs e)
        {
            // Opens the order property editor, then closes the popup in editableGrid and resets
            // the tile.
            var _minmodel = (sender as RadButton).DataContext as RoomMinStateModel;
            var child = new AlterOrderProperty(_minmodel.MaxStateModel);
            child.ShowDialog();
            SetNotEditable(editableGrid.Children);
            InitializeMinState(_minmodel);
        }

        /// <summary>
        /// 信用住入住功能
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void BtnCreditCheckIn_Click(object sender, RoutedEventArgs e)
        {
            // Opens CreditCheckIn for the tile's order, then closes the popup and resets the tile.
            var _minmodel = (sender as RadButton).DataContext as RoomMinStateModel;

            var window = new CreditCheckIn(_minmodel.MaxStateModel);
            window.ShowDialog();

            SetNotEditable(editableGrid.Children);
            InitializeMinState(_minmodel);
        }

        /// <summary>
        /// 选择账务快捷键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Runs for the bound command and opens the account-room selector modally; nothing is
            // read back from it.
            var selectorAccount = new SelectAccountRoom();
            selectorAccount.ShowDialog();
        }

        /// <summary>
        /// 查房OK//其他功能:"finish查房结果为OK"
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ChkRoomOK_Click(object sender, RoutedEventArgs e)
        {
            // Builds a room-service message holding the room code, the room number and a text made
            // of the room number plus a fixed suffix. It is serialised to JSON and sent as
            // MT_RoomService_ChkOk to the ChildrenOfRoomService module.
            var _minmodel = (sender as RadButton).DataContext as RoomMinStateModel;
            RoomServiceModel roomServiceModel = new RoomServiceModel();
            roomServiceModel.RoomCode = _minmodel._room_code;
            roomServiceModel.RoomNo = _minmodel._room_no;
            roomServiceModel.ShowMsgTxt = _minmodel._room_no + "房查房OK";
            string showmsgjson = PushMsgUtils.JsonSerialize<RoomServiceModel>(roomServiceModel);
            //发送消息推送至实时服务:
            MessageEx.SendNotificationMsgEx(showmsgjson, MsgType.MT_RoomService_ChkOk, new List<Module>() { Module.ChildrenOfRoomService }, "查房OK答复");
            var btn = sender as RadButton;
            // Disables this button so the same confirmation is not sent again from it.
            btn.IsEnabled = false;
            InitializeMinState(_minmodel);
        }
        #region 处理Pane中嵌入TileView Panel宽度变化的问题

        /// <summary>
        /// 处理Pane中嵌入TileView Panel宽度变化的问题
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ft_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Recomputes how many small tiles fit across the pane. Example: a container 1000 wide
            // gives a grid width of 980, and with SmallRoomItemWidth 120, 980 / 120 = 8.17, which
            // truncates to 8 columns.
            var container = sender as RadSplitContainer;
            var width = container.ActualWidth;
            if (_vm == null)
            {
                _vm = DataContext as RoomStateFWViewModel;
            }
            _vm.RoomStateGridWidth = width - 20;
            _vm.ColumnCountNow = (int)(_vm.RoomStateGridWidth / _vm.SmallRoomItemWidth);
            // Every group receives the same column count, and RefreshView uses ColumnCountNow for
            // its scroll check.
            foreach (var model in _vm.RoomStateList)
            {
                model._ColumnCount = _vm.ColumnCountNow;
            }
        }
        #endregion
        #endregion
    }
}
