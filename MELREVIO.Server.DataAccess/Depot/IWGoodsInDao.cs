/*
 * Declares data access for TWGoodsIn records: two reads that return Hashtable rows, plus delete,
 * update and save calls that each return a bool.
 */
using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Depot;
using MELREVIO.Server.Core;
namespace MELREVIO.Server.DataAccess.Depot
{
    public interface IWGoodsInDao
    {
        IList<Hashtable> SearchWGoodsIn(TWGoodsIn wGoodsIn);
		IList<Hashtable> QueryWGoodsIn(TWGoodsIn wGoodsIn);
        bool DeleteWGoodsIn(TWGoodsIn wGoodsIn);
        bool  UpdateWGoodsIn(TWGoodsIn wGoodsIn);
		bool SaveWGoodsIn(TWGoodsIn wGoodsIn);

        /// <summary>
        /// Unlike the other members, this takes a detail record, TWGoodsInDetail, instead of a
        /// TWGoodsIn.
        /// </summary>
        IList<Hashtable> SearchWGoodsIn_begin(TWGoodsInDetail wGoodsInDetail);
    }
}
