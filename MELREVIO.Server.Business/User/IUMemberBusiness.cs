using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.NewModel.Member;
using MELREVIO.Server.NewModel.Common;
namespace MELREVIO.Server.Business.User
{
    /// <summary>
    /// 会员业务层接口
    /// </summary>
    public interface IUMemberBusiness
    {
        /// <summary>
        /// Returns typed rows matching the fields set on uMember; the Query methods return untyped
        /// Hashtable rows instead.
        /// </summary>
        List<TUMember> SearchUMember(TUMember uMember);
        IList<Hashtable> QueryUMember(TUMember uMember);
        IList<Hashtable> QueryUMember_third(TUMember uMember);
        /// <summary>
        /// Deletes without queuing any sync record; the overload taking u_qlycode also queues one
        /// per matching member.
        /// </summary>
        bool DeleteUMember(TUMember uMember);
        /// <summary>
        /// When u_qlycode is null or empty, this only deletes, like the one-argument overload.
        /// </summary>
        bool DeleteUMember(TUMember uMember, string u_qlycode, string hotelcode);
        bool UpdateUMember(TUMember uMember);

        /// <summary>
        /// Before queuing, hotelcode and u_qlycode may be replaced with those of the member's own
        /// hotel.
        /// </summary>
        bool UpdateUMember(TUMember uMember, string u_qlycode, string hotelcode);

        /// <summary>
        /// 会员余额增加 money（可为负），按会员账号 accNo；source 为来源（如 "neibu" 本店结算）
        /// </summary>
        bool UpdateMemberBalance(string accNo, float money, string source, string u_qlycode, string hotelcode);

        /// <summary>
        /// Returns the DAO result as is; the overload taking u_qylcode treats any value above -1 as
        /// success.
        /// </summary>
        long SaveUMember(TUMember uMember);

        long SaveUMember(TUMember uMember, string u_qylcode
            , string hotelcode);

        /// <summary>
        /// 会员历史
        /// </summary>
        /// <param name="uMember"></param>
        /// <returns></returns>
        IList<Hashtable> QueryTuMemberHis(TUMember uMember);

        /// <summary>
        /// 会员充值记录
        /// </summary>
        /// <param name="uMember"></param>
        /// <returns></returns>
        IList<Hashtable> QueryTuMembeRecharge(TUMember uMember);
        
        /// <summary>
        /// 会员交易记录，分页接口
        /// </summary>
        /// <param name="uMember"></param>
        /// <param name="pageUtil"></param>
        /// <returns></returns>
        IList<Hashtable> QueryTuMembeConsume(TUMember uMember, PageUtil pageUtil);

        /// <summary>
        /// 会员卖品消费记录   2014/8/6
        /// </summary>
        /// <param name="uMembe"></param>
        /// <returns></returns>
        IList<Hashtable> QueryTuMemberSales(TUMember uMembe, PageUtil pageUtil);

        /// <summary>
        /// 会员交易记录，分页接口
        /// </summary>
        /// <param name="uMember"></param>
        /// <param name="pageUtil"></param>
        /// <returns></returns>
        IList<Hashtable> QueryTuMembeCardConsume(TUMember uMember, PageUtil pageUtil);

        /// <summary>
        /// Criteria are passed as a Hashtable rather than a TUMember.
        /// </summary>
        IList<Hashtable> QueryTUMember_qly(Hashtable uMember);
        /// <summary>
        /// 查询会员分页
        /// </summary>
        /// <param name="uMember"></param>
        /// <param name="pageUtil"></param>
        /// <returns></returns>
        IList<Hashtable> QueryUMemberList(TUMember uMember, PageUtil pageUtil);
        /// <summary>
        /// 会员消费排行 分页
        /// </summary>
        /// <param name="rip"></param>
        /// <returns></returns>
        IList<MemberConsumptionRanking> QueryMemberConsumptionRanking(ReportInPutPar rip);

        /// <summary>
        /// 会员消费明细
        /// </summary>
        /// <param name="rip"></param>
        /// <returns></returns>
        IList<MemberConsumptionRankingDetails> QueryMemberConsumptionRankingDetails(ReportInPutPar rip);

    }
}
