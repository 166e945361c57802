/*
 * Sets up the recharge activity view: the constructor loads the XAML components, creates a
 * MemberRechargeRuleVm, keeps it in _Vm and makes it the DataContext. The class defines no
 * handlers of its own.
 */
using System.Windows;
using System.Windows.Controls;
using MemberManagement.ChildWindow;
using MemberManagement.ViewModel;
using Telerik.Windows.Controls;

namespace MemberManagement.View
{
    /// <summary>
    /// 充值活动
    /// </summary>
    public partial class MemberRechargeRule : UserControl
    {
        #region 变量
        private MemberRechargeRuleVm _Vm;
        #endregion
        #region 初始化
        public MemberRechargeRule()
        {
            InitializeComponent();
            _Vm = new MemberRechargeRuleVm();
            this.DataContext = _Vm;
        }
        #endregion
    }
}
