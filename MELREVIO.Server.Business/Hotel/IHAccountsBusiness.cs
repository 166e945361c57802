/*
 * Declares the THAccounts contract, covering lookups, balances, reports and writes. Reads come in
 * three shapes: typed THAccounts lists, Hashtable rows, and report-specific NewModel types for the
 * members that take a ReportInPutPar. The paged-style queries take a PageUtil alongside the model.
 * QueryTHAccounts_ThirdPart also hands a settlement list back through ref. Many scalar members
 * return float, so their totals carry single-precision rounding.
 */
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.NewModel.Common;
using MELREVIO.Server.NewModel.Hotel;
using MELREVIO.Server.NewModel.Member;

namespace MELREVIO.Server.Business.Hotel
{
    public interface IHAccountsBusiness
    {
        /// <summary>
        /// Returns typed entities, unlike QueryHAccounts, which returns Hashtable rows and also
        /// takes a PageUtil.
        /// </summary>
        List<THAccounts> SearchHAccounts(THAccounts hAccounts);
        /// <summary>
        /// 查询挂账明细
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        List<THAccounts> QueryConRoomTHAccounts(THAccounts hAccounts);

        /// <summary>
        /// Together with QueryHAccountsByOrder and QueryHAccounts, this is one of the reads that
        /// take a PageUtil beside the THAccounts model.
        /// </summary>
        IList<Hashtable> QueryHAccountsByBusinessType(THAccounts hAccounts, PageUtil pageUtil);

        IList<Hashtable> QueryHAccountsByOrder(THAccounts hAccounts, PageUtil pageUtil);

        /// <summary>
        /// 查询账务
        /// 其中包括：住店支出、餐饮消费、非住店消费
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <param name="pageUtil"></param>
        /// <returns></returns>
        IList<Hashtable> QueryHAccounts(THAccounts hAccounts, PageUtil pageUtil);


        /// <summary>
        /// The plain, _Group and _Group_Room variants share one THAccounts argument and all return
        /// Hashtable rows; in this contract they differ only by their suffix.
        /// </summary>
        IList<Hashtable> QueryShiftAccountsByOrderSummary(THAccounts hAccounts);

        IList<Hashtable> QueryShiftAccountsByOrderSummary_Group(THAccounts hAccounts);


        IList<Hashtable> QueryShiftAccountsByOrderSummary_Group_Room(THAccounts hAccounts);

        /// <summary>
        /// Because of the ref parameter, the implementation can fill or replace the caller's
        /// List&lt;THSettlement&gt;, so pass a variable and read it after the call, alongside the
        /// returned rows.
        /// </summary>
        IList<Hashtable> QueryTHAccounts_ThirdPart(THAccounts hAccounts, PageUtil pageUtil, ref List<THSettlement> uSettlement);

        bool DeleteHAccounts(THAccounts hAccounts);
        bool UpdateHAccounts(THAccounts hAccounts);
        bool SaveHAccounts(THAccounts hAccounts);

        /// <summary>
        /// Takes the same input as SaveHAccounts but returns a long instead of a bool.
        /// </summary>
        long SaveHAccounts_id(THAccounts hAccounts);
        /// <summary>
        /// 查询余额
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        IList<Hashtable> SelectHAccountsYuee(THAccounts hAccounts);

        /// <summary>
        /// Returns Hashtable rows for the same argument that the float total members take.
        /// </summary>
        IList<Hashtable> SelectAllConsumption(THAccounts hAccounts);

        /// <summary>
        /// Returns float, which keeps about seven significant digits: for example, 12345678.9 is
        /// held as 12345679, so adding several of these results together can drift from an exact
        /// total.
        /// </summary>
        float SelectGuaranteeMoney(THAccounts hAccounts);
        float SelectHAccountsYue(THAccounts hAccounts);

        /// <summary>
        /// Takes the same input as SelectHAccountsYue and is a separate float-returning member.
        /// </summary>
        float SelectHAccountsYueTeam(THAccounts hAccounts);

        /// <summary>
        /// The Select_Acc_ and Select_Cash_ families take the same THAccounts argument, and each
        /// returns a single float.
        /// </summary>
        float Select_Acc_Room(THAccounts hAccounts);

        float Select_Acc_Consumption(THAccounts hAccounts);

        float Select_Acc_MemberPay(THAccounts hAccounts);

        float Select_Acc_MemberPay_Cash(THAccounts hAccounts);

        float Select_Acc_MemberPay_Bank(THAccounts hAccounts);

        float Select_Acc_Cash(THAccounts hAccounts);

        float Select_Acc_Bank(THAccounts hAccounts);

        float Select_Acc_Other(THAccounts hAccounts);

        float Select_Acc_ThirdParty(THAccounts hAccounts);

        float Select_Cash_Room(THAccounts hAccounts);

        float Select_Cash_Consumption(THAccounts hAccounts);

        float Select_Cash_MemberPay(THAccounts hAccounts);

        float Select_Cash_Cash(THAccounts hAccounts);

        float Select_Cash_Bank(THAccounts hAccounts);

        float Select_Cash_Other(THAccounts hAccounts);

        float Select_Cash_ThirdParty(THAccounts hAccounts);

        /// <summary>
        /// These report counterparts return Hashtable rows instead of a single float.
        /// </summary>
        IList<Hashtable> Select_Acc_Report(THAccounts hAccounts);
        IList<Hashtable> Select_Cash_Report(THAccounts hAccounts);
        IList<Hashtable> Select_Cash_Report_Group(THAccounts hAccounts);
        IList<Hashtable> Select_Cash_Report_Group_Room(THAccounts hAccounts);



        float Select_Acc_Attr_pay(THAccounts hAccounts);


        /// <summary>
        /// Returns a concrete List&lt;Hashtable&gt; rather than the IList returned by the Query
        /// members above.
        /// </summary>
        List<Hashtable> SearchHAccounts_OrderByMem(THAccounts hAccounts);


        List<Hashtable> SelectMinConsumeDate(THAccounts hAccounts);


        /// <summary>
        /// 查询营业报表
        /// groupmember 消费账号
        /// double consumeSum 消费金额
        /// doubble associatedSum 关联金额
        /// double accountsSum 全部挂账
        /// doubble rentSum 全部租金
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        List<Hashtable> QueryBusinessReport(THAccounts hAccounts);

        /// <summary>
        /// 查询客源分类报表，按散客分类
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        List<Hashtable> QueryAnalysisByGuestRpt(THAccounts hAccounts);

        /// <summary>
        /// 客源分类日报,按会员分类
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        List<Hashtable> QueryAnalysisByMemberRpt(THAccounts hAccounts);

        /// <summary>
        /// 客源分类日报,按协议单位分类
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        List<Hashtable> QueryAnalysisByUnitRpt(THAccounts hAccounts);

        /// <summary>
        /// 客源分类日报,按传媒,异业合作分类
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        List<Hashtable> QueryAnalysisByMediRpt(THAccounts hAccounts);
        /// <summary>
        /// Shares the THAccounts-in, List&lt;Hashtable&gt;-out shape of the QueryAnalysisBy report
        /// members.
        /// </summary>
        List<Hashtable> QueryAnalysisByStandandRpt(THAccounts hAccounts);

        /// <summary>
        /// The detail and summary invoiced reads both take THAccounts and return
        /// List&lt;Hashtable&gt;.
        /// </summary>
        List<Hashtable> SelectInvoicedDetailAccounts(THAccounts hAccounts);

        List<Hashtable> SelectInvoicedSummaryAccounts(THAccounts hAccounts);


        /// <summary>
        /// 查询前台结算报表
        /// </summary>
        /// <param name="hAccounts">传值</param>
        /// <returns></returns>
        List<Hashtable> SelectF2F_Qly(Hashtable hAccounts);

        /// <summary>
        /// 现金流量明细表
        /// </summary>
        /// <param name="rip"></param>
        /// <returns></returns>
        IList<CashFlowDetails> SelectCashFlowDetails(ReportInPutPar rip);

        /// <summary>
        /// 前台结算明细报表
        /// </summary>
        /// <param name="rip"></param>
        /// <returns></returns>
        IList<CashFlowDetails> SelectFrontSettlementDetails(ReportInPutPar rip);

        /// <summary>
        ///销售部员工业绩
        /// </summary>
        /// <param name="rip"></param>
        /// <returns></returns>
        IList<SalesStaffPerformance> SelectSalesStaffPerformance(ReportInPutPar rip);
         
        /// <summary>
        ///会员单位消费排行明细表
        ///消费金额:（宾客账台，（类型：消费，转入）的总和）（宾客账台，类型为 付款，并且用途不等于预授权，预授权退，预授权转时) 的总和
        /// </summary>
        /// <param name="rip"></param>
        /// <returns></returns>
        IList<MemberConsumptionRankingDetails> SelectUnitDetail(ReportInPutPar rip);
         

        /// <summary>
        ///单位账单统计表
        /// </summary>
        /// <param name="rip"></param>
        /// <returns></returns>
        IList<UnitBillSummary> SelectUnitBillSummary(ReportInPutPar rip);
        /// <summary>
        ///传媒账单统计表
        /// </summary>
        /// <param name="rip"></param>
        /// <returns></returns>
        IList<UnitBillSummary> SelectMediBillSummary(ReportInPutPar rip);

        /// <summary>
        /// 单位消费统计表
        /// </summary>
        /// <param name="rip"></param>
        /// <returns></returns>
        IList<UnitConsumeSummary> SelectUnitConsumeSummary(ReportInPutPar rip);
        /// <summary>
        /// 传媒消费统计表
        /// </summary>
        /// <param name="rip"></param>
        /// <returns></returns>
        IList<UnitConsumeSummary> SelectMediConsumeSummary(ReportInPutPar rip);
        /// <summary>
        /// 公司往来报表
        /// </summary>
        /// <param name="rip"></param>
        /// <returns></returns>
        IList<CommChildReport> SelectCommChildReport(ReportInPutPar rip);
        
        /// <summary>
        /// 协议单位月结算统计
        /// </summary>
        /// <param name="rip"></param>
        /// <returns></returns>
        IList<MemberSettlementMonthReport> SelectMemberSettlementMonthReport(ReportInPutPar rip);
        /// <summary>
        /// Returns typed THAccounts entities, like SearchHAccounts, rather than Hashtable rows.
        /// </summary>
        List<THAccounts> SearchHAccountsByRed(THAccounts hAccounts);
    }
}
