/*
 * Returns true when a search of orders for the given room and hotel finds none; any match at all
 * yields false.
 */
using System.Linq;
using MELREVIO.Server.Models.User;

namespace MELREVIO.Server.Service.User.Impl
{
    public partial class UserService
    {
        /// <summary>
        /// 房间当前无在住订单（远期房态中维修房只计空房，在住的已计入在住数）
        /// </summary>
        private bool HasNoStayingOrder(string roomCode, string hotelCode)
        {
            return !BusinessFacade.UOrderBusiness.SearchUOrder(new TUOrder { RoomCode = roomCode, Hotelcode = hotelCode }).Any();
        }
    }
}
