/*
 * Declares the THEventMain contract over the NewModel type. Its typed reads return
 * List<THEventMain>, while the two info queries take a Hashtable and return Hashtable rows.
 */
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.NewModel.Hotel;


namespace MELREVIO.Server.Business.Hotel
{
    public interface IHEventMainBusiness
    {
         List<THEventMain> SearchTHEventMain(THEventMain THEventMain);
        bool DeleteTHEventMain(THEventMain THEventMain);
        bool UpdateTHEventMain(THEventMain THEventMain);
        bool SaveTHEventMain(THEventMain THEventMain);

        List<THEventMain> SearchTHEventMainByEventPoint(THEventMain THEventMain);

        List<THEventMain> SelectTHEventMainByEventRoom(THEventMain THEventMain);


        /// <summary>
        /// Takes a Hashtable rather than a model, so callers pass their parameters by key.
        /// </summary>
        IList<Hashtable> QueryTHEventExchInfo(Hashtable hashtable);

        IList<Hashtable> QueryTHEventRoomInfo(Hashtable hashtable);
    }
}
