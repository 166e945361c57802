// Operations the client's Connect members call that the server (020) does not offer yet; written from the
// client's callers with the action names WCF gives them. When the server gains them, the generator's contract takes over.
using System.ServiceModel;

namespace Model.UserService
{
    public partial interface IUOrderService
    {
        /// <summary>
        /// 客人余额查询：在住订单（TUOrder 条件）分页，行带订单字段及账务余额
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/IUOrderService/QueryUGuestBalanceInquiry", ReplyAction = "http://tempuri.org/IUOrderService/QueryUGuestBalanceInquiryResponse")]
        PageOfArrayOfKeyValueOfanyTypeanyTypeuHEDJ7Dj QueryUGuestBalanceInquiry(TUOrder uOrder, PageUtil pageUtil);
    }
}
