/*
 * View models for the member rule and consumption screens: MemberConsumeViewModel builds a filter
 * from its bound fields, pages consumption records into MemberConsumer rows and loads a row's
 * account details on demand, while the two rule view models each load their list through
 * MemberConnect when constructed.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Common;
using Common.ViewModelBase;
using Model;
using Model.Member;
using Model.MemberService;
using Model.ServiceConnect;
using PageUtil = Model.HotelService.PageUtil;
using TUMember = Model.UserService.TUMember;

namespace MemberManagement.ViewModel
{
    /// <summary>
    /// 会员消费查询
    /// </summary>
    public class MemberConsumeViewModel : BaseViewModel
    {
        public MemberConsumeViewModel()
        {
            // The first entry is a placeholder named "全部" that sets no type code, so choosing it
            // sends that unset code as the member-type filter.
            TuMemberTypeObc = new ObservableCollection<Model.UserService.TUMemberType> { new Model.UserService.TUMemberType { _type_name = "全部" } };
            foreach (var type in UserConnect.SearchUMemberType(new Model.UserService.TUMemberType()))
            {
                TuMemberTypeObc.Add(type);
            }
            TuMemberType = TuMemberTypeObc[0];
            // Runs the first search at construction with empty filters, using the default page
            // index and size.
            SearchPage(Constants.PageIndex, Constants.Pagesize);
        }

        private DateTime? _beginDate;
        public DateTime? BeginDate { get { return _beginDate; } set { _beginDate = value; RaisePropertyChanged("BeginDate"); } }
        private DateTime? _endDate;
        public DateTime? EndDate { get { return _endDate; } set { _endDate = value; RaisePropertyChanged("EndDate"); } }
        private string _cardNo;
        public string CardNo { get { return _cardNo; } set { _cardNo = value; RaisePropertyChanged("CardNo"); } }
        private string _name;
        public string Name { get { return _name; } set { _name = value; RaisePropertyChanged("Name"); } }
        private Model.UserService.TUMemberType _tuMemberType;
        public Model.UserService.TUMemberType TuMemberType { get { return _tuMemberType; } set { _tuMemberType = value; RaisePropertyChanged("TuMemberType"); } }
        public ObservableCollection<Model.UserService.TUMemberType> TuMemberTypeObc { get; private set; }

        private ObservableCollection<MemberConsumer> _consumeList = new ObservableCollection<MemberConsumer>();
        /// <summary>
        /// 消费记录
        /// </summary>
        public ObservableCollection<MemberConsumer> ConsumeList { get { return _consumeList; } set { _consumeList = value; RaisePropertyChanged("ConsumeList"); } }
        private PageUtil _page;
        public PageUtil Page { get { return _page; } set { _page = value; RaisePropertyChanged("Page"); } }

        /// <summary>
        /// 按条件分页查询会员消费
        /// </summary>
        public void SearchPage(int pageIndex, int pageSize)
        {
            // Blank or whitespace card number and name become null rather than whitespace strings.
            var member = new TUMember
            {
                _card_no = string.IsNullOrWhiteSpace(CardNo) ? null : CardNo,
                _name = string.IsNullOrWhiteSpace(Name) ? null : Name,
                _member_type = TuMemberType == null ? null : TuMemberType._type_code,
                _where_begintime = BeginDate,
                _where_endtime = EndDate == null ? (DateTime?)null : EndDate.Value.Date.AddDays(1)
            };
            var page = MemberConnect.SearchMemberCousume(member, new PageUtil { _pageIndex = pageIndex, _pagesize = pageSize });
            // Page and ConsumeList are replaced, not cleared and refilled, so bindings receive new
            // objects.
            Page = page.PageUtil;
            // A null List is treated as empty; each record is wrapped in a new MemberConsumer with
            // no accounts yet.
            ConsumeList = new ObservableCollection<MemberConsumer>((page.List ?? new TMemberCousume[0]).Select(c => new MemberConsumer { Consume = c }));
        }

        /// <summary>
        /// 取一条消费的账务明细
        /// </summary>
        public void GetAccounts(MemberConsumer mc)
        {
            // A null row or one without an order number is skipped, leaving its Accounts as they
            // were.
            if (mc == null || string.IsNullOrEmpty(mc.Consume._order_no))
            {
                return;
            }
            // Accounts are looked up with _no set to the consumption's order number and stored on
            // the row itself.
            mc.Accounts = HotelConnect.SearchHAccounts(new Model.HotelService.THAccounts { _no = mc.Consume._order_no });
        }
    }

    /// <summary>
    /// 会员消费行：消费记录及其账务明细
    /// </summary>
    public class MemberConsumer : ModelsBase
    {
        public TMemberCousume Consume { get { return Get<TMemberCousume>(); } set { Set(value); } }
        public ObservableCollection<Model.HotelService.THAccounts> Accounts { get { return Get<ObservableCollection<Model.HotelService.THAccounts>>(); } set { Set(value); } }
    }

    /// <summary>
    /// 充值赠送规则
    /// </summary>
    public class MemberRechargeRuleVm : BaseViewModel
    {
        public MemberRechargeRuleVm()
        {
            // Loads the rules with an empty filter object, only at construction; this class has no
            // reload method.
            RuleList = MemberConnect.SearchTMAmountPresentRule(new TMAmountPresentRule());
        }

        private ObservableCollection<TMAmountPresentRule> _ruleList;
        public ObservableCollection<TMAmountPresentRule> RuleList { get { return _ruleList; } set { _ruleList = value; RaisePropertyChanged("RuleList"); } }
    }

    /// <summary>
    /// 积分兑换规则（积分兑换活动）
    /// </summary>
    public class MemberPointExchangeRuleVm : BaseViewModel
    {
        public MemberPointExchangeRuleVm()
        {
            Refresh();
        }

        private ObservableCollection<MemberPointExchangeModel> _ruleList;
        public ObservableCollection<MemberPointExchangeModel> RuleList { get { return _ruleList; } set { _ruleList = value; RaisePropertyChanged("RuleList"); } }

        public void Refresh()
        {
            // Queries effective activities of type HDLX3, the type AddAndEditPointExchangActivity
            // gives new activities; callers can rerun this after an edit.
            RuleList = MemberConnect.QueryEffectiveTMActivities(new TMActivities { _activity_type = Constants.HDLX3 });
        }
    }
}
