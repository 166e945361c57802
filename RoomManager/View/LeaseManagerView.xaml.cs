/*
 * Hosts the lease application list and opens an AddLeaseWindow when its view model asks. The
 * constructor replaces Telerik's process-wide LocalizationManager with one that reads the grid
 * resource strings, then binds a LeaseManagerViewModel built from the Unity container and region
 * manager. On Loaded the control attaches OpenWindow and CloseWindow to the view model's events,
 * so the view model can show the add window, owned by this control's host window, and later close
 * it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using Common.Event;
using Common.Utils;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using RoomManager.ChildWindow;
using RoomManager.ViewModel;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using System.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Model;

namespace RoomManager.View
{
    /// <summary>
    /// 租房申请单
    /// </summary>
    public partial class LeaseMangerView : UserControl
    {
        AddLeaseWindow addroom;
        private LeaseManagerViewModel vm;
        public LeaseMangerView(IUnityContainer container, IRegionManager regionManager)
        {
            InitializeComponent();
            Telerik.Windows.Controls.LocalizationManager.Manager = new LocalizationManager()
            {
                ResourceManager =Model.Properties.GridViewResources.ResourceManager
            };
           
            vm = new LeaseManagerViewModel(container, regionManager);
            this.DataContext = vm;
        }
        private void DataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are 1-based: the row at index 0 shows 1.
            e.Row.Header = e.Row.GetIndex() + 1;
        }
        private void CloseWindow(object sender, ShowEventArgs e)
        {
            addroom.Close();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            vm = this.DataContext as LeaseManagerViewModel;
            // Loaded can fire more than once; the null checks keep the handlers from being
            // attached twice.
            if (vm.OpenWindowEvent == null)
            {
                vm.OpenWindowEvent += this.OpenWindow;
            }
            if (vm.CloseWindowEvent == null)
            {
                vm.CloseWindowEvent += this.CloseWindow;
            }
        }

       

        private void OpenWindow(object sender, ShowEventArgs e)
        {
            addroom = new AddLeaseWindow();
           
            // The native owner is the HWND hosting this control; if there is none, the window
            // opens without an owner.
            HwndSource hs = PresentationSource.FromDependencyObject(this) as HwndSource;
            if (hs != null)
            {
                System.Windows.Interop.WindowInteropHelper helper = new System.Windows.Interop.WindowInteropHelper(addroom);
                helper.Owner = hs.Handle;
            }
            addroom.Show();
        }
    }
}
