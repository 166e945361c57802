/*
 * Defines access to THLink records: a typed search and a Hashtable query by model, two distinct
 * update calls sharing one signature, save and delete. A separate region adds a query that takes a
 * Hashtable of parameters.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;
using System.Collections;
namespace MELREVIO.Server.DataAccess.Hotel
{
    public interface IHLinkDao

    {
        List<THLink> SearchHLink(THLink hLink);
        IList<Hashtable> QueryHLink(THLink hLink);
        bool DeleteHLink(THLink hLink);
        bool UpdateHLink(THLink hLink);
        bool UpdateHLink_server(THLink hLink);
        bool SaveHLink(THLink hLink);

        #region 清理员使用的dao，请不要删除
        IList<Hashtable> QueryHLink_qly(Hashtable hLink);
        #endregion

    }
}
