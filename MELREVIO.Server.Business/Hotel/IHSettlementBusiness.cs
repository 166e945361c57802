/*
 * Contract for THSettlement records: search yields a typed list, query yields Hashtable rows, and
 * delete, save and update each return a bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;
using System.Collections;
namespace MELREVIO.Server.Business.Hotel
{
    public interface IHSettlementBusiness
    {
        List<THSettlement> SearchHSettlement(THSettlement hSettlement);
        IList<Hashtable> QueryHSettlement(THSettlement hSettlement);
        bool DeleteHSettlement(THSettlement hSettlement);
        bool SaveHSettlement(THSettlement hSettlement);
        bool UpdateHSettlement(THSettlement hSettlement);
    }
}
