/*
 * WCF service that hands out serial and bill numbers through the business facade, allows
 * concurrent calls and returns exception details in faults. Bill numbers are scoped to the
 * caller's hotel, while serial numbers are requested by code alone.
 */
using System.ServiceModel;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Service.Common;

namespace MELREVIO.Server.Service.Common.Impl
{
    /// <summary>
    /// 流水号、单据号服务（客户端 SerialNoConnect / WareHouseConnect.GetSerialNo 经 "SerialNoService" 调用）
    /// </summary>
    [ServiceBehavior(IncludeExceptionDetailInFaults = true, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public class SerialNoService : BaseService, ISerialNoService
    {
        /// <summary>
        /// 按编码取下一个流水号（如 RKD、WHP、BC）
        /// </summary>
        public string GetSerialNo(string code)
        {
            return BusinessDataAccessFacade.BusinessFacade.SerialNoBusiness.GetSerialNo(code);
        }

        /// <summary>
        /// 按单据类型编码取当前酒店的下一个单据号（如 RZD、YJD、HYCZD）
        /// </summary>
        public string GetBillNo(string code)
        {
            // The hotel code comes from the logged-in user, not from the caller's input.
            return BusinessDataAccessFacade.BusinessFacade.SerialNoBusiness.GetBillNo(new THSerial { SerialCode = code, HotelCode = User.GetUser().HotelCode });
        }

        /// <summary>
        /// Passes the record through unchanged; unlike GetBillNo it does not set HotelCode.
        /// </summary>
        public bool UpdateSerial(THSerial thserial)
        {
            return BusinessDataAccessFacade.BusinessFacade.SerialNoBusiness.UpdateSerial(thserial);
        }
    }
}
