/*
 * Contract for THHotel data that mixes typed and untyped results: SearchHHotel gives a List, the
 * Query methods give IList of Hashtable rows, and the writes return bool.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using MELREVIO.Server.Models.Hotel;
using System.Collections;
using MELREVIO.Server.Models.Utils;
namespace MELREVIO.Server.Business.Hotel
{
    public interface IHHotelBusiness
    {
        /// <summary>
        /// 获取所有需要推送的hotel列表
        /// </summary>
        ObservableCollection<THHotel> SearchHotelsWidthLinkCode(string linkCode);
        List<THHotel> SearchHHotel(THHotel hHotel);
        IList<Hashtable> QueryHHotel(THHotel hHotel);
        bool DeleteHHotel(THHotel hHotel);
        bool UpdateHHotel(THHotel hHotel);
        /// <summary>
        /// UpdateHHotel_Server has the same signature as UpdateHHotel, so the suffix alone tells
        /// callers which one they reach.
        /// </summary>
        bool UpdateHHotel_Server(THHotel hHotel);
        bool SaveHHotel(THHotel hHotel);
        /// <summary>
        /// QueryHHotel_qly and QueryTHHotel_qlylink take a Hashtable of parameters instead of a
        /// THHotel, so the compiler does not check key names.
        /// </summary>
        IList<Hashtable> QueryHHotel_qly(Hashtable hashtable);
        IList<Hashtable> QueryTHHotel_qlylink(Hashtable hastable);
    }
}
