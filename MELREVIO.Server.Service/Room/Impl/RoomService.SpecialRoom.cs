/*
 * Special-room and special-room-price operations scoped to the current hotel; every method
 * overwrites HotelCode with the logged-in user's hotel before calling the business facade.
 */
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.Room;

namespace MELREVIO.Server.Service.Room.Impl
{
    /// <summary>
    /// 特殊房、特殊房价格契约中其余的操作：按当前酒店，经业务层门面
    /// </summary>
    public partial class RoomService
    {
        public List<TRSpecialRoom> QueryRSpecialRoom(TRSpecialRoom rSpecialRoom)
        {
            // The caller's object is changed in place, so after the call it holds the current
            // hotel code.
            rSpecialRoom.HotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
            return BusinessDataAccessFacade.BusinessFacade.RSpecialRoomBusiness.QueryRSpecialRoom(rSpecialRoom);
        }

        public IList<Hashtable> QueryRSpecialRoomPrice(TRSpecialRoomPrice rSpecialRoomPrice)
        {
            rSpecialRoomPrice.HotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
            return BusinessDataAccessFacade.BusinessFacade.RSpecialRoomPriceBusiness.QueryRSpecialRoomPrice(rSpecialRoomPrice);
        }

        public string UpdateRSpecialRoomPrice(TRSpecialRoomPrice rSpecialRoomPrice)
        {
            rSpecialRoomPrice.HotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
            // The facade's boolean is mapped to the SUCCESS or ERROR0 constant strings for the
            // client.
            return BusinessDataAccessFacade.BusinessFacade.RSpecialRoomPriceBusiness.UpdateRSpecialRoomPrice(rSpecialRoomPrice) ? MELREVIO.Server.Common.Constants.SUCCESS : MELREVIO.Server.Common.Constants.ERROR0;
        }
    }
}
