/*
 * Passes each protocol-price search, listing, delete, update and save request straight to
 * UProtocolPriceDao and returns its result. No lookups, defaults or upload records are added
 * around these calls.
 */
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;
using static MELREVIO.Server.Models.Hotel.Bussinesstype;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Business.Hotel;


namespace MELREVIO.Server.Business.User.Impl
{
    public class UProtocolPriceBusiness : BusinessDataAccessFacade, IUProtocolPriceBusiness
    {
        /// <summary>
        /// 查询协议客户价格
        /// </summary>
        public List<TUProtocolPrice> SearchUProtocolPrice(TUProtocolPrice uProtocolPrice)
        {
            // Returns typed TUProtocolPrice objects, while QueryUProtocolPrice below returns
            // Hashtable rows.
            return DataAccessFacade.UProtocolPriceDao.SearchUProtocolPrice(uProtocolPrice);
        }

        /// <summary>
        /// 分页查询协议客户价格
        /// </summary>
        public IList<Hashtable> QueryUProtocolPrice(TUProtocolPrice uProtocolPrice)
        {
            // Takes no PageUtil, so any limit on the rows returned comes only from the filter
            // fields set on uProtocolPrice.
            return DataAccessFacade.UProtocolPriceDao.QueryUProtocolPrice(uProtocolPrice);
        }

        /// <summary>
        /// 删除协议客户价格
        /// </summary>
        public bool DeleteUProtocolPrice(TUProtocolPrice uProtocolPrice)
        {
            return DataAccessFacade.UProtocolPriceDao.DeleteUProtocolPrice(uProtocolPrice);
        }

        /// <summary>
        /// 更新协议客户价格
        /// </summary>
        public bool UpdateUProtocolPrice(TUProtocolPrice uProtocolPrice)
        {
            // The result is the DAO's boolean alone, with no lookup before or after the update.
            return DataAccessFacade.UProtocolPriceDao.UpdateUProtocolPrice(uProtocolPrice);
        }

        /// <summary>
        /// 保存协议客户价格
        /// </summary>
        public bool SaveUProtocolPrice(TUProtocolPrice uProtocolPrice)
        {
            return DataAccessFacade.UProtocolPriceDao.SaveUProtocolPrice(uProtocolPrice);
        }
    }
}
