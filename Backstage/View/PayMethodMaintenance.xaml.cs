/*
 * Lists payment methods through a PayMethodMaintenanceVM and handles the add, edit and delete
 * buttons. Add and edit open an AddPayMethodWindow modally and reload the list after it closes.
 * Delete passes the chosen THSettlement to the view model.
 */
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Model.ServiceConnect;
using Model;
using Model.HotelService;
using Backstage.ViewModel;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Prism.Regions;

namespace Backstage.View
{
    /// <summary>
    /// PayMethodMaintenance.xaml 的交互逻辑
    /// </summary>
    public partial class PayMethodMaintenance : UserControl
    {
        private PayMethodMaintenanceVM _vm;

        public PayMethodMaintenance(IUnityContainer container, IRegionManager regionManager)
        {
            InitializeComponent();
            _vm = new PayMethodMaintenanceVM(container, regionManager);
            this.DataContext = _vm;
        }

        private void BtnAdd_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // A new method starts with the charge, refund and jf flags at 0 and _system_default
            // set to "1" before the dialog edits it.
            THSettlement pay = new THSettlement() 
            {
                _ischarge=0,
                _isrefund=0,
                _isjf=0,
                _system_default = "1"
            };
            AddPayMethodWindow window = new AddPayMethodWindow(pay);
          
            window.ShowDialog();


            // ShowDialog blocks until the window closes, so the refresh runs afterwards whether
            // the user saved or cancelled.
            if (_vm!=null)
            {
                _vm.Refresh();
            }

        }

        private void BtnEdit_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // If the field is empty, _vm falls back to the view's DataContext.
            if (_vm==null)
            {
                _vm = this.DataContext as PayMethodMaintenanceVM;
            }
            var btn = sender as RadButton;
            if (btn==null)
            {
                return;
            }
            // The clicked button's DataContext is taken as the payment method of its row; if the
            // sender or its context is of another type, the handler ends and nothing changes.
            var pay = btn.DataContext as THSettlement;
            if (pay==null)
            {
                return;
            }
            AddPayMethodWindow window = new AddPayMethodWindow(pay);

            window.ShowDialog();

            if (_vm != null)
            {
                _vm.Refresh();
            }

        }

        private void BtnDelete_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (_vm==null)
            {
                _vm = this.DataContext as PayMethodMaintenanceVM;
            }
            var btn = sender as RadButton;
            if (btn==null)
            {
                return;
            }
            var pay = btn.DataContext as THSettlement;
            if (pay==null)
            {
                return;
            }

            if (_vm!=null)
            {
                _vm.ExcuteDelCommand(pay);
            }
        }

    }
}
