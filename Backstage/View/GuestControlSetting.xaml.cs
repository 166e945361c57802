/*
 * Dialog window for guest control settings, bound to a new GuestControlSettingVM and owned by the
 * main window when one exists.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Backstage.ViewModel;
using Model.HotelService;
using Model.ServiceConnect;
namespace Backstage.View
{
    /// <summary>
    /// GuestControlSetting.xaml 的交互逻辑
    /// </summary>
    public partial class GuestControlSetting : RadWindow
    {
        private GuestControlSettingVM _vm;

        #region ctor
        public GuestControlSetting()
        {
            InitializeComponent();

            // There may be no main window yet, for example during startup, so the owner is set
            // only when one exists.
            if (Application.Current.MainWindow != null)
            {
                this.Owner = Application.Current.MainWindow;
            }
            _vm=new GuestControlSettingVM();
            this.DataContext = _vm;
        }

        //event
        private void RadButton_Set(object sender, RoutedEventArgs e)
        {
        
        }

        private  void RadButton_Cancel(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        #endregion
    }
}
