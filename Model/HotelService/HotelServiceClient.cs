namespace Model.HotelService {
    using System;
    using System.Collections.Generic;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="HotelService.IHCheckinAnalysisByGuestService")]
    public interface IHCheckinAnalysisByGuestService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHCheckinAnalysisByGuestService/SearchHCheckinAnalysisByGuest", ReplyAction="http://tempuri.org/IHCheckinAnalysisByGuestService/SearchHCheckinAnalysisByGuestRespon" +
            "se")]
        Model.HotelService.THCheckinAnalysisByGuest[] SearchHCheckinAnalysisByGuest(Model.HotelService.THCheckinAnalysisByGuest analysis);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHCheckinAnalysisByGuestService/DeleteHCheckinAnalysisByGuest", ReplyAction="http://tempuri.org/IHCheckinAnalysisByGuestService/DeleteHCheckinAnalysisByGuestResponse" +
            "")]
        string DeleteHCheckinAnalysisByGuest(Model.HotelService.THCheckinAnalysisByGuest analysis);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHCheckinAnalysisByGuestService/DeleteHCheckinAnalysisByBusinessDate" +
            "", ReplyAction="http://tempuri.org/IHCheckinAnalysisByGuestService/DeleteHCheckinAnalysisByBusinessDateRespo" +
            "nse")]
        string DeleteHCheckinAnalysisByBusinessDate(Model.HotelService.THCheckinAnalysisByGuest analysis);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHCheckinAnalysisByGuestService/UpdateHCheckinAnalysisByGuest", ReplyAction="http://tempuri.org/IHCheckinAnalysisByGuestService/UpdateHCheckinAnalysisByGuestResponse" +
            "")]
        string UpdateHCheckinAnalysisByGuest(Model.HotelService.THCheckinAnalysisByGuest analysis);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHCheckinAnalysisByGuestService/SaveHCheckinAnalysisByGuest", ReplyAction="http://tempuri.org/IHCheckinAnalysisByGuestService/SaveHCheckinAnalysisByGuestRespons" +
            "e")]
        string SaveHCheckinAnalysisByGuest(Model.HotelService.THCheckinAnalysisByGuest analysis);
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="HotelService.IHCheckinAnalysisByRoomtypeService")]
    public interface IHCheckinAnalysisByRoomtypeService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHCheckinAnalysisByRoomtypeService/SearchHCheckinAnalysisByRoomtyp" +
            "e", ReplyAction="http://tempuri.org/IHCheckinAnalysisByRoomtypeService/SearchHCheckinAnalysisByRoomtypeRes" +
            "ponse")]
        Model.HotelService.THCheckinAnalysisByRoomtype[] SearchHCheckinAnalysisByRoomtype(Model.HotelService.THCheckinAnalysisByRoomtype analysis);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHCheckinAnalysisByRoomtypeService/DeleteHCheckinAnalysisByRoomtyp" +
            "e", ReplyAction="http://tempuri.org/IHCheckinAnalysisByRoomtypeService/DeleteHCheckinAnalysisByRoomtypeRes" +
            "ponse")]
        string DeleteHCheckinAnalysisByRoomtype(Model.HotelService.THCheckinAnalysisByRoomtype analysis);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHCheckinAnalysisByRoomtypeService/DeleteHCheckinAnalysisByRoomtyp" +
            "eByBusinessDate", ReplyAction="http://tempuri.org/IHCheckinAnalysisByRoomtypeService/DeleteHCheckinAnalysisByRoomtypeByB" +
            "usinessDateResponse")]
        string DeleteHCheckinAnalysisByRoomtypeByBusinessDate(Model.HotelService.THCheckinAnalysisByRoomtype analysis);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHCheckinAnalysisByRoomtypeService/UpdateHCheckinAnalysisByRoomtyp" +
            "e", ReplyAction="http://tempuri.org/IHCheckinAnalysisByRoomtypeService/UpdateHCheckinAnalysisByRoomtypeRes" +
            "ponse")]
        string UpdateHCheckinAnalysisByRoomtype(Model.HotelService.THCheckinAnalysisByRoomtype analysis);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHCheckinAnalysisByRoomtypeService/SaveHCheckinAnalysisByRoomtype" +
            "", ReplyAction="http://tempuri.org/IHCheckinAnalysisByRoomtypeService/SaveHCheckinAnalysisByRoomtypeRespons" +
            "e")]
        string SaveHCheckinAnalysisByRoomtype(Model.HotelService.THCheckinAnalysisByRoomtype analysis);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="HotelService.IHCheckinAnalysisbyStandandServive")]
    public interface IHCheckinAnalysisbyStandandServive {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHCheckinAnalysisbyStandandServive/SearchHCheckinAnalysisByStandan" +
            "d", ReplyAction="http://tempuri.org/IHCheckinAnalysisbyStandandServive/SearchHCheckinAnalysisByStandandRes" +
            "ponse")]
        Model.HotelService.THCheckinAnalysisByStandand[] SearchHCheckinAnalysisByStandand(Model.HotelService.THCheckinAnalysisByStandand analysis);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHCheckinAnalysisbyStandandServive/DeleteHCheckinAnalysisByStanda" +
            "nd", ReplyAction="http://tempuri.org/IHCheckinAnalysisbyStandandServive/DeleteHCheckinAnalysisByStandandResp" +
            "onse")]
        string DeleteHCheckinAnalysisByStandand(Model.HotelService.THCheckinAnalysisByStandand analysis);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHCheckinAnalysisbyStandandServive/DeleteHCheckinAnalysisByBusine" +
            "ssDateStandand", ReplyAction="http://tempuri.org/IHCheckinAnalysisbyStandandServive/DeleteHCheckinAnalysisByBusiness" +
            "DateStandandResponse")]
        string DeleteHCheckinAnalysisByBusinessDateStandand(Model.HotelService.THCheckinAnalysisByStandand analysis);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHCheckinAnalysisbyStandandServive/UpdateHCheckinAnalysisByStanda" +
            "nd", ReplyAction="http://tempuri.org/IHCheckinAnalysisbyStandandServive/UpdateHCheckinAnalysisByStandandRes" +
            "ponse")]
        string UpdateHCheckinAnalysisByStandand(Model.HotelService.THCheckinAnalysisByStandand analysis);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHCheckinAnalysisbyStandandServive/SaveHCheckinAnalysisByStandand" +
            "", ReplyAction="http://tempuri.org/IHCheckinAnalysisbyStandandServive/SaveHCheckinAnalysisByStandandRespons" +
            "e")]
        string SaveHCheckinAnalysisByStandand(Model.HotelService.THCheckinAnalysisByStandand analysis);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="HotelService.IHEventMainService")]
    public interface IHEventMainService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHEventMainService/SearchTHEventMain", ReplyAction="http://tempuri.org/IHEventMainService/SearchTHEventMainResponse")]
        Model.HotelService.THEventMain[] SearchTHEventMain(Model.HotelService.THEventMain THEventMain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHEventMainService/DeleteTHEventMain", ReplyAction="http://tempuri.org/IHEventMainService/DeleteTHEventMainResponse")]
        bool DeleteTHEventMain(Model.HotelService.THEventMain THEventMain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHEventMainService/UpdateTHEventMain", ReplyAction="http://tempuri.org/IHEventMainService/UpdateTHEventMainResponse")]
        bool UpdateTHEventMain(Model.HotelService.THEventMain THEventMain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHEventMainService/SaveTHEventMain", ReplyAction="http://tempuri.org/IHEventMainService/SaveTHEventMainResponse")]
        bool SaveTHEventMain(Model.HotelService.THEventMain THEventMain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHEventMainService/SearchTHEventMainByEventPoint", ReplyAction="http://tempuri.org/IHEventMainService/SearchTHEventMainByEventPointResponse")]
        Model.HotelService.THEventMain[] SearchTHEventMainByEventPoint(Model.HotelService.THEventMain THEventMain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHEventMainService/SelectTHEventMainByEventRoom", ReplyAction="http://tempuri.org/IHEventMainService/SelectTHEventMainByEventRoomResponse")]
        Model.HotelService.THEventMain[] SelectTHEventMainByEventRoom(Model.HotelService.THEventMain THEventMain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHEventMainService/QueryTHEventExchInfo", ReplyAction="http://tempuri.org/IHEventMainService/QueryTHEventExchInfoResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryTHEventExchInfo(System.Collections.Generic.Dictionary<object, object> hashtable);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHEventMainService/QueryTHEventRoomInfo", ReplyAction="http://tempuri.org/IHEventMainService/QueryTHEventRoomInfoResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryTHEventRoomInfo(System.Collections.Generic.Dictionary<object, object> hashtable);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHEventMainService/SaveTHEventMainByEventPoint", ReplyAction="http://tempuri.org/IHEventMainService/SaveTHEventMainByEventPointResponse")]
        bool SaveTHEventMainByEventPoint(Model.HotelService.THEventMain THEventMain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHEventMainService/SearchTHEventMainpPage", ReplyAction="http://tempuri.org/IHEventMainService/SearchTHEventMainpPageResponse")]
        Model.HotelService.THEventMain[] SearchTHEventMainpPage(Model.HotelService.THEventMain THEventMain, ref Model.HotelService.PageUtil pageUtil);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHEventMainService/SearchTHEventMainByRoomPricePage", ReplyAction="http://tempuri.org/IHEventMainService/SearchTHEventMainByRoomPricePageRespo" +
            "nse")]
        Model.HotelService.THEventMain[] SearchTHEventMainByRoomPricePage(Model.HotelService.THEventMain THEventMain, ref Model.HotelService.PageUtil pageUtil);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHEventMainService/SearchTHEventMainList", ReplyAction="http://tempuri.org/IHEventMainService/SearchTHEventMainListResponse")]
        Model.HotelService.THEventMain[] SearchTHEventMainList(Model.HotelService.THEventMainByRoomType thEventByRoomType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHEventMainService/SaveTHEventMainByRoomPrice", ReplyAction="http://tempuri.org/IHEventMainService/SaveTHEventMainByRoomPriceResponse" +
            "")]
        bool SaveTHEventMainByRoomPrice(Model.HotelService.THEventMain THEventMain);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="HotelService.IHEventPointExchRoomLogService")]
    public interface IHEventPointExchRoomLogService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHEventPointExchRoomLogService/SaveTHEventPointExchRoomLog", ReplyAction="http://tempuri.org/IHEventPointExchRoomLogService/SaveTHEventPointExchRoomLogResponse")]
        bool SaveTHEventPointExchRoomLog(Model.HotelService.THEventPointExchRoomLog THEventPointExchRoomLog);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHEventPointExchRoomLogService/SearchTHEventPointExchRoomLog", ReplyAction="http://tempuri.org/IHEventPointExchRoomLogService/SearchTHEventPointExchRoomLogResponse")]
        Model.HotelService.PageOfTHEventPointExchRoomLogj_SlibyVg SearchTHEventPointExchRoomLog(Model.HotelService.THEventPointExchRoomLog THEventPointExchRoomLog, Model.HotelService.PageUtil pageUtil);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="HotelService.IHInvoiceRecordsService")]
    public interface IHInvoiceRecordsService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHInvoiceRecordsService/SaveHInvoiceRecords", ReplyAction="http://tempuri.org/IHInvoiceRecordsService/SaveHInvoiceRecordsResponse")]
        bool SaveHInvoiceRecords(Model.HotelService.THInvoiceRecords hInvoiceRecords);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHInvoiceRecordsService/SearchHInvoiceRecords", ReplyAction="http://tempuri.org/IHInvoiceRecordsService/SearchHInvoiceRecordsResponse")]
        Model.HotelService.PageOfTHInvoiceRecordsni5YHVCx SearchHInvoiceRecords(Model.HotelService.THInvoiceRecords thInvoiceRecords, Model.HotelService.PageUtil pageUtil);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHInvoiceRecordsService/DeleteHInvoiceRecords", ReplyAction="http://tempuri.org/IHInvoiceRecordsService/DeleteHInvoiceRecordsResponse")]
        bool DeleteHInvoiceRecords(Model.HotelService.THInvoiceRecords hInvoiceRecords);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHInvoiceRecordsService/GetHInvoiecAggregated", ReplyAction="http://tempuri.org/IHInvoiceRecordsService/GetHInvoiecAggregatedResponse")]
        System.Collections.Generic.Dictionary<object, object> GetHInvoiecAggregated(Model.HotelService.THInvoiceRecords thInvoiceRecords);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="HotelService.IHLinkService")]
    public interface IHLinkService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHLinkService/SearchHLink", ReplyAction="http://tempuri.org/IHLinkService/SearchHLinkResponse")]
        Model.HotelService.THLink[] SearchHLink(Model.HotelService.THLink hLink);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHLinkService/QueryHLink", ReplyAction="http://tempuri.org/IHLinkService/QueryHLinkResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryHLink(Model.HotelService.THLink hLink);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHLinkService/SaveHLink", ReplyAction="http://tempuri.org/IHLinkService/SaveHLinkResponse")]
        bool SaveHLink(Model.HotelService.THLink hLink);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHLinkService/UpdateHLink", ReplyAction="http://tempuri.org/IHLinkService/UpdateHLinkResponse")]
        bool UpdateHLink(Model.HotelService.THLink hLink);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHLinkService/DeleteHLink", ReplyAction="http://tempuri.org/IHLinkService/DeleteHLinkResponse")]
        string DeleteHLink(Model.HotelService.THLink hLink);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHLinkService/GetHotelOperationData", ReplyAction="http://tempuri.org/IHLinkService/GetHotelOperationDataResponse")]
        Model.HotelService.THOperation[] GetHotelOperationData();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHLinkService/UpdateorAddHLink", ReplyAction="http://tempuri.org/IHLinkService/UpdateorAddHLinkResponse")]
        string UpdateorAddHLink(Model.HotelService.THLink obj);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHLinkService/SearchHLink_server", ReplyAction="http://tempuri.org/IHLinkService/SearchHLink_serverResponse")]
        Model.HotelService.THLink[] SearchHLink_server(Model.HotelService.THLink hLink);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHLinkService/UpdateHLink_server", ReplyAction="http://tempuri.org/IHLinkService/UpdateHLink_serverResponse")]
        bool UpdateHLink_server(Model.HotelService.THLink hLink);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHLinkService/UpdateHlink_servers", ReplyAction="http://tempuri.org/IHLinkService/UpdateHlink_serversResponse")]
        bool UpdateHlink_servers(Model.HotelService.THLink hLink);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="HotelService.IHMessageService")]
    public interface IHMessageService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHMessageService/SearchHMessage", ReplyAction="http://tempuri.org/IHMessageService/SearchHMessageResponse")]
        Model.HotelService.THMessage[] SearchHMessage(Model.HotelService.THMessage hMessage);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHMessageService/DeleteHMessage", ReplyAction="http://tempuri.org/IHMessageService/DeleteHMessageResponse")]
        bool DeleteHMessage(Model.HotelService.THMessage hMessage);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHMessageService/UpdateHMessage", ReplyAction="http://tempuri.org/IHMessageService/UpdateHMessageResponse")]
        bool UpdateHMessage(Model.HotelService.THMessage hMessage);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHMessageService/SaveHMessage", ReplyAction="http://tempuri.org/IHMessageService/SaveHMessageResponse")]
        bool SaveHMessage(Model.HotelService.THMessage hMessage);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="HotelService.IHModuleConstService")]
    public interface IHModuleConstService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHModuleConstService/SearchHModuleConst", ReplyAction="http://tempuri.org/IHModuleConstService/SearchHModuleConstResponse")]
        Model.HotelService.THModuleConst[] SearchHModuleConst(Model.HotelService.THModuleConst hModuleConst);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHModuleConstService/QueryHModuleConst", ReplyAction="http://tempuri.org/IHModuleConstService/QueryHModuleConstResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryHModuleConst(Model.HotelService.THModuleConst hModuleConst);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="HotelService.IHPrintHistoryService")]
    public interface IHPrintHistoryService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPrintHistoryService/SearchHPrintHistory", ReplyAction="http://tempuri.org/IHPrintHistoryService/SearchHPrintHistoryResponse")]
        Model.HotelService.THPrintHistory[] SearchHPrintHistory(Model.HotelService.THPrintHistory hPrintHistory);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPrintHistoryService/QueryHPrintHistory", ReplyAction="http://tempuri.org/IHPrintHistoryService/QueryHPrintHistoryResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryHPrintHistory(Model.HotelService.THPrintHistory hPrintHistory);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPrintHistoryService/SaveHPrintHistory", ReplyAction="http://tempuri.org/IHPrintHistoryService/SaveHPrintHistoryResponse")]
        bool SaveHPrintHistory(Model.HotelService.THPrintHistory hPrintHistory);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPrintHistoryService/UpdateHPrintHistory", ReplyAction="http://tempuri.org/IHPrintHistoryService/UpdateHPrintHistoryResponse")]
        bool UpdateHPrintHistory(Model.HotelService.THPrintHistory hPrintHistory);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPrintHistoryService/DeleteHPrintHistory", ReplyAction="http://tempuri.org/IHPrintHistoryService/DeleteHPrintHistoryResponse")]
        string DeleteHPrintHistory(Model.HotelService.THPrintHistory hPrintHistory);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPrintHistoryService/SaveBillPrintInfo", ReplyAction="http://tempuri.org/IHPrintHistoryService/SaveBillPrintInfoResponse")]
        bool SaveBillPrintInfo(Model.HotelService.THPrintHistory hPrintHistory, Model.HotelService.THBillRelated[] hBillRelatedList);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="HotelService.IHSettlementService")]
    public interface IHSettlementService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHSettlementService/SearchHSettlement", ReplyAction="http://tempuri.org/IHSettlementService/SearchHSettlementResponse")]
        Model.HotelService.THSettlement[] SearchHSettlement(Model.HotelService.THSettlement hSettlement);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHSettlementService/QueryHSettlement", ReplyAction="http://tempuri.org/IHSettlementService/QueryHSettlementResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryHSettlement(Model.HotelService.THSettlement hSettlement);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHSettlementService/UpdateorAddHSettlement", ReplyAction="http://tempuri.org/IHSettlementService/UpdateorAddHSettlementResponse")]
        string UpdateorAddHSettlement(Model.HotelService.THSettlement hSettlement);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHSettlementService/DeleteHSettlement", ReplyAction="http://tempuri.org/IHSettlementService/DeleteHSettlementResponse")]
        string DeleteHSettlement(Model.HotelService.THSettlement hSettlement);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="HotelService.IHShiftService")]
    public interface IHShiftService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHShiftService/SearchHShift", ReplyAction="http://tempuri.org/IHShiftService/SearchHShiftResponse")]
        Model.HotelService.PageOfTHShiftni5YHVCx SearchHShift(Model.HotelService.THShift hShift, Model.HotelService.PageUtil pageUtil);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHShiftService/SelectHShiftByTime", ReplyAction="http://tempuri.org/IHShiftService/SelectHShiftByTimeResponse")]
        Model.HotelService.THShift[] SelectHShiftByTime(Model.HotelService.THShift hShift);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHShiftService/SaveHShiftReport", ReplyAction="http://tempuri.org/IHShiftService/SaveHShiftReportResponse")]
        string SaveHShiftReport(Model.HotelService.THAccounts hAccount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHShiftService/UpdateHShift", ReplyAction="http://tempuri.org/IHShiftService/UpdateHShiftResponse")]
        string UpdateHShift(Model.HotelService.THShift hShift);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHShiftService/DeleteHShift", ReplyAction="http://tempuri.org/IHShiftService/DeleteHShiftResponse")]
        string DeleteHShift(Model.HotelService.THShift hShift);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHShiftService/UpdateorAddHShift", ReplyAction="http://tempuri.org/IHShiftService/UpdateorAddHShiftResponse")]
        string UpdateorAddHShift(Model.HotelService.THShift hShift);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHShiftService/QueryHShift", ReplyAction="http://tempuri.org/IHShiftService/QueryHShiftResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryHShift(Model.HotelService.THShift hShift);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHShiftService/QueryHShiftSummary", ReplyAction="http://tempuri.org/IHShiftService/QueryHShiftSummaryResponse")]
        System.Collections.Generic.Dictionary<object, object> QueryHShiftSummary(Model.HotelService.THAccounts hAccount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHShiftService/SaveAgainShiftReports", ReplyAction="http://tempuri.org/IHShiftService/SaveAgainShiftReportsResponse")]
        string SaveAgainShiftReports(Model.HotelService.THAccounts hAccount, System.DateTime starttime, System.DateTime endtime, short whether, string nextno);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHShiftService/SearchHShiftReport", ReplyAction="http://tempuri.org/IHShiftService/SearchHShiftReportResponse")]
        Model.HotelService.THShift SearchHShiftReport(Model.HotelService.THAccounts hAccount);
    }
}
