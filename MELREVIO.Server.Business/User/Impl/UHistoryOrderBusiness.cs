/*
 * Handles history-order records, mostly by forwarding each call to
 * DataAccessFacade.UHistoryOrderDao. Two overloads, a delete and a save, also write one HXmlUpdown
 * record per matched order through BusinessFacade.HXmlUpdownBusiness when a non-empty qly code is
 * passed. These records are tagged HUSERHISTROY, with action "2" for delete and "1" for save. In
 * both overloads the records are written only after the DAO call returns true, and each record
 * carries the order Id plus the given hotel and qly codes.
 */
using System;
using System.Web;
using System.Collections;
using System.Collections.Generic;

using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Business.User.Impl;
using MELREVIO.Server.Common;

namespace MELREVIO.Server.Business.User.Impl
{
    /// <summary>
    /// 历史订单业务实现
    /// </summary>
    public class UHistoryOrderBusiness : BusinessDataAccessFacade, IUHistoryOrderBusiness
    {

        ///<summary>
        /// 查询
        /// </summary>
        /// <param name="uHistoryOrder"></param>
        /// <returns>List</returns>
        public List<TUHistoryOrder> SearchUHistoryOrder(TUHistoryOrder uHistoryOrder)
        {
            return DataAccessFacade.UHistoryOrderDao.SearchUHistoryOrder(uHistoryOrder);
        }

        ///<summary>
        /// 查询不分页Table
        /// </summary>
        /// <param name="uHistoryOrder"></param>
        /// <returns>IList<Hashtable></returns>
        public IList<Hashtable> QueryUHistoryOrder_qly(Hashtable uHistoryOrder)
        {
            // Takes a Hashtable of conditions rather than an entity and returns each row as a
            // Hashtable, passed through from the DAO unchanged.
            return DataAccessFacade.UHistoryOrderDao.QueryUHistoryOrder_qly(uHistoryOrder);
        }

        ///<summary>
        /// 查询不分页Table
        /// </summary>
        /// <param name="uHistoryOrder"></param>
        /// <returns>IList<Hashtable></returns>
        public IList<Hashtable> QueryUHistoryOrder(TUHistoryOrder uHistoryOrder)
        {
            return DataAccessFacade.UHistoryOrderDao.QueryUHistoryOrder(uHistoryOrder);
        }

        ///<summary>
        /// 删除
        /// </summary>
        /// <param name="uHistoryOrder"></param>
        /// <returns>bool</returns>
        public bool DeleteUHistoryOrder(TUHistoryOrder uHistoryOrder)
        {
            return DataAccessFacade.UHistoryOrderDao.DeleteUHistoryOrder(uHistoryOrder);
        }

        ///<summary>
        /// 删除
        /// </summary>
        /// <param name="uHistoryOrder"></param>
        /// <returns>bool</returns>
        public bool DeleteUHistoryOrder(TUHistoryOrder uHistoryOrder,string u_qlycode,string u_hotelcde)
        {
            // The matching orders are read before the delete because afterwards they could no
            // longer be found to supply their Ids. With an empty qly code no upload follows, so
            // the search is skipped and list stays null.
            List<TUHistoryOrder> list = String.IsNullOrEmpty(u_qlycode) ? null : DataAccessFacade.UHistoryOrderDao.SearchUHistoryOrder(uHistoryOrder);
            bool flag = DataAccessFacade.UHistoryOrderDao.DeleteUHistoryOrder(uHistoryOrder);
            // A failed delete returns false without writing any upload record.
            if (flag)
            {
                if (!String.IsNullOrEmpty(u_qlycode))
                {
                    if (list != null && list.Count > 0)
                    {
                        // Each matched order gets its own record, so a filter matching three
                        // orders writes three records with three different Ids.
                        foreach (TUHistoryOrder tp in list)
                        {
                            THXmlUpdown docdto = new THXmlUpdown();
                            docdto.Hotelcode = u_hotelcde;
                            docdto.QlyHotelcode = u_qlycode;
                            // Action "2" is the code this class passes on delete; the three
                            // trailing arguments stay empty here.
                            this.BusinessFacade.HXmlUpdownBusiness.SaveHXmlUpdown
                                (docdto, Models.Hotel.Bussinesstype.BusinessType.HUSERHISTROY, "2", tp.Id.ToString(), string.Empty, string.Empty, string.Empty);
                        }
                    }
                }
            }
            return flag;
        }

        ///<summary>
        /// 更新
        /// </summary>
        /// <param name="uHistoryOrder"></param>
        /// <returns>bool</returns>
        public bool UpdateUHistoryOrder(TUHistoryOrder uHistoryOrder)
        {
            return DataAccessFacade.UHistoryOrderDao.UpdateUHistoryOrder(uHistoryOrder);
        }

        ///<summary>
        /// 保存
        /// </summary>
        /// <param name="uHistoryOrder"></param>
        /// <returns>bool</returns>
        public bool SaveUHistoryOrder(TUHistoryOrder uHistoryOrder)
        {
            return DataAccessFacade.UHistoryOrderDao.SaveUHistoryOrder(uHistoryOrder);
        }

        /// <summary>
        /// 保存不需要返回主键
        /// </summary>
        public bool SaveUHistoryOrder_into(TUHistoryOrder uHistoryOrder)
        {
            // Forwards the save without writing any upload record; the overload below adds that
            // step.
            return DataAccessFacade.UHistoryOrderDao.SaveUHistoryOrder_into(uHistoryOrder);
        }

        ///<summary>
        /// 保存不需要返回主键
        /// </summary>
        /// <param name="uHistoryOrder"></param>
        /// <returns>bool</returns>
        public bool SaveUHistoryOrder_into(TUHistoryOrder uHistoryOrder, string u_qlycode, string hotelcode,int u_orderstate)
        {
            // The save runs first, and only on true is the entity used again as a search filter to
            // find the stored rows and their Ids.
            bool flag = DataAccessFacade.UHistoryOrderDao.SaveUHistoryOrder_into(uHistoryOrder);
            if (flag)
            {
                if (!String.IsNullOrEmpty(u_qlycode))
                {
                    // Here the search follows the insert because the new rows must exist before
                    // their Ids can be read.
                    List<TUHistoryOrder> list = DataAccessFacade.UHistoryOrderDao.SearchUHistoryOrder(uHistoryOrder);
                    if (list != null && list.Count > 0)
                    {
                        foreach (TUHistoryOrder tp in list)
                        {
                            THXmlUpdown docdto = new THXmlUpdown();
                            docdto.Hotelcode = hotelcode;
                            docdto.QlyHotelcode = u_qlycode;
                            // Action "1" marks a save, and u_orderstate travels as its decimal
                            // string in the sixth argument; for example, 3 becomes "3".
                            this.BusinessFacade.HXmlUpdownBusiness.SaveHXmlUpdown
                                (docdto, Models.Hotel.Bussinesstype.BusinessType.HUSERHISTROY, "1", tp.Id.ToString(),
                                string.Empty, u_orderstate.ToString(), string.Empty);
                        }
                       
                    }
                }
            }
            return flag;
        }




        ///<summary>
        /// 查询不分页Table
        /// </summary>
        /// <param name="uHistoryOrder"></param>
        /// <returns>IList<Hashtable></returns>
        public IList<Hashtable> SearchNormalHistoryOrderInfo(Hashtable hashtable)
        {
            // Same pass-through shape: the Hashtable of conditions goes to the DAO and its rows
            // come back as Hashtables.
            return DataAccessFacade.UHistoryOrderDao.SearchNormalHistoryOrderInfo(hashtable);
        }
    }
}
