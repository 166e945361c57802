/*
 * Declares data-access operations for reservations: typed TUReserve searches, both plain and
 * paged, Hashtable queries, and bool delete, update and save. SelectDestineRoomAmount,
 * QueryUReserveAndRoom and QueryUReserve_qly take a Hashtable of criteria instead of a TUReserve.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Utils;
using System.Collections;

namespace MELREVIO.Server.DataAccess.User
{
    public interface IUReserveDao
    {
        List<TUReserve> SearchUReserve(TUReserve uReserve);
        List<TUReserve> SearchUReservePage(TUReserve uReserve, PageUtil pageUtil);

        IList<Hashtable> QueryUReserve(TUReserve uReserve);
        IList<Hashtable> SelectDestineRoomAmount(Hashtable uReserve);
        
        IList<Hashtable> QueryUReservePage(TUReserve uReserve, PageUtil pageUtil);

        /// <summary>
        /// Combines a Hashtable filter with PageUtil paging.
        /// </summary>
        IList<Hashtable> QueryUReserveAndRoom(Hashtable uReserve, PageUtil pageUtil);

        bool DeleteUReserve(TUReserve uReserve);

        bool UpdateUReserve(TUReserve uReserve);

        /// <summary>
        /// A second update beside UpdateUReserve, with the same input and a bool result.
        /// </summary>
        bool UpdateUReserve_wd(TUReserve uReserve);

        bool SaveUReserve(TUReserve uReserve);

        /// <summary>
        /// 保存订单前查询房态表是否存在预定房间
        /// </summary>
        /// <param name="uReserve"></param>
        /// <returns></returns>
        IList<Hashtable> SelectReserveByReserveRoom(TUReserve uReserve);


        IList<Hashtable> QueryUReserve_qly(Hashtable uReserve);

        /// <summary>
        /// A paged Hashtable query alongside QueryUReservePage, taking the same parameter types.
        /// </summary>
        IList<Hashtable> QueryUReservePage_ww(TUReserve uReserve, PageUtil pageUtil);
    }
}
