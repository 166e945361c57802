/*
 * Finds the SMS account of the logged-in operator's hotel: loads the hotel by code and hands it to
 * the GetSmsId overload, returning null when no hotel matches.
 */
using System.Linq;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.Sms;

namespace MELREVIO.Server.Service.Sms.Impl
{
    public partial class CreateSmsQueue
    {
        /// <summary>
        /// 当前操作员所在酒店的千里眼短信账户
        /// </summary>
        public TSInfo GetSmsId()
        {
            string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
            THHotel hotel = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = hotelCode }).FirstOrDefault();
            return hotel == null ? null : GetSmsId(hotel);
        }
    }
}
