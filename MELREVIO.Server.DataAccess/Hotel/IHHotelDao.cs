/*
 * Defines access to THHotel records in three shapes. An ObservableCollection is looked up by a
 * link code string, typed lists and Hashtable rows come from a filter model, and two
 * region-grouped queries take a Hashtable and return Hashtable rows.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.Utils;
using System.Collections.ObjectModel;
using System.Collections;
namespace MELREVIO.Server.DataAccess.Hotel
{
    public interface IHHotelDao

    {
        /**
         * 根据linkcode搜索link列表
         */
        ObservableCollection<THHotel> SearchHotelsWidthLinkCode(string linkCode);

        List<THHotel> SearchHHotel(THHotel hHotel);
        IList<Hashtable> QueryHHotel(THHotel hHotel);
        bool DeleteHHotel(THHotel hHotel);
        bool UpdateHHotel(THHotel hHotel);
        /// <summary>
        /// This update entry point is separate from UpdateHHotel but has the same argument type, so
        /// callers choose between them by name.
        /// </summary>
        bool UpdateHHotel_Server(THHotel hHotel);
        bool SaveHHotel(THHotel hHotel);

        # region 清理员使用的dao，请不要删除
        IList<Hashtable> QueryHHotel_qly(Hashtable hashtable);
        IList<Hashtable> QueryTHHotel_qlylink(Hashtable hastable);
        #endregion
    }
}
