namespace Model.UserService
{
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContract(ConfigurationName = "UserService.IUProtocolPriceService")]
    public interface IUProtocolPriceService
    {
        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUProtocolPriceService/SearchUProtocolPrice", ReplyAction = "http://tempuri.org/IUProtocolPriceService/SearchUProtocolPriceResponse")]
        TUProtocolPrice[] SearchUProtocolPrice(TUProtocolPrice uProtocolPrice);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUProtocolPriceService/QueryUProtocolPrice", ReplyAction = "http://tempuri.org/IUProtocolPriceService/QueryUProtocolPriceResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryUProtocolPrice(TUProtocolPrice uProtocolPrice);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUProtocolPriceService/DeleteUProtocolPrice", ReplyAction = "http://tempuri.org/IUProtocolPriceService/DeleteUProtocolPriceResponse")]
        string DeleteUProtocolPrice(TUProtocolPrice uProtocolPrice);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUProtocolPriceService/UpdateUProtocolPrice", ReplyAction = "http://tempuri.org/IUProtocolPriceService/UpdateUProtocolPriceResponse")]
        bool UpdateUProtocolPrice(TUProtocolPrice uProtocolPrice);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUProtocolPriceService/SaveUProtocolPrice", ReplyAction = "http://tempuri.org/IUProtocolPriceService/SaveUProtocolPriceResponse")]
        bool SaveUProtocolPrice(TUProtocolPrice uProtocolPrice);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUProtocolPriceService/UpdateorAddUProtocolPrice", ReplyAction = "http://tempuri.org/IUProtocolPriceService/UpdateorAddUProtocolPriceResponse")]
        string UpdateorAddUProtocolPrice(TUProtocolPrice obj);
    }

    [System.ServiceModel.ServiceContract(ConfigurationName = "UserService.IUReserveRoomService")]
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public interface IUReserveRoomService
    {
        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUReserveRoomService/SelectDestineRoom", ReplyAction = "http://tempuri.org/IUReserveRoomService/SelectDestineRoomResponse")]
        System.Collections.Generic.Dictionary<object, object>[] SelectDestineRoom(TUReserve uReserve);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUReserveRoomService/SelectDestineRoomInfo", ReplyAction = "http://tempuri.org/IUReserveRoomService/SelectDestineRoomInfoResponse")]
        PageOfArrayOfKeyValueOfanyTypeanyTypeuHEDJ7Dj SelectDestineRoomInfo(System.Collections.Generic.Dictionary<object, object> hasTable, PageUtil pageUtil);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUReserveRoomService/SearchUReserveRoom", ReplyAction = "http://tempuri.org/IUReserveRoomService/SearchUReserveRoomResponse")]
        System.Collections.Generic.Dictionary<object, object>[] SearchUReserveRoom(TUReserveRoom uReserveRoom);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUReserveRoomService/QueryUReserveRoom", ReplyAction = "http://tempuri.org/IUReserveRoomService/QueryUReserveRoomResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryUReserveRoom(TUReserveRoom uReserveRoom);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUReserveRoomService/SaveUReserveRoom", ReplyAction = "http://tempuri.org/IUReserveRoomService/SaveUReserveRoomResponse")]
        string SaveUReserveRoom(TUReserveRoom uReserveRoom);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUReserveRoomService/UpdateUReserveRoom", ReplyAction = "http://tempuri.org/IUReserveRoomService/UpdateUReserveRoomResponse")]
        string UpdateUReserveRoom(TUReserveRoom uReserveRoom);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUReserveRoomService/DeleteUReserveRoom", ReplyAction = "http://tempuri.org/IUReserveRoomService/DeleteUReserveRoomResponse")]
        string DeleteUReserveRoom(TUReserveRoom uReserveRoom);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUReserveRoomService/UpdateorAddUReserveRoom", ReplyAction = "http://tempuri.org/IUReserveRoomService/UpdateorAddUReserveRoomResponse")]
        string UpdateorAddUReserveRoom(TUReserveRoom obj);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUReserveRoomService/SelectFwardRoomTypeStates", ReplyAction = "http://tempuri.org/IUReserveRoomService/SelectFwardRoomTypeStatesResponse")]
        FWardRoomState[] SelectFwardRoomTypeStates(System.DateTime _checkintime);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUReserveRoomService/SelectDestineRoomState", ReplyAction = "http://tempuri.org/IUReserveRoomService/SelectDestineRoomStateResponse")]
        DestineRoomState[] SelectDestineRoomState(System.DateTime starttime, System.DateTime endtime, string orderno, string hotelcode);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUReserveRoomService/SelectFwardRoomStates", ReplyAction = "http://tempuri.org/IUReserveRoomService/SelectFwardRoomStatesResponse")]
        FWardRoomState[] SelectFwardRoomStates(System.DateTime _checkintime, TRRoomType _rtype);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUReserveRoomService/SelectFwardRoomStateByRoomCode", ReplyAction = "http://tempuri.org/IUReserveRoomService/SelectFwardRoomStateByRoomCodeResponse")]
        FWardRoomState[] SelectFwardRoomStateByRoomCode(System.DateTime _checkintime, TRRoom _room);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUReserveRoomService/GetForwardRoomStateData", ReplyAction = "http://tempuri.org/IUReserveRoomService/GetForwardRoomStateDataResponse")]
        FWardRoomState[] GetForwardRoomStateData(System.DateTime beginDate, TRRoomType roomType);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUReserveRoomService/GetLinkForwardRoomStateData", ReplyAction = "http://tempuri.org/IUReserveRoomService/GetLinkForwardRoomStateDataResponse")]
        FWardRoomState[] GetLinkForwardRoomStateData(System.DateTime beginDate, TRRoomType roomType, string hotelcode);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUReserveRoomService/GetRerserveRoomInfo", ReplyAction = "http://tempuri.org/IUReserveRoomService/GetRerserveRoomInfoResponse")]
        SelectReserveRoom GetRerserveRoomInfo(TUReserve rerserve);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUReserveRoomService/GetForwardRoomStateData_ww", ReplyAction = "http://tempuri.org/IUReserveRoomService/GetForwardRoomStateData_wwResponse")]
        forwardRoomState[] GetForwardRoomStateData_ww(System.DateTime beginDate, System.DateTime endDate, TRRoomType roomType, TUMemberType membertype);
    }

    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContract(ConfigurationName = "UserService.IUReserveService")]
    public interface IUReserveService
    {
        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUReserveService/SearchUReserve", ReplyAction = "http://tempuri.org/IUReserveService/SearchUReserveResponse")]
        TUReserve[] SearchUReserve(TUReserve uReserve);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUReserveService/SearchUReservePage", ReplyAction = "http://tempuri.org/IUReserveService/SearchUReservePageResponse")]
        PageOfTUReserven3ZdZiqW SearchUReservePage(TUReserve uReserve, PageUtil pageUtil);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUReserveService/QueryUReserve", ReplyAction = "http://tempuri.org/IUReserveService/QueryUReserveResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryUReserve(TUReserve uReserve);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUReserveService/SelectDestineRoomAmount", ReplyAction = "http://tempuri.org/IUReserveService/SelectDestineRoomAmountResponse")]
        System.Collections.Generic.Dictionary<object, object>[] SelectDestineRoomAmount(TUReserve uReserve);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUReserveService/QueryUReservePage", ReplyAction = "http://tempuri.org/IUReserveService/QueryUReservePageResponse")]
        PageOfArrayOfKeyValueOfanyTypeanyTypeuHEDJ7Dj QueryUReservePage(out System.Collections.Generic.Dictionary<object, object>[] u_roomlist, TUReserve uReserve, PageUtil pageUtil);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUReserveService/QueryUReserveAndRoom", ReplyAction = "http://tempuri.org/IUReserveService/QueryUReserveAndRoomResponse")]
        PageOfArrayOfKeyValueOfanyTypeanyTypeuHEDJ7Dj QueryUReserveAndRoom(TUReserve uReserve, PageUtil pageUtil, string roomState);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUReserveService/SaveUReserve", ReplyAction = "http://tempuri.org/IUReserveService/SaveUReserveResponse")]
        string SaveUReserve(TUReserve uReserve);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUReserveService/UpdateUReserve", ReplyAction = "http://tempuri.org/IUReserveService/UpdateUReserveResponse")]
        string UpdateUReserve(TUReserve uReserve);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUReserveService/DeleteUReserve", ReplyAction = "http://tempuri.org/IUReserveService/DeleteUReserveResponse")]
        string DeleteUReserve(TUReserve uReserve);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUReserveService/UpdateorAddUReserve", ReplyAction = "http://tempuri.org/IUReserveService/UpdateorAddUReserveResponse")]
        string UpdateorAddUReserve(TUReserve obj);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUReserveService/UpdateorAddUReserve_new", ReplyAction = "http://tempuri.org/IUReserveService/UpdateorAddUReserve_newResponse")]
        string UpdateorAddUReserve_new(TUReserve obj, TUReserveRoom[] uReserveRoomAddorUpdate, TUReserveRoom[] uReserveRoomDelete);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUReserveService/UpdateorAddUReserve_wd", ReplyAction = "http://tempuri.org/IUReserveService/UpdateorAddUReserve_wdResponse")]
        string UpdateorAddUReserve_wd(TUReserve obj);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUReserveService/ConfirmUReserve", ReplyAction = "http://tempuri.org/IUReserveService/ConfirmUReserveResponse")]
        string ConfirmUReserve(TUReserve uReserve);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUReserveService/RefuseUReserve", ReplyAction = "http://tempuri.org/IUReserveService/RefuseUReserveResponse")]
        string RefuseUReserve(TUReserve uReserve, string reasonType, string reason);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUReserveService/QueryUReservePage_ww", ReplyAction = "http://tempuri.org/IUReserveService/QueryUReservePage_wwResponse")]
        PageOfArrayOfKeyValueOfanyTypeanyTypeuHEDJ7Dj QueryUReservePage_ww(out System.Collections.Generic.Dictionary<object, object>[] u_roomlist, TUReserve uReserve, PageUtil pageUtil);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUReserveService/UpdateCancelReserve", ReplyAction = "http://tempuri.org/IUReserveService/UpdateCancelReserveResponse")]
        string UpdateCancelReserve(string orderno, string type);
    }

    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContract(ConfigurationName = "UserService.IURoomPriceService")]
    public interface IURoomPriceService
    {
        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IURoomPriceService/DeleteURoomPrice", ReplyAction = "http://tempuri.org/IURoomPriceService/DeleteURoomPriceResponse")]
        string DeleteURoomPrice(TURoomPrice uRoomPrice);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IURoomPriceService/UpdateorAddURoomPrice", ReplyAction = "http://tempuri.org/IURoomPriceService/UpdateorAddURoomPriceResponse")]
        string UpdateorAddURoomPrice(TURoomPrice[] uRoomPrice);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IURoomPriceService/QueryURoomPrice", ReplyAction = "http://tempuri.org/IURoomPriceService/QueryURoomPriceResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryURoomPrice(TURoomPrice uRoomPrice);
    }

    [System.ServiceModel.ServiceContract(ConfigurationName = "UserService.IUTeamService")]
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public interface IUTeamService
    {
        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUTeamService/SearchUTeam", ReplyAction = "http://tempuri.org/IUTeamService/SearchUTeamResponse")]
        TUTeam[] SearchUTeam(TUTeam team);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUTeamService/LS_SearchUTeam", ReplyAction = "http://tempuri.org/IUTeamService/LS_SearchUTeamResponse")]
        TUTeam[] LS_SearchUTeam(TUTeam team);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUTeamService/SearchUTeamPage", ReplyAction = "http://tempuri.org/IUTeamService/SearchUTeamPageResponse")]
        PageOfTUTeamn3ZdZiqW SearchUTeamPage(TUTeam team, PageUtil pageUtil);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUTeamService/DeleteUTeam", ReplyAction = "http://tempuri.org/IUTeamService/DeleteUTeamResponse")]
        string DeleteUTeam(TUTeam team);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUTeamService/UpdateUTeam", ReplyAction = "http://tempuri.org/IUTeamService/UpdateUTeamResponse")]
        string UpdateUTeam(TUTeam team);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUTeamService/SaveUTeam", ReplyAction = "http://tempuri.org/IUTeamService/SaveUTeamResponse")]
        string SaveUTeam(TUTeam team);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUTeamService/ChangeMalePay", ReplyAction = "http://tempuri.org/IUTeamService/ChangeMalePayResponse")]
        string ChangeMalePay(TUTeam team);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUTeamService/JoinTeam", ReplyAction = "http://tempuri.org/IUTeamService/JoinTeamResponse")]
        string JoinTeam(TUTeam team, string[] orderNoList);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUTeamService/OutTeam", ReplyAction = "http://tempuri.org/IUTeamService/OutTeamResponse")]
        string OutTeam(TUTeam team, string[] orderNoList);
    }

    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContract(ConfigurationName = "UserService.IUTogtherService")]
    public interface IUTogtherService
    {
        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUTogtherService/SearchUTogether", ReplyAction = "http://tempuri.org/IUTogtherService/SearchUTogetherResponse")]
        TUTogether[] SearchUTogether(TUTogether uTogether);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUTogtherService/QueryUTogether", ReplyAction = "http://tempuri.org/IUTogtherService/QueryUTogetherResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryUTogether(TUTogether uTogether);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUTogtherService/DeleteUTogether", ReplyAction = "http://tempuri.org/IUTogtherService/DeleteUTogetherResponse")]
        bool DeleteUTogether(TUTogether uTogether);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUTogtherService/UpdateUTogether", ReplyAction = "http://tempuri.org/IUTogtherService/UpdateUTogetherResponse")]
        bool UpdateUTogether(TUTogether uTogether);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUTogtherService/SaveUTogether", ReplyAction = "http://tempuri.org/IUTogtherService/SaveUTogetherResponse")]
        bool SaveUTogether(TUTogether uTogether);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUTogtherService/UpdateAndSaveUTogether", ReplyAction = "http://tempuri.org/IUTogtherService/UpdateAndSaveUTogetherResponse")]
        bool UpdateAndSaveUTogether(TUTogether[] uTogethers);
    }

    [System.ServiceModel.ServiceContract(ConfigurationName = "UserService.IUUserService")]
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public interface IUUserService
    {
        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUUserService/VerifySuccess", ReplyAction = "http://tempuri.org/IUUserService/VerifySuccessResponse")]
        THUser VerifySuccess(string sessionId, string loginName, string password);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUUserService/QueryHUserLogin", ReplyAction = "http://tempuri.org/IUUserService/QueryHUserLoginResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryHUserLogin(THUser hUser);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUUserService/SearchUser", ReplyAction = "http://tempuri.org/IUUserService/SearchUserResponse")]
        THUser[] SearchUser(string name);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUUserService/MoveSessionId", ReplyAction = "http://tempuri.org/IUUserService/MoveSessionIdResponse")]
        void MoveSessionId(string sessionId);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUUserService/ServerVesion", ReplyAction = "http://tempuri.org/IUUserService/ServerVesionResponse")]
        string ServerVesion();

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUUserService/UpdateDescrip", ReplyAction = "http://tempuri.org/IUUserService/UpdateDescripResponse")]
        string UpdateDescrip();

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUUserService/SessionDelay", ReplyAction = "http://tempuri.org/IUUserService/SessionDelayResponse")]
        void SessionDelay(string sessionId);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUUserService/OperationPrecess", ReplyAction = "http://tempuri.org/IUUserService/OperationPrecessResponse")]
        void OperationPrecess(TUOrder order);
    }

    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContract(ConfigurationName = "UserService.IUnitMediService")]
    public interface IUnitMediService
    {
        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUnitMediService/SearchUProtocolUnit", ReplyAction = "http://tempuri.org/IUnitMediService/SearchUProtocolUnitResponse")]
        TUProtocolUnit[] SearchUProtocolUnit(TUProtocolUnit uProtocolUnit);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUnitMediService/LS_SearchUProtocolUnit", ReplyAction = "http://tempuri.org/IUnitMediService/LS_SearchUProtocolUnitResponse")]
        TUProtocolUnit[] LS_SearchUProtocolUnit(TUProtocolUnit uProtocolUnit);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUnitMediService/SearchUProtocolUnitNew", ReplyAction = "http://tempuri.org/IUnitMediService/SearchUProtocolUnitNewResponse")]
        TUProtocolUnit[] SearchUProtocolUnitNew(TUProtocolUnit uProtocolUnit);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUnitMediService/SearchUProtocolUnitPage", ReplyAction = "http://tempuri.org/IUnitMediService/SearchUProtocolUnitPageResponse")]
        PageOfTUProtocolUnitn3ZdZiqW SearchUProtocolUnitPage(TUProtocolUnit uProtocolUnit, PageUtil pageUtil);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUnitMediService/LS_SearchUProtocolUnitPage", ReplyAction = "http://tempuri.org/IUnitMediService/LS_SearchUProtocolUnitPageResponse")]
        PageOfTUProtocolUnitn3ZdZiqW LS_SearchUProtocolUnitPage(TUProtocolUnit uProtocolUnit, PageUtil pageUtil);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUnitMediService/QueryUProtocolUnit", ReplyAction = "http://tempuri.org/IUnitMediService/QueryUProtocolUnitResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryUProtocolUnit(TUProtocolUnit uProtocolUnit);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUnitMediService/QueryUProtocolUnitFeat", ReplyAction = "http://tempuri.org/IUnitMediService/QueryUProtocolUnitFeatResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryUProtocolUnitFeat(TUProtocolUnit uProtocolUnit);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUnitMediService/SaveUProtocolUnit", ReplyAction = "http://tempuri.org/IUnitMediService/SaveUProtocolUnitResponse")]
        bool SaveUProtocolUnit(TUProtocolUnit uProtocolUnit);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUnitMediService/UpdateUProtocolUnit", ReplyAction = "http://tempuri.org/IUnitMediService/UpdateUProtocolUnitResponse")]
        bool UpdateUProtocolUnit(TUProtocolUnit uProtocolUnit);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUnitMediService/DeleteUProtocolUnit", ReplyAction = "http://tempuri.org/IUnitMediService/DeleteUProtocolUnitResponse")]
        string DeleteUProtocolUnit(TUProtocolUnit uProtocolUnit);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUnitMediService/UpdateorAddUProtocolUnit", ReplyAction = "http://tempuri.org/IUnitMediService/UpdateorAddUProtocolUnitResponse")]
        string UpdateorAddUProtocolUnit(TUProtocolUnit protocolUnit, TUProtocolPrice[] protocolPriceList);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUnitMediService/UpdateorAddUProtocolUnit_third", ReplyAction = "http://tempuri.org/IUnitMediService/UpdateorAddUProtocolUnit_thirdResponse")]
        string UpdateorAddUProtocolUnit_third(TUProtocolUnit protocolUnit, TUProtocolPrice[] protocolPriceList);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUnitMediService/SearchUMedi", ReplyAction = "http://tempuri.org/IUnitMediService/SearchUMediResponse")]
        TUMedi[] SearchUMedi(TUMedi uMedi);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUnitMediService/SearchUMediNew", ReplyAction = "http://tempuri.org/IUnitMediService/SearchUMediNewResponse")]
        TUMedi[] SearchUMediNew(TUMedi uMedi);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUnitMediService/SearchUMediPage", ReplyAction = "http://tempuri.org/IUnitMediService/SearchUMediPageResponse")]
        PageOfTUMedin3ZdZiqW SearchUMediPage(TUMedi uMedi, PageUtil pageUtil);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUnitMediService/QueryUMedi", ReplyAction = "http://tempuri.org/IUnitMediService/QueryUMediResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryUMedi(TUMedi uMedi);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUnitMediService/QueryUMediPage", ReplyAction = "http://tempuri.org/IUnitMediService/QueryUMediPageResponse")]
        PageOfArrayOfKeyValueOfanyTypeanyTypeuHEDJ7Dj QueryUMediPage(TUMedi uMedi, PageUtil pageUtil);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUnitMediService/SaveUMedi", ReplyAction = "http://tempuri.org/IUnitMediService/SaveUMediResponse")]
        bool SaveUMedi(TUMedi uMedi);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUnitMediService/UpdateUMedi", ReplyAction = "http://tempuri.org/IUnitMediService/UpdateUMediResponse")]
        bool UpdateUMedi(TUMedi uMedi);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUnitMediService/DeleteUMedi", ReplyAction = "http://tempuri.org/IUnitMediService/DeleteUMediResponse")]
        string DeleteUMedi(TUMedi uMedi);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUnitMediService/UpdateorAddUMedi", ReplyAction = "http://tempuri.org/IUnitMediService/UpdateorAddUMediResponse")]
        string UpdateorAddUMedi(TUMedi medi, TUMedRakeBack[] mediPriceList);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUnitMediService/QueryUMediFeat", ReplyAction = "http://tempuri.org/IUnitMediService/QueryUMediFeatResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryUMediFeat(TUMedi uMedi);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUnitMediService/QuerUMediAccount", ReplyAction = "http://tempuri.org/IUnitMediService/QuerUMediAccountResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QuerUMediAccount(TUMedi uMedi);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUnitMediService/QuerUMediAccountPage", ReplyAction = "http://tempuri.org/IUnitMediService/QuerUMediAccountPageResponse")]
        PageOfArrayOfKeyValueOfanyTypeanyTypeuHEDJ7Dj QuerUMediAccountPage(TUMedi uMedi, PageUtil pageUtil);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUnitMediService/QueryUnitAttcoun", ReplyAction = "http://tempuri.org/IUnitMediService/QueryUnitAttcounResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryUnitAttcoun(TUMedi uMedi);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUnitMediService/QueryUnitAttcounPage", ReplyAction = "http://tempuri.org/IUnitMediService/QueryUnitAttcounPageResponse")]
        PageOfArrayOfKeyValueOfanyTypeanyTypeuHEDJ7Dj QueryUnitAttcounPage(TUMedi uMedi, PageUtil pageUtil);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUnitMediService/QueryOTAAttcoun", ReplyAction = "http://tempuri.org/IUnitMediService/QueryOTAAttcounResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryOTAAttcoun(TUMedi uMedi);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IUnitMediService/SelectUnitPerformanceTotal", ReplyAction = "http://tempuri.org/IUnitMediService/SelectUnitPerformanceTotalResponse")]
        UnitPerformanceTotal[] SelectUnitPerformanceTotal(TUProtocolUnit uProtocolUnit);
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "Orderstatus", Namespace = "http://schemas.datacontract.org/2004/07/MELREVIO.Server.NewModel.AlneRia")]
    [System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [System.Flags]
    public enum Orderstatus : int
    {
        [System.Runtime.Serialization.EnumMember]
        Confirmed = 0,

        [System.Runtime.Serialization.EnumMember]
        Cancelled = 1,

        [System.Runtime.Serialization.EnumMember]
        InHouse = 2,

        [System.Runtime.Serialization.EnumMember]
        CheckedOut = 3,

        [System.Runtime.Serialization.EnumMember]
        NoShow = 4,

        [System.Runtime.Serialization.EnumMember]
        DAIQUEREN = 5,

        [System.Runtime.Serialization.EnumMember]
        NOSHOW = 6,

        [System.Runtime.Serialization.EnumMember]
        CANCLE = 7,
    }
}
