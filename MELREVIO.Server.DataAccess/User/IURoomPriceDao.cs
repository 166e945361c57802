/*
 * Declares data-access operations for room prices: a typed search with an extra noid string, two
 * Hashtable queries (plain and _ww), and bool delete, update and save.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Utils;
using System.Collections;

namespace MELREVIO.Server.DataAccess.User
{
    public interface IURoomPriceDao
    {
        List<TURoomPrice> SearchURoomPrice(TURoomPrice uRoomPrice, string noid);

        IList<Hashtable> QueryURoomPrice(TURoomPrice uRoomPrice);

        IList<Hashtable> QueryURoomPrice_ww(TURoomPrice uRoomPrice);

        bool DeleteURoomPrice(TURoomPrice uRoomPrice);

        bool UpdateURoomPrice(TURoomPrice uRoomPrice);

        bool SaveURoomPrice(TURoomPrice uRoomPrice);
    }
}
