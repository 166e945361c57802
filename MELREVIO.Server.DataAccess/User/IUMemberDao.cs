/*
 * Declares the data-access contract for member records. The typed search returns TUMember lists,
 * while most other lookups return untyped Hashtable rows that callers read by key. The consume,
 * sales, card-consume and member-list queries take a PageUtil alongside the filter. The two
 * ranking queries take a ReportInPutPar and return typed report rows.
 */
using System;
using System.Collections.Generic;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Utils;
using System.Collections;
using MELREVIO.Server.NewModel.Common;
using MELREVIO.Server.NewModel.Member;

namespace MELREVIO.Server.DataAccess.User
{
    public interface IUMemberDao
    {
        List<TUMember> SearchUMember(TUMember uMember);

        /// <summary>
        /// Takes the same filter as SearchUMember but returns Hashtable rows, so every column a
        /// caller reads must match a key the implementation fills.
        /// </summary>
        IList<Hashtable> QueryUMember(TUMember uMember);

        IList<Hashtable> QueryUMember_third(TUMember uMember);

        bool DeleteUMember(TUMember uMember);

        bool UpdateUMember(TUMember uMember);

        /// <summary>
        /// Returns an Int64 where the delete and update in this contract return bool.
        /// </summary>
        Int64 SaveUMember(TUMember uMember);

        IList<Hashtable> QueryTuMemberHis(TUMember uMember);

        IList<Hashtable> QueryTuMembeRecharge(TUMember uMember);

        IList<Hashtable> QueryTuMembeConsume(TUMember uMember, PageUtil pageUtil);

        /// <summary>
        /// The parameter is named uMembe but has the same TUMember type as the other filters.
        /// </summary>
        IList<Hashtable> QueryTuMemberSales(TUMember uMembe, PageUtil pageUtil);

        IList<Hashtable> QueryTuMembeCardConsume(TUMember uMember, PageUtil pageUtil);

        /// <summary>
        /// Takes a Hashtable of criteria instead of a TUMember, so filters are passed as keys.
        /// </summary>
        IList<Hashtable> QueryTUMember_qly(Hashtable uMember);

        /// <summary>
        /// 会员管理查找
        /// </summary>
        /// <param name="uMember"></param>
        /// <param name="pageUtil"></param>
        /// <returns></returns>
        IList<Hashtable> QueryUMemberList(TUMember uMember, PageUtil pageUtil);

        /// <summary>
        /// 会员消费排行查找
        /// </summary>
        /// <param name="rip"></param>
        /// <returns></returns>
        IList<MemberConsumptionRanking> QueryMemberConsumptionRanking(ReportInPutPar rip);
        /// <summary>
        /// 会员消费排行查找详情
        /// </summary>
        /// <param name="rip"></param>
        /// <returns></returns>
        IList<MemberConsumptionRankingDetails> QueryMemberConsumptionRankingDetails(ReportInPutPar rip);
    }
}
