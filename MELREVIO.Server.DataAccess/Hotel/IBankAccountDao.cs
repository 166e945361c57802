/*
 * Declares data access for THBankAccount records. It has a typed-list search and a query that
 * returns Hashtable rows, plus delete, update and save calls that each return a bool.
 */
using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Core;
namespace MELREVIO.Server.DataAccess.Hotel
{
    public interface IBankAccountDao
    {
        List<THBankAccount> SearchHBankAccount(THBankAccount hBankAccount);

        IList<Hashtable> QueryHBankAccount(THBankAccount hBankAccount);
        bool DeleteHBankAccount(THBankAccount hBankAccount);
        bool  UpdateHBankAccount(THBankAccount hBankAccount);
		bool SaveHBankAccount(THBankAccount hBankAccount);
    }
}
