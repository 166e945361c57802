/*
 * Maps member operations onto statements in the TUMemberMap namespace via BaseDao. Typed searches
 * return TUMember or report beans, while member lists, history, recharge, consumption and sales
 * queries return rows as Hashtables. Delete and update reduce the int result to a bool, but
 * SaveUMember returns the insert result as a long. The paged queries take an optional PageUtil.
 * When one is given, they either pass a start row and a count, or request 1-based row bounds with
 * a fixed sort order and a total-count output.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Core.DataAccess.Impl;
using System.Collections;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.NewModel.Common;
using MELREVIO.Server.NewModel.Member;
namespace MELREVIO.Server.DataAccess.User.Impl
{
    /// <summary>
    /// 功能简述：会员主数据数据层实现类
    /// </summary>
    public class UMemberDao : BaseDao, IUMemberDao
    {
        /// <summary>
        /// 检索UMember
        /// </summary>
        /// <param name="uMember">待检索UMember Bean</param>
        /// <returns>返回UMember Bean列表</returns>
        public List<TUMember> SearchUMember(TUMember uMember)
        {
            // The cast needs the base call to return a List<TUMember> instance; any other IList
            // type would throw InvalidCastException.
            return (List<TUMember>)this.ExecuteQueryForList<TUMember>("TUMemberMap.SelectTUMember", uMember);
        }

        public IList<Hashtable> QueryUMember(TUMember uMember)
        {
            return this.ExecuteQueryForList<Hashtable>("TUMemberMap.QueryTUMember", uMember);
        }
        public IList<Hashtable> QueryUMember_third(TUMember uMember)
        {
            return this.ExecuteQueryForList<Hashtable>("TUMemberMap.QueryTUMember_third", uMember);
        }

        public bool DeleteUMember(TUMember uMember)
        {
            int result = this.ExecuteDelete("TUMemberMap.DeleteTUMember", uMember);
            return Utils.inttobool(result);
        }

        public bool UpdateUMember(TUMember uMember)
        {
            int result = this.ExecuteUpdate("TUMemberMap.UpdateTUMember", uMember);
            return Utils.inttobool(result);
        }

        public long SaveUMember(TUMember uMember)
        {
            // The other save methods convert their insert result to a bool, but this one returns
            // the long produced by ExecuteInsert directly to the caller.
            return (long)this.ExecuteInsert("TUMemberMap.InsertTUMember", uMember);

        }

        public IList<Hashtable> QueryTuMemberHis(TUMember uMember)
        {
            return this.ExecuteQueryForList<Hashtable>("TUMemberMap.QueryTuMemberHis", uMember);
        }

        public IList<Hashtable> QueryTuMembeRecharge(TUMember uMember)
        {
            return this.ExecuteQueryForList<Hashtable>("TUMemberMap.QueryTuMembeRecharge", uMember);
        }

        public IList<Hashtable> QueryTuMembeConsume(TUMember uMember, PageUtil pageUtil)
        {
            if (pageUtil == null)
            {
                return this.ExecuteQueryForList<Hashtable>("TUMemberMap.QueryTuMembeConsume", uMember);
            }
            // Paged consumption rows are sorted by TUOrder_id desc between 1-based inclusive
            // bounds. With a start row of 0 and Pagesize 15, the bounds are 1 and 15.
            // pageUtil._totalCount is passed by ref so the total can be written back.
            return this.QueryForListWithPage<Hashtable>("TUMemberMap.QueryTuMembeConsume", uMember, "TUOrder_id desc", (pageUtil.getStartRow(pageUtil.PageIndex) + 1), (pageUtil.getStartRow(pageUtil.PageIndex) + pageUtil.Pagesize), ref pageUtil._totalCount);
        }
        public IList<Hashtable> QueryTuMemberSales(TUMember umembe, PageUtil pageUtil)
        {
            if (pageUtil == null)
            {
                return this.ExecuteQueryForList<Hashtable>("TUMemberMap.QueryTuMemberSales", umembe);
            }
            // Sales is the only paged query in this class that uses the start-row-and-count
            // overload, so it passes no sort order and no total-count reference.
            return this.ExecuteQueryForList<Hashtable>("TUMemberMap.QueryTuMemberSales", umembe, pageUtil.getStartRow(pageUtil.PageIndex), pageUtil.Pagesize);
        }
        public IList<Hashtable> QueryTuMembeCardConsume(TUMember uMember, PageUtil pageUtil)
        {
            if (pageUtil == null)
            {
                return this.ExecuteQueryForList<Hashtable>("TUMemberMap.QueryTuMembeCardConsume", uMember);
            }
            // Card consumption uses the same bounded paging as QueryTuMembeConsume but orders by
            // time desc.
            return this.QueryForListWithPage<Hashtable>("TUMemberMap.QueryTuMembeCardConsume", uMember, "time desc", (pageUtil.getStartRow(pageUtil.PageIndex) + 1), (pageUtil.getStartRow(pageUtil.PageIndex) + pageUtil.Pagesize), ref pageUtil._totalCount);
        }

        public IList<Hashtable> QueryTUMember_qly(Hashtable uMember)
        {
            return this.ExecuteQueryForList<Hashtable>("TUMemberMap.QueryTUMember_qly", uMember);
        }

        public IList<Hashtable> QueryUMemberList(TUMember uMember, PageUtil pageUtil)
        {
            if (pageUtil == null)
            {
                // Without a PageUtil this runs the same QueryTUMember statement as QueryUMember,
                // so both return the same unpaged rows for the same bean.
                return this.ExecuteQueryForList<Hashtable>("TUMemberMap.QueryTUMember", uMember);
            }
            // Paged member lists order by TUMember_id desc and report their total through
            // pageUtil._totalCount.
            return this.QueryForListWithPage<Hashtable>("TUMemberMap.QueryTUMember", uMember, "TUMember_id desc", (pageUtil.getStartRow(pageUtil.PageIndex) + 1), (pageUtil.getStartRow(pageUtil.PageIndex) + pageUtil.Pagesize), ref pageUtil._totalCount);

        }

        /// <summary>
        /// 查询会员消费排行信息
        /// </summary>
        public IList<MemberConsumptionRanking> QueryMemberConsumptionRanking(ReportInPutPar rip)
        {
            // The report parameter object is the statement parameter, and each row maps to a
            // MemberConsumptionRanking instead of a Hashtable.
            return this.ExecuteQueryForList<MemberConsumptionRanking>("TUMemberMap.QueryMemberConsumptionRanking", rip);

        }

        /// <summary>
        /// 查询会员消费排行详情
        /// </summary>
        public IList<MemberConsumptionRankingDetails> QueryMemberConsumptionRankingDetails(ReportInPutPar rip)
        {
            return this.ExecuteQueryForList<MemberConsumptionRankingDetails>("TUMemberMap.QueryMemberConsumptionRankingDetails", rip);

        }
    }
}
