/*
 * Code-behind for the points exchange rule view: the constructor makes a MemberPointExchangeRuleVm
 * the DataContext. Adding opens the add/edit dialog with a new empty MemberPointExchangeModel and
 * reloads the list once the dialog closes. Editing opens the same dialog with the model taken from
 * the clicked row's button.
 */
using System.Windows;
using System.Windows.Controls;
using MemberManagement.ChildWindow;
using MemberManagement.ViewModel;
using Model.Member;
using Telerik.Windows.Controls;

namespace MemberManagement.View
{
    /// <summary>
    /// 积分兑换规则
    /// </summary>
    public partial class MemberPointExchangeRule : UserControl
    {
        #region 变量
        private MemberPointExchangeRuleVm _Vm;
        #endregion

        #region 初始化
        public MemberPointExchangeRule()
        {
            InitializeComponent();
            _Vm = new MemberPointExchangeRuleVm();
            this.DataContext = _Vm;
        }
        #endregion

        #region 事件

        private void BtnAdd_Click(object sender, RoutedEventArgs e)
        {
            // ShowDialog blocks, so Refresh runs after the window closes, whether or not anything
            // was saved.
            AddAndEditPointExchangActivity addWindow = new AddAndEditPointExchangActivity(new MemberPointExchangeModel());
            addWindow.ShowDialog();
            if (_Vm == null)
                _Vm = this.DataContext as MemberPointExchangeRuleVm;
            _Vm.Refresh();
        }

        private void BtnEdit_Click(object sender, RoutedEventArgs e)
        {
            System.Console.WriteLine(this.GetType().ToString());
            if (_Vm == null)
                _Vm = this.DataContext as MemberPointExchangeRuleVm;
            var btn = sender as RadButton;
            if (btn == null)
                return;
            // The row's own model instance is passed to the dialog, not a copy made here.
            var mp = btn.DataContext as MemberPointExchangeModel;
            if (mp == null)
                return;
            AddAndEditPointExchangActivity editWindow = new AddAndEditPointExchangActivity(mp);
            editWindow.ShowDialog();       
        }
        #endregion
    }
}
