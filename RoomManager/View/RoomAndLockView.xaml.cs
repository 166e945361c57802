/*
 * Code-behind for the room and lock management screen. It creates RoomAndLockViewModel as its
 * DataContext and passes the room tree's and lock tree's selections to the view model's query
 * methods. It also opens the dialogs for adding rooms, editing locks by row and importing. The
 * view model drives the add-room dialog through OpenWindowEvent and CloseWindowEvent, which are
 * wired on Loaded; OpenWindow stores the dialog in addroom so CloseWindow can close it later.
 * Several handlers read vm back from DataContext when the field is null.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using RoomManager.ChildWindow;
using RoomManager.ViewModel;
using Common.Control;
using Common.Event;
using Model;
using Telerik.Windows;
using Telerik.Windows.Controls;
namespace RoomManager.View
{
    /// <summary>
    /// RoomAndLockView.xaml 的交互逻辑
    /// </summary>
    public partial class RoomAndLockView : UserControl
    {
        /// <summary>
        /// Set by OpenWindow and closed by CloseWindow, so CloseWindow depends on OpenWindow having
        /// run first.
        /// </summary>
        private AddRoomWindow addroom;
        private RoomAndLockViewModel vm;
        public RoomAndLockView(IUnityContainer container, IRegionManager regionManager)
        {
            InitializeComponent();
            //容器构造
            this.vm = new RoomAndLockViewModel(container, regionManager);
            //设置datacontext
            this.DataContext = vm;
            // LocalizationManager.Manager is static, so the Telerik grid view strings set here
            // apply to Telerik controls beyond this view.
            LocalizationManager.Manager = new LocalizationManager
            {
                ResourceManager = Model.Properties.GridViewResources.ResourceManager
            };

            this.tab.SelectedIndex = 0;//默认展示区域管理
        }

        private void RoomTreeView_ItemClick(object sender, RadRoutedEventArgs e)
        {

        }


        /// <summary>
        /// 添加窗口处理
        /// </summary>
        private void CloseWindow(object sender, ShowEventArgs e)
        {
            // OpenWindow uses ShowDialog, so this close is what ends the modal add-room dialog
            // when the view model raises CloseWindowEvent.
            addroom.Close();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if(this.vm == null)
            {
                this.vm = this.DataContext as RoomAndLockViewModel;
            }
            // Handlers are attached only when none is attached yet, so a repeated Loaded event
            // does not subscribe OpenWindow or CloseWindow a second time.
            if(this.vm.OpenWindowEvent == null)
            {
                this.vm.OpenWindowEvent += new System.EventHandler<ShowEventArgs>(OpenWindow);
            }
            if(this.vm.CloseWindowEvent == null)
            {
                this.vm.CloseWindowEvent += new System.EventHandler<ShowEventArgs>(CloseWindow);
            }
        }
        private void OpenWindow(object sender, ShowEventArgs e)
        {

            this.addroom = new AddRoomWindow();
            // ShowDialog blocks until the window closes, so addroom still refers to this window
            // whenever CloseWindow runs during the dialog.
            this.addroom.ShowDialog();
        }
        //加载行序号
        private void DataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row shows 1 and the tenth shows 10.
            e.Row.Header = e.Row.GetIndex() + 1;
        }
        
        
        /// <summary>
        /// 房态设置树
        /// </summary>
        private void RoomTreeView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The wait cursor is set before any work and reset to Arrow on both ways out below.
            this.Cursor = System.Windows.Input.Cursors.Wait;
            if(this.RoomTreeView.SelectedItem == null)
            {
                this.Cursor = System.Windows.Input.Cursors.Arrow;
                return;
            }
            if(this.vm == null)
            {
                this.vm = this.DataContext as RoomAndLockViewModel;
            }
            var selectitem = this.RoomTreeView.SelectedItem as BuildingCategory;
            this.vm._SelectRoomTVItem = selectitem;
            //看看是不是要折叠
            if (!selectitem.IsVisibility)
            {
                this.vm.ChangedSelectedTreeView();
            }
            //发布选中事件
            if(selectitem != null && !selectitem.IsAddFlag) this.vm.QueryRoomDataByChangedItem(selectitem);
            //主动相应 控制新增和删除按钮的操作
            selectitem._IsDeleEnable = true;
            //设置楼栋  特殊做处理
            if (selectitem._parent_code.Equals("-1") || selectitem._parent_code.Equals("0"))
            {
                //设置楼栋 可用单独楼栋增加删除
                selectitem._IsEnabled = true;
                // A "-1" parent code gives the 增加楼栋 tooltip and turns deletion off, and "0" keeps
                // deletion on with 增加楼层. Both of these codes set _IsEnabled true just above. Any
                // other code leaves _IsEnabled as it was and gets 增加房间.
                if (selectitem._parent_code.Equals("-1"))
                {
                    selectitem._IsDeleEnable = false;
                    selectitem.ToolTip = "增加楼栋";
                }
                else
                {
                    selectitem.ToolTip = "增加楼层";
                }
            }
            else
            {
                selectitem.ToolTip = "增加房间";
            }
           

             this.Cursor = System.Windows.Input.Cursors.Arrow;
        }
        /// <summary>
        /// 房锁设置
        /// </summary>
        private void LockTreeView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A null selection returns without touching the view model.
            if (this.LockTreeView.SelectedItem == null) return;
            if (this.vm == null)
            {
                this.vm = this.DataContext as RoomAndLockViewModel;
            }
            var selectitem = this.LockTreeView.SelectedItem as BuildingCategory;
            // The node is kept on the view model so Btn_Mod_ByRow can reload the same node's lock
            // data after its dialog closes.
            this.vm._SelectLockTVItem = selectitem;
            if(selectitem != null) this.vm.QueryLockRoomDataByChangedItem(selectitem);
        }
        /// <summary>
        /// 查找可视树，找呈现行的树列表项的容器
        /// </summary>
        /// <typeparam name="T">要查找的Dependency</typeparam>
        /// <param name="source"></param>
        /// <returns></returns>
        private static DependencyObject VisualUpwardSearch<T>(DependencyObject source)
        {
            // Exact runtime types are compared, so a subclass of T does not match. The result is
            // null if the top of the tree is reached without a match.
            while (source != null && source.GetType() != typeof(T))
                source = System.Windows.Media.VisualTreeHelper.GetParent(source);

            return source;
        }

        /// <summary>
        /// 递归的方式找ControlTemplate里面的控件
        /// </summary>
        /// <typeparam name="T">查找的类型</typeparam>
        /// <param name="parent">容器控件</param>
        /// <param name="name">查找控件的名字</param>
        public T FindVisualChildByName<T>(DependencyObject parent, string name) where T : DependencyObject
        {
            // The search is depth-first and pre-order: each child's Name is checked before its own
            // children are searched. The first name match anywhere ends the search, and the result
            // is null if that element is not a T.
            for (int i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                DependencyObject child = System.Windows.Media.VisualTreeHelper.GetChild(parent, i);

                string controlName = child.GetValue(FrameworkElement.NameProperty) as string;

                if (controlName == name)
                {
                    return child as T;
                }
                T result = FindVisualChildByName<T>(child, name);

                if (result != null)
                    return result;
            }
            return null;
        }

        /// <summary>
        /// 编辑模块
        /// </summary>
        private void btn_update_Click(object sender, RoutedEventArgs e)
        {

            // The walk goes up from the clicked element to the RadTreeViewItem holding the edit
            // button, so the name search below stays inside that one item.
            var treeview = VisualUpwardSearch<RadTreeViewItem>(e.OriginalSource as DependencyObject) as RadTreeViewItem;
            //查询控件树
            FieldTextBox tb_title = FindVisualChildByName<FieldTextBox>(treeview, "tb_title");
            // This shows that item's title box and moves focus into it for editing.
            tb_title.Visibility = System.Windows.Visibility.Visible;
            tb_title.Focus();

        }

        private void tb_title_Loaded(object sender, RoutedEventArgs e)
        {
            var a = sender as FieldTextBox;
            // Only a visible box takes focus, so title boxes that load while collapsed in other
            // tree items don't take it.
            if (a.IsVisible) a.Focus();
        }
        //发布
        private void Publish_Click(object sender, RoutedEventArgs e)
        {
            if (vm == null)
            {
                this.vm = this.DataContext as RoomAndLockViewModel;
            }
            // The check box's DataContext is the RoomModel of the row it sits in.
            var row = (sender as CheckBox).DataContext as RoomManager.Bussiness.RoomModel;
            this.vm.CheckedPublishHandle(row);
        }

        #region 锁栅号通过行列输入
        private void Btn_Mod_ByRow(object sender, RoutedEventArgs e)
        {
            EditByRow eb = new EditByRow();
            // The call blocks until EditByRow closes, then reloads lock data for the node last
            // selected in LockTreeView.
            eb.ShowDialog();
            vm.QueryLockRoomDataByChangedItem(vm._SelectLockTVItem);
            
        }

        #endregion

        private void ImportButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            // Nothing opens when vm is null. After the import dialog closes, Refresh runs on the
            // same view model that was passed to RoomImport.
            if (this.vm != null)
            {
                RoomImport imports=new RoomImport(this.vm);
                imports.ShowDialog();
                this.vm.Refresh();
            }
        }
    }
}
