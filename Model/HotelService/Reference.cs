namespace Model.HotelService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="HotelService.IHUnitAccountService")]
    public interface IHUnitAccountService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHUnitAccountService/SearchHUnitAccount", ReplyAction="http://tempuri.org/IHUnitAccountService/SearchHUnitAccountResponse")]
        Model.HotelService.THUnitAccount[] SearchHUnitAccount(Model.HotelService.THUnitAccount hUnitAccount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHUnitAccountService/LS_SearchHUnitAccount", ReplyAction="http://tempuri.org/IHUnitAccountService/LS_SearchHUnitAccountResponse")]
        Model.HotelService.THUnitAccount[] LS_SearchHUnitAccount(Model.HotelService.THUnitAccount hUnitAccount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHUnitAccountService/SelectUnitAccount", ReplyAction="http://tempuri.org/IHUnitAccountService/SelectUnitAccountResponse")]
        System.Collections.Generic.Dictionary<object, object>[] SelectUnitAccount(Model.HotelService.THUnitAccount hUnitAccount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHUnitAccountService/SelectUnitAccountPage", ReplyAction="http://tempuri.org/IHUnitAccountService/SelectUnitAccountPageResponse")]
        Model.HotelService.PageOfArrayOfKeyValueOfanyTypeanyTypeuHEDJ7Dj SelectUnitAccountPage(Model.HotelService.THUnitAccount hUnitAccount, PageUtil pageUtil);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHUnitAccountService/SearchHUnitAccountPage", ReplyAction="http://tempuri.org/IHUnitAccountService/SearchHUnitAccountPageResponse")]
        Model.HotelService.PageOfTHUnitAccountni5YHVCx SearchHUnitAccountPage(Model.HotelService.THUnitAccount hUnitAccount, PageUtil pageUtil);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHUnitAccountService/SearchAccountByUnitNamePage", ReplyAction="http://tempuri.org/IHUnitAccountService/SearchAccountByUnitNamePageResponse")]
        Model.HotelService.PageOfTHUnitAccountni5YHVCx SearchAccountByUnitNamePage(Model.HotelService.THUnitAccount hUnitAccount, PageUtil pageUtil);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHUnitAccountService/SearchMediAccountByMediNamePage", ReplyAction="http://tempuri.org/IHUnitAccountService/SearchMediAccountByMediNamePageResponse")]
        Model.HotelService.PageOfTHUnitAccountni5YHVCx SearchMediAccountByMediNamePage(Model.HotelService.THUnitAccount hUnitAccount, PageUtil pageUtil);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHUnitAccountService/QueryHUnitAccount", ReplyAction="http://tempuri.org/IHUnitAccountService/QueryHUnitAccountResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryHUnitAccount(System.Collections.Generic.Dictionary<object, object> hasTable);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHUnitAccountService/QueryHUnitAccountPage", ReplyAction="http://tempuri.org/IHUnitAccountService/QueryHUnitAccountPageResponse")]
        Model.HotelService.PageOfArrayOfKeyValueOfanyTypeanyTypeuHEDJ7Dj QueryHUnitAccountPage(System.Collections.Generic.Dictionary<object, object> hasTable, PageUtil pageUtil);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHUnitAccountService/GetHUnitAccountAggregated", ReplyAction="http://tempuri.org/IHUnitAccountService/GetHUnitAccountAggregatedResponse")]
        System.Collections.Generic.Dictionary<object, object> GetHUnitAccountAggregated(System.Collections.Generic.Dictionary<object, object> hashtable);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHUnitAccountService/DeleteHUnitAccount", ReplyAction="http://tempuri.org/IHUnitAccountService/DeleteHUnitAccountResponse")]
        string DeleteHUnitAccount(Model.HotelService.THUnitAccount hUnitAccount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHUnitAccountService/UpdateHUnitAccount", ReplyAction="http://tempuri.org/IHUnitAccountService/UpdateHUnitAccountResponse")]
        bool UpdateHUnitAccount(Model.HotelService.THUnitAccount hUnitAccount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHUnitAccountService/SaveHUnitAccount", ReplyAction="http://tempuri.org/IHUnitAccountService/SaveHUnitAccountResponse")]
        long SaveHUnitAccount(Model.HotelService.THUnitAccount hUnitAccount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHUnitAccountService/SaveUnitRefundHAccounts", ReplyAction="http://tempuri.org/IHUnitAccountService/SaveUnitRefundHAccountsResponse")]
        string SaveUnitRefundHAccounts(Model.HotelService.THUnitAccount hUnitAccount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHUnitAccountService/SaveUnitAccountSet", ReplyAction="http://tempuri.org/IHUnitAccountService/SaveUnitAccountSetResponse")]
        string SaveUnitAccountSet(Model.HotelService.THUnitAccount[] hAccounts, int flag);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHUnitAccountService/UpdateorAddHUnitAccount", ReplyAction="http://tempuri.org/IHUnitAccountService/UpdateorAddHUnitAccountResponse")]
        string UpdateorAddHUnitAccount(Model.HotelService.THUnitAccount hUnitAccount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHUnitAccountService/AccountsClear", ReplyAction="http://tempuri.org/IHUnitAccountService/AccountsClearResponse")]
        string AccountsClear(Model.HotelService.THUnitAccount[] pendingAccountsList, Model.HotelService.THUnitAccount[] settlementAccountsList);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHUnitAccountService/AccountsClear_Third", ReplyAction="http://tempuri.org/IHUnitAccountService/AccountsClear_ThirdResponse")]
        string AccountsClear_Third(Model.HotelService.THUnitAccount[] pendingAccountsList, Model.HotelService.THUnitAccount[] settlementAccountsList);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHUnitAccountService/SearchHAccountPage", ReplyAction="http://tempuri.org/IHUnitAccountService/SearchHAccountPageResponse")]
        Model.HotelService.PageOfArrayOfKeyValueOfanyTypeanyTypeuHEDJ7Dj SearchHAccountPage(System.Collections.Generic.Dictionary<object, object> hasTable, PageUtil pageUtil);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHUnitAccountService/SelectUnitUnSettleAccountList", ReplyAction="http://tempuri.org/IHUnitAccountService/SelectUnitUnSettleAccountListResponse")]
        Model.HotelService.UnitResultPara[] SelectUnitUnSettleAccountList(Model.HotelService.UnitInPara hashtable);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHUnitAccountService/SelectUnitSettleAccountList", ReplyAction="http://tempuri.org/IHUnitAccountService/SelectUnitSettleAccountListResponse")]
        Model.HotelService.UnitResultPara[] SelectUnitSettleAccountList(Model.HotelService.UnitInPara hashtable);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHUnitAccountService/SelectUnitGuaDetail", ReplyAction="http://tempuri.org/IHUnitAccountService/SelectUnitGuaDetailResponse")]
        Model.HotelService.UnitResultPara[] SelectUnitGuaDetail(Model.HotelService.UnitInPara hashtable);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHUnitAccountService/SelectMediGuaDetail", ReplyAction="http://tempuri.org/IHUnitAccountService/SelectMediGuaDetailResponse")]
        Model.HotelService.UnitResultPara[] SelectMediGuaDetail(Model.HotelService.UnitInPara hashtable);
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="HotelService.IHXmlUpdownService")]
    public interface IHXmlUpdownService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHXmlUpdownService/SearchHXmlUpdown", ReplyAction="http://tempuri.org/IHXmlUpdownService/SearchHXmlUpdownResponse")]
        Model.HotelService.THXmlUpdown[] SearchHXmlUpdown(Model.HotelService.THXmlUpdown hXmlUpdown);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHXmlUpdownService/SaveHXmlUpdown", ReplyAction="http://tempuri.org/IHXmlUpdownService/SaveHXmlUpdownResponse")]
        void SaveHXmlUpdown(Model.HotelService.THXmlUpdown hXmlUpdown, Model.HotelService.BussinesstypeBusinessType yt, string action, string where_id, string where_code, string where_parame, string islink);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHXmlUpdownService/UpdateHXmlUpdown", ReplyAction="http://tempuri.org/IHXmlUpdownService/UpdateHXmlUpdownResponse")]
        string UpdateHXmlUpdown(Model.HotelService.THXmlUpdown hXmlUpdown);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHXmlUpdownService/SaveYserverClicent", ReplyAction="http://tempuri.org/IHXmlUpdownService/SaveYserverClicentResponse")]
        string SaveYserverClicent(Model.HotelService.THYserverClicent obj);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHXmlUpdownService/DelteHXmlUpdown", ReplyAction="http://tempuri.org/IHXmlUpdownService/DelteHXmlUpdownResponse")]
        bool DelteHXmlUpdown(Model.HotelService.THXmlUpdown hXmlUpdown);
    }

    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="HotelService.IHotelService")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IHotelService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHotelService/SearchLinkLogo", ReplyAction="http://tempuri.org/IHotelService/SearchLinkLogoResponse")]
        byte[] SearchLinkLogo(string tabName, System.Nullable<long> ObjectId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHotelService/UpdateLinkLogo", ReplyAction="http://tempuri.org/IHotelService/UpdateLinkLogoResponse")]
        bool UpdateLinkLogo(string tabName, System.Nullable<long> ObjectId, byte[] logo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHotelService/VerifyHotelCode", ReplyAction="http://tempuri.org/IHotelService/VerifyHotelCodeResponse")]
        Model.HotelService.THUser VerifyHotelCode(string sessionId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHotelService/UpdateHotelCode", ReplyAction="http://tempuri.org/IHotelService/UpdateHotelCodeResponse")]
        void UpdateHotelCode(string code, string sessionID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHotelService/SearchHotelsWidthLinkCode", ReplyAction="http://tempuri.org/IHotelService/SearchHotelsWidthLinkCodeResponse")]
        Model.HotelService.THHotel[] SearchHotelsWidthLinkCode(string linkCode, string sessionId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHotelService/SearchHHotel", ReplyAction="http://tempuri.org/IHotelService/SearchHHotelResponse")]
        Model.HotelService.THHotel[] SearchHHotel(Model.HotelService.THHotel hHotel);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHotelService/SetServerCommandUser", ReplyAction="http://tempuri.org/IHotelService/SetServerCommandUserResponse")]
        Model.HotelService.THUser SetServerCommandUser(Model.HotelService.THUser thUser);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHotelService/QueryHHotel", ReplyAction="http://tempuri.org/IHotelService/QueryHHotelResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryHHotel(Model.HotelService.THHotel hHotel);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHotelService/SaveHHotel", ReplyAction="http://tempuri.org/IHotelService/SaveHHotelResponse")]
        bool SaveHHotel(Model.HotelService.THHotel hHotel);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHotelService/UpdateHHotel", ReplyAction="http://tempuri.org/IHotelService/UpdateHHotelResponse")]
        bool UpdateHHotel(Model.HotelService.THHotel hHotel);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHotelService/UpdateHHotel_Server", ReplyAction="http://tempuri.org/IHotelService/UpdateHHotel_ServerResponse")]
        bool UpdateHHotel_Server(Model.HotelService.THHotel hHotel);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHotelService/DeleteHHotel", ReplyAction="http://tempuri.org/IHotelService/DeleteHHotelResponse")]
        string DeleteHHotel(Model.HotelService.THHotel hHotel);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHotelService/UpdateorAddHHotel", ReplyAction="http://tempuri.org/IHotelService/UpdateorAddHHotelResponse")]
        string UpdateorAddHHotel(Model.HotelService.THHotel obj);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHotelService/SearchHHotelPage", ReplyAction="http://tempuri.org/IHotelService/SearchHHotelPageResponse")]
        Model.HotelService.THHotel[] SearchHHotelPage(Model.HotelService.THHotel hHotel, ref PageUtil pageUtil);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHotelService/SearchHHotel_qly", ReplyAction="http://tempuri.org/IHotelService/SearchHHotel_qlyResponse")]
        Model.HotelService.THHotel[] SearchHHotel_qly(Model.HotelService.THHotel hHotel);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHotelService/UpdateHHotel_qly", ReplyAction="http://tempuri.org/IHotelService/UpdateHHotel_qlyResponse")]
        bool UpdateHHotel_qly(Model.HotelService.THHotel hHotel);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHotelService/HotelRegisterCodes", ReplyAction="http://tempuri.org/IHotelService/HotelRegisterCodesResponse")]
        string HotelRegisterCodes(Model.HotelService.THHotel thhotel);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHotelService/HotelRegisterCodes_JH", ReplyAction="http://tempuri.org/IHotelService/HotelRegisterCodes_JHResponse")]
        string HotelRegisterCodes_JH(Model.HotelService.THHotel thhotel);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHotelService/UpdateHHotel_Sql", ReplyAction="http://tempuri.org/IHotelService/UpdateHHotel_SqlResponse")]
        bool UpdateHHotel_Sql(Model.HotelService.THHotel hHotel);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHotelService/SaveBlobFile", ReplyAction="http://tempuri.org/IHotelService/SaveBlobFileResponse")]
        bool SaveBlobFile(string tableName, long objectId, string attribute, byte[] stream);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHotelService/SearchBlobFile", ReplyAction="http://tempuri.org/IHotelService/SearchBlobFileResponse")]
        byte[] SearchBlobFile(string tableName, long objectId, string attribute);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHotelService/SaveOrderProperty", ReplyAction="http://tempuri.org/IHotelService/SaveOrderPropertyResponse")]
        bool SaveOrderProperty(Model.UserService.TUOrder order, string standardType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHotelService/SelectInvoicedDetailAccounts", ReplyAction="http://tempuri.org/IHotelService/SelectInvoicedDetailAccountsResponse")]
        System.Collections.Generic.Dictionary<object, object>[] SelectInvoicedDetailAccounts(Model.HotelService.THAccounts hAccounts);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHotelService/SelectInvoicedSummaryAccounts", ReplyAction="http://tempuri.org/IHotelService/SelectInvoicedSummaryAccountsResponse")]
        System.Collections.Generic.Dictionary<object, object>[] SelectInvoicedSummaryAccounts(Model.HotelService.THAccounts hAccounts);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHotelService/IsLinkHotelVesion", ReplyAction="http://tempuri.org/IHotelService/IsLinkHotelVesionResponse")]
        bool IsLinkHotelVesion();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHotelService/IsSetThirdMember", ReplyAction="http://tempuri.org/IHotelService/IsSetThirdMemberResponse")]
        bool IsSetThirdMember();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHotelService/GetMemCardByBigMember", ReplyAction="http://tempuri.org/IHotelService/GetMemCardByBigMemberResponse")]
        Model.HotelService.Member GetMemCardByBigMember(string cardcode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHotelService/ChangeMemberMoney", ReplyAction="http://tempuri.org/IHotelService/ChangeMemberMoneyResponse")]
        Model.HotelService.MemberByBlance ChangeMemberMoney(string orderno, string cardno, double money);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHotelService/ChangeMemberPoint", ReplyAction="http://tempuri.org/IHotelService/ChangeMemberPointResponse")]
        Model.HotelService.MemberByBlance ChangeMemberPoint(string orderno, string cardno, double point, Model.HotelService.BigMemberTypeByIntegalType type);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHotelService/ThirdSetsetApiPoliceType", ReplyAction="http://tempuri.org/IHotelService/ThirdSetsetApiPoliceTypeResponse")]
        string ThirdSetsetApiPoliceType(Model.HotelService.ApiPoliceType apiPoliceType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHotelService/UpdateUnitAccBookCode", ReplyAction="http://tempuri.org/IHotelService/UpdateUnitAccBookCodeResponse")]
        bool UpdateUnitAccBookCode(Model.HotelService.UnitResultPara[] acclist, string bookcode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHotelService/UpdateHUnitBookCodeToNull", ReplyAction="http://tempuri.org/IHotelService/UpdateHUnitBookCodeToNullResponse")]
        bool UpdateHUnitBookCodeToNull(Model.HotelService.UnitResultPara[] acclist, string bookcode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHotelService/UpdateHUnitAccState", ReplyAction="http://tempuri.org/IHotelService/UpdateHUnitAccStateResponse")]
        bool UpdateHUnitAccState(Model.HotelService.THAccountBook thbook);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHotelService/IsOemVesion", ReplyAction="http://tempuri.org/IHotelService/IsOemVesionResponse")]
        bool IsOemVesion();
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="HotelService.IPermissionService")]
    public interface IPermissionService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPermissionService/SearchHPermission", ReplyAction="http://tempuri.org/IPermissionService/SearchHPermissionResponse")]
        Model.HotelService.THPermission[] SearchHPermission(Model.HotelService.THPermission hPermission);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPermissionService/QueryHPermission", ReplyAction="http://tempuri.org/IPermissionService/QueryHPermissionResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryHPermission(Model.HotelService.THPermission hPermission);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPermissionService/SaveHPermission", ReplyAction="http://tempuri.org/IPermissionService/SaveHPermissionResponse")]
        bool SaveHPermission(Model.HotelService.THPermission hPermission);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPermissionService/UpdateHPermission", ReplyAction="http://tempuri.org/IPermissionService/UpdateHPermissionResponse")]
        bool UpdateHPermission(Model.HotelService.THPermission hPermission);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPermissionService/DeleteHPermission", ReplyAction="http://tempuri.org/IPermissionService/DeleteHPermissionResponse")]
        string DeleteHPermission(Model.HotelService.THPermission hPermission);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPermissionService/UpdateorAddHPermission", ReplyAction="http://tempuri.org/IPermissionService/UpdateorAddHPermissionResponse")]
        string UpdateorAddHPermission(Model.HotelService.THPermission obj);
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="HotelService.IRolePermService")]
    public interface IRolePermService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRolePermService/SearchHRolePerm", ReplyAction="http://tempuri.org/IRolePermService/SearchHRolePermResponse")]
        Model.HotelService.THRolePerm[] SearchHRolePerm(Model.HotelService.THRolePerm hRolePerm);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRolePermService/QueryHRolePerm", ReplyAction="http://tempuri.org/IRolePermService/QueryHRolePermResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryHRolePerm(Model.HotelService.THRolePerm hRolePerm);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRolePermService/SaveHRolePerm", ReplyAction="http://tempuri.org/IRolePermService/SaveHRolePermResponse")]
        bool SaveHRolePerm(Model.HotelService.THRolePerm hRolePerm);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRolePermService/UpdateHRolePerm", ReplyAction="http://tempuri.org/IRolePermService/UpdateHRolePermResponse")]
        bool UpdateHRolePerm(Model.HotelService.THRolePerm hRolePerm);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRolePermService/DeleteHRolePerm", ReplyAction="http://tempuri.org/IRolePermService/DeleteHRolePermResponse")]
        string DeleteHRolePerm(Model.HotelService.THRolePerm hRolePerm);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRolePermService/UpdateorAddHRolePerm", ReplyAction="http://tempuri.org/IRolePermService/UpdateorAddHRolePermResponse")]
        string UpdateorAddHRolePerm(Model.HotelService.THRolePerm obj);
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="HotelService.IRoleService")]
    public interface IRoleService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRoleService/SearchHRole", ReplyAction="http://tempuri.org/IRoleService/SearchHRoleResponse")]
        Model.HotelService.THRole[] SearchHRole(Model.HotelService.THRole hRole);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRoleService/QueryHRole", ReplyAction="http://tempuri.org/IRoleService/QueryHRoleResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryHRole(Model.HotelService.THRole hRole);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRoleService/SaveHRole", ReplyAction="http://tempuri.org/IRoleService/SaveHRoleResponse")]
        bool SaveHRole(Model.HotelService.THRole hRole);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRoleService/UpdateHRole", ReplyAction="http://tempuri.org/IRoleService/UpdateHRoleResponse")]
        bool UpdateHRole(Model.HotelService.THRole hRole);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRoleService/DeleteHRole", ReplyAction="http://tempuri.org/IRoleService/DeleteHRoleResponse")]
        string DeleteHRole(Model.HotelService.THRole hRole);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRoleService/UpdateorAddHRole", ReplyAction="http://tempuri.org/IRoleService/UpdateorAddHRoleResponse")]
        string UpdateorAddHRole(Model.HotelService.THRole obj);
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="HotelService.ISysConstantService")]
    public interface ISysConstantService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISysConstantService/SearchHSysConstants", ReplyAction="http://tempuri.org/ISysConstantService/SearchHSysConstantsResponse")]
        Model.HotelService.THSysConstant[] SearchHSysConstants(Model.HotelService.THSysConstant hSys);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISysConstantService/SearchHSysConstantsNew", ReplyAction="http://tempuri.org/ISysConstantService/SearchHSysConstantsNewResponse")]
        Model.HotelService.THSysConstant[] SearchHSysConstantsNew(Model.HotelService.THSysConstant hSys);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISysConstantService/LS_SearchHSysConstants", ReplyAction="http://tempuri.org/ISysConstantService/LS_SearchHSysConstantsResponse")]
        Model.HotelService.THSysConstant[] LS_SearchHSysConstants(Model.HotelService.THSysConstant hSys);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISysConstantService/UpdateHSysConstant", ReplyAction="http://tempuri.org/ISysConstantService/UpdateHSysConstantResponse")]
        bool UpdateHSysConstant(Model.HotelService.THSysConstant hSys);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/ISysConstantService/BatchUpdateHSysConstant", ReplyAction = "http://tempuri.org/ISysConstantService/BatchUpdateHSysConstantResponse")]
        bool BatchUpdateHSysConstant(Model.HotelService.THSysConstant[] hSys);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/ISysConstantService/HousekeepingSet", ReplyAction = "http://tempuri.org/ISysConstantService/HousekeepingSetResponse")]
        bool HousekeepingSet();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISysConstantService/SearchHouseSet", ReplyAction="http://tempuri.org/ISysConstantService/SearchHouseSetResponse")]
        bool SearchHouseSet();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISysConstantService/HouseTx", ReplyAction="http://tempuri.org/ISysConstantService/HouseTxResponse")]
        bool HouseTx();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISysConstantService/WhouseZero", ReplyAction="http://tempuri.org/ISysConstantService/WhouseZeroResponse")]
        bool WhouseZero();
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="HotelService.ISysHzService")]
    public interface ISysHzService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISysHzService/SearchHSysHz", ReplyAction="http://tempuri.org/ISysHzService/SearchHSysHzResponse")]
        Model.HotelService.THSysHz[] SearchHSysHz(Model.HotelService.THSysHz hSys);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISysHzService/UpdateHSysHz", ReplyAction="http://tempuri.org/ISysHzService/UpdateHSysHzResponse")]
        bool UpdateHSysHz(Model.HotelService.THSysHz hSys);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISysHzService/SearchAllTableName", ReplyAction="http://tempuri.org/ISysHzService/SearchAllTableNameResponse")]
        System.Collections.Generic.Dictionary<object, object>[] SearchAllTableName(Model.HotelService.THSysHz hsys);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISysHzService/InitGetTable", ReplyAction="http://tempuri.org/ISysHzService/InitGetTableResponse")]
        bool InitGetTable(string hSysHz, string Businesstype);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISysHzService/BackUp", ReplyAction="http://tempuri.org/ISysHzService/BackUpResponse")]
        bool BackUp();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISysHzService/BackUps", ReplyAction="http://tempuri.org/ISysHzService/BackUpsResponse")]
        bool BackUps(Model.HotelService.BackUpdata baks);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/ISysHzService/OutBackUps", ReplyAction = "http://tempuri.org/ISysHzService/OutBackUpsResponse")]
        bool OutBackUps(Model.HotelService.BackUpdata baks);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISysHzService/SearchCloumnByHotelCode", ReplyAction="http://tempuri.org/ISysHzService/SearchCloumnByHotelCodeResponse")]
        System.Collections.Generic.Dictionary<object, object>[] SearchCloumnByHotelCode(string tablename);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISysHzService/InitGetTables", ReplyAction="http://tempuri.org/ISysHzService/InitGetTablesResponse")]
        bool InitGetTables(Model.HotelService.THSysHz name, string busininetype);
    }
}
