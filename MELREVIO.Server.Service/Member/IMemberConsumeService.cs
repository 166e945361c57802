/*
 * WCF service contract for member card transaction reports. Three operations take a TUMember and a
 * PageUtil and return a paged Page of a transaction type. Two ranking queries take a
 * ReportInPutPar and return lists.
 */
using System.Collections.Generic;
using System.ServiceModel;
using MELREVIO.Server.Models.Member;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.NewModel.Common;
using MELREVIO.Server.NewModel.Member;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.Service.Member
{
    [ServiceContract]
    public interface IMemberConsumeService
    {
        /// <summary>
        /// 查询会员注册卡消费交易分页
        /// </summary>
        [OperationContract]
        Page<TMemberCousume> SearchMemberCousume(TUMember tuMember, PageUtil pageUtil);

        /// <summary>
        /// 查询会员卡消费交易分页（一般用于关联会员和不关联会员的）
        /// </summary>
        [OperationContract]
        Page<TMemberCardConsume> QueryTuMembeCardConsume(TUMember tuMember, PageUtil pageUtil);

        /// <summary>
        /// 查询会员卡卖卡交易分页
        /// </summary>
        [OperationContract]
        Page<TMemberCardSales> QueryTuMemberSales(TUMember tuMember, PageUtil pageUtil);


        /// <summary>
        /// Takes report input parameters instead of a member and page settings, and returns a plain
        /// list rather than a Page.
        /// </summary>
        [OperationContract]
        IList<MemberConsumptionRanking> QueryMemberConsumptionRanking(ReportInPutPar rip);

        /// <summary>
        /// Takes the same ReportInPutPar input as the ranking query but returns detail rows.
        /// </summary>
        [OperationContract]
        IList<MemberConsumptionRankingDetails> QueryMemberConsumptionRankingDetails(ReportInPutPar rip);

    }
}
