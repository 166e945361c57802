using System.ServiceModel;
using System.Security.Permissions;
using Model.UserService;
namespace Model.UserService
{
    [ServiceContract(ConfigurationName = "UserService.IUGuestsGoodsManagementService")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IUGuestsGoodsManagementService
    {
        [OperationContract]
        bool SaveUGuestsGoodsManagement(TUGuestsGoodsManagement UGuestsGoodsManagement);

        [OperationContract]
        PageOfTUGuestsGoodsManagementn3ZdZiqW SearchUGuestsGoodsManagement(Model.UserService.TUGuestsGoodsManagement tUGuestsGoodsManagement, Model.HotelService.PageUtil pageUtil);
        [OperationContract]
        bool DeleteUGuestsGoodsManagement(TUGuestsGoodsManagement UGuestsGoodsManagement);
        [OperationContract]
        bool UpdateUGuestsGoodsManagement(TUGuestsGoodsManagement UGuestsGoodsManagement);
    }
}
