/*
 * Declares data access for TWGoods records. Reads come back either as Hashtable rows or as a typed
 * list, and delete, update and save each return a bool.
 */
using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Depot;
using MELREVIO.Server.Core;
using MELREVIO.Server.Models.Utils;
namespace MELREVIO.Server.DataAccess.Depot
{
    public interface IWGoodsDao
    {
        IList<Hashtable> SearchWGoods(TWGoods wGoods);
        /// <summary>
        /// This is the typed counterpart of SearchWGoods. It takes the same argument type but
        /// returns TWGoods objects instead of Hashtable rows.
        /// </summary>
        List<TWGoods> SearchTwGoods(TWGoods wGoods);
        bool DeleteWGoods(TWGoods wGoods);
        bool  UpdateWGoods(TWGoods wGoods);
		bool SaveWGoods(TWGoods wGoods);
		IList<Hashtable> QueryWGoods(TWGoods wGoods,string noid);
        IList<Hashtable> SelectTWGoodsStore(TWGoods wGoods); 
    }
}
