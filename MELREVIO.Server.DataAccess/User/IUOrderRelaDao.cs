/*
 * Declares data-access operations for TUOrderRela entries, and each method takes a TUOrderRela as
 * its filter or payload. Three queries are paged through PageUtil. Most lookups return Hashtable
 * rows; SearchUOrderRela alone returns typed entities.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Utils;
using System.Collections;

namespace MELREVIO.Server.DataAccess.User
{
    public interface IUOrderRelaDao
    {
        IList<Hashtable> SearchOrderByRelaCode(TUOrderRela uOrderRela);

        IList<Hashtable> SearchUAccountOtherDeatil(TUOrderRela uOrderRela);

        IList<Hashtable> SearchUHistoryRelaCode(TUOrderRela uOrderRela);

        List<TUOrderRela> SearchUOrderRela(TUOrderRela uOrderRela);

        /// <summary>
        /// Paged through PageUtil and returns Hashtable rows rather than TUOrderRela entities.
        /// </summary>
        IList<Hashtable> QueryCheckinFeat(TUOrderRela uOrderRela, PageUtil pageUtil);

        IList<Hashtable> QueryUOrderRela(TUOrderRela uOrderRela, PageUtil pageUtil);

        bool DeleteUOrderRela(TUOrderRela uOrderRela);

        /// <summary>
        /// One of three update variants here (plain, _code and _no), each taking the full entity
        /// and returning bool.
        /// </summary>
        bool UpdateUOrderRela(TUOrderRela uOrderRela);

        bool UpdateUOrderRela_code(TUOrderRela uOrderRela);

        bool SaveUOrderRela(TUOrderRela uOrderRela);

        bool UpdateUOrderRela_no(TUOrderRela uOrderRela);
        /// <summary>
        /// 保存前根据时间房间类型一样则公用groupmark
        /// </summary>
        /// <param name="uOrderRela"></param>
        /// <returns></returns>
        bool UpdateTUOrderRelaToGroupMark(TUOrderRela uOrderRela);

        /// <summary>
        /// Paged like QueryUOrderRela and likewise returns Hashtable rows.
        /// </summary>
        IList<Hashtable> QueryAllTUOrderRela(TUOrderRela uOrderRela, PageUtil pageUtil);


    }
}
