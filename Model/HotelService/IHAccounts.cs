using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace Model.HotelService
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContract(ConfigurationName = "HotelService.IHAccounts")]
    public interface IHAccounts
    {
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/SelectMemberSettlementMonthReport", ReplyAction = "http://tempuri.org/IHAccounts/SelectMemberSettlementMonthReportResponse")]
        Model.HotelService.MemberSettlementMonthReport[] SelectMemberSettlementMonthReport(Model.HotelService.ReportInPutPar rip);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/SelectRedHaccounts", ReplyAction = "http://tempuri.org/IHAccounts/SelectRedHaccountsResponse")]
        Model.HotelService.RedHaccounts[] SelectRedHaccounts(Model.HotelService.THAccounts acc);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/SearchHAccounts", ReplyAction = "http://tempuri.org/IHAccounts/SearchHAccountsResponse")]
        Model.HotelService.THAccounts[] SearchHAccounts(Model.HotelService.THAccounts hAccounts);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/QueryConRoomTHAccounts", ReplyAction = "http://tempuri.org/IHAccounts/QueryConRoomTHAccountsResponse")]
        Model.HotelService.THAccounts[] QueryConRoomTHAccounts(Model.HotelService.THAccounts hAccounts);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/QueryHAccountsByBusinessTypePage", ReplyAction = "http://tempuri.org/IHAccounts/QueryHAccountsByBusinessTypePageResponse")]
        Model.HotelService.PageOfArrayOfKeyValueOfanyTypeanyTypeuHEDJ7Dj QueryHAccountsByBusinessTypePage(Model.HotelService.THAccounts hAccounts, Model.HotelService.PageUtil pageUtil);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/QueryHAccountsByOrderPage", ReplyAction = "http://tempuri.org/IHAccounts/QueryHAccountsByOrderPageResponse")]
        Model.HotelService.PageOfArrayOfKeyValueOfanyTypeanyTypeuHEDJ7Dj QueryHAccountsByOrderPage(Model.HotelService.THAccounts hAccounts, Model.HotelService.PageUtil pageUtil);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/QueryHAccounts", ReplyAction = "http://tempuri.org/IHAccounts/QueryHAccountsResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryHAccounts(Model.HotelService.THAccounts hAccounts);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/LS_QueryHAccounts", ReplyAction = "http://tempuri.org/IHAccounts/LS_QueryHAccountsResponse")]
        System.Collections.Generic.Dictionary<object, object>[] LS_QueryHAccounts(Model.HotelService.THAccounts hAccounts);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/SelectAllConsumption", ReplyAction = "http://tempuri.org/IHAccounts/SelectAllConsumptionResponse")]
        System.Collections.Generic.Dictionary<object, object>[] SelectAllConsumption(Model.HotelService.THAccounts hAccounts);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/QueryHAccountsPage", ReplyAction = "http://tempuri.org/IHAccounts/QueryHAccountsPageResponse")]
        Model.HotelService.PageOfArrayOfKeyValueOfanyTypeanyTypeuHEDJ7Dj QueryHAccountsPage(Model.HotelService.THAccounts hAccounts, Model.HotelService.PageUtil pageUtil);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/LS_QueryHAccountsPage", ReplyAction = "http://tempuri.org/IHAccounts/LS_QueryHAccountsPageResponse")]
        Model.HotelService.PageOfArrayOfKeyValueOfanyTypeanyTypeuHEDJ7Dj LS_QueryHAccountsPage(Model.HotelService.THAccounts hAccounts, Model.HotelService.PageUtil pageUtil);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/GetHAccountsAggregated", ReplyAction = "http://tempuri.org/IHAccounts/GetHAccountsAggregatedResponse")]
        System.Collections.Generic.Dictionary<object, object> GetHAccountsAggregated(Model.HotelService.THAccounts hAccounts);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/SaveHAccounts", ReplyAction = "http://tempuri.org/IHAccounts/SaveHAccountsResponse")]
        bool SaveHAccounts(Model.HotelService.THAccounts hAccounts);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/UpdateHAccounts", ReplyAction = "http://tempuri.org/IHAccounts/UpdateHAccountsResponse")]
        bool UpdateHAccounts(Model.HotelService.THAccounts hAccounts);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/UpdateorAddHAccounts", ReplyAction = "http://tempuri.org/IHAccounts/UpdateorAddHAccountsResponse")]
        string UpdateorAddHAccounts(Model.HotelService.THAccounts obj);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/SelectHAccountsYuee", ReplyAction = "http://tempuri.org/IHAccounts/SelectHAccountsYueeResponse")]
        System.Collections.Generic.Dictionary<object, object>[] SelectHAccountsYuee(Model.HotelService.THAccounts hAccounts);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/SearchHAccountsAndBalance", ReplyAction = "http://tempuri.org/IHAccounts/SearchHAccountsAndBalanceResponse")]
        Model.HotelService.BalanceOfArrayOfKeyValueOfanyTypeanyTypeuHEDJ7Dj SearchHAccountsAndBalance(Model.HotelService.THAccounts hAccounts);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/AliF2FCollection", ReplyAction = "http://tempuri.org/IHAccounts/AliF2FCollectionResponse")]
        string AliF2FCollection(Model.HotelService.THAccounts hAccounts, Model.UserService.TUMember uMember, string authCode, System.Nullable<double> amount);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/WeChatMicroPayCollection", ReplyAction = "http://tempuri.org/IHAccounts/WeChatMicroPayCollectionResponse")]
        string WeChatMicroPayCollection(Model.HotelService.THAccounts hAccounts, Model.UserService.TUMember uMember, string authCode, System.Nullable<double> amount);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/UnitAliF2FCollection", ReplyAction = "http://tempuri.org/IHAccounts/UnitAliF2FCollectionResponse")]
        string UnitAliF2FCollection(Model.HotelService.THUnitAccount hAccounts, string authCode, System.Nullable<double> amount);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/UnitWeChatMicroPayCollection", ReplyAction = "http://tempuri.org/IHAccounts/UnitWeChatMicroPayCollectionResponse")]
        string UnitWeChatMicroPayCollection(Model.HotelService.THUnitAccount hAccounts, string authCode, System.Nullable<double> amount);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/WeChatPayRefund", ReplyAction = "http://tempuri.org/IHAccounts/WeChatPayRefundResponse")]
        string WeChatPayRefund(Model.HotelService.THAccounts hAccounts, System.Nullable<double> amount, string remark);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/AliPayRefund", ReplyAction = "http://tempuri.org/IHAccounts/AliPayRefundResponse")]
        string AliPayRefund(Model.HotelService.THAccounts hAccounts, System.Nullable<double> amount, string remark);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/SaveCollectionHAccounts", ReplyAction = "http://tempuri.org/IHAccounts/SaveCollectionHAccountsResponse")]
        string SaveCollectionHAccounts(Model.HotelService.THAccounts hAccounts, Model.UserService.TUMember uMember);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/SaveConllection_third", ReplyAction = "http://tempuri.org/IHAccounts/SaveConllection_thirdResponse")]
        string SaveConllection_third(Model.UserService.TUMember member, float money, int score, string third_order);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/SaveConllection_thirds", ReplyAction = "http://tempuri.org/IHAccounts/SaveConllection_thirdsResponse")]
        string SaveConllection_thirds(Model.UserService.TUMember[] members);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/UpdateChangeMember_third", ReplyAction = "http://tempuri.org/IHAccounts/UpdateChangeMember_thirdResponse")]
        string UpdateChangeMember_third(Model.UserService.TUMember member, string newcardno, string remark, string newpassword);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/SaveRefundHAccounts", ReplyAction = "http://tempuri.org/IHAccounts/SaveRefundHAccountsResponse")]
        string SaveRefundHAccounts(Model.HotelService.THAccounts hAccounts);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/SaveYjAccounts", ReplyAction = "http://tempuri.org/IHAccounts/SaveYjAccountsResponse")]
        string SaveYjAccounts(Model.HotelService.THAccounts hAccounts);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/SaveDjAccounts", ReplyAction = "http://tempuri.org/IHAccounts/SaveDjAccountsResponse")]
        string SaveDjAccounts(Model.HotelService.THAccounts hAccounts);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/SaveMinibarHAccounts", ReplyAction = "http://tempuri.org/IHAccounts/SaveMinibarHAccountsResponse")]
        string SaveMinibarHAccounts(Model.HotelService.THAccounts[] hAccounts);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/SaveGuaHAccounts", ReplyAction = "http://tempuri.org/IHAccounts/SaveGuaHAccountsResponse")]
        string SaveGuaHAccounts(Model.HotelService.THAccounts hAccounts, Model.HotelService.THUnitAccount hUnitAccount, Model.HotelService.THAccounts hAccounts_paid);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/SaveGuaFAccounts_third", ReplyAction = "http://tempuri.org/IHAccounts/SaveGuaFAccounts_thirdResponse")]
        string SaveGuaFAccounts_third(Model.HotelService.THUnitAccount hAccounts);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/SaveRichHAccounts", ReplyAction = "http://tempuri.org/IHAccounts/SaveRichHAccountsResponse")]
        string SaveRichHAccounts(Model.HotelService.THAccounts hAccounts, string flag, string info);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/SaveFreeHAccounts", ReplyAction = "http://tempuri.org/IHAccounts/SaveFreeHAccountsResponse")]
        string SaveFreeHAccounts(Model.HotelService.THAccounts hAccounts);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/SaveOtherHAccounts", ReplyAction = "http://tempuri.org/IHAccounts/SaveOtherHAccountsResponse")]
        string SaveOtherHAccounts(Model.HotelService.THAccounts hAccounts);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/SelectGuaranteeMoney", ReplyAction = "http://tempuri.org/IHAccounts/SelectGuaranteeMoneyResponse")]
        float SelectGuaranteeMoney(Model.HotelService.THAccounts hAccounts);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/SaveGoInvoic", ReplyAction = "http://tempuri.org/IHAccounts/SaveGoInvoicResponse")]
        string SaveGoInvoic(Model.UserService.TUOrderRela uOrderRela, Model.UserService.TUOrder Order, Model.RoomService.TRRoom Room, Model.UserService.TUHistoryOrder historyOrder);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/SaveOut", ReplyAction = "http://tempuri.org/IHAccounts/SaveOutResponse")]
        string SaveOut(Model.UserService.TUOrderRela uOrderRela, Model.UserService.TUOrder Order, Model.RoomService.TRRoom Room, Model.UserService.TUHistoryOrder historyOrder);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/SaveFCheckOut", ReplyAction = "http://tempuri.org/IHAccounts/SaveFCheckOutResponse")]
        string SaveFCheckOut(Model.HotelService.THAccounts[] hAccounts, string rela_code, Model.UserService.TUHistoryOrder historyOrder, string relatedOrderNo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/SaveTemporary", ReplyAction = "http://tempuri.org/IHAccounts/SaveTemporaryResponse")]
        string SaveTemporary(Model.HotelService.THAccounts[] hAccounts, string flag, Model.UserService.TUOrderRela uOrderRela);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/SaveInvoicing", ReplyAction = "http://tempuri.org/IHAccounts/SaveInvoicingResponse")]
        string SaveInvoicing(Model.HotelService.THAccounts[] hAccounts, Model.UserService.TUOrderRela uOrderRela);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/SaveInvoicingAddAccount", ReplyAction = "http://tempuri.org/IHAccounts/SaveInvoicingAddAccountResponse")]
        string SaveInvoicingAddAccount(Model.HotelService.THAccounts[] hAccounts);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/RoolBackCheckOut", ReplyAction = "http://tempuri.org/IHAccounts/RoolBackCheckOutResponse")]
        bool RoolBackCheckOut(string orderRela, Model.UserService.TUOrder order, string groupMark);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/SaveUndoCharge", ReplyAction = "http://tempuri.org/IHAccounts/SaveUndoChargeResponse")]
        string SaveUndoCharge(string orderNo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/CreditCheckInSettle", ReplyAction = "http://tempuri.org/IHAccounts/CreditCheckInSettleResponse")]
        string CreditCheckInSettle(Model.UserService.TUOrder tuOrder, long totalRoomFee, long otherFee);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/CreditCheckInSettleCancel", ReplyAction = "http://tempuri.org/IHAccounts/CreditCheckInSettleCancelResponse")]
        string CreditCheckInSettleCancel(long tid, string richReason);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/SaveNoShow", ReplyAction = "http://tempuri.org/IHAccounts/SaveNoShowResponse")]
        string SaveNoShow(Model.HotelService.THAccounts[] hAccounts, string orderNo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/SaveNoShowAliCreditOrder", ReplyAction = "http://tempuri.org/IHAccounts/SaveNoShowAliCreditOrderResponse")]
        string SaveNoShowAliCreditOrder(string orderNo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/QunarCheckOut", ReplyAction = "http://tempuri.org/IHAccounts/QunarCheckOutResponse")]
        string QunarCheckOut(Model.UserService.TUOrderRela uOrderRela, Model.UserService.TUOrder Order);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/ZhongHuiOrderFlashCheckOut", ReplyAction = "http://tempuri.org/IHAccounts/ZhongHuiOrderFlashCheckOutResponse")]
        string ZhongHuiOrderFlashCheckOut(Model.UserService.TUOrder[] tuorders, float xftotalcout);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/SearchAllHAccountsList", ReplyAction = "http://tempuri.org/IHAccounts/SearchAllHAccountsListResponse")]
        Model.HotelService.BalanceOfArrayOfKeyValueOfanyTypeanyTypeuHEDJ7Dj SearchAllHAccountsList(Model.HotelService.THAccounts hAccounts);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/QueryAnalysisByGuestRpt", ReplyAction = "http://tempuri.org/IHAccounts/QueryAnalysisByGuestRptResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryAnalysisByGuestRpt(Model.HotelService.THAccounts hAccounts);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/QueryAnalysisByMemberRpt", ReplyAction = "http://tempuri.org/IHAccounts/QueryAnalysisByMemberRptResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryAnalysisByMemberRpt(Model.HotelService.THAccounts hAccounts);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/QueryAnalysisByUnitRpt", ReplyAction = "http://tempuri.org/IHAccounts/QueryAnalysisByUnitRptResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryAnalysisByUnitRpt(Model.HotelService.THAccounts hAccounts);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/QueryAnalysisByMediRpt", ReplyAction = "http://tempuri.org/IHAccounts/QueryAnalysisByMediRptResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryAnalysisByMediRpt(Model.HotelService.THAccounts hAccounts);
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/SelectCashFlowDetails", ReplyAction = "http://tempuri.org/IHAccounts/SelectCashFlowDetailsResponse")]
        Model.HotelService.CashFlowDetails[] SelectCashFlowDetails(Model.HotelService.ReportInPutPar rip);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/SelectFrontSettlementDetails", ReplyAction = "http://tempuri.org/IHAccounts/SelectFrontSettlementDetailsResponse")]
        Model.HotelService.CashFlowDetails[] SelectFrontSettlementDetails(Model.HotelService.ReportInPutPar rip);
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/QueryHAccountsPageByGuest", ReplyAction = "http://tempuri.org/IHAccounts/QueryHAccountsPageByGuestResponse")]
        Model.HotelService.PageOfArrayOfKeyValueOfanyTypeanyTypeuHEDJ7Dj QueryHAccountsPageByGuest(out Model.HotelService.HotelGuestAccounts totalsaccounts, Model.HotelService.THAccounts hAccounts, Model.HotelService.PageUtil pageUtil);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/SelectSalesStaffPerformance", ReplyAction = "http://tempuri.org/IHAccounts/SelectSalesStaffPerformanceResponse")]
        Model.HotelService.SalesStaffPerformance[] SelectSalesStaffPerformance(Model.HotelService.ReportInPutPar rip);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/SelectUnitBillSummary", ReplyAction = "http://tempuri.org/IHAccounts/SelectUnitBillSummaryResponse")]
        Model.HotelService.UnitBillSummary[] SelectUnitBillSummary(Model.HotelService.ReportInPutPar rip);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/SelectMediBillSummary", ReplyAction = "http://tempuri.org/IHAccounts/SelectMediBillSummaryResponse")]
        Model.HotelService.UnitBillSummary[] SelectMediBillSummary(Model.HotelService.ReportInPutPar rip);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/SelectUnitDetail", ReplyAction = "http://tempuri.org/IHAccounts/SelectUnitDetailResponse")]
        Model.HotelService.MemberConsumptionRankingDetails[] SelectUnitDetail(Model.HotelService.ReportInPutPar rip);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/SelectUnitConsumeSummary", ReplyAction = "http://tempuri.org/IHAccounts/SelectUnitConsumeSummaryResponse")]
        Model.HotelService.UnitConsumeSummary[] SelectUnitConsumeSummary(Model.HotelService.ReportInPutPar rip);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/SelectMediConsumeSummary", ReplyAction = "http://tempuri.org/IHAccounts/SelectMediConsumeSummaryResponse")]
        Model.HotelService.UnitConsumeSummary[] SelectMediConsumeSummary(Model.HotelService.ReportInPutPar rip);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHAccounts/SelectCommChildReport", ReplyAction = "http://tempuri.org/IHAccounts/SelectCommChildReportResponse")]
        Model.HotelService.CommChildReport[] SelectCommChildReport(Model.HotelService.ReportInPutPar rip);
    }
}
