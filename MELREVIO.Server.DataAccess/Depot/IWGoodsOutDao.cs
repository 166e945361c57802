/*
 * Declares data access for TWGoodsOut records. The search and the query both return Hashtable
 * rows, while delete, update and save each return a bool.
 */
using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Depot;
using MELREVIO.Server.Core;
namespace MELREVIO.Server.DataAccess.Depot
{
    public interface IWGoodsOutDao
    {
        IList<Hashtable> SearchWGoodsOut(TWGoodsOut wGoodsOut);
        IList<Hashtable> QueryWGoodsOut(TWGoodsOut wGoodsOut);
        bool DeleteWGoodsOut(TWGoodsOut wGoodsOut);
        bool  UpdateWGoodsOut(TWGoodsOut wGoodsOut);
		bool SaveWGoodsOut(TWGoodsOut wGoodsOut);
    }
}
