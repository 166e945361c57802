/*
 * Shows a customer picker whose lower panel switches between a member-type, agency, unit or member
 * list view model, following the customer type chosen in the window's own view model. Grid
 * selections are pushed into the current list view model. That view model's confirm sends the
 * collection through the messenger under the token SelectedCustomer, which this window stores in
 * _Customer, and then sends CloseSelectCustomer to close the window. Cancel only sends the close
 * message, so _Customer stays null unless a confirm arrived.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Common.CommonViewModel;
using GalaSoft.MvvmLight.Messaging;
using Model.UserModels;

namespace Common.CommonView
{
    /// <summary>
    /// 选择客户（会员类型、单位、中介、会员）；确定后 _Customer 为所选客户
    /// </summary>
    public partial class SelectCustomer : Window
    {
        private readonly GuestState _guestState;

        public SelectCustomer(GuestState guestState)
        {
            _guestState = guestState;
            InitializeComponent();
            // Any mode other than Single in the caller's guest state allows multi-row selection.
            CustomerGrid.SelectionMode = guestState.SelectionMode == SelectionMode.Single ? DataGridSelectionMode.Single : DataGridSelectionMode.Extended;
            // This is registered before any list view model exists, so a confirm from whichever
            // list is shown is caught. A payload that is not a customer collection sets _Customer
            // to null.
            Messenger.Default.Register<object>(this, "SelectedCustomer", o => _Customer = o as ObservableCollection<CheckInCustomer>);
            Messenger.Default.Register<string>(this, msg =>
            {
                if (msg == "CloseSelectCustomer")
                {
                    Close();
                }
            });
            // ShowCustomerList reads the customer type from this DataContext, so it must be set
            // before the first call.
            DataContext = new SelectCustomerVm(guestState);
            ShowCustomerList();
        }

        /// <summary>
        /// 所选客户，取消时为空
        /// </summary>
        public ObservableCollection<CheckInCustomer> _Customer { get; private set; }

        private void CustomerType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ShowCustomerList();
        }

        /// <summary>
        /// 按所选客户类型装入列表的视图模型
        /// </summary>
        private void ShowCustomerList()
        {
            SelectCustomerVm vm = DataContext as SelectCustomerVm;
            // This also covers selection events raised while the XAML is still loading, when the
            // panel or the DataContext may not exist yet.
            if (CustomerPanel == null || vm == null)
            {
                return;
            }
            if (vm.SelectedCustomerType == CustomTypeEnum.会员类型.ToString())
            {
                CustomerPanel.DataContext = new SelectHYTypeVm();
            }
            else if (vm.SelectedCustomerType == CustomTypeEnum.中介.ToString())
            {
                CustomerPanel.DataContext = new SelectZJVm(_guestState);
            }
            else if (vm.SelectedCustomerType == CustomTypeEnum.单位.ToString())
            {
                CustomerPanel.DataContext = new SelectDWVm(_guestState.HotelCode);
            }
            else if (vm.SelectedCustomerType == CustomTypeEnum.会员.ToString())
            {
                CustomerPanel.DataContext = new SelectHYVm();
            }
            else
            {
                // An unrecognised customer type leaves the panel without a data context.
                CustomerPanel.DataContext = null;
            }
        }

        private void CustomerGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedItems is copied into a new collection each time, so the list view model gets
            // a snapshot, not the grid's live list.
            ObservableCollection<CheckInCustomer> selected = new ObservableCollection<CheckInCustomer>(CustomerGrid.SelectedItems.Cast<CheckInCustomer>());
            SelectHYTypeVm hyVm = CustomerPanel.DataContext as SelectHYTypeVm;
            if (hyVm != null)
            {
                hyVm.SelectCustomer = selected;
            }
            SelectZJVm zjVm = CustomerPanel.DataContext as SelectZJVm;
            if (zjVm != null)
            {
                zjVm.SelectCustomer = selected;
            }
            // SelectHYVm derives from SelectDWVm, so this cast also covers the member list.
            SelectDWVm dwVm = CustomerPanel.DataContext as SelectDWVm;
            if (dwVm != null)
            {
                dwVm.SelectCustomer = selected;
            }
        }
    }
}
