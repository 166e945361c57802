/*
 * Overload of SaveRichHAccounts that takes only the account and passes null for both extra
 * arguments.
 */
using MELREVIO.Server.Models.Hotel;

namespace MELREVIO.Server.Service.Hotel.Impl
{
    public partial class HotelService
    {
        /// <summary>
        /// 入负数账（不带标志与说明）
        /// </summary>
        private string SaveRichHAccounts(THAccounts hAccounts)
        {
            return SaveRichHAccounts(hAccounts, null, null);
        }
    }
}
