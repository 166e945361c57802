/*
 * Declares the TWSupplierSchedule contract. Both of its read members return Hashtable rows rather
 * than typed entities, and the three writes report success as a bool.
 */
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Depot;

namespace MELREVIO.Server.Business.Depot
{
   public interface IWSupplierScheduleBusiness
    {
       IList<Hashtable> SearchWSupplierSchedule(TWSupplierSchedule wSupplierSchedule);
       bool DeleteWSupplierSchedule(TWSupplierSchedule wSupplierSchedule);
       bool UpdateWSupplierSchedule(TWSupplierSchedule wSupplierSchedule);
       bool SaveWSupplierSchedule(TWSupplierSchedule wSupplierSchedule);

       IList<Hashtable> QueryWSupplierSchedule(TWSupplierSchedule wSupplierSchedule);
    }
}
