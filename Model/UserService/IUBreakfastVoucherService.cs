using System.ServiceModel;
using System.Security.Permissions;
using Model.UserService;
namespace Model.UserService
{
    [ServiceContract(ConfigurationName = "UserService.IUBreakfastVoucherService")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IUBreakfastVoucherService
    {

        [OperationContract]
        Model.UserService.TUBreakfastVoucher[] SearchBreakfastVoucher(Model.UserService.TUBreakfastVoucher BreakfastVoucherModel);

        [OperationContract]
        PageOfTUBreakfastVouchern3ZdZiqW SearchBreakfastVoucherPage(Model.UserService.TUBreakfastVoucher BreakfastVoucherModel, PageUtil page);

        [OperationContract]
        bool DeleteBreakfastVoucher(Model.UserService.TUBreakfastVoucher BreakfastVoucherModel);

        [OperationContract]
        bool UpdateBreakfastVoucher(Model.UserService.TUBreakfastVoucher BreakfastVoucherModel);

        [OperationContract]
        bool SaveBreakfastVoucher(Model.UserService.TUBreakfastVoucher BreakfastVoucherModel);
    }
}
