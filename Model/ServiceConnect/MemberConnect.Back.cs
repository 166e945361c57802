/*
 * Wraps member service operations for consumption queries, amount present rules, activities and
 * point exchange rules. The private Member helper fixes the "MemberService" endpoint, so each
 * wrapper names only its contract and operation. Save and update methods return the service's
 * result as it comes back. Queries either return the page contract untouched or convert the reply
 * through ToCollection, Rows.ToCollection or DataPage.From.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Model.Member;
using Model.MemberService;
using Model.UserModels;

namespace Model.ServiceConnect
{
    /// <summary>
    /// 会员服务（MemberService）：会员管理模块（081）的消费查询、充值赠送规则、积分兑换活动
    /// </summary>
    public static partial class MemberConnect
    {
        /// <summary>
        /// The wrappers in MemberConnect.Composite call ServiceChannel directly with the same
        /// endpoint name instead of using this helper.
        /// </summary>
        private static TResult Member<TChannel, TResult>(System.Func<TChannel, TResult> call)
        {
            return ServiceChannel.Call<TChannel, TResult>("MemberService", call);
        }

        /// <summary>
        /// 会员消费分页（List、PageUtil）
        /// </summary>
        public static PageOfTMemberCousume8KSj5eXO SearchMemberCousume(Model.UserService.TUMember member, Model.HotelService.PageUtil pageUtil)
        {
            // Unlike QueryTuMembeCardConsume, the page contract is returned without conversion, so
            // callers read its parts themselves.
            return Member<IMemberConsumeService, PageOfTMemberCousume8KSj5eXO>(c => c.SearchMemberCousume(member, pageUtil));
        }

        public static ObservableCollection<TMAmountPresentRule> SearchTMAmountPresentRule(TMAmountPresentRule rule)
        {
            return ServiceChannel.ToCollection(Member<ITMAmountPresentRuleService, TMAmountPresentRule[]>(c => c.SearchTMAmountPresentRule(rule)));
        }

        /// <summary>
        /// 新增活动，返回新活动的编号
        /// </summary>
        public static long SaveTMActivities(TMActivities activities)
        {
            // Returns a long here, while UpdateTMActivities reports only a bool.
            return Member<ITMActivitiesService, long>(c => c.SaveTMActivities(activities));
        }

        public static bool UpdateTMActivities(TMActivities activities)
        {
            return Member<ITMActivitiesService, bool>(c => c.UpdateTMActivities(activities));
        }

        public static bool SaveTMPointExchangeRule(TMPointExchangeRule rule)
        {
            return Member<ITMPointExchangeRuleService, bool>(c => c.SaveTMPointExchangeRule(rule));
        }

        public static bool UpdateTMPointExchangeRule(TMPointExchangeRule rule)
        {
            return Member<ITMPointExchangeRuleService, bool>(c => c.UpdateTMPointExchangeRule(rule));
        }

        /// <summary>
        /// 有效的活动及其规则（一行同时含活动与积分兑换规则的列）
        /// </summary>
        public static ObservableCollection<MemberPointExchangeModel> QueryEffectiveTMActivities(TMActivities activities)
        {
            return Rows.ToCollection<MemberPointExchangeModel>(Member<ITMActivitiesService, Dictionary<object, object>[]>(c => c.QueryEffectiveTMActivities(activities)));
        }

        /// <summary>
        /// 会员卡消费明细分页（pageUtil 为 null 时取全部）
        /// </summary>
        public static DataPage<TMemberCardConsume> QueryTuMembeCardConsume(Model.UserService.TUMember member, Model.HotelService.PageUtil pageUtil)
        {
            // The member is the UserService type and the PageUtil the HotelService one; both are
            // passed straight through to the service.
            return DataPage<TMemberCardConsume>.From(Member<IMemberConsumeService, PageOfTMemberCardConsume8KSj5eXO>(c => c.QueryTuMembeCardConsume(member, pageUtil)));
        }
    }
}
