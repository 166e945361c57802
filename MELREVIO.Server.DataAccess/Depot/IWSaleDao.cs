/*
 * Declares data access for TWSale records. The reads return Hashtable rows and take a TWSale,
 * TwSaleAccount or TWSaleTotal argument. SaveWSale returns a long rather than a bool.
 */
using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Depot;
using MELREVIO.Server.Core;
namespace MELREVIO.Server.DataAccess.Depot
{
    public interface IWSaleDao
    {
        IList<Hashtable> SearchWSale(TWSale wSale);
        IList<Hashtable> SearWSaleByAccount(TwSaleAccount wSaleAccount);
        IList<Hashtable> SearWSaleTotal(TWSaleTotal wSaleAccount);
        bool DeleteWSale(TWSale wSale);
        bool  UpdateWSale(TWSale wSale);
        long SaveWSale(TWSale wSale);
    }
}
