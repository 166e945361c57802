/*
 * Passes payment-method search, listing, delete, update and save requests straight to
 * UPayMethodDao and returns its result, adding no checks and keeping no state between calls.
 */
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.Business.User.Impl
{
    public class UPayMethodBusiness : BusinessDataAccessFacade, IUPayMethodBusiness
    {
        /// <summary>
        /// 查询支付方式
        /// </summary>
        public List<TUPayMethod> SearchUPayMethod(TUPayMethod uPayMethod)
        {
            // Returns typed TUPayMethod objects, while QueryUPayMethod below returns Hashtable
            // rows.
            return DataAccessFacade.UPayMethodDao.SearchUPayMethod(uPayMethod);
        }

        /// <summary>
        /// 分页查询支付方式
        /// </summary>
        public IList<Hashtable> QueryUPayMethod(TUPayMethod uPayMethod)
        {
            // Takes no PageUtil, so any limit on the rows returned comes only from the filter
            // fields set on uPayMethod.
            return DataAccessFacade.UPayMethodDao.QueryUPayMethod(uPayMethod);
        }

        /// <summary>
        /// 删除支付方式
        /// </summary>
       public bool DeleteUPayMethod(TUPayMethod uPayMethod)
        {
            return DataAccessFacade.UPayMethodDao.DeleteUPayMethod(uPayMethod);
        }

        /// <summary>
        /// 更新支付方式
        /// </summary>
        public bool UpdateUPayMethod(TUPayMethod uPayMethod)
        {
            return DataAccessFacade.UPayMethodDao.UpdateUPayMethod(uPayMethod);
        }
        /// <summary>
        /// 保存支付方式
        /// </summary>
        public bool SaveUPayMethod(TUPayMethod uPayMethod)
        {
            return DataAccessFacade.UPayMethodDao.SaveUPayMethod(uPayMethod);
        }
    }
}
