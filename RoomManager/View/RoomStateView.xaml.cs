/*
 * Drives the room-state board, a tile view in which each tile is a RoomMinStateModel that can be
 * expanded to a larger panel or collapsed back to a small one, together with the panel buttons
 * that open dialogs for check-in, billing, room changes, cleaning, repairs, door cards and other
 * room operations. Size and visibility flags on each model decide which panel shows. After a
 * change, the model is removed and reinserted at the same index in its row list so that bound
 * views update. Expanding a tile starts a BackgroundWorker that loads more data through the view
 * model. Most button handlers open a modal dialog, then toggle the popup in the grid last stored
 * in editableGrid and reset the tile to its small state, often followed by RefreshMin. The view
 * model is held in a static field, so every instance and handler works on the one set by the
 * latest container-based constructor call.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Common;
using Common.CommonView;
using Common.Event;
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
using Telerik.Windows.Controls;

namespace RoomManager.View
{
    /// <summary>
    /// RoomStateView.xaml 的交互逻辑
    /// </summary>
    public partial class RoomStateView
    {
        /// <summary>
        /// Container given to the container-based constructor, which also passes it on to the view
        /// model it creates.
        /// </summary>
        private readonly IUnityContainer _container;
        /// <summary>
        /// 房态视图 列表
        /// </summary>
        private static RoomStateViewModel _vm;
        /// <summary>
        /// Static and shared by all instances. Btn_impress and Btn_Goods_Click copy the view
        /// model's AccountsOrders into it just before opening their payment dialogs, and
        /// Btn_Goods_Click reads its IsVerifyPassword after the dialog closes.
        /// </summary>
        public static AccountsOrder Accountsorder;

        /// <summary>
        /// Builds the view model from the same container and region manager and stores it in the
        /// static _vm, replacing any view model an earlier instance created. It is then bound as
        /// DataContext, and Refresh is called so the board loads its room list at once.
        /// </summary>
        public RoomStateView(IUnityContainer container, IRegionManager regionManager)
        {
            _container = container;
            InitializeComponent();
            _vm = new RoomStateViewModel(container, regionManager);
            DataContext = _vm;
            _vm.Refresh();
        }

        /// <summary>
        /// Leaves _container unset and creates no view model. Handlers on an instance built this
        /// way use whatever static _vm the last container-based constructor stored.
        /// </summary>
        public RoomStateView()
        { }

        /// <summary>
        /// 小房间头部右侧按钮点击 最大化
        /// </summary>
        private void OpenRoomState_Click(object sender, RoutedEventArgs e)
        {
            // VisualUpwardSearch walks parents from the clicked element up to the nearest element
            // whose exact type is RadTileViewItem, so the header button resolves to the tile that
            // contains it.
            var tileItem = (VisualUpwardSearch<RadTileViewItem>(e.OriginalSource as DependencyObject)) as RadTileViewItem;
            OpenRoomState(tileItem);
        }

        /// <summary>
        /// 打开房态
        /// </summary>
        /// <param name="item"></param>
        public void OpenRoomState(RadTileViewItem item)
        {
            // Puts the tile's tab control back on its first tab. Neither tab selection handler
            // below acts on index 0, so this reset starts no extra query.
            var tabRw = item.FindChildByType<RadTabControl>();
            if (tabRw != null)
            {
                tabRw.SelectedIndex = 0;
            }
            // The small size is the reference for deciding whether the clicked tile is currently
            // collapsed.
            var smallwidth = _vm.SmallRoomItemWidth;
            var smallheight = _vm.SmallRoomItemHeight;
            var roomstatemodel = item.DataContext as RoomMinStateModel;
            // Expanded width: 450 when the model's _state equals any of the six FTBZ constants
            // listed, otherwise 300. Despite the names, newlarge holds the width and newwidth the
            // height.
            double newlarge = (roomstatemodel._state.Equals(Constants.FTBZ1) || roomstatemodel._state.Equals(Constants.FTBZ2) || roomstatemodel._state.Equals(Constants.FTBZ3) || roomstatemodel._state.Equals(Constants.FTBZ4) || roomstatemodel._state.Equals(Constants.FTBZ5) || roomstatemodel._state.Equals(Constants.FTBZ14)) ? 450 : 300;
            // Expanded height: 300 for those same six states, otherwise 200. For example, a model
            // in FTBZ3 expands to 450 by 300, and a model in any other state to 300 by 200.
            double newwidth = (roomstatemodel._state.Equals(Constants.FTBZ1) || roomstatemodel._state.Equals(Constants.FTBZ2) || roomstatemodel._state.Equals(Constants.FTBZ3) || roomstatemodel._state.Equals(Constants.FTBZ4) || roomstatemodel._state.Equals(Constants.FTBZ5) || roomstatemodel._state.Equals(Constants.FTBZ14)) ? 300 : 200;
            // Three cases follow. A tile at exactly the small size is expanded, a tile at exactly
            // its expanded size is collapsed, and a tile at any other size is left as it is.
            if (item.RestoredWidth == smallwidth && item.RestoredHeight == smallheight)
            {
                // Before expanding, every model in every row that is not at the small size is
                // collapsed. The clicked tile is at the small size, so this loop leaves it
                // untouched and it ends up the only expanded one.
                foreach (var list in _vm.RoomStateList)
                {
                    for (int i = 0; i < list.RModelList.Count; i++)
                    {
                        var model = list.RModelList[i];
                        if (model.RestoredWidth != smallwidth || model.RestoredHeight != smallheight)
                        {
                            model.RestoredWidth = smallwidth;
                            model.RestoredHeight = smallheight;

                            model.Lived_Visibility = false;          //活入视图隐藏
                            model.Not_Lived_Visibility = false;      //空间视图隐藏
                            model.MinState_Visibility = true;       //小房间视图显示
                            model._IsOpen = false;

                            // Removing the same model and reinserting it at index i keeps the row
                            // order and the count, so i stays valid, while giving the bound list a
                            // remove and an insert to react to with the new size and visibility.
                            var model2 = model;
                            list.RModelList.RemoveAt(i);
                            list.RModelList.Insert(i, model2);
                        }
                    }
                }
                // The size is set on the RadTileViewItem itself, whereas the collapse loop above
                // sets it on the models.
                item.RestoredWidth = newlarge;      //历史房态视图宽 
                item.RestoredHeight = newwidth;     // 历史房态视图高
                // States outside the six FTBZ constants get the medium panel, filled by
                // RefreshMedium on a worker thread. The six FTBZ states get the large panel,
                // filled by RefreshMax.
                if (!(roomstatemodel._state.Equals(Constants.FTBZ1) || roomstatemodel._state.Equals(Constants.FTBZ2) || roomstatemodel._state.Equals(Constants.FTBZ3) || roomstatemodel._state.Equals(Constants.FTBZ4) || roomstatemodel._state.Equals(Constants.FTBZ5) || roomstatemodel._state.Equals(Constants.FTBZ14)))
                {
                    //空间套打
                    var worker = new System.ComponentModel.BackgroundWorker();
                    worker.DoWork += OnBackgroundWorkerDoWork2;
                    worker.RunWorkerCompleted += OnBackgroundWorker2RunWorkerCompleted;
                    // RunWorkerAsync returns at once, so the visibility flags below are set while
                    // the worker may still be loading, and the panel can appear before its data is
                    // filled in.
                    worker.RunWorkerAsync(roomstatemodel);
                    roomstatemodel.Not_Lived_Visibility = true;
                }
                else
                {
                    // On the large-panel path, DoWork disables the two action buttons and the
                    // completion handler enables them again.
                    var worker = new System.ComponentModel.BackgroundWorker();
                    worker.DoWork += OnBackgroundWorkerDoWork;
                    worker.RunWorkerCompleted += OnBackgroundWorkerRunWorkerCompleted;
                    worker.RunWorkerAsync(roomstatemodel);
                    roomstatemodel.Lived_Visibility = true; //活入视图显示        
                }
                roomstatemodel.MinState_Visibility = false;        //小房间视图隐藏
                roomstatemodel._IsOpen = true;
                // RefreshView reinserts the clicked model so its tile redraws, and may scroll the
                // board to the right.
                RefreshView(roomstatemodel);
            }
            else if (item.RestoredWidth == newlarge && item.RestoredHeight == newwidth)
            {
                // Collapsing restores the small size and the minimal view directly, without any
                // background load.
                item.RestoredWidth = smallwidth;       //小房间视图宽及高
                item.RestoredHeight = smallheight;       
                roomstatemodel.Lived_Visibility = false;            //活入视图隐藏
                roomstatemodel.Not_Lived_Visibility = false;        //空间视图隐藏
                roomstatemodel.MinState_Visibility = true;         //小房间视图显示
                roomstatemodel._IsOpen = false;
                RefreshView(roomstatemodel);
            }
        }

        /// <summary>
        /// 完成异步打开
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnBackgroundWorker2RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Completion handler for the medium path. It only detaches both handlers so that the
            // worker no longer references this view.
            var grant_model = e.Error == null ? e.Result as RoomMinStateModel : null;
            var worker = sender as System.ComponentModel.BackgroundWorker;
            worker.DoWork -= OnBackgroundWorkerDoWork2;
            worker.RunWorkerCompleted -= OnBackgroundWorker2RunWorkerCompleted;
        }

        /// <summary>
        /// 后台执行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnBackgroundWorkerDoWork2(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Runs on a thread-pool thread. If RefreshMedium throws, BackgroundWorker places the
            // exception in e.Error, and the completion handler checks e.Error before it reads
            // e.Result.
            var model = e.Argument as RoomMinStateModel;
            e.Result = model;//设置传回值
            _vm.RefreshMedium(model);
        }

        /// <summary>
        /// After a successful RefreshMax, this re-enables the two buttons that DoWork disabled. On
        /// error, grant_model is null and the method returns early, because the catch in DoWork has
        /// already re-enabled them. The handlers are detached first in both cases.
        /// </summary>
        private void OnBackgroundWorkerRunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            var grant_model = e.Error == null ? e.Result as RoomMinStateModel : null;
            var worker = sender as System.ComponentModel.BackgroundWorker;
            worker.DoWork -= OnBackgroundWorkerDoWork;
            worker.RunWorkerCompleted -= OnBackgroundWorkerRunWorkerCompleted;
            if (grant_model == null)
                return;

            grant_model.IsBtnSpEnbale = true;
            grant_model.IsChkRoomBtnEnable = true;
        }

        /// <summary>
        /// Disables the two buttons for as long as RefreshMax runs on the worker thread. The catch
        /// restores them and rethrows, so the exception still reaches e.Error in the completion
        /// handler instead of being lost.
        /// </summary>
        private void OnBackgroundWorkerDoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            var model = e.Argument as RoomMinStateModel;
            e.Result = model;//设置传回值
            model.IsBtnSpEnbale = false;
            model.IsChkRoomBtnEnable = false;
            try
            {
                _vm.RefreshMax(model);
            }
            catch
            {
                model.IsBtnSpEnbale = true;
                model.IsChkRoomBtnEnable = true;
                throw;
            }
        }

        /// <summary>
        /// 刷新小房间状态
        /// </summary>
        /// <param name="_minmodel"></param>
        private void RefreshView(RoomMinStateModel _minmodel)
        {
            // Reinserts every model whose _room_code matches, across all row lists, so that each
            // bound tile for that room redraws. If several rows hold a match, each one is
            // refreshed.
            foreach (var list in _vm.RoomStateList)
            {
                for (var i = 0; i < list.RModelList.Count; i++)
                {
                    if (list.RModelList[i]._room_code == _minmodel._room_code)
                    {
                        var grant_model = list.RModelList[i];
                        list.RModelList.RemoveAt(i);
                        list.RModelList.Insert(i, grant_model);

                        //当出现打开的房间位于每行第一个或者最后一个时，视图自动滚动到最右端
                        if ((i + 1) % _vm.ColumnCountNow == 0 || (i + 1) % _vm.ColumnCountNow == _vm.ColumnCountNow - 1)
                        {
                            StateScrollView.ScrollToRightEnd();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 根据标签名找到控件
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="parent"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public T FindVisualChildByName<T>(DependencyObject parent, string name) where T : DependencyObject
        {
            // Depth-first, pre-order search. Each child's Name is tested before its own subtree is
            // searched, and the first name match ends the search. A match that is not a T comes
            // back as null through the cast instead of the search continuing. Returns null when
            // nothing matches.
            var count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                var controlName = child.GetValue(FrameworkElement.NameProperty) as string;
                if (controlName == name)
                {
                    return child as T;
                }
                var result = FindVisualChildByName<T>(child, name);
                if (result != null)
                    return result;
            }
            return null;
        }

        /// <summary>
        /// 向上寻找类型相匹配的元素
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <returns></returns>
        private static DependencyObject VisualUpwardSearch<T>(DependencyObject source)
        {
            // Compares the exact runtime type, so a subclass of T does not count as a match.
            // Returns null when the walk passes the root of the tree without finding one.
            while (source != null && source.GetType() != typeof(T))
                source = VisualTreeHelper.GetParent(source);
            return source;
        }

        /// <summary>
        /// 隐藏switch按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs when a tile's grid loads. It hides the ToggleButton found inside the enclosing
            // tile, so that tile's own toggle is not offered and sizing goes through
            // OpenRoomState.
            var tileItem = (VisualUpwardSearch<RadTileViewItem>(e.OriginalSource as DependencyObject)) as RadTileViewItem;
            var toggleItem = tileItem.FindChildByType<ToggleButton>();
            toggleItem.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// 初始化小面板视图回归到初始状态
        /// </summary>
        /// <param name="_minmodel"></param>
        public void InitializeMinState(RoomMinStateModel _minmodel)
        {
            // Returns a tile to its small, minimal form: the small size from the view model, both
            // larger panels hidden, the minimal view shown, and a reinsert through RefreshView.
            // Almost every dialog handler below calls it after its dialog closes.
            _minmodel.RestoredWidth = _vm.SmallRoomItemWidth;
            _minmodel.RestoredHeight = _vm.SmallRoomItemHeight;
            _minmodel.Lived_Visibility = false;
            _minmodel.Not_Lived_Visibility = false;
            _minmodel.MinState_Visibility = true;
            RefreshView(_minmodel);
        }

        /// <summary>
        /// 设置空间弹出面板不可编辑 并关闭
        /// </summary>
        private void SetNotEditable(UIElementCollection uiControls)
        {
            // Toggles each Popup among the direct children, closing an open one and opening a
            // closed one. Panel buttons call it to open their popup, and later handlers call it
            // again on the same editableGrid to close that popup.
            foreach (var uiControl in uiControls)
            {
                if (uiControl is Popup)
                {
                    var p = (Popup)uiControl;
                    if (!p.IsOpen)
                        p.IsOpen = true;
                    else
                    {
                        p.IsOpen = false;
                    }
                }
            }
        }

        /// <summary>
        /// Content grid of the last guests, orders, room-service or large-panel room-service button
        /// clicked. Every handler that calls SetNotEditable(editableGrid.Children) relies on one of
        /// those clicks having set it.
        /// </summary>
        private Grid editableGrid;
        /// <summary>
        /// 打开空间宾客
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_Guests_Click(object sender, RoutedEventArgs e)
        {
            // Toggles the popup held in the clicked button's content grid and records that grid
            // for the handlers that later close it.
            var button = sender as RadButton;
            editableGrid = ((button).Content) as Grid;
            SetNotEditable(editableGrid.Children);
        }

        /// <summary>
        /// 打开空间订单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_Orders_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as RadButton;
            var SelectModel = ((button).DataContext) as RoomMinStateModel;
            editableGrid = ((button).Content) as Grid;
            // Sets three button visibilities on the large model by group mark. "0", "" and "1"
            // hide the change-payer and team buttons and show the IsLfBtnVisility button, and "2"
            // does the reverse. A null mark, or any other value, leaves all three as they were.
            if (SelectModel._group_mark != null)
            {
                switch (SelectModel._group_mark)
                {
                    case "0":
                    case "":
                        SelectModel.MaxStateModel.IsChangeMalePayBtnVisility = Visibility.Collapsed;
                        SelectModel.MaxStateModel.IsTeamBtnVisibility = Visibility.Collapsed;
                        SelectModel.MaxStateModel.IsLfBtnVisility = Visibility.Visible;
                        break;
                    case "1":
                        SelectModel.MaxStateModel.IsChangeMalePayBtnVisility = Visibility.Collapsed;
                        SelectModel.MaxStateModel.IsTeamBtnVisibility = Visibility.Collapsed;
                        SelectModel.MaxStateModel.IsLfBtnVisility = Visibility.Visible;
                        break;
                    case "2":
                        SelectModel.MaxStateModel.IsChangeMalePayBtnVisility = Visibility.Visible;
                        SelectModel.MaxStateModel.IsTeamBtnVisibility = Visibility.Visible;
                        SelectModel.MaxStateModel.IsLfBtnVisility = Visibility.Collapsed;
                        break;
                }
            }
            // The popup is toggled after the visibilities are set, so it opens with the buttons
            // that match the group mark.
            SetNotEditable(editableGrid.Children);
        }

        /// <summary>
        /// 打开空间结账
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_Bills_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as RadButton;
            var orderMsg = ((button).DataContext) as RoomMinStateModel;
            // Without a _rela_code on the large model, an error message is shown and no settlement
            // window opens.
            if (orderMsg.MaxStateModel._rela_code==null)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "数据加载错误" });
                return;
            }
            // The order type picks the settlement window. One listed type gets
            // CripAccountsProcessWindow, the two other listed types get
            // CreditInAccountsProcessWindow, and any other value, including null, gets
            // AccountsProcessWindow with mode 1.
            if (orderMsg._order_type == "线上信用住" || orderMsg._order_type == "线下信用住" || orderMsg._order_type == "携程闪住")
            {
                if (orderMsg._order_type== "携程闪住")
                {
                    var cripWindow = new CripAccountsProcessWindow(orderMsg.MaxStateModel);
                    cripWindow.ShowDialog();
                }                
                else
                {
                    var win =new CreditInAccountsProcessWindow(orderMsg.MaxStateModel);
                    win.ShowDialog();
                }
            }
            else
            {
                var win = new AccountsProcessWindow(orderMsg.MaxStateModel, 1);
                win.ShowDialog();
            }
            // After the modal window closes, the room state is refreshed with the true flag and
            // the tile is collapsed, whatever happened in the window.
            _vm.RefreshRoomState(orderMsg, true);
            InitializeMinState(orderMsg);
        }

        /// <summary>
        /// 打开空间房务
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_RoomService_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as RadButton;
            editableGrid = ((button).Content) as Grid;
            SetNotEditable(editableGrid.Children);
        }



        /// <summary>
        /// 打开大界面 房务
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_MaxRoomService_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as RadButton;
            var SelectModel = ((button).DataContext) as RoomMinStateModel;
            // Returns without any message when the button's DataContext is not a
            // RoomMinStateModel.
            if (SelectModel == null)
            {
                return;
            }
            editableGrid = ((button).Content) as Grid;
            // Only OC and OD change the dirty and neat buttons: OC enables dirty and disables
            // neat, and OD does the reverse. Any other state code leaves both buttons as they
            // were.
            if (SelectModel._room_state_code.Equals(Constants.OC))
            {
                SelectModel.MaxStateModel.IsDirtyBtn = true;
                SelectModel.MaxStateModel.IsNeatBtn = false;
            }
            else if (SelectModel._room_state_code.Equals(Constants.OD))
            {
                SelectModel.MaxStateModel.IsDirtyBtn = false;
                SelectModel.MaxStateModel.IsNeatBtn = true;
            }
            // Same group-mark rule as in Btn_Orders_Click, applied to the large model before its
            // popup is toggled.
            if (SelectModel._group_mark != null)
            {
                switch (SelectModel._group_mark)
                {
                    case "0":
                    case "":
                        SelectModel.MaxStateModel.IsChangeMalePayBtnVisility = Visibility.Collapsed;
                        SelectModel.MaxStateModel.IsTeamBtnVisibility = Visibility.Collapsed;
                        SelectModel.MaxStateModel.IsLfBtnVisility = Visibility.Visible;
                        break;
                    case "1":
                        SelectModel.MaxStateModel.IsChangeMalePayBtnVisility = Visibility.Collapsed;
                        SelectModel.MaxStateModel.IsTeamBtnVisibility = Visibility.Collapsed;
                        SelectModel.MaxStateModel.IsLfBtnVisility = Visibility.Visible;
                        break;
                    case "2":
                        SelectModel.MaxStateModel.IsChangeMalePayBtnVisility = Visibility.Visible;
                        SelectModel.MaxStateModel.IsTeamBtnVisibility = Visibility.Visible;
                        SelectModel.MaxStateModel.IsLfBtnVisility = Visibility.Collapsed;
                        break;
                }
            }
            SetNotEditable(editableGrid.Children);
        }

        /// <summary>
        /// 打开空间View设置脏房
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_Dirty_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as RadButton;
            var roomMsg = ((button).DataContext) as RoomMinStateModel;
            // Checks the TSQX0011 permission first; without it, the click does nothing.
            if (!User.VerifyAuthority(Constants.TSQX0011)) return;
            // OC becomes OD, and VC or OO become VD. A room in any other state is not changed, but
            // its tile is still collapsed.
            if (roomMsg._room_state_code.Equals(Constants.OC))
            {
                _vm.ChangedRoomState(roomMsg, Constants.OD);
            }
            else if (roomMsg._room_state_code.Equals(Constants.VC) || roomMsg._room_state_code.Equals(Constants.OO))
            {
                _vm.ChangedRoomState(roomMsg, Constants.VD);
            }
            InitializeMinState(roomMsg);
        }

        /// <summary>
        /// 打开空间View设置净房
        /// </summary>
        private void Btn_Neat_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as RadButton;
            var roomMsg = ((button).DataContext) as RoomMinStateModel;
            if (!User.VerifyAuthority(Constants.TSQX0011)) return;
            // Fetches the room record by room number and uses the first result. The dialog gets
            // code, id, remark, state and type from that record, and only the management remark
            // from the tile's model.
            var muberRoom = new TRRoom { _room_no = roomMsg._room_no };
            var rmodel = RoomConnect.SearchRRoom(muberRoom).FirstOrDefault();
            var room = new ObservableCollection<RoomManageInfoModel> {new RoomManageInfoModel()
            {
                RoomCode = rmodel._room_code,
                    RoomID = rmodel._id.Value,
                    RoomComment = rmodel._remark,
                    RoomManageInfo = roomMsg._room_manage_remark,
                    RoomNo = rmodel._room_no,
                    RoomState = rmodel._room_state_code,
                    RoomType = rmodel._room_type_code
            } };
            // BatchMakeClean receives a one-item collection. The tile is collapsed after the
            // dialog closes.
            var childWindow = new BatchMakeClean(room);
            childWindow.ShowDialog();
            InitializeMinState(roomMsg);
        }

        /// <summary>
        /// 菜单打开小房间设置净房
        /// </summary>
        private void Btn_Neat_Click_Menu(object sender, RoutedEventArgs e)
        {
            var button = sender as RadButton;
            var roomMsg = ((button).DataContext) as RoomMinStateModel;
            if (!User.VerifyAuthority(Constants.TSQX0011)) return;

            var muberRoom = new TRRoom { _room_no = roomMsg._room_no };
            var rmodel = RoomConnect.SearchRRoom(muberRoom).FirstOrDefault();
            var room = new ObservableCollection<RoomManageInfoModel> { new RoomManageInfoModel()
            {
                RoomCode = rmodel._room_code,
                    RoomID = rmodel._id.Value,
                    RoomComment = rmodel._remark,
                    RoomManageInfo = roomMsg._room_manage_remark,
                    RoomNo = rmodel._room_no,
                    RoomState = rmodel._room_state_code,
                    RoomType = rmodel._room_type_code
            } };
            var childWindow = new BatchMakeClean(room);
            childWindow.ShowDialog();
            // Same as Btn_Neat_Click, except that the popup in editableGrid is toggled after the
            // dialog, closing the menu it was opened from.
            SetNotEditable(editableGrid.Children);
            InitializeMinState(roomMsg);
        }

        /// <summary>
        /// 打开空间View设置维修
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_Maintain_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as RadButton;
            var roomMsg = ((button).DataContext) as RoomMinStateModel;
            if (!User.VerifyAuthority(Constants.TSQX0011)) return;
            // Builds the repair entry from the tile's own id, code and number without a server
            // lookup. The window is owned by the main window, so it is shown above it.
            var model = new RoomManageInfoModel()
            {
                RoomID = roomMsg._id.Value,
                RoomCode = roomMsg._room_code,
                RoomNo = roomMsg._room_no
            };
            var room = new ObservableCollection<RoomManageInfoModel> { model };
            var RWindow = new BatchRepairRoomWnd(room) { Owner = Application.Current.MainWindow };
            RWindow.ShowDialog();
            InitializeMinState(roomMsg);
        }

        private void Btn_MediumMaintain_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as RadButton;
            var roomMsg = ((button).DataContext) as RoomMinStateModel;
            if (!User.VerifyAuthority(Constants.TSQX0011)) return;
            var model = new RoomManageInfoModel()
            {
                RoomID = roomMsg._id.Value,
                RoomCode = roomMsg._room_code,
                RoomNo = roomMsg._room_no
            };
            var room = new ObservableCollection<RoomManageInfoModel> { model };
            var RWindow = new BatchRepairRoomWnd(room) { Owner = Application.Current.MainWindow };
            RWindow.ShowDialog();
            // Same as Btn_Maintain_Click, with the popup in editableGrid toggled after the dialog
            // closes.
            SetNotEditable(editableGrid.Children);
            InitializeMinState(roomMsg);
        }

        /// <summary>
        /// 打开空间View设置可用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_Available_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as RadButton;
            var roomMsg = ((button).DataContext) as RoomMinStateModel;
            if (!User.VerifyAuthority(Constants.TSQX0011)) return;
            // Gated by TSQX0011. AvailableRoom makes the change and then the tile collapses.
            _vm.AvailableRoom(roomMsg);
            InitializeMinState(roomMsg);
        }

        /// <summary>
        /// 打开空间View设置锁房
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_Loack_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as RadButton;
            var roomMsg = ((button).DataContext) as RoomMinStateModel;
            if (!User.VerifyAuthority(Constants.TSQX0011)) return;
            // Gated by TSQX0011. LockRoom makes the change and then the tile collapses.
            _vm.LockRoom(roomMsg);
            InitializeMinState(roomMsg);
        }

        /// <summary>
        /// 打开空间View设置换房
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_ChangeRoom_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as RadButton;
            var roomMsg = ((button).DataContext) as RoomMinStateModel;
            var user = User.GetUser();
            // Needs TSQX0008. Two listed order types are refused with one message and a third type
            // with another, before any window opens.
            if (!User.VerifyAuthority(Constants.TSQX0008)) return;
            if (roomMsg._order_type == "线上信用住" || roomMsg._order_type == "线下信用住")
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "信用住订单不能换房" });
                return;
            }
            if (roomMsg._order_type == "携程闪住")
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "携程闪住订单不能换房" });
                return;
            }
            // The change-room window gets the large model and the order type.
            var win = new ChangeRoomWindow(roomMsg.MaxStateModel, roomMsg._order_type);
            win.ShowDialog();
            InitializeMinState(roomMsg);
        }

        /// <summary>
        /// 打开空间View设置钢印
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_impress(object sender, RoutedEventArgs e)
        {
            var button = sender as RadButton;
            var roomMsg = ((button).DataContext) as RoomMinStateModel;
            // Copies the view model's AccountsOrders into the static Accountsorder. If _vm were
            // null, the value left by an earlier call would be used.
            if (_vm != null)
            {
                Accountsorder = _vm.AccountsOrders;
            }
            // Opens the deposit window for that order with an empty account list, the listed title
            // and 0.
            var pay_deposit_checkin_window = new CheckIn.ChildWindow.PayDepositCheckinWindow(Accountsorder,
                new ObservableCollection<Accounts>(), "支付押金", 0);
            pay_deposit_checkin_window.ShowDialog();
            InitializeMinState(roomMsg);
            _vm.RefreshMin(roomMsg);
        }

        /// <summary>
        /// 打开空间View商品结账
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_Goods_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as RadButton;
            var roomMsg = ((button).DataContext) as RoomMinStateModel;
            if (_vm != null)
            {
                Accountsorder = _vm.AccountsOrders;
            }
            var pay_good_win = new MinibarsWindow(Accountsorder, new ObservableCollection<Accounts>(), "商品结账");
            pay_good_win.ShowDialog();
            // A full Refresh of the board runs only when the dialog left IsVerifyPassword true on
            // the shared order. The tile is collapsed and RefreshMin runs in either case.
            if (_vm != null && Accountsorder.IsVerifyPassword == true)
            {
                _vm.Refresh();
            }
            InitializeMinState(roomMsg);
            _vm.RefreshMin(roomMsg);
        }

        /// <summary>
        /// 打开空间续住
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_PLived_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as RadButton;
            var roomMsg = ((button).DataContext) as RoomMinStateModel;
            // Needs TSQX0007. A null or empty order type passes. Three listed types are refused
            // with a message built from the type itself.
            if (!User.VerifyAuthority(Constants.TSQX0007)) return;
            if (!string.IsNullOrEmpty(roomMsg._order_type))
            {
                if (roomMsg._order_type == "携程闪住" || roomMsg._order_type == "携程" || roomMsg._order_type == "艺龙")
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = roomMsg._order_type + "订单不能续住" });
                    return;
                }
            }
            var win = new ProlongLivedWindow(roomMsg.MaxStateModel);
            win.ShowDialog();
            InitializeMinState(roomMsg);
            _vm.RefreshMin(roomMsg);
        }


        /// <summary>
        /// 打开空间View设置协议
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_ChangeRates_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as RadButton;
            var roomMsg = ((button).DataContext) as RoomMinStateModel;

            // A user holding the TSQX0023 role permission opens the window as themselves.
            // Otherwise VerifyAuthoritySGGJ supplies another user for that permission, and a null
            // result means no window opens. The popup toggle, collapse and refresh still run.
            if (!User.VerifyRolePerm(Constants.TSQX0023))
            {
                var superUser = User.VerifyAuthoritySGGJ(Constants.TSQX0023);
                if (superUser != null)
                {
                    var window = new ChangeRatesWindow(roomMsg.MaxStateModel, superUser);
                    window.ShowDialog();
                }
            }
            else
            {
                var window = new ChangeRatesWindow(roomMsg.MaxStateModel, User.GetUser());
                window.ShowDialog();
            }


            SetNotEditable(editableGrid.Children);
            InitializeMinState(roomMsg);
            _vm.RefreshMin(roomMsg);
        }

        /// <summary>
        /// 打开空间View设置入住
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_RoomLived_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as RadButton;
            var roomMsg = ((button).DataContext) as RoomMinStateModel;
            // The permission is checked before the null check on the model, so a user without
            // TSQX0006 never sees the failure message.
            if (!User.VerifyAuthority(Constants.TSQX0006)) return;
            if (roomMsg == null)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "获取房态失败" });
                return;
            }
            // The check-in window gets a room model built from the tile: number, type title, code,
            // id and type code.
            var room = new CheckInRoomModel
            {
                RoomNo = roomMsg._room_no,
                RoomType = roomMsg._room_type_title,
                RoomCode = roomMsg._room_code,
                Id = roomMsg._id,
                RoomTypeCode = roomMsg._room_type_code
            };
            var window = new CheckIn.ChildWindow.CheckInNew(room) { Owner = Application.Current.MainWindow };
            window.ShowDialog();
            InitializeMinState(roomMsg);
        }

        /// <summary>
        /// 打开空间View设置房间管理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_RoomManager_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as RadButton;
            var roomMsg = ((button).DataContext) as RoomMinStateModel;
            // Needs TSQX0012. The room-management window works on the large model.
            if (!User.VerifyAuthority(Constants.TSQX0012)) return;
            var win = new RoomManagerWindow(roomMsg.MaxStateModel);
            win.ShowDialog();
            InitializeMinState(roomMsg);
        }

        /// <summary>
        /// 联房
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_AllianceRoom_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as RadButton;
            var roomMsg = ((button).DataContext) as RoomMinStateModel;
            // Needs TSQX0009 and a model. Two listed credit order types and one other listed type
            // are refused with messages, while a null or empty type passes.
            if (!User.VerifyAuthority(Constants.TSQX0009)) return;
            if (roomMsg == null) return;
            if (roomMsg._order_type == "线上信用住" || roomMsg._order_type == "线下信用住")
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "信用住订单不能联房" });
                return;
            }
            if (!string.IsNullOrEmpty(roomMsg._order_type))
            {
                if (roomMsg._order_type == "携程闪住")
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "携程闪住订单不能联房" });
                    return;
                }
            }
            var window = new AllianceRoomWindow(roomMsg.MaxStateModel);
            window.ShowDialog();
            SetNotEditable(editableGrid.Children);
            InitializeMinState(roomMsg);
        }

        private void RoomStateTitle_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Both remark handlers open the same window for the room code. Only this one toggles the
        /// popup in editableGrid.
        /// </summary>
        private void Btn_Remark_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as RadButton;
            var roomMsg = ((button).DataContext) as RoomMinStateModel;
            var childWindow = new RoomStateRemark(roomMsg._room_code);
            childWindow.ShowDialog();
            SetNotEditable(editableGrid.Children);
            InitializeMinState(roomMsg);
        }

        /// <summary>
        /// Remark window for the small tile, which collapses afterwards without any popup toggle.
        /// </summary>
        private void remark_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as RadButton;
            var roomMsg = ((button).DataContext) as RoomMinStateModel;
            var childWindow = new RoomStateRemark(roomMsg._room_code);
            childWindow.ShowDialog();
            InitializeMinState(roomMsg);
        }

        /// <summary>
        /// 右边弹出面板查询条件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RightPane_SelectionChanged(object sender, RadSelectionChangedEventArgs e)
        {
            // Pane 1 loads the query conditions and pane 2 the check-in log. Pane 0 and any other
            // index do nothing.
            var radpanegroup = sender as RadPaneGroup;
            if (radpanegroup.SelectedIndex == 1)
            {
                _vm.InitializeCondition();
            }
            if (radpanegroup.SelectedIndex == 2)
            {
                _vm.RefreshCheckInLog();
            }
        }

        /// <summary>
        /// 打开空间管理中的黑名单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_Black_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as RadButton;
            var roomMsg = ((button).DataContext) as RoomMinStateModel;
            // The guest is looked up by the large model's archive number converted to a string.
            // The black-list window opens only when a guest is found, but the popup toggle and
            // collapse run either way.
            var guest = new TUGuest() { _archives_no = Convert.ToString(roomMsg.MaxStateModel._archives_no) };
            var mallGuest = UserConnect.SearchUGuest(guest).FirstOrDefault();
            if (mallGuest != null)
            {
                var black = new GuestInformation.View.Black(mallGuest);
                black.ShowDialog();
            }
            SetNotEditable(editableGrid.Children);
            InitializeMinState(roomMsg);
        }

        private void BtnGuest_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as RadButton;
            var roomMsg = ((button).DataContext) as RoomMinStateModel;
            var guest = new TUGuest { _archives_no = Convert.ToString(roomMsg.MaxStateModel._archives_no) };
            // Same lookup as Btn_Black_Click. The first match opens the guest-detail window with
            // the large model and a false flag, followed by RefreshMin.
            var targetGuest = UserConnect.SearchUGuest(guest);
            if (targetGuest.Any())
            {
                var window = new GuestInformation.View.MoreGuestInfo(targetGuest[0], roomMsg.MaxStateModel, false) { Owner = Application.Current.MainWindow };
                window.ShowDialog();
            }
            SetNotEditable(editableGrid.Children);
            InitializeMinState(roomMsg);
            _vm.RefreshMin(roomMsg);
        }

        /// <summary>
        /// 打开同住
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnTogther_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as RadButton;
            var roomMsg = ((button).DataContext) as RoomMinStateModel;
            // Companions are found by the large model's order number. The window gets them with a
            // false flag, the order number and the room number.
            var together = new TUTogether { _checkinno = roomMsg.MaxStateModel._order_no };
            ObservableCollection<TUTogether> togetherList = UserConnect.SearchUTogether(together);
            var win = new CheckIn.ChildWindow.Together(togetherList, false, roomMsg.MaxStateModel._order_no, roomMsg.MaxStateModel._room_no);
            win.ShowDialog();
            SetNotEditable(editableGrid.Children);
            InitializeMinState(roomMsg);
            _vm.RefreshMin(roomMsg);
        }

        private void BtnChangedStandard_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as RadButton;
            var roomMsg = ((button).DataContext) as RoomMinStateModel;
            // Opens the standard-change window for the large model, owned by the main window.
            var chagedRoomType = new ChangedStandardView(roomMsg.MaxStateModel) { Owner = Application.Current.MainWindow };
            chagedRoomType.ShowDialog();
            SetNotEditable(editableGrid.Children);
            InitializeMinState(roomMsg);
        }

        private void BtnConvertMember_Click(object sender, RoutedEventArgs e)
        {
            // Only shows a message.
            CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "功能待开发" });
        }

        private void BtnNull_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as RadButton;
            var roomMsg = ((button).DataContext) as RoomMinStateModel;
            // The remark window is opened by the tile's order number.
            var remark = new OrderByRemark(roomMsg._order_no);
            remark.ShowDialog();
            SetNotEditable(editableGrid.Children);
            InitializeMinState(roomMsg);
        }

        private void BtnRoomPrice_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as RadButton;
            var roomMsg = ((button).DataContext) as RoomMinStateModel;
            // The price window gets the large model and the room number, and RefreshMin reloads
            // the tile afterwards.
            var eventPriceView = new ChangeEventRoomPrice(roomMsg.MaxStateModel, roomMsg._room_no);
            eventPriceView.ShowDialog();
            SetNotEditable(editableGrid.Children);
            InitializeMinState(roomMsg);
            _vm.RefreshMin(roomMsg);
        }

        private void TileRoomState_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// 最大界面中的中套窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MediumContent_SelectionChanged(object sender, RadSelectionChangedEventArgs e)
        {
            // Acts only when a tab is selected. Tab 1 reloads the medium room state and tab 2
            // queries the room log for the tab control's model.
            var mediumRadTabControl = sender as RadTabControl;
            var roomMsg = (mediumRadTabControl).DataContext as RoomMinStateModel;
            if (mediumRadTabControl != null && mediumRadTabControl.SelectedItem!=null)
            {
                switch (mediumRadTabControl.SelectedIndex)
                {
                    case 1:
                        _vm.RefreshMediumFWardRoomState(roomMsg);
                        break;
                    case 2:
                        _vm.QueryRoomLog_Medium(roomMsg);
                        break;
                }
            }
        }

        /// <summary>
        /// 最大界面中的大房态窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MaxContent_SelectionChanged(object sender, RadSelectionChangedEventArgs e)
        {
            // Tab 1 reloads the large room state, tab 2 the room log and tab 3 the order log. Tab
            // 0 does nothing.
            var maxRadTabControl = sender as RadTabControl;
            var roomMsg = (maxRadTabControl).DataContext as RoomMinStateModel;
            if (maxRadTabControl != null)
            {
                switch (maxRadTabControl.SelectedIndex)
                {
                    case 1:
                        _vm.RefreshMaxFWardRoomState(roomMsg);
                        break;
                    case 2:
                        _vm.QueryRoomLog_Max(roomMsg);
                        break;
                    case 3:
                        _vm.QueryOrderLog(roomMsg);
                        break;
                }
            }
        }

        private void ButtonJionTeam_OnClick(object sender, RoutedEventArgs e)
        {
            var button = sender as RadButton;
            var roomMsg = ((button).DataContext) as RoomMinStateModel;
            // Opens the team window for the large model, owned by the main window.
            var childWindow = new TeamWindow(roomMsg.MaxStateModel) { Owner = Application.Current.MainWindow };
            childWindow.ShowDialog();
            SetNotEditable(editableGrid.Children);
            InitializeMinState(roomMsg);
        }

        /// <summary>
        /// 打开预定窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_Destine_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as RadButton;
            var roomMsg = ((button).DataContext) as RoomMinStateModel;
            // Searches today's reservations in state "0". For each one, it asks whether this room
            // is among that reservation's rooms in state "0", stopping at the first hit.
            var date = DateTime.Now.Date;
            var ord = new TUReserve { _in_time1 = date, _state = "0" };
            var todayReserves = UserConnect.SearchUReserve(ord);
            var grantRoom = new RoomMinStateModel();
            // grantRoom refers to the same object as roomMsg, so clearing its code and number
            // below changes the tile's own model. Both values are saved first for that reason.
            grantRoom = roomMsg;
            var tempStringRoomCode = roomMsg._room_code;
            var tempStringRomNo = roomMsg._room_no;
            if (todayReserves.Count > 0)
            {
                foreach (var t in todayReserves)
                {
                    ObservableCollection<ResserveRoomModel> grant_roommodelist = UserConnect.SearchUReserveRoom(new TUReserveRoom
                    {
                        _main_order_no = t._order_no,
                        _state = "0",
                        _room_code = grantRoom._room_code
                    });
                    if (grant_roommodelist.Count > 0)
                    {
                        // When the room already belongs to a reservation today, the reservation
                        // window is constructed while the model has no room code or number.
                        grantRoom._room_code = null;
                        grantRoom._room_no = null;
                        break;
                    }
                }
            }
            var destineManagermentOBJ = new DestineManagement.ChildWindow.DestineBussinessWindow(grantRoom);
            // Code and number are restored right after the window is constructed and before it is
            // shown. Anything the constructor read came from the cleared state.
            grantRoom._room_code = tempStringRoomCode;
            grantRoom._room_no = tempStringRomNo;
            destineManagermentOBJ.ShowDialog();
            SetNotEditable(editableGrid.Children);
            InitializeMinState(roomMsg);
        }

        /// <summary>
        /// 变更协议单位
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnMalePay_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as RadButton;
            var roomMsg = ((button).DataContext) as RoomMinStateModel;
            // The change window gets only the large model's _rela_code.
            var changeMalePayWindow = new ChangeMalePayWindow(roomMsg.MaxStateModel._rela_code);
            changeMalePayWindow.ShowDialog();
            SetNotEditable(editableGrid.Children);
            InitializeMinState(roomMsg);
        }

        private void FwPopup_medi_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Stores the stack panel's rendered height on the view model on every size change.
            _vm.FwPopup_medi_Height = (sender as StackPanel).ActualHeight;
        }
        /// <summary>
        /// 房间小面板锁卡和延长
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_ReissueDoorCard_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as RadButton;
            var roomMsg = ((button).DataContext) as RoomMinStateModel;
            // Needs TSQX0031. The room is fetched by the large model's room code and the first
            // result used, so at least one result is expected. The door-lock UI, popup toggle and
            // collapse run only when the room has a non-blank _interface_code; otherwise the click
            // changes nothing on screen.
            if (!User.VerifyAuthority(Constants.TSQX0031)) return;
            var model = new DoorLockModel();
            var roomlist = RoomConnect.SearchRRoom(new TRRoom { _room_code = roomMsg.MaxStateModel._room_code });
            model.TrRoom = roomlist[0];
            model.CheckInTime = roomMsg.MaxStateModel._check_in_time;
            model.DueCheckOutTime = roomMsg.MaxStateModel._due_check_out_time;
            /////根据门锁类型和配置调用人脸识别或者IC读卡设备
            if (!string.IsNullOrWhiteSpace(roomlist[0]._interface_code))
            {
                Common.DoorLockProcess.ShowDoorLockUI(model, (int)Common.EnumDoorLock.DoorLockFlag.Normal);
                SetNotEditable(editableGrid.Children);
                InitializeMinState(roomMsg);
            }
        }

        private void Btn_NewReissueDoorCard_Click(object sender, RoutedEventArgs e)
        {
            // Same steps as Btn_ReissueDoorCard_Click with the Normal flag, but without the
            // permission check.
            var button = sender as RadButton;
            var roomMsg = ((button).DataContext) as RoomMinStateModel;
            var model = new DoorLockModel();
            var roomlist = RoomConnect.SearchRRoom(new TRRoom { _room_code = roomMsg.MaxStateModel._room_code });
            model.TrRoom = roomlist[0];
            model.CheckInTime = roomMsg.MaxStateModel._check_in_time;
            model.DueCheckOutTime = roomMsg.MaxStateModel._due_check_out_time;
            if (!string.IsNullOrWhiteSpace(roomlist[0]._interface_code))
            { 
                Common.DoorLockProcess.ShowDoorLockUI(model, (int)Common.EnumDoorLock.DoorLockFlag.Normal);
                SetNotEditable(editableGrid.Children);
                InitializeMinState(roomMsg);
            }
        }

        private void Btn_GoOnReissueDoorCard_Click(object sender, RoutedEventArgs e)
        {
            // Same steps again, passing the NewsLock flag to the door-lock UI.
            var button = sender as RadButton;
            var roomMsg = ((button).DataContext) as RoomMinStateModel;
            var model = new DoorLockModel();
            var roomlist = RoomConnect.SearchRRoom(new TRRoom { _room_code = roomMsg.MaxStateModel._room_code });
            model.TrRoom = roomlist[0];
            model.CheckInTime = roomMsg.MaxStateModel._check_in_time;
            model.DueCheckOutTime = roomMsg.MaxStateModel._due_check_out_time;
            if (!string.IsNullOrWhiteSpace(roomlist[0]._interface_code))
            {
                Common.DoorLockProcess.ShowDoorLockUI(model, (int)Common.EnumDoorLock.DoorLockFlag.NewsLock );
                SetNotEditable(editableGrid.Children);
                InitializeMinState(roomMsg);
            }
        }

        /// <summary>
        /// 信用住订单 转预付方法入口处
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnOrder_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as RadButton;
            var roomMsg = ((button).DataContext) as RoomMinStateModel;
            // Opens the order-property window for the large model, then toggles the popup and
            // collapses the tile.
            var alterOrder = new AlterOrderProperty(roomMsg.MaxStateModel);
            alterOrder.ShowDialog();
            SetNotEditable(editableGrid.Children);
            InitializeMinState(roomMsg);
        }
        /// <summary>
        /// 信用住当日入住按钮-点击方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnCreditCheckIn_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as RadButton;
            var roomMsg = ((button).DataContext) as RoomMinStateModel;
            // Opens the credit check-in window for the large model, then toggles the popup and
            // collapses the tile.
            var creditcheckin = new CreditCheckIn(roomMsg.MaxStateModel);
            creditcheckin.ShowDialog();
            SetNotEditable(editableGrid.Children);
            InitializeMinState(roomMsg);
        }

        private void CommandBinding_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            // Opens SelectAccountRoom as a modal dialog; nothing on the board is refreshed
            // afterwards.
            var eventPriceView = new SelectAccountRoom();
            eventPriceView.ShowDialog();
        }

        private void ChkRoom_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as RadButton;
            var roomMsg = ((button).DataContext) as RoomMinStateModel;
            // Builds a room-service push message from the tile's code and number, with display
            // text built from the room number.
            var push = new MsgPush.Contract.Model.RoomServiceModel()
            {
                RoomCode = roomMsg._room_code,
                RoomNo = roomMsg._room_no,
                ShowMsgTxt = roomMsg._room_no + "房请求查房",
            };

            // The message is serialized to JSON and sent as a RoomServiceMsg addressed to the
            // RoomService module alone.
            var json = MsgPush.Contract.PushMsgUtils.JsonSerialize<MsgPush.Contract.Model.RoomServiceModel>(push);
            Common.MessageEx.SendNotificationMsgEx(json, MsgPush.Contract.Enums.MsgType.RoomServiceMsg, new List<MsgPush.Contract.Enums.Module>()
                {
                    MsgPush.Contract.Enums.Module.RoomService,
                }, "查房请求");
            ((RadButton)sender).IsEnabled = false;
            // The clicked button has just been disabled. A room-state refresh is then requested
            // for this room code through MessageEx before the tile collapses.
            Common.MessageEx.RefreshRoomStateEx(push.RoomCode);
            InitializeMinState(roomMsg);
        }

        private void ft_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            var radSplitContainer = sender as RadSplitContainer;
            if (radSplitContainer != null)
            {
                // The grid width is the container width minus 20, and the column count is how many
                // small tiles fit, truncated. Width 1000 gives 980, and with a small width of 120,
                // 980/120 = 8.16, so 8 columns. Every row model gets the new count, which
                // RefreshView also uses. A width under one small tile gives 0 columns.
                double containerWidth = (radSplitContainer.ActualWidth);
                _vm.RoomStateGridWidth = containerWidth - 20;
                _vm.ColumnCountNow = (int)(_vm.RoomStateGridWidth / _vm.SmallRoomItemWidth);
                foreach (var model in _vm.RoomStateList)
                {
                    model._ColumnCount = _vm.ColumnCountNow;
                }
            }
        }

        void SearchBtn_Clicked(object sender, RoutedEventArgs e)
        {
            // Runs the view model search on the box's text and then clears the box.
            var result = new ObservableCollection<RoomStateModel>();
            string str = SearchText.Text;
            result = _vm.SearchRoomResult(str);
            SearchText.Text = "";
            if (result.Count == 1)
            {
                var tarRoom = result.FirstOrDefault();
            }
        }

        void SearchText_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Return runs the same search and clears the box; other keys do nothing.
            if (e.Key == System.Windows.Input.Key.Return)
            {
                var result = new ObservableCollection<RoomStateModel>();
                string str = SearchText.Text;
                result = _vm.SearchRoomResult(str);
                SearchText.Text = "";
            }
        }

        /// <summary>
        /// Both the union list and the team list pass their selected ConditionsModel, which may be
        /// null, to SelectTeamHandle.
        /// </summary>
        private void SelectUnionChange(object sender, EventArgs e)
        {
            var changeObj = UnionSummary.SelectedItem as ConditionsModel;
            _vm.SelectTeamHandle(changeObj);
        }

        private void SelectTeamChange(object sender, EventArgs e)
        {
            var changeObj = TeamSummary.SelectedItem as ConditionsModel;
            _vm.SelectTeamHandle(changeObj);
        }

        private void tileview_SourceUpdated(object sender, System.Windows.Data.DataTransferEventArgs e)
        {

        }
    }
}
