/*
 * Adds a shorter SaveHXmlUpdown overload that passes its arguments on to the full overload, with
 * an empty string as the final argument.
 */
using MELREVIO.Server.Models.Hotel;
using static MELREVIO.Server.Models.Hotel.Bussinesstype;

namespace MELREVIO.Server.Service.User.Impl
{
    public partial class UserService
    {
        /// <summary>
        /// 记待上传数据，未给的条件为空、非连锁
        /// </summary>
        private void SaveHXmlUpdown(THXmlUpdown hXmlUpdown, BusinessType yt, string action, string whereid, string whereparame1 = "", string whereparame2 = "")
        {
            SaveHXmlUpdown(hXmlUpdown, yt, action, whereid, whereparame1, whereparame2, string.Empty);
        }
    }
}
