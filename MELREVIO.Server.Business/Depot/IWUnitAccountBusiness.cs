/*
 * Declares the TWUnitAccount contract: one typed search, two reads returning Hashtable rows, and
 * three bool-returning writes, all taking a TWUnitAccount.
 */
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Depot;

namespace MELREVIO.Server.Business.Depot
{
   public interface IWUnitAccountBusiness
    {
       List<TWUnitAccount> SearchWUnitAccount(TWUnitAccount wUnitAccount);

       /// <summary>
       /// Returns untyped rows, so callers read each value from the Hashtable by key.
       /// </summary>
       IList<Hashtable> SelectTWAccountsPayable(TWUnitAccount wUnitAccount);

       IList<Hashtable> SelectTWUnitAccountDetail(TWUnitAccount wUnitAccount);

       bool DeleteWUnitAccount(TWUnitAccount wUnitAccount);
       bool UpdateWUnitAccount(TWUnitAccount wUnitAccount);
       bool SaveWUnitAccount(TWUnitAccount wUnitAccount);
    }
}
