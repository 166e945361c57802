/*
 * Gives the business layer access to reservation records by forwarding each call, unchanged, to
 * the UReserveDao on the inherited DataAccessFacade. Filters come in two forms: a TUReserve
 * entity, or a loose Hashtable of conditions, which SelectDestineRoomAmount, QueryUReserveAndRoom
 * and QueryUReserve_qly use. Paged variants take a PageUtil and pass it on; nothing here checks
 * arguments, opens a transaction or catches errors.
 */
using System.Collections.Generic;
using static MELREVIO.Server.Models.Hotel.Bussinesstype;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.Business.User.Impl
{
    public class UReserveBusiness : BusinessDataAccessFacade, IUReserveBusiness
    {
        /// <summary> 预定信息用户查询</summary> 
        public List<TUReserve> SearchUReserve(TUReserve uReserve)
        {
            return DataAccessFacade.UReserveDao.SearchUReserve(uReserve);
        }

        /// <summary> 预定信息用户查询(分页)</summary> 
        public List<TUReserve> SearchUReservePage(TUReserve uReserve, PageUtil pageUtil)
        {
            // pageUtil is handed on as received; this layer neither sets the page size nor reads
            // totals back.
            return DataAccessFacade.UReserveDao.SearchUReservePage(uReserve, pageUtil);
        }

        /// <summary> 预定信息用户查询</summary>
        public IList<System.Collections.Hashtable> QueryUReserve(TUReserve uReserve)
        {
            return DataAccessFacade.UReserveDao.QueryUReserve(uReserve);
        }

        /// <summary>
        /// 预定间夜数查询
        /// </summary>
        /// <param name="uReserve"></param>
        /// <returns></returns>
        public IList<System.Collections.Hashtable> SelectDestineRoomAmount(System.Collections.Hashtable uReserve)
        {
            // Takes a Hashtable of conditions rather than a TUReserve, so its key names must match
            // what the DAO query expects; a misspelled key is not caught here.
            return DataAccessFacade.UReserveDao.SelectDestineRoomAmount(uReserve);
        }

        /// <summary>
        /// 组合条件查询预订表和预定房表
        /// </summary>
        /// <param name="uReserve"></param>
        /// <returns></returns>
        public IList<System.Collections.Hashtable> QueryUReserveAndRoom(System.Collections.Hashtable uReserve, PageUtil pageUtil)
        {
            return DataAccessFacade.UReserveDao.QueryUReserveAndRoom(uReserve, pageUtil);
        }

        /// <summary>
        /// 联集查询
        /// </summary>
        /// <param name="uReserve"></param>
        /// <param name="pageUtil"></param>
        /// <returns></returns>
        public IList<System.Collections.Hashtable> QueryUReservePage(TUReserve uReserve, PageUtil pageUtil)
        {
            return DataAccessFacade.UReserveDao.QueryUReservePage(uReserve, pageUtil);
        }


        /// <summary>
        /// 联集查询
        /// </summary>
        /// <param name="uReserve"></param>
        /// <param name="pageUtil"></param>
        /// <returns></returns>
        public IList<System.Collections.Hashtable> QueryUReservePage_ww(TUReserve uReserve, PageUtil pageUtil)
        {
            // Same filter and paging inputs as QueryUReservePage, but routed to a separate DAO
            // query.
            return DataAccessFacade.UReserveDao.QueryUReservePage_ww(uReserve, pageUtil);
        }

        /// <summary>
        /// 联集查询
        /// </summary>
        /// <param name="uReserve"></param>
        /// <returns></returns>
        public IList<System.Collections.Hashtable> QueryUReserve_qly(System.Collections.Hashtable uReserve)
        {
            // No PageUtil is taken, so this layer does not ask for paging.
            return DataAccessFacade.UReserveDao.QueryUReserve_qly(uReserve);
        }

        /// <summary> 预定信息用户删除</summary> 
        public bool DeleteUReserve(TUReserve uReserve)
        {
            return DataAccessFacade.UReserveDao.DeleteUReserve(uReserve);
        }

        /// <summary> 预定信息编辑</summary>
        public bool UpdateUReserve(TUReserve uReserve)
        {
            return DataAccessFacade.UReserveDao.UpdateUReserve(uReserve);
        }


        /// <summary>
        /// 预定信息退订编辑
        /// </summary>
        /// <param name="uReserve"></param>
        /// <returns></returns>
        public bool UpdateUReserve_wd(TUReserve uReserve)
        {
            // Kept separate from UpdateUReserve so that the cancellation path reaches its own DAO
            // update; it returns the DAO's boolean as is.
            return DataAccessFacade.UReserveDao.UpdateUReserve_wd(uReserve);
        }


        /// <summary> 预定信息增加</summary> 
        public bool SaveUReserve(TUReserve uReserve)
        {
            // No order number or defaults are filled in here; the entity reaches the DAO as given.
            return DataAccessFacade.UReserveDao.SaveUReserve(uReserve);
        }

        /// <summary> 预定信息用户查询</summary>
        public IList<System.Collections.Hashtable> SelectReserveByReserveRoom(TUReserve uReserve)
        {
            // Returns Hashtable rows for a TUReserve filter.
            return DataAccessFacade.UReserveDao.SelectReserveByReserveRoom(uReserve);
        }
    }
}
