/*
 * Declares the business contract for TUGuest records. Reads come as an unpaged typed search, paged
 * typed searches, a paged Hashtable search whose criteria are also a Hashtable, and an unpaged
 * Hashtable query. Delete and update return a bool while save returns a long.
 */
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.Business.User
{
    /// <summary>
    /// 业务访问层接口
    /// </summary>
    public interface IUGuestBusiness
    {

        /// <summary>
        /// Unpaged typed search; SearchUGuestPage below is the paged form.
        /// </summary>
        List<TUGuest> SearchUGuest(TUGuest uGuest);

        /// <summary>
        /// 根据搜索条件查询预抵离房客信息
        /// </summary>
        /// <param name="tUGuest"></param>
        /// <returns></returns>
        IList<Hashtable> SearchCheckInUGuestInfo(Hashtable tUGuest, PageUtil pageUtil);

        /// <summary>
        /// 根据搜索条件查询预抵离房客信息
        /// </summary>
        /// <param name="uGuest"></param>
        /// <returns></returns>
        IList<TUGuest> SearchCheckInUGuest(TUGuest uGuest, PageUtil pageUtil);

        IList<Hashtable> QueryUGuest(TUGuest uGuest);
        /// <summary>
        /// 删除租客信息
        /// </summary>
        /// <param name="uGuest"></param>
        /// <returns></returns>
        bool DeleteUGuest(TUGuest uGuest);
        bool UpdateUGuest(TUGuest uGuest);
        /// <summary>
        /// Returns a long where the other writes return a bool.
        /// </summary>
        long SaveUGuest(TUGuest uGuest);
        /// <summary>
        /// Takes a PageUtil beside the filter model and returns an IList.
        /// </summary>
        IList<TUGuest> SearchUGuestPage(TUGuest uGuest,PageUtil pageUtil);
    }
}
