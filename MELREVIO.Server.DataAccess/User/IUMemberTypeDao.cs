/*
 * Declares data-access operations for member types: a typed search, a Hashtable query, bool
 * delete, update and save, and three _qly selects that take and return Hashtables.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Utils;
using System.Collections;

namespace MELREVIO.Server.DataAccess.User
{
    public interface IUMemberTypeDao
    {
        /// <summary>
        /// Takes a separate noid string besides the filter entity.
        /// </summary>
        List<TUMemberType> SearchUMemberType(TUMemberType uMemberType, string noid);

        IList<Hashtable> QueryUMemberType(TUMemberType uMemberType);

        bool DeleteUMemberType(TUMemberType uMemberType);

        bool UpdateUMemberType(TUMemberType uMemberType);

        bool SaveUMemberType(TUMemberType uMemberType);

        List<Hashtable> SelectTUMemberType_qly(Hashtable hashtable);

        List<Hashtable> SelectTRHourRoomPrice_qly(Hashtable hashtable);

        List<Hashtable> SelectTRSpecialRoomPrice_qly(Hashtable hashtable);

        /// <summary>
        /// A second update path beside UpdateUMemberType, also reporting success as a bool.
        /// </summary>
        bool UpdateMemberTypeByLink(TUMemberType membertype);
    }
}
