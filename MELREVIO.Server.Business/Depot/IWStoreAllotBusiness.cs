/*
 * Declares the TWStoreAllot contract: a typed List search, bool-returning writes, and a Query that
 * returns Hashtable rows for the same argument type.
 */
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Depot;

namespace MELREVIO.Server.Business.Depot
{
   public interface IWStoreAllotBusiness
    {
       List<TWStoreAllot> SearchWStoreAllot(TWStoreAllot wStoreAllot);
       bool DeleteWStoreAllot(TWStoreAllot wStoreAllot);
       bool UpdateWStoreAllot(TWStoreAllot wStoreAllot);
       bool SaveWStoreAllot(TWStoreAllot wStoreAllot);

       IList<Hashtable> QueryWStoreAllot(TWStoreAllot wStoreAllot);
    }
}
