namespace Model.HotelService {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Bussinesstype.BusinessType", Namespace="http://schemas.datacontract.org/2004/07/MELREVIO.Server.Models.Hotel")]
    public enum BussinesstypeBusinessType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        集团信息 = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        订单 = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        预定排房 = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        异动 = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        会员 = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        酒店信息 = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        客房信息 = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        会员类型 = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        预定订单 = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        客人档案 = 11,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        营业日报 = 12,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        交班表 = 13,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        房型 = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        已结报表 = 17,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        历史订单 = 18,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        维修计划 = 20,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        楼栋 = 21,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        订单关系 = 22,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        营业数据初始化 = 23,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        修改阿里订单状态 = 32,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        上传阿里线下信用住 = 34,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        入住客户转阿里线下信用住 = 33,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        修改订单状态 = 35,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        修改预定间状态 = 36,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        修改去呼呼订单状态 = 41,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        上传去哪儿入住信息 = 42,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        阿里订单更换房型 = 43,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        房间状态更新 = 45,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        在线支付与退款 = 46,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        众荟上行 = 47,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        积分兑房活动 = 48,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        积分兑房规则 = 49,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        积分兑房目标 = 50,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="HotelService.IBankAccountService")]
    public interface IBankAccountService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBankAccountService/SearchHBankAccount", ReplyAction="http://tempuri.org/IBankAccountService/SearchHBankAccountResponse")]
        THBankAccount[] SearchHBankAccount(THBankAccount hBankAccount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBankAccountService/SaveHBankAccount", ReplyAction="http://tempuri.org/IBankAccountService/SaveHBankAccountResponse")]
        bool SaveHBankAccount(THBankAccount hBankAccount, TWUnitAccount wUnitAccount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBankAccountService/UpdateHBankAccount", ReplyAction="http://tempuri.org/IBankAccountService/UpdateHBankAccountResponse")]
        bool UpdateHBankAccount(THBankAccount hBankAccount, TWUnitAccount wUnitAccount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBankAccountService/DeleteHBankAccount", ReplyAction="http://tempuri.org/IBankAccountService/DeleteHBankAccountResponse")]
        bool DeleteHBankAccount(THBankAccount hBankAccount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBankAccountService/UpdateorAddHBankAccount", ReplyAction="http://tempuri.org/IBankAccountService/UpdateorAddHBankAccountResponse")]
        string UpdateorAddHBankAccount(THBankAccount hBankAccount, TWUnitAccount wUnitAccount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBankAccountService/QueryHBankAccount", ReplyAction="http://tempuri.org/IBankAccountService/QueryHBankAccountResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryHBankAccount(THBankAccount hBankAccount);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="HotelService.IDeptService")]
    public interface IDeptService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDeptService/SearchHDept", ReplyAction="http://tempuri.org/IDeptService/SearchHDeptResponse")]
        THDept[] SearchHDept(THDept hDept);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDeptService/QueryHDept", ReplyAction="http://tempuri.org/IDeptService/QueryHDeptResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryHDept(THDept hDept);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDeptService/SaveHDept", ReplyAction="http://tempuri.org/IDeptService/SaveHDeptResponse")]
        bool SaveHDept(THDept hDept);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDeptService/UpdateHDept", ReplyAction="http://tempuri.org/IDeptService/UpdateHDeptResponse")]
        bool UpdateHDept(THDept hDept);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDeptService/DeleteHDept", ReplyAction="http://tempuri.org/IDeptService/DeleteHDeptResponse")]
        string DeleteHDept(THDept hDept);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDeptService/UpdateorAddHDept", ReplyAction="http://tempuri.org/IDeptService/UpdateorAddHDeptResponse")]
        string UpdateorAddHDept(THDept obj);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="HotelService.IEmplService")]
    public interface IEmplService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEmplService/SearchHEmpl", ReplyAction="http://tempuri.org/IEmplService/SearchHEmplResponse")]
        THEmpl[] SearchHEmpl(THEmpl hEmpl);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEmplService/QueryHEmpl", ReplyAction="http://tempuri.org/IEmplService/QueryHEmplResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryHEmpl(THEmpl hEmpl);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEmplService/SaveHEmpl", ReplyAction="http://tempuri.org/IEmplService/SaveHEmplResponse")]
        bool SaveHEmpl(THEmpl hEmpl);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEmplService/UpdateHEmpl", ReplyAction="http://tempuri.org/IEmplService/UpdateHEmplResponse")]
        bool UpdateHEmpl(THEmpl hEmpl);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEmplService/DeleteHEmpl", ReplyAction="http://tempuri.org/IEmplService/DeleteHEmplResponse")]
        string DeleteHEmpl(THEmpl hEmpl);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEmplService/UpdateorAddHEmpl", ReplyAction="http://tempuri.org/IEmplService/UpdateorAddHEmplResponse")]
        string UpdateorAddHEmpl(THEmpl obj);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="HotelService.IGetServerTime")]
    public interface IGetServerTime {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IGetServerTime/GetDateTime", ReplyAction="http://tempuri.org/IGetServerTime/GetDateTimeResponse")]
        System.DateTime GetDateTime();
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="HotelService.IHAccountBookService")]
    public interface IHAccountBookService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHAccountBookService/UpdateHAccountBook", ReplyAction="http://tempuri.org/IHAccountBookService/UpdateHAccountBookResponse")]
        bool UpdateHAccountBook(THAccountBook hMessage);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHAccountBookService/UpdateTHAccountBookNew", ReplyAction="http://tempuri.org/IHAccountBookService/UpdateTHAccountBookNewResponse")]
        bool UpdateTHAccountBookNew(THAccountBook hMessage);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHAccountBookService/InsertHAccountBook", ReplyAction="http://tempuri.org/IHAccountBookService/InsertHAccountBookResponse")]
        bool InsertHAccountBook(THAccountBook hMessage);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHAccountBookService/DeleteHAccountBook", ReplyAction="http://tempuri.org/IHAccountBookService/DeleteHAccountBookResponse")]
        bool DeleteHAccountBook(THAccountBook hAccounts);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHAccountBookService/SearchHAccountBook", ReplyAction="http://tempuri.org/IHAccountBookService/SearchHAccountBookResponse")]
        PageOfTHAccountBookni5YHVCx SearchHAccountBook(THAccountBook hAccounts, PageUtil pageUtil);
    }
}
