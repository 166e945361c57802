/*
 * Declares the TWSale contract, whose reads return Hashtable rows; two of them take TwSaleAccount
 * and TWSaleTotal instead of TWSale.
 */
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.Depot;

namespace MELREVIO.Server.Business.Depot
{
    public interface IWSaleBusiness
    {
        IList<Hashtable> SearchWSale(TWSale wSale);


        IList<Hashtable> SearWSaleByAccount(TwSaleAccount wSaleAccount);

        IList<Hashtable> SearWSaleTotal(TWSaleTotal wSaleAccount); 

        bool DeleteWSale(TWSale wSale);
        bool UpdateWSale(TWSale wSale);

        /// <summary>
        /// Unlike delete and update, saving returns a long rather than a bool.
        /// </summary>
        long SaveWSale(TWSale wSale);
    }
}
