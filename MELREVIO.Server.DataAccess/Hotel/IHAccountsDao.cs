/*
 * Declares data access for THAccounts records and the reports built on them. Reads come in three
 * shapes: typed THAccounts lists, Hashtable rows, and single float totals. Several of the
 * Hashtable reads are paged through a PageUtil argument. The front-office region instead takes a
 * ReportInPutPar and returns report row types from the NewModel namespaces. The writes are delete,
 * update and two save variants.
 */
using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Core;
using MELREVIO.Server.Models.Utils;

using MELREVIO.Server.NewModel.Common;
using MELREVIO.Server.NewModel.Hotel;
using MELREVIO.Server.NewModel.Member;
namespace MELREVIO.Server.DataAccess.Hotel
{
    public interface IHAccountsDao
    {
        List<THAccounts> SearchHAccounts(THAccounts hAccounts);
        List<THAccounts> QueryConRoomTHAccounts(THAccounts hAccounts);
        /// <summary>
        /// The four paged queries take PageUtil by value, unlike ICommonMDao.QueryObjectPage, so an
        /// implementation cannot replace the caller's PageUtil variable.
        /// </summary>
        IList<Hashtable> QueryHAccountsByBusinessType(THAccounts hAccounts,PageUtil pageUtil);
		IList<Hashtable> QueryHAccountsByOrder(THAccounts hAccounts,PageUtil pageUtil);
        IList<Hashtable> QueryHAccounts(THAccounts hAccounts, PageUtil pageUtil);
        IList<Hashtable> QueryTHAccounts_ThirdPart(THAccounts hAccounts, PageUtil pageUtil);

        /// <summary>
        /// The Group and Group_Room variants take the same THAccounts argument and return Hashtable
        /// rows, the same as the base summary.
        /// </summary>
        IList<Hashtable> QueryShiftAccountsByOrderSummary(THAccounts hAccounts);
        IList<Hashtable> QueryShiftAccountsByOrderSummary_Group(THAccounts hAccounts);
        IList<Hashtable> QueryShiftAccountsByOrderSummary_Group_Room(THAccounts hAccounts); 
        bool DeleteHAccounts(THAccounts hAccounts);
        bool  UpdateHAccounts(THAccounts hAccounts);
        bool SaveHAccounts(THAccounts hAccounts);

        /// <summary>
        /// Takes the same argument as SaveHAccounts, but returns a long instead of a bool.
        /// </summary>
        long SaveHAccounts_id(THAccounts hAccounts);

		IList<Hashtable> SelectHAccountsYuee(THAccounts hAccounts);
        IList<Hashtable> SelectAllConsumption(THAccounts hAccounts);

		/// <summary>
		/// These totals come back as float, which is single precision with about seven significant
		/// digits. For example, a sum of 12345678.9 arrives as 12345679.
		/// </summary>
		float SelectGuaranteeMoney(THAccounts hAccounts);
        float SelectHAccountsYue(THAccounts hAccounts);
		float SelectHAccountsYueTeam(THAccounts hAccounts);

		//其它支付方式ACC为支出
		float Select_Acc_Room(THAccounts hAccounts);
		float Select_Acc_Consumption(THAccounts hAccounts);
		float Select_Acc_MemberPay(THAccounts hAccounts);
        /// <summary>
        /// Member pay is split into cash and bank only on the Acc side. The Cash group below has a
        /// single Select_Cash_MemberPay.
        /// </summary>
        float Select_Acc_MemberPay_Cash(THAccounts hAccounts);
		float Select_Acc_MemberPay_Bank(THAccounts hAccounts);
		float Select_Acc_Cash(THAccounts hAccounts);
		float Select_Acc_Bank(THAccounts hAccounts);
		float Select_Acc_Other(THAccounts hAccounts);
		float Select_Acc_ThirdParty(THAccounts hAccounts);
		//其它方式cash为收入
		float Select_Cash_Room(THAccounts hAccounts);
		float Select_Cash_Consumption(THAccounts hAccounts);
		float Select_Cash_MemberPay(THAccounts hAccounts);
		float Select_Cash_Cash(THAccounts hAccounts);
		float Select_Cash_Bank(THAccounts hAccounts);
		float Select_Cash_Other(THAccounts hAccounts);
		float Select_Cash_ThirdParty(THAccounts hAccounts);
		//数据显示
		IList<Hashtable> Select_Acc_Report(THAccounts hAccounts);
		IList<Hashtable> Select_Cash_Report(THAccounts hAccounts);
        /// <summary>
        /// Select_Cash_Report has Group and Group_Room variants, matching the shift summary naming
        /// above, while Select_Acc_Report has no such variants.
        /// </summary>
        IList<Hashtable> Select_Cash_Report_Group(THAccounts hAccounts);
        IList<Hashtable> Select_Cash_Report_Group_Room(THAccounts hAccounts);
        /// <summary>
        /// Returns one float for the given THAccounts, in the same way as the Select_Acc_ totals
        /// above.
        /// </summary>
        float Select_Acc_Attr_pay(THAccounts hAccounts);
        
		/// <summary>
		/// From here on, the Hashtable reads return List&lt;Hashtable&gt; rather than
		/// IList&lt;Hashtable&gt;.
		/// </summary>
		List<Hashtable> SearchHAccounts_OrderByMem(THAccounts hAccounts);
        List<Hashtable> SelectMinConsumeDate(THAccounts hAccounts);

        //业务统计报表查看
        List<Hashtable> QueryBusinessReport(THAccounts hAccounts);
        /// <summary>
        /// This method and SelectF2F_Qly take a plain Hashtable instead of THAccounts, so callers
        /// pass their parameters as key-value pairs.
        /// </summary>
        List<Hashtable> QueryBusinessReport_qly(Hashtable u_hash);

        List<Hashtable> QueryAnalysisByGuestRpt(THAccounts hAccounts);
        List<Hashtable> QueryAnalysisByMemberRpt(THAccounts hAccounts);
        List<Hashtable> QueryAnalysisByUnitRpt(THAccounts hAccounts);
        List<Hashtable> QueryAnalysisByMediRpt(THAccounts hAccounts);
        List<Hashtable> QueryAnalysisByStandandRpt(THAccounts hAccounts);
        List<Hashtable> SelectInvoicedDetailAccounts(THAccounts hAccounts);
        List<Hashtable> SelectInvoicedSummaryAccounts(THAccounts hAccounts);

        List<Hashtable> SelectF2F_Qly(Hashtable hAccounts);


        #region 前厅
        /// <summary>
        /// 13.	现金流实时报表
        /// </summary>
        IList<CashFlowDetails> SelectCashFlowDetails(ReportInPutPar rip);

        /// <summary>
        /// Returns the same CashFlowDetails row type as SelectCashFlowDetails, from the same
        /// ReportInPutPar argument.
        /// </summary>
        IList<CashFlowDetails> SelectFrontSettlementDetails(ReportInPutPar rip);

        IList<SalesStaffPerformance> SelectSalesStaffPerformance(ReportInPutPar rip);

        IList<UnitBillSummary> SelectUnitBillSummary(ReportInPutPar rip);

        /// <summary>
        /// Uses the same UnitBillSummary row type as SelectUnitBillSummary.
        /// </summary>
        IList<UnitBillSummary> SelectMediBillSummary(ReportInPutPar rip);

        IList<MemberConsumptionRankingDetails> SelectUnitDetail(ReportInPutPar rip);

        IList<UnitConsumeSummary> SelectUnitConsumeSummary(ReportInPutPar rip);

        /// <summary>
        /// Uses the same UnitConsumeSummary row type as SelectUnitConsumeSummary.
        /// </summary>
        IList<UnitConsumeSummary> SelectMediConsumeSummary(ReportInPutPar rip);

        IList<CommChildReport> SelectCommChildReport(ReportInPutPar rip);

        IList<MemberSettlementMonthReport> SelectMemberSettlementMonthReport(ReportInPutPar rip);
        #endregion

        #region 红冲的查询
        /// <summary>
        /// Takes the same argument type and returns the same type as SearchHAccounts: a typed
        /// THAccounts list.
        /// </summary>
        List<THAccounts> SearchHAccountsByRed(THAccounts hAccounts);
        #endregion
    }
}
