/*
 * Code-behind for the intermediary list. The constructor points Telerik's localization at the grid
 * resources, then binds a new IntermediaryViewModel. Add and edit both open AddIntermediaryWindow
 * modally, with a new empty TUMedi for add or the row's _uMedi for edit, and reload the list
 * afterwards. The current page lives in the view model's pageindex, which Refresh reads because it
 * takes no arguments.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

using Common;
using Model.HotelService;
using Model.ServiceConnect;
using CustomerManagement.ChildWindow;
using CustomerManagement.ViewModel;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.ServiceLocation;
using Model.UserModels;
using Microsoft.Practices.Unity;
using Model.UserService;
namespace CustomerManagement.View
{
    /// <summary>
    /// 返佣
    /// </summary>
    public partial class IntermediaryView
    {
        private IntermediaryViewModel _vm;
        public IntermediaryView(IUnityContainer unity, IRegionManager region)
        {
            InitializeComponent();
            // LocalizationManager.Manager is static, so this assignment affects every Telerik
            // control in the application from now on, not just this view.
            Telerik.Windows.Controls.LocalizationManager.Manager = new Telerik.Windows.Controls.LocalizationManager { ResourceManager = Model.Properties.GridViewResources.ResourceManager };
            this._vm = new IntermediaryViewModel(unity, region);
            this.DataContext = _vm;
        }
        private void Btn_Addintermediary_Click(object sender, RoutedEventArgs e)
        {
            _vm = this.DataContext as IntermediaryViewModel;
            AddIntermediaryWindow addIntermediary = new AddIntermediaryWindow(new TUMedi());
            addIntermediary.ShowDialog();
            // Reloads after the modal window closes, whether or not anything was saved.
            _vm.Refresh();
        }
        private void Updatemediary_Click(object sender, RoutedEventArgs e)
        {
            _vm = this.DataContext as IntermediaryViewModel;
            var btn = sender as RadButton;
            var model=btn.DataContext as MediaryModel;
            // Editing passes the row's own _uMedi into the same window used for adding.
            AddIntermediaryWindow updateIntermediary = new AddIntermediaryWindow(model._uMedi);
            updateIntermediary.ShowDialog();
            _vm.Refresh();
        }
        private void BtnRefresh_Click(object sender, RoutedEventArgs e)
        {
            _vm = this.DataContext as IntermediaryViewModel;
            // pageindex is not reset here, so a refresh reloads the page currently shown.
            _vm.Refresh();
        }

        private void dataPager1_PageChanged(object sender, Common.Control.PageChangedEventArgs e)
        {
            if(_vm== null)
            {
                _vm = this.DataContext as IntermediaryViewModel;
            }
            // The page must be stored on the view model before Refresh, since Refresh reads it
            // from there.
            _vm.pageindex = e.CurrentPageIndex;
            _vm.Refresh();
        }

        private void BtnDisable_Click(object sender, RoutedEventArgs e)
        {
            if (_vm == null)
            {
                _vm = this.DataContext as IntermediaryViewModel;
            }
            var btn = sender as RadButton;
            var model = btn.DataContext as MediaryModel;
            // Disabling is left entirely to the view model, which receives the clicked row's
            // model.
            _vm.DisableHandle(model);
        }
    }
}
