/*
 * Declares the THBillRelated contract, pairing a typed search with a Query that returns Hashtable
 * rows, and three writes that report their outcome as a bool.
 */
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Hotel;


namespace MELREVIO.Server.Business.Hotel
{
    public interface IHBillRelatedBusiness
    {
        List<THBillRelated> SearchHBillRelated(THBillRelated hBillRelated);
        IList<Hashtable> QueryHBillRelated(THBillRelated hBillRelated);
        bool DeleteHBillRelated(THBillRelated hBillRelated);
        bool UpdateHBillRelated(THBillRelated hBillRelated);
        bool SaveHBillRelated(THBillRelated hBillRelated);
    }
}
