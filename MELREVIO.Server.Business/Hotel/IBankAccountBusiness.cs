/*
 * Declares the THBankAccount contract: a typed List search, a Query returning Hashtable rows, and
 * three writes that report success as a bool.
 */
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Hotel;

namespace MELREVIO.Server.Business.Hotel
{
    public interface IBankAccountBusiness
    {
        List<THBankAccount> SearchHBankAccount(THBankAccount hBankAccount);

        IList<Hashtable> QueryHBankAccount(THBankAccount hBankAccount);

        bool DeleteHBankAccount(THBankAccount hBankAccount);
        bool UpdateHBankAccount(THBankAccount hBankAccount);
        bool SaveHBankAccount(THBankAccount hBankAccount);
    }
}
