/*
 * Provides basic create, read, update and delete access for TUProtocolPrice rows through
 * statements in the TUProtocolPriceMap namespace via BaseDao. SearchUProtocolPrice maps rows to
 * beans, while QueryUProtocolPrice takes the same bean and returns each row as a Hashtable.
 * Neither query pages. Delete, update and save report their outcome only as a bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Core.DataAccess.Impl;
using System.Collections;
using MELREVIO.Server.Core.Common.Utils;

namespace MELREVIO.Server.DataAccess.User.Impl
{
    /// <summary>
    /// 功能简述：协议价格数据层实现类
    /// </summary>
    public class UProtocolPriceDao : BaseDao, IUProtocolPriceDao
    {
        /// <summary>
        /// 检索UProtocolPrice
        /// </summary>
        /// <param name="uProtocolPrice">待检索UProtocolPrice Bean</param>
        /// <returns>返回UProtocolPrice Bean列表</returns>
        public List<TUProtocolPrice> SearchUProtocolPrice(TUProtocolPrice uProtocolPrice)
        {
            // The explicit cast requires the base call to return a List<TUProtocolPrice>; any
            // other IList type would throw InvalidCastException.
            return (List<TUProtocolPrice>)this.ExecuteQueryForList<TUProtocolPrice>("TUProtocolPriceMap.SelectTUProtocolPrice", uProtocolPrice);
        }

        public IList<Hashtable> QueryUProtocolPrice(TUProtocolPrice uProtocolPrice)
        {
            return this.ExecuteQueryForList<Hashtable>("TUProtocolPriceMap.QueryTUProtocolPrice", uProtocolPrice);
        }

        public bool DeleteUProtocolPrice(TUProtocolPrice uProtocolPrice)
        {
            int result = this.ExecuteDelete("TUProtocolPriceMap.DeleteTUProtocolPrice", uProtocolPrice);
            return Utils.inttobool(result);
        }

        public bool UpdateUProtocolPrice(TUProtocolPrice uProtocolPrice)
        {
            int result = this.ExecuteUpdate("TUProtocolPriceMap.UpdateTUProtocolPrice", uProtocolPrice);
            return Utils.inttobool(result);
        }

        public bool SaveUProtocolPrice(TUProtocolPrice uProtocolPrice)
        {
            // Utils.longtobool turns the long from ExecuteInsert into a bool, so the caller gets
            // no inserted value back.
            long result = (long)this.ExecuteInsert("TUProtocolPriceMap.InsertTUProtocolPrice", uProtocolPrice);
            return Utils.longtobool(result);

        }
    }
}
