/*
 * Dialog for picking a unit's or intermediary's open charges. It waits for the view model to send
 * "CloseGuaAccount", then exposes the view model's whole list and closes. Cancel closes without
 * setting the list, so callers can tell the two apart by null.
 */
using System.Collections.ObjectModel;
using System.Windows;
using CustomerManagement.ViewModel;
using GalaSoft.MvvmLight.Messaging;
using Model.HotelService;
using Telerik.Windows.Controls;

namespace CustomerManagement.ChildWindow
{
    /// <summary>
    /// 选择单位/中介未结挂账；确定后 SelectedList 为列表（调用方取勾选项），取消为 null
    /// </summary>
    public partial class GuaAccount : RadWindow
    {
        private readonly GuaAccountVM _vm;

        public GuaAccount(string unitName, int type)
        {
            InitializeComponent();
            _vm = new GuaAccountVM(unitName, type);
            DataContext = _vm;
            Messenger.Default.Register<string>(this, msg =>
            {
                if (msg == "CloseGuaAccount")
                {
                    // The view model's collection object itself is handed over, not a copy, and
                    // callers filter the checked rows from it.
                    SelectedList = _vm.GuaAccountList;
                    Close();
                }
            });
        }

        /// <summary>确定时的挂账列表</summary>
        public ObservableCollection<UnitResultPara> SelectedList { get; private set; }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
