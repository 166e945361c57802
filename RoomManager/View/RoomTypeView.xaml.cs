/*
 * Code-behind for the room type screen. It builds a RoomTypeViewModel as DataContext, answers that
 * model's open and close events by showing and closing an add-room-type dialog, and runs the
 * import dialog before refreshing the model.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Prism.Regions;
using Model.RoomService;
using Model.UserService;
using Model;

using RoomManager.ChildWindow;
using Telerik.Windows.Controls;

namespace RoomManager.View
{
    public partial class RoomTypeView : UserControl
    {
        /// <summary>
        /// Holds the dialog opened by OpenWindow so that CloseWindow can later close that same
        /// instance.
        /// </summary>
        private AddRoomTypeWindow addroom;
        private ViewModel.RoomTypeViewModel vm;
        public RoomTypeView(IUnityContainer container, IRegionManager regionManager)
        {
            InitializeComponent();
            this.vm = new ViewModel.RoomTypeViewModel(container, regionManager);
            this.DataContext = vm;

        }

        private void DataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row gets header 1 and the tenth row gets header
            // 10.
            e.Row.Header = e.Row.GetIndex() + 1;
        }
        private void CloseWindow(object sender, Common.Event.ShowEventArgs e)
        {
            this.addroom.Close();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            vm = this.DataContext as ViewModel.RoomTypeViewModel;
            // Loaded can fire again when the control is shown again. Subscribing only while the
            // event is still null keeps each handler from being attached twice.
            if (vm.OpenWindowEvent == null)
            {
                vm.OpenWindowEvent += new EventHandler<Common.Event.ShowEventArgs>(OpenWindow);
            }
            if (vm.CloseWindowEvent == null)
            {
                vm.CloseWindowEvent += new EventHandler<Common.Event.ShowEventArgs>(CloseWindow);
            }
        }
        private void OpenWindow(object sender, Common.Event.ShowEventArgs e)
        { 
            
            this.addroom = new AddRoomTypeWindow();
            addroom.ShowDialog();
                
            
        }

        private void ImportButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            if (vm!=null)
            {
                RoomTypeImport roomTypeImport = new RoomTypeImport(vm);

                roomTypeImport.ShowDialog();
                // Runs only after the modal import dialog has closed, so the grid reloads with any
                // room types that were imported.
                vm.Refresh();
            }
            
        }
        
    }
}
