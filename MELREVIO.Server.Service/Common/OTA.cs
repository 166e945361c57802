/*
 * Looks up the channel record for an order through one shared instance. GetMedi turns the order
 * source and order type into an identification through the NewCommon OTA helper. It fetches the
 * channel business object by name from SpringContextHolder on each call, searches it with that
 * identification and the hotel code, and returns the first match.
 */
using MELREVIO.Server.Business.User;
using MELREVIO.Server.Core.Common;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.NewCommon.OTA;
using System.Linq;

namespace MELREVIO.Server.Service.Common
{
    /// <summary>
    /// OTA接口访问
    /// </summary>
    public class OTA : BaseService
    {
        /// <summary>
        /// This is the only way callers reach the service, because the constructor is protected.
        /// </summary>
        public static OTA Instance
        {
            get { return instance; }
        }

        protected OTA() {}

        /// <summary>
        /// 根据订单订单来源和订单类型获取渠道信息
        /// </summary>
        /// <param name="orderSource">订单来源</param>
        /// <param name="orderType">订单类型</param>
        /// <param name="hotelcode">酒店编号</param>
        public TUMedi GetMedi(string orderSource, string orderType, string hotelcode)
        {
            string MediIdentification = MELREVIO.Server.NewCommon.OTA.Common.GetMediIdentification(orderSource, orderType);
            IUMediBusiness _medi = SpringContextHolder<IUMediBusiness>.GetObject("UMediBusiness");

            // FirstOrDefault returns null when no channel matches the hotel code and
            // identification, so callers must handle null.
            return _medi.SearchUMedi(new TUMedi { HotelCode = hotelcode, MediIdentification = MediIdentification }).FirstOrDefault();
        }

        /// <summary>
        /// The static initializer runs once, before the first access to Instance, even though it is
        /// declared below the property.
        /// </summary>
        private static readonly OTA instance = new OTA();
    }
}
