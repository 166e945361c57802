/*
 * Declares the data-access set for protocol prices: a typed TUProtocolPrice search, an untyped
 * Hashtable query, and delete, update and save that each return a bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Utils;
using System.Collections;

namespace MELREVIO.Server.DataAccess.User
{
    public interface IUProtocolPriceDao
    {
        List<TUProtocolPrice> SearchUProtocolPrice(TUProtocolPrice uProtocolPrice);

        IList<Hashtable> QueryUProtocolPrice(TUProtocolPrice uProtocolPrice);

        bool DeleteUProtocolPrice(TUProtocolPrice uProtocolPrice);

        bool UpdateUProtocolPrice(TUProtocolPrice uProtocolPrice);

        bool SaveUProtocolPrice(TUProtocolPrice uProtocolPrice);
    }
}
