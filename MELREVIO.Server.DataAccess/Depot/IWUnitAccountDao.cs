/*
 * Declares data access for TWUnitAccount records. There is a typed-list search and two selects
 * that return Hashtable rows, one for payables and one for account detail. Delete, update and save
 * each return a bool.
 */
using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Depot;
using MELREVIO.Server.Core;
namespace MELREVIO.Server.DataAccess.Depot
{
    public interface IWUnitAccountDao
    {
        List<TWUnitAccount> SearchWUnitAccount(TWUnitAccount wUnitAccount);
        IList<Hashtable> SelectTWAccountsPayable(TWUnitAccount wUnitAccount);
        IList<Hashtable> SelectTWUnitAccountDetail(TWUnitAccount wUnitAccount);
        bool DeleteWUnitAccount(TWUnitAccount wUnitAccount);
        bool UpdateWUnitAccount(TWUnitAccount wUnitAccount);
        bool SaveWUnitAccount(TWUnitAccount wUnitAccount);
    }
}
