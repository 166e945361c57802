/*
 * Declares the TWSupplier contract, in which the typed search takes an extra string id besides the
 * model, while the other members take only the model.
 */
using System.Collections;

using System.Collections.Generic;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Depot;

namespace MELREVIO.Server.Business.Depot
{
   public interface IWSupplierBusiness
    {
       List<TWSupplier> SearchWSupplier(TWSupplier wSupplier, string id);
       bool DeleteWSupplier(TWSupplier wSupplier);
       bool UpdateWSupplier(TWSupplier wSupplier);
       bool SaveWSupplier(TWSupplier wSupplier);

       IList<Hashtable> QueryWSupplier(TWSupplier wSupplier);
    }
}
