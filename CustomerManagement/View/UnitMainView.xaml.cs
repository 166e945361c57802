/*
 * Code-behind for the protocol unit list screen. The constructor creates the view model, makes it
 * the DataContext, sets its LinkVisibility and OpIsVisible flags from the linked-hotel check and
 * the user's hotel code, and disables the add button without the TSQX0004 permission. The add,
 * edit and disable handlers check authority again at click time. The add, edit and import handlers
 * open their dialog modally and refresh the view model once the dialog closes. Paging, Enter in
 * the search box and the refresh button all end in _vm.Refresh, and most handlers reload _vm from
 * DataContext when it is null.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using CustomerManagement.ViewModel;
using Telerik.Windows.Controls;
using CustomerManagement.ChildWindow;
using Model.UserModels;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Prism.Regions;

namespace CustomerManagement.View
{
    public partial class UnitMainView : UserControl
    {
        private bool _isLink;
        UnitMainViewModel _vm;
        IUnityContainer _container;
        public UnitMainView(IUnityContainer container, IRegionManager regionManager)
        {
            InitializeComponent();
            _vm = new UnitMainViewModel(container, regionManager);
            this.DataContext = _vm;
            //链工易状态隐藏删除按钮,只有酒店信息不为空才显示
            if (Model.ServiceConnect.HotelConnect.IsLinkHotelVesion())
            {
                // Both flags start hidden in the linked version and become visible only if the
                // current user has a non-empty hotel code; an empty code keeps them hidden.
                _vm.LinkVisibility = Visibility.Collapsed;
                _vm.OpIsVisible = false;
                // The value from GetUser is cast straight to THUser, so any other type would throw
                // here.
                var hotelinfo = (Model.HotelService.THUser)Common.User.GetUser();
                if (!string.IsNullOrEmpty(hotelinfo._hotel_code))
                {
                    _vm.LinkVisibility = Visibility.Visible;
                    _vm.OpIsVisible = true;
                }

            }
            else
            {
                _vm.LinkVisibility = Visibility.Visible;
                _vm.OpIsVisible = true;
            }


            // Disabling the button only affects the UI; Btn_AddUnit_Click checks authority again
            // before doing anything.
            if (!Common.User.VerifyRolePerm(Common.Constants.TSQX0004))
            {
                Btn_AddUnit.IsEnabled = false;
            }

        }

        /// <summary>
        /// 创建
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_AddUnit_Click(object sender, RoutedEventArgs e)
        {
            if (!Common.User.VerifyAuthority(Common.Constants.TSQX0004))
            {
                return;
            }


            // The view model is read again from DataContext before use, in case the DataContext
            // was replaced.
            _vm = this.DataContext as UnitMainViewModel;
            // A new, empty TUProtocolUnit makes the dialog start as a blank record.
            AddUnitWindow add = new AddUnitWindow(new Model.UserService.TUProtocolUnit());
            // ShowDialog blocks until the window closes, so the Refresh below runs after that,
            // whether or not anything was saved.
            add.ShowDialog();
            _vm.Refresh();
        }

        /// <summary>
        /// 修改协议单位信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Updatemediary_Click(object sender, RoutedEventArgs e)
        {
            if (!Common.User.VerifyAuthority(Common.Constants.TSQX0004))
            {
                return;
            }


            _vm = this.DataContext as UnitMainViewModel;
            RadButton button = sender as RadButton;
            // Each row button's DataContext is its MediaryModel, whose _uProtocolUnit is handed to
            // the dialog for editing.
            MediaryModel mediaryModel = button.DataContext as MediaryModel;
            AddUnitWindow add = new AddUnitWindow(mediaryModel._uProtocolUnit);
            add.ShowDialog();
            _vm.Refresh();
        }

        private void dataPager1_PageChanged(object sender, Common.Control.PageChangedEventArgs e)
        {
            if (_vm == null)
            {
                _vm = this.DataContext as UnitMainViewModel;
            }
            if (_vm != null)
            {
                // The pager's index is stored before Refresh so the next query asks for the page
                // that was chosen.
                _vm.pageindex = e.CurrentPageIndex;
                _vm.Refresh();
            }

        }

        /// <summary>
        /// 刷新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnRefresh_Click(object sender, RoutedEventArgs e)
        {
            if (_vm == null)
            {
                _vm = this.DataContext as UnitMainViewModel;
            }
            _vm.Refresh();
        }

        private void BtnDisable_Click(object sender, RoutedEventArgs e)
        {
            // Disabling uses its own permission, TSQX0005, separate from the add and edit
            // permission.
            if (!Common.User.VerifyAuthority(Common.Constants.TSQX0005))
            {
                return;
            }

            if (_vm == null)
            {
                _vm = this.DataContext as UnitMainViewModel;
            }

            // The clicked row's model is found through the button's DataContext and passed to the
            // view model, which handles the disable.
            MediaryModel md = ((RadButton)sender).DataContext as MediaryModel;
            _vm.DisableHandle(md);
        }

        /// <summary>
        /// 回车刷新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadWatermarkTextBox_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Only the Return key starts a refresh; other keys pass through.
            if (e.Key == System.Windows.Input.Key.Return)
            {
                if (_vm == null)
                {
                    _vm = this.DataContext as UnitMainViewModel;
                }
                _vm.Refresh();
            }
        }

        private void Btn_ImportUnit_Click(object sender, RoutedEventArgs e)
        {
            if (_vm == null)
            {
                _vm = this.DataContext as UnitMainViewModel;
            }
            // The import dialog gets the view model itself rather than a single unit record.
            UnitImport add = new UnitImport(_vm);
            add.ShowDialog();
            _vm.Refresh();
        }

        /// <summary>
        /// 获取详细信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadGridView_RowDetailsVisibilityChanging(object sender, RowDetailsVisibilityChangingEventArgs e)
        {
            if (e.Row != null)
            {
                // Opening a row's details also selects that row.
                e.Row.IsSelected = true;
                if (_vm == null)
                {
                    _vm = this.DataContext as UnitMainViewModel;
                }
                // The row's item is passed as a MediaryModel; any other item type reaches
                // GetDetailInfo as null.
                _vm.GetDetailInfo(((Telerik.Windows.Controls.RadRowItem)(e.Row)).Item as MediaryModel);
            }
        }

    }
}
