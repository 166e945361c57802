using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.DataAccess.User
{
    /// <summary>
    /// Data access for TUGuest records. Save returns a long, not a bool. SearchCheckInUGuestInfo
    /// takes an untyped Hashtable filter, unlike the other queries here.
    /// </summary>
    public interface IUGuestDao
    {
        /// <summary>
        ///  客户List查询
        /// </summary>
        /// <param name="uGuest"></param>
        /// <returns></returns>
        List<TUGuest> SearchUGuest(TUGuest uGuest);

        /// <summary>
        ///  在住客人信息
        /// </summary>
        /// <param name="uGuest"></param>
        /// <param name="pageUtil"></param>
        /// <returns></returns>
        IList<TUGuest> SearchChecInUGuest(TUGuest uGuest,PageUtil pageUtil);

        /// <summary>
        /// 查询在住客人信息
        /// </summary>
        /// <param name="uGuest"></param>
        /// <param name="pageUtil"></param>
        /// <returns></returns>
        IList<Hashtable> SearchCheckInUGuestInfo(Hashtable uGuest, PageUtil pageUtil);

        /// <summary>
        /// 客户Hashtable查询
        /// </summary>
        /// <param name="uGuest"></param>
        /// <returns></returns>
        IList<Hashtable> QueryUGuest(TUGuest uGuest);

        /// <summary>
        /// 删除
        /// </summary>
        bool DeleteUGuest(TUGuest uGuest);

        /// <summary>
        /// 修改
        /// </summary>
        bool UpdateUGuest(TUGuest uGuest);

        /// <summary>
        /// 保存
        /// </summary>
        long SaveUGuest(TUGuest uGuest);

        /// <summary>
        /// Paged typed search with the same filter type as SearchUGuest. It returns IList rather
        /// than List.
        /// </summary>
        IList<TUGuest> SearchUGuestPage(TUGuest uGuest, PageUtil pageUtil);
    }
}
