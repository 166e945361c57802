/*
 * Declares data access for TWSupplier records. The typed search also takes an id string, the query
 * returns Hashtable rows, and the writes return a bool.
 */
using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Depot;
using MELREVIO.Server.Core;
namespace MELREVIO.Server.DataAccess.Depot
{
    public interface IWSupplierDao
    {
        List<TWSupplier> SearchWSupplier(TWSupplier wSupplier, string id);
        bool DeleteWSupplier(TWSupplier wSupplier);
        bool UpdateWSupplier(TWSupplier wSupplier);
		bool SaveWSupplier(TWSupplier wSupplier);
		IList<Hashtable> QueryWSupplier(TWSupplier wSupplier);
    }
}
