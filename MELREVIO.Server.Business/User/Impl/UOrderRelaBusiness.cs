/*
 * Serves order-relation queries and edits by delegating every method to UOrderRelaDao and
 * returning its result unchanged, with no checks or state of its own. Queries return either typed
 * TUOrderRela lists or Hashtable rows. The paged queries forward a PageUtil to the DAO. Each
 * change method has an overload that also takes u_qlycode and hotelcode. Unlike the matching
 * overloads in UOrderBusiness, these make the same single DAO call as the one-argument form and
 * write no upload records.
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
    public class UOrderRelaBusiness : BusinessDataAccessFacade, IUOrderRelaBusiness
    {
        /// <summary>
        /// 根据客单号查询主客单信息
        /// </summary>
        public IList<Hashtable> SearchOrderByRelaCode(TUOrderRela uOrderRela)
        {
            return DataAccessFacade.UOrderRelaDao.SearchOrderByRelaCode(uOrderRela);
        }

        /// <summary>
        /// 查询账号
        /// </summary>
        public IList<Hashtable> SearchUAccountOtherDeatil(TUOrderRela uOrderRela)
        {
            return DataAccessFacade.UOrderRelaDao.SearchUAccountOtherDeatil(uOrderRela);
        }

        /// <summary>
        /// 查询客单关系
        /// </summary>
        public List<TUOrderRela> SearchUOrderRela(TUOrderRela uOrderRela)
        {
            // Unlike the other queries here, this returns typed TUOrderRela objects instead of
            // Hashtable rows keyed by column.
            return DataAccessFacade.UOrderRelaDao.SearchUOrderRela(uOrderRela);
        }

        /// <summary>
        /// 查询账号
        /// </summary>
        public IList<Hashtable> SearchUHistoryRelaCode(TUOrderRela uOrderRela)
        {
            return DataAccessFacade.UOrderRelaDao.SearchUHistoryRelaCode(uOrderRela);
        }

        /// <summary>
        /// 获取续住入住信息
        /// </summary>
        public IList<Hashtable> QueryCheckinFeat(TUOrderRela uOrderRela, PageUtil pageUtil)
        {
            // The PageUtil is passed to the DAO as received, so the page size and position come
            // entirely from the caller.
            return DataAccessFacade.UOrderRelaDao.QueryCheckinFeat(uOrderRela, pageUtil);
        }
        /// <summary>
        /// 分页查询客单
        /// </summary>
        public IList<Hashtable> QueryUOrderRela(TUOrderRela uOrderRela, PageUtil pageUtil)
        {
            return DataAccessFacade.UOrderRelaDao.QueryUOrderRela(uOrderRela, pageUtil);
        }

        /// <summary>
        /// 删除客单
        /// </summary>
        public bool DeleteUOrderRela(TUOrderRela uOrderRela)
        {
            return DataAccessFacade.UOrderRelaDao.DeleteUOrderRela(uOrderRela);
        }

        /// <summary>
        /// Makes the same DAO call as DeleteUOrderRela(uOrderRela), so for equal input both
        /// overloads return the same result.
        /// </summary>
        public bool DeleteUOrderRela(TUOrderRela uOrderRela, string u_qlycode, string hotelcode)
        {
            return DataAccessFacade.UOrderRelaDao.DeleteUOrderRela(uOrderRela);
        }

        /// <summary>
        /// 更新客单
        /// </summary>
        public bool UpdateUOrderRela(TUOrderRela uOrderRela)
        {
            return DataAccessFacade.UOrderRelaDao.UpdateUOrderRela(uOrderRela);
        }

        /// <summary>
        /// Makes the same UpdateUOrderRela DAO call as the one-argument overload, with no search or
        /// upload step before or after it.
        /// </summary>
        public bool UpdateUOrderRela(TUOrderRela uOrderRela, string u_qlycode, string hotelcode)
        {
            return DataAccessFacade.UOrderRelaDao.UpdateUOrderRela(uOrderRela);
        }

        /// <summary>
        /// 保存客单
        /// </summary>
        public bool SaveUOrderRela(TUOrderRela uOrderRela)
        {
            return DataAccessFacade.UOrderRelaDao.SaveUOrderRela(uOrderRela);
        }

        public bool SaveUOrderRela(TUOrderRela uOrderRela, string u_qlycode, string hotelcode)
        {
            return DataAccessFacade.UOrderRelaDao.SaveUOrderRela(uOrderRela);
        }

        /// <summary>
        /// 更新客单号
        /// </summary>
        public bool UpdateUOrderRela_code(TUOrderRela uOrderRela)
        {
            // UpdateUOrderRela_code and UpdateUOrderRela_no are distinct DAO calls, and which
            // columns each one changes is decided inside UOrderRelaDao.
            return DataAccessFacade.UOrderRelaDao.UpdateUOrderRela_code(uOrderRela);
        }
        /// <summary>
        /// 更新客单号
        /// </summary>
        public bool UpdateUOrderRela_code(TUOrderRela uOrderRela, string u_qlycode, string hotelcode)
        {
            return DataAccessFacade.UOrderRelaDao.UpdateUOrderRela_code(uOrderRela);
        }

        /// <summary>
        /// 更新客单号
        /// </summary>
        public bool UpdateUOrderRela_no(TUOrderRela uOrderRela)
        {
            return DataAccessFacade.UOrderRelaDao.UpdateUOrderRela_no(uOrderRela);
        }

        /// <summary>
        /// 更新客单号
        /// </summary>
        public bool UpdateUOrderRela_no(TUOrderRela uOrderRela, string u_qlycode, string hotelcode)
        {
            return DataAccessFacade.UOrderRelaDao.UpdateUOrderRela_no(uOrderRela);
        }

        /// <summary>
        /// 根据OrderNo更新GroupMark,转房时用到
        /// </summary>
        /// <param name="uOrderRela"></param>
        /// <returns></returns>
        public bool UpdateTUOrderRelaToGroupMark(TUOrderRela uOrderRela)
        {
            // Passes uOrderRela unchanged, so the fields that select the rows and the GroupMark
            // value written both come from the caller's object.
            return DataAccessFacade.UOrderRelaDao.UpdateTUOrderRelaToGroupMark(uOrderRela);
        }


        /// <summary>
        /// 查询关系主单用来发邮件
        /// </summary>
        public IList<Hashtable> QueryAllTUOrderRela(TUOrderRela uOrderRela, PageUtil pageUtil)
        {
            // Returns Hashtable rows, so callers read columns by key rather than through
            // TUOrderRela properties.
            return DataAccessFacade.UOrderRelaDao.QueryAllTUOrderRela(uOrderRela, pageUtil);
        }
    }
}
