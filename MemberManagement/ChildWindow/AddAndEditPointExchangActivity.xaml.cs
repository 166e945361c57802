/*
 * The constructor fills a default activity and rule into the caller's MemberPointExchangeModel
 * where either is missing, then binds it; saving copies the radio choice into the rule, validates,
 * and creates or updates the activity before its rule.
 */
using System;
using System.Windows;
using Common;
using Model.Member;
using Model.MemberService;
using Model.ServiceConnect;

namespace MemberManagement.ChildWindow
{
    /// <summary>
    /// 新增/编辑积分兑换活动（活动 + 兑换规则）
    /// </summary>
    public partial class AddAndEditPointExchangActivity : Window
    {
        private readonly MemberPointExchangeModel _model;

        public AddAndEditPointExchangActivity(MemberPointExchangeModel model)
        {
            InitializeComponent();
            Owner = Application.Current.MainWindow;
            _model = model;
            if (_model.TMActivities == null)
            {
                // HDLX3 is the type MemberPointExchangeRuleVm queries; the window runs from today
                // to the same day next month, with AddMonths clamping a 31st to a shorter month's
                // last day.
                _model.TMActivities = new TMActivities { _activity_type = Constants.HDLX3, _begin_time = DateTime.Now.Date, _end_time = DateTime.Now.Date.AddMonths(1) };
            }
            if (_model.TMPointExchangeRule == null)
            {
                _model.TMPointExchangeRule = new TMPointExchangeRule { _exchange_type = Constants.DHLX0 };
            }
            CmbType.ItemsSource = UserConnect.SearchUMemberType(new Model.UserService.TUMemberType());
            RbGift.IsChecked = _model.TMPointExchangeRule._exchange_type != Constants.DHLX1;
            RbVoucher.IsChecked = !RbGift.IsChecked;
            DataContext = _model;
        }

        private void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            TMActivities act = _model.TMActivities;
            TMPointExchangeRule rule = _model.TMPointExchangeRule;
            rule._exchange_type = RbVoucher.IsChecked == true ? Constants.DHLX1 : Constants.DHLX0;
            // A null _need_point counts as 0, so null, zero and negative values are all rejected.
            if (string.IsNullOrWhiteSpace(act._activities_name) || act._card_typeid == null || (rule._need_point ?? 0) <= 0)
            {
                TxtError.Text = "活动名称、会员类型、所需积分不能为空";
                return;
            }
            // If either time is null the lifted comparison is false, so the check passes.
            if (act._begin_time > act._end_time)
            {
                TxtError.Text = "开始时间不能晚于结束时间";
                return;
            }
            act._operator = ((Model.HotelService.THUser)User.GetUser())._user_id;
            act._last_mod_time = DateTime.Now;
            bool ok;
            if (act._id == null)
            {
                act._id = MemberConnect.SaveTMActivities(act);
                rule._activities_id = act._id;
                // The rule is saved only for a positive returned id; _id stays set afterwards, so
                // a second save from this window takes the update branch.
                ok = act._id > 0 && MemberConnect.SaveTMPointExchangeRule(rule);
            }
            else
            {
                rule._activities_id = act._id;
                // Short-circuit: the rule update runs only after a successful activity update.
                ok = MemberConnect.UpdateTMActivities(act) && MemberConnect.UpdateTMPointExchangeRule(rule);
            }
            if (!ok)
            {
                TxtError.Text = Constants.ERROR0;
                return;
            }
            DialogResult = true;
        }
    }
}
