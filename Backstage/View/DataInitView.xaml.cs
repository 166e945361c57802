/*
 * Lets an operator pick which data to reset and runs the initialization through a
 * DataInitViewModel. The constructor builds a view model from the Unity container and Prism region
 * manager and binds it. In the chain-hotel edition it also turns off the all-data option. The
 * button handler asks for confirmation, then replaces the view model according to the checked
 * boxes and binds it again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Model;
using Model.ServiceConnect;
using Model.HotelService;
using Telerik.Windows.Controls;
using Backstage.ViewModel;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
namespace Backstage.View
{
    /// <summary>
    /// DataInitView.xaml 的交互逻辑
    /// </summary>
    public partial class DataInitView : UserControl
    {
        private DataInitViewModel _vm;
        #region Construction method
        public DataInitView(IUnityContainer container, IRegionManager regionManager)
        {
            InitializeComponent();
            _vm = new DataInitViewModel(container, regionManager);
            DataContext = _vm;

            //如果是连锁酒店版本  全部数据去掉
            if (HotelConnect.IsLinkHotelVesion())
            {
                AllDataClear.IsEnabled = false;
                AllDataClear.IsChecked = false;
                yydataClear.IsChecked = true;
            }
        }

        #endregion

        #region Event

        /// <summary>
        /// 执行初始化按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                // The wait cursor covers both the confirmation and the work; the normal path and
                // the catch block each set it back to the arrow.
                this.Cursor = Cursors.Wait;
                MessageBoxResult result = MessageBox.Show("确定数据初始化：如果想初始化将数据库先备份一份哦，对当前数据有很大影响了", "系统提示", MessageBoxButton.YesNo,
                        MessageBoxImage.Asterisk);

                if (result.Equals(MessageBoxResult.Yes))
                {
                    // Each checked option builds a new DataInitViewModel that replaces the
                    // previous one, and whichever is created last becomes the DataContext below.
                    if (AllDataClear.IsChecked == true)
                    {
                        _vm = new DataInitViewModel((bool)AllDataClear.IsChecked);
                    }
                    if (ckdataClear.IsChecked == true)
                    {
                        _vm = new DataInitViewModel();
                        _vm.CkInintData();
                    }
                    else
                    {
                        _vm = new DataInitViewModel(false);
                    }
                    this.DataContext = _vm;

                }
                this.Cursor = Cursors.Arrow;
            }
            catch (Exception ex)
            {
                Common.Event.CustomShowMessage.ShowMessage(null, new Common.Event.EventHandlerArgs()
                {
                    Message = "初始化失败" + ex.Message
                });
                this.Cursor = Cursors.Arrow;

            }

        }
        #endregion
    }
}
