/*
 * Declares data access for TWStoreAllot records. It has a typed-list search and a query that
 * returns Hashtable rows, and delete, update and save each return a bool.
 */
using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Depot;
using MELREVIO.Server.Core;
namespace MELREVIO.Server.DataAccess.Depot
{
    public interface IWStoreAllotDao
    {
        List<TWStoreAllot> SearchWStoreAllot(TWStoreAllot wStoreAllot);
        bool DeleteWStoreAllot(TWStoreAllot wStoreAllot);
        bool  UpdateWStoreAllot(TWStoreAllot wStoreAllot);
		bool SaveWStoreAllot(TWStoreAllot wStoreAllot);
        IList<Hashtable> QueryWStoreAllot(TWStoreAllot wStoreAllot);
    }
}
